/*
 * Imports employee master records from an uploaded .csv or .xls file, lets the user correct
 * rejected rows in a grid, and serves a downloadable CSV template. The upload handler saves the
 * file under Uploads, picks the CSV or Excel reader by extension, and each reader builds a
 * DataTable whose columns follow the file's header row. The advanced type (rblType "1") stages
 * every row as XML through ImportData.InsertGridMasterData. The simple type ("0") validates rows
 * here, checks license capacity and inserts through InsertMasterDataEnterPrise. Staged rows come
 * back through SelectImportErrorData into gvImportMaster, where btn_UploadGrid_Click writes edits
 * back and resubmits them. Page_Load must run first on every request because it sets rm, ci and
 * the delimiter that every handler uses, and Session["Demo"] ("Enterprise" or not) decides the
 * column layouts throughout.
 */
#region Namespaces

using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Resources;
using System.Drawing;
using System.Data;
using System.Data.OleDb;
using System.Configuration;
using System.IO;
using System.Text;
using System.Data.Sql;
using CommonFunctions;
using System.Threading;
using System.Reflection;
using System.Globalization;

#endregion

public partial class System_Settings_ImportEmployee : Base.BasePage
{

    /// <summary>
    /// Data-access object for the import tables; Page_Load replaces it with a fresh instance on
    /// every request.
    /// </summary>
    ImportData ObjImportData = new ImportData();
    /// <summary>
    /// gstrDateFormat is reassigned before each use. Afterbirth_Record names the column that
    /// receives the sample row's second birth date. isEnterprise ("1" or "0") is set by
    /// btnTemplate_Click and decides whether grade cells are filled and where the first
    /// organization level sits in the sample row.
    /// </summary>
    string gstrDateFormat = "dd/MM/yyyy"; string Afterbirth_Record = "";string isEnterprise = "0";
    /// <summary>
    /// Alert script text; the upload handler appends to it in whichever branch runs and registers
    /// it under the key "Alert".
    /// </summary>
    string strScript = "";
    /// <summary>
    /// Resource manager for the session's language; created in Page_Load and used for every
    /// user-facing message.
    /// </summary>
    System.Resources.ResourceManager rm;
    /// <summary>
    /// Culture passed to every rm.GetString lookup, taken from the current thread in Page_Load.
    /// </summary>
    System.Globalization.CultureInfo ci;
    cls_Common objCommon = new cls_Common();
    string strDateOfBirth;
    /// <summary>
    /// Holds the joining date converted by objCommon.DateConvertion for the row being read; the CSV
    /// reader writes it into column 4 of that row.
    /// </summary>
    string strDateOfJoining;
    /// <summary>
    /// File stream opened by ImportMasterDataForCSV and kept as a field, so the upload handler's
    /// finally block can still dispose it if the import exits through an exception.
    /// </summary>
    FileStream aFile;
    /// <summary>
    /// Field separator for CSV imports; the default comma is replaced by the ImportDelimiter app
    /// setting when that setting is non-empty.
    /// </summary>
    char chrImportDelimiter = ',';
    /// <summary>
    /// Supplies the organization-level tree that btnTemplate_Click uses to fill the first level of
    /// the sample row.
    /// </summary>
    cls_master_levels class1 = new cls_master_levels();

    #region PageLoad
    /// <summary>
    /// Runs on every request before any button handler, so rm, ci, the localized captions and the
    /// delimiter are always ready when an import method runs.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);// the base.Page_Load code can be merge in here but as changes will be more we are using this
        // A new ImportData per request, so no state carries over from a previous postback.
        ObjImportData = new ImportData();
        // Paging is off so gvImportMaster.Rows holds every staged row; btn_UploadGrid_Click walks
        // those rows to write edits back, and rows on other pages would be skipped.
        gvImportMaster.AllowPaging = false;
        string lang = string.Empty;
        lang = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The resource base name is the session's language value, loaded from the
        // App_GlobalResources assembly; every message lookup later depends on this.
        rm = new System.Resources.ResourceManager(lang, Assembly.Load("App_GlobalResources"));
        ci = System.Threading.Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);

        // Must follow the creation of rm, because LoadStrings reads captions from it.
        LoadStrings(ci);

       // Convert.ToString turns a missing setting into an empty string, so the comma default
       // stays. Convert.ToChar on a string needs exactly one character, so a longer value throws
       // here.
       if(Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["ImportDelimiter"]) != "")
       {
           chrImportDelimiter = Convert.ToChar(System.Configuration.ConfigurationManager.AppSettings["ImportDelimiter"]);
       }

        // Menu setup and the first grid bind run only on the initial GET; on postbacks the
        // handlers rebind the grid themselves after an import.
        if (!IsPostBack)
        {

            // Menu key 104 is the same page id that UserRights checks.
            objCommon.menu("EmployeeMaster", "104");
            loadGridData();
        }
    }
    #endregion

    #region UserRights

    /// <summary>
    /// Checks that the user's group has the add privilege on page id 104 and redirects to the
    /// landing page when it does not.
    /// </summary>
    private void UserRights()
    {
        Cls_CheckUser objClsCheckUser = new Cls_CheckUser();
        DataSet ds = new DataSet();
        // The rights query is keyed on the session's userGroup_Id; an empty first table means no
        // add right.
        ds = objClsCheckUser.checkRights(104, Convert.ToInt32(Session["userGroup_Id"]), "addPrv");
        if (ds.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("SystemLandingPage.aspx");
        }

    }
    #endregion

    #region loadGridData
    /// <summary>
    /// Loads the staged or rejected import rows, keeps a copy in ViewState under ImportMasterData,
    /// binds them to gvImportMaster, and shows the resubmit button only when there is something to
    /// resubmit.
    /// </summary>
    private void loadGridData()
    {
        DataSet ds1 = new DataSet();
        ds1 = ObjImportData.SelectImportErrorData();
        ViewState["ImportMasterData"] = ds1;
        gvImportMaster.DataSource = ds1;
        gvImportMaster.DataBind();

        // Grid columns 34 and 35 are shown only when the session edition is Enterprise and hidden
        // otherwise.
        if (Convert.ToString(Session["Demo"]) == "Enterprise")
        {
            gvImportMaster.Columns[34].Visible = true;
            gvImportMaster.Columns[35].Visible = true;
        }
        else
        {
            gvImportMaster.Columns[34].Visible = false;
            gvImportMaster.Columns[35].Visible = false;
        }

        // The resubmit button is hidden when the result has no tables or an empty first table, so
        // it appears only when at least one staged row exists.
        if (ds1.Tables.Count > 0)
        {
            if (ds1.Tables[0].Rows.Count > 0)
            {
                btn_UploadGrid.Visible = true;
            }
            else
            {
                btn_UploadGrid.Visible = false;
            }
        }
        else
        {
            btn_UploadGrid.Visible = false;
        }
    }
    #endregion

    #region Event Handlers
    #region VerifyRenderingInServerForm
    /// <summary>
    /// The empty override suppresses the base check that a server control must render inside a
    /// server form.
    /// </summary>
    public override void VerifyRenderingInServerForm(Control control)
    {
        /* Verifies that the control is rendered */
    }
    #endregion

    #region btn_Upload_Click
    /// <summary>
    /// Clears the staging table, saves the posted file under Uploads, runs the CSV or Excel import
    /// by extension, and reports the outcome in an alert. The saved copy is deleted in finally on
    /// every path. An import result of 0 means the import method has already registered its own
    /// alert, so nothing more is shown here.
    /// </summary>
    protected void btn_Upload_Click(object sender, EventArgs e)
    {
        try
        {

            #region ImportDataFromExcelFile

            // With no file posted, the staging table is left alone and only the "no file" alert is
            // shown.
            if (fp_ImportFilePath.HasFile) // Checking whether any File is specified
            {
                /*------------Delete ImportMaster Table--------------and--------------------------*/
                ObjImportData.deleteImportMasterData();

                /*---------------Upload Excel Sheet to Server---------------------------*/

                string strfilename = fp_ImportFilePath.FileName;
                // Browsers that send a full client path are handled by cutting at the last
                // backslash. For "C:\data\emp.csv" this gives "emp.csv". When there is no
                // backslash, LastIndexOf returns -1 and Substring(0) keeps the whole name.
                strfilename = strfilename.Substring(strfilename.LastIndexOf("\\") + 1);
                strfilename = System.IO.Path.GetFileName(strfilename);

                string str_FileExt;
                // The extension test is an exact string comparison, so ".CSV" or ".XLS" in
                // capitals go to the not-Excel branch.
                str_FileExt = System.IO.Path.GetExtension(strfilename);

                if (str_FileExt == ".xls" || str_FileExt == ".csv")
                {

                    // The file is saved under the page's Uploads folder; the finally block
                    // rebuilds the same path to delete it.
                    String path = Server.MapPath("Uploads").ToString(); // Save in the server directory
                    FileInfo fileInfo = new FileInfo(path + "\\" + strfilename);
                    fp_ImportFilePath.SaveAs(path + "\\" + strfilename); // Save in the server directory
                    // The saved file's length must equal the posted content length before anything
                    // is imported; a mismatch shows the generic import-error alert instead.
                    if (fp_ImportFilePath.PostedFile.ContentLength == fileInfo.Length) // if end to end the save is complete, then proceed
                    {

                        /* ---------------------------Import the data TO imporTmaster -------------*/
                        int intImportStatus = 0;
                        // Both readers return 1 on success and 0 after registering their own
                        // alert; an extension other than these two never reaches here.
                        if (str_FileExt == ".csv")
                        {
                            intImportStatus = ImportMasterDataForCSV(fileInfo); // CALL Import process
                        }
                        if (str_FileExt == ".xls")
                        {
                            intImportStatus = ImportMasterDataForXls(fileInfo); // CALL Import process 
                        }

                        // On success the grid is reloaded so rows the import staged or rejected
                        // become visible for editing.
                        if (intImportStatus == 1)
                        {
                            strScript += "<script language='javascript'>";
                            // Carriage returns and line feeds are stripped so the resource text
                            // stays inside a single JavaScript string literal.
                            strScript += "alert('" + rm.GetString("Alert_FileUploadedandDataareimportedSucessfully", ci).Replace("\r", "").Replace("\n", "") + "');";
                            strScript += "</script>";
                            Page.RegisterStartupScript("Alert", strScript);
                            // The CSV reader may already have disposed aFile; disposing a
                            // FileStream again has no effect.
                            if (aFile != null)
                            {
                                aFile.Dispose();
                            }

                            loadGridData();
                        }
                    }
                    else
                    {
                        strScript += "<script language='javascript'>";
                        strScript += "alert('" + rm.GetString("Alert_ErrorinImportingEmployee", ci).Replace("\r", "").Replace("\n", "") + "');";
                        strScript += "</script>";
                        Page.RegisterStartupScript("Alert", strScript);
                        if (aFile != null)
                        {
                            aFile.Dispose();
                        }
                    }
                }
                else
                {
                    // Any extension other than .xls or .csv ends up here after the staging table
                    // has already been cleared.
                    strScript += "<script language='javascript'>";
                    strScript += "alert('" + rm.GetString("Alert_TheUploadedfileisnotExcelfile", ci).Replace("\r", "").Replace("\n", "") + "');";
                    strScript += "</script>";
                    Page.RegisterStartupScript("Alert", strScript);
                    if (aFile != null)
                    {
                        aFile.Dispose();
                    }

                }
            }
            else
            {
                strScript += "<script language='javascript'>";
                strScript += "alert('" + rm.GetString("Alert_Youhavenotspecifiedafile", ci).Replace("\r", "").Replace("\n", "") + "');";
                strScript += "</script>";
                Page.RegisterStartupScript("Alert", strScript);
            }
            #endregion

        }
        catch (Exception ex)
        {
            // Any exception from saving, reading or the data layer is reported by its message in
            // an alert instead of an error page.
            string strErrorMsg = Convert.ToString(ex.Message);
            strScript += "<script language='javascript' type='text/javascript'>";
            strScript += "alert('" + strErrorMsg.Replace("\r", "").Replace("\n", "") + "');";
            strScript += "</script>";
            Page.RegisterStartupScript("Alert", strScript);
        }
        finally
        {
            // Deleting the uploaded copy has its own try, so a failed delete is ignored and cannot
            // hide the outcome already registered.
            try
            {
                if (fp_ImportFilePath.HasFile)
                {
                    string strDeleteName = fp_ImportFilePath.FileName;
                    // Derives the name exactly as the upload path did, so the delete targets the
                    // file that SaveAs wrote.
                    strDeleteName = System.IO.Path.GetFileName(strDeleteName.Substring(strDeleteName.LastIndexOf("\\") + 1));
                    string FileToDelete; FileToDelete = Convert.ToString(Server.MapPath("Uploads")) + "\\" + strDeleteName;
                    File.Delete(FileToDelete);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Final disposal of the CSV stream, whichever path was taken above.
                if (aFile != null)
                {
                    aFile.Dispose();
                }
            }
        }

    }
    #endregion

    /// <summary>
    /// Opens a workbook at a fixed path through the Jet OLE DB provider and reads a fixed sheet
    /// into a DataTable. With HDR=NO, the first row of the sheet comes back as data.
    /// </summary>
    protected void btnLoadData_Click(object sender, EventArgs e)
    {
        string strFilePath = @"D:\Temp\Data_Uploading_From_Excel\EmployeeData.xls";

        // Excel 8.0 selects the .xls format, IMEX=1 makes the provider read mixed-type columns as
        // text, and HDR=NO keeps the header cells in row 0 instead of using them as column names.
        string connectionString =
        "Provider=Microsoft.Jet.OLEDB.4.0;" +
        "Data Source=" + strFilePath + "; " +
        "Extended Properties='Excel 8.0; IMEX=1; HDR=NO'";

        DataTable dtExcelSheetTables = new DataTable();
        OleDbDataAdapter dbAdapter = new OleDbDataAdapter();
        OleDbConnection cnn = new OleDbConnection(connectionString);
        // The schema table lists each sheet and named range in the workbook.
        cnn.Open(); DataTable dtExcelSheetName = cnn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[0]);
        foreach (DataRow workRow in dtExcelSheetName.Rows)
        {
            // The same fixed sheet is queried for every schema entry, so after the loop
            // dtExcelSheetTables holds one fill of that sheet, named after the last schema entry.
            dbAdapter = new OleDbDataAdapter("select * from [Employee_Timecheck$]", connectionString);

            dtExcelSheetTables = new DataTable(workRow["TABLE_NAME"].ToString());

            dbAdapter.Fill(dtExcelSheetTables);
        }

        // databing columns
        for (int i = 0; i < dtExcelSheetTables.Columns.Count; i++)
        {
            // Row 0 holds the header cells because of HDR=NO. A sheet with no rows throws at this
            // index.
            ListItem item = new ListItem();
            item.Text = dtExcelSheetTables.Rows[0][i].ToString();
            item.Value = dtExcelSheetTables.Rows[0][i].ToString();
        }

    }


    #region btnTemplate_Click
    /// <summary>
    /// Builds the template download. It reads a template workbook chosen by import type and edition
    /// and appends one column per organization level, with the first level marked mandatory by "*".
    /// When the template has no data rows it adds a sample row, then sends everything as a CSV
    /// attachment.
    /// </summary>
    protected void btnTemplate_Click(object sender, EventArgs e)
    {
        DataSet dsLevels = new DataSet();
        levelsEventData objlevelsEventData = new levelsEventData();
        // The level names come from selectLevels in row order; their number decides how many level
        // columns the template gets.
        dsLevels = objlevelsEventData.selectLevels();

        DataSet dsCurrent = new DataSet();
        string strFilePath=string.Empty;
     // The advanced type ("1") picks the Enterprise or standard workbook. The simple type uses the
     // same simple workbook for both editions and differs only in isEnterprise.
     if (rblType.SelectedValue == "1")
      {
        if (Session["Demo"] == "Enterprise")
        {
            strFilePath = Server.MapPath("Uploads/TimecheckMasterDataTemplateEnterPrise.xls");
            Afterbirth_Record = "DateOfBirth_Record"; isEnterprise = "1";
        }
        else
        {
            strFilePath = Server.MapPath("Uploads/TimecheckMasterDataTemplateStandard.xls");
            Afterbirth_Record = "DateOfBirth_Record"; isEnterprise = "0";
        }
    }
    else
    {
        if (Session["Demo"] == "Enterprise")
        {
            
            strFilePath = Server.MapPath("Uploads/TimecheckMasterDataTemplateSimple.xls");
            Afterbirth_Record = "DateOfBirth_Record"; isEnterprise = "1";
        }
        else
        {
            strFilePath = Server.MapPath("Uploads/TimecheckMasterDataTemplateSimple.xls");
            Afterbirth_Record = "DateOfBirth_Record"; isEnterprise = "0";
        }
    }
       

        FileInfo fileInfo = new FileInfo(strFilePath);
        // The first table's column names are the template's header cells, for example
        // "*Emp_FirstName"; the importers later strip the "*" and anything from "(" on.
        dsCurrent = ObjImportData.ReadExcelSheet(fileInfo);

        // Level columns are added only when both the level list and the template table exist. For
        // levels "Company" and "Branch" the new columns are "*Company" and "Branch".
        if (dsLevels.Tables.Count > 0 && dsLevels.Tables[0].Rows.Count > 0 && dsCurrent.Tables.Count > 0)
        {
            for (int i = 0; i < dsLevels.Tables[0].Rows.Count; i++)
            {
                if (i == 0)
                {
                    dsCurrent.Tables[0].Columns.Add("*" + Convert.ToString(dsLevels.Tables[0].Rows[i]["levelName"]));
                }
                else
                {
                    dsCurrent.Tables[0].Columns.Add(Convert.ToString(dsLevels.Tables[0].Rows[i]["levelName"]));
                }
            }
        }
        if (rblType.SelectedValue == "1")
        {
            // The sample row is added only when the template workbook has no data rows of its own.
            if (dsCurrent.Tables[0].Rows.Count == 0)
            {

                // Sample dates use dd-MMM-yyyy. In an English culture, 1990/06/02 becomes
                // "02-Jun-1990", and the month abbreviation follows the current culture.
                gstrDateFormat = "dd-MMM-yyyy";
                // Random.Next's upper bound is exclusive, so the sample employee code is between 1
                // and 9999.
                Random r = new Random(); int randnum = r.Next(1, 10000);

                DataRow dr = dsCurrent.Tables[0].NewRow();
                dr["*Emp_FirstName"] = "Jane";
                dr["Emp_MiddleName"] = "Marie";
                dr["Emp_LastName"] = "Doe";
                dr["Father_Name"] = "Doe";
                dr["Mother_Name"] = "Mary";
                dr["*DateOfBirth"] = (DateTime.Parse("1990/06/02")).ToString(gstrDateFormat);
                // Afterbirth_Record is "DateOfBirth_Record" in every branch, so this fills the
                // record-date column with the same date as the birth date.
                dr[Afterbirth_Record] = (DateTime.Parse("1990/06/02")).ToString(gstrDateFormat);
                dr["Blood_Group"] = "B-ve";
                dr["Email_Id"] = "jane@example.com";
                dr["*Contact_Address"] = "Main Street-Springfield";
                dr["Permanent_Address"] = "Main Street-Springfield";
                dr["Phone_Number"] = "5550100001";
                dr["Mobile_Number"] = "5550100002";
                dr["*Gender(Male | Female)"] = "Female";
                dr["Marital_Status(Single | Married)"] = "Single";
                dr["Nationality"] = "Indian";
                dr["Religion(Religion Name)"] = "Hindu";
                dr["Personal_EmailID"] = "Jane@example.com";
                dr["Passport_No"] = "A1234567";
                dr["Passport_ExpiryDate"] = (DateTime.Parse("2020/09/01")).ToString(gstrDateFormat);
                dr["Visa_No"] = "V1234567";
                dr["Visa_ExpiryDate"] = (DateTime.Parse("2020/09/01")).ToString(gstrDateFormat);
                dr["*Employee_Code"] = randnum;
                dr["Passport_No"] = "A1234567";
                dr["*DateOfJoining"] = (DateTime.Parse("2011/03/05")).ToString(gstrDateFormat);
                dr["Qualification_joiningtime"] = "BE";
                dr["Qualification_Employement"] = "BE";
                dr["CompOff_Eligible(0 | 1)"] = 0;
                dr["OT_Eligible(0 | 1)"] = 0;
                dr["Report_Exclude(0 | 1)"] = 0;
                dr["Employee_Status(0 | 1)"] = 1;
                dr["IsDeleted(0 | 1)"] = 0;
                dr["Hostel"] = 0;
                dr["*Designation"] = "Developer";
                // Grade cells are filled only for the Enterprise layout, selected through
                // isEnterprise above.
                if (isEnterprise == "1")
                {
                    dr["*Grade(Grade Name)"] = "Grade 4";
                    dr["*GradeNo(Grade Level)"] = "4";
                }
                dr["*Employee_Type"] = "Permanant";
                dr["*Employee_Category"] = "Programmer";
               
                dr["BasicSalary"] = "12000";
                
                // The first organization level is filled only when a user group is in session. The
                // name comes from the first top-level node returned for the session's level
                // rights, with a fixed fallback text when the name is empty or no top-level node
                // exists.
                if (Session["UserGroupName"] != null)
                {
                    dsLevels = class1.getOrgLevelUpdated(0, Convert.ToString(Session["LevelRights"]), 0, Convert.ToString(Session["UserGroupName"]));
                    DataTable dtorg = new DataTable();
                    // ParentId = 0 keeps only top-level nodes; ToTable copies the filtered view so
                    // Rows[0] is the first such node.
                    dsLevels.Tables[0].DefaultView.RowFilter = "ParentId = 0";
                    dtorg = dsLevels.Tables[0].DefaultView.ToTable();

                    if (dtorg.Rows.Count > 0)
                    {
                        if (Convert.ToString(dtorg.Rows[0]["name"]) != string.Empty)
                        {
                            // The first level column is written by position: 39 in the Enterprise
                            // layout and 37 in the standard layout. These are the same positions
                            // at which ImportMasterDataForCSV creates Level1 for the advanced
                            // type.
                            if (isEnterprise == "1")
                            {
                                dr[39] = Convert.ToString(dtorg.Rows[0]["name"]);
                            }
                            else if (isEnterprise == "0")
                            {
                                dr[37] = Convert.ToString(dtorg.Rows[0]["name"]);
                            }
                        }
                        else
                        {
                            if (isEnterprise == "1")
                            {
                                dr[39] = "Default First Level Hierarchy";
                            }
                            else if (isEnterprise == "0")
                            {
                                dr[37] = "Default First Level Hierarchy";
                            }
                        }
                    }
                    else
                    {
                        if (isEnterprise == "1")
                        {
                            dr[39] = "Default First Level Hierarchy";
                        }
                        else if (isEnterprise == "0")
                        {
                            dr[37] = "Default First Level Hierarchy";
                        }
                    }
                    
                }

                // The sample row is added only here, after all its cells are set.
                dsCurrent.Tables[0].Rows.Add(dr);
            }
        }
        else
        {
            

            // The simple sample fills only the starred fields plus the first level at position 6.
            // That is the column ImportMasterDataForCSV and ImportMasterDataForXls treat as the
            // mandatory organization level.
            if (dsCurrent.Tables[0].Rows.Count == 0)
            {

                gstrDateFormat = "dd-MMM-yyyy";
                Random r = new Random(); int randnum = r.Next(1, 10000);

                DataRow dr = dsCurrent.Tables[0].NewRow();
                dr["*Emp_FirstName"] = "John";
                dr["*Card_Number"] = "956";
                dr["*Employee_ID(LoginID)"] = "956";
                dr["*DateOfJoining"] = (DateTime.Parse("2015/01/01")).ToString(gstrDateFormat);
                dr["*Designation"] = "Developer";

                if (Session["UserGroupName"] != null)
                {
                    dsLevels = class1.getOrgLevelUpdated(0, Convert.ToString(Session["LevelRights"]), 0, Convert.ToString(Session["UserGroupName"]));
                    DataTable dtorg = new DataTable();
                    dsLevels.Tables[0].DefaultView.RowFilter = "ParentId = 0";
                    dtorg = dsLevels.Tables[0].DefaultView.ToTable();

                    if (dtorg.Rows.Count > 0)
                    {
                        if (Convert.ToString(dtorg.Rows[0]["name"]) != string.Empty)
                        {
                            // Position 6 is the first appended level column in the simple layout.
                            dr[6] = Convert.ToString(dtorg.Rows[0]["name"]);
                        }
                        else
                        {
                            dr[6] = "Default First Level Hierarchy";
                        }
                    }
                    else
                    {
                        dr[6] = "Default First Level Hierarchy";
                    }
                }

                dsCurrent.Tables[0].Rows.Add(dr);
            }

        }

        // Export turns the first table into CSV text: a header line from the column names, then
        // one line per row.
        string tran = Export(dsCurrent);

        // ASCII encoding replaces every non-ASCII character with "?", so localized level names or
        // sample values lose those characters in the download.
        byte[] arra = ASCIIEncoding.ASCII.GetBytes(tran);

        Response.Clear();
        // The attachment is named with a .csv extension, so the download is the CSV text, not the
        // template workbook.
        Response.AddHeader("Content-Type", "application/Excel");
        Response.AddHeader("Content-Disposition", "attachment;filename=TimecheckMasterData.csv");
        Response.BinaryWrite(arra);
        // Ending the response stops page processing, so no page markup is appended after the file
        // bytes.
        Response.End();
    }
    #endregion

    #region btn_UploadGrid_Click
    /// <summary>
    /// Writes the text of every grid row back to its staged record, keyed by the hidden id label.
    /// It then reads all staged rows again, serializes them as XML and resubmits them through
    /// InsertGridMasterData before reloading the grid.
    /// </summary>
    protected void btn_UploadGrid_Click(object sender, EventArgs e)
    {
        try
        {
            foreach (GridViewRow grv in gvImportMaster.Rows)
            {
                // FindControl returns null for an id missing from the row template; using .Text on
                // such a control throws, and the catch below shows the message. Only the grade
                // boxes are null-checked.
                Label lbl_Id = (Label)grv.FindControl("lbl_Id");
                TextBox txt_Emp_FirstName = (TextBox)grv.FindControl("txt_Emp_FirstName");
                TextBox txt_Emp_MiddleName = (TextBox)grv.FindControl("txt_Emp_MiddleName");
                TextBox txt_Emp_LastName = (TextBox)grv.FindControl("txt_Emp_LastName");
                TextBox txt_Father_Name = (TextBox)grv.FindControl("txt_Father_Name");
                TextBox txt_Mother_Name = (TextBox)grv.FindControl("txt_Mother_Name");
                TextBox txt_DateOfBirth = (TextBox)grv.FindControl("txt_DateOfBirth");
                TextBox txt_DateOfBirth_Record = (TextBox)grv.FindControl("txt_DateOfBirth_Record");
                TextBox txt_Blood_Group = (TextBox)grv.FindControl("txt_Blood_Group");
                TextBox txt_Email_Id = (TextBox)grv.FindControl("txt_Email_Id");
                TextBox txt_Contact_Address = (TextBox)grv.FindControl("txt_Contact_Address");
                TextBox txt_Permanent_Address = (TextBox)grv.FindControl("txt_Permanent_Address");
                TextBox txt_Phone_Number = (TextBox)grv.FindControl("txt_Phone_Number");
                TextBox txt_Mobile_Number = (TextBox)grv.FindControl("txt_Mobile_Number");
                TextBox txt_Gender = (TextBox)grv.FindControl("txt_Gender");
                TextBox txt_Marital_Status = (TextBox)grv.FindControl("txt_Marital_Status");
                TextBox txt_Nationality = (TextBox)grv.FindControl("txt_Nationality");
                TextBox txt_Religion = (TextBox)grv.FindControl("txt_Religion");
                TextBox txt_Personal_EmailID = (TextBox)grv.FindControl("txt_Personal_EmailID");
                TextBox txt_Passport_No = (TextBox)grv.FindControl("txt_Passport_No");
                TextBox txt_Passport_ExpiryDate = (TextBox)grv.FindControl("txt_Passport_ExpiryDate");
                TextBox txt_Visa_No = (TextBox)grv.FindControl("txt_Visa_No");
                TextBox txt_Visa_ExpiryDate = (TextBox)grv.FindControl("txt_Visa_ExpiryDate");
                TextBox txt_Employee_Code = (TextBox)grv.FindControl("txt_Employee_Code");
                TextBox txt_DateOfJoining = (TextBox)grv.FindControl("txt_DateOfJoining");
                TextBox txt_Qualification_joiningtime = (TextBox)grv.FindControl("txt_Qualification_joiningtime");
                TextBox txt_Qualification_Employement = (TextBox)grv.FindControl("txt_Qualification_Employement");
                TextBox txt_CompOff_Eligible = (TextBox)grv.FindControl("txt_CompOff_Eligible");
                TextBox txt_OT_Eligible = (TextBox)grv.FindControl("txt_OT_Eligible");
                TextBox txt_Report_Exclude = (TextBox)grv.FindControl("txt_Report_Exclude");
                TextBox txt_Employee_Status = (TextBox)grv.FindControl("txt_Employee_Status");
                TextBox txt_IsDeleted = (TextBox)grv.FindControl("txt_IsDeleted");
                TextBox txt_Hostel = (TextBox)grv.FindControl("txt_Hostel");
                TextBox txt_Designation = (TextBox)grv.FindControl("txt_Designation");
                TextBox txt_Grade = (TextBox)grv.FindControl("txt_Grade");
                TextBox txt_GradeNo = (TextBox)grv.FindControl("txt_GradeNo");
                TextBox txt_Employee_Type = (TextBox)grv.FindControl("txt_Employee_Type");
                TextBox txt_Employee_Category = (TextBox)grv.FindControl("txt_Employee_Category");
                TextBox txt_BasicSalary = (TextBox)grv.FindControl("txt_BasicSalary");
                TextBox txt_Level1 = (TextBox)grv.FindControl("txt_Level1");
                TextBox txt_Level2 = (TextBox)grv.FindControl("txt_Level2");
                TextBox txt_Level3 = (TextBox)grv.FindControl("txt_Level3");
                TextBox txt_Level4 = (TextBox)grv.FindControl("txt_Level4");
                TextBox txt_Level5 = (TextBox)grv.FindControl("txt_Level5");
                TextBox txt_Level6 = (TextBox)grv.FindControl("txt_Level6");
                TextBox txt_Level7 = (TextBox)grv.FindControl("txt_Level7");
                TextBox txt_Level8 = (TextBox)grv.FindControl("txt_Level8");
                TextBox txt_Level9 = (TextBox)grv.FindControl("txt_Level9");
                TextBox txt_Level10 = (TextBox)grv.FindControl("txt_Level10");

                string strGrade = string.Empty;
                string strGradeNo = string.Empty;
                // Grade values are read only in the Enterprise edition, where those grid columns
                // are visible; other editions always send "0" for both.
                if (Convert.ToString(Session["Demo"]) == "Enterprise")
                {
                    if (txt_Grade != null)
                    {
                        strGrade = txt_Grade.Text;
                    }
                    if (txt_GradeNo != null)
                    {
                        strGradeNo = txt_GradeNo.Text;
                    }
                }
                else
                {
                    strGrade = "0";
                    strGradeNo = "0";
                }
                // All 50 values are passed by position and must stay in EditImportErrorData's
                // parameter order; adding a field means changing both this call and the
                // FindControl list above.
                ObjImportData.EditImportErrorData(lbl_Id.Text, txt_Emp_FirstName.Text, txt_Emp_MiddleName.Text, txt_Emp_LastName.Text, txt_Father_Name.Text, txt_Mother_Name.Text,
                    txt_DateOfBirth.Text, txt_DateOfBirth_Record.Text, txt_Blood_Group.Text, txt_Email_Id.Text, txt_Contact_Address.Text, txt_Permanent_Address.Text, txt_Phone_Number.Text,
                    txt_Mobile_Number.Text, txt_Gender.Text, txt_Marital_Status.Text, txt_Nationality.Text, txt_Religion.Text, txt_Personal_EmailID.Text, txt_Passport_No.Text,
                    txt_Passport_ExpiryDate.Text, txt_Visa_No.Text, txt_Visa_ExpiryDate.Text, txt_Employee_Code.Text, txt_DateOfJoining.Text, txt_Qualification_joiningtime.Text,
                    txt_Qualification_Employement.Text, txt_CompOff_Eligible.Text, txt_OT_Eligible.Text, txt_Report_Exclude.Text, txt_Employee_Status.Text, txt_IsDeleted.Text, txt_Hostel.Text,
                    txt_Designation.Text, strGrade, strGradeNo, txt_Employee_Type.Text, txt_Employee_Category.Text, txt_BasicSalary.Text, txt_Level1.Text, txt_Level2.Text, txt_Level3.Text,
                    txt_Level4.Text, txt_Level5.Text, txt_Level6.Text, txt_Level7.Text, txt_Level8.Text, txt_Level9.Text, txt_Level10.Text);

            }

            // getting all the data from grid
            DataSet ds = new DataSet();
            ds = ObjImportData.SelectImportErrorData();
            // The table is renamed TheData so the XML row elements carry the same name as the
            // dataset built by ImportMasterDataForCSV.
            ds.Tables[0].TableName = "TheData";
            StringWriter oStringWriter = new StringWriter();
            // WriteXml without a mode writes only the data, not the schema.
            ds.WriteXml(oStringWriter);

            String strXmlOutput;
            strXmlOutput = Convert.ToString(oStringWriter);


            // The last argument is 0 here and in the CSV reader; the Excel reader passes 1.
            ObjImportData.InsertGridMasterData(strXmlOutput, Convert.ToString(Session["Demo"]), 0); // call to BAL

            // The script text is reset first so the alert registered under "Alert" contains only
            // this message.
            strScript = "";
            strScript += "<script language='javascript'>";
            strScript += "alert('" + rm.GetString("Alert_FileUploadedandDataareimportedSucessfully", ci).Replace("\r", "").Replace("\n", "") + "');";
            strScript += "</script>";
            Page.RegisterStartupScript("Alert", strScript);
            if (aFile != null)
            {
                aFile.Dispose();
            }
            loadGridData();
        }
        catch (Exception ex)
        {
            strScript = "";
            strScript += "<script language='javascript'>";
            // On failure nothing is reloaded; the grid keeps showing the rows from before the
            // click.
            strScript += "alert('" + ex.Message.ToString() + "');";
            strScript += "</script>";
            Page.RegisterStartupScript("Alert", strScript);
        }
    }
    #endregion
    #endregion



    #region ImportFunctions
    #region ImportMasterDataForCSV
    /// <summary>
    /// Reads a delimited file line by line into a table named TheData, with columns taken from the
    /// header line. The header field count must match the selected type: more than 16 fields means
    /// the advanced layout. The advanced type stages all rows as XML and returns 1. The simple type
    /// converts each joining date, checks mandatory fields, checks duplicates within the file and
    /// against existing employees, checks the license and inserts. Every failure registers an
    /// alert, disposes the reader and returns 0.
    /// </summary>
    private int ImportMasterDataForCSV(FileInfo fileInfo)
    {
        // Split takes a char array, so the configured single delimiter is wrapped here.
        char[] chrDelimiter = { chrImportDelimiter };
        string msgerr = string.Empty; string strErrorMsg = string.Empty;
        Int32 intExcelRecCount;

        // Create New DataSet and Table to hold imported Data
        DataSet dsImport = new DataSet();
        // The table name TheData is the element name written into the XML sent to
        // InsertGridMasterData.
        DataTable dtImport = dsImport.Tables.Add("TheData");

        // The stream is stored in the shared field so the caller can dispose it even after an
        // exception here.
        aFile = new FileStream(fileInfo.FullName.ToString(), FileMode.Open);
        System.IO.StreamReader oStreamReader = new System.IO.StreamReader(aFile);

        // Column count setting  - Header Line is tacken and number of columns
        string strLineRead; string[] LineColumns; int intHeaderColumnCount;
        // Semicolons become commas before splitting, so with the default comma delimiter "A;B,C"
        // gives three fields. ReadLine returns null for an empty file, and the Replace then
        // throws; the upload handler's catch reports that.
        strLineRead = oStreamReader.ReadLine(); strLineRead = strLineRead.Replace(";", ",");
        LineColumns = strLineRead.Split(chrDelimiter); intHeaderColumnCount = LineColumns.Length;
     
        // The header's field count is the contract for every later line. For example, a 40-field
        // header with the simple type selected, or a 10-field header with the advanced type, stops
        // the import with a "select the other template" alert.
        if (intHeaderColumnCount > 16)
        {
            if (rblType.SelectedValue == "0")
            {
                
                msgerr = "Please select the simple import type templete file";
                strErrorMsg = "<script language='javascript' type='text/javascript'>alert('" + msgerr.Replace("\r", "").Replace("\n", "") + "');</script>";
                Page.RegisterStartupScript("AlertErrorMsg", strErrorMsg);
                oStreamReader.Dispose();
                aFile.Dispose();
                return 0;
            }
        }
        else
        {
            if (rblType.SelectedValue == "1")
            {
                
                msgerr = "Please select the advanced import type templete file";
                strErrorMsg = "<script language='javascript' type='text/javascript'>alert('" + msgerr.Replace("\r", "").Replace("\n", "") + "');</script>";
                Page.RegisterStartupScript("AlertErrorMsg", strErrorMsg);
                oStreamReader.Dispose();
                aFile.Dispose();
                return 0;
            }
        }

        // Build Structure from ExcelFile Header
        string strBasicSalary = string.Empty;
        // Header cells are normalized into column names by trimming and removing quotes, "*" and
        // spaces, then cutting at "(". For example, "*Gender(Male | Female)" becomes "Gender" and
        // "\"*Employee_ID(LoginID)\"" becomes "Employee_ID".
        if (rblType.SelectedValue == "0")
        {
            for (int intCounter = 0; intCounter <= LineColumns.GetUpperBound(0); intCounter++)
            {
                dtImport.Columns.Add(LineColumns[intCounter].Trim().Replace("\"", "").Replace("*", "").Replace(" ", "").Replace(";", ",").Split('(')[0]);
                if (intCounter > 0)
                {
                    // strBasicSalary keeps the normalized name of the column that follows
                    // BasicSalary; the advanced branch below sets it to "Level1".
                    if (LineColumns[intCounter - 1].Trim().Replace("\"", "").Replace("*", "").Replace(" ", "").Split('(')[0] == "BasicSalary")
                    {
                        strBasicSalary = LineColumns[intCounter].Trim().Replace("\"", "").Replace("*", "").Replace(" ", "").Split('(')[0];
                    }
                }

            }
        }
        else if (Convert.ToString(Session["Demo"]) == "Enterprise")
        { 
            // In the Enterprise advanced layout only the first 39 header fields (indices 0 to 38)
            // name columns, and the level columns are added under fixed names below. A header with
            // fewer than 39 fields throws an index error here.
            for (int intCounter = 0; intCounter <= 38; intCounter++)
            {
                dtImport.Columns.Add(LineColumns[intCounter].Trim().Replace("\"", "").Replace("*", "").Replace(" ", "").Replace(";", ",").Split('(')[0]);
                if (intCounter > 0)
                {
                    if (LineColumns[intCounter - 1].Trim().Replace("\"", "").Replace("*", "").Replace(" ", "").Split('(')[0] == "BasicSalary")
                    {
                        strBasicSalary = LineColumns[intCounter].Trim().Replace("\"", "").Replace("*", "").Replace(" ", "").Split('(')[0];
                    }
                }
            }           
        }
        else
        {           
            // In the standard advanced layout the first 37 header fields (indices 0 to 36) name
            // columns.
            for (int intCounter = 0; intCounter <= 36; intCounter++)
            {
                dtImport.Columns.Add(LineColumns[intCounter].Trim().Replace("\"", "").Replace("*", "").Replace(" ", "").Replace(";", ",").Split('(')[0]);
                if (intCounter > 0)
                {
                    if (LineColumns[intCounter - 1].Trim().Replace("\"", "").Replace("*", "").Replace(" ", "").Split('(')[0] == "BasicSalary")
                    {
                        strBasicSalary = LineColumns[intCounter].Trim().Replace("\"", "").Replace("*", "").Replace(" ", "").Split('(')[0];
                    }
                }
            }
           
        }

        if (rblType.SelectedValue == "1")
        {
            strBasicSalary = "Level1";

            if (Convert.ToString(Session["Demo"]) == "Enterprise")
            {
                // Counters 38 to 47 produce Level1 to Level10 (38 - 37 = 1, 47 - 37 = 10), so
                // Enterprise tables get 49 columns with Level1 at index 39.
                for (int intCounter = 38; intCounter <= 47; intCounter++)
                {
                    dtImport.Columns.Add("Level" + (intCounter - 37));
                }
            }
            else
            {
                // Counters 36 to 45 produce Level1 to Level10, so standard tables get 47 columns
                // with Level1 at index 37.
                for (int intCounter = 36; intCounter <= 45; intCounter++)
                {
                    dtImport.Columns.Add("Level" + (intCounter - 35));
                }
            }
        }
        else
        {
            // Simple tables are padded with columns named "Field" plus their index up to index 51,
            // so every row can be filled to 52 cells. A 7-field header, for example, gets Field7
            // to Field51.
            for (int intCounter = LineColumns.GetUpperBound(0) + 1; intCounter <= 51; intCounter++)
            {
                dtImport.Columns.Add("Field" + intCounter);
            }
        }
        // Read Source from Excel
        strLineRead = oStreamReader.ReadLine();
        // Advanced rows are copied as text without validation here; the data layer receives them
        // through InsertGridMasterData.
        if (rblType.SelectedValue == "1")
        {
            while (strLineRead != null)
            {
                strLineRead = strLineRead.Replace(";", ",");
                LineColumns = strLineRead.Split(chrDelimiter);

                gstrDateFormat = "dd-MMM-yyyy";

                // A line with more fields than the header means a value contained the delimiter,
                // because quotes are not honored when splitting, and the import stops.
                if (LineColumns.Length > intHeaderColumnCount)
                {
                    
                    msgerr = rm.GetString("Alert_Commashouldnotbeusedinanyofthedata", ci);
                    strErrorMsg = "<script language='javascript' type='text/javascript'>alert('" + msgerr.Replace("\r", "").Replace("\n", "") + "');</script>";
                    Page.RegisterStartupScript("AlertErrorMsg", strErrorMsg);
                    oStreamReader.Dispose();
                    aFile.Dispose();
                    return 0;
                }

                // A line that splits into one field, including a blank line (splitting "" gives
                // one empty field), is taken as a wrong separator and stops the whole import.
                if (LineColumns.Length <= 1)
                {
                    
                    msgerr = rm.GetString("ImportFiles_Separation", ci);
                    strErrorMsg = "<script language='javascript' type='text/javascript'>alert('" + msgerr.Replace("\r", "").Replace("\n", "") + "');</script>";
                    Page.RegisterStartupScript("AlertErrorMsg", strErrorMsg);
                    oStreamReader.Dispose();
                    aFile.Dispose();
                    return 0;
                }


                DataRow dr = dtImport.NewRow();
                for (int intCounter = 0; intCounter <= LineColumns.GetUpperBound(0); intCounter++)
                {
                    // Surrounding quotes are removed from each value only after splitting, so a
                    // quoted value that contains the delimiter has already been split apart.
                    dr[intCounter] = LineColumns[intCounter].Trim().Replace("\"", "");
                }

                if (Convert.ToString(Session["Demo"]) == "Enterprise")
                {
                    // Cells after the last field read are set to empty strings instead of being
                    // left as DBNull.
                    for (int intCounter = LineColumns.GetUpperBound(0) + 1; intCounter <= 47; intCounter++)
                    {
                        dr[intCounter] = "";
                    }
                }
                else
                {
                    for (int intCounter = LineColumns.GetUpperBound(0) + 1; intCounter <= 45; intCounter++)
                    {
                        dr[intCounter] = "";
                    }
                }


                dtImport.Rows.Add(dr);

                strLineRead = oStreamReader.ReadLine();
            }
            // The reader is closed before the database call, so the uploaded file is no longer
            // locked when the caller deletes it.
            oStreamReader.Dispose();
            aFile.Dispose();
            // A file with only a header line produces no rows and ends with the "no record" alert.
            if (dsImport.Tables[0].Rows.Count == 0)
            {
                
                msgerr = rm.GetString("Alert_ThereisnorecordintheImportfile", ci);
                strErrorMsg = "<script language='javascript' type='text/javascript'>alert('" + msgerr.Replace("\r", "").Replace("\n", "") + "');</script>";
                Page.RegisterStartupScript("AlertErrorMsg", strErrorMsg);
                oStreamReader.Dispose();
                aFile.Dispose();
                return 0;
            }

            StringWriter oStringWriter = new StringWriter();
            dsImport.WriteXml(oStringWriter);

            String strXmlOutput;
            strXmlOutput = Convert.ToString(oStringWriter);

            // On success the caller runs loadGridData, which reads the staged rows back through
            // SelectImportErrorData for the grid.
            ObjImportData.InsertGridMasterData(strXmlOutput, Convert.ToString(Session["Demo"]), 0); // call to BAL

            return 1;
        }
        else
        {
            // Simple-type path: the rows are validated here before anything reaches the database.
            while (strLineRead != null)
            {
                gstrDateFormat = "dd-MMM-yyyy";
                strLineRead = strLineRead.Replace(";", ",");
                LineColumns = strLineRead.Split(chrDelimiter);

                // The joining date is read as dd-MMM-yyyy when Session["MDateFormat"] is set and
                // as dd/MM/yyyy otherwise; the earlier assignment in the loop is always replaced.
                if (Session["MDateFormat"] != null)
                {
                    gstrDateFormat = "dd-MMM-yyyy";
                }
                else
                {
                    gstrDateFormat = "dd/MM/yyyy";
                }

                // alert commas 
                if (LineColumns.Length > intHeaderColumnCount)
                {
                    
                    msgerr = rm.GetString("Alert_Commashouldnotbeusedinanyofthedata", ci);
                    strErrorMsg = "<script language='javascript' type='text/javascript'>alert('" + msgerr.Replace("\r", "").Replace("\n", "") + "');</script>";
                    Page.RegisterStartupScript("AlertErrorMsg", strErrorMsg);
                    oStreamReader.Dispose();
                    aFile.Dispose();
                    return 0;
                }

                if (LineColumns.Length <= 1)
                {
                    
                    msgerr = rm.GetString("ImportFiles_Separation", ci);
                    strErrorMsg = "<script language='javascript' type='text/javascript'>alert('" + msgerr.Replace("\r", "").Replace("\n", "") + "');</script>";
                    Page.RegisterStartupScript("AlertErrorMsg", strErrorMsg);
                    oStreamReader.Dispose();
                    aFile.Dispose();
                    return 0;
                }

                try
                {
                    // Field 4 is treated as the joining date. Quotes, semicolons and apostrophes
                    // are removed before conversion, and ToDateTime throws when the converted text
                    // is not a date. A blank field skips the conversion.
                    if (LineColumns[4].Trim().Replace("\"", "") != String.Empty)
                    {
                        strDateOfJoining = objCommon.DateConvertion(gstrDateFormat, LineColumns[4].Trim().Replace("\"", "").Replace(";", "").Replace("'", ""));
                        System.Convert.ToDateTime(strDateOfJoining); // will throw exception if not valide date
                    }
                }
                catch (Exception)
                {
                    // Both branches build the same kind of alert; the resource key differs by the
                    // selected import type.
                    if (rblType.SelectedValue == "1")
                    {
                        
                        msgerr = rm.GetString("Alert_PleasechecktheDateOfjoiningFormat", ci);
                        strErrorMsg = "<script language='javascript' type='text/javascript'>alert('" + msgerr.Replace("\r", "").Replace("\n", "") + "');</script>";
                    }
                    else
                    { 
                       
                        msgerr = rm.GetString("Alert_PleasechecktheDateOfjoiningFormat1", ci);
                        strErrorMsg = "<script language='javascript' type='text/javascript'>alert('" + msgerr.Replace("\r", "").Replace("\n", "") + "');</script>";
                    }

                    Page.RegisterStartupScript("AlertErrorMsg", strErrorMsg);
                    oStreamReader.Dispose();
                    aFile.Dispose();
                    return 0;
                }

                DataRow dr = dtImport.NewRow();
                for (int intCounter = 0; intCounter <= LineColumns.GetUpperBound(0); intCounter++)
                {
                    // Column 4 receives the converted joining date instead of the raw text, so the
                    // data layer gets one date format whichever input format was used.
                    if (intCounter == 4)
                    {
                        dr[intCounter] = strDateOfJoining;
                    }
                    else
                    {
                        dr[intCounter] = LineColumns[intCounter].Trim().Replace("\"", "");
                    }

                }

                // Cells from the end of the line up to index 51 are set to empty strings.
                for (int intCounter = LineColumns.GetUpperBound(0) + 1; intCounter <= 51; intCounter++)
                {
                    dr[intCounter] = "";
                }

                dtImport.Rows.Add(dr);

                strLineRead = oStreamReader.ReadLine();
            }
            oStreamReader.Dispose();
            aFile.Dispose();
            if (dsImport.Tables[0].Rows.Count == 0)
            {
               
                msgerr = rm.GetString("Alert_ThereisnorecordintheImportfile", ci);
                strErrorMsg = "<script language='javascript' type='text/javascript'>alert('" + msgerr.Replace("\r", "").Replace("\n", "") + "');</script>";
                Page.RegisterStartupScript("AlertErrorMsg", strErrorMsg);
                oStreamReader.Dispose();
                aFile.Dispose();
                return 0;
            }

            // The license check runs before the mandatory-field checks, and on refusal it has
            // already registered its own alert.
            bool blnNoOfEmployeeForLicense = CheckNoOfEmployeeForLicense(dsImport); // check license
            if (blnNoOfEmployeeForLicense)
            {
                /* Check Employee fe fill the mandatory fillinfs */
                dsImport.Tables[0].DefaultView.RowFilter = "Emp_FirstName IS NULL OR Emp_FirstName = ''";
                // Each mandatory check overwrites msgerr, so only the last failing check's message
                // is shown. For example, rows missing both a first name and a designation get only
                // the designation message.
                if (dsImport.Tables[0].DefaultView.Count > 0)
                {
                    
                    msgerr = rm.GetString("Alert_PleasefillEmployeeFirstNameforallemployees", ci);
                }

                dsImport.Tables[0].DefaultView.RowFilter = "Card_Number IS NULL OR Card_Number = ''";
                if (dsImport.Tables[0].DefaultView.Count > 0)
                {
                    
                    msgerr = rm.GetString("Alert_PleasefillEmployeeCardIDforallemployees", ci);
                }

                dsImport.Tables[0].DefaultView.RowFilter = "Employee_Id IS NULL OR Employee_Id = ''";
                if (dsImport.Tables[0].DefaultView.Count > 0)
                {
                   
                    msgerr = rm.GetString("Alert_PleasefillEmployeeIDforallemployees", ci);
                }

                dsImport.Tables[0].DefaultView.RowFilter = "DateOfJoining IS NULL OR DateOfJoining = ''";
                if (dsImport.Tables[0].DefaultView.Count > 0)
                {
                   
                    msgerr = rm.GetString("Alert_PleasefillDateOfJoiningforallemployees", ci);
                }

                dsImport.Tables[0].DefaultView.RowFilter = "Designation IS NULL OR Designation = ''";
                if (dsImport.Tables[0].DefaultView.Count > 0)
                {
                   
                    msgerr = rm.GetString("Alert_PleasefillDesignationforallemployees", ci);
                }

                // Column 6 holds the first organization level whatever its header text is, so the
                // message names that header. This check runs only when no other mandatory message
                // is set.
                string strColumnName; strColumnName = dsImport.Tables[0].Columns[6].ColumnName.ToString();
                dsImport.Tables[0].DefaultView.RowFilter = strColumnName.Trim() + " IS NULL OR " + strColumnName.Trim() + " = ''";
                if (dsImport.Tables[0].DefaultView.Count > 0 && msgerr == string.Empty)
                {
                  
                    msgerr = rm.GetString("Alert_Pleasefill", ci) + " " + strColumnName + " " + rm.GetString("Alert_forallemployees", ci);
                }

                if (msgerr != string.Empty)
                {
                    strErrorMsg = "<script language='javascript' type='text/javascript'>alert('" + msgerr.Replace("\r", "").Replace("\n", "") + "');</script>";
                    Page.RegisterStartupScript("AlertErrorMsg", strErrorMsg);
                    oStreamReader.Dispose();
                    aFile.Dispose();
                    return 0;
                }

                /*----------Check for duplicate records-----------------*/

                foreach (DataRow dr in dsImport.Tables[0].Rows)
                {
                    // Each row filters the table on its own card number; a count above 1 means
                    // another row shares it. Apostrophes are doubled to keep the filter literal
                    // valid, so "A'1" becomes 'A''1'.
                    dsImport.Tables[0].DefaultView.RowFilter = "Card_Number = '" + dr["Card_Number"].ToString().Replace("'", "''") + "'";
                    if (dsImport.Tables[0].DefaultView.Count > 1)
                    {
                        // JavaScriptStringEncode escapes the value so it cannot end the alert's
                        // string literal early.
                        strErrorMsg = "<script language='javascript' type='text/javascript'>alert('Card Number " + HttpUtility.JavaScriptStringEncode(Convert.ToString(dr["Card_Number"])) + " is duplicated');</script>";
                        Page.RegisterStartupScript("AlertErrorMsg", strErrorMsg);
                        oStreamReader.Dispose();
                        aFile.Dispose();
                        return 0;
                    }

                    // The same within-file test for Employee_ID; unlike the other exits, this one
                    // returns without disposing the reader.
                    dsImport.Tables[0].DefaultView.RowFilter = "Employee_ID = '" + dr["Employee_ID"].ToString().Replace("'", "''") + "'";
                    if (dsImport.Tables[0].DefaultView.Count > 1)
                    {
                        strErrorMsg = "<script language='javascript' type='text/javascript'>alert('Employee ID " + HttpUtility.JavaScriptStringEncode(Convert.ToString(dr["Employee_ID"])) + " is duplicated');</script>";
                        Page.RegisterStartupScript("AlertErrorMsg", strErrorMsg);
                        return 0;
                    }
                }

                // Get the data available in database
                DataSet dsComplete = new DataSet();
                // Existing employees are checked by comparing SwipeCardNo with Card_Number and
                // Employee_Code_Id with Employee_ID.
                dsComplete = ObjImportData.GetEmployeeInformation();

                foreach (DataRow dr in dsImport.Tables[0].Rows)
                {
                    // A match in the existing data stops the import at the first clashing row,
                    // before anything is inserted.
                    dsComplete.Tables[0].DefaultView.RowFilter = "SwipeCardNo = '" + dr["Card_Number"].ToString().Replace("'", "''") + "'";
                    if (dsComplete.Tables[0].DefaultView.Count > 0)
                    {
                        strErrorMsg = "<script language='javascript' type='text/javascript'>alert('Card Number " + HttpUtility.JavaScriptStringEncode(Convert.ToString(dr["Card_Number"])) + " is duplicated');</script>";
                        Page.RegisterStartupScript("AlertErrorMsg", strErrorMsg);
                        oStreamReader.Dispose();
                        aFile.Dispose();
                        return 0;
                    }

                    dsComplete.Tables[0].DefaultView.RowFilter = "Employee_Code_Id = '" + dr["Employee_ID"].ToString().Replace("'", "''") + "'";
                    if (dsComplete.Tables[0].DefaultView.Count > 0)
                    {
                        strErrorMsg = "<script language='javascript' type='text/javascript'>alert('Employee code Id " + HttpUtility.JavaScriptStringEncode(Convert.ToString(dr["Employee_ID"])) + " is duplicated');</script>";
                        Page.RegisterStartupScript("AlertErrorMsg", strErrorMsg);
                        oStreamReader.Dispose();
                        aFile.Dispose();
                        return 0;
                    }
                }

                // The rows are inserted only after every check passes. ApplnMode from the session
                // is passed as a boolean and the selected type as an integer.
                ObjImportData.InsertMasterDataEnterPrise(dsImport, Convert.ToBoolean(Session["ApplnMode"]), Convert.ToInt32(rblType.SelectedValue)); // call to BAL
                return 1;

            }
            else
            {
                // Returns 0 when the license check refuses; its own alert is already registered.
                return 0;
            }
        }
    }
    #endregion

    #region ImportMasterDataForXls
    /// <summary>
    /// Reads the first sheet through ReadExcelSheet and normalizes its header names. Columns after
    /// the fixed part are renamed to Level1 onward and the table is padded with extra columns. The
    /// advanced type stages the table as XML and returns 1. The simple type checks mandatory
    /// fields, joining dates and duplicates within the sheet, then inserts. Unlike the CSV reader
    /// it does not compare against existing employees.
    /// </summary>
    private int ImportMasterDataForXls(FileInfo fileInfo)
    {
        string msgerr = string.Empty; string strErrorMsg = string.Empty;
        DataSet dsImport = new DataSet();
        dsImport = ObjImportData.ReadExcelSheet(fileInfo);
        string strBasicSalary=string.Empty;
        // Used with TrimStart to remove the leading "*" that marks mandatory header cells.
        Char cHeaderColumnCount = '*';
        int n = 0;
        // Requires ReadExcelSheet to return at least one table; a sheet without data rows ends
        // with the "no record" alert.
        if (dsImport.Tables[0].Rows.Count == 0)
        {
            msgerr = rm.GetString("Alert_ThereisnorecordintheImportfile", ci);
            strErrorMsg = "<script language='javascript' type='text/javascript'>alert('" + msgerr.Replace("\r", "").Replace("\n", "") + "');</script>";
            Page.RegisterStartupScript("AlertErrorMsg", strErrorMsg);

            return 0;
        }
        else
        {

            String strColumnName = string.Empty;
            for (int i = 0; i < dsImport.Tables[0].Columns.Count; i++)
            {
                if (dsImport.Tables[0].Columns[i].ColumnName.ToString().Trim().Contains("*"))
                {
                    // Header names lose the leading "*" and everything from "(" on, so
                    // "*Gender(Male | Female)" becomes "Gender". Unlike the CSV reader, inner
                    // spaces are kept.
                    dsImport.Tables[0].Columns[i].ColumnName = dsImport.Tables[0].Columns[i].ColumnName.ToString().Trim().TrimStart(cHeaderColumnCount).Split('(')[0];
                }
                else
                {
                    dsImport.Tables[0].Columns[i].ColumnName = dsImport.Tables[0].Columns[i].ColumnName.ToString().Trim().Split('(')[0];
                }

                if (rblType.SelectedValue == "1")
                {
                    if (Convert.ToString(Session["Demo"]) == "Enterprise")
                    {
                        // In the Enterprise advanced layout, columns after index 38 are renamed in
                        // order, so index 39 becomes Level1 and index 40 becomes Level2, matching
                        // the CSV layout.
                        if (i > 38)
                        {
                            n = n + 1;
                            dsImport.Tables[0].Columns[i].ColumnName = "Level" + Convert.ToString(n);
                        }
                    }
                    else
                    {
                        // In the standard advanced layout, index 37 becomes Level1.
                        if (i > 36)
                        {
                            n = n + 1;
                            dsImport.Tables[0].Columns[i].ColumnName = "Level" + Convert.ToString(n);
                        }
                    }
                }
            }

            if (rblType.SelectedValue == "1")
            {
                strBasicSalary = "Level1";

                // The advanced table is widened to at least 49 columns. The added columns are
                // named "Level " plus a number continuing from n, with a space that the renamed
                // columns do not have.
                int intAddColumns = 49 - dsImport.Tables[0].Columns.Count;
                if (intAddColumns > 0)
                {
                    for (int i = 0; i <= intAddColumns; i++)
                    {
                        dsImport.Tables[0].Columns.Add("Level " + (n + i));
                    }
                }
            }
            else
            {
                // The simple table is widened to at least 52 columns, with added columns named
                // "Column " plus the loop index.
                int intAddColumns = 52 - dsImport.Tables[0].Columns.Count;
                if (intAddColumns > 0)
                {
                    for (int i = 0; i <= intAddColumns; i++)
                    {
                        dsImport.Tables[0].Columns.Add("Column " + i);
                    }
                }
            }

            // The license check runs for both types, but its result gates only the simple path
            // below; for the advanced type, a refusal still registers its alert.
            bool blnNoOfEmployeeForLicense = CheckNoOfEmployeeForLicense(dsImport); // check license
            if (rblType.SelectedValue == "1")
            {
                StringWriter oStringWriter = new StringWriter();
                dsImport.WriteXml(oStringWriter);

                String strXmlOutput;
                strXmlOutput = Convert.ToString(oStringWriter);

                // The last argument 1 marks this staged XML as coming from an Excel file, where
                // the CSV reader passes 0.
                ObjImportData.InsertGridMasterData(strXmlOutput, Convert.ToString(Session["Demo"]),1); // call to BAL

                return 1;
            }

            if (blnNoOfEmployeeForLicense)
            {
               
                /* Check Employee fe fill the mandatory fillinfs */
                dsImport.Tables[0].DefaultView.RowFilter = "Emp_FirstName IS NULL OR CONVERT(Emp_FirstName, System.String)  = ''";
                // The provider may type a column as numeric or date, so each value is converted to
                // string before being compared with ''. As in the CSV reader, the last failing
                // check decides the message.
                if (dsImport.Tables[0].DefaultView.Count > 0)
                {
                    
                    msgerr = rm.GetString("Alert_PleasefillEmployeeFirstNameforallemployees", ci);
                }

                dsImport.Tables[0].DefaultView.RowFilter = "Card_Number IS NULL OR CONVERT(Card_Number, System.String) = ''";
                if (dsImport.Tables[0].DefaultView.Count > 0)
                {

                    msgerr = rm.GetString("Alert_PleasefillEmployeeCardIDforallemployees", ci);
                }

                dsImport.Tables[0].DefaultView.RowFilter = "Employee_Id IS NULL OR CONVERT(Employee_Id, System.String) = ''";
                if (dsImport.Tables[0].DefaultView.Count > 0)
                {
                    
                    msgerr = rm.GetString("Alert_PleasefillEmployeeIDforallemployees", ci);
                }

                dsImport.Tables[0].DefaultView.RowFilter = "DateOfJoining IS NULL OR CONVERT(DateOfJoining,System.String) = ''";
                if (dsImport.Tables[0].DefaultView.Count > 0)
                {
                   
                    msgerr = rm.GetString("Alert_PleasefillDateOfJoiningforallemployees", ci);
                }

                dsImport.Tables[0].DefaultView.RowFilter = "Designation IS NULL OR CONVERT(Designation,System.String) = ''";
                if (dsImport.Tables[0].DefaultView.Count > 0)
                {
                   
                    msgerr = rm.GetString("Alert_PleasefillDesignationforallemployees", ci);
                }

                // Column 6 is the first organization-level column, checked only when no other
                // mandatory message is set.
                strColumnName = dsImport.Tables[0].Columns[6].ColumnName.ToString();
                dsImport.Tables[0].DefaultView.RowFilter = strColumnName.Trim() + " IS NULL OR CONVERT( " + strColumnName.Trim() + " ,System.String) = ''";
                if (dsImport.Tables[0].DefaultView.Count > 0 && msgerr == string.Empty)
                {
                   
                    msgerr = rm.GetString("Alert_Pleasefill", ci) + " " + strColumnName + " " + rm.GetString("Alert_forallemployees", ci).Replace("\r", "").Replace("\n", "");
                }

                if (msgerr != string.Empty)
                {
                    strErrorMsg = "<script language='javascript' type='text/javascript'>alert('" + msgerr.Replace("\r", "").Replace("\n", "") + "');</script>";
                    Page.RegisterStartupScript("AlertErrorMsg", strErrorMsg);

                    return 0;
                }

                foreach (DataRow dr in dsImport.Tables[0].Rows)
                {
                    try
                    {
                        gstrDateFormat = "dd-MMM-yyyy";
                        // As in the CSV reader, Session["MDateFormat"] chooses between dd-MMM-yyyy
                        // and dd/MM/yyyy.
                        if (Session["MDateFormat"] != null)
                        {
                            gstrDateFormat = "dd-MMM-yyyy";
                        }
                        else
                        {
                            gstrDateFormat = "dd/MM/yyyy";
                        }
                        // A joining date that DateConvertion cannot convert throws, and the catch
                        // stops the import with the date-format alert. The converted value is kept
                        // in strDateOfJoining, not written back to the row.
                        strDateOfJoining = objCommon.DateConvertion(gstrDateFormat, dr["DateOfJoining"].ToString());

                    }
                    catch (Exception)
                    {
                        if (rblType.SelectedValue == "1")
                        {

                            msgerr = rm.GetString("Alert_PleasechecktheDateOfjoiningFormat", ci);
                            strErrorMsg = "<script language='javascript' type='text/javascript'>alert('" + msgerr.Replace("\r", "").Replace("\n", "") + "');</script>";
                        }
                        else
                        {
                            msgerr = rm.GetString("Alert_PleasechecktheDateOfjoiningFormat1", ci);
                            strErrorMsg = "<script language='javascript' type='text/javascript'>alert('" + msgerr.Replace("\r", "").Replace("\n", "") + "');</script>";
                        }

                        Page.RegisterStartupScript("AlertErrorMsg", strErrorMsg);
                        return 0;
                    }

                    #region Check for the Duplicate
                    // The duplicate checks here compare rows within the sheet only; apostrophes
                    // are doubled for the filter literal as in the CSV reader.
                    dsImport.Tables[0].DefaultView.RowFilter = "Card_Number = '" + dr["Card_Number"].ToString().Replace("'", "''") + "'";
                    if (dsImport.Tables[0].DefaultView.Count > 1)
                    {
                        strErrorMsg = "<script language='javascript' type='text/javascript'>alert('Card Number " + HttpUtility.JavaScriptStringEncode(Convert.ToString(dr["Card_Number"])) + " is duplicated');</script>";
                        Page.RegisterStartupScript("AlertErrorMsg", strErrorMsg);
                        return 0;
                    }

                    dsImport.Tables[0].DefaultView.RowFilter = "Employee_ID = '" + dr["Employee_ID"].ToString().Replace("'", "''") + "'";
                    if (dsImport.Tables[0].DefaultView.Count > 1)
                    {
                        strErrorMsg = "<script language='javascript' type='text/javascript'>alert('Employee ID " + HttpUtility.JavaScriptStringEncode(Convert.ToString(dr["Employee_ID"])) + " is duplicated');</script>";
                        Page.RegisterStartupScript("AlertErrorMsg", strErrorMsg);

                        return 0;
                    }

                    #endregion

                }
                // The table goes to InsertMasterDataEnterPrise with its original sheet values,
                // after all rows have passed the checks.
                ObjImportData.InsertMasterDataEnterPrise(dsImport, Convert.ToBoolean(Session["ApplnMode"]), Convert.ToInt32(rblType.SelectedValue)); // call to BAL

                return 1;

            }
            else
            {
                return 0;
            }

        }

    }
    #endregion

    #region CheckNoOfEmployeeForLicense
    /// <summary>
    /// Compares the employee count after import with the cap in the license file and returns false,
    /// with an alert, when the cap would be exceeded. When no .lic file exists it returns true. It
    /// also renames the first table to TheData, which the row count lookup below relies on.
    /// </summary>
    private bool CheckNoOfEmployeeForLicense(DataSet dsImport)
    {
        DemoVersion objDemoVersion = new DemoVersion();
        bool EroleCopy = true;
        int intNoOfEmployee = 0;
        int intEmployeeCountInMasterData = 0;
        // Every .lic file in ../LicenseFile is listed and the last entry of the returned array is
        // read.
        string[] filenames = Directory.GetFiles(Server.MapPath(@"../LicenseFile"), "*.lic");
        int nolen = filenames.Length;
        dsImport.Tables[0].TableName = "TheData";
        if (nolen > 0)
        {
            string file = filenames[nolen - 1].ToString();
            FileStream fs = new FileStream(file, FileMode.Open);
            StreamReader fileReader = new StreamReader(fs);
            string license = fileReader.ReadToEnd();
            fileReader.Close();
            fs.Close();

            string strDecryptpass = string.Empty;
            try
            {
                // A license that fails to decrypt produces an alert that redirects to Index.aspx,
                // and the method returns false.
                strDecryptpass = Encryption.Decrypt(license, "");
            }
            catch
            {
                // catch exception
                string strxyzMsg;
                strxyzMsg = "<script language='javascript' type='text/javascript'>";
                strxyzMsg += "alert('" + rm.GetString("Alert_Licenseinformationarenotcorrect", ci) + "');";
                strxyzMsg += "location.href='../Index.aspx';";
                strxyzMsg += " </script>";
                Page.RegisterStartupScript("AlertLicInfoNotCorrect", strxyzMsg);


                return false;

            }

            if (nolen > 0)
            {

                string strToSplit = strDecryptpass;
                string[] splitText = strToSplit.Split('#');
                // The cap is the fifth comma-separated field of the part before the first "#". For
                // a first segment "p,q,r,s,250" the cap is 250, and a non-numeric field throws
                // from ToInt32.
                string strToSplitColon = splitText[0].ToString();
                string[] splitColon = strToSplitColon.Split(',');

                int noOfEmployees = Convert.ToInt32(splitColon[4].ToString());

                // The value returned here is used as the number of employees already in master
                // data.
                intEmployeeCountInMasterData = objDemoVersion.DVCheckEmployeeCreationImport("License", noOfEmployees);

                if (dsImport != null && dsImport.Tables.Count > 0)
                {
                    intNoOfEmployee = intEmployeeCountInMasterData + dsImport.Tables["TheData"].Rows.Count;
                }

                // The cap is inclusive. For example, 240 existing plus 10 imported equals 250 and
                // passes, while 240 plus 15 gives 255 and is refused.
                if (intNoOfEmployee > noOfEmployees)
                {
                    EroleCopy = false;
                }
                else
                {
                    EroleCopy = true;
                }

                if (EroleCopy)
                {
                    return true;
                }
                else
                {
                    string strEmp;
                    strEmp = "<script language='javascript' type='text/javascript'>";
                    strEmp += "alert('" + rm.GetString("Alert_LicensenotallowtoImportmoreEmployees", ci) + "');";
                    strEmp += " </script>";
                    Page.RegisterStartupScript("setScript", strEmp);
                    return false;
                }
            }
        }
        return true;
    }
    #endregion

    /// <summary>
    /// Builds CSV text from the first table of ds: a header line, then one line per row joined with
    /// Environment.NewLine.
    /// </summary>
    public string Export(DataSet ds)
    {
        string returnText = "";
        string strdetailslines = "";
        string s = "";

        foreach (DataColumn col in ds.Tables[0].Columns)
        {
            // Each name is written as " name ," and the final comma is cut off, so columns A and B
            // give " A , B ". ImportMasterDataForCSV removes those spaces when the file is
            // imported again.
            returnText = returnText + " " + col.ColumnName + " ,";
        }

        returnText = returnText.Substring(0, returnText.Length - 1);


        foreach (DataRow row in ds.Tables[0].Rows)
        {

            // ItemArray gives the row's values in column order; DBNull becomes an empty string
            // through ToString.
            Object[] oarr = row.ItemArray;

            for (int i = 0; i < oarr.Length; i++)
            {
                // A value with a comma after its first character is padded with spaces but not
                // quoted, so "a,b" is written as " a,b ". When such a file is imported again, that
                // line has more fields than the header and is rejected.
                if (oarr[i].ToString().IndexOf(",") > 0)
                {
                    s = s + " " + oarr[i].ToString() + " ,";
                }
                else
                {
                    s = s + oarr[i].ToString() + ",";
                }

            }
            // The trailing comma is cut before the line break; s is cleared so the next row starts
            // empty.
            strdetailslines = strdetailslines + s.Substring(0, s.Length - 1) + Environment.NewLine;
            s = "";
        }

        return returnText + Environment.NewLine + strdetailslines;

    }

    #region LoadStrings
    /// <summary>
    /// Sets the localized captions from rm; rblType must already have its two items, simple at
    /// index 0 and advanced at index 1.
    /// </summary>
    private void LoadStrings(System.Globalization.CultureInfo ci)
    {
        lbl_ImportEmployeeHeader.Text = rm.GetString("DataImport", ci);
        // The non-breaking spaces pad the button captions.
        btn_Upload.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Upload", ci);
        lbl_ImportFilePath.Text = rm.GetString("SelectFile", ci);
        btnTemplate.Text = "&nbsp;&nbsp;" + rm.GetString("strDownloadTemplate", ci);
        lbl_Type.Text = rm.GetString("lbl_ImportType", ci);
        rblType.Items[0].Text = rm.GetString("rbt_Simple", ci);
        rblType.Items[1].Text = rm.GetString("rbt_Advanced", ci);
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
        btn_UploadGrid.Text = "&nbsp;&nbsp;" + rm.GetString("btn_UploadGridData", ci);
        lbl_Mag.Text = rm.GetString("lbl_ListofInvalidemployeedetails", ci);


    }
    #endregion

    /// <summary>
    /// Highlights the textboxes that caused a staged row's errors. The btnError tooltip holds
    /// "~"-separated messages; each one is matched by English substring, and the matching field's
    /// border is set to red.
    /// </summary>
    protected void gvImportMaster_RowDataBound(object sender, GridViewRowEventArgs e)
    {

        if (e.Row.RowType == DataControlRowType.DataRow)
        {

            // Every data row must contain a btnError control, otherwise reading its tooltip
            // throws.
            LinkButton lbtn = (LinkButton)e.Row.FindControl("btnError");
            string strtooltip = "";
            strtooltip = lbtn.ToolTip;

            char[] chr = { '~' };
            string[] d = strtooltip.Split(chr);

            for (int i = 0; i < d.Length; i++)
            {

                // The else-if chain marks at most one field per message, and the first matching
                // text wins, so the order of these tests decides which box is marked.
                if (d[i].Contains("Please fill Employee First Name"))
                {
                    TextBox txtEmployeeFirstName = (TextBox)e.Row.FindControl("txt_Emp_FirstName");
                    txtEmployeeFirstName.BorderColor = Color.Red;

                }
                else if (d[i].Contains("Please fill Date Of Birth"))
                {
                    TextBox txtDateOfBirth = (TextBox)e.Row.FindControl("txt_DateOfBirth");
                    txtDateOfBirth.BorderColor = Color.Red;

                }
                else if (d[i].Contains("Please fill Contact Address"))
                {
                    TextBox txtContact_Address = (TextBox)e.Row.FindControl("txt_Contact_Address");
                    txtContact_Address.BorderColor = Color.Red;

                }
                else if (d[i].Contains("Please Enter the valid Email ID"))
                {
                    TextBox txtEmail_Id = (TextBox)e.Row.FindControl("txt_Email_Id");
                    txtEmail_Id.BorderColor = Color.Red;

                }
                else if (d[i].Contains("Please Enter the valid Personal Email ID"))
                {
                    TextBox txtPersonal_EmailID = (TextBox)e.Row.FindControl("txt_Personal_EmailID");
                    txtPersonal_EmailID.BorderColor = Color.Red;

                }
                else if (d[i].Contains("Please fill Gender"))
                {
                    TextBox txtGender = (TextBox)e.Row.FindControl("txt_Gender");
                    txtGender.BorderColor = Color.Red;

                }

                else if (d[i].Contains("Please fill Employee Code"))
                {
                    TextBox txtEmployeeCode = (TextBox)e.Row.FindControl("txt_Employee_Code");
                    txtEmployeeCode.BorderColor = Color.Red;

                }
                else if (d[i].Contains("Please fill Date Of Joining"))
                {
                    TextBox txtDateOfJoining = (TextBox)e.Row.FindControl("txt_DateOfJoining");
                    txtDateOfJoining.BorderColor = Color.Red;

                }
                else if (d[i].Contains("Please fill Designation"))
                {
                    TextBox txtDesignation = (TextBox)e.Row.FindControl("txt_Designation");
                    txtDesignation.BorderColor = Color.Red;

                }
                else if (d[i].Contains("Please fill Employee Type"))
                {
                    TextBox txt_Employee_Type = (TextBox)e.Row.FindControl("txt_Employee_Type");
                    txt_Employee_Type.BorderColor = Color.Red;

                }
                else if (d[i].Contains("Please fill Employee Category"))
                {
                    TextBox txt_Employee_Category = (TextBox)e.Row.FindControl("txt_Employee_Category");
                    txt_Employee_Category.BorderColor = Color.Red;

                }
                else if (d[i].Contains("Please fill Oraganization Level"))
                {
                    TextBox txt_Level1 = (TextBox)e.Row.FindControl("txt_Level1");
                    txt_Level1.BorderColor = Color.Red;

                }

                else if (d[i].Contains("Gender should be either Male or Female"))
                {
                    TextBox txt_Gender = (TextBox)e.Row.FindControl("txt_Gender");
                    txt_Gender.BorderColor = Color.Red;

                }
                else if (d[i].Contains("CompOff_Eligible should be either 0 or 1"))
                {
                    TextBox txt_CompOff_Eligible = (TextBox)e.Row.FindControl("txt_CompOff_Eligible");
                    txt_CompOff_Eligible.BorderColor = Color.Red;

                }
                else if (d[i].Contains("OT_Eligible should be either 0 or 1"))
                {
                    TextBox txt_OT_Eligible = (TextBox)e.Row.FindControl("txt_OT_Eligible");
                    txt_OT_Eligible.BorderColor = Color.Red;

                }
                else if (d[i].Contains("Report_Exclude should be either 0 or 1"))
                {
                    TextBox txt_Report_Exclude = (TextBox)e.Row.FindControl("txt_Report_Exclude");
                    txt_Report_Exclude.BorderColor = Color.Red;

                }
                else if (d[i].Contains("Employee_Status should be either 0 or 1"))
                {
                    TextBox txt_Employee_Status = (TextBox)e.Row.FindControl("txt_Employee_Status");
                    txt_Employee_Status.BorderColor = Color.Red;

                }


                else if (d[i].Contains("IsDeleted should be either 0 or 1"))
                {
                    TextBox txt_IsDeleted = (TextBox)e.Row.FindControl("txt_IsDeleted");
                    txt_IsDeleted.BorderColor = Color.Red;

                }

                else if (d[i].Contains("Hostel should be either 0 or 1"))
                {
                    TextBox txt_Hostel = (TextBox)e.Row.FindControl("txt_Hostel");
                    txt_Hostel.BorderColor = Color.Red;

                }
                else if (d[i].Contains("Duplicated Employee_Code"))
                {
                    TextBox txtEmployeeFirstName = (TextBox)e.Row.FindControl("txt_Employee_Code");
                    txtEmployeeFirstName.BorderColor = Color.Red;

                }
                else if (d[i].Contains("Please check the Date Of Birth Format (dd-MMM-yyyy)"))
                {
                    TextBox txt_DateOfBirth = (TextBox)e.Row.FindControl("txt_DateOfBirth");
                    txt_DateOfBirth.BorderColor = Color.Red;

                }
                else if (d[i].Contains("Please check the Date Of Joining Format (dd-MMM-yyyy)"))
                {
                    TextBox txt_DateOfJoining = (TextBox)e.Row.FindControl("txt_DateOfJoining");
                    txt_DateOfJoining.BorderColor = Color.Red;

                }
                else if (d[i].Contains("Please check the Date Of Birth Record Format (dd-MMM-yyyy)"))
                {
                    TextBox txt_DateOfBirth_Record = (TextBox)e.Row.FindControl("txt_DateOfBirth_Record");
                    txt_DateOfBirth_Record.BorderColor = Color.Red;

                }
                else if (d[i].Contains("Please check the Passport Expiry Date Format (dd-MMM-yyyy)"))
                {
                    TextBox txt_Passport_ExpiryDate = (TextBox)e.Row.FindControl("txt_Passport_ExpiryDate");
                    txt_Passport_ExpiryDate.BorderColor = Color.Red;

                }
                else if (d[i].Contains("Please check the Visa Expiry Date Format (dd-MMM-yyyy)"))
                {
                    TextBox txt_Visa_ExpiryDate = (TextBox)e.Row.FindControl("txt_Visa_ExpiryDate");
                    txt_Visa_ExpiryDate.BorderColor = Color.Red;

                }

                #region Enterprise

                // The grade messages are tested separately for each message, after the general
                // chain, and only in the Enterprise edition, where the grade columns are shown.
                if (Convert.ToString(Session["Demo"]) == "Enterprise")
                {
                    if (d[i].Contains("Please fill Grade"))
                    {
                        TextBox txt_Grade = (TextBox)e.Row.FindControl("txt_Grade");
                        txt_Grade.BorderColor = Color.Red;

                    }
                    else if (d[i].Contains("Please fill GradeNo"))
                    {
                        TextBox txt_GradeNo = (TextBox)e.Row.FindControl("txt_GradeNo");
                        txt_GradeNo.BorderColor = Color.Red;

                    }

                    else if (d[i].Contains("has different Grade"))
                    {
                        // A grade mismatch marks both the grade name and the grade number boxes.
                        TextBox txt_Grade = (TextBox)e.Row.FindControl("txt_Grade");
                        txt_Grade.BorderColor = Color.Red;

                        TextBox txt_GradeNo = (TextBox)e.Row.FindControl("txt_GradeNo");
                        txt_GradeNo.BorderColor = Color.Red;

                    }

                }
                #endregion Enterprise
            }

        }
    }
    /// <summary>
    /// Sets the sending label's text to the localized "no records" message.
    /// </summary>
    public void GetEmptyText(object sender, EventArgs e)
    {
        System.Web.UI.WebControls.Label lbl = (System.Web.UI.WebControls.Label)sender;
        lbl.Text = rm.GetString("Alert_Norecordsfound", ci);
    }
    #endregion

    #region variable Declarations
    /// <summary>
    /// Typed access to the current request's profile through Context.Profile.
    /// </summary>
    protected global::System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    /// <summary>
    /// Typed access to the application instance, cast to the site's global_asax class.
    /// </summary>
    protected global::ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }

    #endregion variable Declarations
}
