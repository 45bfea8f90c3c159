// Shift add and modify: messages from the page, the save check, the hours from ShiftRemote.aspx and the default shift question.
var MsgShiftMax250, MsgInvalidBreak, ShiftDefaultIds = [];

function ChMaxLengthh(message) { MsgShiftMax250 = message; }

function InvalidFun(message) { MsgInvalidBreak = message; }

function Call_onload(hiddenId, buttonId) { ShiftDefaultIds = [hiddenId, buttonId]; }

function ShiftField(id) { return document.querySelector("[id$='" + id + "']"); }

// Messages (SetAlertMessages): company, name, short name, in, out, first half start and end, second half start and end, ...,
// 15 calculate the hours, 16 confirm the save.
function ShiftCheck() {
    var m = MsgAlerts, ids = ["txt_ShiftName", "txtShiftShortName", "txt_ShiftInTime", "txt_ShiftOuttime", "txt_FirstHalfStartTime", "txt_FirstHalfEndTime",
        "txt_SecondHalfStartTime", "txt_SecondHalfEndTime"];
    if (!m.length) return true;
    if (ShiftField("ddlCompany").value == "0") { alert(m[0]); return false; }
    for (var i = 0; i < ids.length; i++) if (FieldEmpty(ids[i])) { alert(m[i + 1]); return false; }
    if (FieldEmpty("txt_TotalWorkingHourrs")) { alert(m[15]); return false; }
    return confirm(m[16]);
}

function CalculateHours() {
    var keys = { Shiftin: "txt_ShiftInTime", Shiftout: "txt_ShiftOuttime", BStartTime1: "txt_BreakStratTime1", BEndTime1: "txt_BreakEndTime1",
        BStartTime2: "txt_BreakStartTime2", BEndTime2: "txt_BreakEndTime2", BStartTime3: "txt_BreakStartTime3", BEndTime3: "txt_BreakEndTime3",
        FHStart: "txt_FirstHalfStartTime", FHEnd: "txt_FirstHalfEndTime", SHStart: "txt_SecondHalfStartTime", SHEnd: "txt_SecondHalfEndTime" };
    var query = [], req = new XMLHttpRequest();
    for (var k in keys) query.push(k + "=" + encodeURIComponent(ShiftField(keys[k]).value));
    req.open("GET", "ShiftRemote.aspx?" + query.join("&"), true);
    req.onload = function () {
        var text = req.responseText, parts = text.split("*");
        if (parts.length != 3) { alert(MsgInvalidBreak || text); return; }
        ShiftField("txtFirstHalfWorkHrs").value = parts[0];
        ShiftField("txtSecondHalfWorkHrs").value = parts[1];
        ShiftField("txt_TotalWorkingHourrs").value = parts[2];
    };
    req.send();
}

function ConfirmDefaultShift(message) {
    document.getElementById(ShiftDefaultIds[0]).value = confirm(message) ? "true" : "cancel";
    document.getElementById(ShiftDefaultIds[1]).click();
}
