/*
 * Lists the comparisons a search rule can ask for, each tagged with a short serialized name
 * through EnumMember.
 */
using System.Runtime.Serialization;

namespace Sellerix.JqGrid.Rcl.Models.Grid
{
    public enum WhereOperation
    {
        [EnumMember(Value = "eq")] Equal,
        [EnumMember(Value = "ne")] NotEqual,
        [EnumMember(Value = "cn")] Contains,
        [EnumMember(Value = "nc")] NotContains,
        [EnumMember(Value = "le")] LessOrEquals,
        [EnumMember(Value = "lt")] Less,
        [EnumMember(Value = "gt")] Greater,
        [EnumMember(Value = "ge")] GreaterOrEquals,
        [EnumMember(Value = "bw")] BeginWith,
        [EnumMember(Value = "bn")] DoesNotBeginWith,
        [EnumMember(Value = "ew")] EndWith,
        [EnumMember(Value = "en")] DoesNotEndWith,
        [EnumMember(Value = "nu")] IsNull,
        [EnumMember(Value = "nn")] IsNotNull,
        /// <summary>
        /// In and NotIn have no case in LinqExtensions.Where, which throws
        /// ArgumentOutOfRangeException for them.
        /// </summary>
        [EnumMember(Value = "in")] In,
        [EnumMember(Value = "ni")] NotIn
    }
}
