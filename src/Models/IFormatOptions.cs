namespace Sellerix.JqGrid.Rcl.Models
{
    /// <summary>
    /// Marks a class whose instance a column writes as its formatoptions.
    /// </summary>
    public interface IFormatOptions
    {
    }
}
