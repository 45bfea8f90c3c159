using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace SiteControls
{
    /// <summary>A stylesheet link written with its href as the code sets it: masters at the site root name theirs one folder up ("../bootstrap/..."), which HtmlLink can't resolve from the root.</summary>
    public class PlainLink : HtmlLink
    {
        protected override void Render(HtmlTextWriter writer)
        {
            string href = Href;
            Attributes.Remove("href");
            writer.WriteBeginTag("link");
            writer.WriteAttribute("id", ClientID);
            if (href.Length > 0) writer.WriteAttribute("href", href);
            Attributes.Render(writer);
            writer.Write(HtmlTextWriter.SelfClosingTagEnd);
        }
    }
}
