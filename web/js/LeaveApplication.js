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
function LeaveTypeChanged(list) { Field("hdnTxtLeaveTypeId").value = list.selectedIndex > 0 ? list.value : ""; }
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
