/*
 * Imports employee master records from an uploaded .csv or .xls file, shows the rows returned by
 * SelectImportErrorData in an editable grid, and serves a downloadable CSV template.
 * btn_Upload_Click saves the file and picks ImportMasterDataForCSV or ImportMasterDataForXls by
 * extension. Both importers turn the header into normalised column names in a table called
 * TheData. Advanced imports (rblType "1") go as XML to InsertGridMasterData; simple ones ("0") are
 * checked and passed to InsertMasterDataEnterPrise. btn_UploadGrid_Click saves grid edits with
 * EditImportErrorData and resubmits every error row as XML. The import type and whether
 * Session["Demo"] is "Enterprise" fix the column layouts, so the template, importers and grid must
 * agree on the same indices.
 */
using System;
using System.Data;
using System.Configuration;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using System.Data.SqlTypes;
using System.Globalization;
using System.Resources ;


using System.IO;
using System.Threading;
using System.Text;

public partial class System_Settings_ImportEmployee : Base.BasePage
{
    /// <summary>
    /// Data-access object used by every handler; Page_Load replaces it with a fresh instance on
    /// each request, so no state carries over from one postback to the next.
    /// </summary>
    ImportData ObjImportData = new ImportData();
    /// <summary>
    /// Date format used both to write sample dates into the template and to parse joining dates on
    /// import. Handlers overwrite it before every use: dd-MMM-yyyy for templates and advanced rows,
    /// and for simple imports dd-MMM-yyyy when Session["MDateFormat"] is set, otherwise dd/MM/yyyy.
    /// </summary>
    string gstrDateFormat = "dd/MM/yyyy";
    /// <summary>
    /// Column name for the cell written right after the birth date in the advanced sample row;
    /// every branch of btnTemplate_Click sets it before the sample row reads it.
    /// </summary>
    string Afterbirth_Record = "";
    /// <summary>
    /// "1" or "0" as a string, set by btnTemplate_Click from Session["Demo"]; it decides whether
    /// the sample row gets grade cells and whether the first level name goes to index 39 or 37.
    /// </summary>
    string isEnterprise = "0";
    /// <summary>
    /// Alert script built up with += during one handler run; since a new page object serves each
    /// request, it starts empty per request, and btn_UploadGrid_Click also clears it before use.
    /// </summary>
    string strScript = "";
    cls_Common objCommon = new cls_Common();
    /// <summary>
    /// Field separator for CSV imports; the comma stays unless Page_Load finds an ImportDelimiter
    /// app setting.
    /// </summary>
    char chrImportDelimiter = ',';
    cls_master_levels class1 = new cls_master_levels();
    ResourceManager rm;
    CultureInfo ci;
    string strDateOfBirth;
    string strDateOfJoining;
    /// <summary>
    /// Stream opened by ImportMasterDataForCSV and kept as a field so btn_Upload_Click can dispose
    /// it in its finally block even when the importer throws; it stays null for .xls uploads.
    /// </summary>
    FileStream aFile;
    #region Load Page
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        // A new ImportData per request, replacing the one created by the field initialiser.
        ObjImportData = new ImportData();
        // Paging stays off so gvImportMaster.Rows holds every error row; btn_UploadGrid_Click
        // walks Rows and would otherwise save only the visible page.
        gvImportMaster.AllowPaging = false;
      string LanguageString = string.Empty;
      LanguageString = Convert.ToString(Session["Session_ActiveLanguage"]);
      // The resource base name is the session's active language string, loaded from
      // App_GlobalResources; every label and alert text is looked up through rm with ci, so both
      // must be set here before LoadStrings and before any click handler runs.
      rm = new ResourceManager(LanguageString, System.Reflection.Assembly.Load("App_GlobalResources"));
        // The current thread culture is passed to every GetString call, so resource lookups follow
        // the request's culture.
        ci = Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        LoadStrings(ci);
        // Get Import Delimiter in Web.Config
        if (Convert.ToString(System.Configuration.ConfigurationManager.AppSettings["ImportDelimiter"]) != "")
        {
            chrImportDelimiter = Convert.ToChar(System.Configuration.ConfigurationManager.AppSettings["ImportDelimiter"]);
        }

        // Menu setup and grid binding happen only on the first request; on postbacks the grid is
        // rebuilt from view state, so the values typed into its text boxes survive until
        // btn_UploadGrid_Click reads them. Rebinding here on every postback would overwrite those
        // edits.
        if (!IsPostBack)
        {
            objCommon.menu("EmployeeMaster", "104");
            
            loadGridData();

        }
    }
    #endregion Page Load

    #region User Rights
    /// <summary>
    /// Redirects to SystemLandingPage.aspx when checkRights returns no row for page 104 with the
    /// addPrv right for the session's user group; a missing userGroup_Id converts to 0.
    /// </summary>
    private void UserRights()
    {

        Cls_CheckUser objUser =new Cls_CheckUser();

        DataSet dsRights = new DataSet();
        dsRights = objUser.checkRights(104, Convert.ToInt32(Session["userGroup_Id"]), "addPrv");
        // Only the row count of the first table matters; any returned row grants access.
        if (dsRights.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("SystemLandingPage.aspx");
        }
        
    }

    #endregion User Rights
    #region ImportErrordatatables
    /// <summary>
    /// Rebinds gvImportMaster from SelectImportErrorData, keeps a copy of the DataSet in ViewState
    /// under ImportMasterData, and sets which columns and buttons are visible.
    /// </summary>
    private void loadGridData()
    {
        DataSet dsImportMaster = new DataSet();
        dsImportMaster = ObjImportData.SelectImportErrorData();
        ViewState["ImportMasterData"] = dsImportMaster;
        gvImportMaster.DataSource = dsImportMaster;
        gvImportMaster.DataBind();

        // The two grid columns at indices 34 and 35 are shown only for Enterprise sessions; the
        // grid must have at least 36 columns or this indexing throws.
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
        // A DataSet with no tables and one whose first table is empty both hide btn_UploadGrid, so
        // the resubmit button appears only when there are rows to resubmit.
        if (dsImportMaster.Tables.Count  > 0)
        {
            if (dsImportMaster.Tables[0].Rows.Count > 0)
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
    #endregion ImportErrordatatables

    #region ImportMaster
    //Import file upload
    public override void VerifyRenderingInServerForm(Control control)
    {
    }   

    /// <summary>
    /// Handles the upload button: clears the previous import data, saves the posted file under
    /// Uploads, runs the matching importer and reports the outcome by alert, then always deletes
    /// the saved copy.
    /// </summary>
    protected void btn_Upload_Click(object sender, EventArgs e)
    {
        // Any exception from saving or importing, including from the importers, becomes an alert
        // carrying the exception message; the finally block still runs.
        try
        {
            
            if (fp_ImportFilePath.HasFile)
            {
              // Called before the extension is checked, so it runs for every posted file,
              // including one that is then rejected.
              ObjImportData.deleteImportMasterData();
               //This part is used to get extension of the file
           
              string filename = fp_ImportFilePath.FileName;
              // Keeps only the text after the last backslash, for clients that post a full local
              // path; when LastIndexOf returns -1 the whole name is kept.
              filename = filename.Substring(filename.LastIndexOf("\\") + 1);
              // The extension test below is case-sensitive, so a name ending in .XLS or .Csv gets
              // the not-an-Excel-file alert.
              string Extension = Path.GetExtension(filename);
              // The file extension should be .xls or .csv
              if (Extension == ".xls" || Extension == ".csv")
              {
                  // Uploads is mapped relative to this page, and the saved file keeps the client's
                  // file name.
                  String strFolderPath = Server.MapPath("Uploads").ToString();
                  FileInfo FileInfo = new FileInfo(strFolderPath + "\\" + fp_ImportFilePath.FileName);
                  fp_ImportFilePath.SaveAs(strFolderPath + "\\" + fp_ImportFilePath.FileName);
                  // Compares the size of the file on disk after SaveAs with the posted
                  // ContentLength; a mismatch gives the import-error alert and no importer runs.
                  if (fp_ImportFilePath.PostedFile.ContentLength == FileInfo.Length)
                  {
                      int Result = 0;
                      // Check whether the import file is .csv or .xls
                      if (Extension == ".csv")
                      {
                          // Each importer returns 1 only after it has handed the rows on; 0 means
                          // it has already registered its own alert under AlertErrorMsg, so
                          // nothing more is shown here.
                          Result = ImportMasterDataForCSV(FileInfo);
                      }
                      else
                      {
                          Result = ImportMasterDataForXls(FileInfo);
                      }
                      if (Result == 1)
                      {
                          strScript += "<script language='javascript'>";
                          // Carriage returns and line feeds are removed because a raw line break
                          // inside the single-quoted JavaScript string would break the script.
                          strScript += "alert('" + rm.GetString("Alert_FileUploadedandDataareimportedSucessfully", ci).Replace("\r", "").Replace("\n", "") + "');";
                          strScript += "</script>";
                          // Every branch here registers under the key Alert; when a key is already
                          // registered for the page the later script is ignored.
                          this.Page.RegisterStartupScript("Alert", strScript);
                          if (aFile != null)
                              aFile.Dispose();
                          // The grid is reloaded so it and btn_UploadGrid reflect what
                          // SelectImportErrorData returns after the import.
                          loadGridData();
                      }
                  }
                  else
                  {
                      strScript += "<script language='javascript'>";
                      strScript += "alert('" + rm.GetString("Alert_ErrorinImportingEmployee", ci).Replace("\r", "").Replace("\n", "") + "');";
                      strScript += "</script>";
                      this.Page.RegisterStartupScript("Alert", strScript);
                      if (aFile != null)
                          aFile.Dispose();
                  }
              }
              else
              {
                  strScript += "<script language='javascript'>";
                  strScript += "alert('" + rm.GetString("Alert_TheUploadedfileisnotExcelfile", ci).Replace("\r", "").Replace("\n", "") + "');";
                  strScript += "</script>";
                  this.Page.RegisterStartupScript("Alert", strScript);
                  if (aFile != null)
                      aFile.Dispose();
              }
            }
            else
            {
                strScript += "<script language='javascript'>";
                strScript += "alert('" + rm.GetString("Alert_Youhavenotspecifiedafile", ci).Replace("\r", "").Replace("\n", "") + "');";
                strScript += "</script>";
                this.Page.RegisterStartupScript("Alert", strScript);
            }
        }
        catch (Exception ex)
        {
            // The exception text is placed inside a JavaScript string with line breaks removed.
            String ErrMessage = Convert.ToString(ex.Message);
            strScript += "<script language='javascript' type='text/javascript'>";
            strScript += "alert('" + ErrMessage.Replace("\r", "").Replace("\n", "") + "');";
            strScript += "</script>";
            this.Page.RegisterStartupScript("Alert", strScript);
        }
        finally
        {
            try
            {
                // HasFile is still true here, so the saved copy is deleted whether the import
                // succeeded, returned 0 or threw; a failed delete is silently ignored.
                if (fp_ImportFilePath.HasFile)
                {
                    // Rebuilds the same path that SaveAs used above.
                    string filename = Convert.ToString(Server.MapPath("Uploads")) + "\\" + fp_ImportFilePath.FileName;
                    File.Delete(filename);
                }
            }
            catch (Exception)
            { }
            // Disposing a FileStream a second time has no further effect, so this is harmless
            // after the importer's own Dispose calls.
            if (aFile != null)
                aFile.Dispose();
        }
    }

    
    /// <summary>
    /// Reads a workbook at a fixed server path, not the uploaded file, through the Jet OLE DB
    /// provider.
    /// </summary>
    protected void btnLoadData_Click(object sender, EventArgs e)
    {
        string OleDBConnString = "";

        string excelFilePath = @"D:\Temp\Data_Uploading_From_Excel\EmployeeData.xls";

        // Jet 4.0 with Excel 8.0 reads .xls workbooks; HDR=NO treats the first sheet row as data
        // rather than column names, and IMEX=1 reads columns of mixed type as text.
        OleDBConnString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + excelFilePath + "; Extended Properties='Excel 8.0; IMEX=1; HDR=NO'";
        DataTable dt = new DataTable();
        OleDbDataAdapter dAdapter = new OleDbDataAdapter();
        OleDbConnection myConnection = new OleDbConnection(OleDBConnString);
        myConnection.Open();
        #region List the Sheetnames in Sheets
        //Get the Sheetnames into datatable
        DataTable worksheets;
        // The schema table has one row per worksheet or named range, with its name in TABLE_NAME.
        worksheets = myConnection.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, new object[0]);

        foreach (DataRow drSheet1 in worksheets.Rows)
        {
            // Each pass queries the Employee_Timecheck$ sheet whatever the schema row names and
            // only uses that name for the DataTable, so dt ends up holding that sheet's data under
            // the last listed name.
            dAdapter = new System.Data.OleDb.OleDbDataAdapter("select * from [" + "Employee_Timecheck$]", OleDBConnString);

            dt = new DataTable(drSheet1["TABLE_NAME"].ToString());
            dAdapter.Fill(dt);
        }
        #endregion List the Sheetnames in DropDown

        #region List the Sheetnames in DropDown
        // Because HDR=NO, Rows[0] is the sheet's header line, and each of its cells becomes the
        // text and value of a ListItem; a sheet with no rows makes Rows[0] throw.
        for (int i = 0; i <= dt.Columns.Count - 1; i++)
        {
            ListItem lst = new ListItem();
            lst.Text = dt.Rows[0][i].ToString();
            lst.Value = dt.Rows[0][i].ToString();
        }
        #endregion
    }

    /// <summary>
    /// Builds a template from a stored .xls layout plus one column per organisation level, adds a
    /// sample row when the layout has no data rows, and sends the result as a CSV download.
    /// </summary>
    protected void btnTemplate_Click(object sender, EventArgs e)
    {
        DataSet dsLevels = new DataSet();
        levelsEventData levelsData = new levelsEventData();
        // The rows of selectLevels, in order, supply the level column names appended below.
        dsLevels = levelsData.selectLevels();

        DataSet dsMaster = new DataSet();
        String templateFileName = String.Empty;

        // Advanced ("1") picks the Enterprise or Standard layout by Session["Demo"]; simple uses
        // the same Simple layout for both, with only isEnterprise differing.
        if (rblType.SelectedValue == "1")
        {

            if (Session["Demo"] == "Enterprise")
            {
                templateFileName = Server.MapPath("Uploads/TimecheckMasterDataTemplateEnterPrise.xls");
                Afterbirth_Record = "DateOfBirth_Record";
                isEnterprise = "1";
            }
            else
            {
                templateFileName = Server.MapPath("Uploads/TimecheckMasterDataTemplateStandard.xls");
                Afterbirth_Record = "DateOfBirth_Record";
                isEnterprise = "0";
            }
        }
        else
        {
            if (Session["Demo"] == "Enterprise")
            {
                templateFileName = Server.MapPath("Uploads/TimecheckMasterDataTemplateSimple.xls");
                Afterbirth_Record = "DateOfBirth_Record";
                isEnterprise = "1";
            }
            else
            {
                templateFileName = Server.MapPath("Uploads/TimecheckMasterDataTemplateSimple.xls");
                Afterbirth_Record = "DateOfBirth_Record";
                isEnterprise = "0";
            }
        }
         

        FileInfo FileInfo = new FileInfo(templateFileName);
        // ReadExcelSheet on the stored layout; its first table supplies the header columns and any
        // rows the template already holds.
        dsMaster = ObjImportData.ReadExcelSheet(FileInfo);

        // Level columns are added only when there are level rows and the layout has a table. The
        // first level gets a leading '*', the marker the template uses for mandatory headers,
        // which both importers strip again. Example: levels Region and Site become columns *Region
        // and Site.
        if (dsLevels.Tables.Count > 0)
            if (dsLevels.Tables[0].Rows.Count > 0)
                if (dsMaster.Tables.Count > 0)
                {

                    for (int i = 0; i < dsLevels.Tables[0].Rows.Count; i++)
                    {
                        if (i == 0)
                            dsMaster.Tables[0].Columns.Add("*" + Convert.ToString(dsLevels.Tables[0].Rows[i]["levelName"]));
                        else
                            dsMaster.Tables[0].Columns.Add(Convert.ToString(dsLevels.Tables[0].Rows[i]["levelName"]));

                    }

                }

        if (rblType.SelectedValue == "1")
        {
            // A sample row is added only when the stored layout has no data rows; a layout that
            // already carries rows is exported as it is.
            if (dsMaster.Tables[0].Rows.Count == 0)
            {
                // Sample dates are written as dd-MMM-yyyy, the format named in the grid's
                // date-format messages; DateTime.Parse reads the yyyy/MM/dd literals, and the
                // month abbreviation comes from the current thread culture.
                gstrDateFormat = "dd-MMM-yyyy";
                Random random = new Random();
                // Random.Next's upper bound is exclusive, so the sample employee code is between 1
                // and 9999.
                int rndCardNo = random.Next(1, 10000);
                DataRow rNewRow = dsMaster.Tables[0].NewRow();
                rNewRow["*Emp_FirstName"] = "Jane";
                rNewRow["Emp_MiddleName"] = "Ann";
                rNewRow["Emp_LastName"] = "Doe";
                rNewRow["Father_Name"] = "Doe";
                rNewRow["Mother_Name"] = "Mary";
                rNewRow["*DateOfBirth"] = System.DateTime.Parse("1990/06/02").ToString(gstrDateFormat);
                // The column after the birth date is addressed through Afterbirth_Record.
                rNewRow[Afterbirth_Record] = System.DateTime.Parse("1990/06/02").ToString(gstrDateFormat);
                rNewRow["Blood_Group"] = "B-ve";
                rNewRow["Email_Id"] = "jane@mail.example";
                rNewRow["*Contact_Address"] = "Sample Street-Sample City";
                rNewRow["Permanent_Address"] = "Sample Street-Sample City";
                rNewRow["Phone_Number"] = "5550100100";
                rNewRow["Mobile_Number"] = "5550100101";
                rNewRow["*Gender(Male | Female)"] = "Female";
                rNewRow["Marital_Status(Single | Married)"] = "Single";
                rNewRow["Nationality"] = "Indian";
                rNewRow["Religion(Religion Name)"] = "Hindu";
                rNewRow["Personal_EmailID"] = "Jane@mail.example";
                rNewRow["Passport_No"] = "31195855";
                rNewRow["Passport_ExpiryDate"] =System.DateTime.Parse("2020/09/01").ToString(gstrDateFormat);
                rNewRow["Visa_No"] = "371449635398431";
                rNewRow["Visa_ExpiryDate"] = System.DateTime.Parse("2020/09/01").ToString(gstrDateFormat); ;
                rNewRow["*Employee_Code"] = rndCardNo;
                rNewRow["Passport_No"] = "31195855";
                rNewRow["*DateOfJoining"] = System.DateTime.Parse("2011/03/05").ToString(gstrDateFormat);
                rNewRow["Qualification_joiningtime"] = "BE";
                rNewRow["Qualification_Employement"] = "BE";
                rNewRow["CompOff_Eligible(0 | 1)"] = 0;
                rNewRow["OT_Eligible(0 | 1)"] = 0;
                rNewRow["Report_Exclude(0 | 1)"] = 0;
                rNewRow["Employee_Status(0 | 1)"] = 1;
                rNewRow["IsDeleted(0 | 1)"] = 0;
                rNewRow["Hostel"] = 0;
                rNewRow["*Designation"] = "Developer";

                // Grade columns exist only in the Enterprise layout; setting them on a Standard
                // row would throw, because DataRow rejects unknown column names.
                if (isEnterprise == "1")
                {
                    rNewRow["*Grade(Grade Name)"] = "Grade 4";
                    rNewRow["*GradeNo(Grade Level)"] = "4";
                }

                rNewRow["*Employee_Type"] = "Permanant";
                rNewRow["*Employee_Category"] = "Programmer";
                rNewRow["BasicSalary"] = "12000";

                // Without a UserGroupName session value the first level cell of the sample stays
                // empty.
                if (Session["UserGroupName"] != null)
                {
                   // Organisation levels for the session's rights and user group; the first row
                   // with ParentId 0 supplies the sample's first-level name.
                   dsLevels = class1.getOrgLevelUpdated(0, Convert.ToString(Session["LevelRights"]), 0, Convert.ToString(Session["UserGroupName"]));
                    DataTable datatable = new DataTable();
                    dsLevels.Tables[0].DefaultView.RowFilter = "ParentId = 0";
                    datatable = dsLevels.Tables[0].DefaultView.ToTable();
                    if (datatable.Rows.Count > 0)
                    {
                        if (Convert.ToString(datatable.Rows[0]["name"]) != string.Empty)
                        {
                            // Index 39 (Enterprise) or 37 (Standard) is the first level column,
                            // because the importers keep 39 or 37 header columns (0-38 or 0-36)
                            // before Level1.
                            if (isEnterprise == "1")
                                rNewRow[39] = Convert.ToString(datatable.Rows[0]["name"]);
                            else if (isEnterprise == "0")
                                rNewRow[37] = Convert.ToString(datatable.Rows[0]["name"]);
                        }
                        else
                        {
                            // An empty name, or no row with ParentId 0, falls back to a fixed
                            // placeholder, so the sample's first level cell is never blank.
                            if (isEnterprise == "1")
                                rNewRow[39] = "Default First Level Hierarchy";
                            else if (isEnterprise == "0")
                                rNewRow[37] = "Default First Level Hierarchy";
                        }
                    }
                    else
                    {
                        if (isEnterprise == "1")
                            rNewRow[39] = "Default First Level Hierarchy";
                        else if (isEnterprise == "0")
                            rNewRow[37] = "Default First Level Hierarchy";
                    }
                }

                dsMaster.Tables[0].Rows.Add(rNewRow);
            }
        }
        else
        {

            // Simple-template sample: only the starred simple fields and the first level are
            // filled.
            if (dsMaster.Tables[0].Rows.Count == 0)
            {
                gstrDateFormat = "dd-MMM-yyyy";
                Random random = new Random();
                int rndCardNo = random.Next(1, 10000);
                DataRow rNewRow = dsMaster.Tables[0].NewRow();
                rNewRow["*Emp_FirstName"] = "John";
                // Card number and employee id carry the same sample value; the simple importers
                // reject a file in which either repeats across rows.
                rNewRow["*Card_Number"] = "956";
                rNewRow["*Employee_ID(LoginID)"] = "956";
                rNewRow["*DateOfJoining"] = System.DateTime.Parse("2015/01/01").ToString(gstrDateFormat);
                rNewRow["*Designation"] = "Developer";


                if (Session["UserGroupName"] != null)
                {
                   dsLevels = class1.getOrgLevelUpdated(0, Convert.ToString(Session["LevelRights"]), 0, Convert.ToString(Session["UserGroupName"]));
                    DataTable datatable = new DataTable();
                    dsLevels.Tables[0].DefaultView.RowFilter = "ParentId = 0";
                    datatable = dsLevels.Tables[0].DefaultView.ToTable();
                    if (datatable.Rows.Count > 0)
                    {
                        if (Convert.ToString(datatable.Rows[0]["name"]) != string.Empty)
                        {
                            // Index 6 is the column the simple importers read as the level column
                            // (Columns[6]), so the sample fills it.
                            rNewRow[6] = Convert.ToString(datatable.Rows[0]["name"]);

                        }
                        else
                        {
                            // Same placeholder as the advanced branch when no usable level name is
                            // found.
                            rNewRow[6] = "Default First Level Hierarchy";
                        }
                    }
                    else
                    {
                        rNewRow[6] = "Default First Level Hierarchy";
                    }
                }
                dsMaster.Tables[0].Rows.Add(rNewRow);
            }

        }

        // Converts the table to CSV text with Export; the level columns and sample row added above
        // are included.
        string templatefile = Export(dsMaster);
        // ASCII encoding turns every non-ASCII character, such as an accented level name, into
        // '?'.
        byte[] fileBytes = System.Text.Encoding.ASCII.GetBytes(templatefile);

        // Clearing drops page output buffered so far so only the CSV is sent, and Response.End
        // stops the page so no HTML follows; the content type names Excel while the file name ends
        // in .csv.
        Response.Clear();
        Response.AddHeader("Content-Type", "application/Excel");
        Response.AddHeader("Content-Disposition", "attachment;filename=TimecheckMasterData.csv");
        Response.BinaryWrite(fileBytes);
        Response.End();
    }

    #endregion ImportMaster
  
    /// <summary>
    /// Saves every grid row's edited values back through EditImportErrorData, then re-reads the
    /// whole error set and sends it as XML to InsertGridMasterData, reporting success or the
    /// exception by alert.
    /// </summary>
    protected void btn_UploadGrid_Click(object sender, EventArgs e)
    {
        
        try
        {
            // Rows holds every error row only because paging is switched off in Page_Load.
            foreach (GridViewRow gvr in gvImportMaster.Rows)
			{                
                // These control IDs must match the grid's template fields; any of them missing
                // (other than the grade boxes, which are null-checked) causes a
                // NullReferenceException, which the catch below shows as an alert.
                Label txt_Id = (Label)gvr.FindControl("lbl_Id");
                TextBox txt_Emp_FirstName = (TextBox)gvr.FindControl("txt_Emp_FirstName");
                TextBox txt_Emp_MiddleName = (TextBox)gvr.FindControl("txt_Emp_MiddleName");
                TextBox txt_Emp_LastName = (TextBox)gvr.FindControl("txt_Emp_LastName");
                TextBox txt_Father_Name = (TextBox)gvr.FindControl("txt_Father_Name");
                TextBox txt_Mother_Name = (TextBox)gvr.FindControl("txt_Mother_Name");
                TextBox txt_DateOfBirth = (TextBox)gvr.FindControl("txt_DateOfBirth");
                TextBox txt_DateOfBirth_Record = (TextBox)gvr.FindControl("txt_DateOfBirth_Record");

                TextBox txt_Blood_Group = (TextBox)gvr.FindControl("txt_Blood_Group");
                TextBox txt_Email_Id = (TextBox)gvr.FindControl("txt_Email_Id");
                TextBox txt_Contact_Address = (TextBox)gvr.FindControl("txt_Contact_Address");
                TextBox txt_Permanent_Address = (TextBox)gvr.FindControl("txt_Permanent_Address");
                TextBox txt_Phone_Number = (TextBox)gvr.FindControl("txt_Phone_Number");
                TextBox txt_Mobile_Number = (TextBox)gvr.FindControl("txt_Mobile_Number");
                TextBox txt_Gender = (TextBox)gvr.FindControl("txt_Gender");
                TextBox txt_Marital_Status = (TextBox)gvr.FindControl("txt_Marital_Status");
                TextBox txt_Nationality = (TextBox)gvr.FindControl("txt_Nationality");
                TextBox txt_Religion = (TextBox)gvr.FindControl("txt_Religion");
                TextBox txt_Personal_EmailID = (TextBox)gvr.FindControl("txt_Personal_EmailID");
                TextBox txt_Passport_No = (TextBox)gvr.FindControl("txt_Passport_No");
                TextBox txt_Passport_ExpiryDate = (TextBox)gvr.FindControl("txt_Passport_ExpiryDate");
                TextBox txt_Visa_No = (TextBox)gvr.FindControl("txt_Visa_No");
                TextBox txt_Visa_ExpiryDate = (TextBox)gvr.FindControl("txt_Visa_ExpiryDate");
                TextBox txt_Employee_Code = (TextBox)gvr.FindControl("txt_Employee_Code");
                TextBox txt_DateOfJoining = (TextBox)gvr.FindControl("txt_DateOfJoining");
                TextBox txt_Qualification_joiningtime = (TextBox)gvr.FindControl("txt_Qualification_joiningtime");
                TextBox txt_Qualification_Employement = (TextBox)gvr.FindControl("txt_Qualification_Employement");
                TextBox txt_CompOff_Eligible = (TextBox)gvr.FindControl("txt_CompOff_Eligible");
                TextBox txt_OT_Eligible = (TextBox)gvr.FindControl("txt_OT_Eligible");
                TextBox txt_Report_Exclude = (TextBox)gvr.FindControl("txt_Report_Exclude");
                TextBox txt_Employee_Status = (TextBox)gvr.FindControl("txt_Employee_Status");
                TextBox txt_IsDeleted = (TextBox)gvr.FindControl("txt_IsDeleted");
                TextBox txt_Hostel = (TextBox)gvr.FindControl("txt_Hostel");
                TextBox txt_Designation = (TextBox)gvr.FindControl("txt_Designation");
                TextBox txt_Grade = (TextBox)gvr.FindControl("txt_Grade");
                TextBox txt_GradeNo = (TextBox)gvr.FindControl("txt_GradeNo");
                TextBox txt_Employee_Type = (TextBox)gvr.FindControl("txt_Employee_Type");
                TextBox txt_Employee_Category = (TextBox)gvr.FindControl("txt_Employee_Category");
                TextBox txt_BasicSalary = (TextBox)gvr.FindControl("txt_BasicSalary");
                TextBox txt_Level1 = (TextBox)gvr.FindControl("txt_Level1");
                TextBox txt_Level2 = (TextBox)gvr.FindControl("txt_Level2");
                TextBox txt_Level3 = (TextBox)gvr.FindControl("txt_Level3");
                TextBox txt_Level4 = (TextBox)gvr.FindControl("txt_Level4");
                TextBox txt_Level5 = (TextBox)gvr.FindControl("txt_Level5");
                TextBox txt_Level6 = (TextBox)gvr.FindControl("txt_Level6");
                TextBox txt_Level7 = (TextBox)gvr.FindControl("txt_Level7");
                TextBox txt_Level8 = (TextBox)gvr.FindControl("txt_Level8");
                TextBox txt_Level9 = (TextBox)gvr.FindControl("txt_Level9");
                TextBox txt_Level10 = (TextBox)gvr.FindControl("txt_Level10");
                String strGrade = string.Empty;
                String strGradeNo = string.Empty;
                // Grade boxes are read only for Enterprise sessions and may be absent; other
                // sessions always send "0" for both grade values.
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
                // Saves one row keyed by the text of its lbl_Id label, passing all field texts
                // with the ten level boxes last.
                ObjImportData.EditImportErrorData(txt_Id.Text, txt_Emp_FirstName.Text, txt_Emp_MiddleName.Text, 
                    txt_Emp_LastName.Text, txt_Father_Name.Text, txt_Mother_Name.Text, txt_DateOfBirth.Text, txt_DateOfBirth_Record.Text,
                    txt_Blood_Group.Text, txt_Email_Id.Text, txt_Contact_Address.Text, txt_Permanent_Address.Text,
                    txt_Phone_Number.Text, txt_Mobile_Number.Text, txt_Gender.Text, txt_Marital_Status.Text,
                    txt_Nationality.Text, txt_Religion.Text, txt_Personal_EmailID.Text, txt_Passport_No.Text, txt_Passport_ExpiryDate.Text, 
                    txt_Visa_No.Text, txt_Visa_ExpiryDate.Text, txt_Employee_Code.Text, txt_DateOfJoining.Text, 
                    txt_Qualification_joiningtime.Text, txt_Qualification_Employement.Text, txt_CompOff_Eligible.Text, 
                    txt_OT_Eligible.Text, txt_Report_Exclude.Text, txt_Employee_Status.Text, txt_IsDeleted.Text, txt_Hostel.Text, 
                    txt_Designation.Text, strGrade, strGradeNo, txt_Employee_Type.Text, txt_Employee_Category.Text, 
                    txt_BasicSalary.Text, txt_Level1.Text,txt_Level2.Text, txt_Level3.Text, txt_Level4.Text, txt_Level5.Text, 
                    txt_Level6.Text, txt_Level7.Text, txt_Level8.Text, txt_Level9.Text, txt_Level10.Text);
            }

            // Runs only after every row's edits are saved, so the XML carries the edited values.
            DataSet dsMaster = new DataSet();
            dsMaster = ObjImportData.SelectImportErrorData();
            // Renamed to TheData so the XML row elements match what the importers send to
            // InsertGridMasterData.
            dsMaster.Tables[0].TableName = "TheData";
           System.IO.StringWriter writer = new System.IO.StringWriter();
            dsMaster.WriteXml(writer);
            string XMLImportMaster = Convert.ToString(writer);
            // Flag 0 is the same value the CSV import passes; the advanced XLS path passes 1.
            ObjImportData.InsertGridMasterData(XMLImportMaster,Convert.ToString(Session["Demo"]),0);
            
             
            // Reset so the alert carries only this message.
            strScript = "";
            strScript += "<script language='javascript'>";
            strScript += "alert('" + rm.GetString("Alert_FileUploadedandDataareimportedSucessfully", ci).Replace("\r", "").Replace("\n", "") + "');";
            strScript += "</script>";
            this.Page.RegisterStartupScript("Alert", strScript);
            if (aFile != null)
                aFile.Dispose();
            // Reload so the grid shows what SelectImportErrorData returns after the resubmission.
            loadGridData();

           
        }
        catch (Exception ex)
        {
            strScript = "";
            strScript += "<script language='javascript'>";
            // Any failure in the loop or the resubmission is shown as an alert with the exception
            // message.
            strScript += "alert('" + ex.Message.ToString() + "');";
            strScript += "</script>";
            this.Page.RegisterStartupScript("Alert", strScript);
        }
    }

    #region ImportMasterdata
    /// <summary>
    /// Parses the saved CSV into table TheData and returns 1 after handing the rows on, or 0 after
    /// registering an alert under AlertErrorMsg. The header line defines the columns and each later
    /// line is one row until end of file. Advanced imports go to InsertGridMasterData as XML
    /// without row checks here; simple imports are checked for blank mandatory fields, joining-date
    /// format, repeats within the file and clashes with existing employees, then passed to
    /// InsertMasterDataEnterPrise.
    /// </summary>
    private int ImportMasterDataForCSV(FileInfo fileInfo)
    {
        string strErrMessage = string.Empty;
        String ResultMessage = string.Empty;
        string str1 = string.Empty;
        
        string strValue;
        string[] Row;
        // The configured delimiter is the only split character; semicolons are turned into commas
        // before every split.
        char[] delimiters = new char[] { chrImportDelimiter };
        DataSet ds = new DataSet();
        // The name TheData is relied on by CheckNoOfEmployeeForLicense and names the row elements
        // in the XML.
        DataTable dt = ds.Tables.Add("TheData");
        // Stored in the aFile field so the caller's finally block can dispose it when anything
        // below throws.
        aFile = new FileStream(fileInfo.FullName.ToString(), FileMode.Open);
        StreamReader sr = new StreamReader(aFile);
        int iCount;


        //This section is used to identify all the feild by reading the first line
        strValue = sr.ReadLine();
        // On an empty file ReadLine returns null and this Replace throws, which the caller shows
        // as an alert. With a comma delimiter, semicolon-separated files split the same way as
        // comma-separated ones.
        strValue = strValue.Replace(";", ",");
        Row = strValue.Split(delimiters);

        // Header field count; every data line is later checked against it.
        iCount = Row.Length;

        // More than 16 header fields is taken as the advanced layout, 16 or fewer as the simple
        // one; a mismatch with the selected import type stops the import. Example: a 40-field
        // header with simple selected gets the simple-template alert and returns 0.
        if (iCount > 16)
        {
            if (rblType.SelectedValue == "0")
            {
                str1 = "Please select the simple import type templete file";
                strErrMessage = ("<script language='javascript' type='text/javascript'>alert('" + str1.Replace("\r", "").Replace("\n", "") + "');</script>");
                this.RegisterStartupScript("AlertErrorMsg", strErrMessage);
                sr.Dispose();
                aFile.Dispose();
                return 0;
            }
        }
        else
        {
            if (rblType.SelectedValue == "1")
            {
                str1 = "Please select the advanced import type templete file";
                strErrMessage = ("<script language='javascript' type='text/javascript'>alert('" + str1.Replace("\r", "").Replace("\n", "") + "');</script>");
                this.RegisterStartupScript("AlertErrorMsg", strErrMessage);
                sr.Dispose();
                aFile.Dispose();
                return 0;
            }
        }

        String strGradeName = string.Empty;
        // Each header field becomes a column after trimming and removing quotes, asterisks and
        // spaces, cut at the first '('. Example: "*Gender(Male | Female)" becomes Gender and
        // "*Employee_ID(LoginID)" becomes Employee_ID. Two headers that normalise to the same name
        // make Columns.Add throw.
        if (rblType.SelectedValue == "0")
        {
            for (int i = 0; i <= Row.GetUpperBound(0); i++)
            {
                dt.Columns.Add(Row[i].Trim().Replace("\"", "").Replace("*", "").Replace(" ", "").Replace(";",",").Split('(')[0]);
                if (i > 0)
                {
                    // strGradeName records the normalised header that follows BasicSalary.
                    if (Row[i - 1].Trim().Replace("\"", "").Replace("*", "").Replace(" ", "").Split('(')[0] == "BasicSalary")
                    {
                        strGradeName = Row[i].Trim().Replace("\"", "").Replace("*", "").Replace(" ", "").Split('(')[0];
                    }
                }
            }
        }
        else
        {
            // Advanced headers keep only their first 39 (Enterprise) or 37 (Standard) fields;
            // extra header fields are ignored, and a header shorter than that makes Row[i] throw.
            if (Convert.ToString(Session["Demo"]) == "Enterprise")
            {
                for (int i = 0; i <= 38; i++)
                {
                    dt.Columns.Add(Row[i].Trim().Replace("\"", "").Replace("*", "").Replace(" ", "").Replace(";", ",").Split('(')[0]);
                    if (i > 0)
                    {
                        if (Row[i - 1].Trim().Replace("\"", "").Replace("*", "").Replace(" ", "").Split('(')[0] == "BasicSalary")
                        {
                            strGradeName = Row[i].Trim().Replace("\"", "").Replace("*", "").Replace(" ", "").Split('(')[0];
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i <= 36; i++)
                {
                    dt.Columns.Add(Row[i].Trim().Replace("\"", "").Replace("*", "").Replace(" ", "").Replace(";", ",").Split('(')[0]);
                    if (i > 0)
                    {
                        if (Row[i - 1].Trim().Replace("\"", "").Replace("*", "").Replace(" ", "").Split('(')[0] == "BasicSalary")
                        {
                            strGradeName = Row[i].Trim().Replace("\"", "").Replace("*", "").Replace(" ", "").Split('(')[0];
                        }
                    }
                }
            }
        }


        // If the import is Advance import then we need to add all other fields to table
        if (rblType.SelectedValue == "1")
        {
            // Level1 to Level10 are appended after the kept headers, at indices 39-48 (Enterprise)
            // or 37-46 (Standard); the loop counter only drives the suffix, e.g. i=38 gives Level1
            // in the Enterprise branch.
            strGradeName = "Level1";
            if (Convert.ToString(Session["Demo"]) == "Enterprise")
            {
                for (int i = 38; i <= 47; i++)
                {
                    dt.Columns.Add("Level" + (i - 37).ToString());
                }
            }
            else
            {
                for (int i = 36; i <= 45; i++)
                {
                    dt.Columns.Add("Level" + (i - 35).ToString());
                }
            }
        }
        else
        {
            // Simple tables are padded with Field<n> columns up to index 51, so they always have
            // 52 columns; with a 7-field header these are Field7 to Field51.
            for (int i = (Row.GetUpperBound(0) + 1); i <= 51; i++)
            {
                dt.Columns.Add("Field" + i);
            }

        }
        // First data line; null when the file has only a header.
        strValue = sr.ReadLine();

        if (rblType.SelectedValue == "1")
        {

            while ((strValue != null))
            {
                strValue = strValue.Replace(";", ",");
                Row = strValue.Split(delimiters);
                gstrDateFormat = "dd-MMM-yyyy";
                // A line with more fields than the header stops the whole import with the comma
                // warning; a single line rejects every row.
                if (Row.Length > iCount)
                {
                    ResultMessage = rm.GetString("Alert_Commashouldnotbeusedinanyofthedata", ci);
                    strErrMessage = ("<script language='javascript' type='text/javascript'>alert('" + ResultMessage.Replace("\r", "").Replace("\n", "") + "');</script>");
                    this.RegisterStartupScript("AlertErrorMsg", strErrMessage);
                    sr.Dispose();
                    aFile.Dispose();
                    return 0;
                }
                // A line that yields one field, including a blank line, stops the import; a file
                // using another separator fails here on its first data row.
                if (Row.Length <= 1)
                {
                    ResultMessage = rm.GetString("ImportFiles_Separation", ci);
                    strErrMessage = ("<script language='javascript' type='text/javascript'>alert('" + ResultMessage.Replace("\r", "").Replace("\n", "") + "');</script>");
                    this.RegisterStartupScript("AlertErrorMsg", strErrMessage);
                    sr.Dispose();
                    aFile.Dispose();
                    return 0;
                }

                DataRow NewRow = dt.NewRow();
                // Values are copied by position with surrounding spaces and all double quotes
                // removed; a quoted value containing the delimiter has already been split apart.
                for (int i = 0; i <= Row.GetUpperBound(0); i++)
                {
                    NewRow[i] = Row[i].Trim().Replace("\"", "");

                }

                // This is used to arrange all field in order
                if (Convert.ToString(Session["Demo"]) == "Enterprise")
                {
                    for (int i = (Row.GetUpperBound(0) + 1); i <= 47; i++)
                    {
                        NewRow[i] = "";
                    }
                }
                else
                {
                    for (int i = (Row.GetUpperBound(0) + 1); i <= 45; i++)
                    {
                        NewRow[i] = "";
                    }
                }


                dt.Rows.Add(NewRow);
                strValue = sr.ReadLine();
            }
            sr.Dispose();
            aFile.Dispose();
            // Reached when the file has a header and no data lines.
            if (ds.Tables[0].Rows.Count == 0)
            {
                ResultMessage = rm.GetString("Alert_ThereisnorecordintheImportfile", ci);
                strErrMessage = ("<script language='javascript' type='text/javascript'>alert('" + ResultMessage.Replace("\r", "").Replace("\n", "") + "');</script>");
                this.RegisterStartupScript("AlertErrorMsg", strErrMessage);
                sr.Dispose();
                aFile.Dispose();
                return 0;
            }

            else
            {
                System.IO.StringWriter writer = new System.IO.StringWriter();
                ds.WriteXml(writer);
                string XMLImportMaster = Convert.ToString(writer);
                // Advanced rows go on as XML without checks here; this path passes 0, the XLS path
                // passes 1.
                ObjImportData.InsertGridMasterData(XMLImportMaster, Convert.ToString(Session["Demo"]), 0);
                return 1;
            }

        }
        else
        {
            while ((strValue != null))
            {
                gstrDateFormat = "dd-MMM-yyyy";
                strValue = strValue.Replace(";", ",");
                Row = strValue.Split(delimiters);
                // The simple path reads joining dates as dd-MMM-yyyy when Session["MDateFormat"]
                // is set and as dd/MM/yyyy otherwise.
                if (this.Session["MDateFormat"] != null)
                    gstrDateFormat = "dd-MMM-yyyy";
                else
                    gstrDateFormat = "dd/MM/yyyy";

                if (Row.Length > iCount)
                {
                    ResultMessage = rm.GetString("Alert_Commashouldnotbeusedinanyofthedata", ci);
                    strErrMessage = ("<script language='javascript' type='text/javascript'>alert('" + ResultMessage.Replace("\r", "").Replace("\n", "") + "');</script>");
                    this.RegisterStartupScript("AlertErrorMsg", strErrMessage);
                    sr.Dispose();
                    aFile.Dispose();
                    return 0;
                }
                if (Row.Length <= 1)
                {
                    ResultMessage = rm.GetString("ImportFiles_Separation", ci);
                    strErrMessage = ("<script language='javascript' type='text/javascript'>alert('" + ResultMessage.Replace("\r", "").Replace("\n", "") + "');</script>");
                    this.RegisterStartupScript("AlertErrorMsg", strErrMessage);
                    sr.Dispose();
                    aFile.Dispose();
                    return 0;
                }

                try
                {
                    // Field 4 is the joining date in the simple layout. When it is not blank, it
                    // is stripped of quotes, semicolons and apostrophes, converted by
                    // DateConvertion, and the result must also pass Convert.ToDateTime; either
                    // failure rejects the whole file. A blank value skips the check.
                    if ((Row[4].Trim().Replace("\"", "")) != string.Empty)
                    {
                        strDateOfJoining = objCommon.DateConvertion(gstrDateFormat, Row[4].Trim().Replace("\"", "").Replace(";", "").Replace("'", ""));
                        DateTime dt1 = Convert.ToDateTime(strDateOfJoining);
                    }
                }
                catch (Exception)
                {
                    // The alert key depends on the selected type, although only the simple branch
                    // reaches this check.
                    if (rblType.SelectedValue == "1")
                    {
                        ResultMessage = rm.GetString("Alert_PleasechecktheDateOfjoiningFormat", ci);
                        strErrMessage = ("<script language='javascript' type='text/javascript'>alert('" + ResultMessage.Replace("\r", "").Replace("\n", "") + "');</script>");
                        this.RegisterStartupScript("AlertErrorMsg", strErrMessage);
                        sr.Dispose();
                        aFile.Dispose();
                        return 0;
                    }
                    else
                    {
                        ResultMessage = rm.GetString("Alert_PleasechecktheDateOfjoiningFormat1", ci);
                        strErrMessage = ("<script language='javascript' type='text/javascript'>alert('" + ResultMessage.Replace("\r", "").Replace("\n", "") + "');</script>");
                        this.RegisterStartupScript("AlertErrorMsg", strErrMessage);
                        sr.Dispose();
                        aFile.Dispose();
                        return 0;
                    }
                }
                DataRow NewRow = dt.NewRow();
                for (int i = 0; i <= Row.GetUpperBound(0); i++)
                {
                    // Cell 4 gets the converted date string instead of the raw text.
                    if (i == 4)
                    {
                        NewRow[i] = strDateOfJoining;
                    }
                    else
                    {
                        NewRow[i] = Row[i].Trim().Replace("\"", "");
                    }
                }
                // Simple rows are filled with empty strings up to index 51, matching the 52
                // columns.
                for (int i = (Row.GetUpperBound(0) + 1); i <= 51; i++)
                {
                    NewRow[i] = "";
                }
                dt.Rows.Add(NewRow);
                strValue = sr.ReadLine();
            }
            sr.Dispose();
            aFile.Dispose();
            if (ds.Tables[0].Rows.Count == 0)
            {
                ResultMessage = rm.GetString("Alert_ThereisnorecordintheImportfile", ci);
                strErrMessage = ("<script language='javascript' type='text/javascript'>alert('" + ResultMessage.Replace("\r", "").Replace("\n", "") + "');</script>");
                this.RegisterStartupScript("AlertErrorMsg", strErrMessage);
                sr.Dispose();
                aFile.Dispose();
                return 0;
            }
            else
            {
                // False means CheckNoOfEmployeeForLicense has already registered its own alert, so
                // 0 is returned with no further message.
                bool Lice = CheckNoOfEmployeeForLicense(ds);
                if (Lice == true)
                {
                    // Each filter that finds a blank value overwrites ResultMessage, so only the
                    // last failing check among first name, card number, employee id, joining date
                    // and designation is shown. Example: blanks in both first name and designation
                    // show only the designation alert.
                    ds.Tables[0].DefaultView.RowFilter = "Emp_FirstName IS NULL OR Emp_FirstName = ''";
                    if (ds.Tables[0].DefaultView.Count > 0)
                    {
                        ResultMessage = rm.GetString("Alert_PleasefillEmployeeFirstNameforallemployees", ci);
                    }
                    ds.Tables[0].DefaultView.RowFilter = "Card_Number IS NULL OR Card_Number = ''";
                    if (ds.Tables[0].DefaultView.Count > 0)
                    {
                        ResultMessage = rm.GetString("Alert_PleasefillEmployeeCardIDforallemployees", ci);
                    }
                    ds.Tables[0].DefaultView.RowFilter = "Employee_Id IS NULL OR Employee_Id = ''";
                    if (ds.Tables[0].DefaultView.Count > 0)
                    {
                        ResultMessage = rm.GetString("Alert_PleasefillEmployeeIDforallemployees", ci);
                    }
                    ds.Tables[0].DefaultView.RowFilter = "DateOfJoining IS NULL OR DateOfJoining = ''";
                    if (ds.Tables[0].DefaultView.Count > 0)
                    {
                        ResultMessage = rm.GetString("Alert_PleasefillDateOfJoiningforallemployees", ci);
                    }
                    ds.Tables[0].DefaultView.RowFilter = "Designation IS NULL OR Designation = ''";
                    if (ds.Tables[0].DefaultView.Count > 0)
                    {
                        ResultMessage = rm.GetString("Alert_PleasefillDesignationforallemployees", ci);
                    }
                    // Column 6 is read as the level column in the simple layout; its blank check
                    // is reported only when none of the earlier checks failed.
                    String LevelName = ds.Tables[0].Columns[6].ColumnName.ToString();
                    ds.Tables[0].DefaultView.RowFilter = LevelName.Trim() + " IS NULL OR " + LevelName.Trim() + " = ''";
                    if (ds.Tables[0].DefaultView.Count > 0 && ResultMessage == string.Empty)
                    {
                        ResultMessage = rm.GetString("Alert_Pleasefill", ci)+' '+ LevelName + ' '+rm.GetString("Alert_forallemployees", ci);
                    }
                    if (ResultMessage != string.Empty)
                    {
                        strErrMessage = ("<script language='javascript' type='text/javascript'>alert('" + ResultMessage.Replace("\r", "").Replace("\n", "") + "');</script>");
                        this.RegisterStartupScript("AlertErrorMsg", strErrMessage);
                        sr.Dispose();
                        aFile.Dispose();
                        return 0;
                    }

                    //This section is used to validate duplicate Employee ID and card most of the validations are done 
                    //In our sp but errors are editable after import so we need to check here duplicates
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // Each row's card number is counted across the whole table, so a count
                        // above 1 means it repeats within the file; apostrophes are doubled to
                        // keep the value a valid filter literal.
                        ds.Tables[0].DefaultView.RowFilter = "Card_Number = '" + dr["Card_Number"].ToString().Replace("'", "''") + "'";
                        if (ds.Tables[0].DefaultView.Count > 1)
                        {
                            strErrMessage = ("<script language='javascript' type='text/javascript'>" + "alert('Card Number " + dr["Card_Number"] + " is duplicated');</script>");
                            this.RegisterStartupScript("AlertErrorMsg", strErrMessage);
                            sr.Dispose();
                            aFile.Dispose();
                            return 0;

                        }
                        // Same repeat test for Employee_ID.
                        ds.Tables[0].DefaultView.RowFilter = "Employee_ID = '" + dr["Employee_ID"].ToString().Replace("'", "''") + "'";
                        if (ds.Tables[0].DefaultView.Count > 1)
                        {
                            strErrMessage = ("<script language='javascript' type='text/javascript'>" + "alert('Employee ID " + dr["Employee_ID"] + " is duplicated');</script>");
                            this.RegisterStartupScript("AlertErrorMsg", strErrMessage);
                            return 0;
                        }
                    }

                     //this section is used to check the employeeid & employe code is already exists in this db database
                    System.Collections.IEnumerator rowEnum = ds.Tables[0].Rows.GetEnumerator();
                    // Existing employees from GetEmployeeInformation; an imported card number
                    // equal to a SwipeCardNo or an employee id equal to an Employee_Code_Id
                    // rejects the whole file.
                    DataSet dsList = new DataSet();
                    dsList = ObjImportData.GetEmployeeInformation();
                    while (rowEnum.MoveNext())
                    {
                        DataRow dr = (DataRow)rowEnum.Current;
                        dsList.Tables[0].DefaultView.RowFilter = "SwipeCardNo = '" + dr["Card_Number"].ToString().Replace("'", "''") + "'";
                        if (dsList.Tables[0].DefaultView.Count > 0)
                        {
                            strErrMessage = ("<script language='javascript' type='text/javascript'>" + "alert('Card Number " + dr["Card_Number"] + " is duplicated');</script>");
                            this.RegisterStartupScript("AlertErrorMsg", strErrMessage);
                            sr.Dispose();
                            aFile.Dispose();
                            return 0;

                        }
                        dsList.Tables[0].DefaultView.RowFilter = "Employee_Code_Id = '" + dr["Employee_ID"].ToString().Replace("'", "''") + "'";
                        if (dsList.Tables[0].DefaultView.Count > 0)
                        {
                            strErrMessage = ("<script language='javascript' type='text/javascript'>" + "alert('Employee code Id " + dr["Employee_ID"] + " is duplicated');</script>");
                            this.RegisterStartupScript("AlertErrorMsg", strErrMessage);
                            sr.Dispose();
                            aFile.Dispose();
                            return 0;

                        }
                    }



                    // Session ApplnMode is converted to bool (false when missing), and the
                    // selected import type is passed as an integer.
                    ObjImportData.InsertMasterDataEnterPrise(ds, Convert.ToBoolean(Session["ApplnMode"]), Convert.ToInt32(rblType.SelectedValue));
                    return 1;
                }
                else
                    return 0;
            }
        }
    }

    /// <summary>
    /// Reads the saved workbook through ReadExcelSheet, normalises the first table's column names
    /// and pads its column count. Advanced imports are then sent as XML to InsertGridMasterData.
    /// Simple imports get the license, blank-field, joining-date and in-file repeat checks before
    /// InsertMasterDataEnterPrise. Returns 1 after handing the rows on, or 0 after an alert.
    /// </summary>
    private int ImportMasterDataForXls(FileInfo fileInfo)
    {
        String strErrMessage = string.Empty;
        String ResultMessage = string.Empty;
        DataSet ds = new DataSet();
        ds = ObjImportData.ReadExcelSheet(fileInfo);
        //To find whether there is a data in Exceel File. If no data give the message

        String strGradeName = string.Empty;

        // The first table must exist; an empty first sheet stops with the no-record alert.
        if (ds.Tables[0].Rows.Count == 0)
        {
            ResultMessage = rm.GetString("Alert_ThereisnorecordintheImportfile", ci);
            strErrMessage = ("<script language='javascript' type='text/javascript'>alert('" + ResultMessage.Replace("\r", "").Replace("\n", "") + "');</script>");
            this.RegisterStartupScript("AlertErrorMsg", strErrMessage);
            return 0;
        }

      //Assign the Employee_Timecheck sheet
        DataTable dt = new DataTable();
        dt = ds.Tables[0];
        char ig = '*';
        int levelcoun=0;
        for (int i = 0; i < ds.Tables[0].Columns.Count; i++)
        {
            // Header names lose a leading '*' and everything from the first '('; unlike the CSV
            // path, inner spaces are kept. Example: "*Gender(Male | Female)" becomes Gender.
            if (ds.Tables[0].Columns[i].ColumnName.ToString().Trim().Contains("*"))
            {
                ds.Tables[0].Columns[i].ColumnName = ds.Tables[0].Columns[i].ColumnName.ToString().Trim().TrimStart(ig).Split('(')[0];
            }
            else
            {
                ds.Tables[0].Columns[i].ColumnName = ds.Tables[0].Columns[i].ColumnName.ToString().Trim().Split('(')[0];
            }
            // In advanced mode, columns after index 38 (Enterprise) or 36 (Standard) are renamed
            // Level1, Level2 and so on in order, whatever the sheet called them, giving the same
            // positions as the CSV path.
            if (rblType.SelectedValue == "1")
            {
                if (Convert.ToString(Session["Demo"]) == "Enterprise")
                {
                    if (i > 38)
                    {
                        levelcoun = levelcoun + 1;
                        ds.Tables[0].Columns[i].ColumnName = "Level" + Convert.ToString(levelcoun);
                    }
                }
                else
                {
                    if (i > 36)
                    {
                        levelcoun = levelcoun + 1;
                        ds.Tables[0].Columns[i].ColumnName = "Level" + Convert.ToString(levelcoun);
                    }
                }
            }

            
        }
        if (rblType.SelectedValue == "1")
        {
            strGradeName = "Level1";
            // Advanced tables are padded toward 49 columns; the loop runs TempColumnCount+1 times
            // and names columns "Level " with a space. Example: a 45-column Enterprise sheet
            // renames 39-44 to Level1-Level6, then adds "Level 6" to "Level 10".
            int TempColumnCount = 49 - ds.Tables[0].Columns.Count;
            if (TempColumnCount > 0)
            {
                for (int j = 0; j <= TempColumnCount; j++)
                {
                    ds.Tables[0].Columns.Add("Level " + (levelcoun + j));
                }
            }
        }
        else
        {
            // Simple tables are padded toward 52 columns in the same way; a 7-column sheet gains
            // "Column 0" to "Column 45".
            int TempColumnCount = 52 - ds.Tables[0].Columns.Count;
            if (TempColumnCount > 0)
            {
                for (int j = 0; j <= TempColumnCount; j++)
                {
                    ds.Tables[0].Columns.Add("Column " + (j));
                }
            }
        }


        //Check the licensed number of employees
        bool Lice = CheckNoOfEmployeeForLicense(ds);

        // Lice is computed for both types, but only the simple branch acts on it; the license
        // check has also renamed the table to TheData, which names the XML row elements written
        // next.
        if (rblType.SelectedValue == "1")
        {
            System.IO.StringWriter writer = new System.IO.StringWriter();
            ds.WriteXml(writer);
            string XMLImportMaster = Convert.ToString(writer);
            // Flag 1 marks this path; the CSV path and grid resubmission pass 0.
            ObjImportData.InsertGridMasterData(XMLImportMaster, Convert.ToString(Session["Demo"]), 1);
            return 1;
        }
        else
        {
            if (Lice == true)
            {
                // CONVERT to System.String lets the comparison with '' work on columns that
                // ReadExcelSheet typed as numbers or dates, where comparing directly with a string
                // would fail.
                ds.Tables[0].DefaultView.RowFilter = "Emp_FirstName IS NULL OR CONVERT(Emp_FirstName, System.String)  = ''";
                if (ds.Tables[0].DefaultView.Count > 0)
                {
                    ResultMessage = rm.GetString("Alert_PleasefillEmployeeFirstNameforallemployees", ci);
                }
                ds.Tables[0].DefaultView.RowFilter = "Card_Number IS NULL OR CONVERT(Card_Number, System.String) = ''";
                if (ds.Tables[0].DefaultView.Count > 0)
                {
                    ResultMessage = rm.GetString("Alert_PleasefillEmployeeCardIDforallemployees", ci);
                }
                ds.Tables[0].DefaultView.RowFilter = "Employee_Id IS NULL OR CONVERT(Employee_Id, System.String) = ''";
                if (ds.Tables[0].DefaultView.Count > 0)
                {
                    ResultMessage = rm.GetString("Alert_PleasefillEmployeeIDforallemployees", ci);
                }
                ds.Tables[0].DefaultView.RowFilter = "DateOfJoining IS NULL OR CONVERT(DateOfJoining,System.String) = ''";
                if (ds.Tables[0].DefaultView.Count > 0)
                {
                    ResultMessage = rm.GetString("Alert_PleasefillDateOfJoiningforallemployees", ci);
                }
                ds.Tables[0].DefaultView.RowFilter = "Designation IS NULL OR CONVERT(Designation,System.String) = ''";
                if (ds.Tables[0].DefaultView.Count > 0)
                {
                    ResultMessage = rm.GetString("Alert_PleasefillDesignationforallemployees", ci);
                }
                // As on the CSV path, column 6 is the level column and its blank check is reported
                // only when nothing earlier failed.
                String LevelName = ds.Tables[0].Columns[6].ColumnName.ToString();
                ds.Tables[0].DefaultView.RowFilter = LevelName.Trim() + " IS NULL OR CONVERT( " + LevelName.Trim() + " ,System.String) = ''";
                if (ds.Tables[0].DefaultView.Count > 0 && ResultMessage == string.Empty)
                {
                    ResultMessage = rm.GetString("Alert_Pleasefill", ci) + ' ' + LevelName + ' ' + rm.GetString("Alert_forallemployees", ci).Replace("\r", "").Replace("\n", "");
                }
                if (ResultMessage != string.Empty)
                {
                    strErrMessage = ("<script language='javascript' type='text/javascript'>alert('" + ResultMessage.Replace("\r", "").Replace("\n", "") + "');</script>");
                    this.RegisterStartupScript("AlertErrorMsg", strErrMessage);
                    return 0;
                }


                //This section is used to validate duplicate Employee ID and card most of the validations are done 
                //In our sp but errors are editable after import so we need to check here duplicates

                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // Check dateformat before finalizing the excel sheet
                    try
                    {
                        // Each row's DateOfJoining text goes through DateConvertion with
                        // dd-MMM-yyyy when Session["MDateFormat"] is set, else dd/MM/yyyy; any
                        // exception rejects the whole file.
                        gstrDateFormat = "dd-MMM-yyyy";
                        if (this.Session["MDateFormat"] != null)
                            gstrDateFormat = "dd-MMM-yyyy";
                        else
                            gstrDateFormat = "dd/MM/yyyy";
                        strDateOfJoining = objCommon.DateConvertion(gstrDateFormat, dr["DateOfJoining"].ToString());
                    }
                    catch (Exception)
                    {
                        if (rblType.SelectedValue == "1")
                        {
                            ResultMessage = rm.GetString("Alert_PleasechecktheDateOfjoiningFormat", ci);
                            strErrMessage = ("<script language='javascript' type='text/javascript'>alert('" + ResultMessage.Replace("\r", "").Replace("\n", "") + "');</script>");
                            this.RegisterStartupScript("AlertErrorMsg", strErrMessage);
                            return 0;
                        }
                        else
                        {
                            ResultMessage = rm.GetString("Alert_PleasechecktheDateOfjoiningFormat1", ci);
                            strErrMessage = ("<script language='javascript' type='text/javascript'>alert('" + ResultMessage.Replace("\r", "").Replace("\n", "") + "');</script>");
                            this.RegisterStartupScript("AlertErrorMsg", strErrMessage);
                            return 0;
                        }
                    }
                    // Counts the row's card number across the table; more than one match is a
                    // repeat within the sheet.
                    ds.Tables[0].DefaultView.RowFilter = "Card_Number = '" + dr["Card_Number"].ToString().Replace("'", "''") + "'";
                    if (ds.Tables[0].DefaultView.Count > 1)
                    {
                        strErrMessage = ("<script language='javascript' type='text/javascript'>" + "alert('Card Number " + dr["Card_Number"] + " is duplicated');</script>");
                        this.RegisterStartupScript("AlertErrorMsg", strErrMessage);
                        return 0;

                    }
                    // Same repeat test for Employee_ID.
                    ds.Tables[0].DefaultView.RowFilter = "Employee_ID = '" + dr["Employee_ID"].ToString().Replace("'", "''") + "'";
                    if (ds.Tables[0].DefaultView.Count > 1)
                    {
                        strErrMessage = ("<script language='javascript' type='text/javascript'>" + "alert('Employee ID " + dr["Employee_ID"] + " is duplicated');</script>");
                        this.RegisterStartupScript("AlertErrorMsg", strErrMessage);
                        return 0;
                    }

                }
                // Reached only when every row passed the date and repeat checks.
                ObjImportData.InsertMasterDataEnterPrise(ds, Convert.ToBoolean(Session["ApplnMode"]), Convert.ToInt32(rblType.SelectedValue));
                return 1;
            }
            else
                return 0;

        }





    }
    #endregion ImportMasterdata

    #region LicenseCheck

    /// <summary>
    /// Returns true when no .lic file exists under ../LicenseFile, or when existing plus imported
    /// employees stay within the number read from the license; otherwise registers an alert and
    /// returns false. Always renames the caller's first table to TheData before any check, which
    /// the callers' XML output relies on.
    /// </summary>
    private Boolean CheckNoOfEmployeeForLicense(DataSet dsImport)
    {
        DemoVersion dv = new DemoVersion();
        Boolean Success = true;
        int NoOfempAdd = 0;
        int ImportEmpCount = 0;
        // Directory.GetFiles gives no guaranteed order, so the file used is whichever comes last
        // in the returned array.
        string[] strArray = Directory.GetFiles(Server.MapPath("../LicenseFile"), "*.lic");
        int count = strArray.Length;
        //This is Forthe import from files
        dsImport.Tables[0].TableName = "TheData";
        if (count > 0)
        {
            string fname;
            fname = strArray[count - 1].ToString();

            // The file is read to the end and closed before decryption.
            FileStream fLicense = new FileStream(fname, System.IO.FileMode.Open);
            StreamReader r = new StreamReader(fLicense);
            string FromFile;
            FromFile = r.ReadToEnd();
            r.Close();
            fLicense.Close();


            string strfinalLN = string.Empty;
            try
            {
                // A file that cannot be decrypted shows the license alert and sends the browser to
                // ../Index.aspx.
                strfinalLN = Encryption.Decrypt(FromFile, "");
            }
            catch
            {
                String finalstring;
                finalstring = "<script language='javascript' type='text/javascript'>";
                finalstring = finalstring + "alert('" + rm.GetString("Alert_Licenseinformationarenotcorrect", ci) + "');";
                finalstring += "location.href='../Index.aspx';";
                finalstring += " </script>";
                this.RegisterStartupScript("AlertLicInfoNotCorrect", finalstring);
                return false;
            }

            string[] varout;
            string output;

            // Only the text before the first '#' is used, and its field at index 4 after splitting
            // on commas is parsed as NoOfemp; a missing or non-numeric field throws to the caller.
            varout = strfinalLN.Split('#');
            output = varout[0].ToString();

            string[] strArray1 = output.Split(new char[] { ',' });
            int NoOfemp = Convert.ToInt32(strArray1[4].ToString());

            // The value from DVCheckEmployeeCreationImport is added to the number of imported
            // rows.
            NoOfempAdd = dv.DVCheckEmployeeCreationImport("License", NoOfemp);

            if (dsImport != null)
            {
                if (dsImport.Tables.Count > 0)
                {
                    ImportEmpCount = NoOfempAdd + dsImport.Tables["TheData"].Rows.Count;
                }
            }
           
            
            // Example: NoOfemp 100, NoOfempAdd 90 and 15 imported rows give 105, which is over 100
            // and refuses the import; 10 rows give exactly 100 and pass.
            if (ImportEmpCount > NoOfemp)
            {
                Success = false;
            }
            else
            {
                Success = true;
            }

            if (Success == true)
            {
                return true;
            }
            else
            {
                String finalstring;
                finalstring = "<script language='javascript' type='text/javascript'>";
                finalstring = finalstring + "alert('" + rm.GetString("Alert_LicensenotallowtoImportmoreEmployees", ci)  + "');";
                finalstring += " </script>";
                this.RegisterStartupScript("setScript", finalstring);
                return false;

            }
        }
        else
            return true;

    }
    #endregion LicenseCheck


   
    /// <summary>
    /// Builds CSV text from the first table: a header line, then one line per row, each ended with
    /// Environment.NewLine. Each column name is written with a space on each side, so the
    /// importers' space stripping recovers it. Example: columns A and B with one row 1 and 2 give "
    /// A , B " then "1,2". A value with a comma after its first character gets a space on each
    /// side; no quotes are added.
    /// </summary>
    public string Export(DataSet ds)
    {
        string strHeader = "";
        string strData = "";
        string stritems = "";

        foreach (DataColumn dt in ds.Tables[0].Columns)
        {
            strHeader = strHeader + " " + dt.ColumnName + " ,";
        }
        // Removes the trailing comma; a table with no columns makes this Substring throw.
        strHeader = strHeader.Substring(0, strHeader.Length - 1);
        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            object[] rowVal = dr.ItemArray;
            for (int i = 0; i <= rowVal.Length - 1; i++)
            {
                if (rowVal[i].ToString().IndexOf(",")>0)
                {
                    stritems = stritems + " " +  rowVal[i].ToString() + " ,";
                }
                else
                {
                    stritems = stritems + rowVal[i].ToString() + ",";
                }

                

            }
            // Drops the row's trailing comma, so a table with columns but zero-length rows is not
            // possible here; each row line always had at least one value appended.
            strData = strData + stritems.Substring(0, stritems.Length - 1) + Environment.NewLine;
            stritems = "";
        }
        return strHeader + Environment.NewLine + strData;
    }

    /// <summary>
    /// Sets every label and button caption from rm in the culture ci; rblType must already have two
    /// items, index 0 getting the simple caption and index 1 the advanced one.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lbl_ImportEmployeeHeader.Text = rm.GetString("DataImport", ci);
        btn_Upload.Text = "&nbsp;&nbsp;" +rm.GetString("btn_Upload", ci);
        lbl_ImportFilePath.Text = rm.GetString("SelectFile", ci);
        btnTemplate.Text = "&nbsp;&nbsp;" +rm.GetString("strDownloadTemplate", ci);
        lbl_Type.Text = rm.GetString("lbl_ImportType",ci);
        rblType.Items[0].Text = rm.GetString("rbt_Simple", ci);
        rblType.Items[1].Text = rm.GetString("rbt_Advanced", ci);
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
        btn_UploadGrid.Text = "&nbsp;&nbsp;" + rm.GetString("btn_UploadGridData", ci);
        lbl_Mag.Text = rm.GetString("lbl_ListofInvalidemployeedetails", ci);

    }


    #region GridviewTooltip

    /// <summary>
    /// For each data row, splits the btnError tooltip on '~' and gives a red border to the text box
    /// each message names, matched by substring. In the main chain the first matching else-if wins,
    /// so one message marks at most one box there; the Enterprise grade tests run separately
    /// afterwards. A missing btnError or text box throws.
    /// </summary>
    protected void gvImportMaster_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            LinkButton lnkViewProfile = (LinkButton)e.Row.FindControl("btnError");

            string textValue;
            textValue = "";
            textValue = lnkViewProfile.ToolTip;
            char[] delimiters = new char[] { '~' };

            String[] strArray;
            strArray = textValue.Split(delimiters);
            for (int J = 0; J < strArray.Length; J++)
            {

                if (strArray[J].Contains("Please fill Employee First Name"))
                {
                    TextBox txt_Emp_FirstName = (TextBox)e. Row.FindControl("txt_Emp_FirstName");
                    txt_Emp_FirstName.BorderColor = System.Drawing.Color.Red;
                }

                else if (strArray[J].Contains("Please fill Date Of Birth"))
                {
                    TextBox txt_DateOfBirth = (TextBox)e. Row.FindControl("txt_DateOfBirth");
                    txt_DateOfBirth.BorderColor = System.Drawing.Color.Red;
                }
                else if (strArray[J].Contains("Please fill Contact Address"))
                {
                    TextBox txt_Contact_Address = (TextBox)e. Row.FindControl("txt_Contact_Address");
                    txt_Contact_Address.BorderColor = System.Drawing.Color.Red;
                }
                else if (strArray[J].Contains("Please Enter the valid Email ID"))
                {
                    TextBox txt_Email_Id = (TextBox)e. Row.FindControl("txt_Email_Id");
                    txt_Email_Id.BorderColor = System.Drawing.Color.Red;
                }
                else if (strArray[J].Contains("Please Enter the valid Personal Email ID"))
                {
                    TextBox txt_Personal_EmailID = (TextBox)e. Row.FindControl("txt_Personal_EmailID");
                    txt_Personal_EmailID.BorderColor = System.Drawing.Color.Red;
                }
                else if (strArray[J].Contains("Please fill Gender"))
                {
                    TextBox txt_Gender = (TextBox)e. Row.FindControl("txt_Gender");
                    txt_Gender.BorderColor = System.Drawing.Color.Red;
                }

                else if (strArray[J].Contains("Please fill Employee Code"))
                {
                    TextBox txt_Employee_Code = (TextBox)e. Row.FindControl("txt_Employee_Code");
                    txt_Employee_Code.BorderColor = System.Drawing.Color.Red;
                }
                else if (strArray[J].Contains("Please fill Date Of Joining"))
                {
                    TextBox txt_DateOfJoining = (TextBox)e. Row.FindControl("txt_DateOfJoining");
                    txt_DateOfJoining.BorderColor = System.Drawing.Color.Red;
                }
                else if (strArray[J].Contains("Please fill Designation"))
                {
                    TextBox txt_Designation = (TextBox)e. Row.FindControl("txt_Designation");
                    txt_Designation.BorderColor = System.Drawing.Color.Red;
                }
                else if (strArray[J].Contains("Please fill Employee Type"))
                {
                    TextBox txt_Employee_Type = (TextBox)e. Row.FindControl("txt_Employee_Type");
                    txt_Employee_Type.BorderColor = System.Drawing.Color.Red;
                }
                else if (strArray[J].Contains("Please fill Employee Category"))
                {
                    TextBox txt_Employee_Category = (TextBox)e. Row.FindControl("txt_Employee_Category");
                    txt_Employee_Category.BorderColor = System.Drawing.Color.Red;
                }
                else if (strArray[J].Contains("Please fill Oraganization Level"))
                {
                    TextBox txt_Level1 = (TextBox)e. Row.FindControl("txt_Level1");
                    txt_Level1.BorderColor = System.Drawing.Color.Red;
                }

                 else if (strArray[J].Contains("Gender should be either Male or Female"))
                {
                    TextBox txt_Gender = (TextBox)e. Row.FindControl("txt_Gender");
                    txt_Gender.BorderColor = System.Drawing.Color.Red;
                }

                 else if (strArray[J].Contains("CompOff_Eligible should be either 0 or 1"))
                {
                    TextBox txt_CompOff_Eligible = (TextBox)e. Row.FindControl("txt_CompOff_Eligible");
                    txt_CompOff_Eligible.BorderColor = System.Drawing.Color.Red;
                }

                 else if (strArray[J].Contains("OT_Eligible should be either 0 or 1"))
                {
                    TextBox txt_OT_Eligible = (TextBox)e. Row.FindControl("txt_OT_Eligible");
                    txt_OT_Eligible.BorderColor = System.Drawing.Color.Red;
                }

                 else if (strArray[J].Contains("Report_Exclude should be either 0 or 1"))
                {
                    TextBox txt_Report_Exclude = (TextBox)e. Row.FindControl("txt_Report_Exclude");
                    txt_Report_Exclude.BorderColor = System.Drawing.Color.Red;
                }

                 else if (strArray[J].Contains("Employee_Status should be either 0 or 1"))
                {
                    TextBox txt_Employee_Status = (TextBox)e.Row.FindControl("txt_Employee_Status");
                    txt_Employee_Status.BorderColor = System.Drawing.Color.Red;
                }

                 else if (strArray[J].Contains("IsDeleted should be either 0 or 1"))
                {
                    TextBox txt_IsDeleted = (TextBox)e. Row.FindControl("txt_IsDeleted");
                    txt_IsDeleted.BorderColor = System.Drawing.Color.Red;
                }

                 else if (strArray[J].Contains("Hostel should be either 0 or 1"))
                {
                    TextBox txt_Hostel = (TextBox)e. Row.FindControl("txt_Hostel");
                    txt_Hostel.BorderColor = System.Drawing.Color.Red;
                }


                else if (strArray[J].Contains("Duplicated Employee_Code"))
                {
                    TextBox txt_Employee_Code = (TextBox)e. Row.FindControl("txt_Employee_Code");
                    txt_Employee_Code.BorderColor = System.Drawing.Color.Red;

                }
                else if (strArray[J].Contains("Please check the Date Of Birth Format (dd-MMM-yyyy)"))
                {
                    TextBox txt_DateOfBirth = (TextBox)e. Row.FindControl("txt_DateOfBirth");
                    txt_DateOfBirth.BorderColor = System.Drawing.Color.Red;

                }

                else if (strArray[J].Contains("Please check the Date Of Joining Format (dd-MMM-yyyy)"))
                {
                    TextBox txt_DateOfJoining = (TextBox)e. Row.FindControl("txt_DateOfJoining");
                    txt_DateOfJoining.BorderColor = System.Drawing.Color.Red;

                }

                else if (strArray[J].Contains("Please check the Date Of Birth Record Format (dd-MMM-yyyy)"))
                {
                    TextBox txt_DateOfBirth_Record = (TextBox)e.Row.FindControl("txt_DateOfBirth_Record");
                    txt_DateOfBirth_Record.BorderColor = System.Drawing.Color.Red;

                }

                else if (strArray[J].Contains("Please check the Passport Expiry Date Format (dd-MMM-yyyy)"))
                {
                    TextBox txt_Passport_ExpiryDate = (TextBox)e.Row.FindControl("txt_Passport_ExpiryDate");
                    txt_Passport_ExpiryDate.BorderColor = System.Drawing.Color.Red;

                }

                else if (strArray[J].Contains("Please check the Visa Expiry Date Format (dd-MMM-yyyy)"))
                {
                    TextBox txt_Visa_ExpiryDate = (TextBox)e.Row.FindControl("txt_Visa_ExpiryDate");
                    txt_Visa_ExpiryDate.BorderColor = System.Drawing.Color.Red;

                }

                // Grade messages are tested only for Enterprise sessions, which are also the only
                // sessions where grade values are read from the grid.
                if (Convert.ToString(Session["Demo"]) == "Enterprise")
                {
                    // "Please fill GradeNo" must be tested before "Please fill Grade", because the
                    // shorter text is contained in the longer one and would otherwise mark only
                    // the Grade box.
                    if (strArray[J].Contains("Please fill GradeNo"))
                    {
                        TextBox txt_GradeNo = (TextBox)e. Row.FindControl("txt_GradeNo");
                        txt_GradeNo.BorderColor = System.Drawing.Color.Red;
                    }
                    else if (strArray[J].Contains("Please fill Grade"))
                    {
                        TextBox txt_Grade = (TextBox)e. Row.FindControl("txt_Grade");
                        txt_Grade.BorderColor = System.Drawing.Color.Red;
                    }
                    else if (strArray[J].Contains("has different Grade"))
                    {
                        TextBox txt_Grade = (TextBox)e. Row.FindControl("txt_Grade");
                        txt_Grade.BorderColor = System.Drawing.Color.Red;
                        TextBox txt_GradeNo = (TextBox)e. Row.FindControl("txt_GradeNo");
                        txt_GradeNo.BorderColor = System.Drawing.Color.Red;
                    }
                }

            }
        }

    }
    #endregion
    /// <summary>
    /// Fills the Label that raised the event with the localised no-records text; sender must be a
    /// Label, or the cast throws.
    /// </summary>
    public void GetEmptyText(object sender, EventArgs e)
    {
        Label lb = (Label)sender;
        lb.Text = rm.GetString("Alert_Norecordsfound", ci);

        

    }
   
}
