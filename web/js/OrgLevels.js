// The organization level pickers of the level user controls: the page script sets totLevels, levelArray,
// levelNameArray (and orgArray, the units to choose first), then calls chckLevel1_getOrg(0, 0, selectText).
// List i holds the units under the unit chosen in list i-1; Masters/TA_UI_Master_getOrg.aspx answers the units
// under a unit (XML) and keeps the chosen unit as the session's parent level.
var orgSelectText = "Select";

function chckLevel1_getOrg(level, ctr, selectText) {
    if (selectText) orgSelectText = selectText;
    var box = document.getElementById("divOrgLevels");
    if (!box || typeof totLevels == "undefined" || totLevels < 1) return;
    if (ctr == 0) {
        box.innerHTML = "";
        for (var i = 0; i < totLevels; i++) {
            var label = document.createElement("label");
            label.textContent = levelNameArray[i] + " ";
            var list = document.createElement("select");
            list.id = "ddlOrgLevel" + i;
            list.orgIndex = i;
            list.onchange = function () { chckLevel1_getOrg(this.value, this.orgIndex + 1); };
            box.appendChild(label);
            box.appendChild(list);
        }
    }
    for (var j = ctr; j < totLevels; j++) orgFillList(j, null);
    var above = ctr > 1 ? document.getElementById("ddlOrgLevel" + (ctr - 2)).value : 0;
    var req = new XMLHttpRequest();
    req.open("GET", "../Masters/TA_UI_Master_getOrg.aspx?level=" + encodeURIComponent(level) + "&ses=" + encodeURIComponent(above) + "&ctr=" + ctr + "&t=" + new Date().getTime(), true);
    req.onload = function () {
        if (ctr >= totLevels || level == "Select") return;
        var list = orgFillList(ctr, req.responseXML);
        var pick = typeof orgArray != "undefined" ? orgArray[ctr] : 0;
        if (pick && list.querySelector("option[value='" + pick + "']")) {
            orgArray[ctr] = 0;
            list.value = pick;
            chckLevel1_getOrg(pick, ctr + 1);
        }
    };
    req.send();
}

// Fills list i with the units (elements with id and name) of an XML answer, after the "Select" entry.
function orgFillList(i, xml) {
    var list = document.getElementById("ddlOrgLevel" + i);
    list.innerHTML = "";
    list.add(new Option(orgSelectText, "Select"));
    var rows = xml && xml.documentElement ? xml.documentElement.children : [];
    for (var r = 0; r < rows.length; r++) {
        var id = rows[r].getElementsByTagName("id")[0], name = rows[r].getElementsByTagName("name")[0];
        if (id && name) list.add(new Option(name.textContent, id.textContent));
    }
    return list;
}

// The server-built level lists need no client-side dressing after a change.
function LoadDropdownScript() { }
