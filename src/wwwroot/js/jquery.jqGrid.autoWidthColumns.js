// Grid method autoWidthColumns(): from the call on, after each load every visible column gets the
// width of its widest content, its header label included, through setColWidth.
(function ($) {
    "use strict";

    // The width that a text takes in an element's own font, with the element's padding.
    function contentWidth(el, text) {
        var $el = $(el),
            $text = $("<span>").css({ position: "absolute", visibility: "hidden", whiteSpace: "nowrap" }).text(text).appendTo($el),
            width = $text.outerWidth() + $el.innerWidth() - $el.width();
        $text.remove();
        return width;
    }

    $.jgrid.extend({
        autoWidthColumns: function () {
            return this.each(function () {
                var $t = this;

                $($t).on("jqGridAfterLoadComplete", function () {
                    $.each($t.p.colModel, function (iCol, cm) {
                        if (cm.hidden) {
                            return;
                        }
                        // The header's label is its text outside the sort and column menu icons;
                        // it is centred, so the icons at its right take their room on both sides.
                        var th = $t.grid.headers[iCol].el,
                            $label = $(th).children(".ui-th-div"),
                            width = contentWidth(th, $label.contents().filter(function () { return this.nodeType === 3; }).text());
                        $label.find(".ui-grid-ico-sort:visible:first, .colmenu").each(function () {
                            width += 2 * $(this).outerWidth(true);
                        });
                        $($t.rows).filter(".jqgrow").each(function () {
                            width = Math.max(width, contentWidth(this.cells[iCol], $(this.cells[iCol]).text()));
                        });
                        $($t).jqGrid("setColWidth", iCol, Math.ceil(width));
                    });
                });
            });
        }
    });
})(jQuery);
