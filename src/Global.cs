using System;
using System.Collections.Specialized;
using System.Reflection;
using System.Web;

/// <summary>The application class's base: ASP.global_asax adds the error and end-request handlers.</summary>
public class Global : HttpApplication
{
    public override void Init()
    {
        base.Init();
        BeginRequest += MendPreviousPage;
        BeginRequest += MendDesignators;
        // The data export writes its files here before it sends them (the folder is not kept in the tree).
        System.IO.Directory.CreateDirectory(System.IO.Path.Combine(HttpRuntime.AppDomainAppPath, "System Settings", "Download"));
    }

    /// <summary>Mono's en-GB writes "am"/"pm" where Windows' writes "AM"/"PM", and the shift pages read "AM"/"PM" from their "hh:mm tt" times:
    /// the request's culture gets Windows' designators.</summary>
    void MendDesignators(object sender, EventArgs e)
    {
        System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
        if (culture.DateTimeFormat.AMDesignator == "am")
        {
            culture = (System.Globalization.CultureInfo)culture.Clone();
            culture.DateTimeFormat.AMDesignator = "AM";
            culture.DateTimeFormat.PMDesignator = "PM";
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;
        }
    }

    /// <summary>Mono writes a validating postback's own address (__PREVIOUSPAGE) URL-encoded, then takes it for another page's where
    /// the path has a space ("System Settings/"), and the postback is lost: the field gets the page's path back as Mono compares it.</summary>
    void MendPreviousPage(object sender, EventArgs e)
    {
        HttpRequest request = Context.Request;
        if (request.HttpMethod != "POST" || request.FilePath.IndexOf(' ') < 0) return;
        NameValueCollection form = request.Form;
        string previous = form["__PREVIOUSPAGE"];
        if (previous == null || previous == request.FilePath || HttpUtility.UrlDecode(previous) != request.FilePath) return;
        PropertyInfo readOnly = typeof(NameObjectCollectionBase).GetProperty("IsReadOnly", BindingFlags.NonPublic | BindingFlags.Instance);
        readOnly.SetValue(form, false);
        form["__PREVIOUSPAGE"] = request.FilePath;
        readOnly.SetValue(form, true);
    }
}
