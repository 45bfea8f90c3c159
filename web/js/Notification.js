// The main master's header (TimeCheck.master): the notifications (the applications waiting for the user's sanction) and the news, each list with its count,
// from MasterFile/GetNotification.aspx when a page loads: the list items, then "~" and their count ("*No" or nothing: none). A news item opens its text
// (ajaxGetNewsContent) in the #myModalForNewsAndEvent box.
var NotificationUrl = "";

function NotificationGet(query, done) { var x = new XMLHttpRequest(); x.open("GET", NotificationUrl + "?" + query, true); x.onreadystatechange = function () { if (x.readyState == 4 && x.status == 200) done(x.responseText); }; x.send(null); }

function NotificationFill(listId, countId, answer) {
    var none = answer.indexOf("*No") == 0, at = answer.lastIndexOf("~");
    document.getElementById(listId).innerHTML = none ? "" : at < 0 ? answer : answer.substring(0, at);
    document.getElementById(countId).innerHTML = none || at < 0 ? "0" : answer.substring(at + 1);
}

function LoadNotification(url) {
    NotificationUrl = url;
    var page = location.pathname.substring(location.pathname.lastIndexOf("/") + 1);
    NotificationGet("IsFrom=Notification&pathname=" + encodeURIComponent(page), function (t) { NotificationFill("ulNotification", "spnNotificationCount", t); });
    NotificationGet("IsFrom=News", function (t) { NotificationFill("ulNews", "spnNewsCount", t); });
}

function ajaxGetNewsContent(id) {
    NotificationGet("IsFrom=NewsContent&NewsID=" + encodeURIComponent(id), function (t) {
        document.getElementById("divNewsContent").innerHTML = t;
        document.getElementById("myModalForNewsAndEvent").style.display = "block";
    });
    return false;
}

function CloseNewsContent() { document.getElementById("myModalForNewsAndEvent").style.display = "none"; return false; }
