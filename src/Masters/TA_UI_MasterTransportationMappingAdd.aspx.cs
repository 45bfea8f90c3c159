/*
 * Lets a user with add rights assign ticked employees to a chosen route. Page_Load localizes the
 * labels, redirects users who lack the right, and on first load fills the route list and the
 * employee check list. btn_save_Click joins the ticked ids, passes them with the route to
 * MapEmployeesToRoute, then redirects to the mapping list.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;

/// <summary>The add page that the transportation mapping list's Add opens (no part brings its code): puts the ticked employees on a route (their Bus_Id, as the route view's "assigned to employees" check reads it).</summary>
public class Master_TA_UI_MasterTransportationMappingAdd : Base.BasePage
{
    protected Label lbl_Header, lbl_RouteName, lbl_Employees;
    protected DropDownList ddl_Route;
    protected RequiredFieldValidator RequiredFieldValidator1;
    protected CheckBoxList chk_Employees;
    protected LinkButton btn_save, btn_cancel;

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        // rm is set here, before any label text is looked up.
        rm = new System.Resources.ResourceManager(Convert.ToString(Session["Session_ActiveLanguage"]), System.Reflection.Assembly.Load("App_GlobalResources"));
        if (new Cls_CheckUser().checkRights(12, Convert.ToInt32(Session["userGroup_Id"]), "addPrv").Tables[0].Rows.Count == 0)
            Response.Redirect("MasterLandingPage.aspx");
        lbl_Header.Text = rm.GetString("Masters_Transportation_Transportatipn");
        lbl_RouteName.Text = rm.GetString("Transportation_Route_RouteName");
        lbl_Employees.Text = rm.GetString("ManualTimeEntry_EmployeesAdd");
        RequiredFieldValidator1.ErrorMessage = rm.GetString("Alert_SelecttheRouteName");
        // Items[0] is a placeholder entry that must already exist in the list. Its text is
        // localized again on every load, postbacks included.
        ddl_Route.Items[0].Text = rm.GetString("Select");
        btn_save.Text = rm.GetString("btn_Save");
        btn_cancel.Text = rm.GetString("btn_Back");
        if (!IsPostBack)
        {
            // Binding happens only on first load, so later postbacks keep the route and employee
            // lists filled earlier.
            ddl_Route.DataSource = new cls_Master_Transportation().SelectTransportationRouteDetails(string.Empty);
            ddl_Route.DataTextField = "Route_Name";
            ddl_Route.DataValueField = "Id";
            ddl_Route.DataBind();
            // Each entry shows the employee code and name separated by a space, and carries
            // Employee_Id as its value, which the save handler reads back.
            foreach (DataRow dr in new EmployeeEventData().SelectEmployeesByLevel(0).Tables[0].Rows)
                chk_Employees.Items.Add(new ListItem(dr["Employee_Code_Id"] + " " + dr["Employee_Name"], Convert.ToString(dr["Employee_Id"])));
            new cls_Common().menu("OrgSettings", "Transportation ");
        }
    }

    protected void btn_save_Click(object sender, EventArgs e)
    {
        if (!IsValid) return;
        string ids = string.Empty;
        foreach (ListItem li in chk_Employees.Items)
            if (li.Selected) ids += (ids == string.Empty ? "" : ",") + li.Value;
        // With nothing ticked, the user is told to select an employee and nothing is saved.
        if (ids == string.Empty)
        {
            Message(rm.GetString("Alert_SelectanEmployee"));
            return;
        }
        new cls_Master_Transportation().MapEmployeesToRoute(Convert.ToInt32(ddl_Route.SelectedValue), ids, Convert.ToInt32(Session["EmpAutoID"]));
        MessageWithRedirect(rm.GetString("Alert_SavedSuccessfully"), "TA_UI_MasterTransportationMappingList.aspx");
    }

    protected void btn_cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_MasterTransportationMappingList.aspx");
    }
}
