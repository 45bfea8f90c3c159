// Month closure add: company, month, year and both dates are needed, then the user confirms (texts from SetAlertMessages).
function dateValidation() {
    var f = function (id) { var e = document.querySelector("[id$='" + id + "']"); return e ? e.value : ""; };
    var need = [["ddlCompany", 0], ["ddl_Month", 1], ["ddl_Year", 2], ["txt_StartDate", 11], ["txt_EndDate", 12]];
    for (var i = 0; i < need.length; i++) {
        var v = f(need[i][0]);
        if (v === "" || v === "0") { alert(MsgAlerts[need[i][1]]); return false; }
    }
    return confirm(MsgAlerts[10]);
}
