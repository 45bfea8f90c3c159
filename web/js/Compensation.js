// Compensation entry pages: the employee's name (type 'empid') and the duty date's processed hours (type 'date') from
// EmployeeNameForCompensationEntry.aspx, copied into the fields and hidden fields that the page saves.
function cmpEl(id) { return document.querySelector('[id$="' + id + '"]'); }
function cmpGet(url, done) {
    var x = new XMLHttpRequest();
    x.onreadystatechange = function () { if (x.readyState == 4 && x.status == 200) done(x.responseText); };
    x.open('GET', url, true); x.send();
}
function cmpCode() { var b = cmpEl('txt_EmployeeId'); return b && b.value ? b.value : (cmpEl('lblEmployeeIdData') || {}).textContent || ''; }
function EmpName(type) {
    var code = cmpCode(); if (!code) return;
    cmpGet('EmployeeNameForCompensationEntry.aspx?Type=empid&LevelId=0&EmpId=' + encodeURIComponent(code), function (t) {
        var box = cmpEl('txt_Name'), p = t.split(',');
        if (box) box.value = t.indexOf('Invalid') == 0 ? '' : p[0];
        if (cmpEl('hdnEmployeeName')) cmpEl('hdnEmployeeName').value = box ? box.value : '';
    });
}
function EmpNameForCompensationEntry(type, format) {
    var code = cmpCode(), date = cmpEl('txtFromDate').value; if (!code || !date) return;
    cmpGet('EmployeeNameForCompensationEntry.aspx?Type=date&LevelId=0&EmpId=' + encodeURIComponent(code) + '&EmpDate=' + encodeURIComponent(date), function (t) {
        var p = t.split(','); if (p[0] == 'Invalid Date') { alert('Invalid Date'); return; }
        var set = function (id, v) { var e = cmpEl(id); if (e) e.value = v; };
        set('Txt_OTType', p[0]); set('hdfDayWorked', p[0]); set('lbl_InPunchTime', p[1]); set('hdfInPunchTime', p[1]); set('lbl_outPunchTime', p[2]); set('hdfoutPunchTime', p[2]);
        set('lbl_TotalWorkedHrs', p[3]); set('hdfTotalWorkedHrs', p[3]); set('hdnEmployeeName', p[4]); set('hdfProcess_Rec_ID', p[5]); set('hdfEmployee_Id', p[6]);
        set('hdfLevelName', p[7]); set('hdfOverTimeStatus', p[8]); set('hdfTopLevelID', p[9]); set('hdfExtraMins', p[10]); set('hdnDayCompStatus', p[11]); set('hdnLeavePolicyStatus', p[13]);
    });
}
function MaxLen(msg) { }
