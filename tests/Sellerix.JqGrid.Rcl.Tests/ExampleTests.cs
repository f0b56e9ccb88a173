/*
 * Runs the example app in memory through WebApplicationFactory and checks the JSON and HTML its
 * endpoints return. All tests in the class share one factory and one singleton product store, and
 * each test opens its own client.
 */
using System.Text;
using System.Text.Json;
using Microsoft.AspNetCore.Mvc.Testing;
using Sellerix.JqGrid.Rcl.Extensions;

namespace Sellerix.JqGrid.Rcl.Tests;

/// <summary>
/// The library's jobs over HTTP, through the example app.
/// </summary>
public class ExampleTests(WebApplicationFactory<Program> factory) : IClassFixture<WebApplicationFactory<Program>>
{
    /// <summary>
    /// Filters are escaped because their JSON holds quotes, braces and colons.
    /// </summary>
    private Task<string> GetData(string query, string filters) =>
        factory.CreateClient().GetStringAsync("/Home/Data?" + query + "&filters=" + Uri.EscapeDataString(filters));

    /// <summary>
    /// Reads only each row's id, in response order.
    /// </summary>
    private static int[] Ids(string json) =>
        JsonDocument.Parse(json).RootElement.GetProperty("rows").EnumerateArray().Select(row => row.GetProperty("id").GetInt32()).ToArray();

    [Fact]
    public async Task DataAnswersTheQueryWithAndFilters()
    {
        // Active rows with Price of at least 1 are Notebook (3.2) and Stapler (12). Pencil fails
        // the price rule, and Eraser and Ruler are discontinued. Sorted by price at one row a
        // page, page 2 holds Stapler, with 2 pages and 2 records.
        var json = await GetData("_search=true&page=2&rows=1&sidx=Price&sord=asc",
            """{"groupOp":"AND","rules":[{"field":"Status","op":"eq","data":"Active"},{"field":"Price","op":"ge","data":"1"}]}""");

        Assert.Equal("""{"rows":[{"id":4,"name":"Stapler","price":12,"status":"Active","notes":"","tags":[],"attributes":{}}],"total":2,"page":2,"records":2}""", json);
    }

    [Fact]
    public async Task DataJoinsOrFiltersWithoutDuplicates()
    {
        // Pencil matches both rules, since it begins with P and costs 0.5; Eraser at 0.8 matches
        // only the price rule, so the result is ids 1 and 3 with Pencil once.
        var json = await GetData("_search=true&page=1&rows=10",
            """{"groupOp":"OR","rules":[{"field":"Name","op":"bw","data":"P"},{"field":"Price","op":"lt","data":"1"}]}""");

        Assert.Equal([1, 3], Ids(json));
    }

    [Fact]
    public async Task DataAnswersUnfilteredFirstPageWhenFiltersFailToParse()
    {
        // "in" is not a known op code and its data is an array, so the filters fail to parse. The
        // response then holds every row on page 1, ignoring page=3 and rows=2.
        var json = await GetData("_search=true&page=3&rows=2",
            """{"groupOp":"AND","rules":[{"field":"Id","op":"in","data":[1,2]}]}""");

        Assert.Equal([1, 2, 3, 4, 5], Ids(json));
        Assert.Contains("\"page\":1,\"records\":5", json);
    }

    [Fact]
    public async Task AllAnswersEveryRowAsOnePage()
    {
        var json = await factory.CreateClient().GetStringAsync("/Home/All");

        Assert.Equal([1, 2, 3, 4, 5], Ids(json));
        Assert.EndsWith("\"total\":1,\"page\":1,\"records\":5}", json);
    }

    [Fact]
    public async Task PageRendersTheGridAndTheLibraryTags()
    {
        var html = await factory.CreateClient().GetStringAsync("/");

        // The column name is lower-cased while the index keeps "Id".
        Assert.Contains("""colModel: [{key:true,label:"Id",name:"id",index:"Id",""", html);
        Assert.Contains("""<table id="products"></table>""", html);
        Assert.Contains(new StringBuilder().SetJqGridStyles().ToString(), html);
        Assert.Contains(new StringBuilder().SetJqGridScripts().ToString(), html);
        Assert.Contains(new StringBuilder().SetCustomTypeScripts().ToString(), html);
    }
}
