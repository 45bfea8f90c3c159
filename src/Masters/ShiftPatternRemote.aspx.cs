/*
 * Checks a '*'-separated list of shift ids from the shiftValue query string for overlapping pairs
 * and answers in plain text. Each id is paired with the next, and the last wraps around to the
 * first, so "3*5*7" checks (3,5), (5,7) and (7,3) through CheckShiftOverLapping. The first pair
 * reported as overlapping ends the response with a message naming both shifts; if none overlap,
 * "Success" is written.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BusinessAccessLayer;

public partial class Masters_ShiftPatternRemote : Base.BasePage
{
    protected override void Page_Load(object sender, EventArgs e)
    {

        base.Page_Load(sender, e);

        ShiftPatternEventData clsShift = new ShiftPatternEventData();
        // With no parameter the string stays empty, and Split yields one empty token, so the loop
        // runs once and checks (0,0).
        string shiftValue = "";

        if (Request.QueryString["shiftValue"] != null)
        {
            shiftValue = Convert.ToString(Request.QueryString["shiftValue"]);
        }

        char[] splitChar = { '*' };
        string[] strArray = shiftValue.Split(splitChar);

        string ShiftName1 = "";
        string ShiftName2 = "";

        int i1 = 0;
        int i2 = 0;
        int i = 0;
        while( i < strArray.Length)
        {

            // The last token pairs with the first, which closes the cycle.
            if (i == strArray.Length - 1)
            {
                if (strArray[0] != "" && strArray[0] != "-Select")
                {
                    // Empty or "-Select" tokens leave i1 or i2 unchanged, so the previous id, or
                    // 0, is reused. A token that is not numeric makes Convert.ToInt32 throw
                    // FormatException.
                    i2 = Convert.ToInt32(strArray[0]);
                }
            }
            else
            {
                if (strArray[i + 1] != "" && strArray[i + 1] != "-Select")
                {
                    i2 = Convert.ToInt32(strArray[i + 1]);
                }
            }
            if (strArray[i] != "" && strArray[i] != "-Select")
            {
                i1 = Convert.ToInt32(strArray[i]);
            }

            DataSet ds = new DataSet();
            ds = clsShift.CheckShiftOverLapping(i1, i2);

            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {

                if (ds.Tables[0].Rows[0]["ShiftOverLapping"] != DBNull.Value)
                {

                    // A nonzero ShiftOverLapping value means the pair overlaps; null or zero moves
                    // on to the next pair.
                    if (Convert.ToInt32(ds.Tables[0].Rows[0]["ShiftOverLapping"]) != 0)
                    {

                        if (ds.Tables[0].Rows[0]["Shift1"] != DBNull.Value && Convert.ToString(ds.Tables[0].Rows[0]["Shift1"]) != "")
                        {
                            ShiftName1 = Convert.ToString(ds.Tables[0].Rows[0]["Shift1"]);
                        }

                        if (ds.Tables[0].Rows[0]["Shift2"] != DBNull.Value && Convert.ToString(ds.Tables[0].Rows[0]["Shift2"]) != "")
                        {
                            ShiftName2 = Convert.ToString(ds.Tables[0].Rows[0]["Shift2"]);
                        }

                        // Clear discards any buffered page output, so the caller receives only
                        // this message.
                        Response.Clear();
                        Response.Write("Shift Overlapping for " + ShiftName1 + " And " + ShiftName2);
                        Response.End();
                        return;
                    }

                }

            }

            i = i + 1;
        }


        Response.Clear();
        Response.Write("Success");
        Response.End();
    }
}
