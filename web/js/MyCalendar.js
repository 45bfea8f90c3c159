// The calendar page: the user's month (from GetMyCalendarData.aspx), the year's holidays and leave, the team's leave.
function CalText(id, text) { var el = document.getElementById(id); if (el) el.innerHTML = text; }
function CalEsc(text) { return String(text).replace(/&/g, "&amp;").replace(/</g, "&lt;"); }
function CalList(id, data, format) {
    var rows = data ? data.split("|") : [], html = "<ul>";
    for (var i = 0; i < rows.length; i++) html += "<li>" + format(rows[i].split("~")) + "</li>";
    CalText(id, html + "</ul>");
}
function MyCalendarData(data) { CalList("divMyEvents", data, function (f) { return CalEsc(f[0]) + " " + CalEsc(f[1]); }); }
function MyCalendarDataTeam(data) {
    CalList("divTeam", data, function (f) { return CalEsc(f[0]) + " " + CalEsc(f[1]) + " - " + CalEsc(f[2]); });
    CalText("lbl_TotEmployee", data ? data.split("|").length : 0);
}
function CalTab(show) {
    var one = document.getElementById("tab1"), two = document.getElementById("tab2");
    if (one) one.style.display = show == 1 ? "" : "none";
    if (two) two.style.display = show == 2 ? "" : "none";
}
function clickTeamcalendar() { var li = document.getElementById("liTeamcalendar"); if (li) li.onclick = function () { CalTab(2); }; CalTab(1); }
function clickUserMycalendar() { var li = document.getElementById("liUserMycalendar"); if (li) li.onclick = function () { CalTab(1); }; }
var CalDays = [];
function CalDay(i) {
    var d = CalDays[i]; if (!d) return;
    var ids = ["txt_ShiftDate", "txt_ShiftDetails", "txt_WorkHours", "txt_FirstIntime", "txt_LastOuttime", "txt_LateHours", "txt_EarlyExitHours", "txt_Lunchhours", "txt_Attendancedetails", "lbl_ShiftDefineHours", "txt_BrackHrs"];
    for (var k = 0; k < ids.length; k++) CalText(ids[k], CalEsc(d[k]));
    var hidden = document.getElementById("lbldate"); if (hidden) hidden.value = d[0];
}
function ajaxGetmyCalendar(date) {
    var req = new XMLHttpRequest();
    req.open("GET", "GetMyCalendarData.aspx?ShiftDate=" + encodeURIComponent(date), true);
    req.onload = function () {
        var parts = req.responseText.split("#"), f = parts[0] ? parts[0].split(",") : [], html = "<table><tr>";
        CalDays = [];
        for (var i = 0; i + 10 < f.length; i += 11) CalDays.push(f.slice(i, i + 11));
        var first = new Date(date.substring(0, 8) + "01T00:00:00");
        for (var b = 0; b < first.getDay(); b++) html += "<td></td>";
        for (var j = 0; j < CalDays.length; j++) {
            if ((j + first.getDay()) % 7 == 0 && j > 0) html += "</tr><tr>";
            html += "<td onclick='CalDay(" + j + ")'>" + (j + 1) + " " + CalEsc(CalDays[j][8]) + " " + CalEsc(CalDays[j][2]) + "</td>";
        }
        var prev = new Date(first.getFullYear(), first.getMonth() - 1, 1), next = new Date(first.getFullYear(), first.getMonth() + 1, 1);
        var iso = function (d) { return d.getFullYear() + "-" + ("0" + (d.getMonth() + 1)).slice(-2) + "-01"; };
        CalText("divCalendar", "<a href='#' onclick=\"ajaxGetmyCalendar('" + iso(prev) + "');return false;\">&lt;</a> <a href='#' onclick=\"ajaxGetmyCalendar('" + iso(next) + "');return false;\">&gt;</a>" + html + "</tr></table>");
        var s = parts[1] ? parts[1].split(",") : [];
        var sums = ["txt_Present", "txt_AbsentDays", "txt_LeaveDays", "txt_Holidays", "txt_WeeklyOffDays", "lblTotaldays", "txt_MonthName"];
        for (var k = 0; k < sums.length && k < s.length; k++) CalText(sums[k], CalEsc(s[k]));
        var today = parseInt(date.substring(8, 10), 10) - 1; CalDay(today < CalDays.length ? today : 0);
    };
    req.send();
}
