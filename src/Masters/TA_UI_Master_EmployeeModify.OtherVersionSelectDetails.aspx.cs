/*
 * Fills the employee edit form's category, type and religion dropdowns from employeeData lookups
 * and preselects the employee's leave policy. Each list-filling method binds the first table of
 * the returned DataSet to its dropdown and then sets every item's title to its text, so the full
 * name shows as a hover tooltip. The category and type lists also get a "--Select--" entry with
 * value -1 at the top, but the religion list does not.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using DataAccessLayer;

public partial class Masters_TA_UI_Master_EmployeeModify : Base.BasePage, System.Web.SessionState.IRequiresSessionState
{
    private void SelectCatagoryDetails()
    {
        DataSet ds = new DataSet();
        string Emp_id = "";
        // An empty id is passed, and the first table is expected to supply CatagoryName as text
        // and CatagoryID as value.
        ds = employeeData.SelectCategoryDetailsEmployee(Emp_id);

        if (ds != null)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddlEmpCatagory.DataSource = ds;
                ddlEmpCatagory.DataTextField = "CatagoryName";
                ddlEmpCatagory.DataValueField = "CatagoryID";
                ddlEmpCatagory.DataBind();
            }

            ds.Dispose();
        }
        // Inserted after DataBind, which by default replaces the items. With no rows the list
        // holds only this entry, whose value -1 means nothing is chosen.
        ListItem itm = new ListItem();
        itm.Value = "-1";
        itm.Text = "--Select--";
        ddlEmpCatagory.Items.Insert(0, itm);
        // Runs after the insert so the placeholder also gets a tooltip.
        foreach (ListItem li in ddlEmpCatagory.Items)
        {
            li.Attributes.Add("title", li.Text);
        }       
        
    }

    /// <summary>
    /// Only the first row is read, and a null policy id leaves the dropdown and hidden fields as
    /// they were.
    /// </summary>
    private void select_EmpLeavepolicyLeaveDetails(int Emp_ID)
    {
        DataSet ds = new DataSet();
        ds = employeeData.select_EmpLeavepolicyLeaveDetails(Emp_ID);
        if (ds != null)
        {
            DataTable dt = new DataTable();
            dt = ds.Tables[0];
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    if (dt.Rows[0]["Emp_LeavePolicyID"] != DBNull.Value)
                    {
                        // The leave policy dropdown should already contain this value before it is
                        // selected.
                        ddl_LeavePolicy.SelectedValue = Convert.ToString(dt.Rows[0]["Emp_LeavePolicyID"]);
                        hdf_PolicyID.Value = Convert.ToString(dt.Rows[0]["Emp_LeavePolicyID"]);
                        hdf_PolicyName.Value = Convert.ToString(dt.Rows[0]["LeavePolicyName"]);
                    }
                }
                dt.Dispose();
            }
            ds.Dispose();
        }
    }

    
    private void SelectTypeDetails()
    {
        DataSet ds = new DataSet();
        string Emp_id = "";
        ds = employeeData.SelectTypeDetailsEmployee(Emp_id);

        if (ds != null)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddlEmpType.DataSource = ds;
                ddlEmpType.DataTextField = "TypeName";
                ddlEmpType.DataValueField = "TypeID";
                ddlEmpType.DataBind();
            }

            ds.Dispose();
        }
        ListItem itm = new ListItem();
        itm.Value = "-1";
        itm.Text = "--Select--";
        // The placeholder is added as in the category list, with -1 meaning no type is chosen.
        ddlEmpType.Items.Insert(0, itm);
        foreach (ListItem li in ddlEmpType.Items)
        {
            li.Attributes.Add("title", li.Text);
        }
    }
    
    
    private void SelectReligionDetails()
    {
        DataSet dssName = new DataSet();


        dssName = employeeData.SelectReligion();

        if (dssName != null)
        {
            if (dssName.Tables[0].Rows.Count > 0)
            {
                ddlReligion.DataSource = dssName;
                ddlReligion.DataTextField = "REL_NAME";
                ddlReligion.DataValueField = "REL_ID"; ;
                ddlReligion.DataBind();
            }

            dssName.Dispose();
        }


        // With no placeholder, the first religion bound becomes the default selection.
        foreach (ListItem li in ddlReligion.Items)
        {
            li.Attributes.Add("title", li.Text);
        }



    }
}
