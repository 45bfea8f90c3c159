using System.Web.UI.WebControls;

// New own code: the save that the page's two pieces call (btn_Add_Click) but neither holds.
public partial class Masters_TA_UI_Master_ShiftPatternAdd
{
    /// <summary>Adds the pattern when the form is valid, its name is new in the company (else Count &gt; 0) and every day has a shift or Off; strflag "true" when added.</summary>
    private void InsertShiftPattern()
    {
        if (!Page.IsValid) return;
        Count = objShiftpattern.CheckPatternName(intCompanyId, txt_PatternName.Text, 0);
        if (Count > 0)
        {
            Message(rm.GetString("Alert_PatternNameAlreadyExists", ci));
            return;
        }
        int[] dayShifts = new int[System.Convert.ToInt32(ddl_NoDays.SelectedValue)];
        for (int day = 1; day <= dayShifts.Length; day++)
        {
            DropDownList ddl = Table1.FindControl("ddl_Pattern" + day) as DropDownList;
            if (ddl == null || !int.TryParse(ddl.SelectedValue, out dayShifts[day - 1]))
            {
                Message(rm.GetString("Alert_Selectallthevaluesforallthedates", ci));
                return;
            }
        }
        objShiftpattern.InsertShiftPattern(intCompanyId, txt_PatternName.Text, dayShifts, System.Convert.ToInt32(Session["EmpAutoID"]));
        strflag = "true";
    }
}
