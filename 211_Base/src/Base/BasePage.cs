using System;
using System.Web;
using System.Resources;

namespace Base
{
    public class BasePage : System.Web.UI.Page
    {
        protected virtual void Page_Load(object sender, EventArgs e)
        {
            bool sessionExpired = false;
            try
            {

                if (Context.Session != null)
                {
                    if (Session["UserID"] == null)
                    {
                        Response.Write("<script language='javascript'>window.alert('Session expired,Please login again!!');window.location.href='login.html';</script>");
                        sessionExpired = true;
                    }
                }      
            }
            catch (Exception ex)
            {
                Response.Write(ex);
            }

            if (sessionExpired)
            {
                Response.End();
            }
        }
    }
}
