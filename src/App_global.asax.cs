/*
 * Catches unhandled errors that wrap an inner exception, saving the exception and the failing page
 * name in session before redirecting to an error page, and turns 401 responses into a client-side
 * redirect to a public page.
 */
using System;
using System.Web;
using System.Web.SessionState;
using BusinessAccessLayer;

namespace ASP
{
    public class global_asax : Global
    {
        void Application_Error(object obj,EventArgs e)
        {
            Exception ex = this.Server.GetLastError();
            if (ex != null)
            {
                if (ex.InnerException != null)
                {
                    Session["Exception"] = ex;
                    // The last URL segment is the page name, so /app/Orders.aspx gives
                    // Orders.aspx.
                    Session["PageName"] = Convert.ToString(this.Request.Url.Segments[this.Request.Url.Segments.Length - 1]);
                    // Clearing the error keeps the default error page from replacing the redirect.
                    Server.ClearError();
                    Response.Redirect("~/Error Page/ErrorPage.aspx");
                }
            }
        }
        protected void Application_EndRequest(object sender, EventArgs e) 
        {
            if (HttpContext.Current.Response.Status.Substring(0, 3).Equals("401")) 
            {
                HttpContext.Current.Response.ClearContent();
                HttpContext.Current.Response.Write("<script language='javascript'>self.location='" + VirtualPathUtility.ToAbsolute("~/PublicArea/Index1.aspx") + "';</script>");
            }
        }
    }
}
