// The language selection page's check (its messages come from SetAlertMessages, in MsgAlerts: js/Common.js).
function MultiLingualValidation() {
  var ddl = document.querySelector('[id$=ddlLanguage]'), hdn = document.querySelector('[id$=hdnLanguage]');
  if (ddl.selectedIndex <= 0) { alert(MsgAlerts[0]); return false; }
  if (String(ddl.selectedIndex) == hdn.value) { alert(MsgAlerts[1]); return false; }
  return confirm(MsgAlerts[2]);
}
