// Stand-in for the maker's Sellerix.StringExtensions package, which can't be had here: the one
// extension that JqWebGridColumn calls.
namespace Sellerix.StringExtensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// Lower-cases the first character only: "Name" becomes "name", as the camelCase rows that
        /// JqGridJsonResult writes name it.
        /// </summary>
        public static string FirstCharToLowerCase(this string value) =>
            string.IsNullOrEmpty(value) ? value : char.ToLowerInvariant(value[0]) + value[1..];
    }
}
