/*
 * Checks, through the running site, that a login whose group may view only a few pages is sent
 * from a page it lacks the right to onward to that section's landing page. It also checks that the
 * landing page's left menu lists only the pages the group may view. The constructor runs Dispose
 * before inserting, and Dispose finds the rows by login name and group name, because the group id
 * comes from last_insert_id and changes from run to run.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The section landing pages that the pages send a group without the page's right to, with the section's left menu built from the group's rights.</summary>
public class SectionLandingTests : IDisposable
{
    // A group of its own with the view right on the religion list (229), leave application (22), year setting (50) and change password (54) only.
    public SectionLandingTests()
    {
        Dispose();
        // The new group's id is read back with last_insert_id in the same command, so the rights
        // and the login inserted next can point at it.
        int group = Convert.ToInt32(Db.Scalar("insert into TA_Tbl_UserGroup(GroupName) values('H01t group'); select last_insert_id()"));
        // The password goes through Index.PasswordHash so that web.Login with "admin" is accepted;
        // the login is tied to employee 1 and to the new group.
        Db.Scalar("insert into TA_Tbl_UserRights(UserGroup_Id, Page_Id, viewPrv) values(@G, 229, 1), (@G, 22, 1), (@G, 50, 1), (@G, 54, 1); " +
            "insert into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('h01t', @P, 1, @G)", ("@G", group), ("@P", Index.PasswordHash("admin")));
    }

    /// <summary>
    /// The rights are removed through a join on the group name before the group itself, since no
    /// group id is kept between runs.
    /// </summary>
    public void Dispose() => Db.Scalar("delete from TA_Tbl_Login where Login_Name='h01t'; " +
        "delete r from TA_Tbl_UserRights r join TA_Tbl_UserGroup g on g.UserGroup_Id=r.UserGroup_Id where g.GroupName='H01t group'; delete from TA_Tbl_UserGroup where GroupName='H01t group'");

    /// <summary>
    /// Returns the inner HTML of a user control's left menu div, or an empty string when the page
    /// has none. The optional ctl00_ prefix, letters and underscore cover the placeholder part of
    /// the control id, and the lazy match stops at the first closing div.
    /// </summary>
    static string Menu(SiteClient web, string control) => Regex.Match(web.Html, "<div id=\"ctl00_[A-Za-z]*_?" + control + "_mnu\">(.*?)</div>", RegexOptions.Singleline).Groups[1].Value;

    [Fact]
    public void APageWithoutTheRightOpensItsSectionLandingPageWhoseLeftMenuLinkOpensItsPage()
    {
        using (var web = new SiteClient())
        {
            web.Login("h01t", "admin");
            // The organization master builds the left menus again from the group's rights.
            web.Get("Organization Settings/OrganizationLandingPage.aspx");
            // Year setting (50) is in the group's rights and the shift setting page is not, so the
            // menu holds one link and not the other.
            Assert.Contains("href='../Organization Settings/Organization_YearSetting.aspx'", Menu(web, "TA_uc_OrganizationLeft1"));
            Assert.DoesNotContain("Organization_ShiftSetting.aspx", Menu(web, "TA_uc_OrganizationLeft1"));

            // Leave permission isn't in the group's rights, so the request ends on the
            // transactions landing page, whose menu still offers leave application (22).
            web.Get("Transactions/TA_UI_Transactions_LeavePermission.aspx");
            Assert.EndsWith("/Transactions/TransactionLandingPage.aspx", web.Url.AbsolutePath);
            Assert.Contains("href='../Transactions/TA_UI_Transactions_LeaveApplication.aspx'", Menu(web, "TA_uc_TransactionLeft1"));

            web.Get("System Settings/System_DateTimeFormat.aspx");
            // Uri.AbsolutePath keeps the space of the folder name encoded as %20.
            Assert.EndsWith("/System%20Settings/SystemLandingPage.aspx", web.Url.AbsolutePath);
            Assert.Contains("href='../System Settings/System_ChangePassword.aspx'", Menu(web, "TA_uc_SystemLeft1"));

            web.Get("Masters/TA_UI_Master_GradeList.aspx");
            Assert.EndsWith("/Masters/MasterLandingPage.aspx", web.Url.AbsolutePath);
            string menu = Menu(web, "TA_uc_Left1");
            Assert.Contains("<span class='LeftMenuHeader'>&nbsp;Masters</span>", menu);
            Assert.DoesNotContain("TA_UI_Master_GradeList.aspx", menu);
            // The relative href of the religion list (229) is resolved against the landing page's
            // URL, as a browser would, and followed.
            web.Get(new Uri(web.Url, Regex.Match(menu, "href='([^']*TA_UI_Master_ReligionList.aspx)'").Groups[1].Value).ToString());
            Assert.EndsWith("/Masters/TA_UI_Master_ReligionList.aspx", web.Url.AbsolutePath);
            // Besides the address, the returned HTML must hold gvReligion, so the page itself
            // rendered rather than another redirect.
            Assert.Contains("gvReligion", web.Html);
        }
    }
}
