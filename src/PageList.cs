/// <summary>Page ids (TA_Tbl_Page) that the code names.</summary>
public enum PageList
{
    TA_UI_PAGE_MASTER_ATTANDANCECODE = 99
}
