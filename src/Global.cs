using System.Web;

/// <summary>The application class's base: ASP.global_asax (part 055) adds the error and end-request handlers.</summary>
public class Global : HttpApplication
{
}
