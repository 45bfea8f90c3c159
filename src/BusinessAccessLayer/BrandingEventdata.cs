using System.Data;
using DataAccessLayer;

/// <summary>Branding: the customer logo shown in the headers.</summary>
public partial class BrandingEventdata
{
    /// <summary>The stored customer logo (Cus_Image), no row when none was uploaded.</summary>
    public DataSet SelectCusLogo()
    {
        return DBHelper.ExecuteDataSet("select Cus_Image from TA_Tbl_CustomerLogo order by Logo_Id desc limit 1");
    }
}
