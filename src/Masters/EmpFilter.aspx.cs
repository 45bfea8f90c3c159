using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

    public class Masters_EmpFilter : Base.BasePage, System.Web.SessionState.IRequiresSessionState
    {
        protected System.Web.UI.WebControls.DropDownList ddlLevel0;
        protected System.Web.UI.WebControls.Button btn_Go;
        protected System.Web.UI.WebControls.HiddenField hdf_orgLevel;
        protected System.Web.UI.WebControls.HiddenField hdf_depth;
        protected System.Web.UI.WebControls.GridView grv_Emp;
        protected System.Web.UI.WebControls.Button Btn_Ok;
        protected System.Web.UI.WebControls.ObjectDataSource ObjectDataSource1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        #region "Page Load"
        protected override void Page_Load(object sender, EventArgs e)
        {
           
            // The base page load runs first, then the level count script is written on every
            // request, postbacks included.
            base.Page_Load(sender, e);
            getTotLevel();
                 
        }
        #endregion
        #region "Get Max Level From Table"

        protected void getTotLevel()
        {
            cls_master_levels lv = new cls_master_levels();
            Int32 levels = lv.getNoLevel();
            // Response.Write puts this script block ahead of the page markup, so a global
            // totLevels holding the count from getNoLevel is defined before the page's own client
            // script runs.
            Response.Write("<script> var totLevels =" + levels + ";</Script>"); 
        }

        #endregion

        #region "Go Button Click"


        protected void btn_Go_Click(object sender, EventArgs e)
        {
            Int32 level = 0;
            Int32 depth = 0;
            // An empty hidden field leaves the value at 0. Convert.ToInt16 throws on non-numeric
            // text or on values outside -32768 to 32767, such as "40000".
            if (hdf_orgLevel.Value != "")
            {
                level = Convert.ToInt16(hdf_orgLevel.Value);
            }
            if (hdf_depth.Value != "")
            {
                depth = Convert.ToInt16(hdf_depth.Value);
            }

        }
        #endregion

        #region Ok_Button_Clcik

        protected void btn_Ok_Click(object sender, EventArgs e)
        {
            // Giving the opener back its own location reloads the parent window before this popup
            // closes itself.
            String strScript = "<script language=\"javascript\">";
            strScript += "opener.focus();";
            strScript += "opener.location.href = opener.location ;";
            strScript += "self.close();";
            strScript += "</script>";
            Response.Write(strScript);   
        }

        #endregion
       
 
}
