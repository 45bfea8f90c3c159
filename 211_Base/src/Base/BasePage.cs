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

        /// <summary>Shows a message box when the page loads.</summary>
        protected void Message(string messageContent)
        {
            System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "<script language='javascript' type='text/javascript'>alert('" + messageContent + "');</script>", false);
        }

        /// <summary>Shows a message box, then opens another page.</summary>
        protected void MessageWithRedirect(string messageContent, string toPage)
        {
            System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "<script language='javascript' type='text/javascript'>alert('" + messageContent + "');location.href='" + toPage + "';</script>", false);
        }

        /// <summary>Shows a message box, then replaces this page in the history by another.</summary>
        protected void MessageWithReplace(string messageContent, string toPage)
        {
            System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "<script language='javascript' type='text/javascript'>alert('" + messageContent + "');location.replace('" + toPage + "');</script>", false);
        }
    }
}
