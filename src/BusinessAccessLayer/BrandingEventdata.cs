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

    /// <summary>The customer logo uploaded on the shift settings page (it replaces the one before).</summary>
    public void InsertCustomerLogo(byte[] image)
    {
        DBHelper.ExecuteNonQuery("delete from TA_Tbl_CustomerLogo; insert into TA_Tbl_CustomerLogo(Cus_Image) values(@Image)", "@Image", image);
    }

    /// <summary>Removes the customer logo; how many were removed.</summary>
    public int DeleteLogo()
    {
        return DBHelper.ExecuteNonQuery("delete from TA_Tbl_CustomerLogo");
    }
}
