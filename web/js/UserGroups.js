// User groups, rights and passwords.

// Module rights: a module's header box ticks or clears the same right on its rows (boxes "chbconfig" + right + module + "_" + row).
function CheckRights(box, right, rows, module) {
    var input = box.tagName == "INPUT" ? box : box.getElementsByTagName("input")[0], table = input;
    while (table && table.tagName != "TABLE") table = table.parentNode;
    var boxes = table.getElementsByTagName("input");
    for (var t = 0; t < rows; t++)
        for (var b = 0; b < boxes.length; b++)
            if (boxes[b].id.split("_").slice(-2).join("_") == "chbconfig" + right + module + "_" + t && !boxes[b].disabled) boxes[b].checked = input.checked;
}
function CheckAdd(box, rows, module) { CheckRights(box, "Add", rows, module); }
function CheckView(box, rows, module) { CheckRights(box, "View", rows, module); }
function CheckModify(box, rows, module) { CheckRights(box, "Modify", rows, module); }
function CheckDelete(box, rows, module) { CheckRights(box, "Delete", rows, module); }

// The group page: individual users chosen (the page has no user panel to show).
function CheckUser() { }

// Reset password: the employee search opens in a window that writes the chosen code back into the text box.
function ResetPasswordSearch() {
    var box = document.querySelector("input[id$='txt_EmployeeId']");
    window.open("Resetpassword_Popup.aspx?Txt=" + encodeURIComponent(box.id), "ResetPasswordSearch", "width=700,height=550,scrollbars=yes");
    return false;
}
function ResetPasswordPick(radio) {
    var radios = document.querySelectorAll("input[type=radio][id$='rdbID']");
    for (var i = 0; i < radios.length; i++) radios[i].checked = radios[i] == radio;
    document.getElementById("hdnEmployeeCodeId").value = radio.value;
}
function ResetPasswordDone() {
    var box = window.opener && window.opener.document.getElementById(document.getElementById("hdnTxtField").value);
    if (box) box.value = document.getElementById("hdnEmployeeCodeId").value;
    window.close();
    return false;
}
