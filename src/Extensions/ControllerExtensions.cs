/*
 * Builds an MVC JSON response in JsonJqGrid form from either a paginator or a plain list of rows.
 * Both overloads serialize with camelCase property names and with enums written as strings instead
 * of numbers.
 */
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Sellerix.JqGrid.Rcl.Models;
using Sellerix.Paginator;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Sellerix.JqGrid.Rcl.Extensions
{
    public static class ControllerExtensions
    {
        public static JsonResult JqGridJsonResult<TJqModel>(this Controller controller, IPaginator<TJqModel> paginator) => controller.Json(new JsonJqGrid<TJqModel>(paginator), GetJsonSerializerOptions<TJqModel>());

        public static JsonResult JqGridJsonResult<TJqModel>(this Controller controller, IList<TJqModel> rows) => controller.Json(new JsonJqGrid<TJqModel>(rows), GetJsonSerializerOptions<TJqModel>());

        /// <summary>
        /// A new options object is built on every call, so the two overloads use the same settings
        /// but never share one instance.
        /// </summary>
        private static JsonSerializerOptions GetJsonSerializerOptions<TJqModel>() => new JsonSerializerOptions
        {
            PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
            Converters = { new JsonStringEnumConverter() }
        };
    }
}
