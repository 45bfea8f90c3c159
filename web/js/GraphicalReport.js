// The graphical report view: asks GetGraphicalReportData.aspx for the chart's points (a JSON array) and shows them as a table in every chart panel.
function ajaxGetGraphicalReport(reportName, dtFrom, dtTo, empName, empId, level, category, type, parentLevelId, userGroupName, gradeLevel, swipeCard, designation, gender, shift, reportType, grade, absentType, headerName, minExceptHours) {
    var q = { ReportName: reportName, dtFrom: dtFrom, dtTo: dtTo, EmpName: empName, empid: empId, Level: level, EmpCategory: category, EmpType: type, ParentLevelId: parentLevelId,
        UserGroupName: userGroupName, GradeLevel: gradeLevel, SwipeCard: swipeCard, Designation: designation, Gender: gender, shft: shift, ReportType: reportType, absentType: absentType, MinExceptHours: minExceptHours };
    var url = 'GetGraphicalReportData.aspx?' + Object.keys(q).map(function (k) { return k + '=' + encodeURIComponent(q[k] == null ? '' : q[k]); }).join('&');
    var xhr = new XMLHttpRequest();
    xhr.open('GET', url, true);
    xhr.onload = function () {
        var points = [];
        try { points = JSON.parse(xhr.responseText); } catch (e) { }
        var html = '<table><caption>' + (headerName || '') + '</caption>';
        if (points.length) {
            var cols = Object.keys(points[0]);
            html += '<tr><th>' + cols.join('</th><th>') + '</th></tr>';
            points.forEach(function (p) { html += '<tr><td>' + cols.map(function (c) { return p[c]; }).join('</td><td>') + '</td></tr>'; });
        }
        html += '</table>';
        ['SplineChart', 'PieChart', 'DoughnutChart', 'CloumnChart'].forEach(function (id) { var d = document.getElementById(id); if (d) d.innerHTML = html; });
    };
    xhr.send();
}
