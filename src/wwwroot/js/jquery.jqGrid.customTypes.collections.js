// Custom edit types for collections, built from CustomTypes' simple elements: the custom_element
// and custom_value pair for an array (CustomTypes.arrayElement, CustomTypes.arrayValue) and for a
// dictionary (CustomTypes.dictionaryElement, CustomTypes.dictionaryValue), and the formatters
// customArray and customDictionary, which show a collection in its cell joined by the separator.
(function ($) {
    "use strict";

    function otherOptions(options) {
        return (options && options.other_options) || {};
    }

    // A list of entries, one line each: an entry's elements, a remove control where canDelete, and
    // an add control below where canAdd. newEntry(entry) makes the elements of one entry,
    // toEntries(value) the entries of a value, and read(elements of each entry) the value back.
    function collectionElement(other, value, newEntry, toEntries, read) {
        var $list = $("<div>").addClass("jqgrid-collection"),
            $entries = $("<div>").appendTo($list);

        function addEntry(entry) {
            var $entry = $("<div>").addClass("jqgrid-collection-entry").append(newEntry(entry)).appendTo($entries);
            if (other.canDelete) {
                $("<button type='button'>").text("-").attr("title", "Remove").on("click", function () { $entry.remove(); }).appendTo($entry);
            }
        }

        if (other.canAdd) {
            $("<button type='button'>").text("+").attr("title", "Add").on("click", function () { addEntry(); }).appendTo($list);
        }
        $list.data("fill", function (newValue) {
            $entries.empty();
            $.each(toEntries(newValue), function (i, entry) { addEntry(entry); });
        }).data("read", function () {
            return read($entries.children().map(function () { return [$(this).children(":not(button)").get()]; }).get());
        });
        $list.data("fill")(value);
        return $list;
    }

    // The custom_value of both collections.
    function collectionValue($list, operation, value) {
        if (operation === "set") {
            $list.data("fill")(value);
        }
        return $list.data("read")();
    }

    // jqGrid passes the formatted cell's unformat value: the collection, or "" for none.
    function arrayItems(value) {
        return Array.isArray(value) ? value : [];
    }

    function dictionaryPairs(value) {
        return $.map(value && typeof value === "object" ? value : {}, function (item, key) { return [[key, item]]; });
    }

    $.extend(CustomTypes, {
        // An array: one element per item, from other_options.innerType and innerTypeOptions.
        arrayElement: function (value, options) {
            var grid = this, other = otherOptions(options);
            return collectionElement(other, value, function (item) {
                return CustomTypes.createElement(grid, other.innerType, other.innerTypeOptions, item);
            }, arrayItems, function (entries) {
                return $.map(entries, function (elements) {
                    return [CustomTypes.elementValue(grid, $(elements[0]), other.innerType, other.innerTypeOptions)];
                });
            });
        },

        arrayValue: collectionValue,

        // A dictionary: a key element and a value element per pair, from other_options.keyType and
        // keyOptions, valueType and valueOptions.
        dictionaryElement: function (value, options) {
            var grid = this, other = otherOptions(options);
            return collectionElement(other, value, function (pair) {
                pair = pair || [];
                return [
                    CustomTypes.createElement(grid, other.keyType, other.keyOptions, pair[0])[0],
                    CustomTypes.createElement(grid, other.valueType, other.valueOptions, pair[1])[0]
                ];
            }, dictionaryPairs, function (entries) {
                var dictionary = {};
                $.each(entries, function (i, elements) {
                    dictionary[CustomTypes.elementValue(grid, $(elements[0]), other.keyType, other.keyOptions)] =
                        CustomTypes.elementValue(grid, $(elements[1]), other.valueType, other.valueOptions);
                });
                return dictionary;
            });
        },

        dictionaryValue: collectionValue
    });

    // The cell shows the joined text and keeps the collection itself for its unformat.
    function collectionCell(collection, text) {
        return collection == null ? "" : $("<span>").attr("data-value", JSON.stringify(collection)).text(text)[0].outerHTML;
    }

    function unformatCollection(text, options, cell) {
        var json = $(cell).children("span").attr("data-value"),
            collection = json ? JSON.parse(json) : "";
        // jqGrid's forms take a value of length 1 for a one-character string and call its
        // charCodeAt; a one-item array answers that call, and JSON leaves the answer out.
        if (Array.isArray(collection)) {
            collection.charCodeAt = function () { return NaN; };
        }
        return collection;
    }

    function separator(options) {
        var other = otherOptions(options.colModel.editoptions);
        return other.separator == null ? ", " : other.separator;
    }

    $.fn.fmatter.customArray = function (cellval, options) {
        return collectionCell(cellval, arrayItems(cellval).join(separator(options)));
    };
    $.fn.fmatter.customArray.unformat = unformatCollection;

    $.fn.fmatter.customDictionary = function (cellval, options) {
        return collectionCell(cellval, $.map(dictionaryPairs(cellval), function (pair) { return pair[0] + ": " + pair[1]; }).join(separator(options)));
    };
    $.fn.fmatter.customDictionary.unformat = unformatCollection;
})(jQuery);
