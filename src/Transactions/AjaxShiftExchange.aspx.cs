/*
 * Answers an AJAX request with plain text: the name of the shift an employee works on a given
 * date, "NotAllocated" when the lookup returns id zero, or "Fail" when EDate or EmpId is missing
 * or empty. Page_Load converts the date with the session's date format, then GetShiftName looks up
 * the shift and ends the response.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Transactions_AjaxShiftExchange : Base.BasePage
{
    ShiftExchangeEventData obj = new ShiftExchangeEventData();
    cls_Common objcls_Common = new cls_Common();
    DateTime Edate;
    string Date, Year, Month, ShiftName, EmpId;
    string gstrShiftDate,gstrDateFormat;
    int shiftId;

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        if (Request.QueryString["EDate"] != null && Request.QueryString["EDate"] != "" && Request.QueryString["EmpId"] != null && Request.QueryString["EmpId"] != "")
        {
            // The session must hold MDateFormat, since ToString on a missing value throws.
            gstrDateFormat = Session["MDateFormat"].ToString();
            gstrShiftDate = objcls_Common.DateConvertion(gstrDateFormat,Request.QueryString["EDate"].ToString());
            Edate = Convert.ToDateTime(gstrShiftDate);
            EmpId = Convert.ToString(Request.QueryString["EmpId"]);
            GetShiftName();
        }
        else
        {
            Response.Clear();
            Response.Write("Fail");
            Response.End();
        }
    }
    private void GetShiftName()
    {
        Date = Edate.Day.ToString();
        Month = Edate.Month.ToString();
        Year = Edate.Year.ToString();
        // Date parts go in as unpadded strings, so day 5 is passed as "5", not "05".
        shiftId = obj.SelectShiftId(EmpId, Year, Month, Date);
        if (shiftId == 0)
        {
            ShiftName = "NotAllocated";
        }
        else
        {
            ShiftName = obj.SelectShiftName(shiftId);
        }
            // Ending the response stops the rest of the page from running, so the client gets only
            // the shift text.
            Response.Clear();
            Response.Write(ShiftName);
            Response.End();
    }
}
