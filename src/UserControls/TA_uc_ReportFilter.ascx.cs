/*
 * Builds a report filter with employee fields, category, type, designation and gender lists, a
 * from/to date range and a chain of organisation-level drop-downs. Page_Load rebuilds the level
 * drop-downs on every request, with IDs "1" to "N", where N is the number of parent-level rows for
 * the deepest level. Choosing a value in one level list refills the next list from dsLevels rows
 * whose ParentId matches, resets every list after it to "Select", and records the chosen level in
 * Session["parentLevelId"]. The date boxes get defaults on the first request, and three server
 * validators check the range, each showing a localized alert when its check fails.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using System.Threading;
using System.Globalization;
using System.Resources;
using System.Reflection;

public class UserControls_TA_uc_ReportFilter : System.Web.UI.UserControl
{
    protected HiddenField Hidden1;
    protected Label lblEmpSwipe;
    protected TextBox txtSwipeCard;
    protected AjaxControlToolkit.AutoCompleteExtender acSwipeCardNo;
    protected Label lblEmployeeName;
    protected TextBox txtEmployeeName;
    protected Label lblEmployeeId;
    protected TextBox txtEmpId;
    protected System.Web.UI.HtmlControls.HtmlTableRow trEmployeenameId;
    protected Label lblEmpCategory;
    protected DropDownList ddlEmpCatagory;
    protected Label lblEmpType;
    protected DropDownList ddlEmpType;
    protected System.Web.UI.HtmlControls.HtmlTableRow trEmployeeCategoryType;
    protected Label lblDesignation;
    protected DropDownList ddlDesignation;
    protected Label lblGender;
    protected DropDownList ddlGender;
    protected System.Web.UI.HtmlControls.HtmlTableRow trEmployeeDesGender;
    protected Label lblFrom;
    protected TextBox txtFromDate;
    protected CustomValidator cus_FromDate;
    protected RequiredFieldValidator reqFromDate;
    protected Label lblTo;
    protected TextBox txtToDate;
    protected CustomValidator cus_ToDate;
    protected CustomValidator cus_ComToDate;
    protected RequiredFieldValidator reqToDate;
    protected Panel pnlLevel;
    protected System.Web.UI.HtmlControls.HtmlGenericControl divEmployeeDetails;

    /// <summary>
    /// Created on each request from the session's active language name and used for every label,
    /// error message and "Select" item.
    /// </summary>
    private ResourceManager rm;
    private CultureInfo ci;
    /// <summary>
    /// strFromdate and strTodate hold the box dates after DateConvertion with the session's
    /// MDateFormat; Page_Load sets them and each validator sets them again.
    /// </summary>
    private string strFromdate;
    private string gstrDateFormat;
    private string strTodate;

    cls_Common objCommon = new cls_Common();
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    cls_master_levels class1 = new cls_master_levels();
    /// <summary>
    /// Organisation levels visible to the session's user group; filled only when
    /// Session["UserGroupName"] is set. Its first table is filtered by ParentId to feed each level
    /// list.
    /// </summary>
    DataSet dsLevels = new DataSet();
    /// <summary>
    /// Number of level drop-downs; stays 0 when GetParentLevels returns no rows, so no level lists
    /// are built.
    /// </summary>
    int TotalLevelCount = 0;
    EmployeeEventData objEmployee = new EmployeeEventData();
    int intIndividualUser = 0;

    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)this.Context.ApplicationInstance; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        string strCultureName = System.Convert.ToString(Session["Session_ActiveLanguage"]);
        // The resources are read from the App_GlobalResources assembly, with the session language
        // string used as the base name.
        rm = new ResourceManager(strCultureName, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        LoadStrings(ci);
        if (Session["UserGroupName"] != null)
        {
            // The zeros and the session's LevelRights are passed as they stand; the result
            // supplies the id, name and ParentId columns read later.
            dsLevels = class1.getOrgLevelUpdated(0, System.Convert.ToString(Session["LevelRights"]), 0, System.Convert.ToString(Session["UserGroupName"]));              
        }

        int MaxLevel = 0;
        MaxLevel = class1.getMaxLevel();

        DataSet dsParentLevels = new DataSet();
        // The two calls are made in this order, and the rows read on the next line give one level
        // name per drop-down.
        objCommon.GetParentLevels_FromLevelID(MaxLevel);
        dsParentLevels = objCommon.GetParentLevels();
        if (dsParentLevels.Tables[0].Rows.Count > 0)
        {
            TotalLevelCount = dsParentLevels.Tables[0].Rows.Count;
        }

        // Dynamic controls must be added again on every request, postbacks included, or their view
        // state and SelectedIndexChanged events are lost. Clearing first keeps them from doubling.
        pnlLevel.Controls.Clear();
        for (int i = 1; i <= TotalLevelCount; i++)
        {
            Literal newLit = new Literal();

            // Two levels share a table row. With 3 levels, i=1 opens a row and closes its cell,
            // i=2 closes the row, and i=3 opens a new row that the padding after the loop closes.
            if ((i % 2) == 1)
            {
                newLit.Text = "<tr>";
            }
            else
            {
                newLit.Text = "";
            }


            pnlLevel.Controls.Add(newLit);

            Label lbl = new Label();

            // The label's text closes the name cell and opens the cell that the drop-down is added
            // into.
            lbl.Text = "<td class='td'>" + dsParentLevels.Tables[0].Rows[i - 1]["LevelName"].ToString() + " : </td><td class='td'>";
            lbl.Width = 129;
            pnlLevel.Controls.Add(lbl);

            // The ID is the level's position as a string; OnSelectedIndexChanged parses it back to
            // find the lists after it.
            CreateDropDownList(System.Convert.ToString(i), i);

            if ((i % 2) == 0)
            {
                Literal newLit1 = new Literal();
                newLit1.Text = "</td></tr>";
                pnlLevel.Controls.Add(newLit1);
            }

            else
            {
                Literal newLit1 = new Literal();
                newLit1.Text = "</td>";
                pnlLevel.Controls.Add(newLit1);

            }

        }
        
        // An odd count leaves the last row with only one pair of cells, so two empty cells are
        // added and the row is closed.
        if ((TotalLevelCount % 2) == 1)
        {
            Literal newLit2 = new Literal();
            newLit2.Text = "<td class='td'></td><td class='td'></td></tr>";
            pnlLevel.Controls.Add(newLit2);
        }


        if (!IsPostBack)
        {
            intIndividualUser = objCheckUser.CheckIndividualUser(Convert.ToString(Session["UserGroupName"]));
            // Individual users get no category/type, designation/gender or name/id rows.
            if (intIndividualUser >= 1)
            {
                trEmployeeCategoryType.Visible = false;
                trEmployeeDesGender.Visible = false;
                trEmployeenameId.Visible = false;                 
            }
            BindingEmployeeCategoryandType();
            FillDesignation();
            // Attributes on ListItems are not kept in view state, so this handler adds the title
            // tooltips again just before rendering. It is attached only on the first request.
            ddlDesignation.PreRender += new EventHandler(LB_PreRender);
            Hidden1.Value = Convert.ToString(Session["IDateFormat"]);
            // Default range runs from the start of the current month to today, both shown in the
            // session's MDateFormat.
            txtFromDate.Text = Convert.ToDateTime(objCommon.CurrentMonthStartDate()).ToString(Session["MDateFormat"].ToString());
            txtToDate.Text = Convert.ToDateTime(Convert.ToDateTime(System.DateTime.Now.ToShortDateString())).ToString(Session["MDateFormat"].ToString());
        }

        // Runs on every request, so the converted strings follow the values that were posted.
        gstrDateFormat = Session["MDateFormat"].ToString();
        strFromdate = txtFromDate.Text;
        strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
        strTodate = txtToDate.Text;
        strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);

    }

    private void LoadStrings(CultureInfo ci)
    {
        lblEmployeeName.Text = rm.GetString("email_EmployeeName", ci);
        lblEmployeeId.Text = rm.GetString("email_EmployeeId", ci);
        lblFrom.Text = rm.GetString("email_FromDate", ci);
        lblTo.Text = rm.GetString("email_ToDate", ci);
        lblEmpSwipe.Text = rm.GetString("TerminalDataType_Card_No", ci);
        reqFromDate.ErrorMessage = rm.GetString("Alert_PleaseselectFromDate", ci);
        reqToDate.ErrorMessage = rm.GetString("Alert_PleaseselectToDate", ci);
        lblDesignation.Text = rm.GetString("EmployeeMaster_Designation", ci);
        lblGender.Text = rm.GetString("EmployeeMaster_Gender", ci);
        lblEmpCategory.Text = rm.GetString("Master_Category", ci);
        lblEmpType.Text = rm.GetString("Master_Type", ci);
        // Relies on each list already holding a first item from the markup.
        ddlEmpCatagory.Items[0].Text = rm.GetString("Select", ci);
        ddlEmpType.Items[0].Text = rm.GetString("Select", ci);
    }

    private void BindingEmployeeCategoryandType()
    {
        System.Data.DataSet dsCategoryDetails = new System.Data.DataSet();
        // Each list is bound only when the first table has rows; otherwise the items from the
        // markup stay. Every item then gets a title tooltip showing its text.
        dsCategoryDetails = objEmployee.SelectCategoryDetailsEmployee("");
        if (dsCategoryDetails != null)
        {
            if (dsCategoryDetails.Tables[0].Rows.Count > 0)
            {
               
                this.ddlEmpCatagory.DataSource = dsCategoryDetails;
                this.ddlEmpCatagory.DataTextField = "CategoryName";
                this.ddlEmpCatagory.DataValueField = "CategoryId";
                this.ddlEmpCatagory.DataBind();
            }
            // Disposal comes after DataBind, which has already copied the rows into the list
            // items.
            dsCategoryDetails.Dispose();
                foreach (ListItem item in ddlEmpCatagory.Items)
            {
               
                item.Attributes.Add("title", item.Text);
            }
        }
        
        System.Data.DataSet dsTypeDetails = new System.Data.DataSet();
        dsTypeDetails = objEmployee.SelectTypeDetailsEmployee("");
        if (dsTypeDetails != null)
        {
            if (dsTypeDetails.Tables[0].Rows.Count > 0)
            {
                this.ddlEmpType.DataSource = dsTypeDetails;
                this.ddlEmpType.DataTextField = "TypeName";
                this.ddlEmpType.DataValueField = "TypeId";
                this.ddlEmpType.DataBind();
            }
            dsTypeDetails.Dispose();
            foreach (ListItem item in ddlEmpType.Items)
            {
                
                item.Attributes.Add("title", item.Text);
            }
        }
    }

    /// <summary>
    /// Binds designations by TitleId and TitleName, then adds tooltips; unlike the category and
    /// type lists, no "Select" text is set here.
    /// </summary>
    private void FillDesignation()
    {
        DataSet ds = new DataSet();
        ds = objEmployee.select_CommonDesignation();
        if (ds != null)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                this.ddlDesignation.DataSource = ds;
                this.ddlDesignation.DataTextField = "TitleName";
                this.ddlDesignation.DataValueField = "TitleId";
                this.ddlDesignation.DataBind();
            }
            ds.Dispose();
            foreach (ListItem item in ddlDesignation.Items)
            {
               
                item.Attributes.Add("title", item.Text);
            }
        }
    }

    private void LB_PreRender(object sender, EventArgs e)
    {
        foreach (ListItem item in ddlDesignation.Items)
        {
            
            item.Attributes.Add("title", item.Text);
        }
    }
    #region FromDate and ToDate Validations
    /// <summary>
    /// The from date must not be after today. With today the 10th, a from date of the 12th gives 2
    /// days and fails, while the 10th gives 0 and passes. Any conversion or parse error fails
    /// without an alert.
    /// </summary>
    public void ValidateFromDate(object s, ServerValidateEventArgs e)
    {
        try
        {
            strFromdate = txtFromDate.Text;
            gstrDateFormat = Session["MDateFormat"].ToString();
            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
            DateTime strtoday = Convert.ToDateTime(DateTime.Today.Date);
            DateTime strfromdate = DateTime.Parse(strFromdate);
            TimeSpan objtimespan = strfromdate.Subtract(strtoday);
            int tituserdays = objtimespan.Days;
            if (tituserdays <= 0)
            {
                e.IsValid = true;
            }
            else
            {
                // All three validators register under the key "Alert", and ScriptManager ignores a
                // second script with the same type and key, so only the first failing validator's
                // alert appears in a postback.
                ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + rm.GetString("Alert_EnterValidFromDate", ci) + "');", true);
                e.IsValid = false;
            }
        }
        catch
        {
            e.IsValid = false;
        }
    }

    /// <summary>
    /// Same rule as ValidateFromDate, applied to the to date.
    /// </summary>
    public void ValidateToDate(object s, ServerValidateEventArgs e)
    {
        try
        {
            gstrDateFormat = Session["MDateFormat"].ToString();
            strTodate = txtToDate.Text;
            strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
            DateTime strtoday = Convert.ToDateTime(DateTime.Today.Date);
            DateTime strfromdate = DateTime.Parse(strTodate);
            TimeSpan obTimeSpan = strfromdate.Subtract(strtoday);
            int tottodays = obTimeSpan.Days;
            if (tottodays <= 0)
            {
                e.IsValid = true;
            }
            else
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + rm.GetString("Alert_EnterValidToDate", ci) + "');", true);
                e.IsValid = false;
            }
        }
        catch
        {
            e.IsValid = false;
        }
    }

    /// <summary>
    /// Passes when the to date is the same as or later than the from date. A from date of the 5th
    /// and a to date of the 3rd gives -2 and fails.
    /// </summary>
    public void CompareDate(object s, ServerValidateEventArgs e)
    {
        try
        {
            strFromdate = txtFromDate.Text;
            strTodate = txtToDate.Text;
            gstrDateFormat = Session["MDateFormat"].ToString();
            strTodate = objCommon.DateConvertion(gstrDateFormat, strTodate);
            strFromdate = objCommon.DateConvertion(gstrDateFormat, strFromdate);
            DateTime strtoday = DateTime.Parse(strTodate);
            DateTime strfromdate = DateTime.Parse(strFromdate);
            TimeSpan objtimespan = strtoday.Subtract(strfromdate);
            int tottodays = objtimespan.Days;
            if (tottodays >= 0)
            {
                e.IsValid = true;
            }
            else
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + rm.GetString("Msg_SelectvaliddatecomparewithFromdate", ci) + "');", true);
                e.IsValid = false;
            }
        }
        catch
        {
            e.IsValid = false;
        }
    }
    #endregion


    #region Employee Level Drop Down List


    /// <summary>
    /// Only level 1 is bound here, to rows with ParentId 0; deeper lists start with just "Select"
    /// and are filled by LoadDropDown.
    /// </summary>
    private void CreateDropDownList(string ID, int Count)
    {
        DropDownList dl = new DropDownList();
        dl.ID = ID;

        if (Count == 1)
        {
            DataTable dtTopLevelData = new DataTable();
            // The filter is set on the shared DefaultView, which LoadDropDown filters again later.
            dsLevels.Tables[0].DefaultView.RowFilter = "ParentId = 0";
            dtTopLevelData = dsLevels.Tables[0].DefaultView.ToTable();
            dl.DataSource = dtTopLevelData;
            dl.DataValueField = "id";
            dl.DataTextField = "name";
            dl.DataBind();

        }
        // "Select" sits at index 0, so SelectedIndex 0 means no level is chosen; the item's value
        // is the same as its text.
        dl.Items.Insert(0, rm.GetString("Select", ci));

        dl.CssClass = "dlist";
        dl.Width = 185;
        // Each change posts back so that OnSelectedIndexChanged can refill the lists after this
        // one.
        dl.AutoPostBack = true;
        dl.SelectedIndexChanged += new EventHandler(OnSelectedIndexChanged);
        this.pnlLevel.Controls.Add(dl);
        Literal newliT = new Literal();
        newliT.Text = "&nbsp;&nbsp;";
        pnlLevel.Controls.Add(newliT);
        foreach (ListItem item in dl.Items)
        {
            item.Attributes.Add("title", item.Text);
        }
    }

    protected void OnSelectedIndexChanged(object sender, EventArgs e)
    {
        DropDownList dl = (DropDownList)sender;
        string ID = dl.ID;

        // A real level stores its id and fills the next list; "Select" passes -1 so LoadDropDown
        // resets the lists after this one.
        if (dl.SelectedIndex != 0)
        {
            int SelectedLevelID = Convert.ToInt32(dl.SelectedValue);
            Session["parentLevelId"] = SelectedLevelID;
            LoadDropDown(Convert.ToInt32(ID), SelectedLevelID);
        }
        else
        {
            LoadDropDown(Convert.ToInt32(ID), -1);
        }
    }

    /// <summary>
    /// With 4 levels and id 7 chosen in list "2", list "3" gets the rows whose ParentId is 7 plus
    /// "Select", and list "4" is cleared. If "Select" is chosen in list "2", lists "3" and "4" are
    /// cleared instead and the parent falls back to list "1".
    /// </summary>
    private void LoadDropDown(int DropDownId, int SelectedLevel)
    {
        if (SelectedLevel != -1)
        {
            DropDownList dlFirst = (DropDownList)pnlLevel.FindControl(Convert.ToString(DropDownId + 1));

            if (dlFirst != null)
            {
                dlFirst.Items.Clear();
                DataTable dtTopLevelData = new DataTable();
                dsLevels.Tables[0].DefaultView.RowFilter = "ParentId = " + SelectedLevel;
                dtTopLevelData = dsLevels.Tables[0].DefaultView.ToTable();
                dlFirst.DataSource = dtTopLevelData;
                dlFirst.DataTextField = "name";
                dlFirst.DataValueField = "id";
                dlFirst.DataBind();
                dlFirst.Items.Insert(0, rm.GetString("Select", ci));

                foreach (ListItem item in dlFirst.Items)
                {
                    item.Attributes.Add("title", item.Text);
                }
            }

            // Lists two or more steps away are reset because their old parent choice no longer
            // holds.
            for (int i = (DropDownId + 2); i <= TotalLevelCount; i++)
            {
                DropDownList dl = (DropDownList)pnlLevel.FindControl(Convert.ToString(i));

                if (dl != null)
                {
                    dl.Items.Clear();
                    dl.Items.Insert(0, rm.GetString("Select", ci));
                }

            }
        }
        else
        {
            for (int i = (DropDownId + 1); i <= TotalLevelCount; i++)
            {
                DropDownList dl = (DropDownList)pnlLevel.FindControl(Convert.ToString(i));

                if (dl != null)
                {
                    dl.Items.Clear();
                    dl.Items.Insert(0, rm.GetString("Select", ci));
                }

            }
            // Resets the stored parent to the previous list's value. For list "1" there is no list
            // "0", so it becomes 0; if the previous list shows "Select", that text is stored.
            DropDownList dlstrtSelectedLevel = (DropDownList)pnlLevel.FindControl(Convert.ToString(DropDownId - 1));
            if (dlstrtSelectedLevel != null)
            {
                Session["parentLevelId"] = dlstrtSelectedLevel.SelectedValue;
            }
            else
            {
                Session["parentLevelId"] = 0;
            }
        }
    }
    #endregion
}
