using System.Web;

/// <summary>Marks an export as sent: a cookie (named after the export, holding the user) that the page's script can wait for to hide its progress sign.</summary>
public class Export_SetCookie
{
    public void SetCookie(string empAutoId, string exportName)
    {
        HttpContext.Current.Response.Cookies.Add(new HttpCookie(exportName, empAutoId) { Path = "/" });
    }
}
