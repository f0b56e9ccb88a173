/*
 * Describes one grid column: its label, name and index, how it is searched and sorted, and its
 * formatter.
 */
namespace Sellerix.JqGrid.Rcl.Models
{
    public interface IJqWebGridColumn
    {
        string Label { get; set; }

        string Name { get; set; }

        string Index { get; set; }

        SearchOptions SearchOptions { get; set; }

        string SortType { get; set; }

        string Stype { get; set; }

        /// <summary>
        /// Nullable, so an unset value can be told apart from false.
        /// </summary>
        bool? Sortable { get; set; }

        bool? ColMenu { get; set; }
        string Formatter { get; set; }
    }
}
