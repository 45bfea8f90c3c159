/*
 * Builds a page header: on every request it fetches two sets of news rows and renders each set as
 * an upward-scrolling marquee in its literal. On the first request only, it sets the dealer logo
 * from an app setting and the customer logo from a stored image. The customer logo is written as a
 * file under the application base directory and linked with a random query value.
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
using System.Drawing;
using System.IO;

public class TA_uc_HeaderMain : System.Web.UI.UserControl
{
    protected System.Web.UI.WebControls.Literal litLeftNews;
    protected System.Web.UI.HtmlControls.HtmlImage IMG1;
    protected System.Web.UI.HtmlControls.HtmlGenericControl div_Banner;
    protected System.Web.UI.WebControls.Literal litRightNews;
    protected System.Web.UI.HtmlControls.HtmlImage IMG2;

    /// <summary>
    /// Dealer logo path read from the DelarLogo setting; set only in GetImagePath.
    /// </summary>
    private string strDelarLogo;

    /// <summary>
    /// Supplies the customer logo row that replaces ds_Logo in GetImagePath.
    /// </summary>
    BrandingEventdata obj_Branding = new BrandingEventdata();
    DataSet ds_Logo = new DataSet();

    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)Context.Profile;
        }
    }

    protected global::ASP.global_asax ApplicationInstance
    {
        get
        {
            return (global::ASP.global_asax)Context.ApplicationInstance;
        }

    }
    /// <summary>
    /// Page load
    /// </summary>
    /// <param name="sender">source of the event</param>
    /// <param name="e">event arguments</param>
    protected void Page_Load(object sender, EventArgs e)
    {
        cls_Common cls_Common_Obj = new cls_Common();
        DataSet dsdata = new DataSet();
        string cssStr;
        int nCnt;

        // News is rebuilt on every request, while the logos are set only on the first request.
        if (!Page.IsPostBack)
        {

            GetImagePath();
        }



        // Left and right news use the same markup, and each marquee stops while the mouse is over
        // it.
        dsdata = cls_Common_Obj.getNewsBanner("LeftNewsEvent");
        litLeftNews.Text = "";
        cssStr = "<marquee direction='up' onmouseover='this.stop();' onmouseout='this.start();' scrollamount='1' height='72'>";
        // With zero rows the loop body never runs, leaving an empty marquee.
        for (nCnt = 0; nCnt <= dsdata.Tables[0].Rows.Count - 1; nCnt++)
        {
            // A row is skipped if its title or description is null, so of two rows where one lacks
            // a description, only one entry shows.
            if (dsdata.Tables[0].Rows[nCnt]["NewsEventTitle"] != System.DBNull.Value && dsdata.Tables[0].Rows[nCnt]["NewsEventDescription"] != System.DBNull.Value)
            {
                // The news pages store the text HTML-encoded: it is decoded and encoded again, so that
                // markup in it shows as text and an encoded character shows once.
                cssStr = cssStr + "<b>" + HttpUtility.HtmlEncode(HttpUtility.HtmlDecode(Convert.ToString(dsdata.Tables[0].Rows[nCnt]["NewsEventTitle"]))) + "</b><br><br>" + HttpUtility.HtmlEncode(HttpUtility.HtmlDecode(Convert.ToString(dsdata.Tables[0].Rows[nCnt]["NewsEventDescription"]))) + "<br><br>";
            }
        }
        litLeftNews.Text = cssStr + "</marquee>";

        // cssStr is reset to a fresh opening tag, so the left items do not carry over into the
        // right marquee.
        dsdata = cls_Common_Obj.getNewsBanner("RightNewsEvent");
        litRightNews.Text = "";
        cssStr = "<marquee direction='up' onmouseover='this.stop();' onmouseout='this.start();' scrollamount='1' height='72'>";
        for (nCnt = 0; nCnt <= dsdata.Tables[0].Rows.Count - 1; nCnt++)
        {
            if (dsdata.Tables[0].Rows[nCnt]["NewsEventTitle"] != System.DBNull.Value && dsdata.Tables[0].Rows[nCnt]["NewsEventDescription"] != System.DBNull.Value)
            {
                cssStr = cssStr + "<b>" + HttpUtility.HtmlEncode(HttpUtility.HtmlDecode(Convert.ToString(dsdata.Tables[0].Rows[nCnt]["NewsEventTitle"]))) + "</b><br><br>" + HttpUtility.HtmlEncode(HttpUtility.HtmlDecode(Convert.ToString(dsdata.Tables[0].Rows[nCnt]["NewsEventDescription"]))) + "<br><br>";
            }
        }
        litRightNews.Text = cssStr + "</marquee>";

        // At this point dsdata holds the right news set.
        dsdata.Clear();
        dsdata.Dispose();
    }
    protected void GetImagePath()
    {
        try
        {
            // An empty DelarLogo value hides IMG2; otherwise the value becomes IMG2's source.
            if (System.Configuration.ConfigurationManager.AppSettings["DelarLogo"].ToString() != "")
            {
                strDelarLogo = System.Configuration.ConfigurationManager.AppSettings["DelarLogo"].ToString();
                IMG2.Visible = true;
                IMG2.Src = strDelarLogo;
            }
            else
            {
                IMG2.Visible = false;
            }

            // Only the first row's Cus_Image is used, and a null image or an empty table hides
            // IMG1. If the set has no tables, IMG1 is left unchanged.
            ds_Logo = obj_Branding.SelectCusLogo();
            if (ds_Logo != null && ds_Logo.Tables.Count > 0)
            {

                if (ds_Logo.Tables[0].Rows.Count > 0)
                {
                    if (ds_Logo.Tables[0].Rows[0]["Cus_Image"] != DBNull.Value)
                    {
                        byte[] mybyte = (byte[])ds_Logo.Tables[0].Rows[0]["Cus_Image"];
                        GetImage(mybyte);
                        // No-cache plus a random Rnd value, such as Rnd=0.5731, gives a new URL on
                        // each load, so the browser fetches the newly written file.
                        HttpContext.Current.Response.Cache.SetCacheability(HttpCacheability.NoCache);
                        Random rnd = new Random();
                        IMG1.Src = "~/Customer_Logo.jpg?Rnd=" + rnd.NextDouble();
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


            ds_Logo.Dispose();
        }
        catch (Exception ex)
        {
            // Any exception in the logo steps is traced under "uc_Header" and the remaining steps
            // are skipped, so the page still renders.
            Trace.Warn("uc_Header", ex.Message, ex);
        }
    }

    /// <summary>
    /// Decodes the bytes with System.Drawing and saves the image as Customer_Logo.jpg in the base
    /// directory, deleting any existing file first. Bytes that are not a valid image make
    /// FromStream throw, and the caller's catch handles it.
    /// </summary>
    public void GetImage(byte[] Logo)
    {
        string strFilePath = AppDomain.CurrentDomain.BaseDirectory + "Customer_Logo.jpg";
        if (System.IO.File.Exists(strFilePath))
        {
            System.IO.File.Delete(strFilePath);
        }
        MemoryStream strm_Mem = new MemoryStream(Logo);
        System.Drawing.Image img_Cover = System.Drawing.Image.FromStream(strm_Mem);

        img_Cover.Save(strFilePath);
    }
}
