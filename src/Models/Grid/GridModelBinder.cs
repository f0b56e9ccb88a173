/*
 * Builds a GridSettings from the jqGrid query parameters _search, page, rows, sidx, sord and
 * filters, and sets it as a successful binding result even when parsing fails. An exception while
 * reading is logged and replaced by fixed defaults, so actions get settings instead of a
 * model-state error. Filters are deserialized with System.Text.Json into Filter, with a converter
 * added for WhereOperation.
 */
using System;
using System.ComponentModel;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Sellerix.Logger;

namespace Sellerix.JqGrid.Rcl.Models.Grid;

/// <summary>
/// Класс для считывания параметров грида из GET запроса<br></br>
/// <a href="https://www.trirand.net/aspnetmvc/default.aspx">jqGrid.MVC Documentation</a>
/// </summary>
public class GridModelBinder : IModelBinder
{
    #region Implementation of IModelBinder

    public Task BindModelAsync(ModelBindingContext bindingContext)
    {
        if (bindingContext == null)
        {
            throw new ArgumentNullException(nameof(bindingContext));
        }

        GridSettings gridSettings = new GridSettings();

        // Any parse failure (non-numeric page, missing or oversized rows, malformed filters JSON)
        // lands in the catch, which resets paging, sort, search and filter. SortColumn keeps
        // whatever was set before the failure.
        try
        {
            var request = bindingContext.HttpContext.Request;

            var isSearch = request.Query["_search"];
            // A missing or empty _search means false; any other text must parse as a boolean, such
            // as "true" or "False", or the FormatException sends control to the catch.
            gridSettings.IsSearch = !string.IsNullOrEmpty(isSearch) && bool.Parse(isSearch);

            // Получить текущую страницу
            var page = request.Query["page"];
            // Page defaults to 1 only when absent or empty; a value such as "abc" throws instead.
            gridSettings.Page = string.IsNullOrEmpty(page) ? 1 : int.Parse(page);
            // ushort accepts 0 to 65535, so rows=0 is kept as is, while rows=-1 fails.
            gridSettings.RowsPerPage = ushort.Parse(request.Query["rows"]);
            gridSettings.SortColumn = request.Query["sidx"];
            var sord = request.Query["sord"];
            // Only the exact lowercase "asc" gives Ascending; "desc", "ASC" or any other non-empty
            // value gives Descending, and an absent sord leaves the order null.
            gridSettings.SortOrder = string.IsNullOrEmpty(sord) ? null : sord == "asc" ? ListSortDirection.Ascending : ListSortDirection.Descending;

            // sample fltr= {"groupOp":"AND",
            //                  "rules":[
            //                      {"field":"WB_number","op":"cn","data":"1"},
            //                      {"field":"critical_date","op":"ge","data":"28.03.2022"},
            //                      {"field":"tr_role","op":"in","data":[999999999,999999995]},{"field":"zc_Number","op":"eq","data":"GK-555-22"},
            //                      {"field":"EtapData.op","op":"eo","data":"13.03.2022"},
            //                      {"field":"asssddassa","op":"eo","data":"16.03.2022"},
            //                      {"field":"st","op":"eq","data":"new"},
            //                      {"field":"NotOwn","op":"eq","data":"new"},
            //                      {"field":"status","op":"eq","data":"0"},
            //                      {"field":"cl","op":"eq","data":"new"},
            //                      {"field":"tr_id","op":"eq","data":"4"},
            //                      {"field":"tr_role","op":"eq","data":"999999999"},
            //                      {"field":"status_sort","op":"eq","data":"New"}]}
            var fltrRaw = request.Query["filters"];

            var jsonSerializerOptions = new JsonSerializerOptions();
            jsonSerializerOptions.Converters.Add(new JsonStringEnumConverterEx<WhereOperation>());

            // An absent filters parameter leaves Where null; invalid JSON throws a JsonException
            // into the catch.
            gridSettings.Where = string.IsNullOrEmpty(fltrRaw) ? null : JsonSerializer.Deserialize<Filter>(fltrRaw, jsonSerializerOptions);
        }
        catch (Exception e)
        {
            Log.Error(e);
            gridSettings.Page = 1;
            // Here the order becomes Ascending, unlike the null it gets when sord is simply
            // absent.
            gridSettings.SortOrder = ListSortDirection.Ascending;
            gridSettings.Where = null;
            gridSettings.IsSearch = false;
            gridSettings.RowsPerPage = 30;
        }

        bindingContext.Result = ModelBindingResult.Success(gridSettings);
        return Task.CompletedTask;
    }

    #endregion
}
