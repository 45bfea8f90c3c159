<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_TA_UI_Master_TerminalDatatypeView" %>
<!DOCTYPE html>
<html id="HtmlTerminalDataType" runat="server">
<head id="Head1" runat="server">
  <title></title>
  <link id="stylebootstrap" runat="server" rel="stylesheet" />
  <link id="stylefontawesome" runat="server" rel="stylesheet" />
  <link id="styleAdminLTE" runat="server" rel="stylesheet" />
  <link id="stylecustom" runat="server" rel="stylesheet" />
  <link id="stylefonts" runat="server" rel="stylesheet" />
</head>
<body>
<form id="form1" runat="server">
  <asp:Label ID="lbl_HeaderTerminalDatatype" runat="server" /> <asp:Label ID="lbl_BrandType" runat="server" /><br />
  <asp:Label ID="lblBrandType" runat="server" /> <asp:Label ID="lblTerminalType" runat="server" /><br />
  <asp:Label ID="lbl_TerminalType" runat="server" /> <asp:Label ID="lbl_Rawformat" runat="server" /><br />
  <asp:Label ID="lbl_RawDataFormat" runat="server" /> <asp:Label ID="lbl_FileType1" runat="server" /><br />
  <asp:Label ID="lbl_FileType" runat="server" /> <asp:Label ID="lbl_Conn_File_Path" runat="server" /><br />
  <asp:Label ID="lbl_FileSourcePath1" runat="server" /> <asp:Label ID="lbl_DelFileSourcePath" runat="server" /><br />
  <asp:Label ID="lbl_FileBackupPath1" runat="server" /> <asp:Label ID="lbl_DelFileBackupPath" runat="server" /><br />
  <asp:Label ID="lbl_FileBackupType1" runat="server" /> <asp:Label ID="lbl_DelFileBackupType" runat="server" /><br />
  <asp:Label ID="lbl_NumberofFields" runat="server" /> <asp:Label ID="lbl_NoOfFields" runat="server" /><br />
  <asp:Label ID="lbl_Delimiter1" runat="server" /> <asp:Label ID="lbl_Delimiter" runat="server" /><br />
  <asp:Label ID="lbl_StringEnclosedBy1" runat="server" /> <asp:Label ID="lbl_StringEnclosedBy" runat="server" /><br />
  <asp:Label ID="lbl_OurFormat1" runat="server" /> <asp:Label ID="lbl_RawFileFields1" runat="server" /><br />
  <asp:Label ID="lbl_ReaderNo1" runat="server" /> <asp:Label ID="lbl_DelReaderNo" runat="server" /><br />
  <asp:Label ID="lbl_CardNo1" runat="server" /> <asp:Label ID="lbl_DelCardNo" runat="server" /><br />
  <asp:Label ID="lbl_Type1" runat="server" /> <asp:Label ID="lbl_DelType" runat="server" /><br />
  <asp:Label ID="lbl_DateandTime1" runat="server" /> <asp:Label ID="lbl_DateTimeSeparate" runat="server" /><br />
  <asp:Label ID="lbl_Date4" runat="server" /> <asp:Label ID="lbl_DelDate" runat="server" /><br />
  <asp:Label ID="lbl_DateFormat1" runat="server" /> <asp:Label ID="lbl_DelDateFormat" runat="server" /><br />
  <asp:Label ID="lbl_Time4" runat="server" /> <asp:Label ID="lbl_DelTime" runat="server" /><br />
  <asp:Label ID="lbl_TimeFormat1" runat="server" /> <asp:Label ID="lbl_DelTimeFormat" runat="server" /><br />
  <asp:Label ID="lbl_DateTimeCombine" runat="server" /> <asp:Label ID="lbl_DateandTime2" runat="server" /><br />
  <asp:Label ID="lbl_DelDateTime" runat="server" /> <asp:Label ID="lbl_DateTimeFormat1" runat="server" /><br />
  <asp:Label ID="lbl_DelDateTimeFormat" runat="server" /> <asp:Label ID="lbl_Trans_Identifier" runat="server" /><br />
  <asp:Label ID="lbl_TransIdentifier1" runat="server" /> <asp:Label ID="lbl_DelTransIdentifier" runat="server" /><br />
  <asp:Label ID="lbl_TransIdentifierValue1" runat="server" /> <asp:Label ID="lbl_DelTIValue" runat="server" /><br />
  <asp:Label ID="lbl_Conn_File_Path1" runat="server" /> <asp:Label ID="lbl_FileSourcePath2" runat="server" /><br />
  <asp:Label ID="lbl_FLFileSourcePath" runat="server" /> <asp:Label ID="lbl_FileBackupPath2" runat="server" /><br />
  <asp:Label ID="lbl_FLFileBackupPath" runat="server" /> <asp:Label ID="lbl_FileBackupType2" runat="server" /><br />
  <asp:Label ID="lbl_FLFileBackupType" runat="server" /> <asp:Label ID="lbl_ReaderNo2" runat="server" /><br />
  <asp:Label ID="lbl_From1" runat="server" /> <asp:Label ID="lbl_FLReaderNoFrom" runat="server" /><br />
  <asp:Label ID="lbl_To1" runat="server" /> <asp:Label ID="lbl_FLReaderNoTo" runat="server" /><br />
  <asp:Label ID="lbl_CardNo2" runat="server" /> <asp:Label ID="lbl_From2" runat="server" /><br />
  <asp:Label ID="lbl_FLCardNoFrom" runat="server" /> <asp:Label ID="lbl_To2" runat="server" /><br />
  <asp:Label ID="lbl_FLCardNoTo" runat="server" /> <asp:Label ID="lbl_OurFormat2" runat="server" /><br />
  <asp:Label ID="lbl_RawFileFields2" runat="server" /> <asp:Label ID="lbl_DateandTime3" runat="server" /><br />
  <asp:Label ID="lbl_Date2" runat="server" /> <asp:Label ID="lbl_From3" runat="server" /><br />
  <asp:Label ID="lbl_FLDateFrom" runat="server" /> <asp:Label ID="lbl_To3" runat="server" /><br />
  <asp:Label ID="lbl_FLDateTo" runat="server" /> <asp:Label ID="lbl_DateFormat2" runat="server" /><br />
  <asp:Label ID="lbl_FLDateFormat" runat="server" /> <asp:Label ID="lbl_Time2" runat="server" /><br />
  <asp:Label ID="lbl_From4" runat="server" /> <asp:Label ID="lbl_FLTimeFrom" runat="server" /><br />
  <asp:Label ID="lbl_To4" runat="server" /> <asp:Label ID="lbl_FLTimeTo" runat="server" /><br />
  <asp:Label ID="lbl_TimeFormat2" runat="server" /> <asp:Label ID="lbl_FLTimeFormat" runat="server" /><br />
  <asp:Label ID="lblFixedLengthDateTimeCombine" runat="server" /> <asp:Label ID="lbl_From5" runat="server" /><br />
  <asp:Label ID="lbl_FLDateTimeFrom" runat="server" /> <asp:Label ID="lbl_To5" runat="server" /><br />
  <asp:Label ID="lbl_FLDateTimeTo" runat="server" /> <asp:Label ID="lbl_DateTimeFormat2" runat="server" /><br />
  <asp:Label ID="lbl_FLDateTimeFormat" runat="server" /> <asp:Label ID="lbl_Type2" runat="server" /><br />
  <asp:Label ID="lbl_From6" runat="server" /> <asp:Label ID="lbl_FLTypeFrom" runat="server" /><br />
  <asp:Label ID="lbl_To6" runat="server" /> <asp:Label ID="lbl_FLTypeTo" runat="server" /><br />
  <asp:Label ID="lbl_TransIdentifier2" runat="server" /> <asp:Label ID="lbl_From7" runat="server" /><br />
  <asp:Label ID="lbl_FLTransIdentifierFrom" runat="server" /> <asp:Label ID="lbl_To7" runat="server" /><br />
  <asp:Label ID="lbl_FLTransIdentifierTo" runat="server" /> <asp:Label ID="lbl_TransIdentifierValue2" runat="server" /><br />
  <asp:Label ID="lbl_FLTIValue" runat="server" /> <asp:Label ID="lbl_ConnectionString" runat="server" /><br />
  <asp:Label ID="lbl_ConnectionString1" runat="server" /> <asp:Label ID="lbl_DBServerName1" runat="server" /><br />
  <asp:Label ID="lbl_DBServerName" runat="server" /> <asp:Label ID="lbl_DBDatabaseName1" runat="server" /><br />
  <asp:Label ID="lbl_DBDatabaseName" runat="server" /> <asp:Label ID="lbl_DBUserName1" runat="server" /><br />
  <asp:Label ID="lbl_DBUserName" runat="server" /> <asp:Label ID="lbl_DBPassword1" runat="server" /><br />
  <asp:Label ID="lbl_DBPassword" runat="server" /> <asp:Label ID="lbl_MDBDataSource1" runat="server" /><br />
  <asp:Label ID="lbl_MDBDataSource" runat="server" /> <asp:Label ID="lbl_MDBUserName1" runat="server" /><br />
  <asp:Label ID="lbl_MDBUserName" runat="server" /> <asp:Label ID="lbl_MDBPassword1" runat="server" /><br />
  <asp:Label ID="lbl_MDBPassword" runat="server" /> <asp:Label ID="lbl_TableName1" runat="server" /><br />
  <asp:Label ID="lbl_TableName" runat="server" /> <asp:Label ID="lbl_OurFormat3" runat="server" /><br />
  <asp:Label ID="lbl_RawFileFields3" runat="server" /> <asp:Label ID="lbl_ReaderNo3" runat="server" /><br />
  <asp:Label ID="lbl_RDBMSReaderNo" runat="server" /> <asp:Label ID="lbl_CardNo3" runat="server" /><br />
  <asp:Label ID="lbl_RDBMSCardNo" runat="server" /> <asp:Label ID="lbl_Type3" runat="server" /><br />
  <asp:Label ID="lbl_RDBMSType" runat="server" /> <asp:Label ID="lbl_DateTimeSeparate1" runat="server" /><br />
  <asp:Label ID="lbl_Date3" runat="server" /> <asp:Label ID="lbl_RDBMSDate" runat="server" /><br />
  <asp:Label ID="lbl_DateFormat3" runat="server" /> <asp:Label ID="lbl_RDBMSDateFormat" runat="server" /><br />
  <asp:Label ID="lbl_Time3" runat="server" /> <asp:Label ID="lbl_RDBMSTime" runat="server" /><br />
  <asp:Label ID="lbl_TimeFormat3" runat="server" /> <asp:Label ID="lbl_RDBMSTimeFormat" runat="server" /><br />
  <asp:Label ID="lbl_DateTimeCombine1" runat="server" /> <asp:Label ID="lbl_DateandTime4" runat="server" /><br />
  <asp:Label ID="lbl_DateandTime5" runat="server" /> <asp:Label ID="lbl_RDBMSDateTime" runat="server" /><br />
  <asp:Label ID="lbl_DateTimeFormat3" runat="server" /> <asp:Label ID="lbl_RDBMSDateTimeFormat" runat="server" /><br />
  <asp:Label ID="lbl_Trans_Identifier1" runat="server" /> <asp:Label ID="lbl_TransIdentifier3" runat="server" /><br />
  <asp:Label ID="lbl_RDBMSTransIdentifier" runat="server" /> <asp:Label ID="lbl_TransIdentifierValue3" runat="server" /><br />
  <asp:Label ID="lbl_RDBMSTIValue" runat="server" /> <asp:Label ID="lbl_FlagField1" runat="server" /><br />
  <asp:Label ID="lbl_FlagField" runat="server" /> <asp:Label ID="lbl_DeleteStatusMain" runat="server" /><br />
  <asp:Label ID="lbl_DeleteStatus" runat="server" /><br />
  <asp:Button ID="btnModify" runat="server" OnClick="btnModify_Click" />
  <asp:Button ID="btnDelete" runat="server" OnClick="btnDelete_Click" />
  <asp:Button ID="btn_Restore" runat="server" OnClick="btn_Restore_Click" />
  <asp:Button ID="btn_PermanentDelete" runat="server" OnClick="btn_PermanentDelete_Click" />
  <asp:Button ID="btnCancel" runat="server" OnClick="btnCancel_Click" />
</form>
</body>
</html>
