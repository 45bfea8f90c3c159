using DataAccessLayer;

/// <summary>A shift as ShiftMasterBL saves it: dates and break times as "dd/MM/yyyy[ HH:mm]" texts, shift times as "HH:mm", Status true: live.</summary>
public class ShiftMasterBE
{
    public DataConnector _DataConnector { get; set; }
    public string ShiftName { get; set; }
    public string ShiftCode { get; set; }
    public string CreateDate { get; set; }
    public bool Status { get; set; }
    public string LoginName { get; set; }
    public string ShiftInTime { get; set; }
    public string ShiftOutTime { get; set; }
    public string BreakStartTime1 { get; set; }
    public string BreakEndTime1 { get; set; }
    public string BreakStartTime2 { get; set; }
    public string BreakEndTime2 { get; set; }
}
