// Overtime sanction: View opens the sanction popup of the chosen type (overtime or comp-off: EmployeeOTSanction; both: EmployeeOTCompOffSanction) in the page's #myModal frame.
function OtField(id) { return document.querySelector("[id$='" + id + "']"); }
function OtValue(id) { var e = OtField(id); return e ? e.value.replace(/^\s+|\s+$/g, "") : ""; }
if (!window.$) window.$ = function (selector) {
    var e = document.querySelector(selector);
    return { modal: function (action) { if (e) e.style.display = action == "hide" ? "none" : "block"; } };
};
function OpenOTSanction() {
    var m = window.MsgAlerts || [], from = OtValue("txtFromDate"), to = OtValue("txtToDate");
    if (!from) { alert(m[0]); return; }
    if (!to) { alert(m[1]); return; }
    var both = OtField("rbtnOTCompOff").checked, type = both ? "OTCompOff" : OtField("rbtnCompoff").checked ? "CompOff" : "OverTime";
    var q = "?EmpId=" + encodeURIComponent(OtValue("txtEmployeeId")) + "&EmpName=" + encodeURIComponent(OtValue("txtEmployeeName")) +
        "&EmpCategory=" + OtValue("ddlEmpCatagory") + "&EmpType=" + OtValue("ddlEmpType") + "&FromDate=" + encodeURIComponent(from) +
        "&ToDate=" + encodeURIComponent(to) + "&Status=" + OtValue("ddlOTStatus") + "&SanctionType=" + type + "&SwipeCard=" + encodeURIComponent(OtValue("txtSwipeCard"));
    document.getElementById("iframePopup").src = "PopUp/" + (both ? "EmployeeOTCompOffSanction.aspx" : "EmployeeOTSanction.aspx") + q;
    $("#myModal").modal("show");
}
