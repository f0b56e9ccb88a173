/*
 * One search condition: a property path, an operation and a raw text value.
 */
namespace Sellerix.JqGrid.Rcl.Models.Grid
{
    public class Rule
    {
        public string field { get; set; }

        public WhereOperation op { get; set; }

        public string data { get; set; }
    }
}
