using System;
using System.Data;
using System.Resources;
using System.Web.SessionState;

/// <summary>The five left menus that the section landing pages and masters show (masters, transactions, reports, organization and
/// system settings), built into the session from the group's page rights in the form the rights page builds them.</summary>
public static class LeftMenus
{
    public static void Fill(HttpSessionState session)
    {
        ResourceManager rm = new ResourceManager(Convert.ToString(session["Session_ActiveLanguage"]), System.Reflection.Assembly.Load("App_GlobalResources"));
        System.Globalization.CultureInfo ci = System.Threading.Thread.CurrentThread.CurrentCulture;
        string demo = Convert.ToString(session["Demo"]) == "Standard" ? "Standard" : "";
        string[] menus = { "MasterLeftMenu", "TransLeftMenu", "ReportLeftMenu", "OrgLeftMenu", "SystemLeftMenu" };
        string[] headers = { "Menu_Masters", "Menu_Transactions", "Menu_Reports", "Menu_Org_Settings", "Menu_System_Settings" };
        for (int i = 0; i < menus.Length; i++)
        {
            string menu = "<span class='LeftMenuHeader'>" + (i == 3 ? "" : "&nbsp;") + rm.GetString(headers[i], ci) + "</span>";
            foreach (DataRow row in new cls_Common().getUserMenu(i + 1, Convert.ToInt16(session["userGroup_Id"]), demo).Tables[0].Rows)
            {
                string text = rm.GetString(Convert.ToString(row["displayName"]), ci);
                menu += "<a class='leftMenu' href='" + row["path"] + "' title='" + text + " '>" + text + " </a>";
            }
            session[menus[i]] = menu;
        }
    }
}
