/// <summary>Controls of web/Organization Settings/OTRoundoffModify_Remote.aspx.</summary>
public partial class Organization_Settings_OTRoundoffModify_Remote
{
    protected global::System.Web.UI.WebControls.HiddenField hdn_OTRowCount;
}
