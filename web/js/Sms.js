// The SMS and mail configuration pages' checks (their messages come from SetAlertMessages, in MsgAlerts: js/Common.js).
function SmsField(id) { return document.querySelector("[id$='" + id + "']"); }
function SmsShown(id) { var e = SmsField(id); return e && e.style.display == "block"; }
function SmsValue(id) { var e = SmsField(id); return e ? e.value.replace(/^\s+|\s+$/g, "") : ""; }

// SMS gateway (messages: service URL, destination key, message key, phone number, confirm save).
function SmsGatewayCheck() {
    var m = MsgAlerts, msg = FieldEmpty("txt_Gateway") ? m[0] : FieldEmpty("txtDesignation") ? m[1] : FieldEmpty("txtMsgkey") ? m[2] : FieldEmpty("txtphNo") ? m[3] : "";
    if (msg) { alert(msg); return false; }
    return confirm(m[4]);
}

// SMS template (messages: receivers, trigger after, valid trigger after, valid trigger every, valid less hours, less hours,
// days, valid days, message, tags, confirm save, trigger every); only the shown boxes are checked.
function SmsTemplateCheck() {
    var m = MsgAlerts, number = /^\d+([.:]\d+)?$/, late = SmsField("txtlateNotification");
    var msg = FieldEmpty("txtReceivers") ? m[0]
        : SmsShown("lateEntry") && !late.disabled && FieldEmpty("txtlateNotification") ? m[1]
        : SmsShown("lateEntry") && !late.disabled && !number.test(SmsValue("txtlateNotification")) ? m[2]
        : SmsShown("Continuous_lateEntry") && FieldEmpty("txtContinuousLateEntry") ? m[11]
        : SmsShown("Continuous_lateEntry") && !number.test(SmsValue("txtContinuousLateEntry")) ? m[3]
        : SmsShown("LessHours") && FieldEmpty("txtlessHoursLimit") ? m[5]
        : SmsShown("LessHours") && !number.test(SmsValue("txtlessHoursLimit")) ? m[4]
        : SmsShown("ContinuousAbsent") && FieldEmpty("txtContinuousabsent") ? m[6]
        : SmsShown("ContinuousAbsent") && !/^\d{1,4}$/.test(SmsValue("txtContinuousabsent")) ? m[7]
        : FieldEmpty("txtMessage") ? m[8] : FieldEmpty("txtTags") ? m[9] : "";
    if (msg) { alert(msg); return false; }
    return confirm(m[10]);
}

// The chosen tag goes at the end of the message and into the tag list.
function SmsInsertTag(list) {
    if (list.value == "0") return;
    var message = SmsField("txtMessage"), tags = SmsField("txtTags");
    message.value += list.value;
    if (("," + tags.value + ",").indexOf("," + list.value + ",") < 0) tags.value = tags.value ? tags.value + "," + list.value : list.value;
    list.selectedIndex = 0;
}

// The receivers dialog (the template page's frame) and the report window of the filters.
function navi(url) {
    SmsField("iframe1").src = url;
    document.getElementById("divReceivers").style.display = "block";
    return false;
}

function openURL(url) { window.open(url, "SMSFilters", "width=900,height=600,scrollbars=yes,resizable=yes"); }

// The receivers dialog closes itself through its parent's $('#divReceivers').modal('hide').
if (!window.$) window.$ = function (selector) {
    var e = document.querySelector(selector);
    return { modal: function (action) { if (e) e.style.display = action == "hide" ? "none" : "block"; } };
};

function SmsAll(box) {
    var groups = document.querySelectorAll("[id*='chklstuserGroup'] input[type=checkbox]");
    for (var i = 0; i < groups.length; i++) groups[i].checked = box.checked;
}

// The log's filters back to every template and status, no receiver.
function SmsClearLog() {
    SmsField("ddlTemplate").selectedIndex = 0;
    SmsField("ddlStatus").selectedIndex = 0;
    SmsField("txtReceivers").value = "";
    return false;
}

// Mail configuration (messages: admin mail id, server, port, confirm save); the user name and password only with authentication.
function AuthenticateUserEnableDisable(on) {
    var user = SmsField("txtUserName"), password = SmsField("txtPassword");
    user.disabled = password.disabled = !on;
    user.style.backgroundColor = password.style.backgroundColor = on ? "" : "#d3dbe7";
}

function MailConfigCheck() {
    var m = MsgAlerts, msg = FieldEmpty("txtMailId") ? m[0] : FieldEmpty("txtIPAddress") ? m[1] : FieldEmpty("txtSMTPPort") ? m[2] : "";
    if (msg) { alert(msg); return false; }
    return confirm(m[3]);
}
