using DataAccessLayer;

/// <summary>The attendance code add page's save.</summary>
public partial class AttandanceCodeEventData
{
    /// <summary>Adds a code (the page's text comes with its quotes doubled).</summary>
    public void InsertAttandance(string code, string value, int companyId, int empId)
    {
        DBHelper.ExecuteNonQuery("insert into TA_Tbl_AttandanceCode(AttandanceCode, AttandanceValue, CompanyID, Modified_By, Modified_Date) values(@Code, @Value, @Company, @Emp, now())",
            "@Code", (code ?? "").Trim().Replace("''", "'"), "@Value", value, "@Company", companyId, "@Emp", empId);
    }
}
