/*
 * Recomputes daily attendance figures in TA_Tbl_ProcessedData when the submit button is clicked.
 * btn_Submit_Click opens one connection, and ProcessData runs every query on it. For each active
 * employee, ProcessData walks every distinct Date found anywhere in TA_Tbl_ProcessedData, so each
 * employee is checked against dates that other employees have. An existing row for that employee
 * and date with real in and out times is recomputed from the clock records, the holiday table and
 * shift 1, then updated as present ('P'). When no row is found, one is inserted as absent ('A')
 * with zero values, and the class fields hold the connection, command and adapters that these
 * steps reassign in turn.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Transactions_TA_UI_Transactions_DataProcess : Base.BasePage
{
    /// <summary>
    /// Replaced by a fresh connection on each click, and every command and adapter below is built
    /// on it. It must be open before ProcessData runs, because ExecuteNonQuery needs an open
    /// connection, while Fill leaves an already open one open.
    /// </summary>
    public SqlConnection sqlConn = new SqlConnection();
    public SqlCommand sqlComm = new SqlCommand();
    /// <summary>
    /// sqlAdap is rebuilt for every select, while sqlAdap1 is used only for the clock-detail query.
    /// Neither keeps state between steps.
    /// </summary>
    public SqlDataAdapter sqlAdap = new SqlDataAdapter();
    public SqlDataAdapter sqlAdap1 = new SqlDataAdapter();
    /// <summary>
    /// Read when the page object is created. If the DBConnection entry is missing, the indexer
    /// returns null and ToString throws before any handler runs.
    /// </summary>
    public string sqlConStr = ConfigurationManager.ConnectionStrings["DBConnection"].ToString();
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
    }
    protected void btn_Submit_Click(object sender, EventArgs e)
    {
        try
        {
            // A fresh connection is opened on each click. ProcessData runs every query on it, and
            // it is closed once the click is handled, whether or not the run completes.
            sqlConn = new SqlConnection(sqlConStr);
            if (sqlConn.State == ConnectionState.Closed)
            {
                sqlConn.Open();
            }
            
            // ProcessData catches its own exceptions, so the catch below mostly sees failures from
            // creating or opening the connection.
            ProcessData();
        }
        catch(Exception ex)
        {
            Response.Write(ex.ToString());
        }
        finally
        {
            // Also runs when ProcessData has already closed the connection; closing a closed
            // SqlConnection has no effect.
            sqlConn.Close();
        }
    }

    private void ProcessData()
    {
        try
        {
            // Selects the active employees (IsDeleted 0).
            sqlComm = new SqlCommand(@"Select * From TA_Tbl_Employee where IsDeleted = 0", sqlConn);
            sqlAdap = new SqlDataAdapter(sqlComm);
            DataSet ds = new DataSet();
            sqlAdap.Fill(ds);

            // TA_Tbl_ProcessedData is reread for each employee, so the date list reflects the
            // updates and inserts made for earlier employees in this run.
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                string sqlData = "SELECT * FROM TA_Tbl_ProcessedData";
                sqlAdap = new SqlDataAdapter(sqlData, sqlConn);
                DataTable DT = new DataTable();
                sqlAdap.Fill(DT);
                // When the table is empty, nothing is processed for any employee, since all dates
                // come from it.
                if (DT.Rows.Count > 0)
                {
                    DataView dv = new DataView(DT, "", "Date", DataViewRowState.CurrentRows);
                    // Distinct Date values, sorted ascending. ToTable(true, ...) drops duplicates,
                    // so each date is visited once per employee.
                    DataTable ExtractedData = dv.ToTable(true, "Date");
                    for (int i = 0; i < ExtractedData.Rows.Count; i++)
                    {
                        // Null dates become "" through ToString and are skipped.
                        if (ExtractedData.Rows[i]["Date"].ToString() != "")
                        {
                            string sqlIn = "SELECT * FROM TA_Tbl_ProcessedData where Employee_Code_Id = @EmpCode and Date = @Date";
                            sqlComm = new SqlCommand(sqlIn, sqlConn);
                            // The lookup matches Employee_Code_Id against the employee's
                            // SwipeCardNo, and the date is passed as the string form of the column
                            // value.
                            sqlComm.Parameters.AddWithValue("@EmpCode", dr["SwipeCardNo"].ToString());
                            sqlComm.Parameters.AddWithValue("@Date", ExtractedData.Rows[i]["Date"].ToString());
                            sqlAdap = new SqlDataAdapter(sqlComm);
                            DataTable DT1 = new DataTable();
                            sqlAdap.Fill(DT1);
                            // Only the first matching row is read, though the update below targets
                            // every row with the same employee and date.
                            if (DT1.Rows.Count > 0)
                            {
                                string InTime = "", OutTime = "", InDate="";
                                string LateIn = "0", EarlyOut = "0";
                                // InDate is the date in the current culture's short date format.
                                // It keys the clock-detail query, the holiday filter, the weekday
                                // test and the update's WHERE clause.
                                DateTime RefDate = Convert.ToDateTime(ExtractedData.Rows[i]["Date"]);
                                InDate = RefDate.ToShortDateString();
                                // Rows whose InTime or OutTime is empty or "0" are left untouched,
                                // including the absent rows that the insert branch creates with
                                // '0' times.
                                if (DT1.Rows[0]["InTime"].ToString() != "" && DT1.Rows[0]["OutTime"].ToString() != "")
                                {
                                    if (DT1.Rows[0]["InTime"].ToString() != "0" && DT1.Rows[0]["OutTime"].ToString() != "0")
                                    {
                                        InTime = DT1.Rows[0]["InTime"].ToString();
                                        OutTime = DT1.Rows[0]["OutTime"].ToString();

                                        // Only the time of day is kept, so any date part in the
                                        // stored times is ignored.
                                        TimeSpan InTimeTimeSpan = DateTime.Parse(InTime.ToString()).TimeOfDay;
                                        TimeSpan OutTimeTimeSpan = DateTime.Parse(OutTime.ToString()).TimeOfDay;

                                        // Shift 1 is read for every employee and date, and
                                        // Shift_Id = 1 is written back. When no active shift 1
                                        // exists, every setting below keeps its default of zero or
                                        // empty.
                                        string sqlShu = @"Select * From TA_Tbl_Shift Where Shift_Id = 1 and Isdeleted = 0";
                                        sqlAdap = new SqlDataAdapter(sqlShu, sqlConn);
                                        DataTable DTShu = new DataTable();
                                        sqlAdap.Fill(DTShu);

                                        DateTime dtShuHours = new DateTime();
                                        int minGraceInTime = 0, minGraceOutTime = 0, OTNormalDay = 0, OTHoliday = 0, OTWeekOff = 0, MinimumShiftDuration = 0,MaximumOTLimit=0;
                                        string ShuStTime = "", ShuEndTime = "";
                                        int ShuHours = 0, ShuMinutes = 0;                                       

                                        if (DTShu.Rows.Count > 0)
                                        {
                                            if (DTShu.Rows[0]["Shift_TotalWorkingHours"].ToString() != "")
                                            {
                                                // The total working hours are stored as a time of
                                                // day. For "08:30", ShuHours is 8 and ShuMinutes is
                                                // 30.
                                                dtShuHours = Convert.ToDateTime(DTShu.Rows[0]["Shift_TotalWorkingHours"]);
                                                ShuHours = dtShuHours.Hour;
                                                ShuMinutes = dtShuHours.Minute;
                                            }

                                            if (DTShu.Rows[0]["Shift_StartTime"].ToString() != "")
                                            {
                                                ShuStTime = DTShu.Rows[0]["Shift_StartTime"].ToString();
                                            }

                                            if (DTShu.Rows[0]["Shift_EndTime"].ToString().ToString() != "")
                                            {
                                                ShuEndTime = DTShu.Rows[0]["Shift_EndTime"].ToString();
                                            }

                                            if (DTShu.Rows[0]["Shift_GraceInTime"].ToString() != "")
                                            {
                                                // Grace values are whole minutes, compared later
                                                // with the minute gap between clock and shift times.
                                                minGraceInTime = Convert.ToInt32(DTShu.Rows[0]["Shift_GraceInTime"]);
                                            }

                                            if (DTShu.Rows[0]["Shift_GraceOutTime"].ToString() != "")
                                            {
                                                minGraceOutTime = Convert.ToInt32(DTShu.Rows[0]["Shift_GraceOutTime"]);
                                            }

                                            if (DTShu.Rows[0]["Shift_WorkingDay_OverTime"].ToString() != "")
                                            {
                                                OTNormalDay = Convert.ToInt32(DTShu.Rows[0]["Shift_WorkingDay_OverTime"]);
                                            }

                                            if (DTShu.Rows[0]["Shift_WeekOff_OverTime"].ToString() != "")
                                            {
                                                // This value is in hours and is multiplied by 60 for
                                                // the Sunday test.
                                                OTWeekOff = Convert.ToInt32(DTShu.Rows[0]["Shift_WeekOff_OverTime"]);
                                            }

                                            if (DTShu.Rows[0]["Shift_HoliDay_OverTime"].ToString() != "")
                                            {
                                                OTHoliday = Convert.ToInt32(DTShu.Rows[0]["Shift_HoliDay_OverTime"]);
                                            }

                                            if (DTShu.Rows[0]["Shift_MinTimeOT"].ToString() != "")
                                            {
                                                // Only the hour part is kept, so "01:45" gives 1.
                                                MinimumShiftDuration = Convert.ToDateTime(DTShu.Rows[0]["Shift_MinTimeOT"]).Hour;
                                            }

                                            if (DTShu.Rows[0]["Shift_MaxTimeOT"].ToString() != "")
                                            {
                                                MaximumOTLimit = Convert.ToDateTime(DTShu.Rows[0]["Shift_MaxTimeOT"]).Hour;
                                            }
                                            

                                        }
                                        string HrsWork = "";
                                        // Clock records are matched on SwipeCardNo and the
                                        // short-date string. An employee can have several in/out
                                        // pairs for the day.
                                        string sqlClk = "select Clk_InTime,Clk_OutTime from TA_Tbl_ClockDetails where Clk_EmpId=@EmpCode and Clk_InDate=@InDate";
                                        SqlCommand sqlClkComm = new SqlCommand(sqlClk, sqlConn);
                                        sqlClkComm.Parameters.AddWithValue("@EmpCode", dr["SwipeCardNo"].ToString());
                                        sqlClkComm.Parameters.AddWithValue("@InDate", InDate);
                                        sqlAdap1 = new SqlDataAdapter(sqlClkComm);
                                        DataTable DTClk = new DataTable();
                                        sqlAdap1.Fill(DTClk);
                                        double TotClockDuration = 0;
                                        if (DTClk.Rows.Count > 0)
                                        {
                                            for (int j = 0; j < DTClk.Rows.Count; j++)
                                            {
                                                // A pair missing either time adds nothing. Each pair
                                                // adds out minus in, in minutes by time of day, so
                                                // 09:00–12:30 and 13:00–17:45 give 210 + 285 = 495.
                                                if (DTClk.Rows[j]["Clk_InTime"].ToString() != "" && DTClk.Rows[j]["Clk_OutTime"].ToString() != "")
                                                {
                                                    TimeSpan ClkInTime = DateTime.Parse(DTClk.Rows[j]["Clk_InTime"].ToString()).TimeOfDay;
                                                    TimeSpan ClkOutTime = DateTime.Parse(DTClk.Rows[j]["Clk_OutTime"].ToString()).TimeOfDay;
                                                    TotClockDuration = TotClockDuration + (Double.Parse(ClkOutTime.Subtract(ClkInTime).TotalMinutes.ToString()));
                                                }
                                            }

                                        }
                                        
                                                             
                                        // The total is split into whole hours and leftover
                                        // minutes: 495 gives 8 and 15, and HrsWork becomes
                                        // "08:15". With no clock records the total is 0 and
                                        // HrsWork is "00:00".
                                        double Hours = Math.Floor(TotClockDuration / 60);
                                        double Minutes = TotClockDuration % 60;
                                        int HourPart = Convert.ToInt32(Hours);
                                        int MinPart = Convert.ToInt32(Minutes);
                                                                               
                                        // Convert.ToInt32 rounds to the nearest whole number, so
                                        // leftover minutes of 59.5 or more become 60. This carries
                                        // them into the hour, turning 479.6 minutes (7 h, 59.6
                                        // min) into "08:00".
                                        if (Convert.ToInt32(Minutes) >= 60)
                                        {
                                            MinPart = Convert.ToInt32(Minutes) % 60;
                                            HourPart = HourPart + (Convert.ToInt32(Minutes) / 60);
                                        }
                                        
                                        // Both parts are zero-padded here, unlike the other H:M
                                        // values below, which are written unpadded, such as "8:5".
                                        HrsWork = HourPart.ToString("00") + ":" + MinPart.ToString("00");

                                        // Every figure defaults to "0" and keeps it unless a
                                        // branch below sets it. On a holiday, lateness, early
                                        // leave, shortfall and extra time all stay "0".
                                        string NorHrsOT= "0", NorOT = "0", OffOT = "0", HolOT = "0", HrsLess = "0", HrsExtra = "0";

                                        // All holidays are read, then filtered in memory with a
                                        // DataView row filter built from InDate.
                                        string sqlholiday = @"Select * From TA_Tbl_Holiday";
                                        sqlAdap = new SqlDataAdapter(sqlholiday, sqlConn);
                                        DataTable DTholiday = new DataTable();
                                        sqlAdap.Fill(DTholiday);
                                        DataView dvHoliday = new DataView();
                                        if (DTholiday.Rows.Count>0)
                                        {
                                            // A date counts as a holiday when it equals a
                                            // holiday's from date or to date, or falls between
                                            // them.
                                            string HolidayCondition = "(Holiday_FromDate<='" + InDate + "' and Holiday_ToDate>='" + InDate + "') or Holiday_FromDate='" + InDate + "' or Holiday_ToDate='" + InDate + "'";
                                            dvHoliday = new DataView(DTholiday, HolidayCondition, "", DataViewRowState.CurrentRows);
                                        }
                                        // A holiday takes precedence over the Sunday and
                                        // normal-day rules, and the whole worked total goes to
                                        // HolOT, e.g. "8:15".
                                        if (dvHoliday.Count > 0)
                                        {
                                            HolOT = HourPart.ToString() + ":" + MinPart.ToString();
                                        }
                                        else
                                        {
                                            HolOT = "0";
                                            DateTime RefDateOfWeek = DateTime.Parse(InDate);
                                            DayOfWeek DayofWeek = RefDateOfWeek.DayOfWeek;

                                            // Sunday is the only week-off day tested. With
                                            // Shift_WeekOff_OverTime at 4, a Sunday of 495 minutes
                                            // (at least 240) puts "8:15" in OffOT, while a Sunday
                                            // under 240 minutes falls through to the normal-day
                                            // rules.
                                            if (DayofWeek.ToString() == "Sunday" && Convert.ToInt32(TotClockDuration) >= (OTWeekOff * 60))
                                            {
                                                OffOT = HourPart.ToString() + ":" + MinPart.ToString();
                                            }
                                            else
                                            {
                                                OffOT = "0";

                                                // An empty shift start or end time makes
                                                // DateTime.Parse throw here, which ends the whole
                                                // run in the catch at the bottom. Rows already
                                                // updated or inserted stay written.
                                                TimeSpan ShuStartTime = DateTime.Parse(ShuStTime.ToString()).TimeOfDay;
                                                TimeSpan dfLateIn = new TimeSpan();
                                                double ShuStTimeInMinutes = double.Parse(ShuStartTime.TotalMinutes.ToString());
                                                double ClkInTimeInMinutes = double.Parse(InTimeTimeSpan.TotalMinutes.ToString());
                                                // Lateness counts only past the grace period but is
                                                // recorded as the full gap. With a 09:00 start and
                                                // grace of 10, clocking in at 09:15 gives LateIn
                                                // "00:15:00", while 09:10 is not more than 10
                                                // minutes late and leaves "0".
                                                if (ShuStTimeInMinutes < ClkInTimeInMinutes)
                                                {
                                                    if ((ClkInTimeInMinutes - ShuStTimeInMinutes) > minGraceInTime)
                                                    {
                                                        dfLateIn = InTimeTimeSpan.Subtract(ShuStartTime);
                                                        LateIn = dfLateIn.ToString();
                                                    }
                                                }


                                                TimeSpan ShuEndTimeSpan = DateTime.Parse(ShuEndTime.ToString()).TimeOfDay;
                                                TimeSpan dfEarlyOut = new TimeSpan();
                                                double ShuEndTimeInMinutes = double.Parse(ShuEndTimeSpan.TotalMinutes.ToString());
                                                double ClkOutTimeInMinutes = double.Parse(OutTimeTimeSpan.TotalMinutes.ToString());
                                                // Early leave mirrors lateness but is trimmed to
                                                // hh:mm. With an 18:00 end and grace of 15, clocking
                                                // out at 17:30 gives "00:30".
                                                if (ClkOutTimeInMinutes < ShuEndTimeInMinutes)
                                                {
                                                    if ((ShuEndTimeInMinutes - ClkOutTimeInMinutes) > minGraceOutTime)
                                                    {
                                                        dfEarlyOut = ShuEndTimeSpan.Subtract(OutTimeTimeSpan);
                                                        EarlyOut = dfEarlyOut.ToString().Substring(0, 5);
                                                    }
                                                }

                                                double Shift_TotalWorkingHours;
                                                if (HrsWork != ":")
                                                {
                                                    // The hour and minute parts are turned back into
                                                    // minutes. Only totals from 0 to 24 whole hours are
                                                    // attempted; any other total counts as 0 worked
                                                    // minutes.
                                                    if (Hours >= 0 && Hours <= 24)
                                                    {
                                                        TimeSpan TotalHrsSpan = new TimeSpan(HourPart, MinPart, 0);
                                                        Shift_TotalWorkingHours = double.Parse(TotalHrsSpan.TotalMinutes.ToString());
                                                    }
                                                    else
                                                    {
                                                        Shift_TotalWorkingHours = 0;
                                                    }
                                                }
                                                else
                                                {
                                                    Shift_TotalWorkingHours = 0;
                                                }
                                                // The shift's required time in minutes; "08:30"
                                                // gives 510.
                                                double ShuTotalWorkingHours = double.Parse(ShuHours.ToString()) * 60 + double.Parse(ShuMinutes.ToString());

                                                // Shortfall: 450 worked minutes against 510 gives
                                                // 60, written as "1:0".
                                                if (Shift_TotalWorkingHours < ShuTotalWorkingHours)
                                                {
                                                    double WorkHoursInMinutes = (double)(ShuTotalWorkingHours - Shift_TotalWorkingHours);
                                                    double WorkHoursHours = Math.Floor(WorkHoursInMinutes / 60);
                                                    double WorkHoursMinutes = WorkHoursInMinutes % 60;
                                                    int WorkHoursHourPart = Convert.ToInt32(WorkHoursHours);
                                                    int WorkHoursMinPart = Convert.ToInt32(WorkHoursMinutes);

                                                    HrsLess = WorkHoursHourPart.ToString() + ":" + WorkHoursMinPart.ToString();
                                                }

                                                // Extra time: 630 worked minutes against 480 gives
                                                // 150, split into 2 hours and 30 minutes. HrsExtra
                                                // always records it, but HrsOT and NormOT record it
                                                // only when the whole-hour part reaches their
                                                // thresholds. A threshold left at 0 lets any extra
                                                // time qualify.
                                                if (Shift_TotalWorkingHours > ShuTotalWorkingHours)
                                                {
                                                    double WorkInMinutes = (double)(Shift_TotalWorkingHours - ShuTotalWorkingHours);
                                                    double WorkHours = Math.Floor(WorkInMinutes / 60);
                                                    double WorkMinutes = WorkInMinutes % 60;
                                                    int WorkHourPart = Convert.ToInt32(WorkHours);
                                                    int WorkMinPart = Convert.ToInt32(WorkMinutes);
                                                    // The threshold compares whole hours only. With
                                                    // Shift_MinTimeOT at "02:00", an extra 150 minutes
                                                    // ("2:30") qualifies, but 119 minutes ("1:59") does
                                                    // not.
                                                    if (WorkHourPart >= MinimumShiftDuration)
                                                    {
                                                        NorHrsOT = WorkHourPart.ToString() + ":" + WorkMinPart.ToString();
                                                    }
                                                    // With Shift_WorkingDay_OverTime at 3, an extra
                                                    // "2:30" leaves NormOT at "0".
                                                    if (WorkHourPart >= OTNormalDay)
                                                    {
                                                        NorOT = WorkHourPart.ToString() + ":" + WorkMinPart.ToString();
                                                    }

                                                    HrsExtra = WorkHourPart.ToString() + ":" + WorkMinPart.ToString();
                                                }
                                            }
                                        }
                                        // The stored InTime and OutTime are written back
                                        // unchanged, and LeaveType becomes 'P'. WorkHrs gets the
                                        // shift's total as a long time string, or midnight in that
                                        // form when the shift had none.
                                        string Update = "UPDATE TA_Tbl_ProcessedData SET InTime = @InTime,OutTime = @OutTime,Shift_Id = 1,HrsWork = @HrsWork,HrsOT = @HrsOT, NormOT = @NormOT, " +
                                                               "OffOT = @OffOT, HolOT = @HolOT,EarlyOut = @EarlyOut, LateIn = @LateIn, LeaveType = 'P', " +
                                                               "WorkHrs = @WorkHrs, HrsLess = @HrsLess,HrsExtra = @HrsExtra " +
                                                               "WHERE Employee_Code_Id = @EmpCode AND Date = @InDate";

                                        sqlComm = new SqlCommand(Update, sqlConn);
                                        sqlComm.Parameters.AddWithValue("@InTime", InTime);
                                        sqlComm.Parameters.AddWithValue("@OutTime", OutTime);
                                        sqlComm.Parameters.AddWithValue("@HrsWork", HrsWork);
                                        sqlComm.Parameters.AddWithValue("@HrsOT", NorHrsOT);
                                        sqlComm.Parameters.AddWithValue("@NormOT", NorOT);
                                        sqlComm.Parameters.AddWithValue("@OffOT", OffOT);
                                        sqlComm.Parameters.AddWithValue("@HolOT", HolOT);
                                        sqlComm.Parameters.AddWithValue("@EarlyOut", EarlyOut);
                                        sqlComm.Parameters.AddWithValue("@LateIn", LateIn);
                                        sqlComm.Parameters.AddWithValue("@WorkHrs", dtShuHours.ToLongTimeString());
                                        sqlComm.Parameters.AddWithValue("@HrsLess", HrsLess);
                                        sqlComm.Parameters.AddWithValue("@HrsExtra", HrsExtra);
                                        sqlComm.Parameters.AddWithValue("@EmpCode", dr["SwipeCardNo"].ToString());
                                        // The WHERE clause uses the reformatted InDate, while the
                                        // select above used the raw Date string.
                                        sqlComm.Parameters.AddWithValue("@InDate", InDate);
                                        sqlComm.ExecuteNonQuery();
                                    }
                                }

                            }
                            else
                            {
                                // Reached when no row matches the SwipeCardNo and date. The whole
                                // table is reread for a second check.
                                string sql = "Select * From TA_Tbl_ProcessedData";
                                sqlAdap = new SqlDataAdapter(sql, sqlConn);
                                DataTable dt = new DataTable();
                                sqlAdap.Fill(dt);
                                DataView dvinsert = null;
                                DateTime Date = System.DateTime.Now;
                                string CDate = Date.ToShortDateString();
                                if (dt.Rows.Count > 0)
                                {
                                    // This check and the insert use the employee's Employee_ID
                                    // column, not SwipeCardNo, and compare against the raw Date
                                    // value in a row filter.
                                    string Condition = "Employee_Code_Id = '" + dr["Employee_ID"] + "' And Date='" + ExtractedData.Rows[i]["Date"] + "'";
                                    dvinsert = new DataView(dt, Condition, "", DataViewRowState.CurrentRows);
                                }
                                // A row is inserted only when the filter finds no row for this
                                // Employee_ID and date.
                                if (dvinsert == null || dvinsert.Count == 0)
                                {
                                    string sqlinsert = "Insert Into TA_Tbl_ProcessedData (Employee_Code_Id, [Date], Shift_Id, InTime, OutTime, HrsWork, HrsOT, NormOT, OffOT, HolOT, EarlyOut, LateIn, LeaveType, WorkHrs, HrsLess,HrsExtra)";
                                    string Update = sqlinsert;
                                    // The new row is marked absent ('A') on shift 1, with every
                                    // time and figure set to '0', which the in/out check above
                                    // skips on later runs.
                                    Update = Update + "Values(@EmpId,@Date,1,'0','0','0','0','0','0','0','0','0','A','0','0','0')";
                                    sqlComm = new SqlCommand(Update, sqlConn);
                                    sqlComm.Parameters.AddWithValue("@EmpId", dr["Employee_Id"].ToString());
                                    // The date is stored in the current culture's short date form.
                                    sqlComm.Parameters.AddWithValue("@Date", DateTime.Parse(ExtractedData.Rows[i]["Date"].ToString()).ToShortDateString());
                                    sqlComm.ExecuteNonQuery();
                                }
                            }
                        }
                    }                    
                }

            }
            // Closed here after a full run. After an exception this step is skipped, and the click
            // handler's finally closes the connection instead.
            if (sqlConn.State == ConnectionState.Open)
            {
                sqlConn.Close();
            }  
            
            // Set only when the loop finishes without an exception.
            this.lblMessage.Text = "Datas has been Processed";

        }
        catch (Exception ex)
        {
            // A failure stops processing of the remaining employees and dates. Earlier writes
            // stay, since no transaction is used.
            Response.Write(ex.ToString());

        }
    }
}
