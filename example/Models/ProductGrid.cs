/*
 * Gives the products grid fixed settings through IJqWebGrid. Index hands an instance to the view,
 * where the library renders the table and its column model from these values. The grid loads rows
 * from /Home/Data, posts edits to /Home/Save and posts deletions to /Home/Delete. The columns
 * follow Product's properties; a column's name is lower-cased to match the camelCase row JSON,
 * while its index keeps the property name that Data sorts and filters by.
 */
using Sellerix.JqGrid.Rcl.Models;

namespace JqGridExample.Models;

/// <summary>
/// The settings of the products grid, which the library's _JqWebGrid partial renders.
/// </summary>
public class ProductGrid : IJqWebGrid
{
    /// <summary>
    /// These are jqGrid search operator codes, which JsonStringEnumConverterEx reads into
    /// WhereOperation values: "cn" is Contains, for example.
    /// </summary>
    private static readonly string[] TextOperations = ["cn", "eq", "bw", "ew", "nc", "ne"];
    private static readonly string[] NumberOperations = ["eq", "ne", "lt", "le", "gt", "ge"];

    public string Id => "products";

    public string Url => "/Home/Data";

    public int Page => 1;

    /// <summary>
    /// Matches the default that Data passes to GridQuery, Id ascending, so the first load and a
    /// request sent without sidx come back in the same order.
    /// </summary>
    public string SortColumn => "Id";

    public bool CanSort => true;

    public bool IsMultiSort => false;

    public bool IsAsc => true;

    public int CountOfRow => 10;

    /// <summary>
    /// This is a per-instance collection, so callers can replace the columns, as a test does.
    /// Status searches only by "eq" through a select whose first entry has an empty value labelled
    /// All. Tags and Attributes are neither sortable nor searchable, and they are edited through
    /// the CustomTypes script functions. Those functions are named as strings that the column JSON
    /// writes unquoted, as script references.
    /// </summary>
    public ICollection<IJqWebGridColumn> Columns { get; } =
    [
        new JqWebGridColumn("Id", "Id", "Id", new SearchOptions(NumberOperations), "int", null, key: true, editable: true),
        new JqWebGridColumn("Name", "Name", "Name", new SearchOptions(TextOperations), "text", null, editable: true),
        new JqWebGridColumn("Price", "Price", "Price", new SearchOptions(NumberOperations), "number", null, editable: true),
        new JqWebGridColumn("Status", "Status", "Status", new SearchOptions(["eq"], ":All;Active:Active;Discontinued:Discontinued"), "text", null,
            editable: true, editType: "select", editOptions: new EditOptions { Value = "Active:Active;Discontinued:Discontinued" }, stype: "select"),
        new JqWebGridColumn("Notes", "Notes", "Notes", new SearchOptions(TextOperations), "text", null, editable: true, editType: "custom",
            editOptions: new EditOptions { CustomElement = "CustomTypes.stringElement", CustomValue = "CustomTypes.stringValue", OtherOptions = new EditOptionsOtherOptionsForString { Multiline = true } }),
        new JqWebGridColumn("Tags", "Tags", "Tags", null, null, null, editable: true, editType: "custom", sortable: false, formatter: "customArray", search: false,
            editOptions: new EditOptions
            {
                CustomElement = "CustomTypes.arrayElement", CustomValue = "CustomTypes.arrayValue",
                OtherOptions = new EditOptionsOtherOptionsForArrray { InnerType = "text", InnerTypeOptions = new JqWebGridColumnSimpleOptions(), CanAdd = true, CanDelete = true, Separator = ", " }
            }),
        new JqWebGridColumn("Attributes", "Attributes", "Attributes", null, null, null, editable: true, editType: "custom", sortable: false, formatter: "customDictionary", search: false,
            editOptions: new EditOptions
            {
                CustomElement = "CustomTypes.dictionaryElement", CustomValue = "CustomTypes.dictionaryValue",
                OtherOptions = new EditOptionsOtherOptionsForDictionary { KeyType = "text", ValueType = "text", CanAdd = true, CanDelete = true, Separator = "; " }
            })
    ];

    public string ActionFormat { get; set; }

    public int RowPerPage => 10;

    public bool CanAdd => true;

    public bool CanEdit => true;

    public bool CanBatchEdit => true;

    public bool CanDel => true;

    public bool CanSearch => true;

    public bool CanRefresh => true;

    public bool CanView => true;

    public string AddUrl => "";

    public string EditUrl => "/Home/Save";

    public string DeleteUrl => "/Home/Delete";

    /// <summary>
    /// When false, each page change, sort and search makes a new request to /Home/Data instead of
    /// being done in the browser.
    /// </summary>
    public bool LoadOnce => false;

    public bool ViewRecords => true;

    public bool PgButtons => true;

    public bool PgInput => true;
}
