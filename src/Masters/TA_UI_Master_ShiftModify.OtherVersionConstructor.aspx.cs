/*
 * Creates the shift-modify page's helper and data objects, and emits a startup script that hands
 * the browser two server control client IDs.
 */
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

using DevExpress.Web;

using DataAccessLayer;
using BasicFunctionality;

public partial class Masters_TA_UI_Master_ShiftModify : Base.BasePage
{
    public Masters_TA_UI_Master_ShiftModify()
    {
        // Every field here starts as a fresh object, and the status text starts empty rather than
        // null.
        employeeData = new EmployeeEventData();
        userChecker = new Cls_CheckUser();
        resultSet = new DataSet();
        primaryShiftEven = new ShiftEvenData();
        secondaryShiftEven = new ShiftEvenData();
        commonHelper = new cls_Common();
        statusText = string.Empty;
    }

    private void RegisterShiftScript2()
    {
        string strSet = "var TB_ShiftCnt="+DefaultShiftCount.ClientID+";var LB_btnSave="+btn_Save.ClientID+";";
        // The page type plus the key "Script" identify this registration, so a repeat with the
        // same pair is ignored.
        this.Page.ClientScript.RegisterStartupScript(this.GetType(), "Script", strSet);

    }
}
