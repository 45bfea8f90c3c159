<%@ Control Language="C#" AutoEventWireup="true" Inherits="UserControls_TA_uc_TransactionLeft" %>
<div id="mnu" runat="server"><span class="LeftMenuHeader">Transactions</span>
  <a class="leftMenu" href="../Transactions/TA_UI_Transactions_LeaveApplication.aspx">Leave application</a>
  <a class="leftMenu" href="../Transactions/TA_UI_Transactions_LeaveSanction.aspx">Leave sanction</a>
  <a class="leftMenu" href="../Transactions/TA_UI_Transactions_LeavePermission.aspx">Permission</a>
  <a class="leftMenu" href="../Transactions/TA_UI_Transactions_PermissionSanction.aspx">Permission sanction</a>
  <a class="leftMenu" href="../Transactions/TA_UI_Transactions_OnDutyEntryView.aspx">On duty</a>
  <a class="leftMenu" href="../Transactions/TA_UI_Transactions_ManualTimeEntryList.aspx">Manual time entry</a>
  <a class="leftMenu" href="../Transactions/TA_UI_Transactions_DataProcess.aspx">Data processing</a>
  <a class="leftMenu" href="../Transactions/TA_UI_Transaction_NonProcessedData.aspx">Non-processed data</a>
  <a class="leftMenu" href="../Transactions/TA_UI_Transaction_DataReprocessing.aspx">Data reprocessing</a>
  <a class="leftMenu" href="../Transactions/TA_UI_Transactions_MonthClosure.aspx">Month closure</a>
  <a class="leftMenu" href="../Transactions/TA_UI_Transactions_YearClosure.aspx">Year closure</a>
</div>
