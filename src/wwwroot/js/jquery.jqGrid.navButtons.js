// InitNavButtons(gridId): a save button on the grid's pager and top pager that sends the grid's
// rows, as they stand, as JSON to the grid option batchediturl, and reloads the grid from the
// server when that succeeds. Until then the edit form's changes stay local (editurl 'clientArray').
function InitNavButtons(gridId) {
    var grid = $("#" + gridId);

    $.each(["#" + gridId + "Pager", "#" + gridId + "_toppager"], function (i, pager) {
        grid.jqGrid("navButtonAdd", pager, {
            caption: "",
            title: "Save",
            buttonicon: "ui-icon-disk",
            id: "save_" + gridId + "_" + i,
            onClickButton: function () {
                $.ajax({
                    url: grid.jqGrid("getGridParam", "batchediturl"),
                    type: "POST",
                    contentType: "application/json",
                    data: JSON.stringify(grid.jqGrid("getRowData"))
                }).done(function () {
                    grid.trigger("reloadGrid");
                });
            }
        });
    });
}

// AddToLocal(gridSelector, params, posdata): the add dialog's onclickSubmit, with processing: true
// so that jqGrid submits nothing; adds posdata as a new row at params.position and closes the dialog.
function AddToLocal(gridSelector, params, posdata) {
    var grid = $(gridSelector),
        gridId = grid[0].id;

    grid.jqGrid("addRowData", undefined, posdata, params.position);
    $.jgrid.hideModal("#editmod" + gridId, { gb: "#gbox_" + gridId, jqm: params.jqModal });
}
