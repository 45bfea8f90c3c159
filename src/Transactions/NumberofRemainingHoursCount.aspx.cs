/*
 * Answers a request for how much monthly permission time an employee has left, writing a
 * plain-text result instead of page markup. Page_Load reads the employee id and permission date
 * from the query string and converts the date using the session's date format. CheckRemainingHours
 * then looks up the leave-policy limits and the time already taken for that date. It writes
 * "Fail", "MaxInstancesMonthExceed", or the remaining time and the monthly limit as "hh:mm,limit".
 * The two helpers convert between "h:mm" text and minute counts so the two times can be
 * subtracted.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using BusinessAccessLayer;

public partial class Transactions_NumberofRemainingHoursCount : Base.BasePage
{
    private DataSet ds_MaxNoOfHours = new DataSet();
    private DataSet ds_HoursAlreadyTaken = new DataSet();
    PermissionEventData objPermissionEventData = new PermissionEventData();
    cls_Common objClassCommon = new cls_Common();

    int EmployeeId;
    string MaxPermitHours;
    string strApplicationDate;
    string gstrDateFormat;
    DateTime permissionDate;
    bool CheckPermissionHours;

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        // The test uses ||, so this branch runs when either value is non-empty, not only when both
        // are.
        if (Request.QueryString["EmpId"].ToString() != "" || Request.QueryString["permissionDate"].ToString() != "")
        {
            EmployeeId = Convert.ToInt32(Request.QueryString["EmpId"]);

            gstrDateFormat = Session["MDateFormat"].ToString();

            strApplicationDate = objClassCommon.DateConvertion(gstrDateFormat, Request.QueryString["permissionDate"]);

            permissionDate = Convert.ToDateTime(strApplicationDate);

            // CheckRemainingHours recomputes this flag from the policy rows before reading it.
            CheckPermissionHours = true;

            CheckRemainingHours();
        }
        else
        {
            Response.Clear();
            Response.Write("Fail");
            Response.End();
        }
    }
    public void CheckRemainingHours()
    {
        ds_MaxNoOfHours = objPermissionEventData.GetMaxNoOfHours_ByLeavePolicy(EmployeeId);

        if (ds_MaxNoOfHours.Tables[0].Rows.Count != 0)
        {
            // Every row overwrites the flag and MaxPermitHours, so only the last row's
            // Permission_MaxHrs_Month decides; an empty or null value there leads to "Fail".
            foreach (DataRow dr in ds_MaxNoOfHours.Tables[0].Rows)
            {
                if (dr["Permission_MaxHrs_Month"] != null)
                {
                    if(Convert.ToString(dr["Permission_MaxHrs_Month"])=="")
                    {
                        CheckPermissionHours=false;
                    } 
                    else
                    {
                        MaxPermitHours = dr["Permission_MaxHrs_Month"].ToString();
                        CheckPermissionHours = true;
                    }
                    
                }
                else
                {
                    CheckPermissionHours = false;
                }
            }

            if (CheckPermissionHours==false)
            {
                Response.Write("Fail");
                Response.End();
            }
            else
            {
                ds_HoursAlreadyTaken = objPermissionEventData.GetHoursAlreadyTaken(EmployeeId, permissionDate);

                // Compares instances taken with the first policy row's monthly instance limit;
                // when reached, Response.End stops the request before the hours are computed.
                if (Convert.ToInt32(ds_HoursAlreadyTaken.Tables[0].Rows[0]["InstancesTaken"]) >= Convert.ToInt32(ds_MaxNoOfHours.Tables[0].Rows[0]["Permission_MaxInstances_Month"]))
                {
                    Response.Clear();
                    Response.Write("MaxInstancesMonthExceed");
                    Response.End();
                }

                double _MaxPermitHours = ConvertHoursMinsToMinutes(MaxPermitHours);
                // Both the limit and the taken value are parsed as "h:mm" text. For example, a
                // limit of "4:00" is 240 minutes and "1:30" taken is 90, leaving 150, which is
                // written as "02:30,4:00".
                double _HoursAlreadyTakens = ConvertHoursMinsToMinutes(ds_HoursAlreadyTaken.Tables[0].Rows[0]["HoursTakenInMinutes"].ToString());

                double _ActuallyTaking = _MaxPermitHours - _HoursAlreadyTakens;

                string _ActuallyHoursTaking = ConvertMinutesToHoursMins(_ActuallyTaking);

                int length = _ActuallyHoursTaking.LastIndexOf(':');

                string totalHours = _ActuallyHoursTaking;

                Response.Clear();
                Response.Write(totalHours+","+MaxPermitHours);
                Response.End();
            }
        }
        else
        {
            Response.Clear();
            Response.Write("Fail");
            Response.End();
        }
        
    }

    /// <summary>
    /// Splits on ':' and returns hour*60+min, so "2:45" gives 165. Each part is parsed as a short,
    /// so text without a colon or with non-numeric parts throws, and the catch passes the exception
    /// on.
    /// </summary>
    public int ConvertHoursMinsToMinutes(string inHoursMins)
    {
       
        try
        {
            int totalValue = 0;
            int hour = 0, min = 0;
            string[] workingHours = inHoursMins.Split(':');
            hour = short.Parse(workingHours[0]);
            min = short.Parse(workingHours[1]);
            totalValue = hour * 60 + min;
            return (totalValue);
        }
        catch (Exception e)
        {
            throw (e);
        }
    }

    /// <summary>
    /// Converting the Total Minutes to Hours With Minutes
    /// Accepting the parameter as 'inTotalMinutes' of type double
    /// Returns 'string'
    /// </summary>    
    public string ConvertMinutesToHoursMins(double inTotalMinutes)
    {
        string strTotal = "00:00";
        
        try
        {
            double hours, tmpMin;
            // Floor and modulo split the total, so 150 minutes gives 2 hours and 30 minutes.
            hours = Math.Floor(inTotalMinutes / 60);
            tmpMin = inTotalMinutes % 60;
            int Hr = Convert.ToInt32(hours);
            int Min = Convert.ToInt32(tmpMin);
            // Convert.ToInt32 rounds, so a fractional remainder such as 59.6 becomes 60; this
            // branch carries it into the hour, making 119.6 minutes "02:00".
            if (Convert.ToInt32(tmpMin) >= 60)
            {
                Min = Convert.ToInt32(tmpMin) % 60;
                Hr = Hr + (Convert.ToInt32(tmpMin) / 60);
            }
            strTotal = Hr.ToString("00") + ":" + Min.ToString("00");
        }
        catch (Exception e)
        {
            throw (e);
        }
        return strTotal;
    }
}
