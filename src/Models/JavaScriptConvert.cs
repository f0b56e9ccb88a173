/*
 * Serializes objects to JSON with Newtonsoft, leaving out null properties and writing enums as
 * their names. SerializeObject writes property names unquoted, giving JavaScript object-literal
 * text; SerializeResponseObject keeps the names quoted.
 */
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Sellerix.JqGrid.Rcl.Models;

public static class JavaScriptConvert
{
    #region Methods: Public

    public static string SerializeObject(object value)
    {
        using (var sw = new StringWriter())
        {
            using (var writer = new JsonTextWriter(sw))
            {
                var serializer = new JsonSerializer { NullValueHandling = NullValueHandling.Ignore };
                serializer.Converters.Add(new StringEnumConverter());
                // With quoting off, {"label":"Id"} comes out as {label:"Id"}; the regex in
                // GetColumnsJson matches this unquoted name:"..." form.
                writer.QuoteName = false;
                serializer.Serialize(writer, value);

                return sw.ToString();
            }
        }
    }

    public static string SerializeResponseObject(object value)
    {
        using (var sw = new StringWriter())
        {
            using (var writer = new JsonTextWriter(sw))
            {
                var serializer = new JsonSerializer { NullValueHandling = NullValueHandling.Ignore };
                serializer.Converters.Add(new StringEnumConverter());
                serializer.Serialize(writer, value);

                return sw.ToString();
            }
        }
    }

    #endregion
}
