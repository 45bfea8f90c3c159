// Shift allocation add/delete: which block shows, and the employee picker popup.
function G28El(id) { var e = document.getElementById(id); if (e) return e; var all = document.getElementsByTagName('*'); for (var i = 0; i < all.length; i++) if (all[i].id && all[i].id.match(new RegExp('_' + id + '$'))) return all[i]; return null; }
function G28Show(id, on) { var e = document.getElementById(id) || G28El(id); if (e) e.style.display = on ? 'block' : 'none'; }
function showPattern() {
    var p = G28El('rbtnShiftPattern'), r = G28El('rbtnShiftRoaster'), s = G28El('rbtnShifts');
    G28Show('divPattern', p && p.checked); G28Show('divRoster', r && r.checked); G28Show('divShifts', s && s.checked);
}
function ModeOfAllocation() { var m = G28El('rbtnManual'); G28Show('divManual', !m || m.checked); G28Show('divImport', m && !m.checked); }
function SelectMode() { var s = G28El('rbtnSingle'); G28Show('divSingle', !s || s.checked); G28Show('divMultiple', s && !s.checked); }
// The picker runs in a frame of this page (#myModal): when done it reloads the page (window.top) with the chosen employees.
function OpenEmployees(code) {
    var m = document.getElementById('myModal');
    if (!m) { m = document.createElement('div'); m.id = 'myModal'; m.innerHTML = '<iframe style="width:100%;height:500px"></iframe>'; document.body.appendChild(m); }
    m.style.display = 'block';
    m.getElementsByTagName('iframe')[0].src = 'PopUp/ShiftAllocation.aspx' + (code ? '?EmpCode=' + encodeURIComponent(code) : '');
}
