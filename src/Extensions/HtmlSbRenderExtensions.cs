/*
 * Appends fixed script and stylesheet tags for the grid's static assets to a StringBuilder and
 * returns that same builder, so calls can be chained while a page's HTML is assembled. Each method
 * writes one block of tags. The order of the calls sets the order of the tags in the output.
 */
using System.Text;

namespace Sellerix.JqGrid.Rcl.Extensions
{
    public static class HtmlSbRenderExtensions
    {
        /// <summary>
        /// Browsers load and run plain script tags in document order, so the locale file runs
        /// before the main grid script and the plugin files run after it. The raw string's closing
        /// quotes set how much leading space is stripped, and the blank line before them ends each
        /// block with an empty line.
        /// </summary>
        public static StringBuilder SetJqGridScripts(this StringBuilder htmlSb) => htmlSb.AppendLine("""
                                                                                                     <script src="/_content/Sellerix.JqGrid.Rcl/js/i18n/grid.locale-en.js"></script>
                                                                                                     <script src="/_content/Sellerix.JqGrid.Rcl/js/jquery.jqGrid.js"></script>
                                                                                                     <script src="/_content/Sellerix.JqGrid.Rcl/js/jquery.jqGrid.setColWidth.js"></script>
                                                                                                     <script src="/_content/Sellerix.JqGrid.Rcl/js/jquery.jqGrid.autoWidthColumns.js"></script>
                                                                                                     <script src="/_content/Sellerix.JqGrid.Rcl/js/jquery.jqGrid.navButtons.js"></script>

                                                                                                     """);

        /// <summary>
        /// The base grid stylesheet comes first and the library's own sheet second, so when
        /// selectors are equal the second sheet's rules win.
        /// </summary>
        public static StringBuilder SetJqGridStyles(this StringBuilder htmlSb) => htmlSb.AppendLine("""
                                                                                                    <link href="/_content/Sellerix.JqGrid.Rcl/css/jquery.jqGrid/ui.jqgrid.css" rel="stylesheet">
                                                                                                     <link href = "/_content/Sellerix.JqGrid.Rcl/css/JqGrid.css" rel = "stylesheet">

                                                                                                    """);

        /// <summary>
        /// Adds the two custom type scripts, with the base file before the collections file. It
        /// does not append the main grid scripts and does not check whether SetJqGridScripts was
        /// called.
        /// </summary>
        public static StringBuilder SetCustomTypeScripts(this StringBuilder htmlSb) => htmlSb.AppendLine("""
                                                                                                            <script src="/_content/Sellerix.JqGrid.Rcl/js/jquery.jqGrid.customTypes.base.js"></script>
                                                                                                            <script src="/_content/Sellerix.JqGrid.Rcl/js/jquery.jqGrid.customTypes.collections.js"></script>

                                                                                                            """);
    }
}
