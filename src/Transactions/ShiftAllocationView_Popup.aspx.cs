/*
 * Shows employee shift allocations for a chosen date range in two grids, one for permanent and one
 * for temporary allocations, and lets one month of a row be edited day by day. Page_Load sets up
 * resources, stylesheets and client alert texts. btn_View_Click then calls the two fill methods,
 * which run the report queries and turn each raw row into employee, id, year, English month name
 * and Day1Shift onward as shift short names, and it caches the converted sets in Session for
 * paging. The fill methods also save the filter values in Session, which ParmanentShift and
 * TempShift read to rebuild a grid on edit, cancel and update postbacks. RowDataBound localizes
 * month and Off texts and fills one dropdown per day, and RowUpdating reads the dropdowns back,
 * skips a day that overlaps with the next, writes the rest in one UPDATE and reprocesses the whole
 * month.
 */
using System;
using System.Text;

using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Payroll;
using System.Resources;
using System.Globalization;
using System.Data.SqlClient;
using System.Threading;
using System.Reflection;
using System.Xml.Linq;






public partial class Transactions_ShiftAllocationView_Popup : Base.BasePage
{

    /// <summary>
    /// objCommon is used here only for DateConvertion, which takes the session's MDateFormat and
    /// text typed in that format and returns the string that the methods below parse with
    /// DateTime.Parse or send to the report queries.
    /// </summary>
    cls_Common objCommon = new cls_Common();

    /// <summary>
    /// rptEmp supplies both allocation report queries and GetShiftShortName, the id-to-short-name
    /// table used by the conversion loops and by both RowDataBound handlers.
    /// </summary>
    GetReports rptEmp = new GetReports();
    /// <summary>
    /// objShiftAllocation serves the update path: EmployeeInformation turns a row's auto id into
    /// Employee_Id, UpdateShiftAllocation receives the built UPDATE text, and ReprocessEmployeeData
    /// is given the edited month's first and last day.
    /// </summary>
    ShiftAllocationEvendata objShiftAllocation = new ShiftAllocationEvendata();

    /// <summary>
    /// Only the two RowUpdating handlers use this, reading the ShiftOverLapping column of its
    /// result for each pair of adjacent days.
    /// </summary>
    ShiftPatternEventData objShiftPatternOverLap = new ShiftPatternEventData();
    /// <summary>
    /// rptcommon is used for getNodes, which builds Level from the session's parentLevelId and
    /// LevelRights.
    /// </summary>
    Rpt_Common rptcommon = new Rpt_Common();
    /// <summary>
    /// objEmployee feeds the category, type and religion dropdowns on the first request.
    /// </summary>
    EmployeeEventData objEmployee = new EmployeeEventData();
    /// <summary>
    /// This field is overwritten by fillShiftAllocationDetails, ParmanentShift and every
    /// RowDataBound call. The temporary fill and TempShift load the same table into a local of the
    /// same name and leave this field alone.
    /// </summary>
    DataTable dtShiftShortName = new DataTable();
    
    /// <summary>
    /// Both DataSets start empty on every request, because page fields do not survive postbacks.
    /// With a Shift other than Permanent, dsShiftAllocation is never queried and stays this
    /// table-less set, and btn_View_Click then skips its whole permanent block.
    /// </summary>
    DataSet dsShiftAllocation = new DataSet();
    /// <summary>
    /// This holds the temporary report after fillTempShiftAllocationDetails runs.
    /// grdTemp_PageIndexChanging replaces it with the Session copy.
    /// </summary>
    DataSet dsTempShiftAllocation = new DataSet();
    /// <summary>
    /// Level is set from getNodes during a fill and compared with ViewState["vsLevel"] in
    /// btn_View_Click. It keeps this empty string when no parent level is selected.
    /// </summary>
    string Level = "";
    /// <summary>
    /// strFromdate, strTodate and gstrDateFormat are scratch values. CompareDate, the fill methods
    /// and the rebuild methods overwrite them before each use, so no value passes between methods
    /// through them.
    /// </summary>
    string strFromdate, gstrDateFormat;
    string strTodate;
    /// <summary>
    /// Shift is read from the query string at the start of every request, and LoadStrings,
    /// fillShiftAllocationDetails and btn_View_Click all branch on it.
    /// </summary>
    string Shift;
    /// <summary>
    /// Page_Load sets both flags to true. Only the fill and rebuild methods turn them false, when
    /// their query returns no rows.
    /// </summary>
    bool checkRowsExist, checkRowsExistInTemp;
    /// <summary>
    /// ci and rm are set in Page_Load, which ASP.NET runs before control event handlers. Every
    /// handler that calls rm.GetString therefore relies on Page_Load having run earlier in the same
    /// request.
    /// </summary>
    System.Globalization.CultureInfo ci;
    ResourceManager rm;

    /// <summary>
    /// Order matters here. Shift must be read before LoadStrings chooses the heading, and rm and ci
    /// must be set before LoadStrings uses them. loadcss runs afterwards and builds rm again from
    /// the same session value.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        // Both flags start true on every request. The fill methods set them to false only when
        // their query returns no rows.
        checkRowsExist = true;
        checkRowsExistInTemp = true;
        // The Shift query-string value is required. ToString throws when it is missing.
        // "Permanent" and "Temporary" choose the heading, and only "Permanent" runs the permanent
        // query.
        Shift = Request.QueryString["Shift"].ToString();

        // The base Page_Load runs after Shift is read.
        base.Page_Load(sender, e);
        // Hidden1 passes the session's date format to client-side date checks.
        Hidden1.Value = Convert.ToString(Session["IDateFormat"]);
        // The session's active language value is used as the resource base name, such as the
        // Resources.Resource_AR name that loadcss tests for right-to-left styles.
        String strPreferredCulture = Convert.ToString(Session["Session_ActiveLanguage"]);

        // The ResourceManager looks up the base name in the App_GlobalResources assembly. An
        // unknown base name does not fail here; it fails when the first GetString call runs.
        rm = new System.Resources.ResourceManager(strPreferredCulture, System.Reflection.Assembly.Load("App_GlobalResources"));

        // The lookup culture is the thread's current culture, not a value from Session. The text
        // language follows the base name, and ci only selects a culture-specific variant of it
        // when one exists.
        ci = Thread.CurrentThread.CurrentCulture;
        // The form direction comes from the active language's resources, so it can switch between
        // left-to-right and right-to-left.
        aspnetForm.Attributes.CssStyle.Add("Direction", rm.GetString("Direction", ci));

        // LoadStrings runs on every request, postbacks included, so labels, grid headers and the
        // first item of each dropdown are relabeled each time from the active language.
        LoadStrings(ci);

        // loadcss sets the html element's dir attribute and points every stylesheet link at either
        // its right-to-left or its left-to-right file.
        loadcss();


        // The lookup lists are bound only on the first request. View state keeps their items and
        // selection across postbacks.
        if (!Page.IsPostBack)
        {
            BindingEmployeeCategoryandType();
            // Both section labels stay hidden until btn_View_Click finds rows to show.
            lblTemp.Visible = false;
            lblPermanent.Visible = false;

            // The religion list has to end up with numeric values, because every report call
            // converts its SelectedValue with Convert.ToInt32.
            BindingReligion();
        }


        // One script block is built up and registered once, so all of the client-side functions
        // receive their alert texts in the same startup script.
        String strinval = "";
        strinval = "<script language='javascript'>";
        // The localized alert texts are passed to the page's client script functions. Two of the
        // lookups do not pass the culture and use the thread's current UI culture.
        strinval = strinval + "SetAlertMessages_DeleteRestore('" + rm.GetString("Alert_ConfirmDelete", ci) 
                + "','" + rm.GetString("Alert_SelectItemsToDelete", ci) 
                + "','" + rm.GetString("Alert_ConfirmDeletePermanent", ci) 
                + "','" + rm.GetString("Alert_Areyousuretorestore", ci) 
                + "','" + rm.GetString("Alert_SelectItemsToRestore", ci)  
                + "','" + rm.GetString("Alert_SelectItemToForwarded") 
                + "','" + rm.GetString("Alert_SelectItemToApproved") + "');";

        // SetAlertCheckDate takes its texts by position, so the order of these sixteen arguments
        // decides which message the client shows for each date or time check. The valid
        // date-and-time text and the hours and minutes texts are each passed twice.
        strinval = strinval + "SetAlertCheckDate('" + rm.GetString("Alert_Validmonthdatefourdigit", ci)
            + "','" + rm.GetString("Alert_Validdatemonthfourdigit", ci)
            + "','" + rm.GetString("Alert_Invalidyearentry", ci)
            + "','" + rm.GetString("Alert_Invalidmonthentry", ci)
            + "','" + rm.GetString("Alert_Invaliddateentry", ci)
            + "','" + rm.GetString("Alert_IncorrectdateformatDDMONYYYY", ci)
            + "','" + rm.GetString("Alert_Entertime", ci)
            + "','" + rm.GetString("Alert_Invalidvalueforhours", ci)
            + "','" + rm.GetString("Alert_Invalidvalueforminites", ci)
            + "','" + rm.GetString("Alert_Invalidtimeformat1", ci)
            + "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci)
            + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMM", ci)
            + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMMTTT", ci)
            + "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci)
            + "','" + rm.GetString("Alert_Invalidvalueforhours", ci)
            + "','" + rm.GetString("Alert_Invalidvalueforminites", ci) + "');";


        // The To-date and date-required texts go to SetAlertMessages, again in positional order.
        strinval = strinval + "SetAlertMessages('" + rm.GetString("Alert_EnterToDate", ci) 
                + "','" + rm.GetString("Alert_EnterDate", ci) + "');";
        // MaxLen receives the localized maximum-length text.
        strinval = strinval + "MaxLen('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
        
        strinval = strinval + "</script>";
        // A second registration under the key SetAlertMessages in the same request would not add
        // another copy. The block is registered on postbacks too, so the texts follow a change of
        // language.
        Page.RegisterStartupScript("SetAlertMessages", strinval);

        // For the Express session value, column 35 is hidden in both grids.
        if (Convert.ToString(Session["Demo"]) != string.Empty)
        {
            if (Convert.ToString(Session["Demo"]) == "Express")
            {
                grdTemp.Columns[35].Visible = false;
                grv_Shift.Columns[35].Visible = false;
            }
        }
    } 

    /// <summary>
    /// This fills the category and type dropdowns. Each item gets its text as a title tooltip. When
    /// no rows come back the lists keep their markup items. Item 0 is the "Select" entry that
    /// LoadStrings relabels.
    /// </summary>
    private void BindingEmployeeCategoryandType()
    {

        DataSet ds = new DataSet();
        ds = objEmployee.SelectCategoryDetailsEmployee("");
        // A null result skips both the binding and the tooltip loop for categories. The type list
        // below is handled on its own.
        if (ds != null)
        {
            // Tables[0] is read without checking the table count, so a result with no tables
            // throws here.
            if (ds.Tables[0].Rows.Count > 0)
            {
                // CategoryName is the shown text and CategoryId is the value that the fill methods
                // convert with Convert.ToInt32, so the ids must be numeric. A value of 0 means no
                // category filter.
                ddlEmpCatagory.DataSource = ds;
                ddlEmpCatagory.DataTextField = "CategoryName";
                ddlEmpCatagory.DataValueField = "CategoryId";
                ddlEmpCatagory.DataBind();
            }
            // Dispose runs after DataBind has already copied the rows into list items, so the
            // dropdown keeps its items.
            ds.Dispose();

            // The tooltip loop also runs when no rows came back, so markup items get titles too.
            foreach (ListItem item in ddlEmpCatagory.Items)
            {
                item.Attributes.Add("title", item.Text);
            }

        }


        DataSet ds1 = new DataSet();
        ds1 = objEmployee.SelectTypeDetailsEmployee("");
        // A null result skips the type binding and its tooltips.
        if (ds1 != null)
        {
            if (ds1.Tables[0].Rows.Count > 0)
            {
                // TypeName is the shown text and TypeId the value. The fill methods read it with
                // Convert.ToInt32 and treat 0 as no type filter.
                ddlEmpType.DataSource = ds1;
                ddlEmpType.DataTextField = "TypeName";
                ddlEmpType.DataValueField = "TypeId";
                ddlEmpType.DataBind();
            }
            ds1.Dispose();

            foreach (ListItem item in ddlEmpType.Items)
            {
                item.Attributes.Add("title", item.Text);
            }
        }


    }

    /// <summary>
    /// CompareDate rejects a To date earlier than the From date, even by part of a day, since Days
    /// truncates. Any parse or conversion error is swallowed, so the event keeps its default
    /// IsValid.
    /// </summary>
    public void CompareDate(object s, ServerValidateEventArgs e)
    {
        try
        {
            // Both boxes are read as typed. DateConvertion then turns them from the session's
            // MDateFormat into the text that is parsed below.
            strFromdate = txtFromDate.Text;
            strTodate = txtToDate.Text;
            gstrDateFormat = Session["MDateFormat"].ToString();
            strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);

            // Example: a From date of the 10th and a To date of the 9th in the same month give
            // Days = -1, so the check fails. Equal dates give 0 and pass.
            System.DateTime dTodate = System.DateTime.Parse(strTodate);

            System.DateTime dFromdate = System.DateTime.Parse(strFromdate);

            // Days counts whole days only. A negative difference means To comes before From.
            System.TimeSpan diffResult = dTodate.Subtract(dFromdate);
            int checker = diffResult.Days;

            if (checker < 0)
            {
                // Message receives the same resource text that LoadStrings sets as the
                // cus_ComToDate ErrorMessage.
                Message(rm.GetString("Msg_SelectvaliddatecomparewithFromdate", ci));
                // When this handler serves a page validator, setting IsValid to false makes
                // Page.IsValid false. Both fill methods then skip their queries in the same click.
                e.IsValid = false;
            }
            else
                e.IsValid = true;
        }
        catch
        {
        }
    }

    /// <summary>
    /// The click ends in one of three ways: an alert when no company is chosen, an alert when both
    /// queries are empty, or a bind of whichever grid has data, with each bound set cached in
    /// Session for paging.
    /// </summary>
    protected void btn_View_Click(object sender, EventArgs e)
    {
        String strinval = string.Empty;
        String strinval1 = string.Empty;
        strinval = "<script language='javascript'>";
        // A missing or zero parentLevelId stops the view before any query runs, because Level
        // cannot be resolved without it.
        if (Session["parentLevelId"] == null || Convert.ToInt32(Session["parentLevelId"]) == 0)
        {
            // Neither grid nor either Session cache is touched on this path, so both grids keep
            // what they showed before.
            strinval1 = rm.GetString("Alert_SelectCompany", ci);
            strinval = strinval + "alert('" + strinval1 + "');";
            strinval = strinval + "</script>";
            Page.RegisterStartupScript("AlertManualApproval", strinval);
        }
        else
        {

           

            // The permanent fill runs first. Both fills write the same Session filter keys,
            // computed from the same inputs, so the rebuild methods see identical filters
            // whichever fill wrote last.
            dsShiftAllocation = fillShiftAllocationDetails();
            dsTempShiftAllocation = fillTempShiftAllocationDetails();
            // The "no record" alert appears only when neither query produced rows. If only one of
            // them is empty, the other grid is still shown.
            if (checkRowsExist == false && checkRowsExistInTemp == false)
            {

                
                // Binding null empties both grids, and only grv_Shift is hidden afterwards. The
                // Session caches still hold the results of the previous view.
                grv_Shift.DataSource = null;
                grv_Shift.DataBind();

                grdTemp.DataSource = null;
                grdTemp.DataBind();

                String strinval11 = "<script language='javascript'>";
                strinval11 = strinval11 + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');";
                strinval11 = strinval11 + "</script>";
                // The key "Display Message" differs from the key used in Page_Load, so both
                // scripts are emitted.
                Page.RegisterStartupScript("Display Message", strinval11);
                grv_Shift.Visible = false;
            }
            else
            {
                // For a Shift other than Permanent the set has no tables, so this block is skipped
                // and grv_Shift is neither bound nor hidden here.
                if (dsShiftAllocation.Tables.Count > 0)
                {
                    // The rows counted here belong to the converted display table, which the fill
                    // method put in place of the raw Table.
                    if (dsShiftAllocation.Tables[0].Rows.Count > 0)
                    {
                        // For a Permanent view the label keeps the text from the markup. Any other
                        // value switches it to the temporary heading.
                        if (Shift == "Permanent")
                        {
                            lblPermanent.Visible = true;
                            
                        }
                        else
                        {
                            lblPermanent.Visible = true;
                            lblPermanent.Text = "Temporary Shift Allocation";
                            
                        }
                        // The bound DataSet is kept in Session for grv_Shift_PageIndexChanging.
                        // Paging uses this cached copy and does not run the query again.
                        Session["sessiondsShiftAllocation"] = dsShiftAllocation;
                        // Both grids and their container are made visible as soon as the permanent
                        // set has rows, before the temporary set is checked.
                        grv_Shift.Visible = true;
                        grdTemp.Visible = true;
                        divGrid.Visible = true;

                        // vsLevel holds the level list the grid was last bound with. Every branch
                        // resets the edit mode and binds again, and whenever vsLevel is already
                        // set the grid goes back to page 0.
                        if (ViewState["vsLevel"] == null)
                        {
                            if (grv_Shift.EditIndex != 0)
                            {
                                grv_Shift.EditIndex = -1;
                            }
                            // On the first view recorded in this page's view state, the grid is
                            // bound without resetting PageIndex.
                            grv_Shift.DataSource = null;
                            grv_Shift.DataSource = dsShiftAllocation;
                            grv_Shift.DataBind();
                            // Storing Level lets the next click compare against the level list
                            // used for this bind.
                            ViewState["vsLevel"] = Level;
                        }
                        else if (ViewState["vsLevel"].ToString() != Level)
                        {
                            grv_Shift.PageIndex = 0;
                            if (grv_Shift.EditIndex != 0)
                            {
                                grv_Shift.EditIndex = -1;
                            }
                            // Binding null first clears the grid's rows, and then the grid is
                            // bound to the new set.
                            grv_Shift.DataSource = null;
                            grv_Shift.DataBind();
                            grv_Shift.DataSource = dsShiftAllocation;
                            grv_Shift.DataBind();
                            ViewState["vsLevel"] = Level;
                        }
                        else
                        {
                            grv_Shift.PageIndex = 0;
                            if (grv_Shift.EditIndex != 0)
                            {
                                grv_Shift.EditIndex = -1;
                            }
                            grv_Shift.DataSource = null;
                            grv_Shift.DataBind();
                            grv_Shift.DataSource = dsShiftAllocation;
                            grv_Shift.DataBind();
                            ViewState["vsLevel"] = Level;
                        }
                    }
                    else
                    {
                        // This branch runs when the permanent query returned an empty Table while
                        // the temporary query had rows. Binding that empty set removes the old
                        // permanent rows from the grid.
                        if (Shift == "Permanent")
                        {
                            lblPermanent.Visible = true;
                        }
                        else
                        {
                            lblPermanent.Visible = true;
                            lblPermanent.Text = "Temporary Shift Allocation";
                        }
                        if (grv_Shift.EditIndex != 0)
                        {
                            grv_Shift.EditIndex = -1;
                        }
                        grv_Shift.DataSource = null;
                        grv_Shift.DataBind();
                        grv_Shift.DataSource = dsShiftAllocation;
                        grv_Shift.DataBind();
                    }
                }


                // The temporary fill always queries, so this set normally has tables.
                if (dsTempShiftAllocation.Tables.Count > 0)
                {
                    if (dsTempShiftAllocation.Tables[0].Rows.Count > 0)
                    {
                        lblTemp.Visible = true;

                        // The temporary DataSet is cached in Session for
                        // grdTemp_PageIndexChanging.
                        Session["sessiondsTempShiftAllocation"] = dsTempShiftAllocation;
                        grdTemp.Visible = true;
                        grv_Shift.Visible = true;
                        divGrid.Visible = true;

                        // vsLevel is shared with the permanent block above, which has just stored
                        // Level whenever it had rows. In that case this check falls to the last
                        // branch, and the temporary grid goes back to page 0.
                        if (ViewState["vsLevel"] == null)
                        {
                            if (grdTemp.EditIndex != 0)
                            {
                                grdTemp.EditIndex = -1;
                            }
                            grdTemp.DataSource = null;
                            grdTemp.DataBind();
                            grdTemp.DataSource = dsTempShiftAllocation;
                            grdTemp.DataBind();
                            ViewState["vsLevel"] = Level;
                        }
                        else if (ViewState["vsLevel"].ToString() != Level)
                        {
                            grdTemp.PageIndex = 0;
                            if (grdTemp.EditIndex != 0)
                            {
                                grdTemp.EditIndex = -1;
                            }
                            grdTemp.DataSource = null;
                            grdTemp.DataBind();
                            grdTemp.DataSource = dsTempShiftAllocation;
                            grdTemp.DataBind();
                            ViewState["vsLevel"] = Level;
                        }
                        else
                        {
                           grdTemp.PageIndex = 0;
                            if (grdTemp.EditIndex != 0)
                            {
                                grdTemp.EditIndex = -1;
                            }
                            grdTemp.DataSource = null;
                            grdTemp.DataBind();
                            grdTemp.DataSource = dsTempShiftAllocation;
                            grdTemp.DataBind();
                            ViewState["vsLevel"] = Level;
                        }
                    }
                    else
                    {
                        // When the temporary result has no rows, the Permanent view still shows
                        // the temporary label, and the grid is bound to the empty set.
                        if (Shift == "Permanent")
                        {
                            lblTemp.Visible = true;
                           
                        }
                        if (grdTemp.EditIndex != 0)
                        {
                            grdTemp.EditIndex = -1;
                        }
                        // Binding the empty raw set clears the old temporary rows. The label
                        // branch above covers only Permanent, so for a Temporary view lblTemp
                        // stays as it was.
                        grdTemp.DataSource = null;
                        grdTemp.DataBind();
                        grdTemp.DataSource = dsTempShiftAllocation;
                        grdTemp.DataBind();
                    }
                }

            }
        }

    }
    /// <summary>
    /// Returns the permanent report converted for display. The set is returned as it stood when the
    /// page is invalid, the query is empty or an exception occurs, and errors are caught and
    /// written straight into the response.
    /// </summary>
    public DataSet fillShiftAllocationDetails()
    {
        try
        {
            
            // When the page is not valid, for example when CompareDate failed, nothing is queried
            // and the DataSet is returned as it was. checkRowsExist also stays true.
            if (Page.IsValid == true)
            {

                // MDateFormat must be in Session. If it is missing, ToString throws, the catch
                // below writes the message and checkRowsExist stays true.
                gstrDateFormat = Session["MDateFormat"].ToString();


                String dtFrom = "";
                String dtTo = "";
                int intEmpCatg = 0;
                int intEmpType = 0;
                // A blank From or To date is sent to the report as an empty string and is not
                // converted.
                if (txtFromDate.Text != "")
                {
                    strFromdate = txtFromDate.Text;
                    strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
                    dtFrom = strFromdate;
                }
                if (txtToDate.Text != "")
                {
                    strTodate = txtToDate.Text;
                    strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
                    dtTo = strTodate;

                }

                String strEmpcode = "";
                String strEmpId = "";
                strEmpcode = txtEmployeeName.Text.Trim();
                // The employee id filter is the trimmed text box value.
                strEmpId = txtEmployeeId.Text.Trim();




                // The dropdown value is converted to an integer. Zero means no category filter,
                // and a value that is not numeric throws into the catch below.
                if (Convert.ToInt32(ddlEmpCatagory.SelectedValue) != 0)
                {
                    intEmpCatg = Convert.ToInt32(ddlEmpCatagory.SelectedValue);
                }
                else
                {
                    intEmpCatg = 0;
                }



                // The same rule applies to type: 0 means no type filter.
                if (Convert.ToInt32(ddlEmpType.SelectedValue) != 0)
                {
                    intEmpType = Convert.ToInt32(ddlEmpType.SelectedValue);
                }
                else
                {

                    intEmpType = 0;
                }



                // Level stays an empty string when no parent level is selected. btn_View_Click
                // already blocks the view in that case.
                if (Convert.ToInt16(Session["parentLevelId"]) != 0)
                {
                    // This uses Convert.ToInt16, so a parentLevelId outside the Int16 range throws
                    // OverflowException and ends in the catch, even though btn_View_Click accepted
                    // it as Int32.
                    Level = rptcommon.getNodes(Convert.ToInt16(Session["parentLevelId"]),
                            Convert.ToString(Session["LevelRights"]));

                }

                String SwipeCard = "";
                // Single quotes are doubled before the values go into the report query and into
                // Session.
                SwipeCard = txtSwipeCard.Text.ToString().Trim().Replace("'", "''");
                string EmpName = txtEmployeeName.Text.Replace("'", "''");

                // These filters are kept in Session so that ParmanentShift and TempShift can run
                // the same query again during row edit, cancel and update postbacks without
                // reading the form again.
                Session["dtFrom"] = dtFrom;
                Session["dtTo"] = dtTo;
                Session["employeeName"] = EmpName;
                Session["Level"] = Level;
                Session["EmpId"] = strEmpId;
                Session["employeeCategory"] = intEmpCatg;
                Session["employeeType"] = intEmpType;
                Session["strSwipeCard"] = SwipeCard;
                // EmpParent is saved as Int16, and ParmanentShift and TempShift convert it back
                // with Convert.ToInt16.
                Session["EmpParent"] = Convert.ToInt16(Session["parentLevelId"]);


                // EmpAutoID stays 0 when ReportsBasedOn is missing or "False". Otherwise the
                // session's EmpAutoID is passed on to the report call.
                int EmpAutoID = 0;
                if (Session["ReportsBasedOn"] != null)
                {
                    if (Session["ReportsBasedOn"].ToString() == "False")
                    {
                        EmpAutoID = 0;
                    }
                    else
                    {
                        EmpAutoID = Convert.ToInt32(Session["EmpAutoID"]);
                    }
                }


                // Only the Permanent popup queries here. For any other Shift value
                // dsShiftAllocation stays the empty DataSet built with the page, so the check
                // below finds no "Table" and sets checkRowsExist to false.
                if (Shift == "Permanent")
                {
                    // GradeLevel must be in Session, because ToString on a missing value throws,
                    // and the religion value must be numeric. The 0 and "Both" arguments are the
                    // same in every report call on this page.
                    dsShiftAllocation = rptEmp.SelectShiftAllocationReport(dtFrom, dtTo, EmpName, Level, strEmpId, intEmpCatg, intEmpType, Convert.ToString(Session["UserGroupName"]), Session["GradeLevel"].ToString(), SwipeCard, Convert.ToInt16(Session["parentLevelId"]), 0, "Both", Convert.ToInt32(ddlReligion.SelectedValue), EmpAutoID);
                }


                DataTable dtSource = new DataTable();


                // Returning early leaves checkRowsExist false. btn_View_Click shows the "no
                // record" alert only when this flag and checkRowsExistInTemp are both false.
                if (dsShiftAllocation.Tables["Table"] == null || dsShiftAllocation.Tables["Table"].Rows.Count == 0)
                {
                    checkRowsExist = false;
                    return dsShiftAllocation;
                }



                // The dates are read again here even when they were blank earlier. A blank From or
                // To date makes Parse throw, and the catch only writes the message.
                strFromdate = txtFromDate.Text;
                strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
                int intFromDateday = DateTime.Parse(strFromdate).Day;
                int intFromDatemon = DateTime.Parse(strFromdate).Month;
                int intFromDateYear = DateTime.Parse(strFromdate).Year;

                strTodate = txtToDate.Text;
                strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
                int intToDateMon = DateTime.Parse(strTodate).Month;
                int intToDateday = DateTime.Parse(strTodate).Day;
                int intToDateYear = DateTime.Parse(strTodate).Year;


                // intRow counts the raw rows processed, so intRow - 1 is the index of the dtSource
                // row that was just added.
                int intRow = 0;

                // The field keeps this table only until the first RowDataBound call fetches it
                // again.
                dtShiftShortName = rptEmp.GetShiftShortName();



                //Create New Table
                for (int iRow = 0; iRow <= dsShiftAllocation.Tables[0].Columns.Count - 4; iRow++)
                {
                    if (iRow == 0)
                    {
                        dtSource.Columns.Add("Employee_FirstName");
                    }
                    else if (iRow == 1)
                    {
                        dtSource.Columns.Add("Employee_Id");
                    }
                    else if (iRow == 2)
                    {
                        dtSource.Columns.Add("Year");
                    }
                    else if (iRow == 3)
                    {
                        dtSource.Columns.Add("Month");
                    }
                    else
                    {
                        // iRow 4 gives Day1Shift and iRow 34 gives Day31Shift, so a column's index
                        // is always its day number plus three.
                        dtSource.Columns.Add("Day" + (iRow - 3) + "Shift".ToString());
                    }
                }



                // Cells are copied by position, so the raw table must have name, id, year and
                // month at indexes 0 to 3 and day 1 at index 4. Month and Year are also read by
                // name for the range checks.
                foreach (DataRow dr in dsShiftAllocation.Tables[0].Rows)
                {

                    intRow++;
                    // Rows.Add with no values appends a row of empty cells, so any cell the loop
                    // below skips stays empty.
                    dtSource.Rows.Add();
                    for (int val = 0; val <= dsShiftAllocation.Tables[0].Columns.Count - 4; val++)
                    {
                        // The first day column is index 4. For the row whose month and year match
                        // the From date, jumping val to intFromDateday + 3 skips the days before
                        // the From date. Those cells stay empty. Example: a From date of 15 March
                        // gives val = 18 (Day15Shift), so Day1Shift to Day14Shift are left blank
                        // for March.
                        if (val == 4)
                        {
                            if (Convert.ToInt32(dr["Month"]) == intFromDatemon)
                            {
                                if (Convert.ToInt32(dr["Year"]) == intFromDateYear)
                                {
                                    val = intFromDateday + 3;
                                }
                            }
                        }


                        // Day cells hold shift ids. A matching Shift_Id becomes its short name and
                        // -1 becomes "Off". An id found in neither place leaves the cell empty,
                        // which later hides its dropdown and keeps that day out of the update.
                        if (val > 3)
                        {
                            // The -1 test sits inside the loop over short names, so "Off" is
                            // written only when that table has at least one row. If several rows
                            // share a Shift_Id, the last match wins.
                            foreach (DataRow drShortName in dtShiftShortName.Rows)
                            {
                                if (dr[val].ToString() == drShortName["Shift_Id"].ToString())
                                {
                                    dtSource.Rows[intRow - 1][val] = drShortName["Shift_ShortName"];

                                }
                                else if (dr[val].ToString() == "-1")
                                {
                                    dtSource.Rows[intRow - 1][val] = "Off";
                                }
                            }
                        }
                        else
                        {
                            // The month number is turned into its en-US name so the English month
                            // switches in RowDataBound, CheckDays and CheckMnoth can match it. A
                            // value outside 1 to 12 makes GetMonthName throw, and the catch below
                            // only writes the message.
                            if (val == 3)
                            {
                                Object objMonth;
                                DateTimeFormatInfo info = new CultureInfo("en-US", true).DateTimeFormat;
                                objMonth = info.GetMonthName(Convert.ToInt32(dr[val].ToString()));
                                dtSource.Rows[intRow - 1][val] = objMonth;
                            }
                            else
                            {
                                // Name, id and year are copied unchanged.
                                dtSource.Rows[intRow - 1][val] = dr[val];
                            }
                        }

                        // For the row whose month and year match the To date, val is pushed past
                        // the loop bound once the To day has been written, so later days stay
                        // blank. Example: a To date of 10 April stops after val = 13 (Day10Shift)
                        // for April.
                        if (intToDateday + 3 == val)
                        {
                            if (Convert.ToInt32(dr["Month"]) == intToDateMon)
                            {
                                if (Convert.ToInt32(dr["Year"]) == intToDateYear)
                                {
                                    // Setting val to Columns.Count lets the loop's val++ leave it
                                    // above Columns.Count - 4, so the row ends there.
                                    val = dsShiftAllocation.Tables[0].Columns.Count;
                                }
                            }
                        }

                    }

                }



                // The converted table replaces the raw "Table", so Tables[0] is the display table
                // from here on. The grids and the paging handlers read Tables[0].
                dsShiftAllocation.Tables.Remove("Table");
                dsShiftAllocation.Tables.Add(dtSource);
            }
        }
        catch (Exception ex)
        {
            // After an exception the set is returned as it stood at that point, which can still be
            // the unconverted raw table.
            Response.Write(ex.Message);
        }

        return dsShiftAllocation;
    }

    /// <summary>
    /// This mirrors fillShiftAllocationDetails for the temporary report. It always queries,
    /// whatever the Shift value.
    /// </summary>
    public DataSet fillTempShiftAllocationDetails()
    {
        try
        {

            if (Page.IsValid == true)
            {

                // A missing MDateFormat throws here and is caught below, leaving
                // checkRowsExistInTemp true.
                gstrDateFormat = Session["MDateFormat"].ToString();


                String dtFrom = "";
                String dtTo = "";
                int intEmpCatg = 0;
                int intEmpType = 0;
                // A blank From or To date stays an empty string in the query.
                if (txtFromDate.Text != "")
                {
                    strFromdate = txtFromDate.Text;
                    strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
                    dtFrom = strFromdate;
                }
                if (txtToDate.Text != "")
                {
                    strTodate = txtToDate.Text;
                    strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
                    dtTo = strTodate;

                }

                String strEmpcode = "";
                String strEmpId = "";
                strEmpcode = txtEmployeeName.Text.Trim();
                strEmpId = txtEmployeeId.Text.Trim();




                // Zero means no category filter, and a value that is not numeric throws into the
                // catch.
                if (Convert.ToInt32(ddlEmpCatagory.SelectedValue) != 0)
                {
                    intEmpCatg = Convert.ToInt32(ddlEmpCatagory.SelectedValue);
                }
                else
                {
                    intEmpCatg = 0;
                }



                if (Convert.ToInt32(ddlEmpType.SelectedValue) != 0)
                {
                    intEmpType = Convert.ToInt32(ddlEmpType.SelectedValue);
                }
                else
                {

                    intEmpType = 0;
                }



                // Int16 conversion, as in the permanent fill, so an out-of-range parent level
                // throws into the catch.
                if (Convert.ToInt16(Session["parentLevelId"]) != 0)
                {
                    Level = rptcommon.getNodes(Convert.ToInt16(Session["parentLevelId"]),
                            Convert.ToString(Session["LevelRights"]));

                }

                String SwipeCard = "";
                SwipeCard = txtSwipeCard.Text.ToString().Trim().Replace("'", "''");
                string EmpName = txtEmployeeName.Text.Replace("'", "''");

                // These writes repeat the permanent fill's Session values, computed from the same
                // inputs, so later rebuilds see the same filters.
                Session["dtFrom"] = dtFrom;
                Session["dtTo"] = dtTo;
                Session["employeeName"] = EmpName;
                Session["Level"] = Level;
                Session["EmpId"] = strEmpId;
                Session["employeeCategory"] = intEmpCatg;
                Session["employeeType"] = intEmpType;
                Session["strSwipeCard"] = SwipeCard;
                Session["EmpParent"] = Convert.ToInt16(Session["parentLevelId"]);
                // strLevel is the Level just computed and is what the temporary query receives.
                String strLevel = Level;


                int EmpAutoID = 0;
                if (Session["ReportsBasedOn"] != null)
                {
                    if (Session["ReportsBasedOn"].ToString() == "False")
                    {
                        EmpAutoID = 0;
                    }
                    else
                    {
                        EmpAutoID = Convert.ToInt32(Session["EmpAutoID"]);
                    }
                }


                // Unlike the permanent fill, this query runs for any Shift value.
                dsTempShiftAllocation = rptEmp.SelectTempShiftAllocationReport(dtFrom, dtTo, EmpName, strLevel, strEmpId, intEmpCatg, intEmpType, Convert.ToString(Session["UserGroupName"]), Session["GradeLevel"].ToString(), SwipeCard, Convert.ToInt16(Session["parentLevelId"]), 0, "Both", Convert.ToInt32(ddlReligion.SelectedValue), EmpAutoID);


                DataTable dtSource = new DataTable();
               

                // An empty result sets checkRowsExistInTemp to false, which btn_View_Click reads
                // for the "no record" alert.
                if (dsTempShiftAllocation.Tables["Table"] == null || dsTempShiftAllocation.Tables["Table"].Rows.Count == 0)
                {
                    checkRowsExistInTemp = false;
                    return dsTempShiftAllocation;
                }



                // As in the permanent fill, once rows have come back a blank From or To date makes
                // Parse throw, and the catch only writes the message.
                strFromdate = txtFromDate.Text;
                strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
                int intFromDateday = DateTime.Parse(strFromdate).Day;
                int intFromDatemon = DateTime.Parse(strFromdate).Month;
                int intFromDateYear = DateTime.Parse(strFromdate).Year;

                strTodate = txtToDate.Text;
                strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
                int intToDateMon = DateTime.Parse(strTodate).Month;
                int intToDateday = DateTime.Parse(strTodate).Day;
                int intToDateYear = DateTime.Parse(strTodate).Year;


                int intRow = 0;


                // Because this table is local, this method leaves the field dtShiftShortName
                // untouched.
                DataTable dtShiftShortName = new DataTable();
                dtShiftShortName = rptEmp.GetShiftShortName();



                //Create New Table
                for (int iRow = 0; iRow <= dsTempShiftAllocation.Tables[0].Columns.Count - 4; iRow++)
                {
                    if (iRow == 0)
                    {
                        dtSource.Columns.Add("Employee_FirstName");
                    }
                    else if (iRow == 1)
                    {
                        dtSource.Columns.Add("Employee_Id");
                    }
                    else if (iRow == 2)
                    {
                        dtSource.Columns.Add("Year");
                    }
                    else if (iRow == 3)
                    {
                        dtSource.Columns.Add("Month");
                    }
                    else
                    {
                        dtSource.Columns.Add("Day" + (iRow - 3) + "Shift".ToString());
                    }
                }



                // Each raw row becomes one display row, and its cells are copied by column
                // position.
                foreach (DataRow dr in dsTempShiftAllocation.Tables[0].Rows)
                {

                    intRow++;
                    dtSource.Rows.Add();
                    for (int val = 0; val <= dsTempShiftAllocation.Tables[0].Columns.Count - 4; val++)
                    {
                        // The From date's month row starts at the From day (val = day + 3), and
                        // the To date's month row stops after the To day.
                        if (val == 4)
                        {
                            if (Convert.ToInt32(dr["Month"]) == intFromDatemon)
                            {
                                if (Convert.ToInt32(dr["Year"]) == intFromDateYear)
                                {
                                    val = intFromDateday + 3;
                                }
                            }
                        }


                        if (val > 3)
                        {
                            // Here too, "Off" for -1 is written only when the short-name table has
                            // rows, and an id that matches nothing leaves the cell empty.
                            foreach (DataRow drShortName in dtShiftShortName.Rows)
                            {
                                if (dr[val].ToString() == drShortName["Shift_Id"].ToString())
                                {
                                    dtSource.Rows[intRow - 1][val] = drShortName["Shift_ShortName"];

                                }
                                else if (dr[val].ToString() == "-1")
                                {
                                    dtSource.Rows[intRow - 1][val] = "Off";
                                }
                            }
                        }
                        else
                        {
                            if (val == 3)
                            {
                                Object objMonth;
                                DateTimeFormatInfo info = new CultureInfo("en-US", true).DateTimeFormat;
                                // The month number becomes its en-US name. A value outside 1 to 12
                                // throws into the catch.
                                objMonth = info.GetMonthName(Convert.ToInt32(dr[val].ToString()));
                                dtSource.Rows[intRow - 1][val] = objMonth;
                            }
                            else
                            {
                                dtSource.Rows[intRow - 1][val] = dr[val];
                            }
                        }

                        if (intToDateday + 3 == val)
                        {
                            if (Convert.ToInt32(dr["Month"]) == intToDateMon)
                            {
                                if (Convert.ToInt32(dr["Year"]) == intToDateYear)
                                {
                                    // Pushing val past the loop bound ends this row after the To
                                    // day.
                                    val = dsTempShiftAllocation.Tables[0].Columns.Count;
                                }
                            }
                        }

                    }

                }



                // Tables[0] becomes the converted display table.
                dsTempShiftAllocation.Tables.Remove("Table");
                dsTempShiftAllocation.Tables.Add(dtSource);
            }
        }
        catch (Exception ex)
        {
            // The set is returned as it stood when the exception was thrown.
            Response.Write(ex.Message);
        }

        return dsTempShiftAllocation;
    }

    /// <summary>
    /// Paging rebinds from the Session copy without running the query again, so the rows are those
    /// cached by the last View click.
    /// </summary>
    protected void grv_Shift_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        // PageIndex must be set before DataBind so that the bind shows the requested page.
        grv_Shift.PageIndex = e.NewPageIndex;
        // This reads the copy cached by btn_View_Click. If no view has run yet in this session,
        // the cast gives null and the Tables access throws.
        dsShiftAllocation = (DataSet)Session["sessiondsShiftAllocation"];
        // An empty cached set leaves the grid as it was.
        if (dsShiftAllocation.Tables.Count > 0)
        {
            if (dsShiftAllocation.Tables[0].Rows.Count > 0)
            {
                grv_Shift.DataSource = dsShiftAllocation;
                grv_Shift.DataBind();
                grv_Shift.Visible = true;
            }
        }
        
    }
    protected void grdTemp_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        grdTemp.PageIndex = e.NewPageIndex;
        // Paging the temporary grid depends on the set cached in Session by btn_View_Click.
        dsTempShiftAllocation = (DataSet)Session["sessiondsTempShiftAllocation"];
        if (dsTempShiftAllocation.Tables.Count > 0)
        {
            if (dsTempShiftAllocation.Tables[0].Rows.Count > 0)
            {
                grdTemp.DataSource = dsTempShiftAllocation;
                grdTemp.DataBind();
                grdTemp.Visible = true;
                // Unlike the permanent paging handler, this one also shows the container.
                divGrid.Visible = true;
            }
        }
        
    }
    /// <summary>
    /// This relabels the controls and grid headers from resources. Items[0] of both dropdowns must
    /// exist. The heading depends on Shift, and other values keep the markup text.
    /// </summary>
    private void LoadStrings(System.Globalization.CultureInfo ci)
    {
        // The button text gets two non-breaking space entities before the localized label.
        btn_View.Text = "&nbsp;&nbsp;" +  rm.GetString("btn_View", ci);
        lblEmployeeName.Text = rm.GetString("email_EmployeeName", ci);
        lblEmployeeId.Text = rm.GetString("email_EmployeeId", ci);
        lblEmpCategory.Text = rm.GetString("Master_Category", ci);
        lblEmpType.Text = rm.GetString("Master_Type", ci);
        lblTimePeriod.Text = rm.GetString("Reports_TimePeriod", ci);
        lblFrom.Text = rm.GetString("email_FromDate", ci);
        lblTo.Text = rm.GetString("email_ToDate", ci);
        // Only the first four columns of grv_Shift get localized headers. grdTemp keeps its
        // headers from the markup.
        grv_Shift.Columns[0].HeaderText = rm.GetString("email_EmployeeId", ci);
        grv_Shift.Columns[1].HeaderText = rm.GetString("email_EmployeeName", ci);
        grv_Shift.Columns[2].HeaderText = rm.GetString("PayrollProcess_Year", ci);
        grv_Shift.Columns[3].HeaderText = rm.GetString("PayrollProcess_Month", ci);
        ddlEmpCatagory.Items[0].Text = rm.GetString("Select", ci);
        ddlEmpType.Items[0].Text = rm.GetString("Select", ci);
        lblEmpSwipe.Text = rm.GetString("TerminalDataType_Card_No", ci);
        lblFilter.Text = rm.GetString("lblFilter", ci);
        lblReligion.Text = rm.GetString("EmployeeMaster_Religion", ci);
        // The validator's message uses the same resource key as the Message call in CompareDate.
        cus_ComToDate .ErrorMessage = rm.GetString("Msg_SelectvaliddatecomparewithFromdate", ci);

        if (Shift == "Permanent")
        {
            lblShiftAllocationDetails.Text = rm.GetString("lblShiftAllocationDetails", ci);
        }
        else if (Shift == "Temporary")
        {
            lblShiftAllocationDetails.Text = rm.GetString("lblTemporaryShiftAllocationDetails", ci);
        }

        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
    }

    /// <summary>
    /// Runs once for each grid row. For data rows it replaces the English month name with resource
    /// text, sets the month length, localizes Off labels, and fills and selects one dropdown per
    /// day.
    /// </summary>
    protected void grv_Shift_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // NoOfDays stays 0 when the month label is missing or is not an English month name. No
        // dropdown is then filled, and the hiding loop below hides all 31.
        int NoOfDays = 0;
        dtShiftShortName = rptEmp.GetShiftShortName();
        // drcShortName is the table's own row collection, so the row added to it becomes part of
        // the dropdowns' data source.
        DataRowCollection drcShortName = dtShiftShortName.Rows;
        // The "-1"/"Off" entry is added to the list each time a row is bound, so the dropdowns can
        // show and select Off. The short-name table is fetched again for every row, header and
        // footer included.
        drcShortName.Add(new object[] { "-1", "Off" });


        // Header and footer rows skip all label and dropdown work but still run the short-name
        // query above.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // These labels hold the bound Year and the English Month name written by the
            // conversion.
            Label lblYear = (Label)e.Row.FindControl("lblYear");
            Label lblMonth = (Label)e.Row.FindControl("lblMonth");

            // Convert.ToInt32 throws on year text that is not numeric, and DateTime.IsLeapYear
            // throws for a year outside 1 to 9999.
            if (lblYear != null && lblYear.Text != string.Empty && DateTime.IsLeapYear(Convert.ToInt32(lblYear.Text)))
            {
                if (lblMonth != null)
                {
                    // Leap years give February 29 days. The English month name is replaced by its
                    // localized resource text, and NoOfDays limits how many day dropdowns are
                    // filled.
                    switch (lblMonth.Text)
                    {
                        case "January":
                            // After this relabeling the row shows resource text, so RowUpdating
                            // passes the label through GetEnglishMonthName before calling
                            // CheckDays and CheckMnoth.
                            lblMonth.Text = rm.GetString("January", ci);
                            NoOfDays = 31;
                            break;
                        case "February":
                            lblMonth.Text = rm.GetString("February", ci);
                            // In a leap year such as 2024, February gets 29 day dropdowns.
                            NoOfDays = 29;
                            break;
                        case "March":
                            lblMonth.Text = rm.GetString("March", ci);
                            NoOfDays = 31;
                            break;
                        case "April":
                            lblMonth.Text = rm.GetString("April", ci);
                            NoOfDays = 30;
                            break;
                        case "May":
                            lblMonth.Text = rm.GetString("May", ci);
                            NoOfDays = 31;
                            break;
                        case "June":
                            lblMonth.Text = rm.GetString("June", ci);
                            NoOfDays = 30;
                            break;
                        case "July":
                            lblMonth.Text = rm.GetString("July", ci);
                            NoOfDays = 31;
                            break;
                        case "August":
                            lblMonth.Text = rm.GetString("August", ci);
                            NoOfDays = 31;
                            break;
                        case "September":
                            lblMonth.Text = rm.GetString("September", ci);
                            NoOfDays = 30;
                            break;
                        case "October":
                            lblMonth.Text = rm.GetString("October", ci);
                            NoOfDays = 31;
                            break;
                        case "November":
                            lblMonth.Text = rm.GetString("November", ci);
                            NoOfDays = 30;
                            break;
                        case "December":
                            lblMonth.Text = rm.GetString("December", ci);
                            NoOfDays = 31;
                            break;
                        default:
                            break;
                    }
                }
            }
            else
            {
                // This branch also handles a missing or empty year label, and February then gets
                // 28 days.
                if (lblMonth != null)
                {
                    switch (lblMonth.Text)
                    {
                        case "January":
                            lblMonth.Text = rm.GetString("January", ci);
                            NoOfDays = 31;
                            break;
                        case "February":
                            lblMonth.Text = rm.GetString("February", ci);
                            // With 28 days, Day29Shift to Day31Shift fall to the hiding loop
                            // below.
                            NoOfDays = 28;
                            break;
                        case "March":
                            lblMonth.Text = rm.GetString("March", ci);
                            NoOfDays = 31;
                            break;
                        case "April":
                            lblMonth.Text = rm.GetString("April", ci);
                            NoOfDays = 30;
                            break;
                        case "May":
                            lblMonth.Text = rm.GetString("May", ci);
                            NoOfDays = 31;
                            break;
                        case "June":
                            lblMonth.Text = rm.GetString("June", ci);
                            NoOfDays = 30;
                            break;
                        case "July":
                            lblMonth.Text = rm.GetString("July", ci);
                            NoOfDays = 31;
                            break;
                        case "August":
                            lblMonth.Text = rm.GetString("August", ci);
                            NoOfDays = 31;
                            break;
                        case "September":
                            lblMonth.Text = rm.GetString("September", ci);
                            NoOfDays = 30;
                            break;
                        case "October":
                            lblMonth.Text = rm.GetString("October", ci);
                            NoOfDays = 31;
                            break;
                        case "November":
                            lblMonth.Text = rm.GetString("November", ci);
                            NoOfDays = 30;
                            break;
                        case "December":
                            lblMonth.Text = rm.GetString("December", ci);
                            NoOfDays = 31;
                            break;
                        default:
                            break;
                    }
                }
            }

            // "Off" comes from the data conversion. Only the displayed label is localized, and
            // only when the label exists.
            Label lblDay1Shift = (Label)e.Row.FindControl("lblDay1Shift");
            // The comparison is exact, so only the untranslated "Off" from the conversion is
            // replaced. Shift short names are shown as stored.
            if (lblDay1Shift != null && lblDay1Shift.Text == "Off")
            {
                lblDay1Shift.Text = rm.GetString("lbl_Off", ci);
            }

            Label lblDay2Shift = (Label)e.Row.FindControl("lblDay2Shift");
            if (lblDay2Shift != null && lblDay2Shift.Text == "Off")
            {
                lblDay2Shift.Text = rm.GetString("lbl_Off", ci);
            }

            Label lblDay3Shift = (Label)e.Row.FindControl("lblDay3Shift");
            if (lblDay3Shift != null && lblDay3Shift.Text == "Off")
            {
                lblDay3Shift.Text = rm.GetString("lbl_Off", ci);
            }

            Label lblDay4Shift = (Label)e.Row.FindControl("lblDay4Shift");
            if (lblDay4Shift != null && lblDay4Shift.Text == "Off")
            {
                lblDay4Shift.Text = rm.GetString("lbl_Off", ci);
            }

            Label lblDay5Shift = (Label)e.Row.FindControl("lblDay5Shift");
            if (lblDay5Shift != null && lblDay5Shift.Text == "Off")
            {
                lblDay5Shift.Text = rm.GetString("lbl_Off", ci);
            }

            Label lblDay6Shift = (Label)e.Row.FindControl("lblDay6Shift");
            if (lblDay6Shift != null && lblDay6Shift.Text == "Off")
            {
                lblDay6Shift.Text = rm.GetString("lbl_Off", ci);
            }

            Label lblDay7Shift = (Label)e.Row.FindControl("lblDay7Shift");
            if (lblDay7Shift != null && lblDay7Shift.Text == "Off")
            {
                lblDay7Shift.Text = rm.GetString("lbl_Off", ci);
            }

            Label lblDay8Shift = (Label)e.Row.FindControl("lblDay8Shift");
            if (lblDay8Shift != null && lblDay8Shift.Text == "Off")
            {
                lblDay8Shift.Text = rm.GetString("lbl_Off", ci);
            }

            Label lblDay9Shift = (Label)e.Row.FindControl("lblDay9Shift");
            if (lblDay9Shift != null && lblDay9Shift.Text == "Off")
            {
                lblDay9Shift.Text = rm.GetString("lbl_Off", ci);
            }

            Label lblDay10Shift = (Label)e.Row.FindControl("lblDay10Shift");
            if (lblDay10Shift != null && lblDay10Shift.Text == "Off")
            {
                lblDay10Shift.Text = rm.GetString("lbl_Off", ci);
            }

            Label lblDay11Shift = (Label)e.Row.FindControl("lblDay11Shift");
            if (lblDay11Shift != null && lblDay11Shift.Text == "Off")
            {
                lblDay11Shift.Text = rm.GetString("lbl_Off", ci);
            }

            Label lblDay12Shift = (Label)e.Row.FindControl("lblDay12Shift");
            if (lblDay12Shift != null && lblDay12Shift.Text == "Off")
            {
                lblDay12Shift.Text = rm.GetString("lbl_Off", ci);
            }

            Label lblDay13Shift = (Label)e.Row.FindControl("lblDay13Shift");
            if (lblDay13Shift != null && lblDay13Shift.Text == "Off")
            {
                lblDay13Shift.Text = rm.GetString("lbl_Off", ci);
            }

            Label lblDay14Shift = (Label)e.Row.FindControl("lblDay14Shift");
            if (lblDay14Shift != null && lblDay14Shift.Text == "Off")
            {
                lblDay14Shift.Text = rm.GetString("lbl_Off", ci);
            }

            Label lblDay15Shift = (Label)e.Row.FindControl("lblDay15Shift");
            if (lblDay15Shift != null && lblDay15Shift.Text == "Off")
            {
                lblDay15Shift.Text = rm.GetString("lbl_Off", ci);
            }

            Label lblDay16Shift = (Label)e.Row.FindControl("lblDay16Shift");
            if (lblDay16Shift != null && lblDay16Shift.Text == "Off")
            {
                lblDay16Shift.Text = rm.GetString("lbl_Off", ci);
            }

            Label lblDay17Shift = (Label)e.Row.FindControl("lblDay17Shift");
            if (lblDay17Shift != null && lblDay17Shift.Text == "Off")
            {
                lblDay17Shift.Text = rm.GetString("lbl_Off", ci);
            }

            Label lblDay18Shift = (Label)e.Row.FindControl("lblDay18Shift");
            if (lblDay18Shift != null && lblDay18Shift.Text == "Off")
            {
                lblDay18Shift.Text = rm.GetString("lbl_Off", ci);
            }

            Label lblDay19Shift = (Label)e.Row.FindControl("lblDay19Shift");
            if (lblDay19Shift != null && lblDay19Shift.Text == "Off")
            {
                lblDay19Shift.Text = rm.GetString("lbl_Off", ci);
            }

            Label lblDay20Shift = (Label)e.Row.FindControl("lblDay20Shift");
            if (lblDay20Shift != null && lblDay20Shift.Text == "Off")
            {
                lblDay20Shift.Text = rm.GetString("lbl_Off", ci);
            }

            Label lblDay21Shift = (Label)e.Row.FindControl("lblDay21Shift");
            if (lblDay21Shift != null && lblDay21Shift.Text == "Off")
            {
                lblDay21Shift.Text = rm.GetString("lbl_Off", ci);
            }

            Label lblDay22Shift = (Label)e.Row.FindControl("lblDay22Shift");
            if (lblDay22Shift != null && lblDay22Shift.Text == "Off")
            {
                lblDay22Shift.Text = rm.GetString("lbl_Off", ci);
            }

            Label lblDay23Shift = (Label)e.Row.FindControl("lblDay23Shift");
            if (lblDay23Shift != null && lblDay23Shift.Text == "Off")
            {
                lblDay23Shift.Text = rm.GetString("lbl_Off", ci);
            }

            Label lblDay24Shift = (Label)e.Row.FindControl("lblDay24Shift");
            if (lblDay24Shift != null && lblDay24Shift.Text == "Off")
            {
                lblDay24Shift.Text = rm.GetString("lbl_Off", ci);
            }

            Label lblDay25Shift = (Label)e.Row.FindControl("lblDay25Shift");
            if (lblDay25Shift != null && lblDay25Shift.Text == "Off")
            {
                lblDay25Shift.Text = rm.GetString("lbl_Off", ci);
            }

            Label lblDay26Shift = (Label)e.Row.FindControl("lblDay26Shift");
            if (lblDay26Shift != null && lblDay26Shift.Text == "Off")
            {
                lblDay26Shift.Text = rm.GetString("lbl_Off", ci);
            }

            Label lblDay27Shift = (Label)e.Row.FindControl("lblDay27Shift");
            if (lblDay27Shift != null && lblDay27Shift.Text == "Off")
            {
                lblDay27Shift.Text = rm.GetString("lbl_Off", ci);
            }

            Label lblDay28Shift = (Label)e.Row.FindControl("lblDay28Shift");
            if (lblDay28Shift != null && lblDay28Shift.Text == "Off")
            {
                lblDay28Shift.Text = rm.GetString("lbl_Off", ci);
            }

            Label lblDay29Shift = (Label)e.Row.FindControl("lblDay29Shift");
            if (lblDay29Shift != null && lblDay29Shift.Text == "Off")
            {
                lblDay29Shift.Text = rm.GetString("lbl_Off", ci);
            }

            Label lblDay30Shift = (Label)e.Row.FindControl("lblDay30Shift");
            if (lblDay30Shift != null && lblDay30Shift.Text == "Off")
            {
                lblDay30Shift.Text = rm.GetString("lbl_Off", ci);
            }

            // Day31 is the last label handled. The dropdown loop below reads these labels after
            // they have been localized.
            Label lblDay31Shift = (Label)e.Row.FindControl("lblDay31Shift");
            if (lblDay31Shift != null && lblDay31Shift.Text == "Off")
            {
                lblDay31Shift.Text = rm.GetString("lbl_Off", ci);
            }



            // Each dropdown selects the item whose text equals its label's text, with the localized
            // Off text mapped back to "Off". A label with no text hides its dropdown, which
            // keeps days outside the range out of editing.
            for (int i = 1; i <= NoOfDays; i++)
            {
                // FindControl returns null when the row has no dropdown of that name, and that day
                // is then skipped.
                DropDownList ddl = (DropDownList)e.Row.FindControl("ddlDay" + i + "Shift");

                if (ddl != null)
                {
                    // Every day's dropdown gets the full short-name table, including the added Off
                    // row. The text and value fields come from the dropdown's own settings.
                    ddl.DataSource = dtShiftShortName;
                    ddl.DataBind();
                    // A missing day label makes the as cast return null, and reading Text then
                    // throws.
                    if ((e.Row.FindControl("lblDay" + i + "Shift") as Label).Text != string.Empty)
                    {
                        string strDayText = (e.Row.FindControl("lblDay" + i + "Shift") as Label).Text;
                        // The localized Off text is mapped back to "Off" so that it matches the
                        // row added above. FindByText returns null for text that is not in the
                        // list, and setting Selected on it then throws.
                        ddl.Items.FindByText(strDayText == rm.GetString("lbl_Off", ci) ? "Off" : strDayText).Selected = true;
                    }
                    else
                    {
                        ddl.Visible = false;
                    }

                }
            }


            // Days past the end of the month keep their dropdowns hidden. Example: February in a
            // non-leap year hides Day29 to Day31.
            if (NoOfDays != 31)
            {
                // Example: April has NoOfDays 30, so only ddlDay31Shift is hidden here.
                for (int i = NoOfDays + 1; i <= 31; i++)
                {
                    DropDownList ddl = (DropDownList)e.Row.FindControl("ddlDay" + i + "Shift");

                    if (ddl != null)
                    {
                        ddl.Visible = false;
                    }
                }

            }

        }


    }

    /// <summary>
    /// Editing binds the grid again from a fresh query, so the edit row shows the current stored
    /// shifts.
    /// </summary>
    protected void grv_Shift_RowEditing(object sender, GridViewEditEventArgs e)
    {
        // The new index is set before binding so that the chosen row renders in edit mode.
        grv_Shift.EditIndex = e.NewEditIndex;
        // ParmanentShift uses the Session filters saved by the last fill, so editing depends on a
        // View click earlier in the session.
        grv_Shift.DataSource = ParmanentShift();
        grv_Shift.DataBind();
    }

    protected void grv_Shift_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
    {
        // An index of -1 leaves every row in display mode.
        grv_Shift.EditIndex = -1;
        grv_Shift.DataSource = ParmanentShift();
        grv_Shift.DataBind(); 
    }

    /// <summary>
    /// Reads the edited row's year, month and employee, and collects the selected shift id for each
    /// day whose label had a value. It builds one UPDATE for TA_Tbl_PermanentShiftAllocation that
    /// leaves out overlapping days, runs it, reprocesses the month and rebinds from a fresh query.
    /// </summary>
    protected void grv_Shift_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {
        // The year label must hold a number. Otherwise Convert.ToInt32 throws, and this handler
        // has no catch.
        int year = Convert.ToInt32(((Label)grv_Shift.Rows[e.RowIndex].FindControl("lblYear")).Text);
        // The label shows the localized month, so it is mapped back to the English name that
        // CheckDays and CheckMnoth expect.
        String month = GetEnglishMonthName(Convert.ToString(((Label)grv_Shift.Rows[e.RowIndex].FindControl("lblMonth")).Text));
        // lbl_EmpId holds the employee auto id, which is used both for EmployeeInformation and for
        // ReprocessEmployeeData.
        String Empautoid = Convert.ToString(((Label)grv_Shift.Rows[e.RowIndex].FindControl("lbl_EmpId")).Text);


        // The employee's Employee_Id is looked up from the auto id on the row label. The UPDATE
        // filters on Employee_Id, while reprocessing uses the auto id.
        DataSet ds = objShiftAllocation.EmployeeInformation(Empautoid);
        // Rows[0] is read without a check, so an auto id that returns no employee throws here.
        String EmpID = ds.Tables[0].Rows[0]["Employee_Id"].ToString();
        // CheckDays and CheckMnoth match English month names only. Any other text gives 0 days and
        // month 0, and then no day is collected.
        int total = CheckDays(year, month);
        int MonthCode = CheckMnoth(month);
        bool rowUpdated = false;
        // There is one slot for each possible day, with index 0 for Day1.
        string[] Timings = new string[31];

        // Timings is indexed from zero, so day i is stored at i - 1. Days whose label is empty,
        // meaning outside the selected range or with no known shift, are stored as "" and left out
        // of the update.
        for (int i = 1; i <= total; i++)
        {
            DropDownList ddl = (DropDownList)grv_Shift.Rows[e.RowIndex].FindControl("ddlDay" + i + "Shift");
            int i1 = i - 1;
            if (ddl != null)
            {
                if ((grv_Shift.Rows[e.RowIndex].FindControl("lblDay" + i + "Shift") as Label).Text != string.Empty)
                {
                    // The selected value is parsed as an integer with the invariant culture and
                    // written back as text, so only digits and a leading minus reach the UPDATE,
                    // and -1 for Off stays -1. A value that is not numeric throws FormatException.
                    Timings[i1] = Convert.ToInt32(ddl.SelectedValue, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
                }
                else
                {
                    Timings[i1] = "";
                }
            }

        }
        String dtTimeStartEnd = string.Empty;
        String dtTime = string.Empty;

        DateTime dtStartEnd;
        DateTime dtDate;
        int Minutues = 0;
        int Aminutues = 0;
        DateTime dtST;
        DateTime dtST1;
        DataSet dsShift = new DataSet();
        String strSO = string.Empty;
        DataSet dsSO;
        int intSO;
        DropDownList ddlShiftDay1;
        DropDownList ddlShiftDay2;
        String strBeforeShiftDay;
        String strAfterShiftDay;

        // This builds text such as "01 -Mar-2022" and "31-Mar-2022" from the first three letters
        // of the English month name. It then goes through the session date format and back so the
        // result can be parsed as the first and last day of the month.
        dtTimeStartEnd = "01 -" + month.Substring(0, 3) + "-" + year;
        // Example: February 2023 gives total 28 and the texts "01 -Feb-2023" and "28-Feb-2023".
        dtTime = total + "-" + month.Substring(0, 3) + "-" + year;

        // MDateFormat must be in Session, and this handler has no catch.
        gstrDateFormat = Session["MDateFormat"].ToString();
        // DateTime.Parse reads the built text with the thread's current culture, so that culture
        // must accept the English three-letter month. The result is formatted in the session
        // format with the invariant culture and passed through DateConvertion before the final
        // parse.
        dtTimeStartEnd = objCommon.DateConvertion(gstrDateFormat, (DateTime.Parse(dtTimeStartEnd).ToString(gstrDateFormat, System.Globalization.CultureInfo.InvariantCulture)).ToString());
        dtTime = objCommon.DateConvertion(gstrDateFormat, (DateTime.Parse(dtTime).ToString(gstrDateFormat, System.Globalization.CultureInfo.InvariantCulture)).ToString());
        // dtStartEnd is the first day of the edited month and dtDate its last day.
        dtStartEnd = DateTime.Parse(dtTimeStartEnd);
        dtDate = DateTime.Parse(dtTime);
       
            Minutues = 0;
            Aminutues = 0;
            dtST = dtStartEnd.AddDays(-1);
            dtST1 = dtDate.AddDays(1);
            dsShift = new DataSet();
            strSO = string.Empty;
            // strone collects the UPDATE statement and stays empty when no day is accepted.
            String strone = string.Empty;
            // Days are checked in adjacent pairs (day i+1 against day i+2). When both have a shift
            // and the pair overlaps, both selected items are marked red and day i+1 is left out of
            // the update. Because each pair is checked separately, day i+2 can still be written
            // when it does not overlap with its own next day. Example: if Day3 and Day4 overlap,
            // Day3 is skipped but Day4 is still judged against Day5.
            for (int i = 0; i < total; i++)
            {
                // The last day of the month has no next day to compare with here, so it is
                // appended without an overlap check. It is never compared with the following
                // month.
                if ((i + 1) < total)
                {
                    if ((Timings[i] != string.Empty) && (Timings[i + 1] != string.Empty))
                    {
                        // Both ids of the pair are sent, including -1 for Off days.
                        dsSO = objShiftPatternOverLap.CheckShiftOverLapping(Convert.ToInt32(Timings[i]), Convert.ToInt32(Timings[i + 1]));

                        // When the result has no tables or no rows, day i+1 is neither marked nor
                        // written, so it keeps its stored value.
                        if (dsSO.Tables.Count > 0)
                        {
                            if (dsSO.Tables[0].Rows.Count > 0)
                            {
                                // Only a ShiftOverLapping value above zero counts as an overlap.
                                // Zero or a negative value lets day i+1 be written.
                                intSO = Convert.ToInt32(dsSO.Tables[0].Rows[0]["ShiftOverLapping"]);
                                if (intSO > 0)
                                {
                                    // Dropdown numbers start at 1, so pair index i maps to
                                    // ddlDay(i+1) and ddlDay(i+2). Example: i = 2 marks Day3 and
                                    // Day4.
                                    ddlShiftDay1 = (DropDownList)grv_Shift.Rows[e.RowIndex].FindControl("ddlDay" + (i + 1) + "Shift");
                                    ddlShiftDay2 = (DropDownList)grv_Shift.Rows[e.RowIndex].FindControl("ddlDay" + (i + 2) + "Shift");
                                    if ((ddlShiftDay1 != null) && (ddlShiftDay2 != null))
                                    {
                                        strBeforeShiftDay = Timings[i].ToString();
                                        strAfterShiftDay = Timings[i + 1].ToString();
                                        // The values looked up are the ids read from these same
                                        // dropdowns' selections, after the Convert.ToInt32 round
                                        // trip.
                                        ddlShiftDay1.Items.FindByValue(strBeforeShiftDay).Attributes.Add("style", "background-color:Red");
                                        ddlShiftDay2.Items.FindByValue(strAfterShiftDay).Attributes.Add("style", "background-color:Red");
                                    }
                                }
                                else
                                {
                                    // The first day accepted opens the UPDATE statement and every
                                    // later day is added as ",DayNShift = id". The branches below
                                    // also open the statement when no day has been accepted yet.
                                    if (strone == string.Empty)
                                    {                                        
                                        strone = "UPDATE TA_Tbl_PermanentShiftAllocation SET Day" + (i + 1) + "Shift = " + Timings[i];
                                    }
                                    else
                                    {
                                        strone = strone + ",Day" + (i + 1) + "Shift = " + Timings[i];
                                    }
                                }
                            }
                        }
                    }
                    else if (Timings[i] != string.Empty)
                    {
                        // Day i+1 has a shift but day i+2 is empty, so day i+1 is written without
                        // an overlap check. Example: Day30 set and Day31 blank writes Day30.
                        strone = (strone == string.Empty ? "UPDATE TA_Tbl_PermanentShiftAllocation SET Day" : strone + ",Day") + (i + 1) + "Shift = " + Timings[i];
                    }
                }
                else if ((i + 1) == total)
                {
                    // The last day of the month is appended whenever it has a value.
                    if (Timings[i] != string.Empty)
                        strone = (strone == string.Empty ? "UPDATE TA_Tbl_PermanentShiftAllocation SET Day" : strone + ",Day") + (i + 1) + "Shift = " + Timings[i];
                }
            }

            // The WHERE clause is added only when at least one day was collected. It limits the
            // update to this employee's row for the edited year and month number.
            if (strone != string.Empty)
            {
                // Example: Employee_Id E01 with year 2023 and February gives " WHERE EmployeeId  =
                // ('E01') AND Year = 2023 AND Month = 2". Any quotes in the id are doubled.
                strone = strone + " WHERE EmployeeId  = " + "('" + EmpID.Replace("'", "''") + "') AND Year = " + year + " AND Month = " + MonthCode;
            }
            objShiftAllocation.UpdateShiftAllocation(strone);

            // The whole edited month, from its first to its last day, is reprocessed so attendance
            // follows the saved shifts.
            objShiftAllocation.ReprocessEmployeeData(dtStartEnd, dtDate, Empautoid.ToString());
        // The grid leaves edit mode and is rebuilt from a fresh query, so it shows what was
        // stored.
        grv_Shift.EditIndex = -1;
        grv_Shift.DataSource = ParmanentShift();
        grv_Shift.DataBind();
    }


    /// <summary>
    /// Does the same work as grv_Shift_RowDataBound for the temporary grid: month text and length,
    /// Off labels, and one filled dropdown per day.
    /// </summary>
    protected void grdTemp_RowDataBound(object sender, GridViewRowEventArgs e)
    {

        int NoOfDays = 0;
        // The short-name table is fetched again for each bound row, header and footer included,
        // and the -1/Off row is appended to it.
        dtShiftShortName = rptEmp.GetShiftShortName();
        DataRowCollection drcShortName = dtShiftShortName.Rows;
        drcShortName.Add(new object[] { "-1", "Off" });


        // Only data rows get labels and dropdowns.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            Label lblYear = (Label)e.Row.FindControl("lblYear");
            Label lblMonth = (Label)e.Row.FindControl("lblMonth");

            // Year text that is not numeric throws in Convert.ToInt32. In a leap year February
            // gets 29 days.
            if (lblYear != null && lblYear.Text != string.Empty && DateTime.IsLeapYear(Convert.ToInt32(lblYear.Text)))
            {
                if (lblMonth != null)
                {
                    switch (lblMonth.Text)
                    {
                        case "January":
                            // The label switches to the resource text, which grdTemp_RowUpdating
                            // maps back with GetEnglishMonthName.
                            lblMonth.Text = rm.GetString("January", ci);
                            NoOfDays = 31;
                            break;
                        case "February":
                            lblMonth.Text = rm.GetString("February", ci);
                            NoOfDays = 29;
                            break;
                        case "March":
                            lblMonth.Text = rm.GetString("March", ci);
                            NoOfDays = 31;
                            break;
                        case "April":
                            lblMonth.Text = rm.GetString("April", ci);
                            NoOfDays = 30;
                            break;
                        case "May":
                            lblMonth.Text = rm.GetString("May", ci);
                            NoOfDays = 31;
                            break;
                        case "June":
                            lblMonth.Text = rm.GetString("June", ci);
                            NoOfDays = 30;
                            break;
                        case "July":
                            lblMonth.Text = rm.GetString("July", ci);
                            NoOfDays = 31;
                            break;
                        case "August":
                            lblMonth.Text = rm.GetString("August", ci);
                            NoOfDays = 31;
                            break;
                        case "September":
                            lblMonth.Text = rm.GetString("September", ci);
                            NoOfDays = 30;
                            break;
                        case "October":
                            lblMonth.Text = rm.GetString("October", ci);
                            NoOfDays = 31;
                            break;
                        case "November":
                            lblMonth.Text = rm.GetString("November", ci);
                            NoOfDays = 30;
                            break;
                        case "December":
                            lblMonth.Text = rm.GetString("December", ci);
                            NoOfDays = 31;
                            break;
                        default:
                            break;
                    }
                }
            }
            else
            {
                // Non-leap years, and rows with no year text, give February 28 days.
                if (lblMonth != null)
                {
                    switch (lblMonth.Text)
                    {
                        case "January":
                            lblMonth.Text = rm.GetString("January", ci);
                            NoOfDays = 31;
                            break;
                        case "February":
                            lblMonth.Text = rm.GetString("February", ci);
                            NoOfDays = 28;
                            break;
                        case "March":
                            lblMonth.Text = rm.GetString("March", ci);
                            NoOfDays = 31;
                            break;
                        case "April":
                            lblMonth.Text = rm.GetString("April", ci);
                            NoOfDays = 30;
                            break;
                        case "May":
                            lblMonth.Text = rm.GetString("May", ci);
                            NoOfDays = 31;
                            break;
                        case "June":
                            lblMonth.Text = rm.GetString("June", ci);
                            NoOfDays = 30;
                            break;
                        case "July":
                            lblMonth.Text = rm.GetString("July", ci);
                            NoOfDays = 31;
                            break;
                        case "August":
                            lblMonth.Text = rm.GetString("August", ci);
                            NoOfDays = 31;
                            break;
                        case "September":
                            lblMonth.Text = rm.GetString("September", ci);
                            NoOfDays = 30;
                            break;
                        case "October":
                            lblMonth.Text = rm.GetString("October", ci);
                            NoOfDays = 31;
                            break;
                        case "November":
                            lblMonth.Text = rm.GetString("November", ci);
                            NoOfDays = 30;
                            break;
                        case "December":
                            lblMonth.Text = rm.GetString("December", ci);
                            NoOfDays = 31;
                            break;
                        default:
                            break;
                    }
                }
            }

            // Unlike the permanent grid, these label lookups are not checked for null, so the
            // temporary grid's template has to contain Day1 to Day31 labels.
            Label lblDay1Shift = (Label)e.Row.FindControl("lblDay1Shift");
            if (lblDay1Shift.Text == "Off")
            {
                lblDay1Shift.Text = rm.GetString("lbl_Off", ci);
            }

            Label lblDay2Shift = (Label)e.Row.FindControl("lblDay2Shift");
            if (lblDay2Shift.Text == "Off")
            {
                lblDay2Shift.Text = rm.GetString("lbl_Off", ci);
            }

            Label lblDay3Shift = (Label)e.Row.FindControl("lblDay3Shift");
            if (lblDay3Shift.Text == "Off")
            {
                lblDay3Shift.Text = rm.GetString("lbl_Off", ci);
            }

            Label lblDay4Shift = (Label)e.Row.FindControl("lblDay4Shift");
            if (lblDay4Shift.Text == "Off")
            {
                lblDay4Shift.Text = rm.GetString("lbl_Off", ci);
            }

            Label lblDay5Shift = (Label)e.Row.FindControl("lblDay5Shift");
            if (lblDay5Shift.Text == "Off")
            {
                lblDay5Shift.Text = rm.GetString("lbl_Off", ci);
            }

            Label lblDay6Shift = (Label)e.Row.FindControl("lblDay6Shift");
            if (lblDay6Shift.Text == "Off")
            {
                lblDay6Shift.Text = rm.GetString("lbl_Off", ci);
            }

            Label lblDay7Shift = (Label)e.Row.FindControl("lblDay7Shift");
            if (lblDay7Shift.Text == "Off")
            {
                lblDay7Shift.Text = rm.GetString("lbl_Off", ci);
            }

            Label lblDay8Shift = (Label)e.Row.FindControl("lblDay8Shift");
            if (lblDay8Shift.Text == "Off")
            {
                lblDay8Shift.Text = rm.GetString("lbl_Off", ci);
            }

            Label lblDay9Shift = (Label)e.Row.FindControl("lblDay9Shift");
            if (lblDay9Shift.Text == "Off")
            {
                lblDay9Shift.Text = rm.GetString("lbl_Off", ci);
            }

            Label lblDay10Shift = (Label)e.Row.FindControl("lblDay10Shift");
            if (lblDay10Shift.Text == "Off")
            {
                lblDay10Shift.Text = rm.GetString("lbl_Off", ci);
            }

            Label lblDay11Shift = (Label)e.Row.FindControl("lblDay11Shift");
            if (lblDay11Shift.Text == "Off")
            {
                lblDay11Shift.Text = rm.GetString("lbl_Off", ci);
            }

            Label lblDay12Shift = (Label)e.Row.FindControl("lblDay12Shift");
            if (lblDay12Shift.Text == "Off")
            {
                lblDay12Shift.Text = rm.GetString("lbl_Off", ci);
            }

            Label lblDay13Shift = (Label)e.Row.FindControl("lblDay13Shift");
            if (lblDay13Shift.Text == "Off")
            {
                lblDay13Shift.Text = rm.GetString("lbl_Off", ci);
            }

            Label lblDay14Shift = (Label)e.Row.FindControl("lblDay14Shift");
            if (lblDay14Shift.Text == "Off")
            {
                lblDay14Shift.Text = rm.GetString("lbl_Off", ci);
            }

            Label lblDay15Shift = (Label)e.Row.FindControl("lblDay15Shift");
            if (lblDay15Shift.Text == "Off")
            {
                lblDay15Shift.Text = rm.GetString("lbl_Off", ci);
            }

            Label lblDay16Shift = (Label)e.Row.FindControl("lblDay16Shift");
            if (lblDay16Shift.Text == "Off")
            {
                lblDay16Shift.Text = rm.GetString("lbl_Off", ci);
            }

            Label lblDay17Shift = (Label)e.Row.FindControl("lblDay17Shift");
            if (lblDay17Shift.Text == "Off")
            {
                lblDay17Shift.Text = rm.GetString("lbl_Off", ci);
            }

            Label lblDay18Shift = (Label)e.Row.FindControl("lblDay18Shift");
            if (lblDay18Shift.Text == "Off")
            {
                lblDay18Shift.Text = rm.GetString("lbl_Off", ci);
            }

            Label lblDay19Shift = (Label)e.Row.FindControl("lblDay19Shift");
            if (lblDay19Shift.Text == "Off")
            {
                lblDay19Shift.Text = rm.GetString("lbl_Off", ci);
            }

            Label lblDay20Shift = (Label)e.Row.FindControl("lblDay20Shift");
            if (lblDay20Shift.Text == "Off")
            {
                lblDay20Shift.Text = rm.GetString("lbl_Off", ci);
            }

            Label lblDay21Shift = (Label)e.Row.FindControl("lblDay21Shift");
            if (lblDay21Shift.Text == "Off")
            {
                lblDay21Shift.Text = rm.GetString("lbl_Off", ci);
            }

            Label lblDay22Shift = (Label)e.Row.FindControl("lblDay22Shift");
            if (lblDay22Shift.Text == "Off")
            {
                lblDay22Shift.Text = rm.GetString("lbl_Off", ci);
            }

            Label lblDay23Shift = (Label)e.Row.FindControl("lblDay23Shift");
            if (lblDay23Shift.Text == "Off")
            {
                lblDay23Shift.Text = rm.GetString("lbl_Off", ci);
            }

            Label lblDay24Shift = (Label)e.Row.FindControl("lblDay24Shift");
            if (lblDay24Shift.Text == "Off")
            {
                lblDay24Shift.Text = rm.GetString("lbl_Off", ci);
            }

            Label lblDay25Shift = (Label)e.Row.FindControl("lblDay25Shift");
            if (lblDay25Shift.Text == "Off")
            {
                lblDay25Shift.Text = rm.GetString("lbl_Off", ci);
            }

            Label lblDay26Shift = (Label)e.Row.FindControl("lblDay26Shift");
            if (lblDay26Shift.Text == "Off")
            {
                lblDay26Shift.Text = rm.GetString("lbl_Off", ci);
            }

            Label lblDay27Shift = (Label)e.Row.FindControl("lblDay27Shift");
            if (lblDay27Shift.Text == "Off")
            {
                lblDay27Shift.Text = rm.GetString("lbl_Off", ci);
            }

            Label lblDay28Shift = (Label)e.Row.FindControl("lblDay28Shift");
            if (lblDay28Shift.Text == "Off")
            {
                lblDay28Shift.Text = rm.GetString("lbl_Off", ci);
            }

            Label lblDay29Shift = (Label)e.Row.FindControl("lblDay29Shift");
            if (lblDay29Shift.Text == "Off")
            {
                lblDay29Shift.Text = rm.GetString("lbl_Off", ci);
            }

            Label lblDay30Shift = (Label)e.Row.FindControl("lblDay30Shift");
            if (lblDay30Shift.Text == "Off")
            {
                lblDay30Shift.Text = rm.GetString("lbl_Off", ci);
            }

            Label lblDay31Shift = (Label)e.Row.FindControl("lblDay31Shift");
            // This is the last of the 31 labels. The dropdown loop below reads them after they
            // have been localized.
            if (lblDay31Shift.Text == "Off")
            {
                lblDay31Shift.Text = rm.GetString("lbl_Off", ci);
            }

            


            // Dropdowns are filled and selected by label text just as in the permanent grid, and
            // an empty label hides its dropdown.
            for (int i = 1; i <= NoOfDays; i++)
            {
                // A day with no dropdown in this row is skipped.
                DropDownList ddl = (DropDownList)e.Row.FindControl("ddlDay" + i + "Shift");

                if (ddl != null)
                {
                    ddl.DataSource = dtShiftShortName;
                    ddl.DataBind();
                    if ((e.Row.FindControl("lblDay" + i + "Shift") as Label).Text != string.Empty)
                    {
                        string strDayText = (e.Row.FindControl("lblDay" + i + "Shift") as Label).Text;
                        // The localized Off text is mapped back to "Off" for the lookup. Text
                        // missing from the list makes FindByText return null, and setting Selected
                        // then throws.
                        ddl.Items.FindByText(strDayText == rm.GetString("lbl_Off", ci) ? "Off" : strDayText).Selected = true;
                    }
                    else
                    {
                        ddl.Visible = false;
                    }

                }
            }


            // Dropdowns for days beyond the month length are hidden.
            if (NoOfDays != 31)
            {
                // Example: February in a leap year hides Day30 and Day31.
                for (int i = NoOfDays + 1; i <= 31; i++)
                {
                    DropDownList ddl = (DropDownList)e.Row.FindControl("ddlDay" + i + "Shift");

                    if (ddl != null)
                    {
                        ddl.Visible = false;
                    }
                }

            }

        }
    }

    /// <summary>
    /// Editing the temporary grid queries again using the Session filters.
    /// </summary>
    protected void grdTemp_RowEditing(object sender, GridViewEditEventArgs e)
    {
        // The index is set before binding so that the row renders in edit mode, using data rebuilt
        // from the Session filters.
        grdTemp.EditIndex = e.NewEditIndex;
        grdTemp.DataSource = TempShift();
        grdTemp.DataBind();
    }

    protected void grdTemp_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
    {
        // Cancelling leaves edit mode and rebuilds the grid from the Session filters.
        grdTemp.EditIndex = -1;
        grdTemp.DataSource = TempShift();
        grdTemp.DataBind();
    }

    /// <summary>
    /// Follows the same steps as the permanent update, but the UPDATE targets
    /// TA_Tbl_TemporaryShiftAllocation and the overlap result is checked for null.
    /// </summary>
    protected void grdTemp_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {
        // The year must be numeric, and this handler has no catch.
        int year = Convert.ToInt32(((Label)grdTemp.Rows[e.RowIndex].FindControl("lblYear")).Text);
        // The localized month is mapped back to English for CheckDays and CheckMnoth.
        String month = GetEnglishMonthName(Convert.ToString(((Label)grdTemp.Rows[e.RowIndex].FindControl("lblMonth")).Text));
        String Empautoid = Convert.ToString(((Label)grdTemp.Rows[e.RowIndex].FindControl("lbl_EmpId")).Text);


        DataSet ds = objShiftAllocation.EmployeeInformation(Empautoid);
        // Rows[0] is read without a check, so an unknown auto id throws.
        String EmpID = ds.Tables[0].Rows[0]["Employee_Id"].ToString();
        // An unrecognized month gives total 0, so no day is collected and the UPDATE text stays
        // empty.
        int total = CheckDays(year, month);
        int MonthCode = CheckMnoth(month);
        bool rowUpdated = false;
        string[] Timings = new string[31];

        // Day i goes into Timings[i - 1]. An empty label gives "", so that day is left out of the
        // update.
        for (int i = 1; i <= total; i++)
        {
            DropDownList ddl = (DropDownList)grdTemp.Rows[e.RowIndex].FindControl("ddlDay" + i + "Shift");
            int i1 = i - 1;
            if (ddl != null)
            {
                if ((grdTemp.Rows[e.RowIndex].FindControl("lblDay" + i + "Shift") as Label).Text != string.Empty)
                {
                    // The value is parsed and written back as an invariant integer, so -1 for Off
                    // stays -1.
                    Timings[i1] = Convert.ToInt32(ddl.SelectedValue, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
                }
                else
                {
                    Timings[i1] = "";
                }
            }

        }
        String dtTimeStartEnd = string.Empty;
        String dtTime = string.Empty;

        DateTime dtStartEnd;
        DateTime dtDate;
        int Minutues = 0;
        int Aminutues = 0;
        DateTime dtST;
        DateTime dtST1;
        DataSet dsShift = new DataSet();
        String strSO = string.Empty;
        DataSet dsSO;
        int intSO;

        DropDownList ddlShiftDay1;
        DropDownList ddlShiftDay2;
        String strBeforeShiftDay;
        String strAfterShiftDay;


        // This builds the first and last day of the edited month as text, then passes it through
        // the session date format so it can be parsed.
        dtTimeStartEnd = "01 -" + month.Substring(0, 3) + "-" + year;
        // Example: April 2024 gives total 30 and the texts "01 -Apr-2024" and "30-Apr-2024".
        dtTime = total + "-" + month.Substring(0, 3) + "-" + year;


        gstrDateFormat = Session["MDateFormat"].ToString();
        // The text is parsed with the current culture, formatted in the session format, then
        // converted back for the final parse.
        dtTimeStartEnd = objCommon.DateConvertion(gstrDateFormat, (DateTime.Parse(dtTimeStartEnd).ToString(gstrDateFormat, System.Globalization.CultureInfo.InvariantCulture)).ToString());
        dtTime = objCommon.DateConvertion(gstrDateFormat, (DateTime.Parse(dtTime).ToString(gstrDateFormat, System.Globalization.CultureInfo.InvariantCulture)).ToString());
        // These are the first and last day of the edited month, later handed to
        // ReprocessEmployeeData.
        dtStartEnd = DateTime.Parse(dtTimeStartEnd);
        dtDate = DateTime.Parse(dtTime);

        Minutues = 0;
        Aminutues = 0;
        dtST = dtStartEnd.AddDays(-1);
        dtST1 = dtDate.AddDays(1);
        dsShift = new DataSet();
        strSO = string.Empty;
        // strone collects the UPDATE text.
        String strone = string.Empty;

        // The temporary grid uses the same pairwise overlap rule as the permanent grid: day i+1 is
        // written only when it does not overlap with day i+2, and the last day is appended
        // unchecked.
        for (int i = 0; i < total; i++)
        {
            if ((i + 1) < total)
            {
                if ((Timings[i] != string.Empty) && (Timings[i + 1] != string.Empty))
                {
                    // Both ids of the pair go to the overlap check, -1 for Off days included.
                    dsSO = objShiftPatternOverLap.CheckShiftOverLapping(Convert.ToInt32(Timings[i]), Convert.ToInt32(Timings[i + 1]));

                    // A null result or an empty result skips both the red marking and the write
                    // for that day.
                    if ((dsSO != null) && (dsSO.Tables.Count > 0) && (dsSO.Tables[0].Rows.Count > 0))
                    {

                        intSO = Convert.ToInt32(dsSO.Tables[0].Rows[0]["ShiftOverLapping"]);
                        if (intSO > 0)
                        {
                            // Example: i = 9 marks Day10 and Day11 when their shifts overlap.
                            ddlShiftDay1 = (DropDownList)grdTemp.Rows[e.RowIndex].FindControl("ddlDay" + (i + 1) + "Shift");
                            ddlShiftDay2 = (DropDownList)grdTemp.Rows[e.RowIndex].FindControl("ddlDay" + (i + 2) + "Shift");
                            if ((ddlShiftDay1 != null) && (ddlShiftDay2 != null))
                            {
                                strBeforeShiftDay = Timings[i].ToString();
                                strAfterShiftDay = Timings[i + 1].ToString();
                                ddlShiftDay1.Items.FindByValue(strBeforeShiftDay).Attributes.Add("style", "background-color:Red");
                                ddlShiftDay2.Items.FindByValue(strAfterShiftDay).Attributes.Add("style", "background-color:Red");
                            }
                        }
                        else
                        {
                            if (strone == string.Empty)
                            {
                                strone = "UPDATE TA_Tbl_TemporaryShiftAllocation SET Day" + (i + 1) + "Shift = " + Timings[i];
                            }
                            else
                            {
                                strone = strone + ",Day" + (i + 1) + "Shift = " + Timings[i];
                            }
                        }
                    }
                }
                else if (Timings[i] != string.Empty)
                {
                    // Day i+1 is written without a check when day i+2 has no value.
                    strone = (strone == string.Empty ? "UPDATE TA_Tbl_TemporaryShiftAllocation SET Day" : strone + ",Day") + (i + 1) + "Shift = " + Timings[i];
                }
            }
            else if ((i + 1) == total)
            {
                // The last day of the month is appended without a check.
                if (Timings[i] != string.Empty)
                    strone = (strone == string.Empty ? "UPDATE TA_Tbl_TemporaryShiftAllocation SET Day" : strone + ",Day") + (i + 1) + "Shift = " + Timings[i];
            }

        }

        if (strone != string.Empty)
        {
            // Example: year 2024 and April give " AND Year = 2024 AND Month = 4" after the quoted
            // Employee_Id.
            strone = strone + " WHERE EmployeeId  = " + "('" + EmpID.Replace("'", "''") + "') AND Year = " + year + " AND Month = " + MonthCode;            
        }

        // This writes the update to the temporary allocation table and then reprocesses attendance
        // for the first to last day of the edited month.
        objShiftAllocation.UpdateShiftAllocation(strone);

        objShiftAllocation.ReprocessEmployeeData(dtStartEnd, dtDate, Empautoid.ToString());
        // The grid leaves edit mode and is rebuilt from a fresh query.
        grdTemp.EditIndex = -1;
        grdTemp.DataSource = TempShift();
        grdTemp.DataBind();
    }

    /// <summary>
    /// This returns the number of days in an English-named month, with 29 for February in a leap
    /// year. An unknown name returns 0. Year 0 is treated as not a leap year.
    /// </summary>
    public int CheckDays(int Year, string Month)
    {
        int total = 0;
        // Example: 2024 is a leap year, so February gives 29, while 1900 is not, so it gives 28. A
        // negative year passes this guard, and IsLeapYear then throws.
        if (Year != 0 && DateTime.IsLeapYear(Year))
        {
            switch (Month)
            {
                case "January":
                    total = 31;
                    break;
                case "February":
                    total = 29;
                    break;
                case "March":
                    total = 31;
                    break;
                case "April":
                    total = 30;
                    break;
                case "May":
                    total = 31;
                    break;
                case "June":
                    total = 30;
                    break;
                case "July":
                    total = 31;
                    break;
                case "August":
                    total = 31;
                    break;
                case "September":
                    total = 30;
                    break;
                case "October":
                    total = 31;
                    break;
                case "November":
                    total = 30;
                    break;
                case "December":
                    total = 31;
                    break;
                default:
                    break;
            }
        }
        else
        {
            // Year 0 also lands in this branch.
            switch (Month)
            {
                case "January":
                    total = 31;
                    break;
                case "February":
                    total = 28;
                    break;
                case "March":
                    total = 31;
                    break;
                case "April":
                    total = 30;
                    break;
                case "May":
                    total = 31;
                    break;
                case "June":
                    total = 30;
                    break;
                case "July":
                    total = 31;
                    break;
                case "August":
                    total = 31;
                    break;
                case "September":
                    total = 30;
                    break;
                case "October":
                    total = 31;
                    break;
                case "November":
                    total = 30;
                    break;
                case "December":
                    total = 31;
                    break;
                default:
                    break;
            }
        }
        return total;
    }

    /// <summary>
    /// Maps a month label back to its en-US name by trying each month from 1 to 12 against both the
    /// English name and its resource text. The first match wins, and unknown text comes back
    /// unchanged, so CheckDays then returns 0. Example: a label showing the resource text for
    /// "March" returns "March".
    /// </summary>
    private string GetEnglishMonthName(string month)
    {
        DateTimeFormatInfo info = new CultureInfo("en-US", true).DateTimeFormat;
        for (int m = 1; m <= 12; m++)
        {
            string name = info.GetMonthName(m);
            // The resource key is the English month name itself, the same key RowDataBound used to
            // localize the label. The == comparison is exact, case included.
            if (month == name || month == rm.GetString(name, ci))
            {
                return name;
            }
        }
        return month;
    }

    /// <summary>
    /// This maps an English month name to 1 to 12. Any other text returns 0, and that value goes
    /// into the UPDATE's Month filter.
    /// </summary>
    public int CheckMnoth(string Month)
    {
        int total = 0;
        // Example: "March" gives 3, but the resource text for March gives 0 unless it is mapped
        // first, so the update handlers call GetEnglishMonthName before this.
        switch (Month)
        {
            case "January":
                total = 1;
                break;
            case "February":
                total = 2;
                break;
            case "March":
                total = 3;
                break;
            case "April":
                total = 4;
                break;
            case "May":
                total = 5;
                break;
            case "June":
                total = 6;
                break;
            case "July":
                total = 7;
                break;
            case "August":
                total = 8;
                break;
            case "September":
                total = 9;
                break;
            case "October":
                total = 10;
                break;
            case "November":
                total = 11;
                break;
            case "December":
                total = 12;
                break;
            default:
                break;
        }

        return total;
    }

    /// <summary>
    /// This runs the permanent report again using the filters saved in Session by
    /// fillShiftAllocationDetails and converts it the same way: From/To day trimming, short names,
    /// and English month names. Religion is read from the live dropdown and not from Session.
    /// </summary>
    public DataSet ParmanentShift()
    {
        DataSet dsEmployee = new DataSet();
        // EmpAutoID follows the same ReportsBasedOn rule as the fill methods.
        int EmpAutoID = 0;
        if (Session["ReportsBasedOn"] != null)
        {
            if (Session["ReportsBasedOn"].ToString() == "False")
            {
                EmpAutoID = 0;
            }
            else
            {
                EmpAutoID = Convert.ToInt32(Session["EmpAutoID"]);
            }
        }

        // GradeLevel must still be in Session. Category, type and parent are converted back from
        // the values the fill stored.
        dsEmployee = rptEmp.SelectShiftAllocationReport(Convert.ToString(Session["dtFrom"]), Convert.ToString(Session["dtTo"]), Convert.ToString(Session["employeeName"]), Convert.ToString(Session["Level"]), Convert.ToString(Session["EmpId"]), Convert.ToInt32(Session["employeeCategory"]), Convert.ToInt32(Session["employeeType"]), Convert.ToString(Session["UserGroupName"]), Session["GradeLevel"].ToString(), Convert.ToString(Session["strSwipeCard"]), Convert.ToInt16(Session["EmpParent"]), 0, "Both", Convert.ToInt32(ddlReligion.SelectedValue), EmpAutoID);
        DataTable dtSource = new DataTable();

        // An empty result sets checkRowsExist to false and returns the raw set without converting
        // it.
        if (dsEmployee.Tables["Table"] == null || dsEmployee.Tables["Table"].Rows.Count == 0)
        {
            checkRowsExist = false;
            return dsEmployee;
        }

        // The Session dates have already been converted to the parseable form, so no format
        // conversion is done again here.
        strFromdate = Convert.ToString(Session["dtFrom"]);
        
        // A blank From or To date saved in Session makes Parse throw. This method has no catch, so
        // the exception leaves the calling grid event.
        int intFromDateday = DateTime.Parse(strFromdate).Day;
        int intFromDatemon = DateTime.Parse(strFromdate).Month;
        int intFromDateYear = DateTime.Parse(strFromdate).Year;

        strTodate = Convert.ToString(Session["dtTo"]);
        
        int intToDateMon = DateTime.Parse(strTodate).Month;
        int intToDateday = DateTime.Parse(strTodate).Day;
        int intToDateYear = DateTime.Parse(strTodate).Year;


        int intRow = 0;

        // This overwrites the field, which RowDataBound replaces again during the bind that
        // follows.
        dtShiftShortName = rptEmp.GetShiftShortName();



        //Create New Table
        for (int iRow = 0; iRow <= dsEmployee.Tables[0].Columns.Count - 4; iRow++)
        {
            if (iRow == 0)
            {
                dtSource.Columns.Add("Employee_FirstName");
            }
            else if (iRow == 1)
            {
                dtSource.Columns.Add("Employee_Id");
            }
            else if (iRow == 2)
            {
                dtSource.Columns.Add("Year");
            }
            else if (iRow == 3)
            {
                dtSource.Columns.Add("Month");
            }
            else
            {
                dtSource.Columns.Add("Day" + (iRow - 3) + "Shift".ToString());
            }
        }

       

        // One display row is made per raw row, with cells copied by position.
        foreach (DataRow dr in dsEmployee.Tables[0].Rows)
        {

            intRow++;
            dtSource.Rows.Add();
            for (int val = 0; val <= dsEmployee.Tables[0].Columns.Count - 4; val++)
            {
                // The row for the From date's month starts at the From day. Example: From day 15
                // gives val = 18.
                if (val == 4)
                {
                    if (Convert.ToInt32(dr["Month"]) == intFromDatemon)
                    {
                        if (Convert.ToInt32(dr["Year"]) == intFromDateYear)
                        {
                            val = intFromDateday + 3;
                        }
                    }
                }


                // Ids become short names, and -1 becomes "Off" only while the short-name table has
                // rows.
                if (val > 3)
                {
                    foreach (DataRow drShortName in dtShiftShortName.Rows)
                    {
                        if (dr[val].ToString() == drShortName["Shift_Id"].ToString())
                        {
                            dtSource.Rows[intRow - 1][val] = drShortName["Shift_ShortName"];

                        }
                        else if (dr[val].ToString() == "-1")
                        {
                            dtSource.Rows[intRow - 1][val] = "Off";
                        }
                    }
                }
                else
                {
                    if (val == 3)
                    {
                        Object objMonth;
                        DateTimeFormatInfo info = new CultureInfo("en-US", true).DateTimeFormat;
                        // The month number becomes its en-US name. A value outside 1 to 12 throws,
                        // and there is no catch here.
                        objMonth = info.GetMonthName(Convert.ToInt32(dr[val].ToString()));
                        dtSource.Rows[intRow - 1][val] = objMonth;
                    }
                    else
                    {
                        dtSource.Rows[intRow - 1][val] = dr[val];
                    }
                }

                // The row for the To date's month stops after the To day.
                if (intToDateday + 3 == val)
                {
                    if (Convert.ToInt32(dr["Month"]) == intToDateMon)
                    {
                        if (Convert.ToInt32(dr["Year"]) == intToDateYear)
                        {
                            // This ends the row after the To day.
                            val = dsEmployee.Tables[0].Columns.Count;
                        }
                    }
                }

            }

        }



        // The display table replaces the raw one, so Tables[0] is what the grid binds.
        dsEmployee.Tables.Remove("Table");
        dsEmployee.Tables.Add(dtSource);


        return dsEmployee;
    }
    /// <summary>
    /// This runs the temporary report again from the Session filters, with the same conversion as
    /// ParmanentShift.
    /// </summary>
    public DataSet TempShift()
    {
        DataSet dsEmployee = new DataSet();
        // The same ReportsBasedOn rule as the fill methods applies.
        int EmpAutoID = 0;
        if (Session["ReportsBasedOn"] != null)
        {
            if (Session["ReportsBasedOn"].ToString() == "False")
            {
                EmpAutoID = 0;
            }
            else
            {
                EmpAutoID = Convert.ToInt32(Session["EmpAutoID"]);
            }
        }

        // Religion is read from the live dropdown, while the other filters come from Session.
        dsEmployee = rptEmp.SelectTempShiftAllocationReport(Convert.ToString(Session["dtFrom"]), Convert.ToString(Session["dtTo"]), Convert.ToString(Session["employeeName"]), Convert.ToString(Session["Level"]), Convert.ToString(Session["EmpId"]), Convert.ToInt32(Session["employeeCategory"]), Convert.ToInt32(Session["employeeType"]), Convert.ToString(Session["UserGroupName"]), Session["GradeLevel"].ToString(), Convert.ToString(Session["strSwipeCard"]), Convert.ToInt16(Session["EmpParent"]), 0, "Both", Convert.ToInt32(ddlReligion.SelectedValue), EmpAutoID);
        DataTable dtSource = new DataTable();

        // An empty result sets checkRowsExistInTemp to false and returns the raw set without
        // converting it.
        if (dsEmployee.Tables["Table"] == null || dsEmployee.Tables["Table"].Rows.Count == 0)
        {
            checkRowsExistInTemp = false;
            return dsEmployee;
        }

        // The Session dates are already converted, so a blank one makes Parse throw, with no
        // catch.
        strFromdate = Convert.ToString(Session["dtFrom"]);

        int intFromDateday = DateTime.Parse(strFromdate).Day;
        int intFromDatemon = DateTime.Parse(strFromdate).Month;
        int intFromDateYear = DateTime.Parse(strFromdate).Year;

        strTodate = Convert.ToString(Session["dtTo"]);
        
        int intToDateMon = DateTime.Parse(strTodate).Month;
        int intToDateday = DateTime.Parse(strTodate).Day;
        int intToDateYear = DateTime.Parse(strTodate).Year;

        int intRow = 0;



        // Because this table is local, the field keeps its value.
        DataTable dtShiftShortName = new DataTable();
        dtShiftShortName = rptEmp.GetShiftShortName();

        //Create New Table
        for (int iRow = 0; iRow <= dsEmployee.Tables[0].Columns.Count - 4; iRow++)
        {
            if (iRow == 0)
            {
                 dtSource.Columns.Add("Employee_FirstName");
            }
            else if (iRow == 1)
            {
                dtSource.Columns.Add("Employee_Id");
            }
            else if (iRow == 2)
            {
                dtSource.Columns.Add("Year");
            }
            else if (iRow == 3)
            {
                dtSource.Columns.Add("Month");
            }
            else
            {
                dtSource.Columns.Add("Day" + (iRow - 3) + "Shift".ToString());
            }
        }



        foreach (DataRow dr in dsEmployee.Tables[0].Rows)
        {

            intRow++;
            dtSource.Rows.Add();
            // This skips days before the From date and after the To date within their matching
            // months, leaving those cells empty.
            for (int val = 0; val <= dsEmployee.Tables[0].Columns.Count - 4; val++)
            {
                if (val == 4)
                {
                    if (Convert.ToInt32(dr["Month"]) == intFromDatemon)
                    {
                        if (Convert.ToInt32(dr["Year"]) == intFromDateYear)
                        {
                            val = intFromDateday + 3;
                        }
                    }
                }


                if (val > 3)
                {
                    foreach (DataRow drShortName in dtShiftShortName.Rows)
                    {
                        // -1 becomes "Off" only when the short-name table has rows.
                        if (dr[val].ToString() == drShortName["Shift_Id"].ToString())
                        {
                            dtSource.Rows[intRow - 1][val] = drShortName["Shift_ShortName"];

                        }
                        else if (dr[val].ToString() == "-1")
                        {
                            dtSource.Rows[intRow - 1][val] = "Off";
                        }
                    }
                }
                else
                {
                    if (val == 3)
                    {
                        Object objMonth;
                        DateTimeFormatInfo info = new CultureInfo("en-US", true).DateTimeFormat;
                        // The month number becomes its en-US name, and a value outside 1 to 12
                        // throws.
                        objMonth = info.GetMonthName(Convert.ToInt32(dr[val].ToString()));
                        dtSource.Rows[intRow - 1][val] = objMonth;
                    }
                    else
                    {
                        dtSource.Rows[intRow - 1][val] = dr[val];
                    }
                }

                if (intToDateday + 3 == val)
                {
                    if (Convert.ToInt32(dr["Month"]) == intToDateMon)
                    {
                        if (Convert.ToInt32(dr["Year"]) == intToDateYear)
                        {
                            val = dsEmployee.Tables[0].Columns.Count;
                        }
                    }
                }

            }

        }



        // The raw table is replaced, so Tables[0] is the display table the grid binds.
        dsEmployee.Tables.Remove("Table");
        dsEmployee.Tables.Add(dtSource);


        return dsEmployee;
    }
    
    /// <summary>
    /// This binds the religion list. Its selected value is sent as an integer to every report
    /// query.
    /// </summary>
    private void BindingReligion()
    {
        DataSet ds = new DataSet();
        ds = objEmployee.SelectReligion();
        // A null result skips the binding, and the list keeps its markup items.
        if (ds != null)
        {
            // Tables[0] is read without a table-count check.
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddlReligion.DataSource = ds;
                ddlReligion.DataTextField = "Name";
                // Id must be numeric, because each report call converts it with Convert.ToInt32.
                ddlReligion.DataValueField = "Id";
                ddlReligion.DataBind();
            }
            ds.Dispose();
        }

        // Unlike the category and type lists, this tooltip loop sits outside the null check, so
        // markup items get titles even when the query returns null.
        foreach (ListItem item in ddlReligion.Items)
        {
            item.Attributes.Add("title", item.Text);
        }
    }

    /// <summary>
    /// Resources_AR switches every stylesheet to its right-to-left version. All other languages use
    /// the left-to-right files. The fonts file is the same for both.
    /// </summary>
    private void loadcss()
    {
        // This local ci shadows the field, so the field set in Page_Load is not changed here.
        System.Globalization.CultureInfo ci;
        string strPreferredCulture = Convert.ToString(Session["Session_ActiveLanguage"]);

        // rm is rebuilt with the same base name as in Page_Load and replaces the field's earlier
        // instance.
        rm = new System.Resources.ResourceManager(strPreferredCulture,
                                      System.Reflection.Assembly.Load("App_GlobalResources"));

        ci = Thread.CurrentThread.CurrentCulture;

        
        // The dir attribute on the html element uses the same Direction resource value that
        // Page_Load puts into the form's style.
        htmlShiftViewPop.Attributes.Add("dir", rm.GetString("Direction", ci));
        
        // The match is exact, so any other language value, an empty one included, takes the
        // left-to-right files.
        if (strPreferredCulture == "Resources.Resource_AR")
        {
            stylebootstrap.Href = "../bootstrap/css/bootstrap-rtl.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome-rtl.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min-rtl.css";
            stylecustom.Href = "../dist/css/custom-rtl.css";
            stylefonts.Href = "../dist/css/fonts.css";
            styledatepicker3.Href = "../plugins/datepicker/datepicker3-rtl.css";
            styledaterangepicker.Href = "../plugins/daterangepicker/daterangepicker-bs3-rtl.css";
            styleProgressBar.Href = "../css/ProgressBar-rtl.css";
            styleselect2.Href = "../plugins/select2/select2.min-rtl.css";
            styleAutocomp.Href = "../bootstrap/css/autoCompleteNew-rtl.css";
        }
        else
        {
            stylebootstrap.Href = "../bootstrap/css/bootstrap.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min.css";
            stylecustom.Href = "../dist/css/custom.css";
            stylefonts.Href = "../dist/css/fonts.css";
            styledatepicker3.Href = "../plugins/datepicker/datepicker3.css";
            styledaterangepicker.Href = "../plugins/daterangepicker/daterangepicker-bs3.css";
            styleProgressBar.Href = "../css/ProgressBar.css";
            styleselect2.Href = "../plugins/select2/select2.min.css";
            styleAutocomp.Href = "../bootstrap/css/autoCompleteNew.css";
        }
    }
    
}
