// Terminals and entrances.
// The terminal list: shows the device list that the sync filled.
function ShowPopup() { document.getElementById("divDeviceList").style.display = ""; }

// Entrance add and modify: every in and out terminal list needs a terminal (messages: in terminal, out terminal, confirm save).
function EntranceCheck() {
    if (typeof Page_ClientValidate == "function" && !Page_ClientValidate()) return false;
    var lists = document.querySelectorAll("select[id*='ddl_InTerminal'], select[id*='ddl_OutTerminal']");
    for (var i = 0; i < lists.length; i++)
        if (lists[i].value == "-Select-") { alert(MsgAlerts[lists[i].id.indexOf("ddl_In") >= 0 ? 0 : 1]); return false; }
    return confirm(MsgAlerts[2]);
}

// Entrance modify: tells EntranceServer.aspx the terminal chosen in list n.
function changeEntranceIN(n, id) { EntranceChange("In", n, id); }
function changeEntranceOUT(n, id) { EntranceChange("Out", n, id); }
function EntranceChange(type, n, id) {
    var value = document.getElementById(id).value, req = new XMLHttpRequest();
    if (isNaN(parseInt(value, 10))) return;
    req.open("GET", "EntranceServer.aspx?type=" + type + "&ddlno=" + n + "&newvalue=" + value + "&t=" + new Date().getTime(), true);
    req.send();
}
