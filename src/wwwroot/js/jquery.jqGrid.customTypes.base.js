// Custom edit types for jqGrid's edittype "custom" (editoptions custom_element and custom_value):
// the pair for a string, and the helpers that build a simple element from an edittype with its
// editoptions and read its value back, which the collections file uses too.
var CustomTypes = (function ($) {
    "use strict";

    return {
        // An element of a jqGrid edittype ("text", "textarea", "select", "checkbox", "custom"...)
        // holding value, built by jqGrid's createEl: the edittype is type, else typeOptions.edittype,
        // else "text", with typeOptions.editoptions; grid is the grid's element.
        createElement: function (grid, type, typeOptions, value) {
            var edittype = type || (typeOptions && typeOptions.edittype) || "text";
            return $($.jgrid.createEl.call(grid, edittype, $.extend({}, typeOptions && typeOptions.editoptions), value == null ? "" : value, true));
        },

        // The value of an element that createElement built with the same type and typeOptions.
        elementValue: function (grid, $element, type, typeOptions) {
            if ((type || (typeOptions && typeOptions.edittype)) === "custom") {
                return typeOptions.editoptions.custom_value.call(grid, $element.find(".customelement").addBack(".customelement"), "get");
            }
            if ($element.is(":checkbox")) {
                return $element.is(":checked") ? $element.val() : $element.attr("offval");
            }
            return $element.val();
        },

        // A string: a textarea where other_options.multiline, else a text input.
        stringElement: function (value, options) {
            var multiline = options.other_options && options.other_options.multiline;
            return CustomTypes.createElement(this, multiline ? "textarea" : "text", null, value);
        },

        stringValue: function ($element, operation, value) {
            if (operation === "set") {
                $element.val(value);
            }
            return $element.val();
        }
    };
})(jQuery);
