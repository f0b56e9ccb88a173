/*
 * Holds a jqGrid filter group, a group operator and its rules, read from JSON.
 */
using System.Text.Json.Serialization;

namespace Sellerix.JqGrid.Rcl.Models.Grid;

/// <summary>
/// Нодель фильтра
/// </summary>
public class Filter
{
    [JsonPropertyName("groupOp")]
    public string groupOp { get; set; }

    [JsonPropertyName("rules")]
    public Rule[] rules { get; set; }
}
