/*
 * Lets a user pick which user groups receive an SMS template, from a check box list shown in a
 * modal over a parent page. On first load, BindUserGroup fills the list either from the data layer
 * for the TemplateId query string or from a DataSet cached in Session["ExistingTemplate"]. It
 * ticks rows whose status is "1" and stores the DataSet back in the session. When OK is clicked,
 * getSelectedGroup joins the ticked values and texts with ';' and writes 1 or 0 into each matching
 * cached row, so the choice is restored when the dialog opens again. btn_Ok_Click then pushes the
 * results into the parent page through an inline script.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Resources;
using System.Globalization;
using System.Threading;
using System.Reflection;

public partial class Masters_SMSReceivers : Base.BasePage
{
    userRightsEventData objUserRights = new userRightsEventData();
    SMSNotification objSMS = new SMSNotification();

    string strScript = string.Empty;

    //'Multilingual
    ResourceManager rm;
    CultureInfo ci;
    string source_Language;
    bool chkchecked = false;

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);

        // Convert.ToString turns a missing session entry into an empty string, so the resource
        // base name is then empty.
        source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new System.Resources.ResourceManager(source_Language, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        // Labels are set on every request, postbacks included, because they are not rebound inside
        // the IsPostBack check.
        LoadStrings(ci);

        if (!IsPostBack)
        {

            // Binding only on first load keeps the user's ticks across postbacks; rebinding here
            // would reset the selection before btn_Ok_Click reads it.
            BindUserGroup();

        }


    }

    # region Methods
    private void LoadStrings(CultureInfo ci)
    {

        lblUsergroup.Text = rm.GetString("AddGroups_GroupName", ci) + " :";

        btn_Ok.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Ok", ci);
        cbAll.Text = rm.GetString("cbAll", ci);
    }

    private void BindUserGroup()
    {
        DataSet ds = new DataSet();

        // A missing session entry converts to "", while a stored DataSet converts to its non-empty
        // type name, so this test means nothing is cached yet.
        if (Convert.ToString(Session["ExistingTemplate"]) == "")
        {
            ds = objSMS.selectUserGroupForSMS(Convert.ToInt32(Request.QueryString["TemplateId"]));
        }
        else
        {
            ds = (DataSet)Session["ExistingTemplate"];
        }

        if (ds.Tables.Count > 0)
        {

            if (ds.Tables[0].Rows.Count > 0)
            {
                chklstuserGroup.DataSource = ds;
                chklstuserGroup.DataValueField = "groupId";
                chklstuserGroup.DataTextField = "groupName";

                chklstuserGroup.DataBind();

                // Items are matched by groupId, and only rows whose status is "1" tick their item;
                // unmatched rows are ignored.
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    ListItem a1 = chklstuserGroup.Items.FindByValue(Convert.ToString(ds.Tables[0].Rows[i]["groupId"]));
                    if (a1 != null)
                    {
                        if (Convert.ToString(ds.Tables[0].Rows[i]["status"]) == "1")
                        {
                            a1.Selected = true;
                        }
                    }
                }
            }
        }
        // The DataSet is cached even when it has no rows, so later loads read the cache instead of
        // calling the data layer.
        Session["ExistingTemplate"] = ds;
    }

    /// <summary>
    /// Restores ticks from cached or freshly loaded receiver rows read through the UsergroupId and
    /// Status columns; when that table has no rows, it falls back to the semicolon string that
    /// btn_Ok_Click saved.
    /// </summary>
    private void ToCheckExistingUsergroup(int TemplateID)
    {
        DataSet ds = new DataSet();
        if (Convert.ToString(Session["ExistingTemplate"]) == "")
        {
            ds = objSMS.SelectReceiversDetails(TemplateID);
        }
        else
        {
            ds = (DataSet)Session["ExistingTemplate"];
        }
        if (ds != null)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    ListItem a1 = chklstuserGroup.Items.FindByValue(Convert.ToString(ds.Tables[0].Rows[i]["UsergroupId"]));
                    if (a1 != null)
                    {
                        if (Convert.ToString(ds.Tables[0].Rows[i]["Status"]) == "1")
                        {
                            a1.Selected = true;
                        }
                    }
                }
                // cbAll is ticked when the row count equals the item count, for example 4 rows and
                // 4 items, whatever the rows' status values are.
                if (ds.Tables[0].Rows.Count == chklstuserGroup.Items.Count)
                {
                    cbAll.Checked = true;
                }
                Session["ExistingTemplate"] = ds;
            }
            else if (Convert.ToString(Session["hdnfldUsergroup"]) != string.Empty)
            {
                string selelctedString = Convert.ToString(Session["hdnfldUsergroup"]);
                string[] selectedvalues = new string[50];
                string[] selectedtext = new string[50];
                // For example "3;5" splits into "3" and "5", and each value is compared against
                // every item's value.
                selectedvalues = selelctedString.Split(';');

                for (int usergrp = 0; usergrp < selectedvalues.Length; usergrp++)
                {
                    if (chklstuserGroup != null && chklstuserGroup.Items.Count > 0)
                    {
                        for (int i = 0; i < chklstuserGroup.Items.Count; i++)
                        {
                            if (chklstuserGroup.Items[i].Value == selectedvalues[usergrp])
                            {
                                chklstuserGroup.Items[i].Selected = true;

                            }
                        }
                    }
                }

            }
        }

    }

    # endregion

    protected void btn_Ok_Click(object sender, EventArgs e)
    {
        string SelectedUserGrp = "";

        SelectedUserGrp = getSelectedGroup();

        // The joined values are kept in the session so the fallback in ToCheckExistingUsergroup
        // can re-tick them later.
        this.Session["hdnfldUsergroup"] = SelectedUserGrp;
        string scr = "<script language=\"javascript\">";
        // JavaScriptStringEncode escapes quotes and backslashes, so a group value or name cannot
        // end the single-quoted JavaScript literal early.
        scr = scr + "{window.top.parent.document.getElementById('ctl00_BodyContentPH_hdnFilters').value='" + HttpUtility.JavaScriptStringEncode(SelectedUserGrp) + "';}";
        scr = scr + "{window.top.parent.document.getElementById('ctl00_BodyContentPH_txtReceivers').value='" + HttpUtility.JavaScriptStringEncode(Convert.ToString(Session["strUsergrpName"])) + "';}";
                // Uses jQuery in the parent window to hide the #divReceivers dialog after the
                // parent's fields have been filled.
                scr += "parent.$('#divReceivers').modal('hide');";
            scr += "</script>";
        Response.Write(scr);
    }

    /// <summary>
    /// Returns the ticked values in list order. For example, if items "3" and "7" are ticked and
    /// "5" is not, it returns "3;7" and stores their texts joined the same way in strUsergrpName.
    /// </summary>
    public string getSelectedGroup()
    {
        string selected = "";
        string SelectedName = "";
        DataSet ds = new DataSet();
        if (Convert.ToString(Session["ExistingTemplate"]) != "")
        {
            ds = (DataSet)Session["ExistingTemplate"];
        }
        if (chklstuserGroup != null)
        {
            if (chklstuserGroup.Items.Count > 0)
            {
                for (int usergrp = 0; usergrp < chklstuserGroup.Items.Count; usergrp++)
                {
                    if (chklstuserGroup.Items[usergrp].Selected)
                    {

                        if (selected == string.Empty)
                        {
                            selected = chklstuserGroup.Items[usergrp].Value;
                            SelectedName = Convert.ToString(chklstuserGroup.Items[usergrp].Text);

                        }
                        else
                        {
                            selected = selected + ';' + chklstuserGroup.Items[usergrp].Value;
                            SelectedName = SelectedName + ';' + Convert.ToString(chklstuserGroup.Items[usergrp].Text);

                        }

                        if (ds.Tables.Count > 0)
                        {
                            if (ds.Tables[0].Rows.Count > 0)
                            {
                                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                                {
                                    // The value is matched against the first column and the flag
                                    // is written to the third column; break stops at the first
                                    // match, so a duplicate row keeps its old flag.
                                    if (chklstuserGroup.Items[usergrp].Value == Convert.ToString(ds.Tables[0].Rows[i][0]))
                                    {                                        
                                        ds.Tables[0].Rows[i][2] = 1;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        if (ds.Tables.Count > 0)
                        {
                            if (ds.Tables[0].Rows.Count > 0)
                            {
                                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                                {
                                    if (chklstuserGroup.Items[usergrp].Value == Convert.ToString(ds.Tables[0].Rows[i][0]))
                                    {
                                        // An unticked item resets its cached flag to 0, so
                                        // unticking a group is remembered just as ticking is.
                                        ds.Tables[0].Rows[i][2] = 0;
                                        break;
                                    }
                                }
                            }
                        }
                    }


                }
            }
        }
        // AcceptChanges marks the edited rows as unchanged, so the cached table holds the new
        // flags as its current state.
        ds.Tables[0].AcceptChanges();
        Session["ExistingTemplate"] = ds;
        // The names are saved here so btn_Ok_Click can put them into the parent page's
        // txtReceivers box.
        Session["strUsergrpName"] = SelectedName;
        return selected;
    }
}
