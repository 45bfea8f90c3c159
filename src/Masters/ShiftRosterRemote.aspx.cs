/*
 * Checks a cyclic list of shift patterns for overlaps between neighbours and answers with plain
 * text. Pattern ids and roster names arrive as '*'-separated query-string values. Each pattern's
 * last shift allocation is compared with the first allocation of the following pattern, and the
 * last pattern wraps round to the first. The first overlap found ends the response with a message
 * naming two rosters; otherwise the page writes Success.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using BusinessAccessLayer;

public partial class Masters_ShiftRosterRemote : Base.BasePage
{
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);

        ShiftPatternEventData ShiftPattern = new ShiftPatternEventData();
        string shiftpatternname = "";
        if (Request.QueryString["shiftPatternValue"] != null)
        {
            shiftpatternname = Convert.ToString(Request.QueryString["shiftPatternValue"]);
        }

        string rosternames = "";
        if (Request.QueryString["rost"] != null)
        {
            rosternames = Convert.ToString(Request.QueryString["rost"]);
        }

        // Both lists are matched by position, so rost needs at least as many entries as
        // shiftPatternValue, because row is indexed by the same positions.
        char[] rosterlist = { '*' };

        string[] row = rosternames.Split(rosterlist);
        string[] patternname = shiftpatternname.Split(rosterlist);
        string shift1 = "";
        string shift2 = "";
        int shiftid1 = 0;
        int shiftid2 = 0;
        int shiftid = 0;
        int shiftPatternId = 0;
        string rosname = "";
        string shfname = "";


        // Each pattern is paired with its successor: for shiftPatternValue 3*5*7, pattern 3 is
        // checked against 5, 5 against 7, and 7 against 3.
        for (int i = 0; i < patternname.Length; i++)
        {

            rosname = row[i];

            // Empty or -Select entries are skipped, so shiftid keeps the id from the previous
            // iteration, or 0 on the first.
            if (i == (patternname.Length - 1))
            {
                if ((patternname[0] != "") && patternname[0] != "-Select")
                {
                    shiftid = Convert.ToInt32(patternname[0]);
                }
                shfname = row[0];
                if (i > 0)
                {
                    rosname = row[i - 1];
                }
            }
            else
            {
                if ((patternname[i + 1] != "") && patternname[i + 1] != "-Select")
                {
                    shiftid = Convert.ToInt32(patternname[i + 1]);
                }
                shfname = row[i + 1];

            }

            // shiftPatternId follows the same rule and keeps its previous value when the entry is
            // empty or -Select.
            if ((patternname[i] != "") && patternname[i] != "-Select")
            {
                shiftPatternId = Convert.ToInt32(patternname[i]);
            }

            ShiftAllocationEvendata SAE = new ShiftAllocationEvendata();
            DataSet dscurrent = new DataSet();
            dscurrent = SAE.SelectShiftPattern_ShiftAllocDetails(shiftPatternId);
            if (dscurrent != null && dscurrent.Tables.Count > 0 && dscurrent.Tables[0].Rows.Count > 0)
            {
                int rowcunt = dscurrent.Tables[0].Rows.Count;
                // The id of the last allocation row is taken as the current pattern's final shift;
                // if no rows come back, shiftid2 keeps its earlier value.
                shiftid2 = Convert.ToInt32(dscurrent.Tables[0].Rows[rowcunt - 1]["id"]);


            }
            DataSet dsnext = new DataSet();
            dsnext = SAE.SelectShiftPattern_ShiftAllocDetails(shiftid);
            if (dsnext != null && dsnext.Tables.Count > 0 && dsnext.Tables[0].Rows.Count > 0)
            {
                // The first allocation row of the next pattern gives its opening shift.
                shiftid1 = Convert.ToInt32(dsnext.Tables[0].Rows[0]["id"]);
            }
            //Check Shift Overlapping
            DataSet ds = new DataSet();
            ds = ShiftPattern.CheckShiftOverLapping(shiftid2, shiftid1);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {

                if (ds.Tables[0].Rows[0]["ShiftOverLapping"] != DBNull.Value)
                {
                    // A non-zero ShiftOverLapping flag means the final shift and the next opening
                    // shift overlap.
                    if (Convert.ToInt32(ds.Tables[0].Rows[0]["ShiftOverLapping"]) != 0)
                    {

                        if (ds.Tables[0].Rows[0]["Shift1"] != DBNull.Value && (Convert.ToString(ds.Tables[0].Rows[0]["Shift1"]) != ""))
                        {
                            shift1 = Convert.ToString(ds.Tables[0].Rows[0]["Shift1"]);
                        }
                        if (ds.Tables[0].Rows[0]["Shift2"] != DBNull.Value && (Convert.ToString(ds.Tables[0].Rows[0]["Shift2"]) != ""))
                        {
                            shift2 = Convert.ToString(ds.Tables[0].Rows[0]["Shift2"]);
                        }
                        Response.Clear();
                        // Roster names come from the query string, so they are HTML-encoded before
                        // being echoed.
                        Response.Write("Shift Overlapping for " + HttpUtility.HtmlEncode(rosname) + " And " + HttpUtility.HtmlEncode(shfname));
                        Response.End();
                        return;
                    }
                }
            }

        }
        // Reached only when no pair reported an overlap.
        Response.Clear();
        Response.Write("Success");
        Response.End();
    }
}
