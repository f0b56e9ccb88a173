/*
 * Describes what is needed to set up one grid on a page: its id and data URL, the paging and
 * sorting state, the columns, which toolbar actions are on, and the URLs for adding, editing and
 * deleting rows.
 */
using System.Collections.Generic;

namespace Sellerix.JqGrid.Rcl.Models
{
    public interface IJqWebGrid
    {
        string Id { get; }

        string Url { get; }

        public int Page { get; }

        public string SortColumn { get; }

        public bool CanSort { get; }

        public bool IsMultiSort { get; }

        public bool IsAsc { get; }

        public int CountOfRow { get; }

        public ICollection<IJqWebGridColumn> Columns { get; }

        /// <summary>
        /// ActionFormat is the only member with a setter, so callers can assign it through the
        /// interface.
        /// </summary>
        public string ActionFormat { get; set; }

        int RowPerPage { get; }

        bool CanAdd { get; }

        bool CanEdit { get; }

        bool CanBatchEdit { get; }

        bool CanDel { get; }

        bool CanSearch { get; }

        bool CanRefresh { get; }

        bool CanView { get; }

        string AddUrl { get; }

        string EditUrl { get; }

        string DeleteUrl { get; }

        /// <summary>
        /// Load the data only once. Resort, repage and paging abilities can be used. The data cannot be updated.
        /// </summary>
        bool LoadOnce { get; }

        bool ViewRecords { get; }

        bool PgButtons { get; }

        bool PgInput { get; }
    }
}
