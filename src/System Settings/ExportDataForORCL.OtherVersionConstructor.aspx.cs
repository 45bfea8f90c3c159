/*
 * Gives each page instance fresh helper objects, empty data sets and empty strings as it is
 * constructed, before any page event runs.
 */
#region Namespaces

using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.ServiceProcess;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DataAccessLayer;
using System.Data.SqlClient;
using DevExpress.Web;

#endregion

public partial class System_Settings_ExportDataForORCL : Base.BasePage
{
    public System_Settings_ExportDataForORCL()
    {
        month = new MonthClosureEventData();
        serExport = new ExportData();
        UserCheck = new Cls_CheckUser();
        ds = new DataSet();
        // Empty rather than null, so string methods called on these fields cannot throw.
        strinsert = "";
        _BUDivisionIDs = "";
        dsDeatils = new DataSet();
        ds1 = new DataSet();
        ds2 = new DataSet();
    }
}
