using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class System_Settings_ExportData_FieldName
{
    protected HtmlGenericControl htmlExportField;
    protected HtmlLink stylebootstrap;
    protected HtmlLink stylefontawesome;
    protected HtmlLink styleAdminLTE;
    protected HtmlLink stylecustom;
    protected HtmlLink stylefonts;
    protected HtmlLink styleselect2;
    protected Label lbl_Header;
    protected Label lblCompany;
    protected DropDownList ddlCompany;
    protected Label lblDateFormat;
    protected DropDownList ddlDateFormat;
    protected Label lblTimeFormat;
    protected DropDownList ddlTimeFormat;
    protected Label lblDateTimeFormat;
    protected DropDownList ddlDateTimeFormat;
    protected Label lblXMLTag;
    protected Label lblRootName;
    protected TextBox txtRootName;
    protected Label lblFirstChildName;
    protected TextBox txtFirstChildName;
    protected GridView gvFieldData;
    protected LinkButton btnSave;
    protected LinkButton btnCancel;
}
