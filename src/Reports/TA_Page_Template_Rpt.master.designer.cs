public partial class Reports_TA_Page_Template_Rpt
{
    protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
    protected global::System.Web.UI.HtmlControls.HtmlLink menuStyle;
    protected global::System.Web.UI.HtmlControls.HtmlLink Calenderstyle;
    protected global::System.Web.UI.HtmlControls.HtmlLink fontstyle;
    protected global::System.Web.UI.HtmlControls.HtmlLink Progressstyle;
    protected global::System.Web.UI.HtmlControls.HtmlLink anytimestyle;
    protected global::System.Web.UI.HtmlControls.HtmlLink anytimeProtoTypestyle;
    protected global::System.Web.UI.HtmlControls.HtmlLink stylesheetstyle;
    protected global::System.Web.UI.HtmlControls.HtmlLink autocompletestyle;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}
