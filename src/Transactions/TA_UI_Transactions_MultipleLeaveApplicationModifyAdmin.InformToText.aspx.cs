/*
 * Joins the texts of the selected items in lstInformTo with "; ", and enables that list only while
 * rbtnSelectedRecipients is checked.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BusinessAccessLayer;
using System.Data.SqlClient;
using System.Data.OleDb;

public partial class Transactions_TA_UI_Transactions_MultipleLeaveApplicationModifyAdmin : Base.BasePage, System.Web.SessionState.IRequiresSessionState
{
    private string GetSelectedInformToText()
    {
        string selectedText = string.Empty;

        lstInformTo.Enabled = rbtnSelectedRecipients.Checked;


        for (int i = 0; i < lstInformTo.Items.Count; i++)
        {
            // The separator is added only once text exists, so selecting A and C out of A, B, C
            // gives "A; C", and no selection returns an empty string.
            selectedText = lstInformTo.Items[i].Selected ? selectedText + (selectedText == string.Empty ? string.Empty : "; ") + lstInformTo.Items[i].Text : selectedText;
        }

        return selectedText;
    }
}
