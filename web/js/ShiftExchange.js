// Shift exchange: the employees' names and shifts of the day (asked of the answer pages), the employee picker, the checks before saving.
function SxEl(id) { var e = document.getElementById(id); if (e) return e; var all = document.getElementsByTagName('*'); for (var i = 0; i < all.length; i++) if (all[i].id && all[i].id.match(new RegExp('_' + id + '$'))) return all[i]; return null; }
function SxGet(url) { var x = new XMLHttpRequest(); x.open('GET', url, false); x.send(null); return x.status == 200 ? x.responseText : ''; }
function ShiftExchangeEmployee(n) {
    var code = SxEl('txt_Ecode' + n).value, name = SxEl('txt_Emp' + n + 'Name');
    name.value = '';
    if (code == '') return;
    var r = SxGet('EmpName/ShiftExchange.aspx?EmpId=' + encodeURIComponent(code));
    if (r.indexOf(',~,') >= 0) name.value = r.split(',~,')[1]; else if (r != '') alert(r);
    ShiftExchangeShift(n);
}
function ShiftExchangeShift(n) {
    var code = SxEl('txt_Ecode' + n).value, date = SxEl('txt_E1Date').value, shift = SxEl('txt_E' + n + 'ActualShift');
    if (code == '' || date == '') { shift.value = ''; return; }
    var r = SxGet('AjaxShiftExchange.aspx?EDate=' + encodeURIComponent(date) + '&EmpId=' + encodeURIComponent(code));
    shift.value = r == 'NotAllocated' ? '' : r;
    if (r == 'NotAllocated' && typeof MsgAlerts != 'undefined') alert(MsgAlerts[10]);
}
function ShiftExchangeCheck() {
    var m = typeof MsgAlerts != 'undefined' ? MsgAlerts : [];
    function v(id) { return SxEl(id).value.replace(/\s/g, ''); }
    if (SxEl('ddlCompany').value == '0') { alert(m[1]); return false; }
    if (v('txt_E1Date') == '') { alert(m[0]); return false; }
    if (v('txt_Ecode1') == '') { alert(m[2]); return false; }
    if (v('txt_Ecode2') == '') { alert(m[4]); return false; }
    if (v('txt_Ecode1') == v('txt_Ecode2')) { alert(m[5]); return false; }
    if (v('txt_E1ActualShift') == '') { alert(m[6]); return false; }
    if (v('txt_E2ActualShift') == '') { alert(m[7]); return false; }
    if (v('txt_E1ActualShift') == v('txt_E2ActualShift')) { alert(m[8]); return false; }
    return confirm(m[9]);
}
// The picker opens in its own window; OK puts the chosen code into the page's field (the Txt of its address).
function ShiftExchangePick(field) { window.open('PopUp/ShiftExchange.aspx?Txt=' + field, 'ShiftExchangePick', 'width=800,height=600,scrollbars=yes'); }
function ShiftExchangePicked() {
    var code = document.getElementById('hdnEmployeeCodeId').value, field = document.getElementById('hdnTxtField').value;
    if (window.opener && code != '') { var t = window.opener.SxEl(field); t.value = code; window.opener.ShiftExchangeEmployee(field == 'txt_Ecode1' ? 1 : 2); }
    window.close();
}
