using DataAccessLayer;

public partial class ShiftAllocationEvendata
{
    /// <summary>Sets the sanctioned overtime of a processed day (minutes and hh:mm), keeping the computed one in ActNormOTMins/ActNormOT.</summary>
    public void UpdateOTHours(string employeeId, int actualMinutes, string hours, string actualHours, int minutes, int processRecId)
    {
        DBHelper.ExecuteNonQuery("update TA_Tbl_ProcessedData set ActNormOTMins=@AM, ActNormOT=@AH, NormOTMins=@M, NormOT=@H, OTMins=@M where Process_Rec_ID=@Id",
            "@AM", actualMinutes, "@AH", actualHours, "@M", minutes, "@H", hours, "@Id", processRecId);
    }
}
