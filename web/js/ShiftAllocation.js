// Shift allocation add/delete: which block shows, and the employee picker popup.
function FindControlElement(id) { var e = document.getElementById(id); if (e) return e; var all = document.getElementsByTagName('*'); for (var i = 0; i < all.length; i++) if (all[i].id && all[i].id.match(new RegExp('_' + id + '$'))) return all[i]; return null; }
function ShowBlock(id, on) { var e = document.getElementById(id) || FindControlElement(id); if (e) e.style.display = on ? 'block' : 'none'; }
function showPattern() {
    var p = FindControlElement('rbtnShiftPattern'), r = FindControlElement('rbtnShiftRoaster'), s = FindControlElement('rbtnShifts');
    ShowBlock('divPattern', p && p.checked); ShowBlock('divRoster', r && r.checked); ShowBlock('divShifts', s && s.checked);
}
function ModeOfAllocation() { var m = FindControlElement('rbtnManual'); ShowBlock('divManual', !m || m.checked); ShowBlock('divImport', m && !m.checked); }
function SelectMode() { var s = FindControlElement('rbtnSingle'); ShowBlock('divSingle', !s || s.checked); ShowBlock('divMultiple', s && !s.checked); }
// The picker runs in a frame of this page (#myModal): when done it reloads the page (window.top) with the chosen employees.
function OpenEmployees(code) {
    var m = document.getElementById('myModal');
    if (!m) { m = document.createElement('div'); m.id = 'myModal'; m.innerHTML = '<iframe style="width:100%;height:500px"></iframe>'; document.body.appendChild(m); }
    m.style.display = 'block';
    m.getElementsByTagName('iframe')[0].src = 'PopUp/ShiftAllocation.aspx' + (code ? '?EmpCode=' + encodeURIComponent(code) : '');
}
