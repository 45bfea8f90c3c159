public partial class UserDashboard
{
    protected global::System.Web.UI.WebControls.GridView gvBoardDetails;
}
