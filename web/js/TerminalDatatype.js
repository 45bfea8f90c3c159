// Terminal data type add and modify: only the chosen file type's fields show; the save checks the fields that type needs
// (MsgAlerts: the 51 messages the pages hand to SetAlertMessages, in their order; the last asks to confirm the save).
function TdEl(id) { return document.querySelector("[id$='" + id + "']"); }

function TdType() { var list = TdEl("ddlFileType"), label = TdEl("lblFileType"); return list ? list.value : label ? label.textContent : ""; }

function TerminalDatatypeShow() {
    var type = TdType(), parts = { divDelimiter: "Delimiter", divFixedLength: "Fixed Length", divDatabase: "RDBMS MDB" };
    for (var id in parts) { var div = document.getElementById(id); if (div) div.style.display = type && parts[id].indexOf(type) >= 0 ? "" : "none"; }
}

window.addEventListener("load", TerminalDatatypeShow);

function TerminalDatatypeCheck() {
    var m = MsgAlerts, type = TdType(), need = [];
    function on(id) { var e = TdEl(id); return !!(e && e.checked); }
    function empty(id) { var e = TdEl(id); return !e || (e.tagName == "SELECT" ? e.selectedIndex <= 0 : e.value.replace(/\s/g, "") == ""); }
    function req(list) { for (var i = 0; i < list.length; i += 2) need.push([list[i], list[i + 1]]); }
    if (TdEl("ddlBrandType")) req(["ddlBrandType", 0, "txtRawDataFormat", 1, "ddlFileType", 2]);
    if (type == "Delimiter") {
        req(["txtDelimiterSourePath", 3, "txtDelimiterBackupPath", 4, ["rbt_DelMove", "rbt_DelRename"], 5, "txtNumberOfFields", 6, "txtDelimiter", 7,
            "ddlReaderNo", 8, "ddlCardNo", 9, ["rbtDelDateTime", "rbtDelDateTimeSeperate"], 10]);
        req(on("rbtDelDateTime") ? ["ddlDateTime", 15, "txt_DelDateTimeFormat", 16] : ["ddlDate", 11, "txt_DelDateFormat", 12, "ddlTime", 13, "txt_DelTimeFormat", 14]);
        req(["ddlType", 17]);
        if (on("chk_DelTransIdentifier")) req(["ddlTransactionIdentifier", 18, "txtDel_TIValue", 19]);
    } else if (type == "Fixed Length") {
        req(["txtFLSourcePath", 21, "txtFLBackupPath", 22, ["rbt_FLMove", "rbt_FLRename"], 5, "txtFL_ReaderNoFrom", 23, "txtFL_ReaderNoTo", 24,
            "txtFL_CardNoFrom", 25, "txtFL_CardNoTo", 26, ["rbtFLDateTime", "rbtFLDateTimeSeperate"], 10]);
        req(on("rbtFLDateTime") ? ["txtFL_DateTimeFrom", 31, "txtFL_DateTimeTo", 32, "txt_FLDateTimeFormat", 16]
            : ["txtFL_DateFrom", 27, "txtFL_DateTo", 28, "txt_FLDateFormat", 12, "txtFL_TimeFrom", 29, "txtFL_TimeTo", 30, "txt_FLTimeFormat", 14]);
        req(["txtFL_TypeFrom", 33, "txtFL_TypeTo", 34]);
        if (on("chk_FLTransIdentifier")) req(["txtFL_TransIdentifierFrom", 35, "txtFL_TransIdentifierTo", 36, "txtFL_TIValue", 19]);
    } else if (type == "RDBMS" || type == "MDB") {
        req(type == "RDBMS" ? ["txtServerName", 39, "txtDBName", 38] : ["txtMDBDataSource", 40]);
        req(["txtTableName", 41, "txtRDBMSReaderNo", 42, "txtRDBMSCardNo", 43, ["rbtDateTime", "rbtDateTimeSeperate"], 10]);
        req(on("rbtDateTime") ? ["txtRDBMSDateTime", 44, "txt_RDBMSDateTimeFormat", 16] : ["txtRDBMSDate", 45, "txt_RDBMSDateFormat", 12, "txtRDBMSTime", 46, "txt_RDBMSTimeFormat", 14]);
        req(["txtRDBMSType", 47]);
        if (on("chk_TransIdentifier")) req(["txt_RDBMSTransactionIdentifier", 48, "txt_TIValue", 19]);
        req(["txt_FlagField", 49]);
    }
    for (var i = 0; i < need.length; i++)
        if (typeof need[i][0] == "string" ? empty(need[i][0]) : !(on(need[i][0][0]) || on(need[i][0][1]))) { alert(m[need[i][1]]); return false; }
    if (type == "Delimiter") {
        var seen = {}, fields = ["ddlReaderNo", "ddlCardNo", "ddlType"].concat(on("rbtDelDateTime") ? ["ddlDateTime"] : ["ddlDate", "ddlTime"],
            on("chk_DelTransIdentifier") ? ["ddlTransactionIdentifier"] : []);
        for (var j = 0; j < fields.length; j++) { var v = TdEl(fields[j]).value; if (seen[v]) { alert(m[20]); return false; } seen[v] = 1; }
    }
    return confirm(m[50]);
}
