/*
 * Drives the site's licence request, update, activation and information pages as its own
 * administrator, then calls Licensing and NodeLocking directly. The state shared between tests is
 * the TA_Tbl_LicenseRequest rows numbered 9371–9379 and the G37t files in web/LicenseFile. The
 * constructor clears both through Dispose before adding the login, and Dispose clears them again
 * afterwards. Several outcomes depend on whether a network is available, so those asserts branch
 * on NetworkInterface.GetIsNetworkAvailable.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;
using static SiteClient;

/// <summary>Licence request, update and information on a site without a licence (the licence server stand-in refuses), then the request records' rules.</summary>
public class LicenceTests : IDisposable
{
    // Files these tests leave in the licence folder start with the tag; request numbers are 9371-9379. They log in as an
    // administrator of their own (g37t, password admin), as one login's newest session alone is let in.
    const string Tag = "G37t";
    /// <summary>
    /// The folder name with its space URL-encoded.
    /// </summary>
    const string Settings = "System%20Settings/";
    /// <summary>
    /// Found once, when the class is first used. If it is missing, every test fails.
    /// </summary>
    static readonly string LicenceFolder = FindLicenceFolder();

    public LicenceTests()
    {
        // Clears leftovers from an interrupted earlier run before the login is added.
        Dispose();
        Db.Scalar("insert into TA_Tbl_Login(Login_Name, Password, Employee_Auto_Id, UserGroup_Id) values('g37t', 'ISMvKXpXpadDiUoOSoAfww==', 1, 1)");
    }

    public void Dispose()
    {
        Db.Scalar("delete from TA_Tbl_LicenseRequest where RequestID between 9371 and 9379; delete from TA_Tbl_Login where Login_Name='g37t'");
        // Only files with the tag are removed, and other licence files are left alone.
        foreach (string file in Directory.GetFiles(LicenceFolder, Tag + "*")) File.Delete(file);
    }

    static string FindLicenceFolder()
    {
        // Walks up from the test binaries' folder toward the root, and the first folder holding
        // web/LicenseFile wins.
        for (var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
            if (Directory.Exists(Path.Combine(dir.FullName, "web", "LicenseFile"))) return Path.Combine(dir.FullName, "web", "LicenseFile");
        throw new DirectoryNotFoundException("web/LicenseFile");
    }

    static SiteClient LoggedIn()
    {
        var web = new SiteClient();
        web.Login("g37t", "admin");
        return web;
    }

    /// <summary>The postback target of a link button with this id.</summary>
    static string Target(SiteClient web, string id) => Regex.Match(web.Html, "([\\w$]*\\$" + id + ")(?:&quot;|'|&#39;)").Groups[1].Value;

    /// <summary>
    /// Posts a request with fixed contact details and the given concurrent user and employee
    /// counts.
    /// </summary>
    static void Request(SiteClient web, string company, string concurrentUsers, string employees)
    {
        web.Get(Settings + "SystemSetting_LicenseRequest.aspx");
        Assert.Contains("Licence Request Generation", web.Html);
        web.PostBack(fields: Fields(web, "txtName", company, "txtAddress1", "1 Main Road", "txtCity", "Kochi", "txtState", "Kerala", "ddlCountry", "India",
            "txtTelephoneNo", "0484 100200", "txtMobileNo", "9800000000", "txtEmailId", "licence@example.com",
            "txtNoOfConcurrentUser", concurrentUsers, "txtNoOfEmployee", employees, "txtNoOfTerminal", "1"), eventTarget: Target(web, "btnGenerateLicenseRequest"));
    }

    /// <summary>
    /// The file goes into the form's file field, whose posted name is looked up with Field.
    /// </summary>
    static void Upload(SiteClient web, string fileName, string content) =>
        web.PostBack(eventTarget: Target(web, "btnUpload"),
            files: new Dictionary<string, (string, byte[])> { { Field(web, "fp_ImportFilePath"), (fileName, Encoding.ASCII.GetBytes(content)) } });

    // ---- Through the running site ----

    [Fact]
    public void FromTheGateALicenceRequestIsSentAndTheLicenceServerRefusesIt()
    {
        using (var web = LoggedIn())
        {
            // A login with no licence lands on the TA_UI_Valid.aspx gate page.
            Assert.EndsWith("/TA_UI_Valid.aspx", web.Url.AbsolutePath);
            Assert.Contains("btnLicenseRequest", web.Html);
            string company = Tag + " Company";
            Request(web, company, "2", "10");
            if (NetworkInterface.GetIsNetworkAvailable())
                Assert.Contains("alert('Unable to send the licence request.')", web.Html);
            else
            {
                // Offline the request is written into the licence folder and downloaded.
                string file = Path.Combine(LicenceFolder, company + ".lrf");
                Assert.True(File.Exists(file));
                Assert.Equal(File.ReadAllText(file), web.Html);
            }
            // In either branch, no request row is stored.
            Assert.Equal(0L, Convert.ToInt64(Db.Scalar("select count(*) from TA_Tbl_LicenseRequest")));
        }
    }

    [Fact]
    public void ALicenceUpdateRefusesAMissingFileAFileThatIsNoLicenceAndAnUnreadableLicence()
    {
        using (var web = LoggedIn())
        {
            web.Get(Settings + "SystemSetting_LicenseUpdater.aspx");
            Assert.Contains("Licence Updater", web.Html);
            // Posting with no file at all asks for one.
            web.PostBack(eventTarget: Target(web, "btnUpload"));
            Assert.Contains("alert('Please browse the licence file.')", web.Html);
            // The .txt name is refused before its content is read, and a .lic name gets past that
            // check.
            Upload(web, "licence.txt", "not a licence");
            Assert.Contains("alert('The selected file is not a licence file.')", web.Html);
            Upload(web, Tag + ".lic", "not a licence");   // the code cannot decrypt it and ends on the error page
            Assert.EndsWith("/ErrorPage.aspx", web.Url.AbsolutePath);
            // No protection row is written in any of these cases.
            Assert.Equal(0L, Convert.ToInt64(Db.Scalar("select count(*) from TA_Tbl_Protection")));
        }
    }

    [Fact]
    public void OnlineActivationOfAPendingRequestIsRefusedByTheLicenceServer()
    {
        using (var web = LoggedIn())
        {
            web.Get(Settings + "SystemSetting_LicenseUpdater.aspx");
            web.PostBack(eventTarget: Target(web, "btnActivation"));
            Assert.DoesNotContain("alert(", web.Html);   // no request sent yet: nothing to activate
            // An empty-result pending request is stored, so a second activation has something to
            // send.
            new Licensing().InsertLicenseResponseData(9371, "", true);
            web.PostBack(eventTarget: Target(web, "btnActivation"));
            Assert.Contains(NetworkInterface.GetIsNetworkAvailable() ? "alert('Your licence request has not been processed yet.')" : "alert('The Internet connection is not available.')", web.Html);
            Assert.Equal(0L, Convert.ToInt64(Db.Scalar("select count(*) from TA_Tbl_Protection")));
        }
    }

    [Fact]
    public void TheRootLicenceUpdaterAsksForTheLicenceFile()
    {
        using (var web = LoggedIn())
        {
            web.Get("LicenseUpdater.aspx");
            // Posts through the named submit button, and the alert names the licence folder's full
            // path.
            web.PostBack(submitButton: "btnLicenseUpdation");
            Assert.Contains("alert('Please place the license file in the following path " + LicenceFolder, web.Html);
        }
    }

    [Fact]
    public void TheLicenceInformationShowsNoLicenceAndRefusesAnUnreadableOne()
    {
        using (var web = LoggedIn())
        {
            web.Get(Settings + "SystemSetting_ViewLicenseInfo.aspx");
            Assert.Contains("Licence Information", web.Html);
            // With no licence, every information box is empty.
            var values = SiteClient.FormValues(web.Html);
            foreach (string box in new[] { "txtNoConcurrentUser", "txtNoEmployee", "txtNoOfTerminal", "txtLicGenDate", "txtExpiryDate" })
                Assert.Equal("", values[Field(web, box)]);
            Assert.DoesNotContain("alert(", web.Html);
            // An unreadable .lic in the folder makes the page alert, and Dispose removes the file.
            File.WriteAllText(Path.Combine(LicenceFolder, Tag + ".lic"), "not a licence");
            web.Get(Settings + "SystemSetting_ViewLicenseInfo.aspx");
            Assert.Contains("alert('The licence information is not correct.')", web.Html);
        }
    }

    [Fact]
    public void MoreConcurrentUsersThanEmployeesSendNoRequest()
    {
        using (var web = LoggedIn())
        {
            // 11 concurrent users against 10 employees gives no alert and writes no request file.
            Request(web, Tag + " Company", "11", "10");
            Assert.DoesNotContain("alert(", web.Html);
            Assert.Empty(Directory.GetFiles(LicenceFolder, Tag + "*"));
        }
    }

    // ---- Business rules ----

    [Fact]
    public void TheNewestPendingRequestIsActivatedAndTheNewestOfAllReactivated()
    {
        var licensing = new Licensing();
        licensing.InsertLicenseResponseData(9371, "02FC00000001", true);
        licensing.InsertLicenseResponseData(9372, "02FC00000001", true);
        // The newest pending request, 9372, comes first.
        Assert.Equal(9372L, Convert.ToInt64(licensing.SelectLicenseRequestID().Tables[0].Rows[0]["RequestID"]));
        // Passing false ends 9372's pending state, so 9371 becomes the newest pending request.
        licensing.UpdateResponseDetails(9372, false);
        Assert.Equal(9371L, Convert.ToInt64(licensing.SelectLicenseRequestID().Tables[0].Rows[0]["RequestID"]));
        // Reactivation looks at all requests, so 9372 is still the newest.
        Assert.Equal(9372L, Convert.ToInt64(licensing.SelectLicenseRequestIDReactivation().Tables[0].Rows[0]["RequestID"]));
        licensing.UpdateResponseDetails(9371, false);
        // With both requests no longer pending, nothing is left to activate.
        Assert.Empty(licensing.SelectLicenseRequestID().Tables[0].Rows.Cast<DataRow>());
    }

    [Fact]
    public void OnlyAPendingRequestCarriesTheServersAnswer()
    {
        var licensing = new Licensing();
        licensing.InsertLicenseResponseData(9373, "", true);
        // A pending request carries its Result column, empty at first and later the text the
        // server wrote.
        Assert.Equal("", licensing.SelectLICPendingForwardedRecords().Tables[0].Rows[0]["Result"]);
        Db.Scalar("update TA_Tbl_LicenseRequest set Result='Awaiting approval' where RequestID=9373");
        Assert.Equal("Awaiting approval", licensing.SelectLICPendingForwardedRecords().Tables[0].Rows[0]["Result"]);
        licensing.UpdateResponseDetails(9373, false);
        // Once the request is no longer pending, it drops out of the pending list.
        Assert.Empty(licensing.SelectLICPendingForwardedRecords().Tables[0].Rows.Cast<DataRow>());
    }

    [Fact]
    public void ALicenceAddressMatchesOnlyAnAdapterOfThisMachine()
    {
        // Takes the first adapter with a non-empty physical address, and throws if there is none.
        string own = NetworkInterface.GetAllNetworkInterfaces().Select(n => n.GetPhysicalAddress().ToString()).First(a => a != "");
        var node = new NodeLocking();
        Assert.Equal(own, node.VerifyMACAddress(own));
        // An address not on this machine is not echoed back.
        Assert.NotEqual("0000000000AA", node.VerifyMACAddress("0000000000AA"));
    }
}
