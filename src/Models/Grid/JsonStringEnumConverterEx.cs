using System.Reflection;
using System.Runtime.Serialization;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Sellerix.JqGrid.Rcl.Models.Grid;

/// <summary>
/// Reads and writes an enum by the value of its [EnumMember] attribute, so "cn" reads as
/// WhereOperation.Contains; a member without the attribute goes by its name. An unknown text
/// throws JsonException.
/// </summary>
public class JsonStringEnumConverterEx<TEnum> : JsonConverter<TEnum> where TEnum : struct, Enum
{
    private readonly Dictionary<TEnum, string> _enumToText = Enum.GetValues<TEnum>().ToDictionary(
        value => value,
        value => typeof(TEnum).GetField(value.ToString()).GetCustomAttribute<EnumMemberAttribute>()?.Value ?? value.ToString());

    public override TEnum Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        var text = reader.GetString();
        foreach (var pair in _enumToText)
        {
            if (pair.Value == text)
            {
                return pair.Key;
            }
        }

        throw new JsonException($"Unknown {typeof(TEnum).Name} value: {text}");
    }

    public override void Write(Utf8JsonWriter writer, TEnum value, JsonSerializerOptions options) => writer.WriteStringValue(_enumToText[value]);
}
