/*
 * Looks up one organisation level by the Level_Id query value and replies with only its name as
 * plain text, discarding any buffered page output.
 */
using BusinessAccessLayer;
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

public partial class Masters_LevelName_Remote : Base.BasePage
{
    cls_Common objcommon = new cls_Common();
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);

        // A missing or non-numeric Level_Id, or one outside Int16 range, throws here.
        int level_Id = Convert.ToInt16(Request.QueryString["Level_Id"].ToString());
        DataSet dstemp = new DataSet();
        
        dstemp = objcommon.GetOrgLevel_FromLevelID(level_Id);
        // Reads the first row of the first table, so an unknown id throws.
        string levelName = dstemp.Tables[0].Rows[0]["levelName"].ToString();
        Response.Clear();
        Response.Write(levelName);
        Response.End();

    }
}
