// Stand-in for the maker's Sellerix.Logger package, which can't be had here: the one call that
// GridModelBinder makes.
namespace Sellerix.Logger
{
    public static class Log
    {
        /// <summary>
        /// Writes the exception to standard error.
        /// </summary>
        public static void Error(Exception exception) => Console.Error.WriteLine(exception);
    }
}
