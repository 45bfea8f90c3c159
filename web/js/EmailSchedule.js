// E-mail schedules: the schedule page's checks, frequency and sample period, the address pickers.
function EsField(id) { return document.querySelector("[id$='" + id + "']"); }
function EsValue(id) { var e = EsField(id); return e ? e.value.replace(/^\s+|\s+$/g, "") : ""; }
function EsChecked(id) { var e = EsField(id); return e && e.checked; }
function EsShow(id, on) { var e = EsField(id); if (e) e.style.display = on ? "" : "none"; }
if (!window.$) window.$ = function (selector) {
    var e = document.querySelector(selector);
    return { modal: function (action) { if (e) e.style.display = action == "hide" ? "none" : "block"; } };
};
function SetFrequency() { EsShow("trWeekly", EsChecked("rbWeekly")); EsShow("trMonthly", EsChecked("rbMonthly")); GetSample(); }
function SetAuthentication() { EsShow("tdLoginRequired", EsChecked("rbLink")); EsShow("trFiletype", EsChecked("rbAttachment")); }
function openURL(url) { EsField("iframeReport").src = url; $("#myModalReport").modal("show"); }
function OpenEmailIds(type) { EsField("iframePopup").src = "GetEmailIds.aspx?MailType=" + type; $("#myModal").modal("show"); }
function EmailScheduleCheck() {
    var m = window.MsgAlerts || [];
    var checks = [EsValue("ddlReportName") == "0", EsValue("txtScheduleName") == "", EsValue("hdnFilters") == "", EsValue("txtTimeToSend") == "",
        EsValue("txtApprovalTO") == "", EsValue("txtSubject") == ""];
    for (var i = 0; i < checks.length; i++) if (checks[i]) { alert(m[i]); return false; }
    return confirm(m[7]);
}
// The sample period of a weekly (1) or monthly (2) schedule, from EmailSchedule_GetWeekMonthData.aspx ("$from$to$frequency").
function GetSample() {
    var weekly = EsChecked("rbWeekly"), monthly = EsChecked("rbMonthly");
    if (!weekly && !monthly) return;
    var f = function (id) { var e = EsField(id); return e.options[e.selectedIndex].text; };
    var url = "EmailSchedule_GetWeekMonthData.aspx?Frequency=" + (weekly ? 1 : 2) + (weekly ? "&DayFrom=" + f("ddlDayFrom") + "&DayTo=" + f("ddlDayTo")
        : "&Prev_DateFrom=" + EsValue("ddlDateFrom") + "&Prev_DateTo=" + EsValue("ddlDateTo"));
    var req = new XMLHttpRequest();
    req.open("GET", url, true);
    req.onload = function () {
        var p = req.responseText.split("$");
        var target = EsField(weekly ? "WeekSample" : "MonthData");
        if (target) target.innerHTML = p.length > 2 ? p[1] + " - " + p[2] : "";
    };
    req.send();
}
// The address picker: starts from the addresses the schedule page holds.
function GetEmailList(type) {
    var box = EsField("txtAddCC"), page = window.parent && window.parent.document;
    var source = page ? page.querySelector("[id$='" + (type == "CC" ? "txtApprovalCC" : "txtApprovalTO") + "']") : null;
    if (box && source && box.value == "") box.value = source.value;
}
