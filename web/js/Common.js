// Messages that the pages hand to the client-side checks, in the user's language.
var MsgMaximumLength, MsgEnterDate, MsgEnterToDate, MsgCheckDate = [];

function MaxLengthh(message) { MsgMaximumLength = message; }

function SetAlertMessages(enterDate, enterToDate) { MsgEnterDate = enterDate; MsgEnterToDate = enterToDate; }

function SetAlertCheckDate() { MsgCheckDate = Array.prototype.slice.call(arguments); }

// List pages: the messages of the restore checks, and the ids of the ticked rows (boxes "chkSelect") in the hidden field "hdnSelectRow".
var MsgRestore = [];

function RestoreAlert() { MsgRestore = Array.prototype.slice.call(arguments); }

function SelectRow() {
    var ids = [], boxes = document.querySelectorAll("input[type=checkbox][id$='chkSelect']");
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
