using System.ComponentModel;
using JqGridExample.Models;
using Microsoft.AspNetCore.Mvc;
using Sellerix.JqGrid.Rcl.Extensions;
using Sellerix.JqGrid.Rcl.Models.Grid;
using Sellerix.Paginator;

namespace JqGridExample.Controllers;

public class HomeController(ProductStore store) : Controller
{
    public IActionResult Index() => View(new ProductGrid());

    /// <summary>
    /// Answers the grid's query: its search, sort and page.
    /// </summary>
    public JsonResult Data(GridSettings grid) =>
        this.JqGridJsonResult(new Paginator<Product>(store.Products.AsQueryable().GridQuery(grid, nameof(Product.Id), ListSortDirection.Ascending), grid.Page, grid.RowsPerPage));

    /// <summary>
    /// All rows as one page.
    /// </summary>
    public JsonResult All() => this.JqGridJsonResult(store.Products);

    /// <summary>
    /// The grid's delete dialog posts the row's id.
    /// </summary>
    [HttpPost]
    public IActionResult Delete(int id)
    {
        store.Products.RemoveAll(product => product.Id == id);
        return Ok();
    }

    /// <summary>
    /// The grid's save button posts its rows: known ids are updated, the others added.
    /// </summary>
    [HttpPost]
    public IActionResult Save([FromBody] List<Product> rows)
    {
        foreach (var row in rows)
        {
            var index = store.Products.FindIndex(product => product.Id == row.Id);
            if (index < 0)
            {
                store.Products.Add(row);
            }
            else
            {
                store.Products[index] = row;
            }
        }

        return Ok();
    }
}
