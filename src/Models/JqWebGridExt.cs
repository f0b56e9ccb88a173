using Microsoft.AspNetCore.Html;
using Sellerix.StringExtensions;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Sellerix.JqGrid.Rcl.Models;

/// <summary>
///     Формирование JSON для инициализации
///     http://www.trirand.com/jqgridwiki/doku.php?id=wiki:retrieving_data#json_data
/// </summary>
public static class JqWebGridExt
{
    /// <summary>
    /// Get Columns settings in JSON format
    /// </summary>
    /// <param name="jqWebGrid"></param>
    /// <returns></returns>
    public static IHtmlContent GetColumnsJson(this IJqWebGrid jqWebGrid)
    {
        // Serializes the columns as a script object literal, then unquotes the values of dataInit,
        // custom_value and custom_element so they reach the page as bare script references instead
        // of strings: dataInit:"datePick" becomes dataInit:datePick. The three passes touch
        // different keys, so their order does not matter. The result is wrapped in HtmlString and
        // is not HTML-encoded again.
        return new HtmlString(
            RegexReplace(
                RegexReplace(
                    RegexReplace(JavaScriptConvert.SerializeObject(jqWebGrid.Columns), "dataInit"),
                    "custom_value"),
                "custom_element"));
    }

    /// <summary>
    /// Особая дсходная строка в Серриализованном объекте для формирования вывода
    /// </summary>
    /// <param name="serializeObject"></param>
    /// <param name="prefix"></param>
    /// <returns></returns>
    private static string RegexReplace(string serializeObject, string prefix)
    {
        // This only matches because JavaScriptConvert.SerializeObject leaves property names
        // unquoted; with quoted names the text would read "dataInit":"..." and nothing would be
        // replaced. The lazy group stops at the first double quote, so the value must not contain
        // one. Whitespace around the value is dropped. The key is matched wherever it occurs,
        // including inside nested searchoptions and editoptions.
        var regex = new Regex(prefix + ":\"\\s*(.+?)\\s*\"");
        return regex.Replace(serializeObject, match => prefix + ":" + match.Groups[1].Value);
    }
}

/// <summary>
/// One colModel entry for jqGrid. JSON names come from the Newtonsoft JsonProperty attributes, and
/// options left null are omitted by the serializer, so jqGrid applies its own defaults for them.
/// </summary>
[Serializable]
public class JqWebGridColumn : IJqWebGridColumn, IJqWebGridColumnSimpleOptions
{
    public JqWebGridColumn(
        string label, string name, string index, SearchOptions searchOpt, string sortType,
        IFormatOptions formatOptions,
        bool? key = null, bool? editable = null, string editType = null, EditOptions editOptions = null, EditRules editRules = null,
        bool? sortable = null, string stype = null, string formatter = null, bool? search = null,
        bool? colMenu = null, string unformat = null, bool hidden = false)
    {
        Key = key;
        Label = label;
        // Only Name passes through FirstCharToLowerCase; Index and Label keep the caller's text,
        // so Name and Index can differ in case.
        Name = name.FirstCharToLowerCase();
        Index = index;

        SearchOptions = searchOpt;
        SortType = sortType;
        Stype = stype;
        Sortable = sortable;
        Formatter = formatter;
        Unformat = unformat;
        FormatOptions = formatOptions;
        Search = search;
        ColMenu = colMenu;
        // Hidden is a plain bool with no setter, so it is fixed here. Unlike the nullable options
        // it is always written, as hidden:false when not requested.
        Hidden = hidden;

        Editable = editable;
        EditType = editType;
        EditOptions = editOptions;
        EditRules = editRules;
    }

    [Newtonsoft.Json.JsonProperty("key")]
    public bool? Key { get; set; }

    [Newtonsoft.Json.JsonProperty("label")]
    public string Label { get; set; }

    [Newtonsoft.Json.JsonProperty("name")]
    public string Name { get; set; }

    [Newtonsoft.Json.JsonProperty("index")]
    public string Index { get; set; }

    [Newtonsoft.Json.JsonProperty("searchoptions")]
    public SearchOptions SearchOptions { get; set; }

    [Newtonsoft.Json.JsonProperty("sorttype")]
    public string SortType { get; set; }

    [Newtonsoft.Json.JsonProperty("stype")]
    public string Stype { get; set; }

    [Newtonsoft.Json.JsonProperty("sortable")]
    public bool? Sortable { get; set; }

    [Newtonsoft.Json.JsonProperty("colmenu")]
    public bool? ColMenu { get; set; }

    [Newtonsoft.Json.JsonProperty("formatter")]
    public string Formatter { get; set; }

    [Newtonsoft.Json.JsonProperty("unformat")]
    public string Unformat { get; set; }

    /// <summary>
    /// Don't show in jqWebGrid
    /// </summary>
    [Newtonsoft.Json.JsonProperty("hidden")]
    public bool Hidden { get; }

    /// <summary>
    /// Options for format
    /// http://www.trirand.com/jqgridwiki/doku.php?id=wiki:default_formatter
    /// </summary>
    [Newtonsoft.Json.JsonProperty("formatoptions")]
    public IFormatOptions FormatOptions { get; set; }

    /// <summary>
    /// Element visible in search panel
    /// http://www.trirand.com/jqgridwiki/doku.php?id=wiki:searching#how_to_use_it
    /// </summary>
    [Newtonsoft.Json.JsonProperty("search")]
    public bool? Search { get; set; }

    /// <summary>
    /// Element visible in edit dialog
    /// http://www.trirand.com/jqgridwiki/doku.php?id=wiki:common_rules#editable
    /// </summary>
    [Newtonsoft.Json.JsonProperty("editable")]
    public bool? Editable { get; set; }

    /// <summary>
    /// Type input element in edit dialog
    /// http://www.trirand.com/jqgridwiki/doku.php?id=wiki:common_rules#edittype
    /// </summary>
    [Newtonsoft.Json.JsonProperty("edittype")]
    public string EditType { get; set; }

    /// <summary>
    /// Options for input element in edit dialog
    /// </summary>
    [Newtonsoft.Json.JsonProperty("editoptions")]
    public EditOptions EditOptions { get; set; }

    /// <summary>
    /// Validate rules in edit dialog
    /// http://www.trirand.com/jqgridwiki/doku.php?id=wiki:common_rules#editrules
    /// </summary>
    [Newtonsoft.Json.JsonProperty("editrules")]
    public EditRules EditRules { get; set; }
}

/// <summary>
/// Holds only the edit-related fields, without the column-level ones. FormatOptions is not set by
/// the constructor and stays null, so it is omitted unless assigned later.
/// </summary>
[Serializable]
public class JqWebGridColumnSimpleOptions : IJqWebGridColumnSimpleOptions
{
    public JqWebGridColumnSimpleOptions(
        string editType = null, EditOptions editOptions = null, EditRules editRules = null)
    {
        EditType = editType;
        EditOptions = editOptions;
        EditRules = editRules;
    }

    /// <summary>
    /// Options for format
    /// http://www.trirand.com/jqgridwiki/doku.php?id=wiki:default_formatter
    /// </summary>
    [Newtonsoft.Json.JsonProperty("formatoptions")]
    public IFormatOptions FormatOptions { get; set; }

    /// <summary>
    /// Type input element in edit dialog
    /// http://www.trirand.com/jqgridwiki/doku.php?id=wiki:common_rules#edittype
    /// </summary>
    [Newtonsoft.Json.JsonProperty("edittype")]
    public string EditType { get; set; }

    /// <summary>
    /// Options for input element in edit dialog
    /// </summary>
    [Newtonsoft.Json.JsonProperty("editoptions")]
    public EditOptions EditOptions { get; set; }

    /// <summary>
    /// Validate rules in edit dialog
    /// http://www.trirand.com/jqgridwiki/doku.php?id=wiki:common_rules#editrules
    /// </summary>
    [Newtonsoft.Json.JsonProperty("editrules")]
    public EditRules EditRules { get; set; }
}

/// <summary>
/// Paging header of a grid response. Its names (total, page, records) come from System.Text.Json
/// attributes, so only System.Text.Json serialization produces them.
/// </summary>
[Serializable]
public class JsonJqGrid
{
    /// <summary>
    /// The page count is the ceiling of totalRows / rowsPerPage. For 95 rows at 30 per page,
    /// floor(3.17) = 3, plus 1 for the remainder of 5, gives 4 pages; 90 rows gives exactly 3. With
    /// 0 rows the count is 0. rowsPerPage must not be zero, or the modulo throws
    /// DivideByZeroException.
    /// </summary>
    public JsonJqGrid(ushort rowsPerPage, int currentPage, int totalRows)
    {
        CurrentPage = currentPage;
        TotalPages = (int)Math.Floor(totalRows / (float)rowsPerPage);
        if (totalRows % rowsPerPage > 0)
            TotalPages++;
        TotalRows = totalRows;
    }

    /// <summary>
    /// The page count is taken as given. A call whose first argument is an int, such as (30, 1, 95)
    /// with literals, binds here rather than to the ushort overload, so 30 is read as the page
    /// count.
    /// </summary>
    public JsonJqGrid(int totalPages, int currentPage, int totalRows)
    {
        CurrentPage = currentPage;
        TotalPages = totalPages;
        TotalRows = totalRows;
    }

    /// <summary>
    /// Общее кол-во страниц
    /// </summary>
    [System.Text.Json.Serialization.JsonPropertyName("total")]
    public int TotalPages { get; set; }

    /// <summary>
    /// Текущая страница
    /// </summary>
    [System.Text.Json.Serialization.JsonPropertyName("page")]
    public int CurrentPage { get; set; }

    /// <summary>
    /// Количество записей
    /// </summary>
    [System.Text.Json.Serialization.JsonPropertyName("records")]
    public int TotalRows { get; set; }
}

[Serializable]
public class JsonJqGrid<T> : JsonJqGrid
{
    public JsonJqGrid(ushort rowsPerPage, int currentPage, int totalRows, IList<T> rows)
        : base(rowsPerPage, currentPage, totalRows)
    {
        Rows = rows;
    }

    public JsonJqGrid(int totalPages, int currentPage, int totalRows, IList<T> rows) : base(totalPages, currentPage, totalRows)
    {
        Rows = rows;
    }

    /// <summary>
    /// The cast to ushort selects the page-counting overload. A CountOfRow above 65535 wraps in an
    /// unchecked context.
    /// </summary>
    public JsonJqGrid(Paginator.IPaginator<T> paginator) : this((ushort)paginator.CountOfRow, paginator.Page, paginator.TotalCount, paginator.List)
    {
    }

    /// <summary>
    /// The literals bind to the int overload, so all rows form a single page: the total is 1 page
    /// even for an empty list, and records equals rows.Count.
    /// </summary>
    public JsonJqGrid(IList<T> rows) : this(1, 1, rows.Count, rows)
    {
    }

    /// <summary>
    /// Список записей
    /// </summary>
    [System.Text.Json.Serialization.JsonPropertyName("rows")]
    public IList<T> Rows { get; set; }
}

[Serializable]
public class JsonJqStorageGrid : JsonJqGrid
{
    /// <summary>
    /// As with the list overload, the literal 1 is the page count, so every row sits on one page.
    /// Rows is a non-generic ICollection, and only its Count is read here.
    /// </summary>
    public JsonJqStorageGrid(System.Collections.ICollection rows) : base(1, 1, rows.Count)
    {
        Rows = rows;
    }

    /// <summary>
    /// Список записей
    /// </summary>
    [Newtonsoft.Json.JsonProperty("rows")]
    public System.Collections.ICollection Rows { get; set; }
}

#region Base Extentions

/// <summary>
/// Описатель поисковой формы
/// </summary>
[Serializable]
public class SearchOptions
{
    /// <summary>
    /// GetColumnsJson writes a DataInit string without quotes, so it must name a script function
    /// available on the page.
    /// </summary>
    public SearchOptions(
        string[] sopt, string value = null, string dataInit = null, bool? multiple = null, string defaultValue = null)
    {
        Sopt = sopt;
        Value = value;
        DataInit = dataInit;
        Multiple = multiple;
        DefaultValue = defaultValue;
    }

    /// <summary>
    /// Доступные поисковые опции
    /// </summary>
    [Newtonsoft.Json.JsonProperty("sopt")]
    public string[] Sopt { get; set; }

    /// <summary>
    /// Predefined value for searching (used in autoSearch mode
    ///   Can be String or Array
    ///    or pair text:value separated by colon for select
    ///    Don’t use space before and after colon
    /// </summary>
    [Newtonsoft.Json.JsonProperty("value")]
    public string Value { get; set; }

    /// <summary>
    /// Custom element for search fields
    /// </summary>
    [Newtonsoft.Json.JsonProperty("dataInit")]
    public string DataInit { get; set; }

    /// <summary>
    /// Permits multiple selection in select elements inside toolbar searhing (used only when stype is 'select')
    ///   if set to ture, sets multiple attribute of the select and allows multiple selection in both
    /// </summary>
    [Newtonsoft.Json.JsonProperty("multiple")]
    public bool? Multiple { get; set; }

    /// <summary>
    /// Default value for search fields
    /// </summary>
    [Newtonsoft.Json.JsonProperty("defaultValue", NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
    public string DefaultValue { get; set; }
}

/// <summary>
/// Класс для установки линала на строке грида: http://www.trirand.com/jqgridwiki/doku.php?id=wiki:retrieving_data#frozen_columsn
/// </summary>
[Serializable]
public class LinkFormatOptions : IFormatOptions
{
    public LinkFormatOptions() { }

    public LinkFormatOptions(string baseLinkUrl, string addParam)
    {
        BaseLinkUrl = baseLinkUrl;
        AddParam = addParam;
    }

    /// <summary>
    /// Base link URL which will be completed by rowId (e.x. http://google.com -> http://google.com/rowId
    /// </summary>
    [Newtonsoft.Json.JsonProperty("baseLinkUrl")]
    public string BaseLinkUrl { get; set; }

    /// <summary>
    /// Additional non-editable parameter (e.x. action name: http://google.com/action -> http://google.com/action/rowId
    /// </summary>
    [Newtonsoft.Json.JsonProperty("addParam")]
    public string AddParam { get; set; }
}

[Serializable]
public class FormatOptions : IFormatOptions
{
    public FormatOptions() { }

    public FormatOptions(string newFormat)
    {
        NewFormat = newFormat;
    }

    [Newtonsoft.Json.JsonProperty("newformat")]
    public string NewFormat { get; set; }

    [Newtonsoft.Json.JsonProperty("srcformat")]
    public string Srcformat { get; set; }

    [Newtonsoft.Json.JsonProperty("value")]
    public string Value { get; set; }

    [Newtonsoft.Json.JsonProperty("defaultValue")]
    public string DefaultValue { get; set; }
}

[Serializable]
public class EditRules
{
    public EditRules() { }

    /// <summary>
    /// http://www.trirand.com/jqgridwiki/doku.php?id=wiki:common_rules#edithidden
    /// </summary>
    [Newtonsoft.Json.JsonProperty("edithidden")]
    public bool? EditHidden { get; set; }

    /// <summary>
    /// http://www.trirand.com/jqgridwiki/doku.php?id=wiki:common_rules#required
    /// </summary>
    [Newtonsoft.Json.JsonProperty("required")]
    public bool? Required { get; set; }

    /// <summary>
    /// http://www.trirand.com/jqgridwiki/doku.php?id=wiki:common_rules#number
    /// </summary>
    [Newtonsoft.Json.JsonProperty("number")]
    public bool? Number { get; set; }

    /// <summary>
    /// http://www.trirand.com/jqgridwiki/doku.php?id=wiki:common_rules#integer
    /// </summary>
    [Newtonsoft.Json.JsonProperty("integer")]
    public bool? Integer { get; set; }

    /// <summary>
    /// http://www.trirand.com/jqgridwiki/doku.php?id=wiki:common_rules#minvalue_and_maxvalue
    /// </summary>
    [Newtonsoft.Json.JsonProperty("minValue")]
    public int? MinValue { get; set; }

    /// <summary>
    /// http://www.trirand.com/jqgridwiki/doku.php?id=wiki:common_rules#minvalue_and_maxvalue
    /// </summary>
    [Newtonsoft.Json.JsonProperty("maxValue")]
    public int? MaxValue { get; set; }

    /// <summary>
    /// http://www.trirand.com/jqgridwiki/doku.php?id=wiki:common_rules#email
    /// </summary>
    [Newtonsoft.Json.JsonProperty("email")]
    public bool? Email { get; set; }

    /// <summary>
    /// http://www.trirand.com/jqgridwiki/doku.php?id=wiki:common_rules#url
    /// </summary>
    [Newtonsoft.Json.JsonProperty("url")]
    public bool? Url { get; set; }

    /// <summary>
    /// http://www.trirand.com/jqgridwiki/doku.php?id=wiki:common_rules#date
    /// </summary>
    [Newtonsoft.Json.JsonProperty("date")]
    public bool? Date { get; set; }

    /// <summary>
    /// http://www.trirand.com/jqgridwiki/doku.php?id=wiki:common_rules#time
    /// </summary>
    [Newtonsoft.Json.JsonProperty("time")]
    public bool? Time { get; set; }

    /// <summary>
    /// http://www.trirand.com/jqgridwiki/doku.php?id=wiki:common_rules#custom
    /// </summary>
    [Newtonsoft.Json.JsonProperty("custom")]
    public bool? Custom { get; set; }

    /// <summary>
    /// http://www.trirand.com/jqgridwiki/doku.php?id=wiki:common_rules#custom_func
    /// </summary>
    [Newtonsoft.Json.JsonProperty("custom_func")]
    public string CustomFunc { get; set; }
}

/// <summary>
/// When dataInit, custom_element or custom_value hold strings, GetColumnsJson writes them unquoted,
/// so such strings must be script expressions. Values that are not strings are written as ordinary
/// JSON.
/// </summary>
[Serializable]
public class EditOptions
{
    public EditOptions() { }

    /// <summary>
    /// Option to set the readonly attribute of the element. If the value is true and element is select it loses it's blur handling
    /// http://www.trirand.com/jqgridwiki/doku.php?id=wiki:common_rules#readonly
    /// </summary>
    [Newtonsoft.Json.JsonProperty("readonly")]
    public bool? Readonly { get; set; }

    /// <summary>
    /// Элементы только для типа Checkbox, Radio, Select
    /// http://www.trirand.com/jqgridwiki/doku.php?id=wiki:common_rules#value
    /// </summary>
    [Newtonsoft.Json.JsonProperty("value")]
    public object Value { get; set; }

    /// <summary>
    /// Элементы только для типа Select
    /// http://www.trirand.com/jqgridwiki/doku.php?id=wiki:common_rules#dataurl
    /// </summary>
    [Newtonsoft.Json.JsonProperty("dataUrl")]
    public string DataUrl { get; set; }

    /// <summary>
    /// Элемент только для типа Select
    /// http://www.trirand.com/jqgridwiki/doku.php?id=wiki:common_rules#buildselect
    /// </summary>
    [Newtonsoft.Json.JsonProperty("buildSelect")]
    public string BuildSelect { get; set; }

    /// <summary>
    /// Если нужно, то можно установить как стандартную подстветку поля, так и свою
    /// для поиска: http://www.trirand.com/jqgridwiki/doku.php?id=wiki:toolbar_searching#additional_notes_to_dateinit
    /// для редактирования: http://www.trirand.com/jqgridwiki/doku.php?id=wiki:common_rules#datainit
    /// </summary>
    [Newtonsoft.Json.JsonProperty("dataInit")]
    public string DataInit { get; set; }

    /// <summary>
    /// http://www.trirand.com/jqgridwiki/doku.php?id=wiki:common_rules#dataevents
    /// </summary>
    [Newtonsoft.Json.JsonProperty("dataEvents")]
    public object DataEvents { get; set; }

    /// <summary>
    /// Используется только в режиме редактирования или вставки
    /// должно быть значением, которое по умолчанию использовать поля из списка:
    /// http://www.trirand.com/jqgridwiki/doku.php?id=wiki:common_rules#defaultvalue
    /// Пример: http://www.trirand.com/jqgridwiki/doku.php?id=wiki:list_of_default_rules
    /// </summary>
    [Newtonsoft.Json.JsonProperty("defaultValue")]
    public object DefaultValue { get; set; }

    [Newtonsoft.Json.JsonProperty("NullIfEmpty")]
    public bool? NullIfEmpty { get; set; }

    /// <summary>
    /// for CustomConverter
    /// </summary>
    [Newtonsoft.Json.JsonProperty("custom_element")]
    public object CustomElement { get; set; }

    /// <summary>
    /// for CustomConverter
    /// </summary>
    [Newtonsoft.Json.JsonProperty("custom_value")]
    public object CustomValue { get; set; }

    /// <summary>
    /// Declared as object, so it is written with the properties of the runtime instance; for
    /// example, an EditOptionsOtherOptionsForString gives {multiline:true}. A null value leaves
    /// other_options out.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("other_options")]
    public object OtherOptions { get; set; }
}

[Serializable]
public class EditOptionsOtherOptionsForString
{
    /// <summary>
    /// Только для типа данных "string" - Использование поля ввода "textarea"
    /// </summary>
    [Newtonsoft.Json.JsonProperty("multiline")]
    public bool? Multiline { get; set; }
}

[Serializable]
public class EditOptionsOtherOptionsForCollection
{
    /// <summary>
    /// Возможность добавлять элементы для массива или словаря
    /// </summary>
    [Newtonsoft.Json.JsonProperty("canAdd")]
    public bool? CanAdd { get; set; }

    /// <summary>
    /// Возможность удалять элементы из массива или словаря
    /// </summary>
    [Newtonsoft.Json.JsonProperty("canDelete")]
    public bool? CanDelete { get; set; }

    /// <summary>
    /// Разделитель для вывода значений в строку
    /// </summary>
    [Newtonsoft.Json.JsonProperty("separator")]
    public string Separator { get; set; }
}

[Serializable]
public class EditOptionsOtherOptionsForArrray : EditOptionsOtherOptionsForCollection
{
    /// <summary>
    /// Только для типа данных "массив" - тип вложения (TypeSimpleInnerForCollection)
    /// </summary>
    [Newtonsoft.Json.JsonProperty("innerType")]
    public string InnerType { get; set; }

    /// <summary>
    /// Declared as the interface, so the runtime class decides which fields are written. For
    /// JqWebGridColumnSimpleOptions these are edittype, editoptions, editrules and formatoptions,
    /// each omitted when null.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("innerTypeOptions")]
    public IJqWebGridColumnSimpleOptions InnerTypeOptions { get; set; }
}

[Serializable]
public class EditOptionsOtherOptionsForDictionary : EditOptionsOtherOptionsForCollection
{
    /// <summary>
    /// Только для типа данных "массив" - тип вложения (TypeSimpleInnerForCollection)
    /// </summary>
    [Newtonsoft.Json.JsonProperty("keyType")]
    public string KeyType { get; set; }

    [Newtonsoft.Json.JsonProperty("keyOptions")]
    public IJqWebGridColumnSimpleOptions KeyOptions { get; set; }

    /// <summary>
    /// Только для типа данных "массив" - тип вложения (TypeSimpleInnerForCollection)
    /// </summary>
    [Newtonsoft.Json.JsonProperty("valueType")]
    public string ValueType { get; set; }

    [Newtonsoft.Json.JsonProperty("valueOptions")]
    public IJqWebGridColumnSimpleOptions ValueOptions { get; set; }
}
#endregion
