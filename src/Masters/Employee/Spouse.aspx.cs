/*
 * On first load, reads a spouse count from the "No" query string and writes back only an HTML
 * fragment with one name box and one date-of-birth box per spouse. Labels come from a resource set
 * named by the session's active language. A missing or empty count ends the response with no body.
 */
using System;
using System.Resources;
using System.Text;

using System.Reflection;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


using System.Globalization;
using System.Threading;




using Resources;

public partial class Masters_Employee_Spouse : Base.BasePage
{

    new protected System.Web.Profile.DefaultProfile Profile
    {
        get { return ((System.Web.Profile.DefaultProfile)(this.Context.Profile)); }
    }

    protected new ASP.global_asax ApplicationInstance
    {
        get { return ((ASP.global_asax)(this.Context.ApplicationInstance)); }
    }



    /// <summary>
    /// Set only on first load and then read by GenerateContols as its row count.
    /// </summary>
    int Spouse_No;

    System.Resources.ResourceManager rm;
    CultureInfo ci;

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);

        string lang;

        lang = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The session language string is used as the resource base name.
        rm = new System.Resources.ResourceManager(lang, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        if (!IsPostBack)
        {

            if (Request.QueryString["No"] != null && Request.QueryString["No"] != "")
            {
                // Convert.ToInt16 throws on non-numeric text or values outside the short range;
                // "2" gives two rows.
                Spouse_No = Convert.ToInt16(Request.QueryString["No"].ToString());
                GenerateContols();
            }
            else
            {
                Response.Clear();
                Response.End();
            }
        }



    }
    private void GenerateContols()
    {
        Response.Clear();

        string txt_Name_ID, txt_DOB_ID;


        StringBuilder sb = new StringBuilder();
        sb.Append("<div id=\"tbl_spouse\" style='color:#5D5D5D'>");


        // Counts from 1 up to Spouse_No inclusive, so zero or a negative count emits only the
        // wrapper div. Row 2 gets the IDs txt_SpName2 and txt_SpouseDOB2.
        for (int ctrl_rows = 1; ctrl_rows <= Spouse_No; ctrl_rows++)
        {
            txt_Name_ID = "txt_SpName" + ctrl_rows.ToString();
            txt_DOB_ID = "txt_SpouseDOB" + ctrl_rows.ToString();

            sb.Append("<div class='row form-group'>");
            sb.Append("<div class='col-md-2'>");
            sb.Append(rm.GetString("Caption_Spouse", ci) + ctrl_rows + rm.GetString("OrgLevels_CompDetails_Name", ci) + "</div><div class='col-md-3'><INPUT type='Text' class='form-control' ID='" + txt_Name_ID + "'  onkeypress=\"return character_only(event,this)\" onchange=\"javascript:return assign_hidden_spouse('1');\" >");
            sb.Append("</div><div class='col-md-1'></div>");
            sb.Append("<div class='col-md-2'>");
            // The session date format and this box's ID are passed to DynamicDatePicker.
            sb.Append(rm.GetString("Caption_Spouse", ci) + ctrl_rows + rm.GetString("Caption_DOB", ci) + "</div><div class='col-md-3'><INPUT type='Text' class='form-control' runat ='Server'  ID='" + txt_DOB_ID + "' onmouseover=\"javascript:return DynamicDatePicker('" + Convert.ToString(Session["IDateFormat"]) + "','" + txt_DOB_ID + "');\" onkeypress=\"return key_press_nokey(event)\" onpaste=\"return false\"  onblur=\"javascript:return assign_hidden_spouse(this);\">");
            sb.Append("</div><div class='col-md-1'></div>");
            sb.Append("</div>");

        }






        sb.Append("</div>");

        Response.Write(sb);
        // Ending here keeps the page's own markup out of the response, so only the fragment is
        // sent.
        Response.End();

    }
}
