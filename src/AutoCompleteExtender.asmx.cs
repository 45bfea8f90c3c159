/*
 * Serves autocomplete suggestions to client script for three fields: swipe card number, employee
 * first name and employee code. Every web method reads the caller's EmpAutoID and parentLevelId
 * from session state. It passes them, the typed prefix and a field selector to a LeaveEventData
 * lookup, then turns each row of the first returned table into a single-quoted string. The
 * ForReports variants pass the same arguments to a separate lookup method. Each method requires
 * EmpAutoID to be present in session before it is called.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;

[System.Web.Services.WebService(Namespace = "http://tempuri.org/")]
[System.Web.Services.WebServiceBinding(ConformsTo = System.Web.Services.WsiProfiles.BasicProfile1_1)]
[System.Web.Script.Services.ScriptService]
public class AutoCompleteExtender : System.Web.Services.WebService {

    Database DBCon = DatabaseFactory.CreateDatabase("DBConnection");
    /// <summary>
    /// Every web method on this instance uses this same lookup object.
    /// </summary>
    LeaveEventData objLeave = new LeaveEventData();
    public AutoCompleteExtender () {
    }

    [System.Web.Services.WebMethod]
    public string HelloWorld() {
        return "Hello World";
    }


    /// <summary>
    /// EnableSession is needed because the method reads HttpContext.Current.Session; without it the
    /// session is unavailable to the method.
    /// </summary>
    [System.Web.Services.WebMethod(EnableSession = true)]
    public string[] GetCardNo(string prefixText,int count)
    {
        string EmpID=string.Empty;
        string LevelID = "0";
        // Convert.ToString turns a missing session entry into an empty string rather than
        // throwing, so LevelID ends up empty, not "0", when parentLevelId is unset.
        LevelID = Convert.ToString(HttpContext.Current.Session["parentLevelId"]);
        
        // Unlike LevelID, a missing EmpAutoID entry makes ToString throw a NullReferenceException.
        EmpID = HttpContext.Current.Session["EmpAutoID"].ToString();
       DataSet ds = new DataSet();
       ds = objLeave.SelectAutoCompleteExtender(prefixText, "CardNo", EmpID, LevelID);
       
        // The array length matches the row count, so an empty result yields an empty array; the
        // count argument plays no part in the size.
        string[] items = new string[ds.Tables[0].Rows.Count];
        int i = 0; 
        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            // Each value is wrapped in single quotes: a card number of 1234 is returned as '1234'.
            items.SetValue("'" + dr["swipecardno"].ToString() + "'", i);
            i++;
        }
        return items;
    }

    [System.Web.Services.WebMethod(EnableSession = true)]
    public string[] GetCardNoForReports(string prefixText, int count)
    {
        string EmpID = string.Empty;
        string LevelID = "0";
        LevelID = Convert.ToString(HttpContext.Current.Session["parentLevelId"]);

        EmpID = HttpContext.Current.Session["EmpAutoID"].ToString();
        DataSet ds = new DataSet();
        // The only difference from GetCardNo is this lookup method; the selector and session
        // values are identical.
        ds = objLeave.SelectAutoCompleteExtenderForReports(prefixText, "CardNo", EmpID, LevelID);

        string[] items = new string[ds.Tables[0].Rows.Count];
        int i = 0;
        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            items.SetValue("'" + dr["swipecardno"].ToString() + "'", i);
            i++;
        }
        return items;
    }


    [System.Web.Services.WebMethod(EnableSession = true)]
    public string[] GetEmployeeName(string prefixText, int count)
    {
        string EmpID = string.Empty;

        EmpID = HttpContext.Current.Session["EmpAutoID"].ToString();
        string LevelID = "0";
        LevelID = Convert.ToString(HttpContext.Current.Session["parentLevelId"]);
        DataSet ds = new DataSet();
        // The selector string tells the lookup which field to match the prefix against.
        ds = objLeave.SelectAutoCompleteExtender(prefixText, "EmployeeName", EmpID, LevelID);

        string[] items = new string[ds.Tables[0].Rows.Count];
        int i = 0;
        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            // Only the first-name column is returned, so two employees with the same first name
            // produce duplicate entries.
            items.SetValue("'" + dr["Employee_firstName"].ToString() + "'", i);
            i++;
        }
        return items;
    }

    [System.Web.Services.WebMethod(EnableSession = true)]
    public string[] GetEmployeeNameForReports(string prefixText, int count)
    {
        string EmpID = string.Empty;

        EmpID = HttpContext.Current.Session["EmpAutoID"].ToString();
        string LevelID = "0";
        LevelID = Convert.ToString(HttpContext.Current.Session["parentLevelId"]);
        DataSet ds = new DataSet();
        ds = objLeave.SelectAutoCompleteExtenderForReports(prefixText, "EmployeeName", EmpID, LevelID);

        string[] items = new string[ds.Tables[0].Rows.Count];
        int i = 0;
        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            items.SetValue("'" + dr["Employee_firstName"].ToString() + "'", i);
            i++;
        }
        return items;
    }


    [System.Web.Services.WebMethod(EnableSession = true)]
    public string[] GetEmployeeId(string prefixText, int count)
    {
        string EmpID = string.Empty;
        EmpID = HttpContext.Current.Session["EmpAutoID"].ToString();
        string LevelID = "0";
        LevelID = Convert.ToString(HttpContext.Current.Session["parentLevelId"]);
        DataSet ds = new DataSet();
        // Here the lookup filters on the employee code, and the rows are read from the
        // Employee_Code_Id column.
        ds = objLeave.SelectAutoCompleteExtender(prefixText, "EmployeeId", EmpID, LevelID);

        string[] items = new string[ds.Tables[0].Rows.Count];
        int i = 0;
        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            items.SetValue("'" + dr["Employee_Code_Id"].ToString() + "'", i);
            i++;
        }
        return items;
    }

    [System.Web.Services.WebMethod(EnableSession = true)]
    public string[] GetEmployeeIdForReports(string prefixText, int count)
    {
        string EmpID = string.Empty;
        EmpID = HttpContext.Current.Session["EmpAutoID"].ToString();
        string LevelID = "0";
        LevelID = Convert.ToString(HttpContext.Current.Session["parentLevelId"]);
        DataSet ds = new DataSet();
        // This uses the report lookup with the EmployeeId selector, and its rows are quoted
        // exactly as in GetEmployeeId.
        ds = objLeave.SelectAutoCompleteExtenderForReports(prefixText, "EmployeeId", EmpID, LevelID);

        string[] items = new string[ds.Tables[0].Rows.Count];
        int i = 0;
        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            items.SetValue("'" + dr["Employee_Code_Id"].ToString() + "'", i);
            i++;
        }
        return items;
    }
}
