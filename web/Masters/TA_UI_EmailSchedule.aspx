<%@ Page Language="C#" AutoEventWireup="true" Inherits="Master_TA_UI_EmailSchedule" MasterPageFile="~/TimeCheck.master" %>
<%@ Register Assembly="TimeAttendance" Namespace="FreeTextBoxControls" TagPrefix="FTB" %>
<asp:Content ID="Content0" ContentPlaceHolderID="head" runat="server">
  <script type="text/javascript" src='<%= ResolveUrl("~/js/EmailSchedule.js") %>'></script>
</asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_EmailSchedule" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:HiddenField ID="hiddenTime" runat="server" />
  <asp:Label ID="lblSelectEmployee" runat="server" />
  <div id="myModal" style="display:none"><iframe id="iframePopup" runat="server" name="iframePopup" width="800" height="500"></iframe></div>
  <asp:Label ID="lbl_ReportName" runat="server" />
  <div id="myModalReport" style="display:none"><iframe id="iframeReport" runat="server" name="iframeReport" width="900" height="600"></iframe></div>
  <asp:Label ID="lbl_IndicatesMandatoryFields" runat="server" />
  <asp:HiddenField ID="hdnFilters" runat="server" />
  <asp:HiddenField ID="hdnReportType" runat="server" />
  <asp:HiddenField ID="hdnCompanyId" runat="server" Value="0" />
  <asp:HiddenField ID="hfemail" runat="server" Value="^([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$" />
  <asp:Label ID="lblScheduleName" runat="server" AssociatedControlID="txtScheduleName" /><asp:TextBox ID="txtScheduleName" runat="server" MaxLength="100" />
  <asp:Label ID="lblReportName" runat="server" AssociatedControlID="ddlReportName" />
  <asp:DropDownList ID="ddlReportName" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0" Text="Select" /></asp:DropDownList>
  <asp:LinkButton ID="btnChooseFilters" runat="server" OnClick="btnChooseFilters_Click" />
  <asp:Label ID="lblFrequency" runat="server" />
  <div id="trFrequencyType" runat="server">
    <asp:RadioButton ID="rbDaily" runat="server" GroupName="Frequency" Checked="true" onclick="SetFrequency()" />
    <asp:RadioButton ID="rbWeekly" runat="server" GroupName="Frequency" onclick="SetFrequency()" />
    <asp:RadioButton ID="rbMonthly" runat="server" GroupName="Frequency" onclick="SetFrequency()" />
  </div>
  <asp:Label ID="lblTimeToSend" runat="server" AssociatedControlID="txtTimeToSend" /><asp:TextBox ID="txtTimeToSend" runat="server" MaxLength="8" />
  <div id="trWeekly" runat="server" style="display:none">
    <asp:Label ID="lblDayToSend" runat="server" /><asp:DropDownList ID="ddlDayToSend" runat="server">
      <asp:ListItem Value="1">Sunday</asp:ListItem><asp:ListItem Value="2">Monday</asp:ListItem><asp:ListItem Value="3">Tuesday</asp:ListItem><asp:ListItem Value="4">Wednesday</asp:ListItem>
      <asp:ListItem Value="5">Thursday</asp:ListItem><asp:ListItem Value="6">Friday</asp:ListItem><asp:ListItem Value="7">Saturday</asp:ListItem></asp:DropDownList>
    <asp:Label ID="lblDayFrom" runat="server" /><asp:DropDownList ID="ddlDayFrom" runat="server" OnSelectedIndexChanged="ddlDayFrom_SelectedIndexChanged" onchange="GetSample()">
      <asp:ListItem Value="1">Sunday</asp:ListItem><asp:ListItem Value="2">Monday</asp:ListItem><asp:ListItem Value="3">Tuesday</asp:ListItem><asp:ListItem Value="4">Wednesday</asp:ListItem>
      <asp:ListItem Value="5">Thursday</asp:ListItem><asp:ListItem Value="6">Friday</asp:ListItem><asp:ListItem Value="7">Saturday</asp:ListItem></asp:DropDownList>
    <asp:Label ID="lblDayTo" runat="server" /><asp:DropDownList ID="ddlDayTo" runat="server" OnSelectedIndexChanged="ddlDayTo_SelectedIndexChanged" onchange="GetSample()">
      <asp:ListItem Value="1">Sunday</asp:ListItem><asp:ListItem Value="2">Monday</asp:ListItem><asp:ListItem Value="3">Tuesday</asp:ListItem><asp:ListItem Value="4">Wednesday</asp:ListItem>
      <asp:ListItem Value="5">Thursday</asp:ListItem><asp:ListItem Value="6">Friday</asp:ListItem><asp:ListItem Value="7">Saturday</asp:ListItem></asp:DropDownList>
    <asp:Label ID="lblSample" runat="server" /><asp:Label ID="Label2" runat="server" /><span id="WeekSample" runat="server"></span>
  </div>
  <div id="trMonthly" runat="server" style="display:none">
    <asp:Label ID="lblDateToSend" runat="server" /><asp:DropDownList ID="ddlDateToSend" runat="server"><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem><asp:ListItem>7</asp:ListItem><asp:ListItem>8</asp:ListItem><asp:ListItem>9</asp:ListItem><asp:ListItem>10</asp:ListItem><asp:ListItem>11</asp:ListItem><asp:ListItem>12</asp:ListItem><asp:ListItem>13</asp:ListItem><asp:ListItem>14</asp:ListItem><asp:ListItem>15</asp:ListItem><asp:ListItem>16</asp:ListItem><asp:ListItem>17</asp:ListItem><asp:ListItem>18</asp:ListItem><asp:ListItem>19</asp:ListItem><asp:ListItem>20</asp:ListItem><asp:ListItem>21</asp:ListItem><asp:ListItem>22</asp:ListItem><asp:ListItem>23</asp:ListItem><asp:ListItem>24</asp:ListItem><asp:ListItem>25</asp:ListItem><asp:ListItem>26</asp:ListItem><asp:ListItem>27</asp:ListItem><asp:ListItem>28</asp:ListItem><asp:ListItem>29</asp:ListItem><asp:ListItem>30</asp:ListItem><asp:ListItem>31</asp:ListItem></asp:DropDownList>
    <asp:Label ID="lblDateFrom" runat="server" /><asp:DropDownList ID="ddlDateFrom" runat="server" onchange="GetSample()"><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem><asp:ListItem>7</asp:ListItem><asp:ListItem>8</asp:ListItem><asp:ListItem>9</asp:ListItem><asp:ListItem>10</asp:ListItem><asp:ListItem>11</asp:ListItem><asp:ListItem>12</asp:ListItem><asp:ListItem>13</asp:ListItem><asp:ListItem>14</asp:ListItem><asp:ListItem>15</asp:ListItem><asp:ListItem>16</asp:ListItem><asp:ListItem>17</asp:ListItem><asp:ListItem>18</asp:ListItem><asp:ListItem>19</asp:ListItem><asp:ListItem>20</asp:ListItem><asp:ListItem>21</asp:ListItem><asp:ListItem>22</asp:ListItem><asp:ListItem>23</asp:ListItem><asp:ListItem>24</asp:ListItem><asp:ListItem>25</asp:ListItem><asp:ListItem>26</asp:ListItem><asp:ListItem>27</asp:ListItem><asp:ListItem>28</asp:ListItem><asp:ListItem>29</asp:ListItem><asp:ListItem>30</asp:ListItem><asp:ListItem>31</asp:ListItem></asp:DropDownList>
    <asp:Label ID="lblDateTo" runat="server" /><asp:DropDownList ID="ddlDateTo" runat="server" onchange="GetSample()"><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem><asp:ListItem>7</asp:ListItem><asp:ListItem>8</asp:ListItem><asp:ListItem>9</asp:ListItem><asp:ListItem>10</asp:ListItem><asp:ListItem>11</asp:ListItem><asp:ListItem>12</asp:ListItem><asp:ListItem>13</asp:ListItem><asp:ListItem>14</asp:ListItem><asp:ListItem>15</asp:ListItem><asp:ListItem>16</asp:ListItem><asp:ListItem>17</asp:ListItem><asp:ListItem>18</asp:ListItem><asp:ListItem>19</asp:ListItem><asp:ListItem>20</asp:ListItem><asp:ListItem>21</asp:ListItem><asp:ListItem>22</asp:ListItem><asp:ListItem>23</asp:ListItem><asp:ListItem>24</asp:ListItem><asp:ListItem>25</asp:ListItem><asp:ListItem>26</asp:ListItem><asp:ListItem>27</asp:ListItem><asp:ListItem>28</asp:ListItem><asp:ListItem>29</asp:ListItem><asp:ListItem>30</asp:ListItem><asp:ListItem>31</asp:ListItem></asp:DropDownList>
    <asp:Label ID="Label3" runat="server" /><asp:Label ID="Label4" runat="server" /><span id="MonthData" runat="server"></span>
  </div>
  <asp:Label ID="lblEmailSendType" runat="server" />
  <asp:RadioButton ID="rbAttachment" runat="server" GroupName="SendType" Checked="true" onclick="SetAuthentication()" />
  <asp:RadioButton ID="rbLink" runat="server" GroupName="SendType" onclick="SetAuthentication()" />
  <div id="tdLoginRequired" runat="server">
    <asp:Label ID="lblLoginRequired" runat="server" />
    <asp:RadioButton ID="rbYes" runat="server" GroupName="Login" /><asp:RadioButton ID="rbNo" runat="server" GroupName="Login" Checked="true" />
  </div>
  <div id="trFiletype" runat="server">
    <asp:Label ID="lblFileType" runat="server" Text="File type" /><asp:DropDownList ID="ddlFileType" runat="server">
      <asp:ListItem>PDF</asp:ListItem><asp:ListItem>Excel</asp:ListItem><asp:ListItem>Word</asp:ListItem><asp:ListItem>RichText</asp:ListItem></asp:DropDownList>
  </div>
  <asp:Label ID="lblApprovalTO" runat="server" /><asp:TextBox ID="txtApprovalTO" runat="server" TextMode="MultiLine" />
  <asp:Button ID="btnApprovalTO" runat="server" OnClientClick="OpenEmailIds('To');return false;" />
  <asp:Label ID="lblApprovalCC" runat="server" /><asp:TextBox ID="txtApprovalCC" runat="server" TextMode="MultiLine" />
  <asp:Button ID="btnApprovalCC" runat="server" OnClientClick="OpenEmailIds('CC');return false;" />
  <asp:Label ID="lblEmailTemplate" runat="server" />
  <asp:Label ID="lblSubject" runat="server" AssociatedControlID="txtSubject" /><asp:TextBox ID="txtSubject" runat="server" MaxLength="200" />
  <asp:DropDownList ID="ddlInsertFields" runat="server" />
  <FTB:FreeTextBox ID="editor" runat="server" />
  <asp:LinkButton ID="btnSave" runat="server" OnClick="btnSave_Click" OnClientClick="return EmailScheduleCheck();" />
  <asp:LinkButton ID="btn_Delete" runat="server" Visible="false" />
  <asp:LinkButton ID="btnBack" runat="server" OnClick="btnBack_Click" />
</asp:Content>
