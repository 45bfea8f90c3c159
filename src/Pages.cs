/// <summary>Page ids (TA_Tbl_Page) that the code names.</summary>
public enum Pages
{
    ManualEntry = 26,
    ManualTransaction = 221,
    ApprovalSettings = 228
}
