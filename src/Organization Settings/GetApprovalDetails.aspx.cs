/*
 * Sends one of two plain-text replies from a single page. When the form has a DomainName, it tests
 * a directory logon: it binds to LDAP with the posted user and password, searches for that
 * account, and writes either "Success" or the exception text. Otherwise, a CompanyID in the query
 * string reads that company's approval settings through ShiftEvenData and writes eight true/false
 * flags, each led by "$", or "Fail" when no settings row comes back. Each branch ends the response
 * itself, and a request carrying neither value passes through Page_Load without writing anything.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Globalization;
using System.DirectoryServices;
using System.Security.Authentication;

using Common;
using DatabaseAccessLayer;

public partial class Organization_Settings_GetApprovalDetails : Base.BasePage, System.Web.SessionState.IRequiresSessionState
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    /// <summary>
    /// Data access object whose SelectApprovalSettings supplies the row that getApprovalDetails
    /// turns into flags.
    /// </summary>
    ShiftEvenData objShift = new ShiftEvenData();
    int CompanyID;
    /// <summary>
    /// getApprovalDetails appends to this field and never resets it, so it starts empty for each
    /// new page instance.
    /// </summary>
    string ConcatenateString = string.Empty;
    ResourceManager rm;
    CultureInfo ci;
    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)this.Context.ApplicationInstance; }
    }
    protected override void Page_Load(object sender, EventArgs e)
    {
        GC.Collect();
        base.Page_Load(sender, e);
        string StrActiveLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The resource base name is whatever language name the session holds, looked up in the
        // App_GlobalResources assembly.
        rm = new ResourceManager(StrActiveLanguage, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        // The DomainName branch is checked first, so a request carrying both values never reaches
        // the CompanyID branch.
        if (Request.Form["DomainName"] != null && Request.Form["DomainName"] != "")
        {
            // Only a group with the view right on the settings page (51), whose check this is, reaches the directory.
            if (!CheckPages(51)) return;
            string ldapPath = "";
            string DomainName = "";
            string Password = "";

            DomainName = Convert.ToString(Request.Form["DomainName"]);
            ldapPath = Convert.ToString(Request.Form["User"]);
            Password = Convert.ToString(Request.Form["Password"]);

            try
            {
                DirectoryEntry adsEntry = new DirectoryEntry();
                DirectorySearcher adsSearcher = new System.DirectoryServices.DirectorySearcher();

                // Building the entry does not contact the server yet. The bind with these
                // credentials happens when FindAll runs, so a wrong password or an unreachable
                // domain surfaces as the exception caught below.
                adsEntry = new DirectoryEntry("LDAP://" + DomainName, ldapPath, Password);
                // The posted user name also serves as the search key. It is escaped so that
                // characters such as '*' or ')' match literally instead of changing the filter.
                adsSearcher = new DirectorySearcher(adsEntry, "(&(SAMAccountName=" + EscapeLdapFilter(ldapPath) + ")(objectClass=user)(objectCategory=person))");
                SearchResultCollection results = adsSearcher.FindAll();
                // The results are never read. "Success" only means the bind and search did not
                // throw, even when no account matched.
                Response.Write("Success");
            }
            catch (Exception exp)
            {
                // The exception message itself is the reply. Response.End throws
                // ThreadAbortException, so nothing after this point runs.
                Response.Write(exp.Message.ToString());
                Response.End();
            }
            // This call sits outside the try, so the abort it raises is not caught by the
            // catch-all, which would otherwise append the abort's message to "Success".
            Response.End();
        }
        else if (Request.QueryString["CompanyID"] != null && Request.QueryString["CompanyID"] != "")
        {
            string Result = string.Empty;
            // A non-numeric CompanyID makes Convert.ToInt32 throw a FormatException, which this
            // method does not catch.
            Result = getApprovalDetails(Convert.ToInt32(Request.QueryString["CompanyID"]));
            Response.Write(Result);
            Response.End();
        }
    }

    /// <summary>
    /// Replaces each filter metacharacter with a backslash and its two-digit hex code and copies
    /// every other character unchanged. For example, "a*b(c)" becomes "a\2ab\28c\29". A null or
    /// empty input returns an empty string.
    /// </summary>
    private static string EscapeLdapFilter(string value)
    {
        if (string.IsNullOrEmpty(value))
            return string.Empty;
        StringBuilder escaped = new StringBuilder();
        foreach (char ch in value)
        {
            switch (ch)
            {
                case '\\': escaped.Append("\\5c"); break;
                case '*': escaped.Append("\\2a"); break;
                case '(': escaped.Append("\\28"); break;
                case ')': escaped.Append("\\29"); break;
                case '\0': escaped.Append("\\00"); break;
                default: escaped.Append(ch); break;
            }
        }
        return escaped.ToString();
    }

    protected string getApprovalDetails(int CompanyID)
    {
        // Discards anything already buffered so the reply holds only the flags or "Fail".
        Response.Clear();
        DataSet dsApproval = new DataSet();
        dsApproval = objShift.SelectApprovalSettings(CompanyID);
        if (dsApproval != null)
        {
            if (dsApproval.Tables.Count > 0)
            {
                if (dsApproval.Tables[0].Rows.Count > 0)
                {
                    // Only the first row is read. The flags follow a fixed order: Pattern, Roster,
                    // ManualEntry, LeaveSanction, ODEntry, PermissionSanction, OTApproval,
                    // Approval. For example, a row with Roster false and all others true gives
                    // "$true$false$true$true$true$true$true$true", and splitting that on '$'
                    // yields an empty first element.
                    if(Convert.ToBoolean(dsApproval.Tables[0].Rows[0]["Pattern"]))
                    {
                        ConcatenateString = ConcatenateString + "$true";
                    }
                    else{
                          ConcatenateString = ConcatenateString + "$false";
                    }

                     if(Convert.ToBoolean(dsApproval.Tables[0].Rows[0]["Roster"]))
                    {
                        ConcatenateString = ConcatenateString + "$true";
                    }
                    else{
                         ConcatenateString = ConcatenateString + "$false";
                    }

                      if(Convert.ToBoolean(dsApproval.Tables[0].Rows[0]["ManualEntry"]))
                    {
                          ConcatenateString = ConcatenateString + "$true";
                    }
                    else{
                          ConcatenateString = ConcatenateString + "$false";
                    }

                      if(Convert.ToBoolean(dsApproval.Tables[0].Rows[0]["LeaveSanction"]))
                    {
                          ConcatenateString = ConcatenateString + "$true";
                    }
                    else{
                          ConcatenateString = ConcatenateString + "$false";
                    }

                      if(Convert.ToBoolean(dsApproval.Tables[0].Rows[0]["ODEntry"]))
                    {
                          ConcatenateString = ConcatenateString + "$true";
                    }
                    else{
                          ConcatenateString = ConcatenateString + "$false";
                    }

                      if(Convert.ToBoolean(dsApproval.Tables[0].Rows[0]["PermissionSanction"]))
                    {
                          ConcatenateString = ConcatenateString + "$true";
                    }
                    else{
                          ConcatenateString = ConcatenateString + "$false";
                    }

                      if(Convert.ToBoolean(dsApproval.Tables[0].Rows[0]["OTApproval"]))
                    {
                          ConcatenateString = ConcatenateString + "$true";
                    }
                    else{
                          ConcatenateString = ConcatenateString + "$false";
                    }

                      if(Convert.ToBoolean(dsApproval.Tables[0].Rows[0]["Approval"]))
                    {
                          ConcatenateString = ConcatenateString + "$true";
                    }
                    else{
                          ConcatenateString = ConcatenateString + "$false";
                    }
                }
                else
                {
                    // Response.End throws ThreadAbortException, so this "Fail" reply is final and
                    // control never returns to Page_Load.
                    Response.Clear();
                    Response.Write("Fail");
                    Response.End();
                }
            }
            else
            {
                Response.Clear();
                Response.Write("Fail");
                Response.End();
            }
        }
        else
        {
            Response.Clear();
            Response.Write("Fail");
            Response.End();
        }
        dsApproval.Clear();
        dsApproval.Dispose();
        // This line is reached only when a settings row was found, so the result always holds
        // exactly eight flags.
        return ConcatenateString;
    }

}
