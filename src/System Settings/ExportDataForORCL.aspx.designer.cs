using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class System_Settings_ExportDataForORCL
{
    protected Label lblHeader_ExportData;
    protected SiteMapPath site;
    protected HtmlGenericControl iframePopup;
    protected Label lbl_IndicatesMandatoryFields;
    protected Label lblCompany;
    protected DropDownList ddlCompany;
    protected RequiredFieldValidator RequiredFieldValidator2;
    protected Label lblDuration;
    protected DropDownList ddlDuration;
    protected RequiredFieldValidator RequiredFieldValidator8;
    protected Label lblOption;
    protected RadioButtonList rbOption;
    protected HiddenField hdnSelectedOption;
    protected Label lblDataType;
    protected RadioButtonList rblMonthDateWise;
    protected HiddenField hdnSelectedDataType;
    protected Label lblConfiguration;
    protected LinkButton lnkCustomFields;
    protected RadioButton rbExportToXLS;
    protected RadioButton rbExportToCSV;
    protected RadioButton rbExportToXML;
    protected RadioButton rbFTPYes;
    protected RadioButton rbFTPNo;
    protected HtmlInputHidden hdn_SelectedFieldNames;
    protected Label lbl_FieldList;
    protected ListBox lst_PayrollFieldList;
    protected ImageButton btn_RemoveAll;
    protected ImageButton btn_Remove;
    protected ImageButton btn_Add;
    protected ImageButton btn_AddAll;
    protected Label lbl_SelectedFieldList;
    protected ListBox lst_PayrollSelectedFieldList;
    protected LinkButton btn_Export;
}
