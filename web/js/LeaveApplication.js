// Leave application add page: the page's messages, the days counted from the dates and sessions, the leave type kept in the hidden fields.
var MsgLeave = [], MsgSelectEmployee = "", MsgEmp = [];
function SetAlertMessagesAjax_Leave() { MsgLeave = Array.prototype.slice.call(arguments); }
function SelectEmployee(message) { MsgSelectEmployee = message; }
function Emp() { MsgEmp = Array.prototype.slice.call(arguments); }
function IdOf(id) { var e = document.querySelector("[id$='" + id + "']"); return e ? e.id : id; }
function Field(id) { return document.getElementById(IdOf(id)); }
function hidedivBorrow() { var d = document.getElementById("divBorrow"); if (d) d.style.display = "none"; }
function hidedivLeaveProcess() { }
function OpenWindowLeaveQuota(employeeId) { if (employeeId) window.open("PopUp/EmployeeLeaveQuota.aspx?EmpId=" + employeeId + "&ApplicationYearsetting=" + Field("hdnApplicationYear").value + "&ToDate=" + encodeURIComponent(Field("txtToDate").value), "LeaveQuota", "width=600,height=400,scrollbars=yes"); }
function LeaveTypeChanged(list) { Field("hdnTxtLeaveTypeId").value = list.selectedIndex > 0 ? list.value : ""; LoadRemaining(); }
function ParseDate(text) { var d = new Date(text.replace(/-/g, " ")); return isNaN(d) ? null : d; }
// Days from the from date to the to date, less half a day for a from date in the second half or a to date in the first half.
function CountDays() {
    var f = ParseDate(Field("txtFromDate").value), t = ParseDate(Field("txtToDate").value);
    if (!f || !t || t < f) return;
    var days = Math.round((t - f) / 86400000) + 1;
    if (Field("ddl_SessionFrom").value == "Second half") days -= 0.5;
    if (Field("ddl_SessionTo").value == "First half") days -= 0.5;
    Field("hdnNumberofDaysApplied").value = days;
    document.getElementById("spnDays").innerHTML = days;
}
// The leave types of the chosen kind (AjaxLeaveOptions.aspx) and what remains of the chosen type (AjaxRemainingNoOf*.aspx).
function LeaveGet(url, done) { var x = new XMLHttpRequest(); x.open("GET", url, true); x.onreadystatechange = function () { if (x.readyState == 4 && x.status == 200) done(x.responseText, x.responseXML); }; x.send(null); }
function LeaveQuery() { return "EmpId=" + Field("hdnEmployeeId").value + "&LeaveFromDate=" + encodeURIComponent(Field("txtFromDate").value) + "&LeaveToDate=" + encodeURIComponent(Field("txtToDate").value); }
function XmlValue(xml, tag) { var n = xml && xml.getElementsByTagName(tag)[0]; return n ? n.textContent : ""; }
function LoadLeaveTypes() {
    var kind = Field("ddl_Type").value, list = Field("ddl_LeaveType");
    list.length = 1; Field("hdnTxtLeaveTypeId").value = ""; document.getElementById("spnRemaining").innerHTML = "";
    if (kind == "Comp Off") { LeaveGet("AjaxLeaveCompOff.aspx?leaveSource=CompOff&ApplicationYearsetting=" + Field("hdnApplicationYear").value + "&" + LeaveQuery().replace("LeaveToDate", "ToDate"), function (t, x) { ShowRemaining(XmlValue(x, "CompOffDays")); }); return; }
    if (kind == "-Select-") return;
    LeaveGet("AjaxLeaveOptions.aspx?leaveSource=" + encodeURIComponent(kind) + "&ApplicationYearsetting=" + Field("hdnApplicationYear").value + "&" + LeaveQuery(), function (t, x) {
        if (t == "CrossLeavePolicy") { alert(MsgLeave[27] || t); return; }
        var rows = x ? x.getElementsByTagName("Details") : [];
        for (var i = 0; i < rows.length; i++) list.options[list.length] = new Option(XmlValue(rows[i], "LeaveType"), XmlValue(rows[i], "LeaveType_Id"));
    });
}
function ShowRemaining(days) { Field("hdnleaveRemaining").value = days; document.getElementById("spnRemaining").innerHTML = days; }
function LoadRemaining() {
    var kind = Field("ddl_Type").value, id = Field("hdnTxtLeaveTypeId").value, q = LeaveQuery() + "&leaveTypeId=" + id + "&ApplicationYear=" + Field("hdnApplicationYear").value;
    if (!id) return;
    if (kind == "Leave") LeaveGet("AjaxRemainingNoOfLeaves.aspx?" + q, function (t, x) { ShowRemaining(t == "BorrowExist" || t == "BorrowNotExist" ? "0" : XmlValue(x, "RemainingNoOfLeaves")); if (t == "BorrowExist") document.getElementById("divBorrow").style.display = ""; });
    if (kind == "LOP") LeaveGet("AjaxRemainingNoOfLOPDays.aspx?" + q, function (t, x) { ShowRemaining(XmlValue(x, "NumberOfDays")); });
    if (kind == "Restricted Holiday") LeaveGet("AjaxRemainingNoOfHolidays.aspx?" + q, function (t) { var p = t.split(","); if (p.length == 3) { ShowRemaining(p[0]); Field("txtFromDate").value = p[1]; Field("txtToDate").value = p[2]; CountDays(); } });
}
// The admin division's employee choice: the employees of the session's unit (AjaxEmployeeForLeaveApplication.aspx) in the list, or a typed
// employee code (GetEmployeeName in js/Common.js, through EmployeeName.aspx); either puts the employee's id in hdnEmployeeId, whom the page applies for.
function LoadEmployees() {
    LeaveGet("AjaxEmployeeForLeaveApplication.aspx", function (t, x) {
        var list = document.getElementById("ddlEmployee"), rows = x ? x.getElementsByTagName("Details") : [];
        list.length = 0; list.options[0] = new Option(rows.length ? MsgEmp[2] : MsgEmp[0], "");
        for (var i = 0; i < rows.length; i++) {
            var o = new Option(XmlValue(rows[i], "Employee_Code_Id") + " - " + XmlValue(rows[i], "Employee_Name"), XmlValue(rows[i], "Employee_Auto_Id"));
            o.code = XmlValue(rows[i], "Employee_Code_Id"); o.empName = XmlValue(rows[i], "Employee_Name"); list.options[list.length] = o;
        }
    });
}
function EmployeeChosen(list) {
    var o = list.options[list.selectedIndex];
    Field("hdnEmployeeId").value = list.value; Field("txt_EmployeeId").value = o.code || ""; Field("txt_Name").value = o.empName || ""; LoadLeaveTypes();
}
