// Messages that the pages hand to the client-side checks, in the user's language.
var MsgMaximumLength, MsgEnterDate, MsgEnterToDate, MsgCheckDate = [];

// The user groups list hands over its delete question too.
var MsgConfirmDelete;

function MaxLengthh(message, confirmDelete) { MsgMaximumLength = message; MsgConfirmDelete = confirmDelete; }

// Every page's messages are kept in order too (MsgAlerts), for the checks of the pages that hand over more.
var MsgAlerts = [];

function SetAlertMessages(enterDate, enterToDate) { MsgEnterDate = enterDate; MsgEnterToDate = enterToDate; MsgAlerts = Array.prototype.slice.call(arguments); }

function SetAlertCheckDate() { MsgCheckDate = Array.prototype.slice.call(arguments); }

// List pages: the messages of the restore checks, and the ids of the ticked rows (boxes "chkSelect") in the hidden field "hdnSelectRow".
var MsgRestore = [];

function RestoreAlert() { MsgRestore = Array.prototype.slice.call(arguments); }

function SelectRow() {
    var ids = [], boxes = document.querySelectorAll("input[type=checkbox][name$='chkSelect']");
    for (var i = 0; i < boxes.length; i++) if (boxes[i].checked) ids.push(boxes[i].value);
    document.querySelector("input[name$='hdnSelectRow']").value = ids.join(",");
}

// Lookup lists: fills a list from Lookup_Remote.aspx beside the page (type 1: a country's states, 2: a state's cities).
var MsgLookUp = "";

function Alert_LookUp(message) { MsgLookUp = message; }

function FillLookup(type, id, listId) {
    var list = document.getElementById(listId), req = new XMLHttpRequest();
    list.length = 1;
    if (!id || id == "0") return;
    req.open("GET", "Lookup_Remote.aspx?type=" + type + "&ID=" + encodeURIComponent(id), true);
    req.onload = function () {
        if (req.status != 200) { alert(MsgLookUp); return; }
        var rows = req.responseXML ? req.responseXML.getElementsByTagName("Table") : [];
        for (var i = 0; i < rows.length; i++)
            list.add(new Option(rows[i].getElementsByTagName("Title")[0].textContent, rows[i].getElementsByTagName("ID")[0].textContent));
    };
    req.onerror = function () { alert(MsgLookUp); };
    req.send();
}

// Organization settings pages: the delete, permanent delete, restore, forward and approve messages.
var MsgDeleteRestore = [];

function SetAlertMessages_DeleteRestore() { MsgDeleteRestore = Array.prototype.slice.call(arguments); }

// Year settings (messages: start month, start year, end month, end year, start year after end year, start month not before end month,
// invalid, select a year, already current, confirm save, confirm delete, confirm set current, over twelve months).
function YearSettingCheck() {
    function v(id) { return parseInt(document.querySelector("select[id$='" + id + "']").value, 10); }
    var sm = v("ddlStartMonth"), sy = v("ddlStartYear"), em = v("ddlEndMonth"), ey = v("ddlEndYear"), months = ey * 12 + em - sy * 12 - sm, m = MsgAlerts;
    var msg = isNaN(sm) ? m[0] : isNaN(sy) ? m[1] : isNaN(em) ? m[2] : isNaN(ey) ? m[3] : sy > ey ? m[4] : months < 1 ? m[5] : months > 11 ? m[12] : "";
    if (msg) alert(msg);
    return !msg;
}

function YearSettingPick(current) {
    var list = document.querySelector("select[id$='lst_Currentyear']"), active = document.querySelector("input[id$='hdnActiveYear']");
    if (!list || list.value == "") { alert(MsgAlerts[7]); return false; }
    if (current && active && list.value == active.value) { alert(MsgAlerts[8]); return false; }
    return confirm(MsgAlerts[current ? 11 : 10]);
}

// Holiday add and modify: the unit tree shows when the holiday is for chosen units; the form needs a type, dates and a description
// (messages: type, from date, to date, description, to date, confirm save).
function DisplayLevel() {
    var units = document.querySelector("input[id$='rbReportType_0'], input[id$='rbYes']"), tree = document.querySelector("div[id$='divTreeview']");
    if (units && tree) tree.style.display = units.checked ? "" : "none";
}

function FieldEmpty(id) { var e = document.querySelector("[id$='" + id + "']"); return !e || e.value.replace(/\s/g, "") == ""; }

function HolidayCheck() {
    var m = MsgAlerts, msg = document.querySelector("select[id$='ddl_Holidaytype']").selectedIndex == 0 ? m[0] : FieldEmpty("txt_HFromDate") ? m[1] : FieldEmpty("txt_HToDate") ? m[2] : FieldEmpty("txt_HDescription") ? m[3] : "";
    if (msg) { alert(msg); return false; }
    return confirm(m[5]);
}

// Temporary weekday (messages: from date, to date, closing time, reason, confirm save, ...); "All" ticks every shift.
function TempWeekdayCheck() {
    var m = MsgAlerts, msg = FieldEmpty("txtWeekFromDate") ? m[0] : FieldEmpty("txt_closingtime") ? m[2] : FieldEmpty("txt_Reason") ? m[3] : "";
    if (msg) { alert(msg); return false; }
    return confirm(m[4]);
}

function TempWeekdayAll(box) {
    var shifts = document.querySelectorAll("[id*='cklstShift'] input[type=checkbox]");
    for (var i = 0; i < shifts.length; i++) shifts[i].checked = box.checked;
}

// Additional weekly off add (messages: select the day, select the week).
function AddlWeekoffCheck() {
    var msg = document.querySelector("select[id$='ddl_Day']").value == "0" ? MsgAlerts[0] : document.querySelector("select[id$='ddl_Week']").value == "0" ? MsgAlerts[1] : "";
    if (msg) alert(msg);
    return !msg;
}

// A report's filter page opened by an e-mail schedule to edit its saved filters (?ScheduleId=): takes the schedule's filters and company
// from the opener's hidden fields (hdnFilters, hdnCompanyId), then posts them back through the page's IDTest1 button, which loads them.
function GethiddenValue() {
    function pick(doc, id) { return doc ? doc.querySelector("[id$='" + id + "']") : null; }
    var from = window.opener && window.opener.parent ? window.opener.parent.document : null;
    var filters = pick(from, "hdnFilters"), company = pick(from, "hdnCompanyId"), mine = pick(document, "hdnReportFilters"), myCompany = pick(document, "hdnCompanyId1");
    var button = pick(document, "IDTest1");
    if (!filters || !mine || !button) return;
    mine.value = filters.value;
    if (company && myCompany) myCompany.value = company.value;
    button.click();
}

// The overtime and comp-off sanction popup hands over its "tick overtime or comp-off" message.
var MsgCheckedOtCompOff = "";

function SetAlert(message) { MsgCheckedOtCompOff = message; }
// The exception report page's option (0: late entry or early exit, 1: all, 3: early entry or late exit); the page shows every field.
function Click_Option(option) { }

// The employee code boxes of the entry pages: EmployeeName.aspx answers "Name,Id" for the typed code; the name goes
// to txt_Name and the id to hdnEmployeeId where the page keeps one (the pages read the picked employee from it).
function GetEmployeeName(box) {
    var x = new XMLHttpRequest();
    x.onreadystatechange = function () {
        if (x.readyState != 4 || x.status != 200) return;
        var p = x.responseText.indexOf('Invalid') == 0 ? ['', ''] : x.responseText.split(','), id = document.querySelector('[id$="hdnEmployeeId"]');
        document.querySelector('[id$="txt_Name"]').value = p[0];
        if (id) id.value = p[1];
    };
    x.open('GET', 'EmployeeName.aspx?LevelId=0&EmpId=' + encodeURIComponent(box.value), true); x.send();
}
