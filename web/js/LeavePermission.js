// Permission add and modify pages: the page's messages, the hours of the permission (NumberofHoursCount.aspx) and the hours left in its month (NumberofRemainingHoursCount.aspx).
var MsgPermission = [], MsgEmp = [];
function SetAlertMessagesAjax_Permission() { MsgPermission = Array.prototype.slice.call(arguments); }
function Emp() { MsgEmp = Array.prototype.slice.call(arguments); }
function IdOf(id) { var e = document.querySelector("[id$='" + id + "']"); return e ? e.id : id; }
function Field(id) { return document.getElementById(IdOf(id)); }
function PermissionGet(url, done) { var x = new XMLHttpRequest(); x.open("GET", url, true); x.onreadystatechange = function () { if (x.readyState == 4 && x.status == 200) done(x.responseText); }; x.send(null); }
// The answers' refusals, by the message the page gave for each.
var PermissionRefusals = { InvalidPermissionDate: 1, InvalidFromDate: 2, InvalidToDate: 3, InvalidYear: 4, DateOfJoining: 5, WeeklyOffHoliday: 6, SelectValidHours: 7, InValidHours: 7, ShiftNotAllocated: 8, InBetweenBreakHours: 10, Fail: 12, MaxInstancesMonthExceed: 13 };
function PermissionRefused(answer) { var i = PermissionRefusals[answer]; if (i === undefined) return false; alert(MsgPermission[i] || answer); return true; }
function CalculateHours() {
    var emp = Field("hdnEmployeeId").value, day = Field("TxtPermissionDate").value;
    if (!emp) { alert(MsgPermission[0]); return false; }
    PermissionGet("NumberofHoursCount.aspx?EmpID=" + emp + "&PermissionDate=" + encodeURIComponent(day) + "&FromTime=" + encodeURIComponent(Field("txt_StartTime").value) + "&EndTime=" + encodeURIComponent(Field("txt_EndTime").value), function (t) {
        if (PermissionRefused(t)) return;
        var hours = t.split(",")[0]; Field("txt_NumberOfHours").value = hours; Field("hdnNoOfHours").value = hours;
        PermissionGet("NumberofRemainingHoursCount.aspx?EmpId=" + emp + "&permissionDate=" + encodeURIComponent(day), function (r) {
            if (PermissionRefused(r)) return;
            var left = r.split(",")[0]; Field("hdnRemainNoOfHours").value = left; Field("lblRemainNoOfHours").innerHTML = left;
        });
    });
    return false;
}
