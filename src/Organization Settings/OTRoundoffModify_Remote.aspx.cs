/*
 * Serves a background request for one company's shift settings and overtime round-off ranges,
 * writing a single plain-text payload instead of a rendered page. Page_Load reads the CompanyID
 * query value and calls GenerateControls, which first asks getValue for the data. getValue fills
 * the shared ConcatenateString field with '$'-separated settings and returns the round-off rows
 * only when round-off is enabled. GenerateControls turns each round-off row into editable HTML
 * inputs, appends the settings string and the row count, writes it all and ends the response. If
 * the settings are missing, getValue writes "Fail" and ends the request before any HTML is built.
 */
using System;
using System.Data;
using System.Resources;
using System.Reflection;
using System.Globalization;
using System.Threading;

public partial class Organization_Settings_OTRoundoffModify_Remote : Base.BasePage
{

    /// <summary>
    /// Per-request buffer shared by getValue and GenerateControls: getValue appends every setting
    /// with a leading '$', and GenerateControls appends the round-off row count last, so getValue
    /// must run first.
    /// </summary>
    string ConcatenateString = string.Empty;

    /// <summary>
    /// Typed view of the request's profile object; the cast fails unless the configured profile is
    /// a DefaultProfile.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }

    /// <summary>
    /// Typed access to the running application object, cast to the site's global application class.
    /// </summary>
    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)this.Context.ApplicationInstance;
        }
    }
    /// <summary>
    /// Set from the CompanyID query value in Page_Load and passed to getValue; it stays 0 when that
    /// value is absent.
    /// </summary>
    private int CompanyID;
    /// <summary>
    /// Supplies the localized alert texts embedded in every generated input and delete button.
    /// </summary>
    ResourceManager rm;
    /// <summary>
    /// Culture passed to every rm.GetString call, taken from the current thread so the alerts
    /// follow the request's culture.
    /// </summary>
    CultureInfo ci;

    /// <summary>
    /// Builds rm and ci before any output because GenerateControls needs them for every row;
    /// without a non-empty CompanyID no payload is generated at all.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        // Forces a full garbage collection at the start of every request.
        GC.Collect();
        base.Page_Load(sender, e);
        // Convert.ToString turns a missing session entry into an empty string rather than null.
        String ActiveLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The session's active language is used as the resource base name inside the
        // App_GlobalResources assembly.
        rm = new ResourceManager(ActiveLanguage, Assembly.Load("App_GlobalResources"));
        //you can call your properties every time when the request is loaded and automatically its initilize your regional language for currnt page
        // for method of getting translation to get some text in defined culture, Suppose U want to alert message in french , So here U can use suppose (rm.GetString("Resource_Name", ci))
        ci = Thread.CurrentThread.CurrentCulture;

        // Both a missing and an empty CompanyID skip generation.
        if ((Request.QueryString["CompanyID"] != null) && (Request.QueryString["CompanyID"] != ""))
        {
            // Convert.ToInt32 throws on a non-numeric value such as "abc", so only a numeric
            // CompanyID reaches GenerateControls.
            CompanyID = Convert.ToInt32(Request.QueryString["CompanyID"].ToString());
            GenerateControls();
        }
    }

    /// <summary>
    /// Builds the whole reply: one HTML row per round-off range, then the settings string from
    /// getValue, then the number of rows rendered. The reply is written directly and the request is
    /// ended, so nothing else is sent.
    /// </summary>
    private void GenerateControls()
    {
        // Clears anything already buffered so the payload is the only response body.
        Response.Clear();
        DataSet ds = new DataSet();
        DataSet Ds = new DataSet();
        // If getValue returns at all, ConcatenateString already holds the settings; the returned
        // set has tables only when round-off is enabled.
        Ds = getValue(CompanyID);
        Int32 rowcount = 1;
        string divresult = "";
        if (Ds != null)
        {
            DataTable dt = new DataTable();
            // A set with no tables, which getValue returns when round-off is disabled, skips all
            // HTML, so the payload is just the settings plus "$0".
            if (Ds.Tables.Count > 0)
            {
                string rowCount = string.Empty;
                dt = Ds.Tables[0];
                // For three ranges, Session and the hidden field get the string "3". An empty
                // table stores the integer 0 in Session and leaves the hidden field unchanged.
                if (dt.Rows.Count > 0)
                {
                    rowCount = Convert.ToString(dt.Rows.Count);
                    Session["OTRowCount"] = rowCount;
                    hdn_OTRowCount.Value = rowCount;
                }
                else
                {
                    Session["OTRowCount"] = 0;
                }
                if (dt.Rows.Count > 0)
                {
                    divresult += "<div width='100%'>";
                    // rowcount starts at 1, so IDs are numbered from 1 in table order (txt_From1,
                    // txt_To1, txt_RoundedAs1, Del_Button1), matching the index passed to the
                    // client-side handlers.
                    foreach (DataRow dr in dt.Rows)
                    {
                        // Values are HTML-encoded before being spliced into the quoted value
                        // attributes of the inputs.
                        string From = System.Web.HttpUtility.HtmlEncode(dr["StartTime"].ToString());
                        string To = System.Web.HttpUtility.HtmlEncode(dr["EndTime"].ToString());
                        string RoundedAs = System.Web.HttpUtility.HtmlEncode(dr["RoundedAs"].ToString());
                        // Each range gets its own row div whose id carries the same index as its
                        // inputs and delete button.
                        divresult += "<div class='row pull-left-button' id='tbl_LeavePolicy" + rowcount + "'>";
                        divresult += "<div class='col-md-3'>";
                        // Every input blocks paste, drop and cut, allows five characters, and
                        // calls RoundoffValidation on blur with the field, its row index and
                        // thirteen localized messages in a fixed order; the
                        // EnterRoundedAsTheRangeis text appears both eleventh and thirteenth.
                        divresult += "<input type='text' value ='" + From + "' ID='txt_From" + rowcount + "' style=\"margin-bottom:15px\" Class='form-control' onpaste='return false' ondrop='return false' oncut='return false' EnableViewState='true' runat='server' MaxLength='5' onblur=\"javascript:return RoundoffValidation(this," + rowcount + ",'" + rm.GetString("Alert_EnterStartTimeTheRangeis", ci) + "','" + rm.GetString("Alert_EntervalidStartTime", ci) + "','" + rm.GetString("Alert_GivenStartTimeshouldbegreaterthanoneminuteofpreviousEndTimePleaseverify", ci) + "','" + rm.GetString("Alert_GivenStartTimeshouldbelesserthancurrentEndTimePleaseverify", ci) + "','" + rm.GetString("Alert_EnterEndTimewhichshouldbegreaterthanStartTime", ci) + "','" + rm.GetString("Alert_EntervalidEndTimehhmm", ci) + "','" + rm.GetString("Alert_EnterEndTimewhichshouldbegreaterthanStartTimeandmaximumof", ci) + "','" + rm.GetString("Alert_EndTimeshouldbegreaterthanStartTime", ci) + "','" + rm.GetString("Alert_GivenEndTimeshouldbelesserthanoneminuteofnextStartTimePleaseverify", ci) + "','" + rm.GetString("Alert_GivenEndTimeshouldbegreaterthancurrentStartTimePleaseverify", ci) + "','" + rm.GetString("Alert_EnterRoundedAsTheRangeis", ci) + "','" + rm.GetString("Alert_EntervalidRoundedAs", ci) + "','" + rm.GetString("Alert_EnterRoundedAsTheRangeis", ci) + "');\"/>";
                        divresult += "</div>";
                        divresult += "<div class='col-md-3'>";
                        // The To input differs from the From input only in its value and txt_To
                        // id, so any change to the handler arguments has to be repeated in all
                        // three inputs.
                        divresult += "<input type='text' value ='" + To + "' ID='txt_To" + rowcount + "' style=\"margin-bottom:15px\" Class='form-control' onpaste='return false' ondrop='return false' oncut='return false' EnableViewState='true' runat='server' MaxLength='5' onblur=\"javascript:return RoundoffValidation(this," + rowcount + ",'" + rm.GetString("Alert_EnterStartTimeTheRangeis", ci) + "','" + rm.GetString("Alert_EntervalidStartTime", ci) + "','" + rm.GetString("Alert_GivenStartTimeshouldbegreaterthanoneminuteofpreviousEndTimePleaseverify", ci) + "','" + rm.GetString("Alert_GivenStartTimeshouldbelesserthancurrentEndTimePleaseverify", ci) + "','" + rm.GetString("Alert_EnterEndTimewhichshouldbegreaterthanStartTime", ci) + "','" + rm.GetString("Alert_EntervalidEndTimehhmm", ci) + "','" + rm.GetString("Alert_EnterEndTimewhichshouldbegreaterthanStartTimeandmaximumof", ci) + "','" + rm.GetString("Alert_EndTimeshouldbegreaterthanStartTime", ci) + "','" + rm.GetString("Alert_GivenEndTimeshouldbelesserthanoneminuteofnextStartTimePleaseverify", ci) + "','" + rm.GetString("Alert_GivenEndTimeshouldbegreaterthancurrentStartTimePleaseverify", ci) + "','" + rm.GetString("Alert_EnterRoundedAsTheRangeis", ci) + "','" + rm.GetString("Alert_EntervalidRoundedAs", ci) + "','" + rm.GetString("Alert_EnterRoundedAsTheRangeis", ci) + "');\"/>";
                        divresult += "</div>";
                        divresult += "<div class='col-md-3'>";
                        // The RoundedAs input passes the same argument list, so RoundoffValidation
                        // receives identical messages whichever of the three fields lost focus.
                        divresult += "<input type='text' value ='" + RoundedAs + "' ID='txt_RoundedAs" + rowcount + "' style=\"margin-bottom:15px\" Class='form-control' onpaste='return false' ondrop='return false' oncut='return false' EnableViewState='true' runat='server' MaxLength='5' onblur=\"javascript:return RoundoffValidation(this," + rowcount + ",'" + rm.GetString("Alert_EnterStartTimeTheRangeis", ci) + "','" + rm.GetString("Alert_EntervalidStartTime", ci) + "','" + rm.GetString("Alert_GivenStartTimeshouldbegreaterthanoneminuteofpreviousEndTimePleaseverify", ci) + "','" + rm.GetString("Alert_GivenStartTimeshouldbelesserthancurrentEndTimePleaseverify", ci) + "','" + rm.GetString("Alert_EnterEndTimewhichshouldbegreaterthanStartTime", ci) + "','" + rm.GetString("Alert_EntervalidEndTimehhmm", ci) + "','" + rm.GetString("Alert_EnterEndTimewhichshouldbegreaterthanStartTimeandmaximumof", ci) + "','" + rm.GetString("Alert_EndTimeshouldbegreaterthanStartTime", ci) + "','" + rm.GetString("Alert_GivenEndTimeshouldbelesserthanoneminuteofnextStartTimePleaseverify", ci) + "','" + rm.GetString("Alert_GivenEndTimeshouldbegreaterthancurrentStartTimePleaseverify", ci) + "','" + rm.GetString("Alert_EnterRoundedAsTheRangeis", ci) + "','" + rm.GetString("Alert_EntervalidRoundedAs", ci) + "','" + rm.GetString("Alert_EnterRoundedAsTheRangeis", ci) + "');\"/>";
                        divresult += "</div >";
                        // The delete button passes the row index and one localized message to
                        // removeRowOT, and its markup also closes the row div opened for this
                        // range.
                        divresult += "<div class='col-md-3'><button type=\"button\" style=\"margin-left:0px\" id=\"Del_Button" + rowcount + "\" class=\"btn del-btn\" runat=\"server\" OnClick=\"javascript:return removeRowOT(" + rowcount + ",this,'" + rm.GetString("Alert_Deleteonebyonefromlastdata", ci) + "');\"><span class=\"fa fa-trash-o\"></span> Delete</button></div></div>";
                        // After the loop, rowcount is one more than the number of rows rendered.
                        rowcount++;
                    }
                    divresult += "</div>";
                }
            }
        }
        // Appends the rendered row count: two ranges leave rowcount at 3 and add "$2", and no rows
        // add "$0".
        ConcatenateString = ConcatenateString + "$" + Convert.ToString(rowcount - 1);
        // The payload reads as the HTML followed by the '$'-separated settings, ending with the
        // row count.
        divresult += ConcatenateString;
        Response.Write(divresult);
        // Response.End stops the request here, so no page markup follows the payload.
        Response.End();
    }

    /// <summary>
    /// Appends the company's settings to ConcatenateString in a fixed order, which fixes each
    /// value's position in the payload, and returns the round-off ranges. The result is an empty
    /// DataSet unless OTRoundoffEnable is 1. When no settings exist it writes "Fail" and ends the
    /// request instead of returning.
    /// </summary>
    protected DataSet getValue(int CompanyId)
    {


        ShiftSettingsEventData SSEventData = new ShiftSettingsEventData();
        DataSet ds = new DataSet();
        DataSet ds1 = new DataSet();
        // Table 0 holds the settings row and table 1 the RecordCount row; only the first row of
        // each is read.
        ds = SSEventData.GetShiftSettingsByComId(CompanyId);
        if (ds != null)
        {

            // The settings row must exist before any field is read; the else branch answers "Fail"
            // instead.
            if (ds.Tables[0].Rows.Count > 0)
            {
                // A DBNull setting is written as "$0", so each setting keeps its position in the
                // string.
                if (ds.Tables[0].Rows[0]["maxHoursBeforeShift"] != DBNull.Value)
                    ConcatenateString = ConcatenateString + "$" + Convert.ToString(ds.Tables[0].Rows[0]["maxHoursBeforeShift"]);
                else
                    ConcatenateString += "$0";
                if (ds.Tables[0].Rows[0]["maxHoursAfterShift"] != DBNull.Value)
                    ConcatenateString = ConcatenateString + "$" + Convert.ToString(ds.Tables[0].Rows[0]["maxHoursAfterShift"]);
                else
                    ConcatenateString += "$0";
                if (ds.Tables[0].Rows[0]["HolidayOT"] != DBNull.Value)
                    ConcatenateString = ConcatenateString + "$" + Convert.ToString(ds.Tables[0].Rows[0]["HolidayOT"]);
                else
                    ConcatenateString += "$0";

                if (ds.Tables[0].Rows[0]["WeekOffOT"] != DBNull.Value)
                    ConcatenateString = ConcatenateString + "$" + Convert.ToString(ds.Tables[0].Rows[0]["WeekOffOT"]);
                else
                    ConcatenateString += "$0";

                if (ds.Tables[0].Rows[0]["FullDayAttendance"] != DBNull.Value)
                    ConcatenateString = ConcatenateString + "$" + Convert.ToString(ds.Tables[0].Rows[0]["FullDayAttendance"]);
                else
                    ConcatenateString += "$0";

                if (ds.Tables[0].Rows[0]["halfdayAttendance"] != DBNull.Value)
                    ConcatenateString = ConcatenateString + "$" + Convert.ToString(ds.Tables[0].Rows[0]["halfdayAttendance"]);
                else
                    ConcatenateString += "$0";

                // The closure date is reformatted with the session's MDateFormat pattern; a null
                // date yields "$0" rather than a formatted date.
                if (ds.Tables[0].Rows[0]["DefaultMonthClosureDate"] != DBNull.Value)
                    ConcatenateString = ConcatenateString + "$" + Convert.ToDateTime(ds.Tables[0].Rows[0]["DefaultMonthClosureDate"].ToString()).ToString(Session["MDateFormat"].ToString());
                else
                    ConcatenateString += "$0";

                // Convert.ToInt32 writes these two flags as numbers; a boolean true becomes "$1".
                if (ds.Tables[0].Rows[0]["IsFlexible"] != DBNull.Value)
                    ConcatenateString += "$" + Convert.ToInt32(ds.Tables[0].Rows[0]["IsFlexible"]);
                else
                    ConcatenateString += "$0";

                if (ds.Tables[0].Rows[0]["FlexibleFlag"] != DBNull.Value)
                    ConcatenateString += "$" + Convert.ToInt32(ds.Tables[0].Rows[0]["FlexibleFlag"]);
                else
                    ConcatenateString += "$0";

                if (ds.Tables[0].Rows[0]["otOption"] != DBNull.Value)
                    ConcatenateString = ConcatenateString + "$" + Convert.ToString(ds.Tables[0].Rows[0]["otOption"]);
                else
                    ConcatenateString += "$0";

                // Round-off ranges are fetched only when this flag is exactly 1. Any other value,
                // or DBNull, leaves ds1 as the empty set created above.
                if (ds.Tables[0].Rows[0]["OTRoundoffEnable"] != DBNull.Value)
                {
                    if (Convert.ToInt32(ds.Tables[0].Rows[0]["OTRoundoffEnable"]) == 1)
                    {
                        // The ranges are looked up by this settings row's ShiftSettingId, not by
                        // the company id.
                        Int32 ShiftSettingId = Convert.ToInt32(ds.Tables[0].Rows[0]["ShiftSettingId"]);
                        ds1 = SSEventData.GetOTRoundoffByShiftSettingId(ShiftSettingId);
                    }
                    // The flag itself is written whether or not the ranges were fetched.
                    ConcatenateString += "$" + Convert.ToInt32(ds.Tables[0].Rows[0]["OTRoundoffEnable"]);
                }
                else
                {
                    ConcatenateString += "$0";
                }
                if (ds.Tables[0].Rows[0]["WeeklyOffStartHours"] != DBNull.Value)
                {
                    ConcatenateString = ConcatenateString + "$" + Convert.ToString(ds.Tables[0].Rows[0]["WeeklyOffStartHours"]);
                }
                else
                {
                    ConcatenateString += "$0";
                }
                if (ds.Tables[0].Rows[0]["IgnoreDuplicatePunch"] != DBNull.Value)
                {
                    ConcatenateString = ConcatenateString + "$" + Convert.ToString(ds.Tables[0].Rows[0]["IgnoreDuplicatePunch"]);
                }
                else
                {
                    ConcatenateString += "$0";
                }

                if (ds.Tables[0].Rows[0]["PunchInterval"] != DBNull.Value)
                {
                    ConcatenateString = ConcatenateString + "$" + Convert.ToString(ds.Tables[0].Rows[0]["PunchInterval"]);
                }
                else
                {
                    ConcatenateString += "$0";
                }

                if (ds.Tables[0].Rows[0]["AfterShiftTime"] != DBNull.Value)
                {
                    ConcatenateString = ConcatenateString + "$" + Convert.ToString(ds.Tables[0].Rows[0]["AfterShiftTime"]);
                }
                else
                {
                    ConcatenateString += "$0";
                }
                if (ds.Tables[0].Rows[0]["BeforeShiftTime"] != DBNull.Value)
                {
                    ConcatenateString = ConcatenateString + "$" + Convert.ToString(ds.Tables[0].Rows[0]["BeforeShiftTime"]);
                }
                else
                {
                    ConcatenateString += "$0";
                }
                if (ds.Tables[0].Rows[0]["DefinedWorkhrs"] != DBNull.Value)
                {
                    ConcatenateString = ConcatenateString + "$" + Convert.ToString(ds.Tables[0].Rows[0]["DefinedWorkhrs"]);
                }
                else
                {
                    ConcatenateString += "$0";
                }
                if (ds.Tables[0].Rows[0]["NoOfSuccessiveDaysInYear"] != DBNull.Value)
                {
                    ConcatenateString = ConcatenateString + "$" + Convert.ToString(ds.Tables[0].Rows[0]["NoOfSuccessiveDaysInYear"]);
                }
                else
                {
                    ConcatenateString += "$0";
                }

                // RecordCount comes from the second table, not the settings row.
                if (ds.Tables[1].Rows[0]["RecordCount"] != DBNull.Value)
                {
                    ConcatenateString = ConcatenateString + "$" + Convert.ToString(ds.Tables[1].Rows[0]["RecordCount"]);
                }
                else
                {
                    ConcatenateString += "$0";
                }
                if (ds.Tables[0].Rows[0]["CompensationValitityDays"] != DBNull.Value)
                {
                    ConcatenateString = ConcatenateString + "$" + Convert.ToString(ds.Tables[0].Rows[0]["CompensationValitityDays"]);
                }
                else
                {
                    ConcatenateString += "$0";
                }
                // The doubled '$' puts an empty field between CompensationValitityDays and
                // HalfDayCompOff, so every later value sits one position further along.
                ConcatenateString = ConcatenateString + "$" + "$" + Convert.ToString(ds.Tables[0].Rows[0]["HalfDayCompOff"]);
                // From HalfDayCompOff through MaxLunchHours there is no DBNull check; a null
                // column is written as an empty field rather than "0".
                ConcatenateString = ConcatenateString + "$" + Convert.ToString(ds.Tables[0].Rows[0]["FullDayCompOff"]);
                ConcatenateString = ConcatenateString + "$" + Convert.ToString(ds.Tables[0].Rows[0]["VaildityCompOffDays"]);
                ConcatenateString = ConcatenateString + "$" + Convert.ToString(ds.Tables[0].Rows[0]["LateEntry"]);
                ConcatenateString = ConcatenateString + "$" + Convert.ToString(ds.Tables[0].Rows[0]["EarlyEntry"]);
                ConcatenateString = ConcatenateString + "$" + Convert.ToString(ds.Tables[0].Rows[0]["EarlyExit"]);
                ConcatenateString = ConcatenateString + "$" + Convert.ToString(ds.Tables[0].Rows[0]["LateExit"]);
                ConcatenateString = ConcatenateString + "$" + Convert.ToString(ds.Tables[0].Rows[0]["IsLunchDeduction"]);
                ConcatenateString = ConcatenateString + "$" + Convert.ToString(ds.Tables[0].Rows[0]["LunchDeductionHours"]);
                ConcatenateString = ConcatenateString + "$" + Convert.ToString(ds.Tables[0].Rows[0]["Flexi_AfterShiftTime"]);
                ConcatenateString = ConcatenateString + "$" + Convert.ToString(ds.Tables[0].Rows[0]["Flexi_BeforeShiftTime"]);
                ConcatenateString = ConcatenateString + "$" + Convert.ToString(ds.Tables[0].Rows[0]["Flexi_DefinedWorkhrs"]);



                ConcatenateString = ConcatenateString + "$" + Convert.ToString(ds.Tables[0].Rows[0]["MaxHoursBeforeShift_24HrsShift"]);
                ConcatenateString = ConcatenateString + "$" + Convert.ToString(ds.Tables[0].Rows[0]["WeeklyOffStartHours_24HrsShift"]);

                ConcatenateString = ConcatenateString + "$" + Convert.ToString(ds.Tables[0].Rows[0]["CumulativeWeekStartDay"]);
                ConcatenateString = ConcatenateString + "$" + Convert.ToString(ds.Tables[0].Rows[0]["CumulativeWeekEndDay"]);

                ConcatenateString = ConcatenateString + "$" + Convert.ToString(ds.Tables[0].Rows[0]["DefaultLunchHours"]);
                ConcatenateString = ConcatenateString + "$" + Convert.ToString(ds.Tables[0].Rows[0]["MaxLunchHours"]);

                // The DBNull fallback to "$0" resumes for the remaining fields.
                if (ds.Tables[0].Rows[0]["MaxWorkPlaceInHours"] != DBNull.Value)
                {
                    ConcatenateString = ConcatenateString + "$" + Convert.ToString(ds.Tables[0].Rows[0]["MaxWorkPlaceInHours"]);
                }
                else
                {
                    ConcatenateString += "$0";
                }
                if (ds.Tables[0].Rows[0]["Carry_Forward_COff_Year"] != DBNull.Value)
                {
                    ConcatenateString = ConcatenateString + "$" + Convert.ToString(ds.Tables[0].Rows[0]["Carry_Forward_COff_Year"]);
                }
                else
                {
                    ConcatenateString += "$0";
                }

                if (ds.Tables[0].Rows[0]["isRequestingforCompOff"] != DBNull.Value)
                {
                    ConcatenateString = ConcatenateString + "$" + Convert.ToString(ds.Tables[0].Rows[0]["isRequestingforCompOff"]);
                }
                else
                {
                    ConcatenateString += "$0";
                }
                if (ds.Tables[0].Rows[0]["FirstAndLast"] != DBNull.Value)
                    ConcatenateString = ConcatenateString + "$" + Convert.ToString(ds.Tables[0].Rows[0]["FirstAndLast"]);
                else
                    ConcatenateString += "$0";
                if (ds.Tables[0].Rows[0]["No_Instances"] != DBNull.Value)
                    ConcatenateString = ConcatenateString + "$" + Convert.ToString(ds.Tables[0].Rows[0]["No_Instances"]);
                else
                    ConcatenateString += "$0";
                // No_LeaveDeduction is the last setting and falls back to "$0.0" rather than "$0".
                if (ds.Tables[0].Rows[0]["No_LeaveDeduction"] != DBNull.Value)
                    ConcatenateString = ConcatenateString + "$" + Convert.ToString(ds.Tables[0].Rows[0]["No_LeaveDeduction"]);
                else
                    ConcatenateString += "$0.0";
            }
            else
            {
                // With no settings row the reply is just "Fail", and Response.End stops the
                // request, so GenerateControls never builds any HTML.
                Response.Clear();
                Response.Write("Fail");
                Response.End();
            }
        }
        else
        {
            // A null settings set is answered the same way.
            Response.Clear();
            Response.Write("Fail");
            Response.End();
        }
      // ds1 is either the fetched round-off set or the table-less DataSet created at the start.
      return  ds1;
    }
}
