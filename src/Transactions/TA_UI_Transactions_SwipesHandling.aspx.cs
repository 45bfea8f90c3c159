/*
 * Shows a filtered list of punches in a pageable grid and lets the user mark the selected ones as
 * void or include them again. On the first request, Page_Load reads the filters from the query
 * string and converts the dates with the session date format. It then calls SelectPunches, binds
 * the grid, and keeps the result table in ViewState["dtSwipes"] and its row count in
 * Session["TotalSwipes"]. Ticks made on other grid pages live in Session["SwipesID"] as a
 * comma-separated Clk_ID list that paging, the row checkboxes and the header check-all all edit.
 * The void and include handlers read both the visible ticks and that list, then alert and close
 * the parent modal.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Text;
using System.Resources;
using System.Globalization;
using System.Threading;
using System.Reflection;

public partial class Transactions_TA_UI_Transactions_SwipesHandling : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{ 
    /// <summary>
    /// Resolved per request in Page_Load from the session language (English when the session has
    /// none); a handler that reads it before
    /// Page_Load has run on the same request would find it null.
    /// </summary>
    private ResourceManager rm;
    /// <summary>
    /// Culture passed to every resource lookup; it is assigned in Page_Load only when the session
    /// has a language, so on the no-language path it stays null.
    /// </summary>
    private CultureInfo ci;
    /// <summary>
    /// Row count of the view-state table, set by the void and include handlers just before it
    /// bounds their inner matching loops.
    /// </summary>
    private int intCount;
    cls_Common objClassCommon = new cls_Common();
    /// <summary>
    /// Set by btnVoid_Click once at least one update has been sent; it chooses between the "select
    /// any record" alert and the success alert. A new page object is built for each request, so it
    /// starts false every time.
    /// </summary>
    bool CheckGrid = false;
    /// <summary>
    /// Every later step reads rm, so the language check comes first; the grid query itself runs
    /// only on the first request, and postbacks rely on view state and the event handlers.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {       

        // With no language in session the expiry alert is read from the English resources the
        // login sets, and only the alert and the close-dialog script are registered.
        if (Session["Session_ActiveLanguage"] == null)
        {
            rm = new ResourceManager("Resources.Resource_EN", Assembly.Load("App_GlobalResources"));
            string st;
            st = "<script language='javascript' type='text/javascript'>";
            // ci has not been assigned on this path, so GetString falls back to the thread's
            // current UI culture.
            st = st + "alert('" + rm.GetString("Alert_SessionExpired", ci) + "');parent.$('#myModal').modal('hide');";            
            st += " </script>";
            RegisterStartupScript("closeScript1", st);
        }
        else
        {
            string ActiveLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
            rm = new ResourceManager(ActiveLanguage, Assembly.Load("App_GlobalResources"));
            ci = Thread.CurrentThread.CurrentCulture;

            // The resource's Direction string becomes the CSS direction of the whole form, so the
            // layout flips with the chosen language.
            aspnetForm.Attributes.CssStyle.Add("Direction", rm.GetString("Direction", ci));                        
            // LoadStrings and loadcss both depend on rm having just been set for the session
            // language.
            LoadStrings(ci);

            loadcss();

            if (!IsPostBack)
            {             
                // Resets the count that grv_Check_CheckedChanged compares ticks against, so a
                // value left over from an earlier opening is not used if the query returns
                // nothing.
                Session["TotalSwipes"] = 0;


                // The handler returns the user's answer, so choosing Cancel in the confirm dialog
                // stops the postback and the server handler never runs.
                btnVoid.OnClientClick = "return confirm('" + rm.GetString("Alert_AreyousuretoIgnorethePunches", ci) + "');";
                btnUnVoid.OnClientClick = "return confirm('" + rm.GetString("Alert_AreyousuretoIncludethePunches", ci) + "');";

                bool select = true;

                // A missing or zero parentLevelId means no company has been chosen; the page then
                // only alerts and closes the modal without querying.
                if (Session["parentLevelId"] == null)
                {
                    select = false;
                }
                else if (Convert.ToInt32(Session["parentLevelId"]) == 0)
                {
                    select = false;
                }

                if (!select)
                {

                    string strScript = string.Empty;

                    strScript += "<script language='javascript'>";
                    strScript += "alert('" + rm.GetString("Alert_SelectCompany", ci) + "');parent.$('#myModal').modal('hide');";
                    strScript += "</script>";
                    this.Page.RegisterStartupScript("AlertManualApproval", strScript);
                }
                else
                {
                    string EmpId = "";
                    string EmpName = "";
                    int EmpType = 0;
                    int EmpCategory = 0;

                    string fD = "";
                    string tD = "";
                    string SwipesType = "";
                    string VoidUnVoid = "";

                    string EmpNodeList = "";

                    Rpt_Common objRpt_Common = new Rpt_Common();

                    // Node list built from the chosen level and the user's level rights;
                    // SelectPunches receives it to limit which employees' punches are returned.
                    EmpNodeList = objRpt_Common.getNodes(Convert.ToInt16(Session["parentLevelId"]), Convert.ToString(Session["LevelRights"]));

                    // Each query-string value replaces its default only when present and
                    // non-empty; EmpCategory and EmpType go through Convert.ToInt16, so a
                    // non-numeric value there throws.
                    if (Request.QueryString["EmpId"] != null && Convert.ToString(Request.QueryString["EmpId"]) != "")
                    {
                        EmpId = Convert.ToString(Request.QueryString["EmpId"]);
                    }

                    if (Request.QueryString["EmpName"] != null && Convert.ToString(Request.QueryString["EmpName"]) != "")
                    {
                        EmpName = Convert.ToString(Request.QueryString["EmpName"]);
                    }

                    if (Request.QueryString["EmpCategory"] != null && Convert.ToString(Request.QueryString["EmpCategory"]) != "")
                    {
                        EmpCategory = Convert.ToInt16(Request.QueryString["EmpCategory"]);
                    }

                    if (Request.QueryString["EmpType"] != null && Convert.ToString(Request.QueryString["EmpType"]) != "")
                    {
                        EmpType = Convert.ToInt16(Request.QueryString["EmpType"]);
                    }

                    if (Request.QueryString["FromDate"] != null && Convert.ToString(Request.QueryString["FromDate"]) != "")
                    {
                        fD = Convert.ToString(Request.QueryString["FromDate"]);
                    }

                    if (Request.QueryString["ToDate"] != null && Convert.ToString(Request.QueryString["ToDate"]) != "")
                    {
                        tD = Convert.ToString(Request.QueryString["ToDate"]);
                    }

                    if (Request.QueryString["SwipesType"] != null && Convert.ToString(Request.QueryString["SwipesType"]) != "")
                    {
                        SwipesType = Convert.ToString(Request.QueryString["SwipesType"]);
                    }

                    if (Request.QueryString["VoidUnVoid"] != null && Convert.ToString(Request.QueryString["VoidUnVoid"]) != "")
                    {
                        VoidUnVoid = Convert.ToString(Request.QueryString["VoidUnVoid"]);
                    }

                    string SwipeCard = "";

                    if (Request.QueryString["SwipeCard"] != null && Convert.ToString(Request.QueryString["SwipeCard"]) != "")
                    {
                        SwipeCard = Convert.ToString(Request.QueryString["SwipeCard"]);
                    }

                    DataSet ds = new DataSet();

                    SwipesHandlingEventData objEventData = new SwipesHandlingEventData();

                    string FD = "";
                    string TD = "";

                    string MDF = Convert.ToString(Session["MDateFormat"]);

                    cls_Common objClsCommon = new cls_Common();

                    // Both dates are rewritten from the session's date format (MDateFormat) before
                    // the query; an empty date is still passed through DateConvertion.
                    FD = objClsCommon.DateConvertion(MDF, fD);
                    TD = objClsCommon.DateConvertion(MDF, tD);

                    fD = FD;
                    tD = TD;

                    ds = objEventData.SelectPunches(Convert.ToInt32(Session["EmpAutoID"]), EmpId, EmpName, EmpCategory, EmpType, fD, tD, SwipesType, VoidUnVoid, EmpNodeList, SwipeCard, Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(Session["parentLevelId"]));
                    if (ds != null)
                    {
                        if (ds.Tables.Count > 0)
                        {
                            // The whole DataSet is bound, so the grid shows its first table, the
                            // same one stored in view state below.
                            grd.DataSource = ds;
                            grd.DataBind();
                            //-- for Storing Grid in ViewState -----------
                            this.ViewState["dtSwipes"] = ds.Tables[0];
                            //-------------------------------------------

                            Session["TotalSwipes"] = Convert.ToInt32(ds.Tables[0].Rows.Count);

                            // With no rows the two action buttons are hidden, since there is
                            // nothing to update, and the modal is closed after the alert.
                            if (ds.Tables[0].Rows.Count == 0)
                            {
                                btnUnVoid.Visible = false;
                                btnVoid.Visible = false;

                                string st;
                                st = "<script language='javascript' type='text/javascript'>";
                                st = st + "alert('" + rm.GetString("Alert_NoPunchesFound", ci) + "');parent.$('#myModal').modal('hide');";  
                                st += " </script>";
                                RegisterStartupScript("closeScript", st);
                            }
                        }
                    }
                    // Starts the cross-page selection empty; CheckSwipes_CheckBox casts this value
                    // to string and reads its Length, so it needs a non-null string here.
                    Session["SwipesID"] = "";
                }
            }
        }
    }

    #region METHODS

    /// <summary>
    /// Header texts are set by column index, so indexes 2 to 8 must match the column order in the
    /// grid markup; columns 0 and 1 keep whatever the markup gives them.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lbl_Header.Text = rm.GetString("Transaction_SwipesHandling", ci);
        btnUnVoid.Text = "&nbsp;&nbsp;" + rm.GetString("btnUnVoid", ci);
        btnVoid.Text = "&nbsp;&nbsp;" + rm.GetString("btnVoid", ci);

        grd.Columns[2].HeaderText = rm.GetString("email_EmployeeName", ci);
        grd.Columns[3].HeaderText = rm.GetString("Permission_PermissionDate", ci);

        grd.Columns[4].HeaderText = rm.GetString("ManualTimeEntry_InDate", ci);

        grd.Columns[5].HeaderText = rm.GetString("ManualTimeEntry_In_Time", ci);

        grd.Columns[6].HeaderText = rm.GetString("ManualTimeEntry_OutDate", ci);

        grd.Columns[7].HeaderText = rm.GetString("ManualTimeEntry_Out_Time", ci);

        grd.Columns[8].HeaderText = rm.GetString("SwipesHandling_IgnorePunches", ci);
    }

    /// <summary>
    /// Rebuilds rm from the same session language as Page_Load and sets the dir attribute on the
    /// page's html element to match the form direction.
    /// </summary>
    private void loadcss()
    {
        string ActiveLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(ActiveLanguage, Assembly.Load("App_GlobalResources"));
        CultureInfo ci1 = Thread.CurrentThread.CurrentCulture;
        htmlSwipesList.Attributes.Add("dir", rm.GetString("Direction", ci1));
        // Only the exact value "Resources.Resource_AR" selects the right-to-left stylesheets;
        // every other language gets the left-to-right set, and fonts.css is the same in both.
        if (ActiveLanguage == "Resources.Resource_AR")
        {
            stylebootstrap.Href = "../bootstrap/css/bootstrap-rtl.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome-rtl.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min-rtl.css";
            stylecustom.Href = "../dist/css/custom-rtl.css";
            stylefonts.Href = "../dist/css/fonts.css";
        }
        else
        {
            stylebootstrap.Href = "../bootstrap/css/bootstrap.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min.css";
            stylecustom.Href = "../dist/css/custom.css";
            stylefonts.Href = "../dist/css/fonts.css";
        }
    }

    /// <summary>
    /// Uses the fixed script key "setScript", so only the first message registered under that key
    /// in a request is emitted.
    /// </summary>
    private void Message(string messageContent)
    {
        string st;

        st = "<script language='javascript' type='text/javascript'>";
        st = st + "alert('" + messageContent + "');";
        st += " </script>";
        RegisterStartupScript("setScript", st);
    }

    /// <summary>
    /// Repeats the first-load query with the same query-string filters, so each page change reads
    /// fresh rows from the data layer; ViewState["dtSwipes"] is not refreshed here.
    /// </summary>
    public void BindGrid()
    {
        string EmpId = "";
        string EmpName = "";
        int EmpType = 0;
        int EmpCategory = 0;

        string fD = "";
        string tD = "";
        string SwipesType = "";
        string VoidUnVoid = "";

        string EmpNodeList = "";

        Rpt_Common objRpt_Common = new Rpt_Common();

        EmpNodeList = objRpt_Common.getNodes(Convert.ToInt16(Session["parentLevelId"]), Convert.ToString(Session["LevelRights"]));

        if (Request.QueryString["EmpId"] != null && Convert.ToString(Request.QueryString["EmpId"]) != "")
        {
            EmpId = Convert.ToString(Request.QueryString["EmpId"]);
        }

        if (Request.QueryString["EmpName"] != null && Convert.ToString(Request.QueryString["EmpName"]) != "")
        {
            EmpName = Convert.ToString(Request.QueryString["EmpName"]);
        }

        if (Request.QueryString["EmpCategory"] != null && Convert.ToString(Request.QueryString["EmpCategory"]) != "")
        {
            EmpCategory = Convert.ToInt16(Request.QueryString["EmpCategory"]);
        }

        if (Request.QueryString["EmpType"] != null && Convert.ToString(Request.QueryString["EmpType"]) != "")
        {
            EmpType = Convert.ToInt16(Request.QueryString["EmpType"]);
        }

        if (Request.QueryString["FromDate"] != null && Convert.ToString(Request.QueryString["FromDate"]) != "")
        {
            fD = Convert.ToString(Request.QueryString["FromDate"]);
        }

        if (Request.QueryString["ToDate"] != null && Convert.ToString(Request.QueryString["ToDate"]) != "")
        {
            tD = Convert.ToString(Request.QueryString["ToDate"]);
        }

        if (Request.QueryString["SwipesType"] != null && Convert.ToString(Request.QueryString["SwipesType"]) != "")
        {
            SwipesType = Convert.ToString(Request.QueryString["SwipesType"]);
        }

        if (Request.QueryString["VoidUnVoid"] != null && Convert.ToString(Request.QueryString["VoidUnVoid"]) != "")
        {
            VoidUnVoid = Convert.ToString(Request.QueryString["VoidUnVoid"]);
        }

        string SwipeCard = "";

        if (Request.QueryString["SwipeCard"] != null && Convert.ToString(Request.QueryString["SwipeCard"]) != "")
        {
            SwipeCard = Convert.ToString(Request.QueryString["SwipeCard"]);
        }

        cls_Common objCls = new cls_Common();

        DataSet ds = new DataSet();

        SwipesHandlingEventData objEventData = new SwipesHandlingEventData();

        string MDF = Convert.ToString(Session["MDateFormat"]);

        ds = objEventData.SelectPunches(Convert.ToInt32(Session["EmpAutoID"]), EmpId, EmpName, EmpCategory, EmpType, objCls.DateConvertion(MDF, fD), objCls.DateConvertion(MDF, tD), SwipesType, VoidUnVoid, EmpNodeList, SwipeCard, Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(Session["parentLevelId"]));
        
        if (ds != null)
        {
            if (ds.Tables.Count > 0)
            {
                grd.DataSource = ds;
                grd.DataBind();

                // Restores the header check-all from Session["SelectAllStatus"], which
                // grd_PageIndexChanging saves just before it calls this method, because rebinding
                // recreates the header unticked.
                CheckBox chk = new CheckBox();
                chk = (CheckBox)grd.HeaderRow.Cells[0].FindControl("checkall");
                chk.Checked = Convert.ToBoolean(Session["SelectAllStatus"]);
            }
        }
    }

    /// <summary>
    /// Re-ticks rows on the newly shown page whose Clk_ID is in Session["SwipesID"] and removes
    /// each such id from the list. Ids restored this way are then counted once, from the visible
    /// tick, when the void and include handlers run.
    /// </summary>
    public void CheckSwipes_CheckBox()
    {
        string consolidatedIds = "";
        consolidatedIds = (string)Session["SwipesID"];

        int removeLength = consolidatedIds.Length;

        char[] splitter = { ',' };

        //Split
        string[] words = consolidatedIds.Split(splitter);

        CheckBox chk = new CheckBox();

        foreach (GridViewRow gvr in grd.Rows)
        {
            // lblClkID holds the row's Clk_ID as text, and it is compared as a string against each
            // entry of the split list.
            string strClkID = Convert.ToString(((Label)gvr.FindControl("lblClkID")).Text);

            foreach (String s in words)
            {
                if (s == strClkID)
                {
                    chk = (System.Web.UI.WebControls.CheckBox)gvr.Cells[0].FindControl("deletethis");
                    chk.Checked = true;

                    int sLength = strClkID.Length;
                    // remove 
                    if (removeLength > sLength)
                    {
                        // Case for an id in the middle of the list. For "5,12,7" and id 12,
                        // IndexOf(",12,") is 1, and Remove(1, 3) drops ",12", leaving "5,7".
                        int rIndex = consolidatedIds.IndexOf("," + s + ",");
                        if (rIndex != -1)
                        {
                            consolidatedIds = consolidatedIds.Remove(rIndex, sLength + 1);
                        }
                        else
                        {
                            // Case for the id at the start. For "5,7" and id 5, "5," is found at
                            // index 0, and Remove(0, 2) leaves "7".
                            if (consolidatedIds.IndexOf(s + ",") != -1 && consolidatedIds.IndexOf(s + ",") == 0)
                            {
                                consolidatedIds = consolidatedIds.Remove(0, sLength + 1);
                            }
                            else
                            {
                                if (consolidatedIds.IndexOf("," + s) != -1)
                                {
                                    // Case for the id at the end. For "5,7" and id 7, ",7" is at
                                    // index 1, and 1 + 1 + 1 equals the length 3, so Substring(0,
                                    // 3 - 2) leaves "5".
                                    if ((consolidatedIds.IndexOf("," + s) + sLength) + 1 == removeLength)
                                    {
                                        consolidatedIds = consolidatedIds.Substring(0, removeLength - (sLength + 1));
                                    }
                                }
                            }
                        }

                    }
                    else
                    {
                        // Reached when the list is no longer than this id, that is, when the id is
                        // the only entry, so the list becomes empty.
                        consolidatedIds = consolidatedIds.Replace(strClkID, "");
                    }

                    // The length is refreshed after every removal because the positional checks
                    // above compare against it.
                    removeLength = consolidatedIds.Length;

                    Session["SwipesID"] = consolidatedIds;
                    // Stops after the first matching entry, so each grid row removes at most one
                    // copy of its id.
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Returns the Clk_IDs of view-state rows that are not on the current grid page, joined with
    /// commas. For example, if the table holds ids 1 to 5 and the page shows 1 and 2, the result is
    /// "3,4,5".
    /// </summary>
    protected string GetEmployeeIdsInOtherPagesOfGrid()
    {
        DataTable dt = new DataTable();

        dt = (DataTable)this.ViewState["dtSwipes"];
        //------------------------------

        string clkId = string.Empty;
        string ConsolidatedClkIds = string.Empty;
        foreach (DataRow row in dt.Rows)
        {
            bool skipRow = false;

            foreach (GridViewRow gvDataRows in grd.Rows)
            {
                clkId = Convert.ToString(((Label)gvDataRows.FindControl("lblClkID")).Text);
                CheckBox cb1 = (CheckBox)gvDataRows.FindControl("deletethis");

                // A disabled checkbox on any visible row ends this inner scan with skipRow set.
                // Because every table row reaches that row, none of the rows from other pages is
                // collected in that case and the result is empty.
                if (cb1.Enabled == false)
                {
                    skipRow = true;
                    break;
                }

                if (clkId == Convert.ToString(row["Clk_ID"]))
                {
                    skipRow = true;
                    break;
                }
            }

            if (skipRow)
            {
                continue;
            }

            // Builds the comma-joined list without a leading comma, the same format that the Split
            // calls elsewhere expect.
            if (ConsolidatedClkIds == "")
            {
                ConsolidatedClkIds = Convert.ToString(row["Clk_ID"]);
            }
            else
            {
                ConsolidatedClkIds = ConsolidatedClkIds + "," + Convert.ToString(row["Clk_ID"]);
            }
        }

        return ConsolidatedClkIds;

    }

    #endregion

    #region  EVENTS

    /// <summary>
    /// When the header check-all is ticked, every row of the view-state table is sent in one group
    /// update, whatever the individual boxes show. Otherwise it first updates each ticked visible
    /// row, then each id left in Session["SwipesID"] from other pages, one call per id.
    /// </summary>
    protected void btnVoid_Click(object sender, EventArgs e)
    {
        SwipesHandlingEventData objEventData = new SwipesHandlingEventData();
        int i = 0;
        int ClkID = 0;

        string InsertClkID = string.Empty;
        string UpdateClkID = string.Empty;

        //--- Get DataTable From ViewState ------
        DataTable dtSwipes = new DataTable();

        dtSwipes = (DataTable)this.ViewState["dtSwipes"];
        //-------------

        string strClkID = Convert.ToString(Session["SwipesID"]);

        //------------

        char[] splitter = { ',' };

        //Split
        string[] words = strClkID.Split(splitter);

        CheckBox chk = new CheckBox();
        CheckBox checkall = new CheckBox();

        //--- Get Grid Index Count ------------
        intCount = dtSwipes.Rows.Count;
        //-------------------------------------

        checkall = (CheckBox)grd.HeaderRow.Cells[0].FindControl("checkall");
        if (checkall.Checked == true)
        {
            if (dtSwipes.Rows.Count > 0)
            {
                //--- Convert DataTable to Xml ------------
                StringWriter strWriter = new StringWriter();
                // The whole table, with all of its columns, is serialized with DataTable.WriteXml
                // and handed to UpdateSwipes_Group together with the "Void" action.
                dtSwipes.WriteXml(strWriter);
                //-----------------------------------------

                objEventData.UpdateSwipes_Group("Void", Convert.ToString(strWriter));

                CheckGrid = true;
            }
        }
        else
        {
            foreach (GridViewRow gvr in grd.Rows)
            {
                chk = (CheckBox)gvr.Cells[0].FindControl("deletethis");
                if (chk.Checked == true)
                {
                    string strClk = Convert.ToString(((Label)gvr.FindControl("lblClkID")).Text);
                    //--------------------------
                    for (i = 0; i < intCount; i++)
                    {
                        if (Convert.ToString(dtSwipes.Rows[i]["Clk_ID"]) == strClk)
                        {
                            ClkID = Convert.ToInt32(dtSwipes.Rows[i]["Clk_ID"]);

                            objEventData.UpdateSwipes(ClkID, "Void");

                            CheckGrid = true;
                        }
                    }
                    //--------------------------
                }
            }

            // Splitting an empty session list yields one empty string, which matches no Clk_ID, so
            // this pass then does nothing.
            foreach (String s in words)
            {
                for (i = 0; i < intCount; i++)
                {
                    if (Convert.ToString(dtSwipes.Rows[i]["Clk_ID"]) == s)
                    {
                        ClkID = Convert.ToInt32(dtSwipes.Rows[i]["Clk_ID"]);

                        objEventData.UpdateSwipes(ClkID, "Void");

                        CheckGrid = true;
                    }
                }
            }
        }


        // With nothing updated, the modal stays open behind the "select any record" alert; after
        // any update, the success alert closes it.
        if (CheckGrid == false)
        {
            Message(rm.GetString("Alert_SelectAnyRecord", ci));
        }
        else
        {
            string st;

            st = "<script language='javascript' type='text/javascript'>";
            st = st + "alert('" + rm.GetString("Alert_SwipesflagUpdatedSuccessfully", ci) + "');parent.$('#myModal').modal('hide');"; 
            st += " </script>";
            RegisterStartupScript("closeScript", st);
        }
    }

    /// <summary>
    /// Mirrors btnVoid_Click with the "UnVoid" action, using a local flag instead of the CheckGrid
    /// field to choose which alert to show.
    /// </summary>
    protected void btnUnVoid_Click(object sender, EventArgs e)
    {
        SwipesHandlingEventData objEventData = new SwipesHandlingEventData();
        bool Check = false;
        int i = 0;
        int ClkID = 0;
        string InsertClkID = string.Empty;
        string UpdateClkID = string.Empty;

        //--- Get DataTable From ViewState ------
        DataTable dtSwipes = new DataTable();

        dtSwipes = (DataTable)this.ViewState["dtSwipes"];
        //-------------

        string strClkID = Convert.ToString(Session["SwipesID"]);

        //------------

        char[] splitter = { ',' };

        //Split
        string[] words = strClkID.Split(splitter);

        CheckBox chk = new CheckBox();
        CheckBox checkall = new CheckBox();

        //--- Get Grid Index Count ------------
        intCount = dtSwipes.Rows.Count;

        checkall = (CheckBox)grd.HeaderRow.Cells[0].FindControl("checkall");
        if (checkall.Checked == true)
        {
            if (dtSwipes.Rows.Count > 0)
            {
                //--- Convert DataTable to Xml ------------
                StringWriter strWriter = new StringWriter();
                // As in the void handler, the whole view-state table is serialized and sent as one
                // group update.
                dtSwipes.WriteXml(strWriter);
                //-----------------------------------------

                objEventData.UpdateSwipes_Group("UnVoid", Convert.ToString(strWriter));

                Check = true;
            }
        }
        else
        {
            foreach (GridViewRow gvr in grd.Rows)
            {
                chk = (CheckBox)gvr.Cells[0].FindControl("deletethis");
                if (chk.Checked == true)
                {
                    string strClk = Convert.ToString(((Label)gvr.FindControl("lblClkID")).Text);
                    //----------------------------
                    for (i = 0; i < intCount; i++)
                    {
                        if (Convert.ToString(dtSwipes.Rows[i]["Clk_ID"]) == strClk)
                        {
                            ClkID = Convert.ToInt32(dtSwipes.Rows[i]["Clk_ID"]);

                            objEventData.UpdateSwipes(ClkID, "UnVoid");

                            Check = true;
                        }
                    }
                    //----------------------------
                }
            }

            // Ids ticked on other pages and kept in the session list are included here, after the
            // visible rows.
            foreach (String s in words)
            {
                for (i = 0; i < intCount; i++)
                {
                    if (Convert.ToString(dtSwipes.Rows[i]["Clk_ID"]) == s)
                    {
                        ClkID = Convert.ToInt32(dtSwipes.Rows[i]["Clk_ID"]);

                        objEventData.UpdateSwipes(ClkID, "UnVoid");

                        Check = true;
                    }
                }
            }

        }

        if (Check == false)
        {
            Message(rm.GetString("Alert_SelectAnyRecord", ci));
        }
        else
        {
            string st;

            st = "<script language='javascript' type='text/javascript'>";
            st = st + "alert('" + rm.GetString("Alert_SwipesflagUpdatedSuccessfully", ci) + "');parent.$('#myModal').modal('hide');";
            st += " </script>";
            RegisterStartupScript("closeScript", st);
        }
    }

    /// <summary>
    /// Replaces the bound true/false text of the void flag with the localized Yes in red or No in
    /// black.
    /// </summary>
    protected void grd_RowDataBound(Object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.Header)
        {
            Label lblCheckAll = (Label)e.Row.Cells[0].FindControl("lblCheckAll");
        }

        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            Label lblInDate;
            Label lblInTime;
            Label lblOutDate;
            Label lblOutTime;
            Label lblClkDate;
            Label lblIsVoid;

            // All of these labels are looked up inside cell 1; lblIsVoid must exist there, or
            // reading its Text throws.
            lblInDate = (Label)e.Row.Cells[1].FindControl("lblInDate");
            lblInTime = (Label)e.Row.Cells[1].FindControl("lblInTime");
            lblOutDate = (Label)e.Row.Cells[1].FindControl("lblOutDate");
            lblOutTime = (Label)e.Row.Cells[1].FindControl("lblOutTime");
            lblClkDate = (Label)e.Row.Cells[1].FindControl("lblClkDate");
            lblIsVoid = (Label)e.Row.Cells[1].FindControl("lblIsVoid");

            if (lblIsVoid.Text == "True")
            {
                lblIsVoid.ForeColor = System.Drawing.Color.Red;
                lblIsVoid.Text = rm.GetString("ShiftSetting_Yes", ci);
            }

            // This test runs after the first one has already replaced "True" with the localized
            // Yes, so it matches only rows whose flag was originally "False".
            if (lblIsVoid.Text == "False")
            {
                lblIsVoid.ForeColor = System.Drawing.Color.Black;
                lblIsVoid.Text = rm.GetString("ShiftSetting_No", ci);
            }
        }
    }

    /// <summary>
    /// Ticking the header adds the ids from every other page to the session list, appending to what
    /// is already there. Unticking clears the whole list, including ticks made on other pages, and
    /// then every visible row box is set to the header's state.
    /// </summary>
    protected void grv_CheckAll_CheckedChanged(object sender, EventArgs e)
    {
        CheckBox chk = new CheckBox();

        chk = (CheckBox)grd.HeaderRow.Cells[0].FindControl("checkall");

        string GetData = string.Empty;

        if (chk.Checked == true)
        {
            GetData = GetEmployeeIdsInOtherPagesOfGrid();

            if (Convert.ToString(Session["SwipesID"]) == "")
            {
                Session["SwipesID"] = GetData;
            }
            else
            {
                if (GetData != "")
                {
                    Session["SwipesID"] = Session["SwipesID"] + "," + GetData;
                }
            }
        }
        else
        {
            Session["SwipesID"] = string.Empty;
        }

        foreach (GridViewRow gvr in grd.Rows)
        {
            chk = (CheckBox)gvr.Cells[0].FindControl("deletethis");
            chk.Checked = ((CheckBox)sender).Checked;
        }
    }

    /// <summary>
    /// Keeps the header check-all in step with the row boxes. Unticking any row clears it. After a
    /// tick, it is set only when every row across all pages is selected, which is judged from the
    /// visible ticks plus the session list.
    /// </summary>
    protected void grv_Check_CheckedChanged(object sender, EventArgs e)
    {
        string ConsolidatedClkIds = string.Empty;
        int sCount = 0;

        int pageSize = grd.PageSize;
        int pageCount = grd.PageCount;
        bool valid = false;

        CheckBox chk = new CheckBox();

        CheckBox chk1 = new CheckBox();

        chk1 = (CheckBox)grd.HeaderRow.Cells[0].FindControl("checkall");

        if (((CheckBox)sender).Checked == false)
        {
            chk1.Checked = false;
        }
        else
        {
            foreach (GridViewRow gvr in grd.Rows)
            {
                chk = (CheckBox)gvr.Cells[0].FindControl("deletethis");
                if (chk.Checked == true)
                    sCount = sCount + 1;
            }
            // All rows fit on this page and all are ticked; for example, with TotalSwipes 8 and 8
            // ticked boxes, the header is ticked.
            if (Convert.ToInt32(Session["TotalSwipes"]) == sCount)
            {
                chk1.Checked = true;
            }
            else
            {
                // This runs only when rows span more than one page and this page has some, but not
                // all, of them ticked.
                if (sCount > 0 && (Convert.ToInt32(Session["TotalSwipes"])) > sCount && (Convert.ToInt32(Session["TotalSwipes"])) > pageSize)
                {

                    // The current full page is entirely ticked, so the header is ticked only if
                    // the session list holds exactly the ids of every other page.
                    if (sCount == pageSize)
                    {
                        if (Session["SwipesID"] != null || Convert.ToString(Session["SwipesID"]) != string.Empty)
                        {
                            ConsolidatedClkIds = GetEmployeeIdsInOtherPagesOfGrid();

                            char[] splitter = { ',' };
                            string[] words = Convert.ToString(Session["SwipesID"]).Split(splitter);
                            string[] words1 = ConsolidatedClkIds.Split(splitter);
                            // Both lists are sorted as strings before an element-by-element
                            // comparison, so order does not matter. A duplicate id in the session
                            // list changes its length and leaves the header unticked.
                            Array.Sort<string>(words);
                            Array.Sort<string>(words1);

                            if (words.Length == words1.Length)
                            {
                                valid = true;
                                for (int a = 0; a < words1.Length; a++)
                                {
                                    if (words[a] != words1[a])
                                    {
                                        valid = false;
                                        break;
                                    }
                                }
                            }

                            if (valid)
                            {
                                chk1.Checked = true;
                            }
                        }
                    }
                    else
                    {
                        if (grd.PageIndex == pageCount - 1)
                        {
                            // Row count of the last page. For example, with 23 rows, page size 10
                            // and 3 pages, it is 23 - 10 * 2 = 3, so ticking all 3 rows there
                            // triggers the same comparison.
                            int backSelectCount = Convert.ToInt32(Session["TotalSwipes"]) - (pageSize * (pageCount - 1));

                            if (sCount == backSelectCount)
                            {
                                if (Session["SwipesID"] != null || Convert.ToString(Session["SwipesID"]) != string.Empty)
                                {
                                    ConsolidatedClkIds = GetEmployeeIdsInOtherPagesOfGrid();

                                    char[] splitter = { ',' };
                                    string[] words = Convert.ToString(Session["SwipesID"]).Split(splitter);
                                    string[] words1 = ConsolidatedClkIds.Split(splitter);
                                    Array.Sort<string>(words);
                                    Array.Sort<string>(words1);

                                    if (words.Length == words1.Length)
                                    {
                                        valid = true;
                                        for (int a = 0; a < words1.Length; a++)
                                        {
                                            if (words[a] != words1[a])
                                            {
                                                valid = false;
                                                break;
                                            }
                                        }
                                    }

                                    if (valid)
                                    {
                                        chk1.Checked = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
        
    /// <summary>
    /// Saves the ticks of the page being left before the grid moves. The order of the steps
    /// matters: the ticks are collected before rebinding recreates unticked rows, SelectAllStatus
    /// is saved before BindGrid reads it, and CheckSwipes_CheckBox runs after binding so the new
    /// rows exist to be re-ticked.
    /// </summary>
    protected void grd_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        grd.EnableViewState = true;
        string strSwipesID = "";

        CheckBox chk3 = new CheckBox();
        foreach (GridViewRow gvr3 in grd.Rows)
        {
            chk3 = (CheckBox)gvr3.Cells[0].FindControl("deletethis");
            if (chk3.Checked == true)
            {
                if (strSwipesID == "")
                {
                    strSwipesID = Convert.ToString(((Label)gvr3.FindControl("lblClkID")).Text);
                }
                else
                {
                    strSwipesID = strSwipesID + "," + Convert.ToString(((Label)gvr3.FindControl("lblClkID")).Text);
                }
            }
        }

        // The ids of the page being left are appended to the existing session list, and an empty
        // string is not appended, so the list gains no stray commas.
        if (Convert.ToString(Session["SwipesID"]) == "")
        {
            Session["SwipesID"] = strSwipesID;
        }
        else
        {
            if (strSwipesID != "")
            {
                Session["SwipesID"] = Session["SwipesID"] + "," + strSwipesID;
            }
        }

        CheckBox chk = new CheckBox();
        chk = (CheckBox)grd.HeaderRow.Cells[0].FindControl("checkall");
        Session["SelectAllStatus"] = chk.Checked;

        grd.PageIndex = e.NewPageIndex;        

        BindGrid();

        // Re-ticks rows on the new page from the session list and removes their ids from it, so
        // each id is held in only one place at a time.
        CheckSwipes_CheckBox();

    }

    #endregion

}
