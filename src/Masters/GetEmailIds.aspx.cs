/*
 * Runs a localized popup page for picking employee email addresses and passing them back to the
 * page that opened it. On each request, loadcss and then Page_Load build a resource manager from
 * the session's active language, and LoadStrings uses it for button and column captions. The first
 * request also picks RTL or LTR stylesheets and binds the employee grid from values held in
 * session. Selected rows in hdnSelectRow are turned into addresses in txtAddCC. btn_Ok checks the
 * semicolon-separated list and writes it into the parent window's TO or CC box, chosen by the
 * MailType query value, and then hides the parent's modal.
 */
using System;
using System.Web;
using System.Web.UI;

using System.Resources;
using System.Threading;
using System.Globalization;
using System.Data;

public partial class Masters_GetEmailIds : Base.BasePage, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Data-access object shared by EmployeeDataBind, which fills the grid, and btnAddCC_Click,
    /// which looks up the addresses for the selected rows.
    /// </summary>
    EmployeeEventData objEmployeeEventData = new EmployeeEventData();

    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return ((System.Web.Profile.DefaultProfile)(Context.Profile)); }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((ASP.global_asax)(Context.ApplicationInstance));
        }
    }
    /// <summary>
    /// The resource base name is the session language string, loaded from the App_GlobalResources
    /// assembly; loadcss sets it first and Page_Load sets it again before LoadStrings reads it.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;
    /// <summary>
    /// The order matters: LCID and the base load run first, then loadcss, so the text direction and
    /// stylesheets are set before the session check can end the request with a close script.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        Session.LCID = 1033;
        base.Page_Load(sender, e);
        loadcss();
        grv_Employee.Styles.CssFilePath = Convert.ToString(Session["GridCSS"]);
        // A missing active language is treated as an expired session: the window alerts and closes
        // itself, and the grid is not bound.
        if (Session["Session_ActiveLanguage"] == null)
        {
            string strScript1 = "<script language='javascript' type='text/javascript'>";
            strScript1 += "alert('Session Expired...');self.close();";
            strScript1 += " </script>";
            RegisterStartupScript("closeScript1", strScript1);
        }
        else
        {
            if (Session["Session_ActiveLanguage"] == null)
            {
                string closeScript = "<script language=\"javascript\">";
                closeScript += "opener.focus();";
                closeScript += "opener.location.href = opener.location + '?fl=1';";
                closeScript += "self.close();";
                closeScript += "</script>";
                Response.Write(closeScript);
            }
            else
            {
                string strLanguage = Session["Session_ActiveLanguage"].ToString();
                rm = new ResourceManager(strLanguage, System.Reflection.Assembly.Load("App_GlobalResources"));
                ci = Thread.CurrentThread.CurrentCulture;
                // LoadStrings depends on rm and ci being set on the lines just above.
                LoadStrings(ci);
            }

            // Runs only on the first request. It calls the client-side GetEmailList with the
            // encoded MailType, and it replaces the btnAddCC caption that LoadStrings just set.
            // MailType "CC" (exact case) gives the Add CC label; any other value gives Add TO.
            if (!IsPostBack)
            {
                string emailType = Request.QueryString["MailType"].ToString();
                string strScript12 = "<script language='javascript' type='text/javascript'>";
                strScript12 += "GetEmailList('" + HttpUtility.JavaScriptStringEncode(emailType.ToString()) + "');";
                strScript12 += " </script>";
                RegisterStartupScript("setScript", strScript12);

                if (Request.QueryString["MailType"] == "CC")
                {
                    btnAddCC.Text = "&nbsp;&nbsp;" + rm.GetString("lbl_AddCC", ci);
                }
                else
                {
                    btnAddCC.Text = "&nbsp;&nbsp;" + rm.GetString("lbl_AddTO", ci);
                }

                Session["SelectAllStatus"] = null;
            }
            // The Back button hides the parent page's modal on the client, and return false stops
            // a postback.
            btn_Back.Attributes.Add("onclick", "parent.$('#myModal').modal('hide');return false;");
            // Binding here runs on every request, postbacks included, so grid data is reloaded
            // each time.
            EmployeeDataBind();
        }
    }

    protected void butGo_Click(object sender, EventArgs e)
    {
        // Page_Load has already bound the grid in this request, so this binds it a second time
        // with the same session filters.
        EmployeeDataBind();
    }

    protected void grv_Employee_HtmlRowPrepared(object sender, DevExpress.Web.ASPxGridViewTableRowEventArgs e)
    {
        if (e.RowType == DevExpress.Web.GridViewRowType.Data)
        {
            if (hdnSelectRow.Value.ToString() != string.Empty)
            {
            }
        }
    }

    public void EmployeeDataBind()
    {
        // Convert.ToInt32 turns a missing session value into 0. The two empty strings fill the
        // second and third filter arguments. If there is no table or there are no rows, the data
        // source is set to null so the grid shows nothing rather than keeping earlier rows.
        DataSet Employeeds = new DataSet();
        int parentLevelId = 0;
        parentLevelId = Convert.ToInt32(Session["parentLevelId"]);
        Employeeds = objEmployeeEventData.SelectEmployeeEmailId(parentLevelId.ToString(), "", "", Convert.ToString(Session["UserGroupName"]), Convert.ToString(Session["GradeLevel"]));
        if (Employeeds.Tables.Count > 0)
        {
            if (Employeeds.Tables[0].Rows.Count > 0)
            {
                grv_Employee.DataSource = Employeeds;
                grv_Employee.DataBind();
            }
            else
            {
                grv_Employee.DataSource = null;
                grv_Employee.DataBind();
            }
        }
        else
        {
            grv_Employee.DataSource = null;
            grv_Employee.DataBind();
        }
    }

    /// <summary>
    /// Captions are set by fixed column positions 2 to 5, so they depend on the grid's column
    /// order. The non-breaking spaces put a gap between each button's icon area and its text.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        butGo.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Go", ci);
        btn_Ok.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Ok", ci);
        btn_Back.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        btnAddCC.Text = "&nbsp;&nbsp;" + rm.GetString("lbl_AddCC", ci);
        btnClear.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Clear", ci);
        grv_Employee.Columns[2].Caption = rm.GetString("email_EmployeeId", ci);
        grv_Employee.Columns[3].Caption = rm.GetString("email_EmployeeName", ci);
        grv_Employee.Columns[4].Caption = rm.GetString("Master_Designation", ci);
        grv_Employee.Columns[5].Caption = rm.GetString("EmployeeMaster_EmailId", ci);
    }

    private void loadcss()
    {
        string strlan = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(strlan, System.Reflection.Assembly.Load("App_GlobalResources"));
        CultureInfo ci = Thread.CurrentThread.CurrentCulture;
        // The Direction resource value becomes the page's dir attribute.
        htmlGetEmail.Attributes.Add("dir", rm.GetString("Direction", ci));
        grv_Employee.Styles.CssFilePath = Convert.ToString(Session["GridCSS"]);
        // Only the Arabic resource set switches to the RTL stylesheet variants. The fonts and
        // select2 sheets are the same in both branches.
        if (strlan == "Resources.Resource_AR")
        {
            stylebootstrap.Href = "../bootstrap/css/bootstrap-rtl.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome-rtl.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min-rtl.css";
            stylecustom.Href = "../dist/css/custom-rtl.css";
            stylefonts.Href = "../dist/css/fonts.css";
            styleselect2.Href = "../plugins/select2/select2.min-rtl.css";
            styleGrid.Href = "../bootstrap/css/GridView-rtl.css";
            styleAutocomp.Href = "../bootstrap/css/autoCompleteNew-rtl.css";
        }
        else
        {
            stylebootstrap.Href = "../bootstrap/css/bootstrap.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min.css";
            stylecustom.Href = "../dist/css/custom.css";
            styleGrid.Href = "../bootstrap/css/GridView.css";
            stylefonts.Href = "../dist/css/fonts.css";
            styleselect2.Href = "../plugins/select2/select2.min-rtl.css";
            styleAutocomp.Href = "../bootstrap/css/autoCompleteNew.css";
        }
    }

    protected void btnAddCC_Click(object sender, EventArgs e)
    {
        DataSet ds = new DataSet();

        // Nothing happens unless some rows are selected. The first row's Email column then
        // replaces the text box contents rather than being appended to them.
        if (hdnSelectRow.Value != string.Empty)
        {
            ds = objEmployeeEventData.GetEmployeeEmailIds(hdnSelectRow.Value);

            if (ds.Tables[0].Rows.Count > 0)
            {
                txtAddCC.Text = ds.Tables[0].Rows[0]["Email"].ToString();
            }
        }
    }

    protected void btnClear_Click(object sender, EventArgs e)
    {
        // Clears both the visible list and the hidden selection, so the next Add starts from
        // nothing.
        txtAddCC.Text = string.Empty;
        hdnSelectRow.Value = string.Empty;
    }

    protected void btn_Ok_Click(object sender, EventArgs e)
    {
        string[] emailIds;
        string addSelectMail = string.Empty;
        string addCCMail = string.Empty;
        string strScript12 = string.Empty;
        // An empty box skips checking, and an empty value is written to the parent field.
        if (txtAddCC.Text != string.Empty)
        {
            addSelectMail = string.Empty;
            emailIds = txtAddCC.Text.Split(';');

            foreach (string s in emailIds)
            {
                if (System.Text.RegularExpressions.Regex.IsMatch(s, @"^((?>[a-zA-Z\d!#$%&'*+\-/=?^_`{|}~]+\x20*|'((?=[\x01-\x7f])[^'\\]|\\[\x01-\x7f])*'\x20*)*(?<angle><))?((?!\.)(?>\.?[a-zA-Z\d!#$%&'*+\-/=?^_`{|}~]+)+|'((?=[\x01-\x7f])[^'\\]|\\[\x01-\x7f])*')@(((?!-)[a-zA-Z\d\-]+(?<!-)\.)+[a-zA-Z]{2,}|\[(((?(?<!\[)\.)(25[0-5]|2[0-4]\d|[01]?\d?\d)){4}|[a-zA-Z\d\-]*[a-zA-Z\d]:((?=[\x01-\x7f])[^\\\[\]]|\\[\x01-\x7f])+)\])(?(angle)>)$"))
                {
                    if (s != string.Empty)
                    {
                        if (addSelectMail == string.Empty)
                        {
                            addSelectMail = s;
                        }
                        else
                        {
                            addSelectMail = addSelectMail + ";" + s;
                        }
                    }
                }
                else
                {
                    // The first non-empty invalid address stops processing. Its value is alerted,
                    // and nothing is sent to the parent window.
                    if (s != string.Empty)
                    {
                        strScript12 = "<script language='javascript' type='text/javascript'>";
                        strScript12 = strScript12 + "alert('Invalid Email -  " + HttpUtility.JavaScriptStringEncode(s) + "');";
                        strScript12 += " </script>";
                        RegisterStartupScript("Incorrect", strScript12);

                        return;
                    }
                }
            }

            txtAddCC.Text = addSelectMail;
        }

        string addCC = "<script language=\"javascript\">";
        // "CC" targets the parent's CC text box and any other MailType targets the TO box. The
        // value is JavaScript-encoded before it is placed inside the quoted string.
        if (Request.QueryString["MailType"] == "CC")
        {
            addCC = addCC + "{window.top.parent.document.getElementById('ctl00_BodyContentPH_txtApprovalCC').value='" + HttpUtility.JavaScriptStringEncode(txtAddCC.Text) + "';}";
        }
        else
        {
            addCC = addCC + "{window.top.parent.document.getElementById('ctl00_BodyContentPH_txtApprovalTO').value='" + HttpUtility.JavaScriptStringEncode(txtAddCC.Text) + "';}";
        }
        addCC += "parent.$('#myModal').modal('hide');";
        addCC += "</script>";
        // The script is written straight into the response instead of being registered as a
        // startup script, so it runs as soon as the browser parses it.
        Response.Write(addCC);

    }
    protected void btnPageButton_Click(object sender, EventArgs e)
    {
        // Registering through ScriptManager makes Loaddropdown() run again after a partial-page
        // postback as well as after a full one.
        ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "Loaddropdown();", true);
    }
}
