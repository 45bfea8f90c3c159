/*
 * Answers a request carrying a numeric controlID query value with a bare HTML fragment for one
 * overtime round-off row instead of the normal page. The row holds start-time, end-time and
 * rounded-as inputs plus a delete button, and every id and name ends in controlID so rows stay
 * distinct. Alert texts are looked up in the session's language and embedded as arguments to the
 * browser functions RoundoffValidation and removeRowOT. Page_Load sets up the resource lookup
 * before GenerateControls runs, because GenerateControls reads rm and ci while building the
 * markup.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using DataAccessLayer;
using DataAcessLayer;
using System.Data.SqlTypes;
using System.Resources;
using System.Reflection;
using System.Threading;
using System.Globalization;

public partial class Organization_Settings_OTRoundoff_Remote : Base.BasePage
{
    private int PolicyID;
    private string Policy;
    /// <summary>
    /// Row number taken from the query string and appended to every generated id and name, so
    /// controlID 4 yields txt_From4, txt_To4, txt_RoundedAs4 and Del_Button4.
    /// </summary>
    private int controlID;
    System.Resources.ResourceManager rm;
    System.Globalization.CultureInfo ci;
    protected override void Page_Load(object sender, EventArgs e)
    {

        // Force a garbage collection before handling the request
        GC.Collect();
        base.Page_Load(sender, e);


        string ActiveLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The session language value is used as the resource base name, so each alert text below
        // comes from that language's resource set.
        rm = new ResourceManager(ActiveLanguage, Assembly.Load("App_GlobalResources"));
        // Every GetString call in GenerateControls uses this culture.
        ci = Thread.CurrentThread.CurrentCulture;

        // Without a non-empty controlID no fragment is produced and the request continues as an
        // ordinary page load.
        if (Request.QueryString["controlID"] != null && Request.QueryString["controlID"] != "")
        {
            // Convert.ToInt32 throws a FormatException for non-numeric text such as "abc", so only
            // whole numbers reach GenerateControls.
            controlID = Convert.ToInt32(Request.QueryString["controlID"].ToString());
            GenerateControls();
        }
    }
    private void GenerateControls()
    {
        // Clearing the buffer first keeps anything already written out of the fragment.
        Response.Clear();
        string RuleSetControl = "";

        // Outer wrapper, for example tbl_LeavePolicy4 when controlID is 4.
        RuleSetControl += "<div id='tbl_LeavePolicy" + controlID + "' width='100%'>";

        RuleSetControl += "<div class='row pull-left-button'>";

        // All three inputs pass the same thirteen alert texts in the same order, and
        // RoundoffValidation tells them apart only by position, so adding or reordering one here
        // means changing it in all three inputs and in the browser function. The this reference
        // and controlID tell the function which field and row it is checking.
        RuleSetControl += "<div class='col-md-3'><input type='text' placeholder='Start Time(hh:mm)' style=\"margin-bottom:15px\"  name='txt_From" + controlID + "'  ID='txt_From" + controlID + "' Class='form-control' onpaste='return false' ondrop='return false' oncut='return false' EnableViewState='true' runat='server' MaxLength='5' onblur=\"javascript:return RoundoffValidation(this," + controlID + ",'" + rm.GetString("Alert_EnterStartTimeTheRangeis", ci) + "','" + rm.GetString("Alert_EntervalidStartTime", ci) + "','" + rm.GetString("Alert_GivenStartTimeshouldbegreaterthanoneminuteofpreviousEndTimePleaseverify", ci) + "','" + rm.GetString("Alert_GivenStartTimeshouldbelesserthancurrentEndTimePleaseverify", ci) + "','" + rm.GetString("Alert_EnterEndTimewhichshouldbegreaterthanStartTime", ci) + "','" + rm.GetString("Alert_EntervalidEndTimehhmm", ci) + "','" + rm.GetString("Alert_EnterEndTimewhichshouldbegreaterthanStartTimeandmaximumof", ci) + "','" + rm.GetString("Alert_EndTimeshouldbegreaterthanStartTime", ci) + "','" + rm.GetString("Alert_GivenEndTimeshouldbelesserthanoneminuteofnextStartTimePleaseverify", ci) + "','" + rm.GetString("Alert_GivenEndTimeshouldbegreaterthancurrentStartTimePleaseverify", ci) + "','" + rm.GetString("Alert_EnterRoundedAsTheRangeis", ci) + "','" + rm.GetString("Alert_EntervalidRoundedAs", ci) + "','" + rm.GetString("Alert_EnterRoundedAsTheRangeis", ci) + "');\"/></div>";
        // Same argument list as the start-time input. Only the field's name, id and placeholder
        // change.
        RuleSetControl += "<div class='col-md-3'><input type='text' placeholder='End Time(hh:mm)' style=\"margin-bottom:15px\" name='txt_To" + controlID + "'  ID='txt_To" + controlID + "' Class='form-control' onpaste='return false' ondrop='return false' oncut='return false' EnableViewState='true' runat='server' MaxLength='5' onblur=\"javascript:return RoundoffValidation(this," + controlID + ",'" + rm.GetString("Alert_EnterStartTimeTheRangeis", ci) + "','" + rm.GetString("Alert_EntervalidStartTime", ci) + "','" + rm.GetString("Alert_GivenStartTimeshouldbegreaterthanoneminuteofpreviousEndTimePleaseverify", ci) + "','" + rm.GetString("Alert_GivenStartTimeshouldbelesserthancurrentEndTimePleaseverify", ci) + "','" + rm.GetString("Alert_EnterEndTimewhichshouldbegreaterthanStartTime", ci) + "','" + rm.GetString("Alert_EntervalidEndTimehhmm", ci) + "','" + rm.GetString("Alert_EnterEndTimewhichshouldbegreaterthanStartTimeandmaximumof", ci) + "','" + rm.GetString("Alert_EndTimeshouldbegreaterthanStartTime", ci) + "','" + rm.GetString("Alert_GivenEndTimeshouldbelesserthanoneminuteofnextStartTimePleaseverify", ci) + "','" + rm.GetString("Alert_GivenEndTimeshouldbegreaterthancurrentStartTimePleaseverify", ci) + "','" + rm.GetString("Alert_EnterRoundedAsTheRangeis", ci) + "','" + rm.GetString("Alert_EntervalidRoundedAs", ci) + "','" + rm.GetString("Alert_EnterRoundedAsTheRangeis", ci) + "');\"/></div>";
        // The rounded-as field is validated through the same function and the same arguments.
        RuleSetControl += "<div class='col-md-3'><input type='text' placeholder='Rounded As(hh:mm)' style=\"margin-bottom:15px\" name='txt_RoundedAs" + controlID + "'  ID='txt_RoundedAs" + controlID + "' Class='form-control' onpaste='return false' ondrop='return false' oncut='return false' EnableViewState='true' runat='server' MaxLength='5' onblur=\"javascript:return RoundoffValidation(this," + controlID + ",'" + rm.GetString("Alert_EnterStartTimeTheRangeis", ci) + "','" + rm.GetString("Alert_EntervalidStartTime", ci) + "','" + rm.GetString("Alert_GivenStartTimeshouldbegreaterthanoneminuteofpreviousEndTimePleaseverify", ci) + "','" + rm.GetString("Alert_GivenStartTimeshouldbelesserthancurrentEndTimePleaseverify", ci) + "','" + rm.GetString("Alert_EnterEndTimewhichshouldbegreaterthanStartTime", ci) + "','" + rm.GetString("Alert_EntervalidEndTimehhmm", ci) + "','" + rm.GetString("Alert_EnterEndTimewhichshouldbegreaterthanStartTimeandmaximumof", ci) + "','" + rm.GetString("Alert_EndTimeshouldbegreaterthanStartTime", ci) + "','" + rm.GetString("Alert_GivenEndTimeshouldbelesserthanoneminuteofnextStartTimePleaseverify", ci) + "','" + rm.GetString("Alert_GivenEndTimeshouldbegreaterthancurrentStartTimePleaseverify", ci) + "','" + rm.GetString("Alert_EnterRoundedAsTheRangeis", ci) + "','" + rm.GetString("Alert_EntervalidRoundedAs", ci) + "','" + rm.GetString("Alert_EnterRoundedAsTheRangeis", ci) + "');\"/></div>";
        // type="button" keeps the click from submitting the form. removeRowOT gets the row number,
        // the button itself and the localized alert text. This line also closes the row div.
        RuleSetControl += "<div class='col-md-3'><button type=\"button\" style=\"margin-left:0px\" id=\"Del_Button" + controlID + "\" class=\"btn save-btn\" runat=\"server\" OnClick=\"javascript:return removeRowOT(" + controlID + ",this,'" + rm.GetString("Alert_Deleteonebyonefromlastdata", ci) + "');\"><span class=\"fa fa-trash-o\"></span>  Delete</button> </div></div>";
        RuleSetControl += "</div >";
        Response.Write(RuleSetControl);
        // Ending the response here stops the page's own markup from being appended after the
        // fragment.
        Response.End();
    }
}
