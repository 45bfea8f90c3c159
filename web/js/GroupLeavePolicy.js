// Group leave policy page and its employee picker window.
var MsgSelectLeavePolicy = "";
function SelectLeavePolicy(message) { MsgSelectLeavePolicy = message; }
function OpenGroupPolicyPopup() { var m = document.getElementById("myModal"); m.style.display = ""; document.getElementById("frmGroupPolicy").src = "TA_UI_Transactions_GroupLeavePolicy_Popup.aspx"; return false; }
function CheckPolicySelected(list) { if (list.selectedIndex > 0) return true; alert(MsgSelectLeavePolicy); return false; }
