using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
/// <summary>
/// Page that checks whether an in date and time falls after an out date and time, and answers with
/// a short plain-text body instead of rendered markup.
/// </summary>
public class Transactions_DiscrepancyRemote : Base.BasePage, System.Web.SessionState.IRequiresSessionState
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        // Each value stays empty when its query-string key is absent, so the empty string is what
        // reaches the conversion and parsing below.
        string strInDate = "";
        string strInTime = "";
        string strOutDate = "";
        string strOutTime = "";
        if (Request.QueryString["inDate"] != null)
        {
            strInDate = Convert.ToString(Request.QueryString["inDate"]);
        }
        if (Request.QueryString["inTime"] != null)
        {
            strInTime = Convert.ToString(Request.QueryString["inTime"]);
        }
        if (Request.QueryString["outDate"] != null)
        {
            strOutDate = Convert.ToString(Request.QueryString["outDate"]);
        }
        if (Request.QueryString["outTime"] != null)
        {
            strOutTime = Convert.ToString(Request.QueryString["outTime"]);
        }
        string convertedInDate = "";
        string convertedOutDate = "";
        // The session must hold MDateFormat; if it is missing, ToString on null throws before any
        // checking happens.
        string dateFormat = Session["MDateFormat"].ToString();
        cls_Common obj = new cls_Common();
        convertedInDate = obj.DateConvertion(dateFormat, strInDate);
        convertedOutDate = obj.DateConvertion(dateFormat, strOutDate);
        strInDate = convertedInDate;
        strOutDate = convertedOutDate;
        // Date and time are joined with one space and parsed with the current culture, so
        // "2024-01-05" and "14:30" become "2024-01-05 14:30".
        DateTime dtInDate = DateTime.Parse(strInDate + " " + strInTime);
        DateTime dtOutDate = DateTime.Parse(strOutDate + " " + strOutTime);
        // Only a strictly later in time fails: in 10:00 with out 09:30 gives the message, while
        // equal times give "Success".
        if (DateTime.Compare(dtInDate, dtOutDate) > 0)
        {
            // Clear and End make the body contain only the written text.
            Response.Clear();
            Response.Write("InDate and Time is greater than OutDate and Time for " + Convert.ToString(dtInDate) + " And " + Convert.ToString(dtOutDate));
            Response.End();
        }
        else
        {
            Response.Clear();
            Response.Write("Success");
            Response.End();
        }

    }

    public Transactions_DiscrepancyRemote()
    {
    }
}
