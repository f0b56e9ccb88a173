namespace Sellerix.JqGrid.Rcl.Models
{
    /// <summary>
    /// Formatting and editing options for a column, kept separate from the IJqWebGridColumn
    /// members.
    /// </summary>
    public interface IJqWebGridColumnSimpleOptions
    {
        /// <summary>
        /// FormOptions for Stype == SelectBox, USelectBox and multiselect
        /// </summary>
        IFormatOptions FormatOptions { get; set; }

        string EditType { get; set; }

        EditOptions EditOptions { get; set; }

        EditRules EditRules { get; set; }
    }
}
