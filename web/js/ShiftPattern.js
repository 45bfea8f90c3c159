// Shift patterns (days' shift lists "ddl_Pattern<n>") and rosters (patterns' lists "ddl_SRoaster<n>"): each choice is checked
// against the next day's (pattern's; the last against the first) on the server, and the modify pages keep it in the session.
var MsgPatternName = "";

function SetPatternName(message) { MsgPatternName = message; }

function AskServer(url, done) {
    var req = new XMLHttpRequest();
    req.open("GET", url, true);
    req.onload = function () { if (done) done(req.responseText); };
    req.send();
}

function CheckShift(list, number, count) {
    var roster = list.id.indexOf("ddl_SRoaster") >= 0, lists = document.querySelectorAll("select[id*='" + (roster ? "ddl_SRoaster" : "ddl_Pattern") + "']"), ids = [], names = [];
    for (var i = 0; i < lists.length; i++) {
        ids.push(/^-?\d+$/.test(lists[i].value) ? lists[i].value : "");
        names.push(lists[i].options[lists[i].selectedIndex].text);
    }
    var url = roster ? "ShiftRosterRemote.aspx?shiftPatternValue=" + ids.join("*") + "&rost=" + encodeURIComponent(names.join("*")) : "ShiftPatternRemote.aspx?shiftValue=" + ids.join("*");
    AskServer(url, function (answer) {
        if (answer == "Success") return;
        alert(answer);
        list.selectedIndex = 0;
        var kept = /changeShift(Pattern|Roaster)\((\d+)/.exec(list.getAttribute("onchange"));
        if (kept) AskServer("Shift" + kept[1] + "Server.aspx?ddlno=" + kept[2] + "&newvalue=" + list.value);
    });
}

function changeShiftPattern(number, id) { AskServer("ShiftPatternServer.aspx?ddlno=" + number + "&newvalue=" + document.getElementById(id).value); }

function changeShiftRoaster(number, id) { AskServer("ShiftRoasterServer.aspx?ddlno=" + number + "&newvalue=" + document.getElementById(id).value); }
