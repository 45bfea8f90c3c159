// The data export pages: moving fields between the lists, the chosen fields into the hidden field, the custom fields dialog.
function ExportField(id) { return document.querySelector("[id$='" + id + "']"); }

// The custom fields dialog closes itself through its parent's $('#myModal').modal('hide').
if (!window.$) window.$ = function (selector) {
    var e = document.querySelector(selector);
    return { modal: function (action) { if (e) e.style.display = action == "hide" ? "none" : "block"; } };
};

// action: add, addall (to the chosen fields), remove, removeall (back to the field list).
function MoveItems(action) {
    var toChosen = action.indexOf("add") == 0, all = action.indexOf("all") > 0, moved = 0;
    var from = ExportField(toChosen ? "lst_PayrollFieldList" : "lst_PayrollSelectedFieldList");
    var to = ExportField(toChosen ? "lst_PayrollSelectedFieldList" : "lst_PayrollFieldList");
    for (var i = 0; i < from.options.length; i++) {
        var o = from.options[i];
        if (all || o.selected) { o.selected = false; to.appendChild(o); i--; moved++; }
    }
    if (!moved && window.MsgAlerts) alert(MsgAlerts[0]);
    FillHiddenField();
    return false;
}

function FillHiddenField() {
    var list = ExportField("lst_PayrollSelectedFieldList"), values = [];
    for (var i = 0; i < list.options.length; i++) { values.push(list.options[i].value); list.options[i].selected = false; }
    ExportField("hdn_SelectedFieldNames").value = values.join(",");
}

function ExportCheck() {
    FillHiddenField();
    if (ExportField("ddlCompany").value == "-Select-") { alert(MsgAlerts[1]); return false; }
    if (ExportField("ddlDuration").value == "-Select-") { alert(MsgAlerts[2]); return false; }
    return confirm(MsgAlerts[3]);
}

function OpenCustomFields(path) {
    ExportField("iframePopup").src = path + "?Option=" + encodeURIComponent(ExportField("hdnSelectedOption").value) +
        "&DailyOrSummarizedData=" + encodeURIComponent(ExportField("hdnSelectedDataType").value);
    $("#myModal").modal("show");
    return false;
}
