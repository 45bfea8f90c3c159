/*
 * Loads an existing shift record into its edit form and prepares the category dropdown that the
 * record's category is selected from. BindCategoryList fills ddlEmpCatagory only for sessions
 * whose USER_TYPE is "2". LoadShiftDetails then reads the first row returned for shiftId and
 * copies each column into the matching textbox, radio button or checkbox, formatting times with
 * the session's DATE_FORMAT. Both branches of its half-day test call RegisterShiftScript, which
 * queues a client script that calls DoNumericTextbox. Binding the category list before loading the
 * details lets the stored category be selected from real items.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

public partial class Masters_TA_UI_Master_ShiftModify : Base.BasePage
{
    #region
    /// <summary>
    /// Fills the category dropdown from employeeData, with CATEGORY_NAME as the shown text and
    /// CATEGORY_CODE as the value, so LoadShiftDetails can later select an item by its code.
    /// </summary>
    private void BindCategoryList()
    {

        // For any other USER_TYPE, including a missing session value, nothing here runs and the
        // dropdown keeps whatever items it already holds.
        if (Convert.ToString(Session["USER_TYPE"]) != "" && Convert.ToString(Session["USER_TYPE"]) == "2")
        {
                DataSet dsCtxt1 = new DataSet();
                dsCtxt1 = employeeData.SelectCategoryDetailsEmployee("");

                if (dsCtxt1 != null)
                {
                    // With a non-null dataset but no rows, the list is not rebound, yet the
                    // tooltip loop below still runs over the items already in the dropdown.
                    if (dsCtxt1.Tables[0].Rows.Count > 0)
                    {
                        //Category
                        ddlEmpCatagory.DataSource = dsCtxt1;
                        ddlEmpCatagory.DataTextField = "CATEGORY_NAME";
                        ddlEmpCatagory.DataValueField = "CATEGORY_CODE";
                        ddlEmpCatagory.DataBind();

                    }
                    // DataBind has already copied every row into ListItems, so the dataset can be
                    // released here without emptying the dropdown.
                    dsCtxt1.Dispose();

                    foreach (ListItem i in ddlEmpCatagory.Items)
                    {
                        // Sets each option's HTML title to its own text, so a browser shows the
                        // full category name as a hover tooltip.
                        i.Attributes.Add("title", i.Text);
                    }

                   
                }
            }

                
    }

    /// <summary>
    /// Reads one shift by shiftId and pushes its columns into the form. Only Rows[0] is used. A
    /// null dataset, a missing table or an unknown column throws into the catch, and any controls
    /// set before that point keep their new values.
    /// </summary>
    private void LoadShiftDetails()
    {
        try
        {
            DataSet Ds = new DataSet();

            Ds = primaryShiftEven.SelectShiftById(shiftId);

            if (Ds.Tables[0].Rows.Count > 0)
            {
                //Category 

                if (Convert.ToString(Ds.Tables[0].Rows[0]["Category"]) != null && Convert.ToString(Ds.Tables[0].Rows[0]["Category"]) != "")
                {
                    // When the list already holds items, a code that is not among them makes the
                    // SelectedValue setter throw, which ends the load through the catch before the
                    // company and names are filled.
                    ddlEmpCatagory.SelectedValue = Convert.ToString(Ds.Tables[0].Rows[0]["Category"]);
                }

                ddlCompany.SelectedValue = Convert.ToString(Ds.Tables[0].Rows[0]["comp_cod"]);

                // Stored text is HTML-decoded before display, so a saved name such as "A &amp; B"
                // appears in the textbox as "A & B".
                txt_ShiftName.Text = Server.HtmlDecode(Convert.ToString(Ds.Tables[0].Rows[0]["shift_name"]));
                txtShiftShortName.Text = Server.HtmlDecode(Convert.ToString(Ds.Tables[0].Rows[0]["shift_short_name"]));
                txt_ShiftDescription.Text = Server.HtmlDecode(Convert.ToString(Ds.Tables[0].Rows[0]["SHIFT_DESC"]));


                // Only the exact string "1" checks rbtnNo; any other value, including an empty or
                // DBNull column, checks rbtnYes.
                if (Convert.ToString(Ds.Tables[0].Rows[0]["SHIFT_TYPE"]) == "1")
                {
                    rbtnNo.Checked = true;
                }
                else
                {
                    rbtnYes.Checked = true;
                }

                DateTime shiftintime, shiftouttime, breakstart1, breakend1, breakstart2, breakend2, breakstart3, breakend3;
                DateTime firsthalfstarttime;
                DateTime firsthalfendtime;
                DateTime secondhalfstarttime;
                DateTime secondhalfendtime;

                //ShiftInTime
                if (Convert.ToString(Ds.Tables[0].Rows[0]["shift_in"]) != "")
                {
                    // Each time column is formatted with the session's DATE_FORMAT, so with a
                    // format of "HH:mm" a stored 09:30 shows as "09:30". An empty or DBNull column
                    // leaves the textbox as it was.
                    shiftintime = Convert.ToDateTime(Ds.Tables[0].Rows[0]["shift_in"]);
                    txt_ShiftInTime.Text = shiftintime.ToString(Convert.ToString(Session["DATE_FORMAT"]));
                }

                //ShiftOutTime
                if (Convert.ToString(Ds.Tables[0].Rows[0]["shift_out"]) != "")
                {
                    shiftouttime = Convert.ToDateTime(Ds.Tables[0].Rows[0]["shift_out"]);
                    txt_ShiftOuttime.Text = shiftouttime.ToString(Convert.ToString(Session["DATE_FORMAT"]));
                }

                // Grace times are copied as raw strings with no empty check, so a DBNull column
                // simply shows an empty box.
                txt_GraceShiftIn.Text = Convert.ToString(Ds.Tables[0].Rows[0]["shift_gracetime_in"]);
                txt_GraceShiftOut.Text = Convert.ToString(Ds.Tables[0].Rows[0]["shift_gracetime_out"]);

                // The && stops Convert.ToBoolean from seeing an empty or DBNull value. When the
                // flag is true, only the minimum hours and the reduced break are loaded, and the
                // half-day times, breaks and work-hour fields stay unset.
                if (Convert.ToString(Ds.Tables[0].Rows[0]["IS_HALF_DAY"]) != "" && Convert.ToBoolean(Ds.Tables[0].Rows[0]["IS_HALF_DAY"]))
                {
                    ckbStaightShift.Checked = true;
                    txt_MinimumHrs.Text = Convert.ToString(Ds.Tables[0].Rows[0]["SHIFT_MIN_HALF_DAY_HRS"]);
                    txtboxBreak.Text = Convert.ToString(Ds.Tables[0].Rows[0]["HALF_DAY_REDUCED_BREAK"]);
                    RegisterShiftScript();
                }
                else
                {
                    //FirstHalfStartTime
                    if (Convert.ToString(Ds.Tables[0].Rows[0]["FIRST_HALF_START_TIME"]) != "")
                    {
                        firsthalfstarttime = Convert.ToDateTime(Ds.Tables[0].Rows[0]["FIRST_HALF_START_TIME"]);
                        txt_FirstHalfStartTime.Text = firsthalfstarttime.ToString(Convert.ToString(Session["DATE_FORMAT"]));
                    }

                    //FirstHalfEndTime
                    if (Convert.ToString(Ds.Tables[0].Rows[0]["FIRST_HALF_END_TIME"]) != "")
                    {
                        firsthalfendtime = Convert.ToDateTime(Ds.Tables[0].Rows[0]["FIRST_HALF_END_TIME"]);
                        txt_FirstHalfEndTime.Text = firsthalfendtime.ToString(Convert.ToString(Session["DATE_FORMAT"]));

                    }

                    //SecondHalfStartTime
                    if (Convert.ToString(Ds.Tables[0].Rows[0]["SECOND_HALF_START_TIME"]) != "")
                    {
                        secondhalfstarttime = Convert.ToDateTime(Ds.Tables[0].Rows[0]["SECOND_HALF_START_TIME"]);
                        txt_SecondHalfStartTime.Text = secondhalfstarttime.ToString(Convert.ToString(Session["DATE_FORMAT"]));

                    }

                    //SecondHalfEndTime
                    if (Convert.ToString(Ds.Tables[0].Rows[0]["SECOND_HALF_END_TIME"]) != "")
                    {
                        secondhalfendtime = Convert.ToDateTime(Ds.Tables[0].Rows[0]["SECOND_HALF_END_TIME"]);
                        txt_SecondHalfEndTime.Text = secondhalfendtime.ToString(Convert.ToString(Session["DATE_FORMAT"]));
                    }

                    //shift_break1_start
                    if (Convert.ToString(Ds.Tables[0].Rows[0]["shift_break1_start"]) != "")
                    {
                        breakstart1 = Convert.ToDateTime(Ds.Tables[0].Rows[0]["shift_break1_start"]);
                        txt_BreakStratTime1.Text = breakstart1.ToString(Convert.ToString(Session["DATE_FORMAT"]));

                    }

                    //shift_break1_end
                    if (Convert.ToString(Ds.Tables[0].Rows[0]["shift_break1_end"]) != "")
                    {
                        breakend1 = Convert.ToDateTime(Ds.Tables[0].Rows[0]["shift_break1_end"]);
                        txt_BreakEndTime1.Text = breakend1.ToString(Convert.ToString(Session["DATE_FORMAT"]));
                    }

                    //shift_break2_start
                    if (Convert.ToString(Ds.Tables[0].Rows[0]["shift_break2_start"]) != "")
                    {
                        breakstart2 = Convert.ToDateTime(Ds.Tables[0].Rows[0]["shift_break2_start"]);
                        txt_BreakStartTime2.Text = breakstart2.ToString(Convert.ToString(Session["DATE_FORMAT"]));


                    }

                    //shift_break2_Endtime
                    if (Convert.ToString(Ds.Tables[0].Rows[0]["shift_break2_end"]) != "")
                    {
                        breakend2 = Convert.ToDateTime(Ds.Tables[0].Rows[0]["shift_break2_end"]);
                        txt_BreakEndTime2.Text = breakend2.ToString(Convert.ToString(Session["DATE_FORMAT"]));
                    }

                    //shift_break3_start
                    if (Convert.ToString(Ds.Tables[0].Rows[0]["shift_break3_start"]) != "")
                    {
                        breakstart3 = Convert.ToDateTime(Ds.Tables[0].Rows[0]["shift_break3_start"]);
                        txt_BreakStartTime3.Text = breakstart3.ToString(Convert.ToString(Session["DATE_FORMAT"]));


                    }

                    //shift_break3_end
                    if (Convert.ToString(Ds.Tables[0].Rows[0]["shift_break3_end"]) != "")
                    {
                        breakend3 = Convert.ToDateTime(Ds.Tables[0].Rows[0]["shift_break3_end"]);
                        txt_BreakEndTime3.Text = breakend3.ToString(Convert.ToString(Session["DATE_FORMAT"]));
                    }

                    //FirstHalfWorkHrs
                    if (Convert.ToString(Ds.Tables[0].Rows[0]["FIRST_HALF_WORK_HRS"]) != "")
                    {
                        txtFirstHalfWorkHrs.Text = (Convert.ToString(Ds.Tables[0].Rows[0]["FIRST_HALF_WORK_HRS"]));
                    }

                    //SecondHalfWorkHrs
                    if (Convert.ToString(Ds.Tables[0].Rows[0]["SECOND_HALF_WORK_HRS"]) != "")
                    {
                        txtSecondHalfWorkHrs.Text = (Convert.ToString(Ds.Tables[0].Rows[0]["SECOND_HALF_WORK_HRS"]));
                    }

                    // Clearing these when the record is not a half-day shift keeps the checkbox
                    // and its two fields from carrying values over from earlier form state.
                    ckbStaightShift.Checked = false;
                    txt_MinimumHrs.Text = "";
                    txtboxBreak.Text = "";


                    RegisterShiftScript();

                }

                // A DBNull or empty value skips this block, because Convert.ToBoolean would throw
                // on it and the catch below would stop the remaining fields from loading.
                if (Convert.ToString(Ds.Tables[0].Rows[0]["IS_FUNCTION_KEY"]) != "")
                {
                    if (Convert.ToBoolean(Ds.Tables[0].Rows[0]["IS_FUNCTION_KEY"]))
                    {

                        rbFreeScan.Checked = true;
                        rbFunctionKey.Checked = false;
                    }
                    else
                    {

                        rbFunctionKey.Checked = true;
                        rbFreeScan.Checked = false;

                    }

                }
                // This guard works the same way as the IS_FUNCTION_KEY test above it.
                if (Convert.ToString(Ds.Tables[0].Rows[0]["IS_NO_24HRS_SHIFT"]) != "")
                {
                    if (Convert.ToBoolean(Ds.Tables[0].Rows[0]["IS_NO_24HRS_SHIFT"]))
                    {
                        rb24HrsShiftYes.Checked = true;
                        rb24HrsShiftNo.Checked = false;
                    }
                    else
                    {
                        rb24HrsShiftYes.Checked = false;
                        rb24HrsShiftNo.Checked = true;
                    }

                }

                //OverTimeMinHrs
                if (Convert.ToString(Ds.Tables[0].Rows[0]["MIN_OT_HRS"]) != "" && Convert.ToString(Ds.Tables[0].Rows[0]["MIN_OT_HRS"]) != "01:00")
                {
                    // Empty values and the exact string "01:00" both leave the box untouched, so a
                    // stored "02:30" is shown but a stored "01:00" is not.
                    txt_MinOTtmie.Text = Convert.ToString(Ds.Tables[0].Rows[0]["MIN_OT_HRS"]);
                }

                //OverTimeMaxHrs
                if (Convert.ToString(Ds.Tables[0].Rows[0]["MAX_OT_HRS"]) != "" && Convert.ToString(Ds.Tables[0].Rows[0]["MAX_OT_HRS"]) != "01:00")
                {
                    // The same filter as the minimum applies here: a stored "01:00" or an empty
                    // value is not displayed.
                    txt_MaxOTtime.Text = Convert.ToString(Ds.Tables[0].Rows[0]["MAX_OT_HRS"]);
                }



                //OverTimeWorkingDays
                txt_OverTimeWorkingDays.Text = Convert.ToString(Ds.Tables[0].Rows[0]["OT_WORKING_DAYS"]);

                //Stand Hours
                txt_TotalWorkingHourrs.Text = Convert.ToString(Ds.Tables[0].Rows[0]["TOT_WORKING_HRS"]);

                //SpecialOtStartTime1
                if (Convert.ToString(Ds.Tables[0].Rows[0]["special_ot_start1"]) != "" && Convert.ToString(Ds.Tables[0].Rows[0]["special_ot_start1"]) != "01:00")
                {
                    // Both special OT start times use the same empty and "01:00" filter as the
                    // overtime hours above.
                    txtspecialOTstart1.Text = Convert.ToString(Ds.Tables[0].Rows[0]["special_ot_start1"]);
                }

                //SpecialOtStartTime2
                if (Convert.ToString(Ds.Tables[0].Rows[0]["special_ot_start2"]) != "" && Convert.ToString(Ds.Tables[0].Rows[0]["special_ot_start2"]) != "01:00")
                {
                    txtspecialOTstart2.Text = Convert.ToString(Ds.Tables[0].Rows[0]["special_ot_start2"]);
                }

                // The column is read before the null test on the textbox, so a result without
                // MAX_SHIFT_WORKHOURS throws into the catch even when the textbox is absent.
                if (Convert.ToString(Ds.Tables[0].Rows[0]["MAX_SHIFT_WORKHOURS"]) != "" && txtMaxShiftWorkHours!=null)
                {
                    txtMaxShiftWorkHours.Text = Convert.ToString(Ds.Tables[0].Rows[0]["MAX_SHIFT_WORKHOURS"]);
                }



            }
        }
        catch (Exception Ex)
        {
            // Exception.ToString passes the full text, stack trace included, to Message. The
            // fields set before the failure stay filled.
            Message(Ex.ToString());

        }
    }
    #endregion

    #region Register
    
    /// <summary>
    /// Queues a startup script under the key "ValidateonNumeric". The page emits only one block per
    /// key, so calls from either branch of LoadShiftDetails, or repeated calls, add it a single
    /// time. DoNumericTextbox must already be defined in the page's script when this block runs, or
    /// the browser reports an error.
    /// </summary>
    private void RegisterShiftScript()
    {
        String str = "";

        str += "<script type='text/javascript'>";
        str += "DoNumericTextbox();";
        str += "</script>";

        Page.RegisterStartupScript("ValidateonNumeric", str);

    }

    #endregion


}
