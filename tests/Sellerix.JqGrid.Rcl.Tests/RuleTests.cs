/*
 * Checks the library's query, paging and serialization helpers directly, without HTTP, mostly
 * against a three-item query. Each item's Count identifies it in the results.
 */
using System.ComponentModel;
using System.Text.Json;
using Sellerix.JqGrid.Rcl.Extensions;
using Sellerix.JqGrid.Rcl.Models;
using Sellerix.JqGrid.Rcl.Models.Grid;

namespace Sellerix.JqGrid.Rcl.Tests;

/// <summary>
/// The rules under the jobs: filters, sorting, paging, serialization.
/// </summary>
public class RuleTests
{
    public enum Kind
    {
        Plain,
        Special
    }

    public record Item(string Name, int Count, string Note, Kind Kind = Kind.Plain, int? Size = null);

    /// <summary>
    /// Apple's Note is null and banana's is empty, which lets IsNull tell them apart. Only banana
    /// has a Size, which tests filtering on a nullable int.
    /// </summary>
    private static readonly IQueryable<Item> Items = new[]
    {
        new Item("apple", 1, null),
        new Item("banana", 2, "", Size: 5),
        new Item("cherry", 3, "x")
    }.AsQueryable();

    private static int[] Counts(IQueryable<Item> query) => query.Select(item => item.Count).ToArray();

    [Theory]
    [InlineData("Name", WhereOperation.Contains, "an", new[] { 2 })]
    [InlineData("Name", WhereOperation.NotContains, "an", new[] { 1, 3 })]
    [InlineData("Name", WhereOperation.BeginWith, "ch", new[] { 3 })]
    [InlineData("Name", WhereOperation.DoesNotBeginWith, "ch", new[] { 1, 2 })]
    [InlineData("Name", WhereOperation.EndWith, "le", new[] { 1 })]
    [InlineData("Name", WhereOperation.DoesNotEndWith, "le", new[] { 2, 3 })]
    [InlineData("Count", WhereOperation.Equal, "2", new[] { 2 })]
    [InlineData("Count", WhereOperation.NotEqual, "2", new[] { 1, 3 })]
    [InlineData("Count", WhereOperation.Less, "2", new[] { 1 })]
    [InlineData("Count", WhereOperation.LessOrEquals, "2", new[] { 1, 2 })]
    [InlineData("Count", WhereOperation.Greater, "2", new[] { 3 })]
    [InlineData("Count", WhereOperation.GreaterOrEquals, "2", new[] { 2, 3 })]
    [InlineData("Note", WhereOperation.IsNull, "", new[] { 1 })]
    [InlineData("Note", WhereOperation.IsNotNull, "", new[] { 2, 3 })]
    [InlineData("Count", WhereOperation.IsNull, "", new int[0])]
    [InlineData("Size", WhereOperation.Equal, "5", new[] { 2 })]
    public void WhereAppliesEachOperation(string field, WhereOperation operation, string data, int[] expected)
    {
        Assert.Equal(expected, Counts(Items.Where(field, data, operation)));
    }

    [Fact]
    public void OrderByWalksADottedPath()
    {
        // Name lengths are apple 5, banana 6 and cherry 6. Descending puts the tied banana and
        // cherry first in their source order, then apple.
        Assert.Equal([2, 3, 1], Counts(Items.OrderBy("Name.Length", null, ListSortDirection.Descending)));
    }

    [Fact]
    public void GridQuerySortsByDefaultColumnAndDirectionWhenNoneIsSent()
    {
        // An empty GridSettings carries no sort, so the default column and direction apply: Count
        // descending gives 3, 2, 1.
        Assert.Equal([3, 2, 1], Counts(Items.GridQuery(new GridSettings(), "Count", ListSortDirection.Descending)));
    }

    [Theory]
    [InlineData(95, 4)]
    [InlineData(90, 3)]
    [InlineData(0, 0)]
    public void PageCountIsTheCeilingOfRowsPerPage(int totalRows, int expectedPages)
    {
        // At 30 rows a page, 95 rows need 4 pages (three full pages and 5 rows), 90 fit exactly in
        // 3, and 0 rows give 0 pages.
        Assert.Equal(expectedPages, new JsonJqGrid((ushort)30, 1, totalRows).TotalPages);
    }

    [Fact]
    public void UnknownOperationCodeDoesNotParse()
    {
        // No member maps to "xx", so Read throws JsonException.
        var options = new JsonSerializerOptions { Converters = { new JsonStringEnumConverterEx<WhereOperation>() } };

        Assert.Throws<JsonException>(() => JsonSerializer.Deserialize<Rule>("""{"field":"Name","op":"xx","data":"a"}""", options));
    }

    [Fact]
    public void ColumnsJsonLeavesScriptReferencesUnquoted()
    {
        // A fresh ProductGrid owns its Columns, so clearing them here affects only this instance.
        var grid = new JqGridExample.Models.ProductGrid();
        grid.Columns.Clear();
        grid.Columns.Add(new JqWebGridColumn("Date", "Date", "Date", new SearchOptions(["eq"], dataInit: "datePick"), "date", null,
            editOptions: new EditOptions { CustomElement = "makeElement", CustomValue = "readValue" }));

        var json = grid.GetColumnsJson().ToString();

        // Functions named in dataInit, custom_element and custom_value must reach the page as
        // references, not strings.
        Assert.Contains("searchoptions:{sopt:[\"eq\"],dataInit:datePick}", json);
        Assert.Contains("custom_element:makeElement,custom_value:readValue", json);
    }

    [Fact]
    public void ResponseObjectKeepsNamesQuotedAndLeavesNullsOut()
    {
        // Names stay as declared, not camelCased, the null Note is dropped, and the enum is
        // written by name.
        Assert.Equal("""{"Name":"apple","Kind":"Special"}""", JavaScriptConvert.SerializeResponseObject(new { Name = "apple", Note = (string)null, Kind = Kind.Special }));
    }
}
