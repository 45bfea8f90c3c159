/*
 * Answers asynchronous requests from the manual time entry screen by writing XML, or the plain
 * text "Fail", straight into the response and ending it, so the page's own markup is never
 * rendered for these calls. The query string chooses what is sent: strType picks punch types or
 * terminals, TerminalType picks the "I" or "O" direction, and EntranceId gives the terminal id.
 * Punch type names coming from the data layer are swapped for localized text from a resource set
 * named by the session's active language. All of this happens only on the first request, never on
 * a postback.
 */
using System;
using System.Data;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Threading;

public partial class Transactions_AjaxManualTimeEntry : Base.BasePage
{
    /// <summary>
    /// Data access helper for entrance and terminal rows, used only by the "Terminals" branch.
    /// </summary>
    private EntranceEventData objEntrance = new EntranceEventData();
    /// <summary>
    /// Data access helper for punch type rows, used only by the "PunchTypes" branch.
    /// </summary>
    private PunchTypesEventdata objPunchTypes = new PunchTypesEventdata();
    /// <summary>
    /// Built on every load from the session language, before any branch reads it.
    /// </summary>
    private ResourceManager rm;
    /// <summary>
    /// Culture passed to each resource lookup; it is the current thread's culture, not one derived
    /// from the session language.
    /// </summary>
    private CultureInfo ci;
    protected override void Page_Load(object sender, EventArgs e)
    {
        // The base page load runs first, ahead of every lookup below.
        base.Page_Load(sender, e);
        // Convert.ToString gives an empty string when the session has no language entry.
        string strLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The session language string is used as the resource base name inside the
        // App_GlobalResources assembly.
        rm = new ResourceManager(strLanguage, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        if (!IsPostBack)
        {
            DataSet ds = new DataSet();
            // Stays 0 when EntranceId is empty or "-Select-"; a missing key also yields 0, because
            // Convert.ToInt32 turns a null string into 0, while a non-numeric value throws
            // FormatException.
            int TerminalId = 0;
            if (Request.QueryString["EntranceId"] != "")
            {
                if (Request.QueryString["EntranceId"] != "-Select-")
                {
                    TerminalId = Convert.ToInt32(Request.QueryString["EntranceId"]);
                }
            }
            // Both keys are required here, since ToString is called on the raw value and a missing
            // key throws NullReferenceException.
            string strType = Request.QueryString["strType"].ToString();
            string TerminalType = Request.QueryString["TerminalType"].ToString();
            // If strType or TerminalType matches no branch, nothing is written and the page
            // renders normally.
            if (strType == "PunchTypes")
            {
                if (TerminalType == "I")
                {
                    DataSet dsInPunchTypes = new DataSet();
                    // Gets the punch types set up for this terminal in the "I" direction.
                    dsInPunchTypes = objPunchTypes.Select_PunchTypeDetailsByTerminalId(TerminalId, "I");
                    // Each row's PunchType text is replaced in place with its localized label; any
                    // value not listed in the switch is left as the stored text.
                    foreach (DataRow drPunchType in dsInPunchTypes.Tables[0].Rows)
                    {
                        switch (drPunchType["PunchType"].ToString())
                        {
                            case "In":
                                drPunchType["PunchType"] = rm.GetString("PunchType_In", ci);
                                break;
                            case "Out":
                                drPunchType["PunchType"] = rm.GetString("PunchType_Out", ci);
                                break;
                            case "Shift In":
                                drPunchType["PunchType"] = rm.GetString("PunchType_ShiftIn", ci);
                                break;
                            case "Shift Out":
                                drPunchType["PunchType"] = rm.GetString("PunchType_ShiftOut", ci);
                                break;
                            case "Break In":
                                drPunchType["PunchType"] = rm.GetString("PunchType_BreakIn", ci);
                                break;
                            case "Break Out":
                                drPunchType["PunchType"] = rm.GetString("PunchType_BreakOut", ci);
                                break;
                            case "Lunch In":
                                drPunchType["PunchType"] = rm.GetString("PunchType_LunchIn", ci);
                                break;
                            case "Lunch Out":
                                drPunchType["PunchType"] = rm.GetString("PunchType_LunchOut", ci);
                                break;
                            case "In Duty":
                                drPunchType["PunchType"] = rm.GetString("PunchType_InDuty", ci);
                                break;
                            case "Out Duty":
                                drPunchType["PunchType"] = rm.GetString("PunchType_OutDuty", ci);
                                break;
                            case "Official In":
                                drPunchType["PunchType"] = rm.GetString("PunchType_OfficialIn", ci);
                                break;
                            case "Official Out":
                                drPunchType["PunchType"] = rm.GetString("PunchType_OfficialOut", ci);
                                break;
                        }
                    }
                    // The table name becomes the element name of every row in GetXml output, so
                    // the caller reads InPunchTypes elements, e.g. one such element per punch type
                    // row.
                    dsInPunchTypes.Tables[0].TableName = "InPunchTypes";
                    if (dsInPunchTypes.Tables["InPunchTypes"].Rows.Count > 0)
                    {
                        // Clearing drops anything already buffered, so the body holds only the
                        // XML.
                        Response.Clear();
                        Response.ContentType = "text/xml";
                        Response.Write(dsInPunchTypes.GetXml());
                        // Disposed before Response.End, because End stops the request and the code
                        // after it is never reached.
                        dsInPunchTypes.Dispose();
                        // Ending here keeps the rest of the page life cycle from appending markup
                        // after the XML.
                        Response.End();
                    }
                    else
                    {
                        Response.Clear();
                        Response.ContentType = "text/xml";
                        // No rows is signalled by the bare word "Fail" even though the content
                        // type says XML, so callers must test for that text before parsing.
                        Response.Write("Fail");
                        Response.End();
                    }
                }
                else if (TerminalType == "O")
                {
                    DataSet dsOutPunchTypes = new DataSet();
                    // Same flow as the "I" branch, but for the "O" direction, and the rows are
                    // emitted as OutPunchTypes elements.
                    dsOutPunchTypes = objPunchTypes.Select_PunchTypeDetailsByTerminalId(TerminalId, "O");
                    foreach (DataRow drPunchType in dsOutPunchTypes.Tables[0].Rows)
                    {
                        switch (drPunchType["PunchType"].ToString())
                        {
                            case "In":
                                drPunchType["PunchType"] = rm.GetString("PunchType_In", ci);
                                break;
                            case "Out":
                                drPunchType["PunchType"] = rm.GetString("PunchType_Out", ci);
                                break;
                            case "Shift In":
                                drPunchType["PunchType"] = rm.GetString("PunchType_ShiftIn", ci);
                                break;
                            case "Shift Out":
                                drPunchType["PunchType"] = rm.GetString("PunchType_ShiftOut", ci);
                                break;
                            case "Break In":
                                drPunchType["PunchType"] = rm.GetString("PunchType_BreakIn", ci);
                                break;
                            case "Break Out":
                                drPunchType["PunchType"] = rm.GetString("PunchType_BreakOut", ci);
                                break;
                            case "Lunch In":
                                drPunchType["PunchType"] = rm.GetString("PunchType_LunchIn", ci);
                                break;
                            case "Lunch Out":
                                drPunchType["PunchType"] = rm.GetString("PunchType_LunchOut", ci);
                                break;
                            case "In Duty":
                                drPunchType["PunchType"] = rm.GetString("PunchType_InDuty", ci);
                                break;
                            case "Out Duty":
                                drPunchType["PunchType"] = rm.GetString("PunchType_OutDuty", ci);
                                break;
                            case "Official In":
                                drPunchType["PunchType"] = rm.GetString("PunchType_OfficialIn", ci);
                                break;
                            case "Official Out":
                                drPunchType["PunchType"] = rm.GetString("PunchType_OfficialOut", ci);
                                break;
                        }
                    }
                    // Gives the "O" rows their own element name, so callers can tell the two
                    // directions apart.
                    dsOutPunchTypes.Tables[0].TableName = "OutPunchTypes";
                    if (dsOutPunchTypes.Tables["OutPunchTypes"].Rows.Count > 0)
                    {
                        Response.Clear();
                        Response.ContentType = "text/xml";
                        Response.Write(dsOutPunchTypes.GetXml());
                        dsOutPunchTypes.Dispose();
                        Response.End();
                    }
                    else
                    {
                        Response.Clear();
                        Response.ContentType = "text/xml";
                        Response.Write("Fail");
                        Response.End();
                    }
                }
            }
            // This is a separate if rather than an else, but strType cannot match both values, and
            // a completed punch type branch has already ended the response.
            if (strType == "Terminals")
            {
                if (TerminalType == "I")
                {
                    // Here the direction is passed as "In" instead of the "I" used for punch
                    // types.
                    ds = objEntrance.SelectEntranceINOUTDetailsByIDview(TerminalId, "In");
                    // Rows are emitted as InTerminals elements, for the same reason as the punch
                    // type tables.
                    ds.Tables[0].TableName = "InTerminals";
                    if (ds.Tables["InTerminals"].Rows.Count > 0)
                    {
                        Response.Clear();
                        Response.ContentType = "text/xml";
                        Response.Write(ds.GetXml());
                        // Disposed before End, since no code after End runs.
                        ds.Dispose();
                        Response.End();
                    }
                    else
                    {
                        Response.Clear();
                        Response.ContentType = "text/xml";
                        // An empty terminal list gets the same "Fail" text as an empty punch type
                        // list.
                        Response.Write("Fail");
                        Response.End();
                    }
                }
                else if (TerminalType == "O")
                {
                    // Fetches the terminal details for the "Out" direction.
                    ds = objEntrance.SelectEntranceINOUTDetailsByIDview(TerminalId, "Out");
                    ds.Tables[0].TableName = "OutTerminals";
                    // Tables[0] is the table that was just renamed OutTerminals, so this check
                    // matches the one in the "In" branch.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        Response.Clear();
                        Response.ContentType = "text/xml";
                        Response.Write(ds.GetXml());
                        ds.Dispose();
                        Response.End();
                    }
                    else
                    {
                        Response.Clear();
                        Response.ContentType = "text/xml";
                        // Sends "Fail" when no out-terminal rows are found, as the other branches
                        // do.
                        Response.Write("Fail");
                        Response.End();
                    }
                }
            }
        }
    }
}
