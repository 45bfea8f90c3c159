// Stand-in for AjaxControlToolkit's extenders as this program uses them: pages declare a
// ModalPopupExtender (popupProgress), AutoCompleteExtenders on employee id/name/card text boxes
// (the code sets TargetControlID; the service is AutoCompleteExtender.asmx) and a MaskedEditExtender.
// Plain server controls: the target control renders as it is, the extender adds at most a small script.
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    public abstract class ExtenderBase : Control
    {
        public string TargetControlID { get; set; }

        protected string ClientIdOf(string id)
        {
            Control c = string.IsNullOrEmpty(id) ? null : (NamingContainer ?? Page).FindControl(id);
            return c == null ? id : c.ClientID;
        }

        protected static string Js(string s)
        {
            return HttpUtility.JavaScriptStringEncode(s ?? "");
        }
    }

    // The popup panel stays hidden until Show() on the server or a click on the target control.
    public class ModalPopupExtender : ExtenderBase
    {
        public string PopupControlID { get; set; }

        bool Shown
        {
            get { return ViewState["Shown"] is bool && (bool)ViewState["Shown"]; }
            set { ViewState["Shown"] = value; }
        }

        public void Show() { Shown = true; }
        public void Hide() { Shown = false; }

        protected override void OnPreRender(System.EventArgs e)
        {
            base.OnPreRender(e);
            Control popup = string.IsNullOrEmpty(PopupControlID) ? null : (NamingContainer ?? Page).FindControl(PopupControlID);
            var css = popup is WebControl ? ((WebControl)popup).Style : popup is System.Web.UI.HtmlControls.HtmlControl ? ((System.Web.UI.HtmlControls.HtmlControl)popup).Style : null;
            if (css == null) return;
            if (Shown) css.Remove("display"); else css["display"] = "none";
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (string.IsNullOrEmpty(TargetControlID) || string.IsNullOrEmpty(PopupControlID)) return;
            writer.Write("<script type=\"text/javascript\">(function(){var t=document.getElementById('" + Js(ClientIdOf(TargetControlID))
                + "');if(t)t.addEventListener('click',function(){var p=document.getElementById('" + Js(ClientIdOf(PopupControlID))
                + "');if(p)p.style.display='';});})();</script>");
        }
    }

    // Asks the page's script service (ServicePath/ServiceMethod with prefixText and count) as the user
    // types and offers the answers through an HTML datalist on the target text box.
    public class AutoCompleteExtender : ExtenderBase
    {
        public string ServicePath { get; set; }
        public string ServiceMethod { get; set; }
        public int MinimumPrefixLength { get; set; } = 1;
        public int CompletionSetCount { get; set; } = 10;

        protected override void Render(HtmlTextWriter writer)
        {
            if (string.IsNullOrEmpty(TargetControlID) || string.IsNullOrEmpty(ServiceMethod)) return;
            string url = (string.IsNullOrEmpty(ServicePath) ? Page.Request.Path : ResolveUrl(ServicePath)) + "/" + ServiceMethod;
            string list = ClientID + "_list";
            writer.Write("<datalist id=\"" + list + "\"></datalist><script type=\"text/javascript\">(function(){var t=document.getElementById('"
                + Js(ClientIdOf(TargetControlID)) + "');if(!t)return;t.setAttribute('list','" + list + "');t.setAttribute('autocomplete','off');"
                + "t.addEventListener('input',function(){if(t.value.length<" + MinimumPrefixLength + ")return;var x=new XMLHttpRequest();"
                + "x.open('POST','" + Js(url) + "');x.setRequestHeader('Content-Type','application/json; charset=utf-8');"
                + "x.onload=function(){if(x.status!=200)return;var r=JSON.parse(x.responseText);r=r&&r.d!==undefined?r.d:r;"
                + "var l=document.getElementById('" + list + "');l.innerHTML='';(r||[]).forEach(function(v){var o=document.createElement('option');o.value=v;l.appendChild(o);});};"
                + "x.send(JSON.stringify({prefixText:t.value,count:" + CompletionSetCount + "}));});})();</script>");
        }
    }

    // Input masks are not enforced: the target text box takes plain input.
    public class MaskedEditExtender : ExtenderBase
    {
    }
}
