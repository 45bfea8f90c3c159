/*
 * Lets a user choose, per database table and per field, whether inserts, updates and deletes are
 * audited, and saves that choice. On the first load, BindingGridView flattens the table list and
 * each table's columns into one grid, with each table row followed by its field rows.
 * HideFieldLinkButton then collapses the field rows, AssignHiddenValue numbers each table group,
 * and GetAuditTrailInformation restores saved check states when settings already exist. The
 * checkbox handlers use those group numbers to keep a table's box and its field boxes in step, and
 * grv_AuditTrail_RowCommand expands or collapses a group. btnSave_Click walks the same groups,
 * stores every table and field setting, calls TriggerCreation with comma-separated field lists and
 * reloads the page.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Profile;
using System.Resources;
using System.Reflection;
using System.Globalization;
using System.Threading;
using System.Data.SqlClient;

/// <summary>
/// Every method here depends on one grid layout, read as Cells[1] table name, Cells[2] page name,
/// Cells[3] field name and Cells[4] label name. A table's field rows are the unbroken run of rows
/// after it whose Cells[1] reads "&amp;nbsp;". Changing the column order, or the order in which
/// BindingGridView adds rows, breaks every loop that scans forward from a table row.
/// </summary>
public class System_Settings_System_AuditTrail : Base.BasePage
{
    protected Label lbl_HeaderAuditTrail;
    protected SiteMapPath site;
    protected Label lblAuditTrailNotDefined;
    protected GridView grvAuditTrail;
    protected LinkButton btnSave;

    /// <summary>
    /// All reads and writes of audit settings, the live table and column lists, and trigger
    /// creation go through this one instance for the request.
    /// </summary>
    private AuditTrailEventData objAuditEvent = new AuditTrailEventData();
    private Cls_CheckUser objCheckUser = new Cls_CheckUser();
    /// <summary>
    /// Holds the privilege rows that UserRights reads; it is replaced on each call.
    /// </summary>
    private DataSet ds_Checkuser = new DataSet();
    private cls_Common objcommon = new cls_Common();


    #region "Properties"

    protected DefaultProfile Profile
    {
        get
        {
            return (DefaultProfile)Context.Profile;
        }
    }

    protected new ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)Context.ApplicationInstance;
        }
    }

    #endregion

    #region Member
    /// <summary>
    /// Set in Page_Load on every request, including postbacks, because a new page instance is
    /// created per request. LoadStrings and btnSave_Click read them and would fail if Page_Load had
    /// not set them first.
    /// </summary>
    private ResourceManager rm;
    private CultureInfo ci;
    #endregion

    /// <summary>
    /// Resources and user rights are set up on every request, while binding and restoring
    /// checkboxes happen only on the first load, so a postback does not overwrite the user's
    /// unsaved checkbox changes.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        //Check for module initialization.
        if (!Page.IsPostBack)
        {            
            base.CheckPages(0);
            objcommon.menu("Others", "78");
        }

        // The active language name from session is used as the resource base name, so each
        // language maps to its own resource set in the App_GlobalResources assembly.
        string strSessionActiveLanguage = Convert.ToString(this.Session["Session_ActiveLanguage"]);

        rm = new ResourceManager(strSessionActiveLanguage, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(this.Session["SiteMapProvider"]);
        LoadStrings(ci);

        // Runs on postbacks too, so view rights and the Save button's visibility are checked again
        // on every click.
        UserRights();
        if (!IsPostBack)
        {
            // When the user cancels, the confirm returns false, which stops the postback so
            // btnSave_Click never runs.
            btnSave.OnClientClick = "return confirm('" + rm.GetString("Alert_ConfirmSave", ci) + "');";
            bool blnBeforeSaved = objAuditEvent.IsAuditTrailBeforeSaved();
            // Restoring needs the grid already bound and grouped, so GetAuditTrailInformation runs
            // last. Without saved settings, every box stays at its freshly bound default.
            if (blnBeforeSaved.Equals(true))
            {
                BindingGridView();
                AssignHiddenValue();
                GetAuditTrailInformation();
            }
            else
            {
                BindingGridView();
                AssignHiddenValue();
            }
        }
    }

    #region "管理審計追蹤表格 Related Function"

    /// <summary>
    /// This function get the information about of Audit Trail and check the Checkboxes position
    /// </summary>
    private void GetAuditTrailInformation()
    {
        DataSet dsTables = new DataSet();
        DataSet dsField = new DataSet();
        // Get All Information
        dsTables = objAuditEvent.SelectAllAuditTableNames();
        DataSet ds = new DataSet();
        // Saved table settings are copied into a keyed table named "Tables" so that a DefaultView
        // filter on the name can find a table's saved TableID and Status.
        DataTable dtbTableID = new DataTable("Tables");
        dtbTableID.Columns.Add(new DataColumn("TableID", System.Type.GetType("System.Decimal")));
        dtbTableID.Columns.Add(new DataColumn("TableName", System.Type.GetType("System.String")));
        dtbTableID.Columns.Add(new DataColumn("Status", System.Type.GetType("System.Boolean")));

        foreach (DataRow drTableID in dsTables.Tables[0].Rows)
        {
            DataRow drNew = dtbTableID.NewRow();
            drNew.BeginEdit();
            drNew["TableID"] = drTableID["TableID"];
            drNew["TableName"] = drTableID["TableName"];
            drNew["Status"] = drTableID["Status"];
            drNew.EndEdit();
            dtbTableID.Rows.Add(drNew);
        }

        ds.Tables.Add(dtbTableID);
        DataColumn[] dTableIDkey = new DataColumn[1];
        dTableIDkey[0] = dtbTableID.Columns["TableID"];
        dtbTableID.PrimaryKey = dTableIDkey;

        // Saved field settings for every saved table are gathered into "Columns", with one
        // database call per saved table.
        DataTable dtbField = new DataTable("Columns");
        dtbField.Columns.Add(new DataColumn("FieldID", System.Type.GetType("System.Decimal")));
        dtbField.Columns.Add(new DataColumn("TableID", System.Type.GetType("System.Decimal")));
        dtbField.Columns.Add(new DataColumn("FieldName", System.Type.GetType("System.String")));
        dtbField.Columns.Add(new DataColumn("InsertBit", System.Type.GetType("System.Boolean")));
        dtbField.Columns.Add(new DataColumn("UpdateBit", System.Type.GetType("System.Boolean")));
        dtbField.Columns.Add(new DataColumn("DeleteBit", System.Type.GetType("System.Boolean")));
        dtbField.Columns.Add(new DataColumn("Status", System.Type.GetType("System.Boolean")));

        foreach (DataRow drTableSelectedRow in dsTables.Tables[0].Rows)
        {
            dsField = objAuditEvent.SelectAllAuditColumnNames(Convert.ToDecimal(drTableSelectedRow["TableID"]));
            foreach (DataRow drRows in dsField.Tables[0].Rows)
            {
                DataRow drNewRow = dtbField.NewRow();
                drNewRow.BeginEdit();
                drNewRow["FieldID"] = drRows["FieldID"];
                drNewRow["TableID"] = drRows["TableID"];
                drNewRow["FieldName"] = drRows["FieldName"];
                drNewRow["InsertBit"] = drRows["InsertBit"];
                drNewRow["UpdateBit"] = drRows["UpdateBit"];
                drNewRow["DeleteBit"] = drRows["DeleteBit"];
                drNewRow["Status"] = drRows["Status"];
                drNewRow.EndEdit();
                dtbField.Rows.Add(drNewRow);
            }
        }

        // The key is set after filling, so this assignment throws if any FieldID repeats across
        // the saved tables.
        DataColumn[] dkey = new DataColumn[1];
        dkey[0] = dtbField.Columns["FieldID"];
        dtbField.PrimaryKey = dkey;
        ds.Tables.Add(dtbField);
        DataColumn[] dForiegnkey = new DataColumn[1];
        dForiegnkey[0] = dtbField.Columns["TableID"];
        // Adding the relation checks existing data, so it throws if a saved field's TableID has no
        // row in "Tables".
        DataRelation dr = new DataRelation("ParentChild", dTableIDkey, dForiegnkey);
        dr.Nested = true;
        ds.Relations.Add(dr);
        //根据已经保存的设置，重置主从表CheckBox状态。
        foreach (GridViewRow gvr in this.grvAuditTrail.Rows)
        {
            int GridRowCount = this.grvAuditTrail.Rows.Count;
            // Only table rows start work here; their field rows are reached by the inner scan
            // below.
            if (this.grvAuditTrail.Rows[gvr.RowIndex].Cells[1].Text != "&nbsp;")
            {
                bool CheckboxTable = false;//主表查询结果标记
                string strTable = this.grvAuditTrail.Rows[gvr.RowIndex].Cells[1].Text;
                // Matching is by the grid's hidden table-name cell. A table that is in the grid
                // but was never saved gives Count 0, and its checkboxes are left untouched.
                ds.Tables["Tables"].DefaultView.RowFilter = "TableName = '" + strTable + "'";
                string strStatus = string.Empty;
                if (ds.Tables["Tables"].DefaultView.Count > 0)
                {
                    // Status is a Boolean column, so ToString gives "True" or "False". A null
                    // status gives an empty string and counts as not tracked.
                    strStatus = ds.Tables["Tables"].DefaultView[0]["Status"].ToString();//Audit_table_name表数据： 1：追踪，0：不追踪
                    if (strStatus.Contains("True"))//主表是追踪没打勾，置为打勾
                    {
                        int i = 0;
                        i = gvr.RowIndex + 1;
                        // Walks this table's field rows and stops at the next table row or at the
                        // end of the grid.
                        while (i < GridRowCount && this.grvAuditTrail.Rows[i].Cells[1].Text == "&nbsp;")
                        {
                            // The field filter built next reads TableID from the Tables view while
                            // it is still filtered to this table, which is why that filter is
                            // reset only after this loop ends.
                            string strLabelName = this.grvAuditTrail.Rows[i].Cells[3].Text;

                            // The field filter matches on TableID and FieldName. The
                            // first matching view row supplies the three bits.
                            ds.Tables["Columns"].DefaultView.RowFilter = "TableID = " + Convert.ToString(ds.Tables["Tables"].DefaultView[0]["TableID"], CultureInfo.InvariantCulture) + " AND FieldName = '" + strLabelName + "'";
                            // A grid field that has no saved setting is skipped: its boxes keep
                            // their bound state and it does not count toward the table box.
                            if (ds.Tables["Columns"].DefaultView.Count > 0)
                            {
                                string strInsert = string.Empty;
                                string strUpdate = string.Empty;
                                string strDelete = string.Empty;
                                string strBitInsert = ds.Tables["Columns"].DefaultView[0]["InsertBit"].ToString();
                                string strBitUpdate = ds.Tables["Columns"].DefaultView[0]["UpdateBit"].ToString();
                                string strBitDelete = ds.Tables["Columns"].DefaultView[0]["DeleteBit"].ToString();

                                // Each bit sets its box both ways, so the restore overwrites any
                                // earlier state. strInsert, strUpdate and strDelete only record
                                // whether any bit was set. Example: Insert True, Update False,
                                // Delete False checks the Insert box, clears the other two and
                                // later checks the table box.
                                if (strBitInsert.Contains("True"))
                                {
                                    strInsert = "t";
                                    CheckBox chkInsertDetail = (CheckBox)this.grvAuditTrail.Rows[i].FindControl("chkListInsertField");
                                    chkInsertDetail.Checked = true;
                                }
                                else
                                {
                                    CheckBox chkInsertDetail = (CheckBox)this.grvAuditTrail.Rows[i].FindControl("chkListInsertField");
                                    chkInsertDetail.Checked = false;
                                }

                                if (strBitUpdate.Contains("True"))
                                {
                                    strUpdate = "t";
                                    CheckBox chkUpdateDetail = (CheckBox)this.grvAuditTrail.Rows[i].FindControl("chkListUpdateField");
                                    chkUpdateDetail.Checked = true;
                                }
                                else
                                {
                                    CheckBox chkUpdateDetail = (CheckBox)this.grvAuditTrail.Rows[i].FindControl("chkListUpdateField");
                                    chkUpdateDetail.Checked = false;
                                }

                                if (strBitDelete.Contains("True"))
                                {
                                    strDelete = "t";
                                    CheckBox chkDeleteDetail = (CheckBox)this.grvAuditTrail.Rows[i].FindControl("chkListDeleteField");
                                    chkDeleteDetail.Checked = true;
                                }
                                else
                                {
                                    CheckBox chkDeleteDetail = (CheckBox)this.grvAuditTrail.Rows[i].FindControl("chkListDeleteField");
                                    chkDeleteDetail.Checked = false;
                                }
                                //Check List Descrptions
                                if (strInsert == "t" || strUpdate == "t" || strDelete == "t")
                                { //子表有一个打勾，置为主表打勾
                                    CheckboxTable = true;
                                }
                            }
                            // Replaces the field filter before the next field row builds its own.
                            ds.Tables["Columns"].DefaultView.RowFilter = " ";
                            i++;
                        }
                    }
                    // The table box ends up checked only when the table's saved Status is True and
                    // at least one of its saved fields has a bit set. A tracked table with no
                    // field bits is shown unchecked.
                    if (CheckboxTable)
                    {
                        CheckBox chkTableDetail = (CheckBox)this.grvAuditTrail.Rows[gvr.RowIndex].FindControl("chkListTable");
                        chkTableDetail.Checked = true;
                    }
                    else
                    {
                        CheckBox chkTableDetail = (CheckBox)this.grvAuditTrail.Rows[gvr.RowIndex].FindControl("chkListTable");
                        chkTableDetail.Checked = false;
                    }
                }
                ds.Tables["Tables"].DefaultView.RowFilter = " ";
            }
        }
    }


    /// <summary>
    /// Builds the grid source from the live table and column lists, not from the saved audit
    /// settings. If the table query returns null or no DataTable, nothing is bound and no message
    /// is shown. If it returns zero rows, the not-defined label appears and Save is disabled.
    /// </summary>
    private void BindingGridView()
    {
        DataSet dsTable = new DataSet();
        DataSet dsField = new DataSet();
        Hashtable htbReadyCheckedListBox = new System.Collections.Hashtable();
        dsTable = objAuditEvent.SelectAllTableNames();

        if (dsTable != null && dsTable.Tables.Count > 0)
        {
            if (dsTable.Tables[0].Rows.Count > 0)
            {
                DataSet ds = new DataSet();
                DataTable dtbTable = new DataTable("AllTableName");
                dtbTable.Columns.Add(new DataColumn("id", System.Type.GetType("System.Decimal")));
                dtbTable.Columns.Add(new DataColumn("TableName", System.Type.GetType("System.String")));
                dtbTable.Columns.Add(new DataColumn("Description", System.Type.GetType("System.String")));
                foreach (DataRow drTable in dsTable.Tables[0].Rows)
                {
                    DataRow drNew = dtbTable.NewRow();
                    drNew.BeginEdit();
                    drNew["id"] = drTable["id"];
                    drNew["TableName"] = drTable["TableName"];
                    drNew["Description"] = drTable["Description"];
                    drNew.EndEdit();
                    dtbTable.Rows.Add(drNew);
                }
                ds.Tables.Add(dtbTable);
                DataColumn[] dTableKey = new DataColumn[1];
                dTableKey[0] = dtbTable.Columns["id"];
                dtbTable.PrimaryKey = dTableKey;

                DataTable dtbColumn = new DataTable("AllColumnName");
                dtbColumn.Columns.Add(new DataColumn("columnid", System.Type.GetType("System.Int32")));
                dtbColumn.Columns.Add(new DataColumn("id", System.Type.GetType("System.Decimal")));
                dtbColumn.Columns.Add(new DataColumn("ColumnName", System.Type.GetType("System.String")));
                dtbColumn.Columns.Add(new DataColumn("Description", System.Type.GetType("System.String")));
                // columnid is a running number across all tables, because a column's id field
                // holds its parent table's id and repeats. Example: two columns under table 5 and
                // three under table 7 get columnid 1 to 5.
                int id = 1;
                foreach (DataRow drTableSelectedRow in dsTable.Tables[0].Rows)
                {
                    dsField = objAuditEvent.SelectAllColumnNames(Convert.ToDecimal(drTableSelectedRow["id"]));
                    foreach (DataRow drRows in dsField.Tables[0].Rows)
                    {
                        DataRow drNewRow = dtbColumn.NewRow();
                        drNewRow.BeginEdit();
                        drNewRow["columnid"] = id;
                        drNewRow["id"] = drRows["id"];
                        drNewRow["ColumnName"] = drRows["ColumnName"];
                        drNewRow["Description"] = drRows["Description"];
                        drNewRow.EndEdit();
                        dtbColumn.Rows.Add(drNewRow);
                        id++;
                    }
                }
                DataColumn[] dkey = new DataColumn[1];
                dkey[0] = dtbColumn.Columns["columnid"];
                dtbColumn.PrimaryKey = dkey;
                ds.Tables.Add(dtbColumn);
                DataColumn[] dForiegnkey = new DataColumn[1];
                dForiegnkey[0] = dtbColumn.Columns["id"];
                // The relation links each column to its table so that GetChildRows can emit a
                // table's columns directly after it. A column whose id matches no table makes this
                // Add throw.
                DataRelation dr = new DataRelation("ParentChild", dTableKey, dForiegnkey);
                dr.Nested = true;
                ds.Relations.Add(dr);

                // Each table row fills only Table Name and Page Name, and each field row fills
                // only Field Name and Label Name. Example: table Orders with fields Id and Date
                // yields three rows: Orders with its page, then Id and Date with no table name.
                DataTable dt = new DataTable();
                dt.Columns.Add(new DataColumn("Table Name", typeof(string)));
                dt.Columns.Add(new DataColumn("Page Name", typeof(string)));
                dt.Columns.Add(new DataColumn("Field Name", typeof(string)));
                dt.Columns.Add(new DataColumn("Label Name", typeof(string)));
                foreach (DataRow drTable in ds.Tables["AllTableName"].Rows)
                {
                    DataRow dr1 = dt.NewRow();
                    dr1.BeginEdit();
                    dr1["Table Name"] = drTable["TableName"];
                    dr1["Page Name"] = drTable["Description"];
                    dr1.EndEdit();
                    dt.Rows.Add(dr1);
                    DataRow[] childRows = drTable.GetChildRows(dr);
                    for (int i = 0; i < childRows.Length; i++)
                    {
                        DataRow drchild = childRows[i];
                        dr1 = dt.NewRow();
                        dr1.BeginEdit();
                        dr1["Field Name"] = drchild["ColumnName"];
                        dr1["Label Name"] = drchild["Description"];
                        dr1.EndEdit();
                        dt.Rows.Add(dr1);
                    }
                }
                grvAuditTrail.DataSource = dt;
                grvAuditTrail.DataBind();
                // Must follow DataBind, because it needs the header row and the bound rows.
                HideFieldLinkButton();
            }
            else
            {
                lblAuditTrailNotDefined.Visible = true;
                btnSave.Enabled = false;
            }
        }
    }

    /// <summary>
    /// Puts the grid into its collapsed state. The Insert/Update/Delete header labels and the
    /// table-name and field-name columns are hidden. Field rows are hidden and lose their expand
    /// link, and table rows lose the three field checkboxes. Hiding a cell leaves its Text in
    /// place, so later code can still read names from these hidden cells.
    /// </summary>
    private void HideFieldLinkButton()
    {
        Label lblInsert = (Label)grvAuditTrail.HeaderRow.FindControl("lblInsert");
        lblInsert.Visible = false;
        Label lblUpdate = (Label)grvAuditTrail.HeaderRow.FindControl("lblUpdate");
        lblUpdate.Visible = false;
        Label lblDelete = (Label)grvAuditTrail.HeaderRow.FindControl("lblDelete");
        lblDelete.Visible = false;
        grvAuditTrail.HeaderRow.Cells[1].Visible = false;
        grvAuditTrail.HeaderRow.Cells[3].Visible = false;

        foreach (GridViewRow row in grvAuditTrail.Rows)
        {
            row.Cells[1].Visible = false;
            row.Cells[3].Visible = false;
            // A field row's empty Cells[1] is rendered as "&nbsp;", and that text is the marker
            // the whole page uses to tell field rows from table rows.
            if (row.Cells[1].Text.ToString() == "&nbsp;")
            {
                LinkButton lnkbtn = (LinkButton)grvAuditTrail.Rows[row.RowIndex].FindControl("btnLink");
                lnkbtn.Visible = false;
                grvAuditTrail.Rows[row.RowIndex].Visible = false;
            }
            else
            {
                CheckBox chkInsert = (CheckBox)grvAuditTrail.Rows[row.RowIndex].FindControl("chkListInsertField");
                chkInsert.Visible = false;
                CheckBox chkUpdate = (CheckBox)grvAuditTrail.Rows[row.RowIndex].FindControl("chkListUpdateField");
                chkUpdate.Visible = false;
                CheckBox chkDelete = (CheckBox)grvAuditTrail.Rows[row.RowIndex].FindControl("chkListDeleteField");
                chkDelete.Visible = false;
            }
        }
    }

    /// <summary>
    /// 主表数据保存后，对打勾的子表的保存情况 检测是否有一个子表字段被选中，其余主表复选框不选中
    /// </summary>
    /// <param name="RowIndex">主表索引</param>
    public void SelectUnSelectcheckbox(int RowIndex)
    {
        // RowIndex is a group number from hdnRowIndex, not a grid index. The scan relies on each
        // table row coming before its field rows: it first clears the table box, then re-checks it
        // for any field row with a box checked. The table box therefore ends checked exactly when
        // at least one field box in the group is checked. Example: a group whose fields are
        // (Insert only) and (none) ends with its table box checked.
        int TableRowIndex = 0;
        foreach (GridViewRow row in grvAuditTrail.Rows)
        {
            // Convert.ToInt32 throws on a blank value, so AssignHiddenValue must have filled every
            // row before any checkbox event.
            HiddenField hdn = (HiddenField)grvAuditTrail.Rows[row.RowIndex].FindControl("hdnRowIndex");
            if (Convert.ToInt32(hdn.Value) == RowIndex)
            {
                //在Gridview中找到记录表的行
                if (grvAuditTrail.Rows[row.RowIndex].Cells[1].Text != "&nbsp;")
                {
                    TableRowIndex = row.RowIndex;
                    CheckBox chkListDetailTable = (CheckBox)grvAuditTrail.Rows[TableRowIndex].FindControl("chkListTable");
                    chkListDetailTable.Checked = false;
                }
                if (grvAuditTrail.Rows[row.RowIndex].Cells[1].Text == "&nbsp;")
                {
                    CheckBox chkListDetailInsertField = (CheckBox)grvAuditTrail.Rows[row.RowIndex].FindControl("chkListInsertField");
                    CheckBox chkListDetailUpdateField = (CheckBox)grvAuditTrail.Rows[row.RowIndex].FindControl("chkListUpdateField");
                    CheckBox chkListDetailDeleteField = (CheckBox)grvAuditTrail.Rows[row.RowIndex].FindControl("chkListDeleteField");
                    if (chkListDetailInsertField.Checked == true || chkListDetailUpdateField.Checked == true || chkListDetailDeleteField.Checked == true)
                    {
                        CheckBox chkListDetailTable = (CheckBox)grvAuditTrail.Rows[TableRowIndex].FindControl("chkListTable");
                        chkListDetailTable.Checked = true;
                    }
                }
            }
        }
    }

    #endregion

    /// <summary>
    /// Method which retrieve the language based on the session and fill it 
    /// into lables, buttons controls
    /// </summary>
    /// <param name="ci"></param>
    private void LoadStrings(CultureInfo ci)
    {
        lbl_HeaderAuditTrail.Text = rm.GetString("Report_Audit_Trail", ci);
        btnSave.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
    }


    private void UserRights()
    {
        // The same module number used for the menu call on the first load is passed here, together
        // with the user's group from session. Rights are read from the first returned row only.
        ds_Checkuser = objCheckUser.checkRights(78, Convert.ToInt32(this.Session["userGroup_Id"]), "");// module admin access
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            // A null viewPrv, or any value other than 1, counts as no view right.
            // Response.Redirect also ends processing of this request, so such a user never reaches
            // the binding code.
            if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] == DBNull.Value || (Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"])) != 1)
            {
                Response.Redirect("SystemLandingPage.aspx");
            }

            // Save is shown only when modifyPrv is exactly 1. Otherwise the checkboxes can still
            // be changed, but nothing can be stored.
            if (ds_Checkuser.Tables[0].Rows[0]["modifyPrv"] != DBNull.Value && (Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["modifyPrv"])) == 1)
            {
                btnSave.Visible = true;

            }
            else
            {
                btnSave.Visible = false;
            }
        }
        else
        {
            // No privilege row at all is treated the same as having no view right.
            Response.Redirect("SystemLandingPage.aspx");
        }
    }

    /// <summary>
    /// 将Gridview主表总数据传递给子表CheckBox函数部分。
    /// </summary>
    public void AssignHiddenValue()
    {
        // Gives every row the 1-based number of the table group it belongs to: j increases on each
        // table row, and field rows inherit the current value. Example: rows Orders, Id, Date,
        // Users, Name get 1, 1, 1, 2, 2. The checkbox handlers and SelectUnSelectcheckbox match
        // rows on this number.
        int i = 0;
        int j = 0;
        int rc = grvAuditTrail.Rows.Count;

        while (i < rc)
        {
            if (grvAuditTrail.Rows[i].Cells[1].Text != "&nbsp;")
            {
                j = j + 1;
            }
            HiddenField hdn = (HiddenField)grvAuditTrail.Rows[i].FindControl("hdnRowIndex");
            hdn.Value = Convert.ToString(j);
            i += 1;
        }
    }

    /// <summary>
    /// The row that raised the event is found through NamingContainer, falling back to row 0 if
    /// none. The row's group number, not its index, is passed on so the whole group's table box is
    /// recomputed. The Update and Delete handlers below work the same way.
    /// </summary>
    protected void chkListInsertField_CheckedChanged(object sender, EventArgs e)
    {
        int i = 0;
        CheckBox chk = (CheckBox)sender;
        GridViewRow dr = (GridViewRow)chk.NamingContainer;
        if (dr != null)
        {
            i = dr.RowIndex;
        }
        HiddenField hdnRow = (HiddenField)grvAuditTrail.Rows[i].FindControl("hdnRowIndex");
        SelectUnSelectcheckbox(Convert.ToInt32(hdnRow.Value));
    }


    protected void chkListUpdateField_CheckedChanged(object sender, EventArgs e)
    {
        int i = 0;
        CheckBox chk = (CheckBox)sender;
        GridViewRow dr = (GridViewRow)chk.NamingContainer;
        if (dr != null)
        {
            i = dr.RowIndex;
        }
        HiddenField hdnRow = (HiddenField)grvAuditTrail.Rows[i].FindControl("hdnRowIndex");
        SelectUnSelectcheckbox(Convert.ToInt32(hdnRow.Value));
    }


    protected void chkListDeleteField_CheckedChanged(object sender, EventArgs e)
    {
        int i = 0;
        CheckBox chk = (CheckBox)sender;
        GridViewRow dr = (GridViewRow)chk.NamingContainer;
        if (dr != null)
        {
            i = dr.RowIndex;
        }
        HiddenField hdnRow = (HiddenField)grvAuditTrail.Rows[i].FindControl("hdnRowIndex");
        SelectUnSelectcheckbox(Convert.ToInt32(hdnRow.Value));

    }


    /// <summary>
    /// Copies the table box's new state to all three boxes of every field row in its group,
    /// including rows that are currently collapsed. A table with no field rows changes nothing.
    /// </summary>
    protected void chkListTable_CheckedChanged(object sender, EventArgs e)
    {
        int i = 0;
        CheckBox chk = (CheckBox)sender;
        GridViewRow dr = (GridViewRow)chk.NamingContainer;
        if (dr != null)
        {
            i = dr.RowIndex;
        }

        int RowCount = this.grvAuditTrail.Rows.Count;

        CheckBox chkTablee = (CheckBox)grvAuditTrail.Rows[i].FindControl("chkListTable");

        //打勾表，从表也打勾
        if (chkTablee.Checked == true)
        {
            i++;
            while (i < RowCount && this.grvAuditTrail.Rows[i].Cells[1].Text == "&nbsp;")
            {
                CheckBox InsertCheckbox = (CheckBox)grvAuditTrail.Rows[i].FindControl("chkListInsertField");
                CheckBox UpdateCheckbox = (CheckBox)grvAuditTrail.Rows[i].FindControl("chkListUpdateField");
                CheckBox DeleteCheckbox = (CheckBox)grvAuditTrail.Rows[i].FindControl("chkListDeleteField");
                InsertCheckbox.Checked = true;
                UpdateCheckbox.Checked = true;
                DeleteCheckbox.Checked = true;
                i++;
            }
        }
        else //取消表，从表也取消
        {
            i++;
            while (i < RowCount && this.grvAuditTrail.Rows[i].Cells[1].Text == "&nbsp;")
            {
                CheckBox InsertCheckbox = (CheckBox)grvAuditTrail.Rows[i].FindControl("chkListInsertField");
                CheckBox UpdateCheckbox = (CheckBox)grvAuditTrail.Rows[i].FindControl("chkListUpdateField");
                CheckBox DeleteCheckbox = (CheckBox)grvAuditTrail.Rows[i].FindControl("chkListDeleteField");
                InsertCheckbox.Checked = false;
                UpdateCheckbox.Checked = false;
                DeleteCheckbox.Checked = false;
                i++;
            }
        }
    }

    protected void grv_AuditTrail_RowCommand(Object sender, GridViewCommandEventArgs e)
    {
        // The Insert, Update and Delete header labels are shown for any command. They are hidden
        // again only when HideFieldLinkButton runs after a new bind.
        Label lblInsert = (Label)grvAuditTrail.HeaderRow.FindControl("lblInsert");
        lblInsert.Visible = true;
        Label lblUpdate = (Label)grvAuditTrail.HeaderRow.FindControl("lblUpdate");
        lblUpdate.Visible = true;
        Label lblDelete = (Label)grvAuditTrail.HeaderRow.FindControl("lblDelete");
        lblDelete.Visible = true;

        int nRows = this.grvAuditTrail.Rows.Count;
        // The link toggles by swapping its command name and icon class, and any command other than
        // "Expand" is handled as a collapse.
        if (e.CommandName == "Expand")
        {
            WebControl ibtnsource = e.CommandSource as WebControl;
            WebControl source = ibtnsource.Parent as WebControl;
            // Climbs from the clicked link through its enclosing controls to the GridViewRow that
            // holds it, to find the clicked row's index.
            while (!(source is GridViewRow))
            {
                source = source.Parent as WebControl;
            }
            int RowIndexAtClick = (source as GridViewRow).RowIndex;
            LinkButton lbtn = (LinkButton)grvAuditTrail.Rows[RowIndexAtClick].FindControl("btnLink");
            lbtn.CssClass = "fa fa-minus-circle";
            lbtn.CommandName = "Collapse";
            RowIndexAtClick = RowIndexAtClick + 1;
            while (RowIndexAtClick < nRows && this.grvAuditTrail.Rows[RowIndexAtClick].Cells[1].Text == "&nbsp;")
            {
                // The table checkbox is hidden on expanded field rows, so only the three field
                // boxes appear there.
                CheckBox chkListTable = (CheckBox)grvAuditTrail.Rows[RowIndexAtClick].FindControl("chkListTable");
                chkListTable.Visible = false;
                grvAuditTrail.Rows[RowIndexAtClick].Visible = true;
                RowIndexAtClick++;
            }
        }
        else
        {
            WebControl ibtnsource = e.CommandSource as WebControl;
            WebControl source = ibtnsource.Parent as WebControl;
            while (!(source is GridViewRow))
            {
                source = source.Parent as WebControl;
            }
            int RowIndexAtClick = (source as GridViewRow).RowIndex;
            LinkButton lbtn = (LinkButton)grvAuditTrail.Rows[RowIndexAtClick].FindControl("btnLink");
            lbtn.CssClass = "fa fa-plus-circle";
            lbtn.CommandName = "Expand";
            RowIndexAtClick = RowIndexAtClick + 1;
            while (RowIndexAtClick < nRows && this.grvAuditTrail.Rows[RowIndexAtClick].Cells[1].Text == "&nbsp;")
            {
                grvAuditTrail.Rows[RowIndexAtClick].Visible = false;
                RowIndexAtClick++;
            }
        }
    }

    /// <summary>
    /// Stores what the grid currently shows, so unsaved checkbox changes are what get written. For
    /// a table row with its box checked, each field is stored with its bits and TriggerCreation
    /// receives comma-separated field names per action. For an unchecked table row, every field is
    /// stored with all bits false and TriggerCreation receives empty lists.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        int i = 0;
        i = grvAuditTrail.Rows.Count;
        string strLog = string.Empty;

        foreach (GridViewRow row in grvAuditTrail.Rows)
        {
            CheckBox chkTable = (CheckBox)grvAuditTrail.Rows[row.RowIndex].FindControl("chkListTable");
            // Reads the table name from the hidden cell. On a field row this text is "&nbsp;".
            string strTable = grvAuditTrail.Rows[row.RowIndex].Cells[1].Text;
            string strPage = grvAuditTrail.Rows[row.RowIndex].Cells[2].Text;
            bool TableStatus = false;
            if (chkTable.Checked == true)
            {
                string strInsert = string.Empty;
                string strUpdate = string.Empty;
                string strDelete = string.Empty;
                int CountInsert = 0;
                int CountUpdate = 0;
                int CountDelete = 0;
                int TableNameRow;
                TableNameRow = row.RowIndex;
                TableNameRow++;
                decimal RbCount = new decimal(0);
                // Scans this table's field rows, ending at the next table row or at the grid's
                // last row, i.
                while (TableNameRow < i && grvAuditTrail.Rows[TableNameRow].Cells[1].Text == "&nbsp;")
                {
                    bool insertManual = false;
                    bool updateManual = false;
                    bool deleteManual = false;
                    bool tableManual = false;
                    CheckBox chkInsertDetail = (CheckBox)grvAuditTrail.Rows[TableNameRow].FindControl("chkListInsertField");
                    CheckBox chkUpdateDetail = (CheckBox)grvAuditTrail.Rows[TableNameRow].FindControl("chkListUpdateField");
                    CheckBox chkDeleteDetail = (CheckBox)grvAuditTrail.Rows[TableNameRow].FindControl("chkListDeleteField");
                    string strFieldName = grvAuditTrail.Rows[TableNameRow].Cells[3].Text;
                    string strLabelName = grvAuditTrail.Rows[TableNameRow].Cells[4].Text;
                    // Each checked action appends the field name to that action's list. Example:
                    // Id and Date both with Insert checked give strInsert "Id,Date", while Date
                    // alone with Update checked gives strUpdate "Date".
                    if (chkInsertDetail.Checked == true)
                    {
                        insertManual = true;
                        if (strInsert == string.Empty)
                            strInsert = strFieldName;
                        else
                            strInsert = strInsert + "," + strFieldName;
                        CountInsert++;
                    }
                    if (chkUpdateDetail.Checked == true)
                    {
                        updateManual = true;
                        if (strUpdate == string.Empty)
                            strUpdate = strFieldName;
                        else
                            strUpdate = strUpdate + "," + strFieldName;
                        CountUpdate++;
                    }
                    if (chkDeleteDetail.Checked == true)
                    {
                        deleteManual = true;
                        if (strDelete == string.Empty)
                            strDelete = strFieldName;
                        else
                            strDelete = strDelete + "," + strFieldName;
                        CountDelete++;
                    }
                    // Both branches set TableStatus true, so a checked table is saved as tracked
                    // even when none of its fields has a bit. tableManual records whether this
                    // particular field has any bit.
                    if (insertManual == true || updateManual == true || deleteManual == true)
                    {
                        TableStatus = true;
                        tableManual = true;
                        // The table record is inserted once, on the first field row. strTable is
                        // then cleared, and the first cell of the returned set is kept in RbCount
                        // as the key for this and every later field insert in the group. A table
                        // with no field rows gets no table insert but still reaches
                        // TriggerCreation.
                        if (strTable != string.Empty)
                        {
                            DataSet dstTableID = objAuditEvent.InsertAuditTable(strTable, strPage, TableStatus);
                            strTable = string.Empty;
                            RbCount = Convert.ToDecimal(dstTableID.Tables[0].Rows[0][0]);
                        }
                        objAuditEvent.InsertAuditField(RbCount, strFieldName, strLabelName, insertManual, updateManual, deleteManual, tableManual);
                    }
                    else
                    {
                        TableStatus = true;
                        tableManual = false;
                        if (strTable != string.Empty)
                        {
                            DataSet dstTableID = objAuditEvent.InsertAuditTable(strTable, strPage, TableStatus);
                            strTable = string.Empty;
                            RbCount = Convert.ToDecimal(dstTableID.Tables[0].Rows[0][0]);
                        }
                        objAuditEvent.InsertAuditField(RbCount, strFieldName, strLabelName, insertManual, updateManual, deleteManual, tableManual);
                    }
                    TableNameRow++;
                }
                // Reads the name again, because strTable was cleared after the table insert.
                string strTableName = grvAuditTrail.Rows[row.RowIndex].Cells[1].Text;
                objAuditEvent.TriggerCreation(strTableName, strInsert, strUpdate, strDelete);
            }
            else
            {
                // Only table rows are stored here. An unchecked table is saved as not tracked, and
                // each of its fields is saved with every bit false.
                if (grvAuditTrail.Rows[row.RowIndex].Cells[1].Text != "&nbsp;")
                {
                    TableStatus = false;
                    int TableNameRow;
                    TableNameRow = row.RowIndex;
                    TableNameRow++;
                    decimal RbCount = new decimal(0);
                    while (TableNameRow < i && grvAuditTrail.Rows[TableNameRow].Cells[1].Text == "&nbsp;")
                    {
                        bool insertManual = false;
                        bool updateManual = false;
                        bool deleteManual = false;
                        bool tableManual = false;
                        string strFieldName = grvAuditTrail.Rows[TableNameRow].Cells[3].Text;
                        string strLabelName = grvAuditTrail.Rows[TableNameRow].Cells[4].Text;
                        if (strTable != string.Empty)
                        {
                            DataSet dstTableID = objAuditEvent.InsertAuditTable(strTable, strPage, TableStatus);
                            strTable = string.Empty;
                            RbCount = Convert.ToDecimal(dstTableID.Tables[0].Rows[0][0]);
                        }
                        objAuditEvent.InsertAuditField(RbCount, strFieldName, strLabelName, insertManual, updateManual, deleteManual, tableManual);
                        TableNameRow++;
                    }
                    string strTableName = grvAuditTrail.Rows[row.RowIndex].Cells[1].Text;
                    // TriggerCreation receives empty field lists for all three actions.
                    objAuditEvent.TriggerCreation(strTableName, "", "", "");
                }
            }
        }
        // The script shows the localized message and then replaces the page location with a fresh
        // request. Page_Load then runs as a first load and restores the grid from the settings
        // just saved.
        string sScript;
        sScript = "<script language='javascript' type='text/javascript'>";
        sScript += "alert('" + rm.GetString("Alert_AuditTrailhasbeenconfigured", ci) + "');";
        sScript += "location.replace('System_AuditTrail.aspx')";
        sScript += " </script>";
        this.RegisterStartupScript("setScript", sScript);
    }
}
