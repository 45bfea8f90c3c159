/*
 * Answers an in-page lookup on the compensation entry screen with plain comma-separated text
 * instead of page markup. Page_Load reads the employee code, level, date and lookup type from the
 * query string and turns the level into nodes using the user's level rights. It then asks either
 * for the employee's name or for that employee's shift details on a date. Each path clears the
 * response, writes one line of text and ends the request. The fields below hold values only while
 * the request that sets them runs.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;

using System.Reflection;
using DomainFinalHR;
using System.Security.Cryptography;
using System.Resources;
using System.Globalization;

using BL_ServiceClient.Transactionmgt;
using BL_ServiceClient.Masters;
using BL_ServiceClient.UserAccounts;
using DALHelper.Mastermgt;
using EventHelper;

public partial class Transactions_EmployeeNameForCompensationEntry : Base.BasePage
{
    private ManualEntryEventData obj = new ManualEntryEventData();
    private cls_Common objClassCommon = new cls_Common();
    private LeaveApplicationEventData objLeaveApplicationEventData = new LeaveApplicationEventData();
    string Type = "";

    #region Declaration
    /// <summary>
    /// Each request gets a new page instance, so these fields pass values only between methods
    /// called during the same request.
    /// </summary>
    string EmpCode;
    string EmpName;
    string LevelId;
    string level;
    int employeeId;
    string EmployeeLevel;
    string ShiftDate;
    string InTime;
    string OutTime;
    string OTHrs;
    string OTType;
    string gstrDateFormat;
    string FromDate;
    string Process_Rec_ID;
    string Employee_Id;
    string LevelName;
    string OverTimeStatus;
    string TopLevelID;
    string ExtraMinsHrs;
    string ComStatus;
    string LeavePolicyStatus;
    System.Resources.ResourceManager rm;
    System.Globalization.CultureInfo ci;
    #endregion
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        // Without an employee code the request ends with an empty body.
        if (Request.QueryString["EmpId"] != null && Request.QueryString["EmpId"] != "")
        {
            EmpCode = Convert.ToString(Request.QueryString["EmpId"]);
            LevelId = Convert.ToString(Request.QueryString["LevelId"]);
            ShiftDate = Convert.ToString(Request.QueryString["EmpDate"]);
            Type = Convert.ToString(Request.QueryString["Type"]);

            Rpt_Common obdal = new Rpt_Common();
            // The chosen level and the session's level rights become the node list that both
            // lookups filter by.
            level = obdal.getNodes(Convert.ToInt32(LevelId), Convert.ToString(Session["LevelRights"]));
            // Type "empid" asks only for the name; any other value asks for the shift details of
            // EmpDate.
            if (Type == "empid")
                GetEmployeeName(EmpCode,level);
            else
            {
                gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
                // The date arrives in the user's session date format and goes through
                // DateConvertion before the shift lookup.
                ShiftDate = objClassCommon.DateConvertion(gstrDateFormat, ShiftDate);
                // The day's details only of an employee that the name lookup lets the user reach (level rights; individual users themselves).
                if (obj.SelectEmpName(Convert.ToInt32(Session["EmpAutoID"]), EmpCode, Convert.ToString(Session["UserGroupName"]), Convert.ToString(Session["GradeLevel"]), level, 0, "").Tables[0].Rows.Count > 0)
                    GetEmployeeShiftDateDetails(ShiftDate, EmpCode);
                else
                {
                    Response.Clear();
                    // An employee outside the name lookup gets the same "Invalid Date," text as a
                    // date with no shift row.
                    Response.Write("Invalid Date,");
                    Response.End();
                }
            }
        }
        else
        {
            Response.Clear();            
            Response.End();
        }
    }
    private void GetEmployeeName(string EmpCode,string level)
    {
        DataSet Empdtls = new DataSet();
        Empdtls = obj.SelectEmpName(Convert.ToInt32(Session["EmpAutoID"]), EmpCode, Convert.ToString(Session["UserGroupName"]), (Session["GradeLevel"].ToString()), level, 0,"");
        // Only rows marked CompOff_Eligible survive the filter, so an employee who is found but
        // not eligible gets "Invalid EmployeeCode" below.
        Empdtls.Tables[0].DefaultView.RowFilter = "CompOff_Eligible=True";
        DataTable dt = new DataTable();

        if (Empdtls != null)
        {
            // With no rows at all, or with no details row further down, this method writes nothing
            // and does not end the request.
            if (Empdtls.Tables[0].Rows.Count > 0)
            {
                dt = Empdtls.Tables[0].DefaultView.ToTable();
                if (dt.Rows.Count > 0)
                {
                    EmpName = Convert.ToString(dt.Rows[0]["Employee Name"]);
                    employeeId = Convert.ToInt32(dt.Rows[0]["Employee_Id"]);
                    DataSet dsEmployeeDetails = new DataSet();
                    dsEmployeeDetails = objLeaveApplicationEventData.GetEmployeeDetails(Convert.ToInt32(employeeId));
                    if (dsEmployeeDetails.Tables.Count > 0)
                    {
                        if (dsEmployeeDetails.Tables[0].Rows.Count > 0)
                        {
                            EmployeeLevel = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["LevelId"]);
                            Response.Clear();
                            // For employee id 15 at level 3 the body is the name followed by
                            // ",15,3".
                            Response.Write(EmpName + "," + employeeId + "," + EmployeeLevel);
                            Response.End();
                        }
                    }
                }
                else
                {                    
                    Response.Clear();
                    Response.Write("Invalid EmployeeCode");
                    Response.End();
                }
                // Response.End stops the request by throwing, so this line runs only when no End
                // call was reached above.
                Empdtls.Dispose();
            }
        }
    }
    private void GetEmployeeShiftDateDetails(string ShiftDate, string EmpCode)
    {
        string Language1 = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The resource set is named by the session language, and strings are read with the current
        // thread's culture.
        rm = new System.Resources.ResourceManager(Language1, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = System.Threading.Thread.CurrentThread.CurrentCulture;
        
        DataTable dt = new DataTable();
        dt = obj.SelectEmployeeShiftDateDetails(EmpCode, ShiftDate);
       
        if (dt != null)
        {
            if (dt.Rows.Count > 0)
            {
                EmpName = Convert.ToString(dt.Rows[0]["Employee Name"]);               
                string TimeFormat = string.Empty;
                // "HH:mm" gives 24-hour output and any other setting gives 12-hour with AM/PM, so
                // 14:30 is written as "14:30" or, under an English culture, "02:30 PM".
                string iTimeformat = this.Session["ITimeFormat"].ToString();
                if (iTimeformat == "HH:mm")
                {
                    TimeFormat = "HH:mm";
                }
                else
                {
                    TimeFormat = "hh:mm tt";
                }


                InTime = Convert.ToString(dt.Rows[0]["InTime"]);
                // Empty and "00:00" values are passed through as they are rather than parsed and
                // reformatted.
                if (InTime != "" && InTime != null && InTime != "00:00")
                {
                    InTime = Convert.ToDateTime(InTime).ToString(TimeFormat);
                }

                OutTime = Convert.ToString(dt.Rows[0]["OutTime"]);
                if (OutTime != "" && OutTime != null && OutTime != "00:00")
                {
                    OutTime = Convert.ToDateTime(OutTime).ToString(TimeFormat);
                }

                OTType = Convert.ToString(dt.Rows[0]["WeekofftypeNormOt"]);
                // The day type picks the overtime column: "Week Day" uses NormOt, "Weekly Off"
                // uses OffOt, and any other value uses HolOt.
                if (OTType == "Week Day")
                {
                    OTHrs = Convert.ToString(dt.Rows[0]["NormOt"]);
                }
                else if (OTType == "Weekly Off")
                {
                    OTHrs = Convert.ToString(dt.Rows[0]["OffOt"]);
                }
                else
                {
                    OTHrs = Convert.ToString(dt.Rows[0]["HolOt"]);
                }

                Process_Rec_ID = Convert.ToString(dt.Rows[0]["Process_Rec_ID"]);
                Employee_Id = Convert.ToString(dt.Rows[0]["Employee_Id"]);
                LevelName = Convert.ToString(dt.Rows[0]["LevelName"]);
                OverTimeStatus = Convert.ToString(dt.Rows[0]["OverTimeStatus"]);
                TopLevelID = Convert.ToString(dt.Rows[0]["TopLevelID"]);
                ExtraMinsHrs = Convert.ToString(dt.Rows[0]["ExtraMins"]);
                ComStatus = Convert.ToString(dt.Rows[0]["ComStatus"]);
                LeavePolicyStatus = Convert.ToString(dt.Rows[0]["LeavePolicyStatus"]);
                Response.Clear();
                // Fourteen comma-separated fields follow in a fixed order; the thirteenth is the
                // localized Alert_Definedhalfdaycompoffhoursnotreached text rather than a database
                // value.
                Response.Write(OTType + "," + InTime + "," + OutTime + "," + OTHrs + "," + EmpName + "," + Process_Rec_ID + "," + Employee_Id + "," + LevelName + "," + OverTimeStatus + "," + TopLevelID + "," + ExtraMinsHrs + "," + ComStatus + "," + rm.GetString("Alert_Definedhalfdaycompoffhoursnotreached", ci) + "," + LeavePolicyStatus);
                Response.End();
            }
            else
            {                
                Response.Clear();
                // EmpName is never set on this path, so the body is just "Invalid Date,", the same
                // text Page_Load writes.
                Response.Write("Invalid Date," + EmpName);
                Response.End();
            }
            dt.Dispose();
        }
    }
}
