// The flexi eligibility page: its View opens the employees' popup with "$(document).ready(function(){$('#myModal').modal('show');})":
// the two calls that script makes, without a script library (the page's myModal box holds the popup's frame).
function $(target) {
    if (typeof target == "function") {
        if (document.readyState == "loading") document.addEventListener("DOMContentLoaded", target); else target();
        return;
    }
    var box = typeof target == "string" ? document.querySelector(target) : null;
    return {
        ready: function (f) { $(f); },
        modal: function (how) { if (box) box.style.display = how == "hide" ? "none" : ""; }
    };
}
