// Manual time entry page: fills terminals and punch types from AjaxManualTimeEntry.aspx,
// and keeps the hidden fields that the page reads in step with the lists.
function mteEl(id) { return document.querySelector('[id$="' + id + '"]'); }
function CopyValue(list, hiddenId) { mteEl(hiddenId).value = list.value; }
function ManualTimeEntry() {
    var pairs = [['ddlInTerminals', 'hdn_InTerminal'], ['ddlOutTerminals', 'hdn_OutTerminal'], ['ddlInPunchTypes', 'hdn_InPunchType'], ['ddlOutPunchTypes', 'hdn_OutPunchType']];
    for (var i = 0; i < pairs.length; i++) { var l = mteEl(pairs[i][0]); if (l) mteEl(pairs[i][1]).value = l.value; }
}
function mteGet(url, done) {
    var x = new XMLHttpRequest();
    x.onreadystatechange = function () { if (x.readyState == 4 && x.status == 200) done(x); };
    x.open('GET', url, true); x.send();
}
function mteFill(list, xml, textTag, valueTag) {
    list.options.length = 0;
    var rows = xml && xml.documentElement ? xml.documentElement.children : [];
    for (var i = 0; i < rows.length; i++) {
        var t = rows[i].getElementsByTagName(textTag)[0], v = rows[i].getElementsByTagName(valueTag)[0];
        list.options.add(new Option(t ? t.textContent : '', v ? v.textContent : ''));
    }
}
function FillTerminals(entrance) {
    var dirs = [['I', 'ddlInTerminals', 'hdn_InTerminal'], ['O', 'ddlOutTerminals', 'hdn_OutTerminal']];
    dirs.forEach(function (d) {
        mteGet('AjaxManualTimeEntry.aspx?strType=Terminals&TerminalType=' + d[0] + '&EntranceId=' + entrance.value, function (x) {
            var list = mteEl(d[1]); mteFill(list, x.responseXML, 'Terminal_Name', 'Reader_Id'); mteEl(d[2]).value = list.value; FillPunchTypes(list, d[0]);
        });
    });
}
function FillPunchTypes(terminal, dir) {
    mteEl(dir == 'I' ? 'hdn_InTerminal' : 'hdn_OutTerminal').value = terminal.value;
    mteGet('AjaxManualTimeEntry.aspx?strType=PunchTypes&TerminalType=' + dir + '&EntranceId=' + terminal.value, function (x) {
        var list = mteEl(dir == 'I' ? 'ddlInPunchTypes' : 'ddlOutPunchTypes'); mteFill(list, x.responseXML, 'PunchType', 'PunchType_Value');
        mteEl(dir == 'I' ? 'hdn_InPunchType' : 'hdn_OutPunchType').value = list.value;
    });
}
