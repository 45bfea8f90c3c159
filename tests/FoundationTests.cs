/*
 * Drives the running site through SiteClient to check its first pages. The admin/admin login
 * reaches the licence gate TA_UI_Valid.aspx, and refused logins stay on Index.aspx with a message.
 * A page asked for without a session shows the expiry message. The gate's buttons post back to the
 * login, the error page or the licence pages. Each test opens and disposes its own client, so no
 * session carries over between tests.
 */
using System.Collections.Generic;
using Xunit;

/// <summary>Login, licence gate, landing, error page.</summary>
public class FoundationTests
{
    [Fact]
    public void AdministratorLogsInAndReachesTheLicenceGate()
    {
        using (var web = new SiteClient())
        {
            web.Login("admin", "admin");
            Assert.EndsWith("/TA_UI_Valid.aspx", web.Url.AbsolutePath);
            Assert.Contains("btnLicenseRequest", web.Html);
        }
    }

    /// <summary>
    /// A wrong password only has to put the word "wrong" in the page, while either field left empty
    /// must give the one prompt that names both fields.
    /// </summary>
    [Theory]
    [InlineData("admin", "wrong", "wrong")]
    [InlineData("admin", "", "Enter the user name and the password")]
    [InlineData("", "admin", "Enter the user name and the password")]
    public void ALoginIsRefusedWithAMessage(string user, string password, string message)
    {
        using (var web = new SiteClient())
        {
            web.Login(user, password);
            Assert.EndsWith("/Index.aspx", web.Url.AbsolutePath);
            Assert.Contains(message, web.Html);
        }
    }

    [Fact]
    public void BehindTheGateTheSessionOpensTheLandingPage()
    {
        using (var web = new SiteClient())
        {
            web.Login("admin", "admin");
            web.Get("landing.aspx");
            // The pattern accepts any id ending in Hidden1, so a container prefix before it does
            // not matter, and it needs the value attribute later in the same tag.
            Assert.Matches("id=\"[^\"]*Hidden1\"[^>]*value=\"dd-MMM-yyyy\"", web.Html);
            Assert.Contains("SetAlertMessages('Enter the date.'", web.Html);
        }
    }

    [Fact]
    public void WithoutASessionAPageSendsTheUserToTheLogin()
    {
        using (var web = new SiteClient())
        {
            web.Get("landing.aspx");
            Assert.Contains("Session expired,Please login again!!", web.Html);
        }
    }

    [Fact]
    public void TheGatesCancelReturnsToTheLogin()
    {
        using (var web = new SiteClient())
        {
            web.Login("admin", "admin");
            web.PostBack(eventTarget: "btn_Cancel");
            Assert.EndsWith("/Index.aspx", web.Url.AbsolutePath);
            Assert.Contains("txtUserName", web.Html);
        }
    }

    [Fact]
    public void TheDemoPathStaysClosedWithoutAnInstallsDemoPeriod()
    {
        using (var web = new SiteClient())
        {
            web.Login("admin", "admin");
            web.PostBack(eventTarget: "btnContinueDemoVersion");
            // No demo period is installed: the check fails and the error page reports it.
            Assert.EndsWith("/ErrorPage.aspx", web.Url.AbsolutePath);
            Assert.Contains("TA_UI_Valid.CheckDemo", web.Html);
        }
    }

    /// <summary>
    /// The expected paths keep the space in the folder name as %20 because Uri.AbsolutePath returns
    /// the path escaped.
    /// </summary>
    [Theory]
    [InlineData("btnLicenseRequest", "/System%20Settings/SystemSetting_LicenseRequest.aspx")]
    [InlineData("btnUpdateLicense", "/System%20Settings/SystemSetting_LicenseUpdater.aspx")]
    public void TheGatesLicenceButtonsOpenTheLicencePages(string button, string page)
    {
        using (var web = new SiteClient())
        {
            web.Login("admin", "admin");
            web.PostBack(eventTarget: button);
            Assert.Equal(page, web.Url.AbsolutePath);
        }
    }
}
