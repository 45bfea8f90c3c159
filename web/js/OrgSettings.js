// The organization settings pages: logins, news, CC mail groups and the shift settings (messages from SetAlertMessages: MsgAlerts, js/Common.js).
function OrgField(id) { return document.querySelector("[id$='" + id + "']"); }

function OrgGet(url, done, form) {
    var req = new XMLHttpRequest();
    req.open(form ? "POST" : "GET", url, true);
    if (form) req.setRequestHeader("Content-Type", "application/x-www-form-urlencoded");
    req.onload = function () { done(req.responseText); };
    req.send(form || null);
}

// Login list (messages: sure to log out, select the users).
function LoginLogoutCheck() {
    if (OrgField("hdnSelectRow").value == "") { alert(MsgAlerts[1]); return false; }
    return confirm(MsgAlerts[0]);
}

// Lists: a row must be ticked (RestoreAlert messages: no records, sure to restore, ..., select to restore).
function ListSelected(restore) {
    if (OrgField("hdnSelectRow").value == "") { alert(restore ? MsgRestore[3] : MsgRestore[0]); return false; }
    return !restore || confirm(MsgRestore[1]);
}

// News: 1 shows the news fields, 2 the banner's; the save check (messages: from date, to date, title, description, confirm save, image).
function ShowMe(which) {
    document.getElementById("divNews").style.display = which == 2 ? "none" : "";
    document.getElementById("divBanner").style.display = which == 2 ? "" : "none";
}

function NewsCheck(imageNeeded) {
    var m = MsgAlerts, banner = OrgField("rbtnBanner").checked;
    var msg = FieldEmpty("txtDate") ? m[0] : FieldEmpty("txtToDate") ? m[1] : !banner && FieldEmpty("txtTitle") ? m[2] : !banner && FieldEmpty("txtDescription") ? m[3]
        : banner && imageNeeded && FieldEmpty("fp_Banner") ? m[5] : "";
    if (msg) { alert(msg); return false; }
    return confirm(m[4]);
}

// CC mail group: a company and a designation.
function CCGroupCheck() {
    if (OrgField("ddlOrganization").value == "0" || OrgField("ddlDesination").value == "0") { alert("Select the organization and the designation."); return false; }
    return true;
}

// Shift settings: the counts of the report week and month.
function GetWeekCount() { OrgCount("ddlWeekStartDay", "ddlWeekEndDay", 7, "spnWeekCount"); }

function GetMonthCount() { OrgCount("ddlMonthStrDate", "ddlMonthEndDate", 31, "spnMonthCount"); }

function OrgCount(from, to, size, span) {
    var days = (parseInt(OrgField(to).value, 10) - parseInt(OrgField(from).value, 10) + size) % size + 1;
    document.getElementById(span).innerHTML = days;
}

// The mail settings' messages (admin mail id, server, port, confirm save).
var MsgMyReferences = [];

function SetMyreferencesAlertMessages() { MsgMyReferences = Array.prototype.slice.call(arguments); }

function MailSettingsCheck() {
    var m = MsgMyReferences, msg = FieldEmpty("txtMailId") ? m[0] : FieldEmpty("txtIPAddress") ? m[1] : FieldEmpty("txtSMTPPort") ? m[2] : "";
    if (msg) { alert(msg); return false; }
    return confirm(m[3]);
}

// A company's settings from OTRoundoffModify_Remote.aspx: the OT round-off rows, then the values after "$" (general tab "Gen", overtime tab "OT").
var OrgGeneral = { txtBeforeShiftMax: 1, txtAfterShiftMax: 2, txtMonthClosureDate: 7, txtWeekOffStartHours: 12, txtTimeInterval: 14, txtNoOfSuccessiveDays: 18,
    txtDeductionHours: 30, txtBeforeShiftMax_24HrsShift: 34, txtWeekOffStartHours_24HrsShift: 35, txtDefaultLunch: 38, txtLunchHrs: 39, txtExceptionHours: 40,
    txtNoInstances: 44, txtNoLeaveDeduction: 45 };
var OrgOverTime = { txt_OvertmeOnholidays: 3, txt_OvertimeOnWeeklyOff: 4, txtCompensationDays: 20, txtHalfDayComoff: 22, txtFullDayComoff: 23, txtValidsDays: 24 };

function OrgYes(yes, no, value) {
    var on = value == "1" || value == "True";
    OrgField(yes).checked = on;
    OrgField(no).checked = !on;
}

function LoadShiftSetting(list, tab) {
    if (list.value == "0") return;
    OrgGet("OTRoundoffModify_Remote.aspx?CompanyID=" + list.value, function (text) {
        var v = text.split("$"), fields = tab == "OT" ? OrgOverTime : OrgGeneral, k;
        if (v.length < 46) v = [];
        for (k in fields) OrgField(k).value = v.length ? v[fields[k]] : "";
        if (!v.length) return;
        if (tab == "OT") {
            OrgYes("rbtnWeekoff", "rbtnHoliday", v[10] == "WeeklyOff" ? "1" : "0");
            OrgYes("rbtnYes", "rbtnNo", v[8]);
            OrgYes("rbtnIndividualEmployee", "rbtnOrganization", v[9] == "2" ? "1" : "0");
            OrgYes("rbFullDayYes", "rbFullDayNo", v[5]);
            OrgYes("rbHalfDayYes", "rbHalfDayNo", v[6]);
            OrgYes("rbtnOTEnable", "rbtnOTDisable", v[11]);
            OrgField("chkboxAfterShiftTime").checked = v[15] == "1";
            OrgField("chkboxBeforeShiftTime").checked = v[16] == "1";
            OrgYes("rbtnDefinedWorkHoursYes", "rbtnDefinedWorkHoursNo", v[17]);
            OrgField("chkflexAfter").checked = v[31] == "1";
            OrgField("chkflexBefore").checked = v[32] == "1";
            OrgYes("rbtnCompCarryYes", "rbtnCompCarryNo", v[41]);
            OrgYes("rbtCompoffRequestYes", "rbtCompoffRequestNo", v[42]);
            document.getElementById("divOTRoundoff").innerHTML = v[0];
            OrgField("hdf_controlID").value = v[46];
        } else {
            if (v[7] == "0") OrgField("txtMonthClosureDate").value = "";
            OrgYes("rbtIgnoreDuplicatesYes", "rbtIgnoreDuplicatesNo", v[13]);
            var boxes = document.querySelectorAll("[id*='chkboxExceptionDetails'] input[type=checkbox]");
            for (k = 0; k < 4; k++) boxes[k].checked = v[25 + k] == "1";
            OrgYes("rbtnYesLunch", "rbtnNoLunch", v[29]);
            OrgField("chkboxFreescan").checked = v[43] == "True";
        }
    });
}

// OT round-off rows (the remote's messages: 1 valid start time, 5 valid end time, 7 end after start, 11 valid rounded as; removing: from the last row).
function OTRows() { return parseInt(OrgField("hdf_controlID").value || "0", 10); }

function AddOTRow() {
    var n = OTRows() + 1;
    OrgGet("OTRoundoff_Remote.aspx?controlID=" + n, function (html) {
        document.getElementById("divOTRoundoff").insertAdjacentHTML("beforeend", html);
        OrgField("hdf_controlID").value = n;
    });
    return false;
}

function removeRowOT(n, button, message) {
    if (n != OTRows()) { alert(message); return false; }
    var row = document.getElementById("tbl_LeavePolicy" + n);
    row.parentNode.removeChild(row);
    OrgField("hdf_controlID").value = n - 1;
    return false;
}

function RoundoffValidation(box, n) {
    var m = arguments, time = /^([01]?\d|2[0-3]):[0-5]\d$/, from = document.getElementById("txt_From" + n).value, to = document.getElementById("txt_To" + n).value;
    if (box.value == "") return true;
    var msg = !time.test(box.value) ? (box.id.indexOf("txt_From") == 0 ? m[3] : box.id.indexOf("txt_To") == 0 ? m[7] : m[13])
        : from && to && time.test(from) && time.test(to) && to <= from ? m[9] : "";
    if (msg) { alert(msg); box.value = ""; return false; }
    return true;
}

// The saves: a company chosen; the OT round-off rows as "start,end,rounded as" joined by "*" (messages: 0 company, 10 all three values, 11 add a row, 12 confirm).
function ShiftSettingSave(tab) {
    var m = MsgAlerts, rows = [], n = OTRows();
    if (OrgField(tab == "OT" ? "ddlCompanyOT" : "ddlCompany").value == "0") { alert(m[0]); return false; }
    if (tab == "OT" && OrgField("rbtnOTEnable").checked) {
        if (n == 0) { alert(m[11]); return false; }
        for (var i = 1; i <= n; i++) {
            var v = [document.getElementById("txt_From" + i).value, document.getElementById("txt_To" + i).value, document.getElementById("txt_RoundedAs" + i).value];
            if (!v[0] || !v[1] || !v[2]) { alert(m[10]); return false; }
            rows.push(v.join(","));
        }
    }
    OrgField("hdf_OTRoundoff").value = rows.join("*");
    return confirm(m[12]);
}

// Approval settings: a company's flags from GetApprovalDetails.aspx ("$true$false..." in the order below; "Fail": none saved).
var OrgApprovals = ["Pattern", "Roster", "ManualEntry", "LeaveSanction", "OnDutyEntry", "PermissionSanction", "OTApproval", "Approval"];

function LoadApproval(list) {
    if (list.value == "0") return;
    OrgGet("GetApprovalDetails.aspx?CompanyID=" + list.value, function (text) {
        var v = text.split("$");
        for (var i = 0; i < OrgApprovals.length; i++) OrgYes("rbtnYes" + OrgApprovals[i], "rbtnNo" + OrgApprovals[i], v[i + 1] == "true" ? "1" : "0");
    });
}

function ApprovalSave() {
    if (OrgField("ddlApprovalCompany").selectedIndex == 0) { alert(MsgAlerts[29]); return false; }
    return confirm(MsgAlerts[12]);
}

// Directory sign-in: GetApprovalDetails.aspx tries the domain with the user and password, posted in the form (not in the address), and answers "Success" or the directory's refusal.
function TestDomain() {
    OrgGet("GetApprovalDetails.aspx", function (text) { alert(text); }, "DomainName=" + encodeURIComponent(OrgField("txt_DomainName").value)
        + "&User=" + encodeURIComponent(OrgField("txt_AdminUserName").value) + "&Password=" + encodeURIComponent(OrgField("txt_AdminPassword").value));
    return false;
}
