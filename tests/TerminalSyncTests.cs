/*
 * Checks through the running site that the terminal list's sync lists each reader of a brand-3
 * data type's table once. The constructor adds a login and a table holding three punches from two
 * readers, one of which has two punches. Dispose clears these rows again afterwards.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The terminal list's device sync reads the readers of a brand-3 data type's table, through the running site.</summary>
public class TerminalSyncTests : IDisposable
{
    // The terminal's own database, as the data type page stores it: here its table is in the site's database.
    static readonly string Connection = Encryption.Encrypt("Provider=SQLOLEDB.1;Data Source=m02thost;Initial Catalog=m02tdb;User Id=m02t;pwd=m02t;", "");

    public TerminalSyncTests()
    {
        // The clearing also runs before the inserts, so rows left by an interrupted run cannot
        // clash with the new ones.
        Clear();
        Db.Scalar("insert into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('m02t', @P, 1, 1)", ("@P", Index.PasswordHash("m02t")));
        // Reader M02t-7 has two punches and M02t-9 has one. A sync that listed punches instead of
        // readers would show M02t-7 twice.
        Db.Scalar("create table M02tPunches(ReaderNo varchar(20), CardNo varchar(20), PunchTime datetime, PunchType varchar(10)); " +
            "insert into M02tPunches values('M02t-7', '1', now(), 'I'), ('M02t-7', '2', now(), 'O'), ('M02t-9', '1', now(), 'I'); " +
            "insert into TA_Tbl_TerminalDatatype(Raw_Data_Format, FileType, BrandId, ConnectionString, TableName, RDBMS_ReaderNo, RDBMS_CardNo, RDBMS_DateTime, RDBMS_Type) " +
            "values('M02t data type', 'RDBMS', 3, @C, 'M02tPunches', 'ReaderNo', 'CardNo', 'PunchTime', 'PunchType')", ("@C", Connection));
    }

    public void Dispose() => Clear();

    static void Clear() => Db.Scalar("delete from TA_Tbl_Login where Login_Name='m02t'; drop table if exists M02tPunches; " +
        "delete from TA_Tbl_TerminalDatatype where Raw_Data_Format like 'M02t%'");

    [Fact]
    public void TheDeviceSyncListsEachReaderOfTheDataTypesTableOnce()
    {
        using (var web = new SiteClient())
        {
            web.Login("m02t", "m02t");
            web.Get("Masters/TA_UI_Master_Terminal.aspx");
            // The sync button's target is read from its __doPostBack call, where the quote may be
            // written as &#39;. The pattern ends at the name that ends in btnsync.
            web.PostBack(eventTarget: Regex.Match(web.Html, "__doPostBack\\((?:'|&#39;)([^'&]*btnsync)").Groups[1].Value);
            Assert.Single(Regex.Matches(web.Html, "lblReaderId[^>]*>M02t-7<"));
            Assert.Single(Regex.Matches(web.Html, "lblReaderId[^>]*>M02t-9<"));
        }
    }
}
