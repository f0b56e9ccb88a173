// Stand-in for the maker's Sellerix.Paginator package, which can't be had here: the members that
// JsonJqGrid<T> reads, and one Paginator<T> that pages an IQueryable<T>.
namespace Sellerix.Paginator
{
    /// <summary>
    /// One page of rows with the figures that a grid's pager needs.
    /// </summary>
    public interface IPaginator<T>
    {
        int CountOfRow { get; }

        int Page { get; }

        int TotalCount { get; }

        IList<T> List { get; }
    }

    /// <summary>
    /// Pages a query: TotalCount counts all of its rows, List holds the rows of Page (1-based) at
    /// CountOfRow rows a page.
    /// </summary>
    public class Paginator<T> : IPaginator<T>
    {
        public Paginator(IQueryable<T> query, int page, int countOfRow)
        {
            Page = page;
            CountOfRow = countOfRow;
            TotalCount = query.Count();
            List = query.Skip((page - 1) * countOfRow).Take(countOfRow).ToList();
        }

        public int CountOfRow { get; }

        public int Page { get; }

        public int TotalCount { get; }

        public IList<T> List { get; }
    }
}
