// The employee pages (list, add, view, modify): their tabs, key checks, messages and the background calls they make.
var MsgEmployee = {};

function ChMaxLengthh(message) { MsgEmployee.max250 = message; }
function ChMaxLength500Fun(message) { MsgEmployee.max500 = message; }
function SetAlert_AjaxChild() { MsgEmployee.child = Array.prototype.slice.call(arguments); }
function SetAlert_AjaxSpouse() { MsgEmployee.spouse = Array.prototype.slice.call(arguments); }
function SetAlert_LeavePolicy() { MsgEmployee.policy = Array.prototype.slice.call(arguments); }

// The list page: the grid needs no resizing and its lists no dressing after a partial update.
function AdjustSize() { }
function Loaddropdown() { }

// The four tabs (Personal, Official, Leave policy, Others): the one shown is kept for the next postback.
var EmpTabs = ["PH_Personal", "PH_Official", "PH_LeavePolicy", "PH_Others"];

function ShowTab(index) {
    for (var i = 0; i < EmpTabs.length; i++) {
        var tab = document.getElementById(EmpTabs[i]);
        if (tab) tab.style.display = i == index ? "" : "none";
    }
    try { sessionStorage.setItem("EmpTab", index); } catch (e) { }
    return false;
}

function div_show() { ShowTab(0); }

function div_show_Post() {
    var index = 0;
    try { index = parseInt(sessionStorage.getItem("EmpTab"), 10) || 0; } catch (e) { }
    ShowTab(index);
}

// A message of the save: shows it on the official tab.
function ShowOffical(message) {
    ShowTab(1);
    alert(message);
}

function number_only(e, box) {
    var key = e.which || e.keyCode;
    return key < 32 || (key >= 48 && key <= 57);
}

function number_dot_Without_Dollar(e, box) {
    var key = e.which || e.keyCode;
    return key < 32 || (key >= 48 && key <= 57) || (key == 46 && box.value.indexOf(".") < 0);
}

function number_dot(e, box) { return number_dot_Without_Dollar(e, box); }

// Leave days are whole or half days.
function onChangeHalfDay(box) {
    if (box.value != "" && (isNaN(box.value) || (parseFloat(box.value) * 2) % 1 != 0)) { box.value = ""; return false; }
    return true;
}

// Fetches a page beside this one and puts its answer into an element ("Fail" or an error leaves it as it is).
function EmpFetch(url, targetId) {
    var req = new XMLHttpRequest();
    req.open("GET", url + (url.indexOf("?") < 0 ? "?" : "&") + "t=" + new Date().getTime(), true);
    req.onload = function () {
        var target = document.getElementById(targetId);
        if (req.status == 200 && req.responseText != "Fail" && target) { target.innerHTML = req.responseText; EmpFamilyKeep(); }
    };
    req.send();
}

function EmpCount(id) {
    var box = document.getElementById(id) || document.querySelector("[id$='_" + id + "']");
    return box ? (box.value !== undefined ? box.value : box.textContent) : "";
}

// The children and spouses of an employee: the view shows them, the modify page lets them be changed.
function ajaxfunctionView(empId) { EmpFetch("Emp_ChildrenView.aspx?EmpID=" + empId, "div_Children"); }
function ajaxfunctionView_spouse(empId) { EmpFetch("Emp_SpouseModify.aspx?EmpID=" + empId + "&No=" + EmpCount("lbl_SpouseNo"), "div_Spouse"); }
function ajaxfunctionModify(empId) { EmpFetch("Emp_ChildrenModify.aspx?EmpID=" + empId + "&No=" + EmpCount("txt_ChildrenNo"), "div_Children"); }
function ajaxfunctionModify_spouse(empId) { EmpFetch("Emp_SpouseModify.aspx?EmpID=" + empId + "&No=" + EmpCount("txt_SpouseNo"), "div_Spouse"); }

// The add page's rows for the number of spouses and children typed (Employee/Spouse.aspx, Emp_ChildrenModify.aspx of no employee yet).
function EmpSpouseRows(box) { EmpFetch("Employee/Spouse.aspx?No=" + box.value, "div_Spouse"); }
function EmpChildRows(box) { EmpFetch("Emp_ChildrenModify.aspx?EmpID=0&No=" + box.value, "div_Children"); }

// The add page offers its flexible timings choice only when employee categories or types work flexible timings
// (EmployeeFlexibleTimings.aspx answers True or False for the company chosen, "Select" before one is).
window.addEventListener("load", function () {
    var row = document.getElementById("pFlexible"), level = document.querySelector("select[id$='ucOrganizationLevel_1']");
    if (!row || !level) return;
    var req = new XMLHttpRequest();
    req.open("GET", "EmployeeFlexibleTimings.aspx?ID=" + encodeURIComponent(level.value) + "&t=" + new Date().getTime(), true);
    req.onload = function () { row.style.display = req.responseText == "False" ? "none" : ""; };
    req.send();
});

// The spouse and children rows keep the names and dates typed as "name,date*name,date" in the page's hidden fields, which the save reads.
function EmpFamilyKeep() {
    EmpFamilyField("hid_Spouse", "txt_SpName", "txt_SpouseDOB");
    EmpFamilyField("hid_Children", "txt_ChName", "txt_ChildDOB");
    return true;
}

function EmpFamilyField(hiddenId, nameId, dateId) {
    var hidden = document.querySelector("[id$='" + hiddenId + "']");
    if (!hidden) return;
    var rows = [], names = document.querySelectorAll("input[id^='" + nameId + "']");
    for (var i = 0; i < names.length; i++) {
        var date = document.getElementById(dateId + names[i].id.substring(nameId.length));
        if (names[i].value.replace(/\s/g, "") != "") rows.push(names[i].value.replace(/[,*]/g, " ") + "," + (date ? date.value : ""));
    }
    hidden.value = rows.join("*");
}

function assign_hidden_spouse() { return EmpFamilyKeep(); }
function assign_hiddenModify_spouse() { return EmpFamilyKeep(); }
function assign_hiddenModify() { return EmpFamilyKeep(); }

// Names take letters, spaces and dots; a date box shows the date format it takes (typed in, no picker).
function character_only(e, box) {
    var key = e.which || e.keyCode;
    return key < 32 || /[A-Za-z .]/.test(String.fromCharCode(key));
}
function key_press_nokey(e) { return true; }
function DynamicDatePicker(format, id) {
    var box = document.getElementById(id);
    if (box) box.placeholder = format;
    return true;
}

// The modify page keeps the leave policies the employee has ("MappedPolicy@~%") unless new ones are given.
function ajaxLeavePolicyMod(empId, flag, message) {
    var policy = document.getElementById("hdf_Policy");
    if (policy && policy.value == "") policy.value = "MappedPolicy@~%";
}

// The view lists the employee's leave policies from the page's own rows: nothing to fetch.
function ajaxLeavePolicyView(empId, noDetails, error) { }

// Lookups and authorities answered beside the page: the chosen country, state, city, designation,
// reporting person and leave sanctioning authority are kept in the session for the save.
function EmpKeep(url, onXml) {
    var req = new XMLHttpRequest();
    req.open("GET", url + "&t=" + new Date().getTime(), true);
    req.onload = function () { if (onXml && req.status == 200 && req.responseXML) onXml(req.responseXML); };
    req.send();
}

function EmpCity(id) { EmpKeep("Lookup_Remote.aspx?type=3&ID=" + encodeURIComponent(id)); }

function EmpDesignation(id) {
    var lists = ["ddl_ReportingTo", "ddl_LeaveSancAuthority"];
    for (var i = 0; i < lists.length; i++) { var l = document.getElementById(lists[i]); if (l) l.length = 1; }
    EmpKeep("AuthorityRemote.aspx?emp=1&ID=" + encodeURIComponent(id), function (xml) {
        var rows = xml.getElementsByTagName("Table");
        for (var i = 0; i < lists.length; i++) {
            var list = document.getElementById(lists[i]);
            for (var r = 0; list && r < rows.length; r++)
                list.add(new Option(rows[r].getElementsByTagName("Employee_FirstName")[0].textContent, rows[r].getElementsByTagName("Employee_Id")[0].textContent));
        }
    });
}

function EmpAuthority(id, kind) { EmpKeep("AuthorityRemote.aspx?emp=" + kind + "&ID=" + encodeURIComponent(id)); }

// The modify page's level picker: the unit chosen last (or else the employee's own) is the one saved.
document.addEventListener("change", function (e) {
    var level = document.getElementById("hdf_orgLevel");
    if (level && e.target.id && e.target.id.indexOf("ddlOrgLevel") == 0 && e.target.value != "Select") level.value = e.target.value;
});
window.addEventListener("load", function () {
    var level = document.getElementById("hdf_orgLevel");
    if (!level || (level.value != "" && level.value != "0") || typeof orgArray == "undefined") return;
    for (var i = orgArray.length - 1; i >= 0; i--) if (orgArray[i]) { level.value = orgArray[i]; break; }
});

// The save's messages (SetAlertMessages: as Common.js keeps its first two, all of them here; 44: the employee ID
// exists, 45: the card number exists), and the checks of the code and card typed, answered beside the page.
function SetAlertMessages() {
    MsgEnterDate = arguments[0]; MsgEnterToDate = arguments[1];
    MsgEmployee.all = Array.prototype.slice.call(arguments);
}

function EmpCheck(url, box, message) {
    if (box.value == "") return;
    var req = new XMLHttpRequest();
    req.open("GET", url + "&t=" + new Date().getTime(), true);
    req.onload = function () { if (req.responseText == "Fail") { alert(message); box.value = ""; } };
    req.send();
}

function EmpCodeCheck(box, empId) {
    EmpCheck("AjaxEmpCodeValid.aspx?EmpCode=" + encodeURIComponent(box.value) + (empId ? "&AutoID=" + empId : ""), box, MsgEmployee.all ? MsgEmployee.all[44] : "");
}

function EmpCardCheck(box, type, empId) {
    EmpCheck("AjaxEmpSwipeCardValid.aspx?EmpSwipeCard=" + encodeURIComponent(box.value) + "&inType=" + type + "&AutoID=" + (empId || ""), box, MsgEmployee.all ? MsgEmployee.all[45] : "");
}
