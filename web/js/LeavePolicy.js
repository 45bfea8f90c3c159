// Leave policy add and modify pages: input filters, the loss-of-pay switch, the save check.
var MsgHhMm = '';
function chkPermission(message) { MsgHhMm = message; }
function number_only(e, box) { var k = e.which || e.keyCode; return k < 32 || (k >= 48 && k <= 57); }
function number_dot(e, box) { var k = e.which || e.keyCode; return k < 32 || (k >= 48 && k <= 57) || (k == 46 && box.value.indexOf('.') < 0); }
function byId(suffix) { return document.querySelector("[id$='" + suffix + "']"); }
function chkRadiobut(row, value) { var box = byId('MaxLOP' + row); if (box) { box.disabled = value != '1'; if (value != '1') box.value = ''; } return true; }
function SpellsPerYear_fn(box, row) { return true; }
function CopyHrsInstance(box) { byId('txt_MaxHrsInstanceHdn').value = box.value; }
function SetOTType(type) { byId('hdfOTHourType').value = type == 1 ? '1' : '0'; byId('hdfOTDayType').value = type == 2 ? '1' : '0'; }
function FieldValidation(message) {
    var name = byId('txt_PolicyName');
    if (name.value.replace(/\s/g, '') == '') { alert(message); name.focus(); return false; }
    return true;
}
