/*
 * Reads a pattern name and an auto ID from the query string after the base page load, taking them
 * only when both are present and non-empty.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using BusinessAccessLayer;

public partial class Masters_AjaxPatternNameValid : Base.BasePage
{
    #region PROPERTIES

        private ShiftPatternEventData objPatternEventData = new ShiftPatternEventData();

    #endregion

    #region EVENT HANDLER
        protected override void Page_Load(object sender, EventArgs e)
        {
            base.Page_Load(sender, e);

            string strType;
            int intAutoId;

            if (Request.QueryString["PatternName"] != null && Request.QueryString["PatternName"] != "")
            {
                // Both values must be non-empty before either is read.
                if (Request.QueryString["AutoID"] != null && Request.QueryString["AutoID"] != "")
                {
                    strType = Convert.ToString(Request.QueryString["PatternName"]);
                    // Convert.ToInt32 throws FormatException for a non-numeric AutoID such as
                    // "abc".
                    intAutoId = Convert.ToInt32(Request.QueryString["AutoID"]);
                }
            }
        }

    #endregion
}
