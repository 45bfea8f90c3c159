/*
 * Builds the page header's two scrolling news boxes and two logo images when the control loads.
 * The left and right boxes are filled from getNewsBanner results, with each title and description
 * HTML-encoded inside marquee markup. GetImagePath then shows the dealer logo from the DelarLogo
 * app setting and writes the customer logo bytes from SelectCusLogo to Customer_Logo.jpg in the
 * application base directory through GetImage. Any exception in the logo steps is written to the
 * trace log, and the news boxes keep their content.
 */
using System;
using System.Data;
using System.IO;
using System.Drawing;
using System.Configuration;
using System.Web;

public class UserControls_TA_uc_Header : System.Web.UI.UserControl
{
    protected System.Web.UI.WebControls.Literal litLeftNews;
    protected System.Web.UI.HtmlControls.HtmlImage IMG1;
    protected System.Web.UI.HtmlControls.HtmlGenericControl div_Banner;
    protected System.Web.UI.WebControls.Literal litRightNews;
    protected System.Web.UI.HtmlControls.HtmlImage IMG2;

    /// <summary>
    /// getnew supplies the news datasets and obj_Branding supplies the customer logo row.
    /// </summary>
    cls_Common getnew = new cls_Common();
    BrandingEventdata obj_Branding = new BrandingEventdata();
    System.Data.DataSet ds_Logo = new System.Data.DataSet();
    string strDelarLogo;
    protected void Page_Load(object sender, EventArgs e)
    {
        DataSet dsNews = new DataSet();
        dsNews = getnew.getNewsBanner("LeftNewsEvent");
        if (dsNews.Tables[0].Rows.Count > 0)
        {
            litLeftNews.Text = "<marquee direction='up' onmouseover='this.stop();' onmouseout='this.start();' scrollamount='1' height='72'>" + "<b>" + HttpUtility.HtmlEncode(Convert.ToString(dsNews.Tables[0].Rows[0]["NewsEventTitle"])) + "</b>" + "<br>" + "<br>" + HttpUtility.HtmlEncode(Convert.ToString(dsNews.Tables[0].Rows[0]["NewsEventDescription"])) + "</marquee>";
        }
        dsNews = getnew.getNewsBanner("RightNewsEvent");
        if (dsNews.Tables[0].Rows.Count > 0)
        {
            litRightNews.Text = "<marquee direction='up' onmouseover='this.stop();' onmouseout='this.start();' scrollamount='1' height='72'>" + "<b>" + HttpUtility.HtmlEncode(Convert.ToString(dsNews.Tables[0].Rows[0]["NewsEventTitle"])) + "</b>" + "<br>" + "<br>" + HttpUtility.HtmlEncode(Convert.ToString(dsNews.Tables[0].Rows[0]["NewsEventDescription"])) + "</marquee>";
        }
        // dsNews is cleared and disposed before the variable is pointed at a fresh dataset.
        dsNews.Clear();
        dsNews.Dispose();


        // The left box is rebuilt here from every returned row, replacing the text set above.
        dsNews = getnew.getNewsBanner("LeftNewsEvent");
        litLeftNews.Text = "";
        String TempMsg = "<marquee direction='up' onmouseover='this.stop();' onmouseout='this.start();' scrollamount='1' height='72'>";
        // With no rows the box still gets an empty marquee.
        for (int i = 0; i <= dsNews.Tables[0].Rows.Count - 1; i++)
        {
            // A row is added only when both its title and its description are non-null, so a row
            // with either column null adds nothing. Each kept row ends with two line breaks, so
            // two valid rows give two title and description blocks separated by blank lines.
            if (dsNews.Tables[0].Rows[i]["NewsEventTitle"] != DBNull.Value && dsNews.Tables[0].Rows[i]["NewsEventDescription"] != DBNull.Value)
            {
                TempMsg = TempMsg + "<b>" + HttpUtility.HtmlEncode(Convert.ToString(dsNews.Tables[0].Rows[i]["NewsEventTitle"])) + "</b>" + "<br>" + "<br>" + HttpUtility.HtmlEncode(Convert.ToString(dsNews.Tables[0].Rows[i]["NewsEventDescription"])) + "<br>" + "<br>";
            }
        }
        litLeftNews.Text = TempMsg + "</marquee>";


        // The right box is built the same way from the RightNewsEvent rows.
        dsNews = getnew.getNewsBanner("RightNewsEvent");
        litRightNews.Text = "";
        TempMsg = "<marquee direction='up' onmouseover='this.stop();' onmouseout='this.start();' scrollamount='1' height='72'>";
        for (int i = 0; i <= dsNews.Tables[0].Rows.Count - 1; i++)
        {
            if (dsNews.Tables[0].Rows[i]["NewsEventTitle"] != DBNull.Value && dsNews.Tables[0].Rows[i]["NewsEventDescription"] != DBNull.Value)
            {
                TempMsg = TempMsg + "<b>" + HttpUtility.HtmlEncode(Convert.ToString(dsNews.Tables[0].Rows[i]["NewsEventTitle"])) + "</b>" + "<br>" + "<br>" + HttpUtility.HtmlEncode(Convert.ToString(dsNews.Tables[0].Rows[i]["NewsEventDescription"])) + "<br>" + "<br>";
            }
        }
        litRightNews.Text = TempMsg + "</marquee>";




        dsNews.Clear();
        dsNews.Dispose();

        // The logo setup runs only after both news boxes are filled.
        GetImagePath();
    }
    protected void GetImagePath()
    {
        try
        {
            // A missing DelarLogo key makes this throw, which the catch below records in the trace
            // log and skips the customer logo.
            if (ConfigurationManager.AppSettings["DelarLogo"].ToString() != "")
            {
                // The setting is a path relative to the site root, so a value of Images/x.png
                // gives a source of ../Images/x.png.
                strDelarLogo = ConfigurationManager.AppSettings["DelarLogo"].ToString();
                IMG2.Visible = true;
                IMG2.Src = "../" + strDelarLogo;
            }
            else
            {
                IMG2.Visible = false;
            }
            // When the customer logo dataset has no tables, IMG1 is neither hidden nor given a
            // source.
            ds_Logo = obj_Branding.SelectCusLogo();
            if (ds_Logo != null)
            {
                if (ds_Logo.Tables.Count > 0)
                {
                    if (ds_Logo.Tables[0].Rows.Count > 0)
                    {
                        if (ds_Logo.Tables[0].Rows[0]["Cus_Image"] != DBNull.Value)
                        {
                            byte[] Logo = (byte[])ds_Logo.Tables[0].Rows[0]["Cus_Image"];
                            GetImage(Logo);
                            // The no-cache header and the random query string make the browser
                            // fetch the newly written file instead of a cached copy; for example,
                            // a draw of 0.42 gives ~/Customer_Logo.jpg?Rnd=0.42.
                            System.Web.HttpContext.Current.Response.Cache.SetCacheability(System.Web.HttpCacheability.NoCache);
                            Random Rnd = new Random();
                            IMG1.Src = "~/Customer_Logo.jpg?Rnd=" + Rnd.NextDouble();
                        }
                        else
                        {
                            IMG1.Visible = false;
                        }
                    }
                    else
                    {
                        IMG1.Visible = false;
                    }
                }
            }
            ds_Logo.Dispose();
        }
        catch (Exception ex)
        {
            Trace.Warn("uc_Header", ex.Message, ex);
        }
    }
    /// <summary>
    /// The lock is static, so every instance of the control in the app domain uses the same lock,
    /// and one request's delete and move cannot interleave with another's.
    /// </summary>
    private static readonly object LogoFileLock = new object();
    public void GetImage(Byte[] Logo)
    {
        String pth = AppDomain.CurrentDomain.BaseDirectory + "Customer_Logo.jpg";
        // The GUID in N format is 32 hex digits, so each call saves to its own temporary file and
        // concurrent saves never write to the same path.
        String tmp = pth + "." + Guid.NewGuid().ToString("N") + ".tmp";
        MemoryStream ms = new MemoryStream(Logo);
        // Image.FromStream throws if the bytes are not a readable image; GetImagePath catches that
        // and records it in the trace log.
        Image returnImage = Image.FromStream(ms);
        returnImage.Save(tmp);
        lock (LogoFileLock)
        {
            // File.Move throws when the destination already exists, so the old logo is deleted
            // first, inside the same lock.
            if (File.Exists(pth))
            {
                File.Delete(pth);
            }
            File.Move(tmp, pth);
        }
    }
}
