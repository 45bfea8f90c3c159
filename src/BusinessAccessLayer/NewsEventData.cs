using System;
using System.Data;
using DataAccessLayer;

/// <summary>News and banners (TA_Tbl_NewsEvents): add, change, the list, delete and restore.</summary>
public partial class NewsEventData
{
    const string Columns = "NewsEvent_Id, NewsEventTitle, NewsEventDescription, NewsEventImage, NewsEventFromDate, NewsEventToDate, NewsEventActive, " +
        "Left_News as LeftNewsEvent, Right_News as RightNewsEvent, Is_Deleted as IsDeleted";

    /// <summary>RESULT 1 when a year setting holds both dates, else 0.</summary>
    public DataSet CheckthedateYearSettings(DateTime fromDate, DateTime toDate)
    {
        return DBHelper.ExecuteDataSet("select if(exists(select 1 from TA_Tbl_YearSettings where @From between From_Date and To_Date and @To between From_Date and To_Date), '1', '0') as RESULT",
            "@From", fromDate.Date, "@To", toDate.Date);
    }

    /// <summary>Adds ("I") or changes ("U", newsId) a news (a title) or banner (no title, an image). A new banner's image is kept under the news id with
    /// the upload's extension; a change without an image keeps the old one. The two zeros the pages pass carry nothing; the quotes the add page doubles are single again.</summary>
    public void insertNews(string fromDate, string toDate, string title, string description, int active, string image, int leftNews, int rightNews,
        int unused1, int unused2, string modifiedBy, string mode, int newsId)
    {
        Func<string, string> single = t => (t ?? "").Replace("&#39;&#39;", "&#39;").Replace("''", "'");
        if (mode != "U") { title = single(title); description = single(description); }
        var args = new object[] { "@From", fromDate, "@To", toDate, "@Title", title, "@Descr", description, "@Active", active, "@Image", image ?? "", "@Left", leftNews,
            "@Right", rightNews, "@By", modifiedBy, "@Id", newsId, "@Ext", System.IO.Path.GetExtension(image ?? "") };
        if (mode == "U")
            DBHelper.ExecuteNonQuery("update TA_Tbl_NewsEvents set NewsEventFromDate=@From, NewsEventToDate=@To, NewsEventTitle=@Title, NewsEventDescription=@Descr, " +
                "NewsEventActive=@Active, NewsEventImage=if(@Image='', NewsEventImage, @Image), Left_News=@Left, Right_News=@Right, Modified_By=@By, Modified_Date=now() " +
                "where NewsEvent_Id=@Id", args);
        else
            DBHelper.ExecuteNonQuery("insert into TA_Tbl_NewsEvents(NewsEventFromDate, NewsEventToDate, NewsEventTitle, NewsEventDescription, NewsEventActive, Left_News, " +
                "Right_News, Modified_By, Modified_Date) values(@From, @To, @Title, @Descr, @Active, @Left, @Right, @By, now()); " +
                "update TA_Tbl_NewsEvents set NewsEventImage=if(@Image='', null, concat(NewsEvent_Id, @Ext)) where NewsEvent_Id=last_insert_id()", args);
    }

    /// <summary>Every news, oldest first (the last row is the newest).</summary>
    public DataSet selectAllNews()
    {
        return DBHelper.ExecuteDataSet("select " + Columns + " from TA_Tbl_NewsEvents order by NewsEvent_Id");
    }

    public DataSet getNews(int newsId)
    {
        return DBHelper.ExecuteDataSet("select " + Columns + " from TA_Tbl_NewsEvents where NewsEvent_Id=@Id", "@Id", newsId);
    }

    /// <summary>The news list (dates as shown, deleted news for the SuperAdmin group only), newest first.</summary>
    public DataSet selectNewsList(string userGroupName, string dateFormat)
    {
        return DBHelper.ExecuteDataSet("select NewsEvent_Id, date_format(NewsEventFromDate, @F) as FromDate, date_format(NewsEventToDate, @F) as ToDate, " +
            "ifnull(nullif(NewsEventTitle, ''), NewsEventImage) as NewsEventTitle, NewsEventDescription, Is_Deleted as IsDeleted from TA_Tbl_NewsEvents " +
            "where Is_Deleted=0 or @Group='SuperAdmin' order by NewsEvent_Id desc", "@Group", userGroupName ?? "", "@F", DateFormat(dateFormat));
    }

    /// <summary>The MariaDB form of a .NET date format (dd-MMM-yyyy, dd/MM/yyyy, MM/dd/yyyy).</summary>
    static string DateFormat(string format)
    {
        return (format ?? "dd-MMM-yyyy").Replace("yyyy", "%Y").Replace("MMM", "%b").Replace("MM", "%m").Replace("dd", "%d");
    }

    public void temporaryDeleteNews(string newsIds, string modifiedBy)
    {
        SetDeleted(newsIds, modifiedBy, 1);
    }

    public void restoreNews(string newsIds, string modifiedBy)
    {
        SetDeleted(newsIds, modifiedBy, 0);
    }

    void SetDeleted(string newsIds, string modifiedBy, int deleted)
    {
        DBHelper.ExecuteNonQuery("update TA_Tbl_NewsEvents set Is_Deleted=@D, Modified_By=@By, Modified_Date=now() where find_in_set(NewsEvent_Id, @Ids)",
            "@D", deleted, "@By", modifiedBy, "@Ids", (newsIds ?? "").Replace(" ", ""));
    }

    public void permanentDeleteNews(string newsIds, string modifiedBy)
    {
        DBHelper.ExecuteNonQuery("delete from TA_Tbl_NewsEvents where find_in_set(NewsEvent_Id, @Ids)", "@Ids", (newsIds ?? "").Replace(" ", ""));
    }
}
