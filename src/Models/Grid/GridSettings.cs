/*
 * Holds the paging, sorting and search criteria filled in by GridModelBinder. GridQuery reads
 * IsSearch, Where, SortColumn and SortOrder.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Mvc;

namespace Sellerix.JqGrid.Rcl.Models.Grid
{
    [ModelBinder(BinderType = typeof(GridModelBinder))]
    public class GridSettings
    {
        public bool IsSearch { get; set; }

        [Range(0, 100)]
        public ushort RowsPerPage { get; set; }

        [Range(0, int.MaxValue)]
        public int Page { get; set; }

        /// <summary>
        /// A dot-separated path selects a nested property.
        /// </summary>
        [MaxLength(255)]
        public string SortColumn { get; set; }

        /// <summary>
        /// When this is null, OrderBy uses its default direction.
        /// </summary>
        public ListSortDirection? SortOrder { get; set; }

        public Filter Where { get; set; }
    }
}
