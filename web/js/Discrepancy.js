// The discrepancy list: a row box unticks the header box; date and time boxes show the expected format.
function ChildClick(box, headerId) { var h = document.getElementById(headerId); if (h && !box.checked) h.checked = false; }
if (typeof DynamicDatePicker != "function") { var DynamicDatePicker = function (format, id) { var b = document.getElementById(id); if (b) b.placeholder = format; return true; }; }
function DynamicDatePickerForTime(format, id) { var b = document.getElementById(id); if (b) b.placeholder = format; return true; }
