/*
 * Shows and saves the FTP settings used for data export. On first load it fills the address, user
 * name, password and port boxes from the first stored configuration row. On save it checks that
 * the address can form an FTP request, then stores the values with the password encrypted and
 * closes the window through a startup script.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Resources;
using System.Globalization;
using System.Threading;
using System.Reflection;

using DataAccessLayer;
using BusinessAccessLayer;

public partial class Transactions_ExportData_FTPConfigurationForORCL : System.Web.UI.Page
{
    ExportData objExportData = new ExportData();
    ResourceManager rm;
    CultureInfo ci;
    string strSetAlert;

    protected void Page_Load(object sender, EventArgs e)
    {
        string sLanguage = System.Convert.ToString(Session["Session_ActiveLanguage"]);
        // The resource set is named by the session's language, so the alert text follows the
        // user's chosen language; it is rebuilt on every request before anything uses it.
        rm = new ResourceManager(sLanguage, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        // Filling only on the first load keeps a postback from overwriting the user's edits before
        // btnSave_Click reads them.
        if (!IsPostBack)
        {
            #region MaximumLengthValidation

            strSetAlert = "<script language='javascript'>";
            strSetAlert = strSetAlert + "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
            strSetAlert = strSetAlert + "</script>";
            Page.RegisterStartupScript("MaxLengthh", strSetAlert);
            #endregion
            DataSet dtFTPConfiguration = new DataSet();

            dtFTPConfiguration = objExportData.SelectFTPConfiguration();
            // With no stored row the boxes stay empty, ready for a first configuration.
            if (dtFTPConfiguration.Tables[0].Rows.Count > 0)
            {
                txtAddress.Text = dtFTPConfiguration.Tables[0].Rows[0]["Address"].ToString();
                txtUserName.Text = dtFTPConfiguration.Tables[0].Rows[0]["UserName"].ToString();
                txtPassword.Text = dtFTPConfiguration.Tables[0].Rows[0]["Password"].ToString();
                txtPort.Text = dtFTPConfiguration.Tables[0].Rows[0]["Port"].ToString();
            }
        }
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        System.Net.FtpWebRequest request;
        try
        {
            // The request is only built, never sent, so this catches just a malformed URI or a
            // non-FTP scheme, not a wrong host or credentials.
            request = (System.Net.FtpWebRequest)System.Net.FtpWebRequest.Create(new Uri(txtAddress.Text.Trim()));
            request.Credentials = new System.Net.NetworkCredential(txtUserName.Text.Trim(), txtPassword.Text.Trim());
            request.KeepAlive = false;
        }
        catch (Exception ex)
        {
            strSetAlert = "<script language='javascript'>";
            strSetAlert = strSetAlert + "alert('Incorrect Configuration');";
            strSetAlert = strSetAlert + " </script>";
            Page.RegisterStartupScript("FTP configuration", strSetAlert);
            return;
        }

        // The port is saved as typed and is never part of the check above.
        objExportData.InsertUpdateFTPConfiguration(txtAddress.Text.Trim(), txtUserName.Text.Trim(), Cryptographys.Cryptography.Encrypt(txtPassword.Text.Trim(), "Password"), txtPort.Text.Trim());
        strSetAlert = "<script language='javascript'>";
        strSetAlert = strSetAlert + "alert('FTP configuration saved successfully');window.close(); ";
        strSetAlert = strSetAlert + " </script>";
        Page.RegisterStartupScript("FTP configuration", strSetAlert);
    }
}
