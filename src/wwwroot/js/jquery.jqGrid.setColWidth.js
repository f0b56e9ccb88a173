// Grid method setColWidth(iCol, width): sets the width of one column (its index or name), with its
// header, rows and footer kept in line; jqGrid's resizeColumn does the work.
(function ($) {
    "use strict";

    $.jgrid.extend({
        setColWidth: function (iCol, width) {
            return this.jqGrid("resizeColumn", iCol, width, true);
        }
    });
})(jQuery);
