/*
 * Builds an editable leave-policy grid when the view button is clicked. It looks up policy rows
 * for the category, type, gender and religion shown in the selection labels, and keeps both the
 * result and those four selections in session. It then rebuilds detailTable inside the PH_DynmCtrl
 * placeholder with one row of input controls per returned record. Every control ID and every
 * client-script call in a row carries the same 1-based counter j, and hdnLeaveCount ends up
 * holding the last j. So a control's name can be rebuilt from its prefix plus an index between 1
 * and that count. Each record's StatFlag value decides which inputs start disabled.
 */
#region "Imports"

using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.Adapters;

#endregion

public partial class Master_TA_UI_MasterLeavePolicyModify : Base.BasePage
{
    /// <summary>
    /// Order of work: fetch the data, save the selections to session, build the header row, then
    /// either add one data row per record or show a no-data message. The header is added to the
    /// placeholder before the record count is known, so it is built even when no rows follow.
    /// </summary>
    protected void btn_View_Click(object sender, EventArgs e)
    {
        DataSet dset = new DataSet();

       
        // The first argument is passed as an empty string. The other four are the label texts as
        // they are, because Convert.ToString of a string returns that same string.
        dset = leaveData.SelectLeavePolicyDetails("", Convert.ToString(lblSelectedCategory.Text), Convert.ToString(lblSelectedType.Text), Convert.ToString(lblSelectedGender.Text), Convert.ToString(lblSelectedReligion.Text));
        Session["LeaveCode"] = dset;

        // Convert.ToInt16 throws FormatException on an empty or non-numeric label and
        // OverflowException outside -32768..32767, so a bad selection stops the handler before any
        // table is built. For example, "12" is stored as the short 12. Gender is the one value
        // stored as a string, so anything reading these keys must cast it differently.
        Session["Cate"] = Convert.ToInt16(lblSelectedCategory.Text);
        Session["Type"] = Convert.ToInt16(lblSelectedType.Text);
        Session["Gender"] = Convert.ToString(lblSelectedGender.Text);
        Session["Religion"] = Convert.ToInt16(lblSelectedReligion.Text);


        //Clear all rows and header cells
        detailTable.Rows.Clear();
        detailTable.Rows.Clear();
        // Emptying the rows first means repeated clicks replace the grid rather than appending a
        // second header and data set to it.
        detailTable.CssClass = "spaceUnder";


        // Header cells are appended left to right, and the data cells built below follow the same
        // order. Adding or moving a column means changing both places at the same position, or the
        // headings will sit over the wrong inputs.
        TableHeaderRow hdr = new TableHeaderRow();

        TableHeaderCell Hsrlno = new TableHeaderCell();
        Hsrlno.Width = Unit.Percentage(1);
        Hsrlno.CssClass = "tdHeader";
        // Header text comes from resourceManager in the current culture, so these keys must exist
        // in each resource file used. Each 1% width asks for the narrowest column the content
        // allows.
        Hsrlno.Text = resourceManager.GetString("hSrlNo", culture);
        hdr.Cells.Add(Hsrlno);


        TableHeaderCell HLeaveCode = new TableHeaderCell();
        HLeaveCode.Width = Unit.Percentage(1);
        HLeaveCode.CssClass = "tdHeader";        
        HLeaveCode.Text = resourceManager.GetString("hLeaveCode", culture);
        hdr.Cells.Add(HLeaveCode);





        TableHeaderCell Hdesc = new TableHeaderCell();        
        Hdesc.Width = Unit.Percentage(1);
        // Description, from, to, cycle length and salary restriction use the tdHeaderStyle class.
        // Most other headers use tdHeader.
        Hdesc.CssClass = "tdHeaderStyle";
        Hdesc.Text = resourceManager.GetString("hdescription", culture);
        hdr.Cells.Add(Hdesc);


        TableHeaderCell Hfrom = new TableHeaderCell();
        Hfrom.VerticalAlign = VerticalAlign.Top;
        Hfrom.Width = Unit.Percentage(1);
        Hfrom.CssClass = "tdHeaderStyle";
        Hfrom.Text = resourceManager.GetString("hfromdate", culture);
        hdr.Cells.Add(Hfrom);


        TableHeaderCell HTo = new TableHeaderCell();
        HTo.Width = Unit.Percentage(1);
        HTo.CssClass = "tdHeaderStyle";
        HTo.Text = resourceManager.GetString("htodate", culture);
        hdr.Cells.Add(HTo);


        TableHeaderCell Hcyclelen = new TableHeaderCell();
        Hcyclelen.Width = Unit.Percentage(1);
        Hcyclelen.CssClass = "tdHeaderStyle";
        Hcyclelen.Text = resourceManager.GetString("hcyclelength", culture);
        hdr.Cells.Add(Hcyclelen);


        TableHeaderCell Hflag = new TableHeaderCell();
        Hflag.Width = Unit.Percentage(1);
        Hflag.CssClass = "tdHeader";
        Hflag.Text = resourceManager.GetString("hcycleflag", culture);
        hdr.Cells.Add(Hflag);



        TableHeaderCell Hpost = new TableHeaderCell();
        Hpost.Width = Unit.Percentage(1);
        Hpost.CssClass = "tdHeader";
        Hpost.Text = resourceManager.GetString("hpostdate", culture);
        hdr.Cells.Add(Hpost);


        TableHeaderCell Hseniority = new TableHeaderCell();
        Hseniority.Width = Unit.Percentage(1);
        Hseniority.CssClass = "tdHeader";        
        Hseniority.Text = resourceManager.GetString("hseniority", culture);
        hdr.Cells.Add(Hseniority);


        TableHeaderCell HAllServ = new TableHeaderCell();
        // This header is centred with its own class and sets no width, unlike its neighbours,
        // because its data cell holds three checkboxes side by side.
        HAllServ.HorizontalAlign = HorizontalAlign.Center;
        HAllServ.CssClass = "tdHeaderCenter";
        HAllServ.Text = resourceManager.GetString("hAllServ", culture);
        hdr.Cells.Add(HAllServ);


        TableHeaderCell Hexperience = new TableHeaderCell();
        Hexperience.Width = Unit.Percentage(1);
        Hexperience.CssClass = "tdHeader";        
        Hexperience.Text = resourceManager.GetString("hexperience", culture);
        hdr.Cells.Add(Hexperience);


        TableHeaderCell Hflat = new TableHeaderCell();
        Hflat.Width = Unit.Percentage(1);
        Hflat.CssClass = "tdHeader";        
        Hflat.Text = resourceManager.GetString("hflat", culture);
        hdr.Cells.Add(Hflat);


        TableHeaderCell Hfrac = new TableHeaderCell();
        Hfrac.Width = Unit.Percentage(1);
        Hfrac.CssClass = "tdHeader";
        Hfrac.Text = resourceManager.GetString("hfraction", culture);
        hdr.Cells.Add(Hfrac);


        TableHeaderCell Hoptflag = new TableHeaderCell();
        Hoptflag.Width = Unit.Percentage(1);
        Hoptflag.CssClass = "tdHeader";
        Hoptflag.Text = resourceManager.GetString("hoptflag", culture);
        hdr.Cells.Add(Hoptflag);


        TableHeaderCell HsalRest = new TableHeaderCell();
        HsalRest.Width = Unit.Percentage(1);
        HsalRest.CssClass = "tdHeaderStyle";
        HsalRest.Text = resourceManager.GetString("hsalrest", culture);
        hdr.Cells.Add(HsalRest);


        TableHeaderCell Hsalslab = new TableHeaderCell();
        Hsalslab.Width = Unit.Percentage(1);               
        Hsalslab.Visible = true;
        Hsalslab.CssClass = "tdHeader";
        Hsalslab.Text = resourceManager.GetString("hsalslab", culture);
        hdr.Cells.Add(Hsalslab);



        TableHeaderCell Hsalary = new TableHeaderCell();
        Hsalary.Width = Unit.Percentage(1);
        Hsalary.CssClass = "tdHeader";
        Hsalary.Text = resourceManager.GetString("hsalary", culture);
        hdr.Cells.Add(Hsalary);



        TableHeaderCell Hsrep = new TableHeaderCell();
        Hsrep.Visible = true;
        Hsrep.CssClass = "tdHeader";
        Hsrep.Text = resourceManager.GetString("hservLen", culture);        
        hdr.Cells.Add(Hsrep);

       
        TableHeaderCell HYear = new TableHeaderCell();
        HYear.VerticalAlign = VerticalAlign.Top;
        HYear.Width = Unit.Percentage(1);
        HYear.Visible = true;
        HYear.CssClass = "tdHeader";
        // Unlike the other headers, this text is a fixed English literal and is not read from the
        // resource file.
        HYear.Text = "Option";
        hdr.Cells.Add(HYear);

        detailTable.Rows.Add(hdr);
        // The table goes into the placeholder here whatever the data turns out to be. The
        // empty-data branch later hides the placeholder instead of removing the table.
        PH_DynmCtrl.Controls.Add(detailTable);

        // The counter starts at 1, so the first row's controls are named chk1, dsc1, frm1 and so
        // on. There is no index 0.
        int j = 1;
        // When the data set holds no tables, the handler shows no message and leaves hdnLeaveCount
        // and the placeholder's visibility as they were.
        if (dset.Tables.Count > 0)
        {
            if (dset != null && dset.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in dset.Tables[0].Rows)
                {
                    // This stores the total record count, the same value on every pass, so after
                    // the loop it equals the final j.
                    this.ViewState["rCount"] = dset.Tables[0].Rows.Count;

                    TableRow row = new TableRow();

                    TableCell c1 = new TableCell();                    
                    c1.HorizontalAlign = HorizontalAlign.Center;
                    // The row's selection checkbox sits under the serial-number header. Its click
                    // goes to the client function rtCk with the event.
                    CheckBox chk = new CheckBox();
                    chk.ID = "chk" + j;
                    chk.CssClass = "gridRow";
                    chk.Attributes.Add("Onclick", "rtCk(event);");
                    c1.Controls.Add(chk);
                    row.Cells.Add(c1);

                    TableCell c2 = new TableCell();
                    // The leave code is shown as plain cell text, read by column name. The hidden
                    // label further down reads column 0 by position instead.
                    c2.Text = Convert.ToString(dr["LeaveCode"]);
                    row.Cells.Add(c2);

                    TableCell c3 = new TableCell();
                    c3.HorizontalAlign = HorizontalAlign.Center;
                    TextBox dsc = new TextBox();
                    dsc.ID = "dsc" + j;
                    dsc.Attributes.Add("onblur", "TextBox_blur(this);");
                    dsc.Attributes.Add("onfocus", "TextBox_onfocus(this);");
                    dsc.Attributes.Add("onkeydown", "TextBox_onkeydown(this);");
                    // The description box accepts at most three characters. Date and length boxes
                    // below allow five, and the cycle flag allows two.
                    dsc.MaxLength = 3;
                    dsc.CssClass = "gridRow";
                    // StatFlag "N" locks only the description box. The salary-related inputs are
                    // locked for "P" instead, so each flag value disables a different set.
                    if (Convert.ToString(dr["StatFlag"]) == "N")
                    {
                        dsc.Enabled = false;
                    }
                    c3.Controls.Add(dsc);
                    row.Cells.Add(c3);





                    TableCell c4 = new TableCell();
                    TextBox frm = new TextBox();
                    c4.HorizontalAlign = HorizontalAlign.Center;
                    frm.ID = "frm" + j;
                    frm.Attributes.Add("onblur", "TextBox_blur(this);");
                    // The from, to and cycle-length boxes use TextBox_onfocus1 on focus. Every
                    // other text box uses TextBox_onfocus.
                    frm.Attributes.Add("onfocus", "TextBox_onfocus1(this);");
                    frm.Attributes.Add("onkeydown", "TextBox_onkeydown(this);");
                    frm.MaxLength = 5;
                    frm.CssClass = "gridRow";
                    c4.Controls.Add(frm);
                    row.Cells.Add(c4);


                    TableCell c5 = new TableCell();
                    c5.HorizontalAlign = HorizontalAlign.Center;
                    TextBox to = new TextBox();
                    to.ID = "TO" + j;
                    to.Attributes.Add("onblur", "TextBox_blur(this);");
                    to.Attributes.Add("onfocus", "TextBox_onfocus1(this);");
                    to.Attributes.Add("onkeydown", "TextBox_onkeydown(this);");
                    to.MaxLength = 5;
                    to.CssClass = "gridRow";
                    c5.Controls.Add(to);
                    row.Cells.Add(c5);



                    TableCell c6 = new TableCell();
                    c6.HorizontalAlign = HorizontalAlign.Center;
                    TextBox clen = new TextBox();
                    clen.ID = "clen" + j;
                    clen.Attributes.Add("onblur", "TextBox_blur(this);");
                    // The row index is written straight into the script call. For j = 4 the box
                    // renders with CycleLen_change(4), so the client code can reach that row's
                    // controls as clen4, cflag4 and so on.
                    clen.Attributes.Add("onchange", "CycleLen_change(" + j + ");");
                    clen.Attributes.Add("onfocus", "TextBox_onfocus1(this);");
                    clen.Attributes.Add("onkeydown", "TextBox_onkeydown(this);");
                    clen.MaxLength = 5;
                    clen.CssClass = "gridRow";
                    c6.Controls.Add(clen);
                    row.Cells.Add(c6);




                    TableCell c7 = new TableCell();
                    TextBox cflag = new TextBox();
                    c7.HorizontalAlign = HorizontalAlign.Center;
                    cflag.ID = "cflag" + j;
                    cflag.Attributes.Add("onblur", "TextBox_blur(this);");
                    cflag.Attributes.Add("onfocus", "TextBox_onfocus(this);");
                    cflag.Attributes.Add("onkeydown", "TextBox_onkeydown(this);");
                    cflag.MaxLength = 2;
                    cflag.CssClass = "gridRow";
                    c7.Controls.Add(cflag);
                    row.Cells.Add(c7);




                    TableCell c8 = new TableCell();
                    // The pre/post choice has Pre with value "1" and Post with value "0", and Post
                    // is selected by default.
                    RadioButtonList rlPost = new RadioButtonList();
                    rlPost.ID = "rlPost" + j;
                    c8.Style.Add("text-align", "left");
                    rlPost.Width = 50;
                    ListItem r1 = new ListItem();
                    r1.Text = resourceManager.GetString("ralPre", culture);
                    r1.Value = "1";                    
                    // The second argument to Radio_click is 0 for the Pre item and 1 for the Post
                    // item. That is the reverse of the items' values.
                    r1.Attributes.Add("onclick", "if(Radio_click(" + j + ",0)==false)return;");

                    ListItem r2 = new ListItem();                    
                    r2.Selected = true;
                    r2.Text = resourceManager.GetString("ralpost", culture);
                    r2.Value = "0";
                    rlPost.Items.Add(r1);
                    rlPost.Items.Add(r2);
                    rlPost.CssClass = "gridRow";
                    // A click on the list as a whole also calls rOne with the event, besides the
                    // per-item Radio_click handlers.
                    rlPost.Attributes.Add("Onclick", "rOne(event);");                    
                    r2.Attributes.Add("onclick", "if(Radio_click(" + j + ",1)==false)return;");                    
                    c8.Controls.Add(rlPost);
                    row.Cells.Add(c8);


                    TableCell c9 = new TableCell();
                    c9.HorizontalAlign = HorizontalAlign.Center;
                    TextBox sen = new TextBox();
                    sen.ID = "sen" + j;
                    sen.Attributes.Add("onblur", "TextBox_blur(this);");
                    sen.Attributes.Add("onfocus", "TextBox_onfocus(this);");
                    sen.Attributes.Add("onkeydown", "TextBox_onkeydown(this);");
                    sen.MaxLength = 5;
                    sen.CssClass = "gridRow";
                    // The seniority box is always created disabled here, whatever the StatFlag
                    // value.
                    sen.Enabled = false;
                    c9.Controls.Add(sen);
                    row.Cells.Add(c9);


                    // This cell under the all-service header holds three checkboxes with IDs
                    // c16chk, c16chkSer and c16chkReb plus j. Each calls rtCk on click, and their
                    // labels come from resources.
                    TableCell c10 = new TableCell();
                    CheckBox c16chk = new CheckBox();
                    c16chk.ID = "c16chk" + j;
                    c16chk.CssClass = "gridRow";
                    c16chk.Attributes.Add("Onclick", "rtCk(event);");
                    c16chk.Text = resourceManager.GetString("hAllServReboth", culture);
                    c16chk.Width = 100;
                    
                    CheckBox c16chkSer = new CheckBox();
                    c16chkSer.ID = "c16chkSer" + j;
                    c16chkSer.CssClass = "gridRow";
                    c16chkSer.Attributes.Add("Onclick", "rtCk(event);");
                    c16chkSer.Text = resourceManager.GetString("hAllServRef", culture);
                    c16chkSer.Width = 100;

                    CheckBox c16chkReb = new CheckBox();
                    c16chkReb.ID = "c16chkReb" + j;
                    c16chkReb.Text = resourceManager.GetString("hAllReb", culture);
                    c16chkReb.CssClass = "gridRow";
                    c16chkReb.Attributes.Add("Onclick", "rtCk(event);");
                    c16chkReb.Width = 100;
                    
                    c10.Controls.Add(c16chk);
                    c10.Controls.Add(c16chkSer);
                    c10.Controls.Add(c16chkReb);
                    row.Cells.Add(c10);


                    TableCell c11 = new TableCell();
                    c11.HorizontalAlign = HorizontalAlign.Center;
                    CheckBox chk1 = new CheckBox();
                    // The underscore after "chk1" keeps this ID from matching "chk" + j of
                    // another row, so every row count gets unique IDs.
                    chk1.ID = "chk1_" + j;
                    chk1.Text = "Yes";
                    chk1.CssClass = "gridRow";
                    c11.Controls.Add(chk1);
                    row.Cells.Add(c11);


                    TableCell c12 = new TableCell();
                    c12.HorizontalAlign = HorizontalAlign.Center;
                    CheckBox chk2 = new CheckBox();
                    // The underscore here plays the same role as for chk1_: without it, "chk2" + 1
                    // would read "chk21", the same as "chk" + 21.
                    chk2.ID = "chk2_" + j;
                    chk2.Text = "Yes";
                    chk2.CssClass = "gridRow";
                    c12.Controls.Add(chk2);
                    row.Cells.Add(c12);


                    TableCell c13 = new TableCell();
                    c13.HorizontalAlign = HorizontalAlign.Center;
                    TextBox ex = new TextBox();
                    ex.ID = "ex" + j;
                    ex.Attributes.Add("onblur", "TextBox_blur(this);");
                    ex.Attributes.Add("onfocus", "TextBox_onfocus(this);");
                    ex.Attributes.Add("onkeydown", "TextBox_onkeydown(this);");
                    ex.MaxLength = 5;
                    ex.CssClass = "gridRow";
                    c13.Controls.Add(ex);
                    row.Cells.Add(c13);


                    TableCell c14 = new TableCell();
                    c14.HorizontalAlign = HorizontalAlign.Center;
                    CheckBox c13chk = new CheckBox();
                    // The c13chk prefix is not shared by any other control in the row, so no
                    // separator is needed after it.
                    c13chk.ID = "c13chk" + j;
                    c13chk.Text = "Yes";
                    c13chk.CssClass = "gridRow";
                    c14.Controls.Add(c13chk);
                    row.Cells.Add(c14);


                    TableCell c15 = new TableCell();
                    c15.HorizontalAlign = HorizontalAlign.Center;
                    TextBox c19SalRest = new TextBox();
                    c19SalRest.ID = "c19SalRest" + j;
                    c19SalRest.Attributes.Add("onblur", "TextBox_blur(this);");
                    c19SalRest.Attributes.Add("onfocus", "TextBox_onfocus(this);");
                    c19SalRest.Attributes.Add("onkeydown", "TextBox_onkeydown(this);");
                    c19SalRest.MaxLength = 5;
                    c19SalRest.CssClass = "gridRow";
                    c15.Controls.Add(c19SalRest);
                    row.Cells.Add(c15);


                    TableCell c16 = new TableCell();
                    c16.Visible = true;
                    c16.HorizontalAlign = HorizontalAlign.Center;
                    TextBox salslab = new TextBox();
                    salslab.ID = "salslab" + j;
                    salslab.Attributes.Add("onblur", "TextBox_blur(this);");
                    salslab.Attributes.Add("onfocus", "TextBox_onfocus(this);");
                    salslab.Attributes.Add("onkeydown", "TextBox_onkeydown(this);");
                    salslab.MaxLength = 5;
                    salslab.CssClass = "gridRow";
                    // StatFlag "P" disables the salary slab box, the salary box and all four age
                    // checkboxes. With "N" or any other value they stay enabled. For example,
                    // StatFlag "X" leaves both description and salary editable.
                    if (Convert.ToString(dr["StatFlag"]) == "P")
                    {
                        salslab.Enabled = false;
                    }
                    c16.Controls.Add(salslab);
                    row.Cells.Add(c16);


                    TableCell c17 = new TableCell();
                    c17.Visible = true;
                    c17.HorizontalAlign = HorizontalAlign.Center;
                    TextBox salary = new TextBox();
                    salary.ID = "salary" + j;
                    salary.Attributes.Add("onblur", "TextBox_blur(this);");
                    salary.Attributes.Add("onfocus", "TextBox_onfocus(this);");
                    salary.Attributes.Add("onkeydown", "TextBox_onkeydown(this);");
                    salary.MaxLength = 5;
                    salary.CssClass = "gridRow";
                    if (Convert.ToString(dr["StatFlag"]) == "P")
                    {
                        salary.Enabled = false;
                    }
                    c17.Controls.Add(salary);
                    row.Cells.Add(c17);


                    TableCell c20 = new TableCell();
                    c20.Visible = true;

                    CheckBox c20chk = new CheckBox();
                    c20chk.ID = "c20chk" + j;
                    c20chk.CssClass = "gridRow";
                    c20chk.Attributes.Add("Onclick", "rtCk(event);");
                    c20chk.Text = resourceManager.GetString("hAgeReb", culture);
                    c20chk.Width = 100;
                    
                    CheckBox c20chkSer = new CheckBox();
                    c20chkSer.ID = "c20chkSer" + j;
                    c20chkSer.CssClass = "gridRow";
                    c20chkSer.Attributes.Add("Onclick", "rtCk(event);");
                    c20chkSer.Text = resourceManager.GetString("hAgeRef", culture);
                    c20chkSer.Width = 100;

                    CheckBox c20chkReb = new CheckBox();
                    c20chkReb.ID = "c20chkReb" + j;
                    c20chkReb.Text = resourceManager.GetString("hAgeRebTot", culture);
                    c20chkReb.CssClass = "gridRow";
                    c20chkReb.Attributes.Add("Onclick", "rtCk(event);");
                    c20chkReb.Width = 100;

                    CheckBox c20chkAll = new CheckBox();
                    c20chkAll.ID = "c20chkAll" + j;
                    c20chkAll.Text = resourceManager.GetString("hAgeAll", culture);
                    c20chkAll.CssClass = "gridRow";
                    c20chkAll.Attributes.Add("Onclick", "rtCk(event);");

                    // For any flag other than "P", the first age checkbox is forced on and locked,
                    // so the user can change only the other three. For "P", all four are locked
                    // and unchecked.
                    if (Convert.ToString(dr["StatFlag"]) == "P")
                    {
                        c20chk.Enabled = false;
                        c20chkSer.Enabled = false;
                        c20chkReb.Enabled = false;
                        c20chkAll.Enabled = false;
                    }
                    else
                    {
                        c20chk.Checked = true;
                        c20chk.Enabled = false;
                    }
                    c20.Controls.Add(c20chk);
                    c20.Controls.Add(c20chkSer);
                    c20.Controls.Add(c20chkReb);
                    c20.Controls.Add(c20chkAll);
                    row.Cells.Add(c20);


                    TableCell cLeaveCode = new TableCell();
                    Label lblLeaveCode = new Label();
                    lblLeaveCode.ID = "lblLeaveCode" + j;
                    // The leave code is read here by column position, not by name. The label lives
                    // in a cell set invisible below: the cell is not rendered to the browser but
                    // stays in the server control tree.
                    lblLeaveCode.Text = Convert.ToString(dr[0]);
                    cLeaveCode.Controls.Add(lblLeaveCode);                    
                    row.Cells.Add(cLeaveCode);
                    cLeaveCode.Visible = false;

                    TableCell c21 = new TableCell();
                    HiddenField htfLeaveStatus = new HiddenField();                    
                    htfLeaveStatus.ID = "htfLeaveStatus" + j;

                    // Only an exact "N" gives "N". Every other StatFlag value, including empty,
                    // gives "P", so the posted status is always one of these two letters.
                    if (Convert.ToString(dr["StatFlag"]) == "N")
                        htfLeaveStatus.Value = "N";
                    else
                        htfLeaveStatus.Value = "P";
                    c21.Controls.Add(htfLeaveStatus);
                    row.Cells.Add(c21);

                    TableCell c22 = new TableCell();                    
                    c22.HorizontalAlign = HorizontalAlign.Center;
                    TextBox FinYr = new TextBox();
                    FinYr.ID = "FinYr" + j;
                    FinYr.Attributes.Add("onblur", "TextBox_blur(this);");
                    // With MaxLength 1, the financial-year box takes a single digit, 0 to 9, and
                    // is followed by a literal "Years" label.
                    FinYr.MaxLength = 1;
                    FinYr.CssClass = "gridRow";
                    c22.Controls.Add(FinYr);
                    Label lbl = new Label();
                    lbl.Text = "Years";
                    c22.Controls.Add(lbl);
                    row.Cells.Add(c22);                   


                    detailTable.Rows.Add(row);
                    // This is written on every pass, so after the loop it holds the number of rows
                    // built. For example, three records leave "3". j is incremented only after
                    // this assignment.
                    hdnLeaveCount.Value = Convert.ToString(j);
                    j++;

                }

                // The dynamic table keeps view state on, so the state of its controls is tracked
                // while they stay in the control tree.
                detailTable.EnableViewState = true;
                PH_DynmCtrl.Visible = true;
                // This flag is set to true when rows were built and to false in the empty branch,
                // so later steps can tell which outcome the last view produced.
                this.ViewState["blnonserchEmployee"] = true;
            }
            else
            {
                // The script key "A" registers one startup script per type for this response. The
                // message is the localized hNoData text shown through jQuery's growlUI.
                ScriptManager.RegisterStartupScript(this, GetType(), "A", "$.growlUI(' " + resourceManager.GetString("hNoData", culture) + "');", true);
                PH_DynmCtrl.Visible = false;
                // Resetting the count to "0" means no row index is valid after an empty result,
                // even though the header row still exists in the hidden placeholder.
                hdnLeaveCount.Value = "0";
                this.ViewState["blnonserchEmployee"] = false;
                // hdfFilter is assigned only in this empty-result branch. When rows are found, it
                // keeps whatever value it already had.
                hdfFilter.Value = "LW";
            }

        }

        // This runs on every path, including when the data set has no tables and the inner branch
        // never ran.
        detailTable.EnableViewState = true;
        
    }   

}
