/*
 * On the first request only, reads four employee filters from the query string, fetches the
 * matching leave policy rows through LeaveEventData and writes them to the response as XML with a
 * "Details" table. Any error writes the exception message instead.
 */
using System;
using System.Data;

public partial class Masters_AjaxLeavePolicy : Base.BasePage
	{
		private DataSet dsleavePolicy = new DataSet();
		private LeaveEventData objLeaveEventData = new LeaveEventData();
		
        int EmployeeCategory;
        int EmployeeType;
        string Gender;
        int Religion;

		protected override void Page_Load(object sender, EventArgs e)
		{
			base.Page_Load(sender, e);

			if (!IsPostBack) 
			{
				try
				{
                    // A missing parameter converts to 0, while non-numeric text or a value outside
                    // the Int16 range throws and is caught below.
                    EmployeeCategory = Convert.ToInt16(Request.QueryString["EmployeeCategory"]);
                    EmployeeType = Convert.ToInt16(Request.QueryString["EmployeeType"]);
                    Gender = Convert.ToString(Request.QueryString["Gender"]);
                    Religion = Convert.ToInt16(Request.QueryString["Religion"]);
                    dsleavePolicy = objLeaveEventData.SelectLeavePolicyDetailsBasedOnFilter(EmployeeCategory, EmployeeType, Gender, Religion); 					                    dsleavePolicy.Tables[0].TableName = "Details";
					// With no matching rows nothing is written, so the caller gets an empty body.
					if(dsleavePolicy.Tables["Details"].Rows.Count>0)
					{
						Response.Clear();
						Response.ContentType = "text/xml";
						Response.Write(dsleavePolicy.GetXml());
						dsleavePolicy.Dispose();
					}
				}
				catch (Exception ee)
				{
					Response.Write(ee.Message);
					
				}
				// Ends the response so only the XML or error text is sent and no page markup
				// follows.
				Response.End();
			}
		}

    }
