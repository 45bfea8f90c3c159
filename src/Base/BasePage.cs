/*
 * Base class for the web pages. On every load it stops the response and sends the browser to the
 * login page when the session holds no user. It also gives derived pages an access check against
 * group rights, a lookup of the company above an employee through the organization tree, a
 * cache-wide logout and alert helpers. All alert helpers go through StartupScript with the one key
 * "Alert", so a second script registered with that key on the same page type in a request is
 * ignored.
 */
using System;
using System.Web;
using System.Resources;

namespace Base
{
    public class BasePage : System.Web.UI.Page
    {
        /// <summary>The page's resource strings, for pages that set it without declaring their own.</summary>
        protected ResourceManager rm;

        /// <summary>The request's profile, as the compiled page classes give it.</summary>
        protected System.Web.Profile.ProfileBase Profile { get { return Context.Profile; } }

        /// <summary>The application object, as the compiled page classes give it.</summary>
        protected HttpApplication ApplicationInstance { get { return Context.ApplicationInstance; } }

        /// <summary>Access check: a group without the view right on the page (0: no page named) goes back to the landing page (false).</summary>
        protected bool CheckPages(int pageId)
        {
            // A missing userGroup_Id converts to 0. The check passes only if checkRights returns
            // at least one row for this page, group and right. Pass 0 to skip the check entirely.
            if (pageId != 0 && new Cls_CheckUser().checkRights(pageId, Convert.ToInt32(Session["userGroup_Id"]), "viewPrv").Tables[0].Rows.Count == 0)
            {
                Response.Redirect("~/landing.aspx");
                // When false comes back, a redirect has already been issued, so the caller should
                // do no further work.
                return false;
            }
            return true;
        }

        /// <summary>The company (top organization level) of an employee's unit; 0 when the employee has none.</summary>
        protected int GetCompanyId(int employeeId)
        {
            // The recursive query climbs from the employee's level through Parent_Id until it
            // reaches the level whose parent is null or 0. For example, level 7 has parent 3, and
            // level 3 has parent 0, so the result is 3. An unknown employee, or one without a
            // level, yields no top row, and ifnull turns that into 0.
            return Convert.ToInt32(DataAccessLayer.DBHelper.ExecuteScalar("with recursive up as (select l.Level_Id, l.Parent_Id from TA_Tbl_OrgLevel l join TA_Tbl_Employee e on e.Level_Id=l.Level_Id " +
                "where e.Employee_Auto_Id=@Emp union all select l.Level_Id, l.Parent_Id from TA_Tbl_OrgLevel l join up on l.Level_Id=up.Parent_Id) select ifnull((select Level_Id from up where ifnull(Parent_Id,0)=0 limit 1),0)", "@Emp", employeeId));
        }

        protected virtual void Page_Load(object sender, EventArgs e)
        {
            // The flag lets the response end outside the try. Otherwise the catch would receive
            // the end of the request and write it into the page.
            bool sessionExpired = false;
            try
            {

                // Session is null on pages that do not take session state, and those pages skip
                // the login check.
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
                // Ending here sends only the alert script, so the derived page's load code and
                // controls never run for a request without a logged-in user.
                Response.End();
            }
        }

        /// <summary>Registers a startup script: through the ScriptManager in a partial update, else on the page (Mono's ScriptManager writes nothing when the page has none).</summary>
        void StartupScript(string script)
        {
            System.Web.UI.ScriptManager manager = System.Web.UI.ScriptManager.GetCurrent(this);
            // During a partial postback only scripts registered through the ScriptManager reach
            // the browser, so the route depends on IsInAsyncPostBack.
            if (manager != null && manager.IsInAsyncPostBack)
                System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "Alert", script, false);
            else
                ClientScript.RegisterStartupScript(GetType(), "Alert", script, false);
        }

        /// <summary>Ends every login (the login marks in the cache, all but the active year setting), so that each user logs in again.</summary>
        public void LogoutUsers()
        {
            // The keys are gathered first so that the cache is not changed while it is being
            // enumerated.
            System.Collections.Generic.List<string> keys = new System.Collections.Generic.List<string>();
            foreach (System.Collections.DictionaryEntry entry in HttpRuntime.Cache)
                if (Convert.ToString(entry.Key) != "ActiveYearSetting") keys.Add(Convert.ToString(entry.Key));
            foreach (string key in keys) HttpRuntime.Cache.Remove(key);
        }

        /// <summary>Shows a message box when the page loads.</summary>
        protected void Message(string messageContent)
        {
            // The text sits between single quotes without escaping, so a quote in it ends the
            // JavaScript string.
            StartupScript("<script language='javascript' type='text/javascript'>alert('" + messageContent + "');</script>");
        }

        /// <summary>Shows a message box, then opens another page.</summary>
        protected void MessageWithRedirect(string messageContent, string toPage)
        {
            StartupScript("<script language='javascript' type='text/javascript'>alert('" + messageContent + "');location.href='" + toPage + "';</script>");
        }

        /// <summary>Shows a message box, then closes the report popup (the modal that holds it, else the window).</summary>
        protected void MessagewithClose(string messageContent)
        {
            // parent!==window holds when the page runs inside a frame, and parent.$ requires
            // jQuery in that parent before its modal can be hidden.
            StartupScript("<script language='javascript' type='text/javascript'>alert('" + messageContent + "');if(parent!==window&&parent.$)parent.$('#myModalReport').modal('hide');else window.close();</script>");
        }

        /// <summary>Shows a message box, then replaces this page in the history by another.</summary>
        protected void MessageWithReplace(string messageContent, string toPage)
        {
            // location.replace leaves no history entry, so Back skips this page.
            StartupScript("<script language='javascript' type='text/javascript'>alert('" + messageContent + "');location.replace('" + toPage + "');</script>");
        }
    }
}
