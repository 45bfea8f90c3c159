/*
 * Handles the add-shift-pattern page's events. Saving needs a company picked in ddlCompany; its id
 * goes into intCompanyId before InsertShiftPattern runs, then Count and strflag decide whether a
 * success alert shows and the browser returns to the shift pattern list. Cancel goes straight back
 * to that list.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Resources;
using BusinessAccessLayer;
using Base;
using Common;
public partial class Masters_TA_UI_Master_ShiftPatternAdd : Base.BasePage
{
    /// <summary>
    /// Starts empty for each page instance, so btn_Add_Click shows its success alert only after
    /// something sets this to "true".
    /// </summary>
    private string strflag = "";
    System.Data.DataSet ds_Shift = new System.Data.DataSet();
    ShiftPatternEventData objShiftpattern = new ShiftPatternEventData();
    ShiftEvenData objShift = new ShiftEvenData();
    private Cls_CheckUser objCheckUser =new Cls_CheckUser ();
    private System.Data.DataSet ds_Checkuser = new System.Data.DataSet();
    private cls_Common objCommon = new  cls_Common();
    private string gstrUserGroupName = string.Empty;

    protected void btn_Add_Click(object sender, System.EventArgs e)
    {
        if (ddlCompany.SelectedValue != "0")
        {
            intCompanyId = System.Convert.ToInt32(ddlCompany.SelectedValue);
        }
        else
        {
            // A value of "0" means no company was chosen, so the localized alert is shown and
            // nothing is saved.
            System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + rm.GetString("Alert_Select_Company", ci) + "');", true);
            return;
        }

        InsertShiftPattern();

        if (Count == 0 && strflag == "true")
        {
            string strScrpt = "";
            strScrpt = strScrpt + "<script language='javascript'>";
            strScrpt = strScrpt + "alert('" + rm.GetString("Alert_ShiftPatternsavedsuccessfully", ci) + "');";
            // location.replace swaps the current history entry, so the Back button does not reopen
            // this add form.
            strScrpt = strScrpt + "location.replace('TA_UI_Master_ShiftPattern.aspx');";
            strScrpt = strScrpt + "</script>";
            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strScrpt, false);
        }
    }      

    protected void ddl_NoDays_SelectedIndexChanged(object sender, System.EventArgs e)
    {

    }
    protected void btn_Cancel_Click(object sender, System.EventArgs e)
    {
        Response.Redirect("../Masters/TA_UI_Master_ShiftPattern.aspx");
    }

    protected void butSelect_Click(object sender, System.EventArgs e)
    {

    }
    protected void ddlCompany_DataBound(object sender, System.EventArgs e)
    {
        DropDownList ddlComp = sender as DropDownList;
        if (ddlComp != null)
        {
            foreach (ListItem li in ddlComp.Items)
            {
                // Copies each item's text into its title attribute so browsers show the full
                // company name as a hover tooltip.
                li.Attributes["title"] = li.Text;
            }
        }
    }

}
