#pragma warning disable 1591

using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Threading;
using System.Web.UI;

namespace ASP {
    
    
    /// <summary>
    /// Masters_TA_UI_Master_TerminalDatatypeModify class.
    /// </summary>
    public class Masters_TA_UI_Master_TerminalDatatypeModify : global::Base.BasePage, System.Web.SessionState.IRequiresSessionState {
        
        /// <summary>
        /// lbl_HeaderTerminalDatatype control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_HeaderTerminalDatatype;
        
        /// <summary>
        /// site control.
        /// </summary>
        protected global::System.Web.UI.WebControls.SiteMapPath site;
        
        /// <summary>
        /// lbl_IndicatesMandatoryFields control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_IndicatesMandatoryFields;
        
        /// <summary>
        /// lblmancount control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblmancount;
        
        /// <summary>
        /// lbl_BrandType control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_BrandType;
        
        /// <summary>
        /// lblBrandType control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblBrandType;
        
        /// <summary>
        /// lblTerminalType control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblTerminalType;
        
        /// <summary>
        /// rb_Yes control.
        /// </summary>
        protected global::System.Web.UI.WebControls.RadioButton rb_Yes;
        
        /// <summary>
        /// rb_No control.
        /// </summary>
        protected global::System.Web.UI.WebControls.RadioButton rb_No;
        
        /// <summary>
        /// lbl_Rawformat control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_Rawformat;
        
        /// <summary>
        /// lblRawDataFormat control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblRawDataFormat;
        
        /// <summary>
        /// lbl_Filetype control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_Filetype;
        
        /// <summary>
        /// lblFileType control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblFileType;
        
        /// <summary>
        /// lbl_ConStr control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_ConStr;
        
        /// <summary>
        /// lbl_FileSourcePath1 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_FileSourcePath1;
        
        /// <summary>
        /// txtDelimiterSourePath control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtDelimiterSourePath;
        
        /// <summary>
        /// lbl_FileBackupPath1 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_FileBackupPath1;
        
        /// <summary>
        /// txtDelimiterBackupPath control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtDelimiterBackupPath;
        
        /// <summary>
        /// lbl_DelBackupType control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_DelBackupType;
        
        /// <summary>
        /// rbt_DelMove control.
        /// </summary>
        protected global::System.Web.UI.WebControls.RadioButton rbt_DelMove;
        
        /// <summary>
        /// rbt_DelRename control.
        /// </summary>
        protected global::System.Web.UI.WebControls.RadioButton rbt_DelRename;
        
        /// <summary>
        /// lbl_NumberofFields control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_NumberofFields;
        
        /// <summary>
        /// txtNumberOfFields control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtNumberOfFields;
        
        /// <summary>
        /// lbl_Delimiter control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_Delimiter;
        
        /// <summary>
        /// txtDelimiter control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtDelimiter;
        
        /// <summary>
        /// lbl_StringEnclosedBy control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_StringEnclosedBy;
        
        /// <summary>
        /// txtStringEnclosedBy control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtStringEnclosedBy;
        
        /// <summary>
        /// lbl_OurFormat1 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_OurFormat1;
        
        /// <summary>
        /// lbl_RawFileFields1 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_RawFileFields1;
        
        /// <summary>
        /// lbl_ReaderNo1 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_ReaderNo1;
        
        /// <summary>
        /// ddlReaderNo control.
        /// </summary>
        protected global::System.Web.UI.WebControls.DropDownList ddlReaderNo;
        
        /// <summary>
        /// lbl_CardNo1 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_CardNo1;
        
        /// <summary>
        /// ddlCardNo control.
        /// </summary>
        protected global::System.Web.UI.WebControls.DropDownList ddlCardNo;
        
        /// <summary>
        /// lbl_Type1 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_Type1;
        
        /// <summary>
        /// ddlType control.
        /// </summary>
        protected global::System.Web.UI.WebControls.DropDownList ddlType;
        
        /// <summary>
        /// lbl_DateandTime1 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_DateandTime1;
        
        /// <summary>
        /// chk_EmployeeId1 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.CheckBox chk_EmployeeId1;
        
        /// <summary>
        /// rbtDelDateTimeSeperate control.
        /// </summary>
        protected global::System.Web.UI.WebControls.RadioButton rbtDelDateTimeSeperate;
        
        /// <summary>
        /// lblDelimiterDateTimeSeparate control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblDelimiterDateTimeSeparate;
        
        /// <summary>
        /// lbl_Date1 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_Date1;
        
        /// <summary>
        /// ddlDate control.
        /// </summary>
        protected global::System.Web.UI.WebControls.DropDownList ddlDate;
        
        /// <summary>
        /// lbl_DelDateFormat control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_DelDateFormat;
        
        /// <summary>
        /// txt_DelDateFormat control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txt_DelDateFormat;
        
        /// <summary>
        /// lbl_Time1 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_Time1;
        
        /// <summary>
        /// ddlTime control.
        /// </summary>
        protected global::System.Web.UI.WebControls.DropDownList ddlTime;
        
        /// <summary>
        /// lbl_DelTimeFormat control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_DelTimeFormat;
        
        /// <summary>
        /// txt_DelTimeFormat control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txt_DelTimeFormat;
        
        /// <summary>
        /// rbtDelDateTime control.
        /// </summary>
        protected global::System.Web.UI.WebControls.RadioButton rbtDelDateTime;
        
        /// <summary>
        /// lbl_DateandTime2 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_DateandTime2;
        
        /// <summary>
        /// lblData control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblData;
        
        /// <summary>
        /// lblDelimiterDateTimeCombine control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblDelimiterDateTimeCombine;
        
        /// <summary>
        /// ddlDateTime control.
        /// </summary>
        protected global::System.Web.UI.WebControls.DropDownList ddlDateTime;
        
        /// <summary>
        /// lbl_DelDateTimeFormat control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_DelDateTimeFormat;
        
        /// <summary>
        /// txt_DelDateTimeFormat control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txt_DelDateTimeFormat;
        
        /// <summary>
        /// chk_DelTransIdentifier control.
        /// </summary>
        protected global::System.Web.UI.WebControls.CheckBox chk_DelTransIdentifier;
        
        /// <summary>
        /// lbl_TransactionIdentifier1 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_TransactionIdentifier1;
        
        /// <summary>
        /// ddlTransactionIdentifier control.
        /// </summary>
        protected global::System.Web.UI.WebControls.DropDownList ddlTransactionIdentifier;
        
        /// <summary>
        /// lblDel_TIValue control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblDel_TIValue;
        
        /// <summary>
        /// txtDel_TIValue control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtDel_TIValue;
        
        /// <summary>
        /// lbl_ConStr1 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_ConStr1;
        
        /// <summary>
        /// lbl_FileSourcePath2 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_FileSourcePath2;
        
        /// <summary>
        /// txtFLSourcePath control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtFLSourcePath;
        
        /// <summary>
        /// lbl_FileBackupPath2 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_FileBackupPath2;
        
        /// <summary>
        /// txtFLBackupPath control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtFLBackupPath;
        
        /// <summary>
        /// lbl_FLBackupType control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_FLBackupType;
        
        /// <summary>
        /// rbt_FLMove control.
        /// </summary>
        protected global::System.Web.UI.WebControls.RadioButton rbt_FLMove;
        
        /// <summary>
        /// rbt_FLRename control.
        /// </summary>
        protected global::System.Web.UI.WebControls.RadioButton rbt_FLRename;
        
        /// <summary>
        /// lbl_ReaderNo2 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_ReaderNo2;
        
        /// <summary>
        /// lbl_From1 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_From1;
        
        /// <summary>
        /// txtFL_ReaderNoFrom control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtFL_ReaderNoFrom;
        
        /// <summary>
        /// lbl_To1 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_To1;
        
        /// <summary>
        /// txtFL_ReaderNoTo control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtFL_ReaderNoTo;
        
        /// <summary>
        /// lbl_CardNo2 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_CardNo2;
        
        /// <summary>
        /// chk_EmployeeId2 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.CheckBox chk_EmployeeId2;
        
        /// <summary>
        /// lbl_From2 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_From2;
        
        /// <summary>
        /// txtFL_CardNoFrom control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtFL_CardNoFrom;
        
        /// <summary>
        /// lbl_To2 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_To2;
        
        /// <summary>
        /// txtFL_CardNoTo control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtFL_CardNoTo;
        
        /// <summary>
        /// rbtFLDateTimeSeperate control.
        /// </summary>
        protected global::System.Web.UI.WebControls.RadioButton rbtFLDateTimeSeperate;
        
        /// <summary>
        /// lbl_OurFormat2 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_OurFormat2;
        
        /// <summary>
        /// lbl_RawFileFields2 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_RawFileFields2;
        
        /// <summary>
        /// lbl_DateandTime3 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_DateandTime3;
        
        /// <summary>
        /// lbl_Date2 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_Date2;
        
        /// <summary>
        /// lbl_From3 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_From3;
        
        /// <summary>
        /// txtFL_DateFrom control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtFL_DateFrom;
        
        /// <summary>
        /// lbl_To3 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_To3;
        
        /// <summary>
        /// txtFL_DateTo control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtFL_DateTo;
        
        /// <summary>
        /// lbl_FLDateFormat control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_FLDateFormat;
        
        /// <summary>
        /// txt_FLDateFormat control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txt_FLDateFormat;
        
        /// <summary>
        /// lbl_Time2 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_Time2;
        
        /// <summary>
        /// lbl_From4 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_From4;
        
        /// <summary>
        /// txtFL_TimeFrom control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtFL_TimeFrom;
        
        /// <summary>
        /// lbl_To4 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_To4;
        
        /// <summary>
        /// txtFL_TimeTo control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtFL_TimeTo;
        
        /// <summary>
        /// lbl_FLTimeFormat control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_FLTimeFormat;
        
        /// <summary>
        /// txt_FLTimeFormat control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txt_FLTimeFormat;
        
        /// <summary>
        /// rbtFLDateTime control.
        /// </summary>
        protected global::System.Web.UI.WebControls.RadioButton rbtFLDateTime;
        
        /// <summary>
        /// lblFixedLengthDateTimeCombine control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblFixedLengthDateTimeCombine;
        
        /// <summary>
        /// lbl_From5 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_From5;
        
        /// <summary>
        /// txtFL_DateTimeFrom control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtFL_DateTimeFrom;
        
        /// <summary>
        /// lbl_To5 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_To5;
        
        /// <summary>
        /// txtFL_DateTimeTo control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtFL_DateTimeTo;
        
        /// <summary>
        /// lbl_FLDateTimeFormat control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_FLDateTimeFormat;
        
        /// <summary>
        /// txt_FLDateTimeFormat control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txt_FLDateTimeFormat;
        
        /// <summary>
        /// lbl_Type2 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_Type2;
        
        /// <summary>
        /// lbl_From6 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_From6;
        
        /// <summary>
        /// txtFL_TypeFrom control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtFL_TypeFrom;
        
        /// <summary>
        /// lbl_To6 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_To6;
        
        /// <summary>
        /// txtFL_TypeTo control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtFL_TypeTo;
        
        /// <summary>
        /// chk_FLTransIdentifier control.
        /// </summary>
        protected global::System.Web.UI.WebControls.CheckBox chk_FLTransIdentifier;
        
        /// <summary>
        /// lbl_From7 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_From7;
        
        /// <summary>
        /// txtFL_TransIdentifierFrom control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtFL_TransIdentifierFrom;
        
        /// <summary>
        /// lbl_To7 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_To7;
        
        /// <summary>
        /// txtFL_TransIdentifierTo control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtFL_TransIdentifierTo;
        
        /// <summary>
        /// lblFL_TIValue control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblFL_TIValue;
        
        /// <summary>
        /// txtFL_TIValue control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtFL_TIValue;
        
        /// <summary>
        /// txtConnectionString control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtConnectionString;
        
        /// <summary>
        /// lbl_ConnectionString control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_ConnectionString;
        
        /// <summary>
        /// lbl_DBServerName control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_DBServerName;
        
        /// <summary>
        /// txtServerName control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtServerName;
        
        /// <summary>
        /// lbl_DBDatabaseName control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_DBDatabaseName;
        
        /// <summary>
        /// txtDBName control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtDBName;
        
        /// <summary>
        /// lbl_DBUserName control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_DBUserName;
        
        /// <summary>
        /// txtDBUserName control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtDBUserName;
        
        /// <summary>
        /// lbl_DBPassword control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_DBPassword;
        
        /// <summary>
        /// txtDBPassword control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtDBPassword;
        
        /// <summary>
        /// lbl_MDBDataSource control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_MDBDataSource;
        
        /// <summary>
        /// txtMDBDataSource control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtMDBDataSource;
        
        /// <summary>
        /// lbl_MDBUserName control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_MDBUserName;
        
        /// <summary>
        /// txtMDBUserName control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtMDBUserName;
        
        /// <summary>
        /// lbl_MDBPassword control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_MDBPassword;
        
        /// <summary>
        /// txtMDBPassword control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtMDBPassword;
        
        /// <summary>
        /// lbl_TableName control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_TableName;
        
        /// <summary>
        /// txtTableName control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtTableName;
        
        /// <summary>
        /// lbl_OurFormat3 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_OurFormat3;
        
        /// <summary>
        /// lbl_RawFileFields3 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_RawFileFields3;
        
        /// <summary>
        /// lbl_ReaderNo3 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_ReaderNo3;
        
        /// <summary>
        /// txtRDBMSReaderNo control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtRDBMSReaderNo;
        
        /// <summary>
        /// lbl_CardNo3 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_CardNo3;
        
        /// <summary>
        /// txtRDBMSCardNo control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtRDBMSCardNo;
        
        /// <summary>
        /// lbl_Type3 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_Type3;
        
        /// <summary>
        /// txtRDBMSType control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtRDBMSType;
        
        /// <summary>
        /// chk_EmployeeId3 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.CheckBox chk_EmployeeId3;
        
        /// <summary>
        /// rbtDateTimeSeperate control.
        /// </summary>
        protected global::System.Web.UI.WebControls.RadioButton rbtDateTimeSeperate;
        
        /// <summary>
        /// lblDBMSDateTimeSeparate control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblDBMSDateTimeSeparate;
        
        /// <summary>
        /// lbl_Date3 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_Date3;
        
        /// <summary>
        /// txtRDBMSDate control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtRDBMSDate;
        
        /// <summary>
        /// lbl_RDBMSDateFormat control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_RDBMSDateFormat;
        
        /// <summary>
        /// txt_RDBMSDateFormat control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txt_RDBMSDateFormat;
        
        /// <summary>
        /// chkEncrypted control.
        /// </summary>
        protected global::System.Web.UI.WebControls.CheckBox chkEncrypted;
        
        /// <summary>
        /// lbl_Time3 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_Time3;
        
        /// <summary>
        /// txtRDBMSTime control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtRDBMSTime;
        
        /// <summary>
        /// lbl_RDBMSTimeFormat control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_RDBMSTimeFormat;
        
        /// <summary>
        /// txt_RDBMSTimeFormat control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txt_RDBMSTimeFormat;
        
        /// <summary>
        /// rbtDateTime control.
        /// </summary>
        protected global::System.Web.UI.WebControls.RadioButton rbtDateTime;
        
        /// <summary>
        /// lbl_DateandTime4 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_DateandTime4;
        
        /// <summary>
        /// lbl_DateandTime5 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_DateandTime5;
        
        /// <summary>
        /// lblDBMSDateTimeCombine control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblDBMSDateTimeCombine;
        
        /// <summary>
        /// txtRDBMSDateTime control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtRDBMSDateTime;
        
        /// <summary>
        /// lbl_RDBMSDateTimeFormat control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_RDBMSDateTimeFormat;
        
        /// <summary>
        /// txt_RDBMSDateTimeFormat control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txt_RDBMSDateTimeFormat;
        
        /// <summary>
        /// chk_TransIdentifier control.
        /// </summary>
        protected global::System.Web.UI.WebControls.CheckBox chk_TransIdentifier;
        
        /// <summary>
        /// lbl_TransactionIdentifier3 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_TransactionIdentifier3;
        
        /// <summary>
        /// txt_RDBMSTransactionIdentifier control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txt_RDBMSTransactionIdentifier;
        
        /// <summary>
        /// lbl_TIValue control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_TIValue;
        
        /// <summary>
        /// txt_TIValue control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txt_TIValue;
        
        /// <summary>
        /// lbl_FlagField control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_FlagField;
        
        /// <summary>
        /// txt_FlagField control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txt_FlagField;
        
        /// <summary>
        /// btnModify control.
        /// </summary>
        protected global::System.Web.UI.WebControls.LinkButton btnModify;
        
        /// <summary>
        /// btnCancel control.
        /// </summary>
        protected global::System.Web.UI.WebControls.LinkButton btnCancel;
        
        /// <summary>
        /// Built in Page_Load from the language name held in session, and read by LoadStrings, by
        /// the alert list and by every Message call, so Page_Load must set it before calling any of
        /// them; a key missing from the resources makes GetString return null.
        /// </summary>
        private ResourceManager rm;
        /// <summary>
        /// Culture of the request thread, captured in Page_Load and passed to every GetString call
        /// after that point; the alert list in Page_Load is looked up without it and so uses the
        /// current UI culture.
        /// </summary>
        private CultureInfo ci;
        /// <summary>
        /// Record id decrypted from the TerminalDatatype_ID query value on every request, postbacks
        /// included, because nothing keeps it between requests; GetTerminalDatatypeDetails loads by
        /// it and btnModify_Click updates by it. Convert.ToInt16 limits it to the range -32768
        /// through 32767.
        /// </summary>
        private int TerminalDatatypeID;
        /// <summary>
        /// Parsed from the EmpAutoID session value on every load and passed to
        /// Update_TerminalDatatype as the modifying user; int.Parse throws when that session value
        /// is missing or is not a whole number.
        /// </summary>
        private int gintUserId;
        /// <summary>
        /// Used only by UserRights to fetch the rights table for the session's user group.
        /// </summary>
        private Cls_CheckUser objCheckUser = new Cls_CheckUser();
        private DataSet ds_Checkuser = new DataSet();
        /// <summary>
        /// The one data object for the page: it loads the record, runs the brand scripts, performs
        /// the duplicate check and writes the update.
        /// </summary>
        private TerminalDatatypeEventData objTerminalDatatype = new TerminalDatatypeEventData();
        private cls_Common objCommon = new cls_Common();
        /// <summary>
        /// Stays empty unless the session holds UserGroupName; Page_Load sets it before
        /// GetTerminalDatatypeDetails, which passes it to the select call together with the id.
        /// </summary>
        private string gstrUserGroupName = string.Empty;
        /// <summary>
        /// Filled only by GetTerminalDatatypeDetails; its first table holds the record, and only
        /// the first row of that table is ever read.
        /// </summary>
        private DataSet dsTerminalDataType = new DataSet();
        private DataTable dtTerminalDataType = new DataTable();
        
        /// <summary>
        /// Profile property.
        /// </summary>
        protected new global::System.Web.Profile.DefaultProfile Profile {
            // Casts the request's profile to the default profile type, so the getter throws
            // InvalidCastException if the configured profile is of another class.
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// ApplicationInstance property.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance {
            // Same cast pattern for the application object, typed as the global_asax class.
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Runs on every request, first load and postback alike, and the order of its steps
        /// matters: resources come before captions and alerts, rights come before data, and the
        /// record id comes before the first-request load that uses it.
        /// </summary>
        protected override void Page_Load(object sender, EventArgs e) {
            // The base page's load runs first, before anything on this page reads session values
            // or controls.
            base.Page_Load(sender, e);
            string resourceName = Convert.ToString(Session["Session_ActiveLanguage"]);
            // The session language string names the resource set inside the App_GlobalResources
            // assembly; if it names no set there, the first GetString call throws
            // MissingManifestResourceException.
            rm = new ResourceManager(resourceName, Assembly.Load("App_GlobalResources"));
            ci = Thread.CurrentThread.CurrentCulture;
            // Points the breadcrumb control at the site map provider named in session.
            site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
            // Captions are loaded on every request, not only the first, so they follow the session
            // language on postbacks as well.
            LoadStrings(ci);
            gintUserId = int.Parse(Convert.ToString(Session["EmpAutoID"]));
            
            // The order of these 51 keys is a contract with the client script: the messages are
            // handed to SetAlertMessages as positional arguments, so inserting, removing or
            // reordering a key shifts every later message onto the wrong parameter.
            string[] alertKeys = new string[] {
                "Alert_SelectBrandType", "Alert_FillRawDataFormat", "Alert_SelectFileType",
                "Alert_FillDelimiterSourcePath", "Alert_FillDelimiterBackupPath", "Alert_CheckBackupTypeRadioButton",
                "Alert_FillNumberOfFieldsPath", "Alert_FillDelimiter", "ALert_SelectReaderNumber",
                "ALert_SelectCardNumber", "Alert_CheckRadioButton", "ALert_SelectDate",
                "Alert_EnterDateFormat", "Alert_SelectTime", "Alert_EnterTimeFormat",
                "Alert_SelectDateTime", "Alert_EnterDateTimeFormat", "ReqField_PunchType",
                "Alert_SelectTransactionIdentifier", "Alert_EnterTransactionIndentifierValue", "ALert_SelectdifferentFieldNamesintheDropdownLists",
                "Alert_FillSourcePath", "Alert_FillBackupPath", "Alert_FillReaderNumberFrom",
                "Alert_FillReaderNumberTo", "Alert_FillCardNumberFrom", "Alert_FillCardNumberTo",
                "Alert_FillDateFrom", "Alert_FillDateTo", "Alert_FillTimeFrom",
                "Alert_FillTimeTo", "Alert_FillDateTimeFrom", "Alert_FillDateTimeTo",
                "Alert_FillPunchTypeFrom", "Alert_FillPunchTypeTo", "Alert_EnterTransactionIdentifierFrom",
                "Alert_EnterTransactionIdentifierTo", "Alert_FillConnectionString", "Aleart_FillDBDatabaseName",
                "Aleart_FillDBServerName", "Aleart_FillMDBDataSource", "Alert_FillTableName",
                "Alert_FillReaderNumberFieldName", "Alert_FillCardNumberFieldName", "Alert_FillDateTimeFieldName",
                "Alert_FillDateFieldName", "Alert_FillTimeFieldName", "Alert_FillPunchTypeFieldName",
                "Alert_EnterTransactionIdentifier", "Alert_EnterFlagFieldName", "Alert_ConfirmSave"
            };
            // One message per key at the same index; a key missing from the resources yields null,
            // which string.Join writes out as an empty argument.
            string[] alertMessages = new string[alertKeys.Length];
            for (int index = 0; index < alertKeys.Length; index++) {
                alertMessages[index] = rm.GetString(alertKeys[index]);
            }
            // Joins the messages with "','" and wraps the result in one outer pair of quotes, so
            // two messages A and B become the call SetAlertMessages('A','B') inside a script
            // block.
            string script = "<script language='javascript'>" + "SetAlertMessages('" + string.Join("','", alertMessages) + "');" + "</script>";
            // The key SetAlertMessages means the block is emitted only once per response, even if
            // this line runs more than once.
            Page.RegisterStartupScript("SetAlertMessages", script);
            
            // Rights are checked before the record is decrypted or loaded; a user without the
            // right is redirected, and the redirect ends the request so nothing below runs.
            UserRights();
            // The group name is read only when present, so a missing value leaves the empty
            // default in place.
            if (Session["UserGroupName"] != null) {
                gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);
            }
            // Any failure here, whether a missing or undecryptable query value or a number outside
            // the Int16 range such as 40000, lands in the catch and sends the user to the landing
            // page; the redirect ends the request there.
            try {
                TerminalDatatypeID = Convert.ToInt16(Cryptographys.Cryptography.Decrypt(Convert.ToString(Request.QueryString["TerminalDatatype_ID"]), "ENCRYPTION_KEY_PLACEHOLDER"));
            } catch {
                Response.Redirect("MasterLandingPage.aspx");
            }
            // Controls are filled from the database only on the first request; on postbacks they
            // keep the values the user posted, which a reload here would overwrite.
            if (!IsPostBack) {
                GetTerminalDatatypeDetails(TerminalDatatypeID);
                // Runs after the record is loaded, once per first request, with fixed arguments.
                objCommon.menu("Terminal", "223");
            }
            // Every postback recomputes the enabled state of all three date and time groups from
            // their radio buttons, whatever the file type, so the state matches the user's choice
            // before btnModify_Click or any other event handler runs later in the same request.
            if (IsPostBack) {
                // Delimiter section: with the combined radio checked, the combined dropdown and
                // its format box are enabled and tinted while the separate date and time inputs
                // are disabled and white; otherwise it is the reverse. The same colour rule holds
                // for the two groups below.
                if (rbtDelDateTime.Checked) {
                    ddlDateTime.Enabled = true;
                    txt_DelDateTimeFormat.Enabled = true;
                    ddlDateTime.BackColor = ColorTranslator.FromHtml("#d3dbe7");
                    txt_DelDateTimeFormat.BackColor = ColorTranslator.FromHtml("#d3dbe7");
                    ddlDate.Enabled = false;
                    txt_DelDateFormat.Enabled = false;
                    ddlTime.Enabled = false;
                    txt_DelTimeFormat.Enabled = false;
                    ddlDate.BackColor = ColorTranslator.FromHtml("#ffffff");
                    txt_DelDateFormat.BackColor = ColorTranslator.FromHtml("#ffffff");
                    ddlTime.BackColor = ColorTranslator.FromHtml("#ffffff");
                    txt_DelTimeFormat.BackColor = ColorTranslator.FromHtml("#ffffff");
                } else {
                    ddlDateTime.Enabled = false;
                    txt_DelDateTimeFormat.Enabled = false;
                    ddlDateTime.BackColor = ColorTranslator.FromHtml("#ffffff");
                    txt_DelDateTimeFormat.BackColor = ColorTranslator.FromHtml("#ffffff");
                    ddlDate.Enabled = true;
                    txt_DelDateFormat.Enabled = true;
                    ddlTime.Enabled = true;
                    txt_DelTimeFormat.Enabled = true;
                    ddlDate.BackColor = ColorTranslator.FromHtml("#d3dbe7");
                    txt_DelDateFormat.BackColor = ColorTranslator.FromHtml("#d3dbe7");
                    ddlTime.BackColor = ColorTranslator.FromHtml("#d3dbe7");
                    txt_DelTimeFormat.BackColor = ColorTranslator.FromHtml("#d3dbe7");
                }
                // Fixed-length section: the combined choice enables the from and to positions and
                // the format of the combined value and disables the six separate date and time
                // inputs; any other state enables those six instead.
                if (rbtFLDateTime.Checked) {
                    txtFL_DateTimeFrom.Enabled = true;
                    txtFL_DateTimeTo.Enabled = true;
                    txt_FLDateTimeFormat.Enabled = true;
                    txtFL_DateTimeFrom.BackColor = ColorTranslator.FromHtml("#d3dbe7");
                    txtFL_DateTimeTo.BackColor = ColorTranslator.FromHtml("#d3dbe7");
                    txt_FLDateTimeFormat.BackColor = ColorTranslator.FromHtml("#d3dbe7");
                    txtFL_DateFrom.Enabled = false;
                    txtFL_DateTo.Enabled = false;
                    txt_FLDateFormat.Enabled = false;
                    txtFL_TimeFrom.Enabled = false;
                    txtFL_TimeTo.Enabled = false;
                    txt_FLTimeFormat.Enabled = false;
                    txtFL_DateFrom.BackColor = ColorTranslator.FromHtml("#ffffff");
                    txtFL_DateTo.BackColor = ColorTranslator.FromHtml("#ffffff");
                    txt_FLDateFormat.BackColor = ColorTranslator.FromHtml("#ffffff");
                    txtFL_TimeFrom.BackColor = ColorTranslator.FromHtml("#ffffff");
                    txtFL_TimeTo.BackColor = ColorTranslator.FromHtml("#ffffff");
                    txt_FLTimeFormat.BackColor = ColorTranslator.FromHtml("#ffffff");
                } else {
                    txtFL_DateTimeFrom.Enabled = false;
                    txtFL_DateTimeTo.Enabled = false;
                    txt_FLDateTimeFormat.Enabled = false;
                    txtFL_DateTimeFrom.BackColor = ColorTranslator.FromHtml("#ffffff");
                    txtFL_DateTimeTo.BackColor = ColorTranslator.FromHtml("#ffffff");
                    txt_FLDateTimeFormat.BackColor = ColorTranslator.FromHtml("#ffffff");
                    txtFL_DateFrom.Enabled = true;
                    txtFL_DateTo.Enabled = true;
                    txt_FLDateFormat.Enabled = true;
                    txtFL_TimeFrom.Enabled = true;
                    txtFL_TimeTo.Enabled = true;
                    txt_FLTimeFormat.Enabled = true;
                    txtFL_DateFrom.BackColor = ColorTranslator.FromHtml("#d3dbe7");
                    txtFL_DateTo.BackColor = ColorTranslator.FromHtml("#d3dbe7");
                    txt_FLDateFormat.BackColor = ColorTranslator.FromHtml("#d3dbe7");
                    txtFL_TimeFrom.BackColor = ColorTranslator.FromHtml("#d3dbe7");
                    txtFL_TimeTo.BackColor = ColorTranslator.FromHtml("#d3dbe7");
                    txt_FLTimeFormat.BackColor = ColorTranslator.FromHtml("#d3dbe7");
                }
                // The RDBMS and MDB sections share these controls, so this one block serves both
                // file types.
                if (rbtDateTime.Checked) {
                    txtRDBMSDateTime.Enabled = true;
                    txt_RDBMSDateTimeFormat.Enabled = true;
                    txtRDBMSDateTime.BackColor = ColorTranslator.FromHtml("#d3dbe7");
                    txt_RDBMSDateTimeFormat.BackColor = ColorTranslator.FromHtml("#d3dbe7");
                    txtRDBMSDate.Enabled = false;
                    txt_RDBMSDateFormat.Enabled = false;
                    txtRDBMSTime.Enabled = false;
                    txt_RDBMSTimeFormat.Enabled = false;
                    txtRDBMSDate.BackColor = ColorTranslator.FromHtml("#ffffff");
                    txt_RDBMSDateFormat.BackColor = ColorTranslator.FromHtml("#ffffff");
                    txtRDBMSTime.BackColor = ColorTranslator.FromHtml("#ffffff");
                    txt_RDBMSTimeFormat.BackColor = ColorTranslator.FromHtml("#ffffff");
                } else {
                    txtRDBMSDateTime.Enabled = false;
                    txt_RDBMSDateTimeFormat.Enabled = false;
                    txtRDBMSDateTime.BackColor = ColorTranslator.FromHtml("#ffffff");
                    txt_RDBMSDateTimeFormat.BackColor = ColorTranslator.FromHtml("#ffffff");
                    txtRDBMSDate.Enabled = true;
                    txt_RDBMSDateFormat.Enabled = true;
                    txtRDBMSTime.Enabled = true;
                    txt_RDBMSTimeFormat.Enabled = true;
                    txtRDBMSDate.BackColor = ColorTranslator.FromHtml("#d3dbe7");
                    txt_RDBMSDateFormat.BackColor = ColorTranslator.FromHtml("#d3dbe7");
                    txtRDBMSTime.BackColor = ColorTranslator.FromHtml("#d3dbe7");
                    txt_RDBMSTimeFormat.BackColor = ColorTranslator.FromHtml("#d3dbe7");
                }
            }
        }
        
        /// <summary>
        /// Loads the record and copies its columns into the controls. Only the first row is read,
        /// and an empty result returns early, leaving every control as declared in markup. Each
        /// column is checked against DBNull before use, so a null column leaves the control's text
        /// unchanged rather than writing an empty string.
        /// </summary>
        private void GetTerminalDatatypeDetails(int TerminalDatatypeID) {
            // The group name is passed with the id; the first table of the returned set must exist
            // even when it has no rows, because it is indexed directly.
            dsTerminalDataType = objTerminalDatatype.Select_TerminalDatatypebyId(TerminalDatatypeID, gstrUserGroupName);
            dtTerminalDataType = dsTerminalDataType.Tables[0];
            if (dtTerminalDataType.Rows.Count <= 0) {
                return;
            }
            // All columns below are read from this one row, whatever the file type, so the row
            // must carry every column named here.
            DataRow row = dtTerminalDataType.Rows[0];
            
            if (row["DisplayName"] != DBNull.Value) {
                lblBrandType.Text = Convert.ToString(row["DisplayName"]);
            }
            if (row["Raw_Data_Format"] != DBNull.Value) {
                lblRawDataFormat.Text = Convert.ToString(row["Raw_Data_Format"]);
            }
            if (row["FileType"] != DBNull.Value) {
                lblFileType.Text = Convert.ToString(row["FileType"]);
            }
            // A stored 1 selects Yes and any other non-null number selects No; a null value leaves
            // both radios as declared in markup.
            if (row["IsFreeScan"] != DBNull.Value) {
                if (Convert.ToInt32(row["IsFreeScan"]) == 1) {
                    rb_Yes.Checked = true;
                    rb_No.Checked = false;
                } else {
                    rb_No.Checked = true;
                    rb_Yes.Checked = false;
                }
            }
            
            // The file type shown in the label decides which section is filled, and the comparison
            // is exact: the stored text must be Delimiter, Fixed Length, RDBMS or MDB, or no
            // section is filled at all. lblmancount receives 8, 7, 7 or 6 for these four types.
            if (lblFileType.Text == "Delimiter") {
                lblmancount.Text = "8";
                if (row["File_SourcePath"] != DBNull.Value) {
                    txtDelimiterSourePath.Text = Convert.ToString(row["File_SourcePath"]);
                }
                if (row["File_BackupPath"] != DBNull.Value) {
                    txtDelimiterBackupPath.Text = Convert.ToString(row["File_BackupPath"]);
                }
                if (row["Delimiter_NoOfFields"] != DBNull.Value) {
                    txtNumberOfFields.Text = Convert.ToString(row["Delimiter_NoOfFields"]);
                }
                // MF checks the move radio and SF the rename radio; any other stored code leaves
                // both unchecked, and btnModify_Click then sends an empty backup type unless the
                // user picks one.
                if (row["File_BackupType"] != DBNull.Value) {
                    if (Convert.ToString(row["File_BackupType"]) == "MF") {
                        rbt_DelMove.Checked = true;
                    } else if (Convert.ToString(row["File_BackupType"]) == "SF") {
                        rbt_DelRename.Checked = true;
                    }
                }
                // The lists must be rebuilt here, after the field count is in its text box and
                // before the stored field names below are selected, because SelectedValue only
                // accepts an item already in the list. For a count of 5, a stored value of Field7
                // is not in the list and the setter throws ArgumentOutOfRangeException.
                FillDropDownLists();
                if (row["Delimiter_Delimiter"] != DBNull.Value) {
                    txtDelimiter.Text = Convert.ToString(row["Delimiter_Delimiter"]);
                }
                if (row["Delimiter_StringEnclosedBy"] != DBNull.Value) {
                    txtStringEnclosedBy.Text = Convert.ToString(row["Delimiter_StringEnclosedBy"]);
                }
                // The stored reader-number field name, such as Field2, is selected by value, which
                // equals the item text.
                if (row["Delimiter_ReaderNo"] != DBNull.Value) {
                    ddlReaderNo.SelectedValue = Convert.ToString(row["Delimiter_ReaderNo"]);
                }
                // Boolean columns convert to the text True or False, so only a true value checks
                // the box; the same text test is used for every bit column below.
                if (row["IsEmployeeId"] != DBNull.Value && Convert.ToString(row["IsEmployeeId"]) == "True") {
                    chk_EmployeeId1.Checked = true;
                }
                if (row["Delimiter_CardNo"] != DBNull.Value) {
                    ddlCardNo.SelectedValue = Convert.ToString(row["Delimiter_CardNo"]);
                }
                // True chooses the combined date-time field and False the separate date and time
                // fields, and the enabled state of the two groups is set to match; any other text
                // leaves both radios and states as declared in markup.
                if (row["Delimiter_DateTimeBit"] != DBNull.Value) {
                    if (Convert.ToString(row["Delimiter_DateTimeBit"]) == "True") {
                        rbtDelDateTime.Checked = true;
                        if (row["Delimiter_DateTime"] != DBNull.Value) {
                            ddlDateTime.SelectedValue = Convert.ToString(row["Delimiter_DateTime"]);
                        }
                        if (row["DateTimeFormat"] != DBNull.Value) {
                            txt_DelDateTimeFormat.Text = Convert.ToString(row["DateTimeFormat"]);
                        }
                        // On this first load the enabled group is set to white and the disabled
                        // group tinted; on postbacks Page_Load reapplies the enabled state and its
                        // own colours from the radio each time.
                        ddlDateTime.Enabled = true;
                        txt_DelDateTimeFormat.Enabled = true;
                        ddlDateTime.BackColor = ColorTranslator.FromHtml("#ffffff");
                        txt_DelDateTimeFormat.BackColor = ColorTranslator.FromHtml("#ffffff");
                        ddlDate.Enabled = false;
                        txt_DelDateFormat.Enabled = false;
                        ddlTime.Enabled = false;
                        txt_DelTimeFormat.Enabled = false;
                        ddlDate.BackColor = ColorTranslator.FromHtml("#d3dbe7");
                        txt_DelDateFormat.BackColor = ColorTranslator.FromHtml("#d3dbe7");
                        ddlTime.BackColor = ColorTranslator.FromHtml("#d3dbe7");
                        txt_DelTimeFormat.BackColor = ColorTranslator.FromHtml("#d3dbe7");
                    } else if (Convert.ToString(row["Delimiter_DateTimeBit"]) == "False") {
                        rbtDelDateTimeSeperate.Checked = true;
                        // The stored date and time field names are selected only when both columns
                        // are non-null, so a record holding just one of them shows neither.
                        if (row["Delimiter_Date"] != DBNull.Value && row["Delimiter_Time"] != DBNull.Value) {
                            ddlDate.SelectedValue = Convert.ToString(row["Delimiter_Date"]);
                            ddlTime.SelectedValue = Convert.ToString(row["Delimiter_Time"]);
                        }
                        // The two format strings are filled independently of the field names
                        // above, each on its own null check.
                        if (row["DateFormat"] != DBNull.Value) {
                            txt_DelDateFormat.Text = Convert.ToString(row["DateFormat"]);
                        }
                        if (row["TimeFormat"] != DBNull.Value) {
                            txt_DelTimeFormat.Text = Convert.ToString(row["TimeFormat"]);
                        }
                        ddlDateTime.Enabled = false;
                        txt_DelDateTimeFormat.Enabled = false;
                        ddlDateTime.BackColor = ColorTranslator.FromHtml("#d3dbe7");
                        txt_DelDateTimeFormat.BackColor = ColorTranslator.FromHtml("#d3dbe7");
                        ddlDate.Enabled = true;
                        txt_DelDateFormat.Enabled = true;
                        ddlTime.Enabled = true;
                        txt_DelTimeFormat.Enabled = true;
                        ddlDate.BackColor = ColorTranslator.FromHtml("#ffffff");
                        txt_DelDateFormat.BackColor = ColorTranslator.FromHtml("#ffffff");
                        ddlTime.BackColor = ColorTranslator.FromHtml("#ffffff");
                        txt_DelTimeFormat.BackColor = ColorTranslator.FromHtml("#ffffff");
                    }
                }
                // The punch type is selected by its stored field name in the same Field1 to FieldN
                // list built above.
                ddlType.SelectedValue = Convert.ToString(row["Delimiter_Type"]);
                // Transaction identifier values are loaded only when the bit column is true;
                // otherwise the checkbox and its fields keep their markup state.
                if (row["TransactionIdentifierBit"] != DBNull.Value && Convert.ToString(row["TransactionIdentifierBit"]) == "True") {
                    chk_DelTransIdentifier.Checked = true;
                    if (row["Delimiter_TransactionIdentifier"] != DBNull.Value) {
                        ddlTransactionIdentifier.SelectedValue = Convert.ToString(row["Delimiter_TransactionIdentifier"]);
                    }
                    if (row["TransactionIdentifierValue"] != DBNull.Value) {
                        txtDel_TIValue.Text = Convert.ToString(row["TransactionIdentifierValue"]);
                    }
                }
            } else if (lblFileType.Text == "Fixed Length") {
                // Fixed-length records store numeric from and to positions for each value, and
                // these are shown as text in paired boxes.
                lblmancount.Text = "7";
                if (row["File_SourcePath"] != DBNull.Value) {
                    txtFLSourcePath.Text = Convert.ToString(row["File_SourcePath"]);
                }
                if (row["File_BackupPath"] != DBNull.Value) {
                    txtFLBackupPath.Text = Convert.ToString(row["File_BackupPath"]);
                }
                if (row["File_BackupType"] != DBNull.Value) {
                    if (Convert.ToString(row["File_BackupType"]) == "MF") {
                        rbt_FLMove.Checked = true;
                    } else if (Convert.ToString(row["File_BackupType"]) == "SF") {
                        rbt_FLRename.Checked = true;
                    }
                }
                // Reader number positions: the from and to values each go into their own box on
                // separate null checks.
                if (row["FixedLength_ReaderNoFrom"] != DBNull.Value) {
                    txtFL_ReaderNoFrom.Text = Convert.ToString(row["FixedLength_ReaderNoFrom"]);
                }
                if (row["FixedLength_ReaderNoTo"] != DBNull.Value) {
                    txtFL_ReaderNoTo.Text = Convert.ToString(row["FixedLength_ReaderNoTo"]);
                }
                if (row["IsEmployeeId"] != DBNull.Value && Convert.ToString(row["IsEmployeeId"]) == "True") {
                    chk_EmployeeId2.Checked = true;
                }
                if (row["FixedLength_CardNoFrom"] != DBNull.Value) {
                    txtFL_CardNoFrom.Text = Convert.ToString(row["FixedLength_CardNoFrom"]);
                }
                if (row["FixedLength_CardNoTo"] != DBNull.Value) {
                    txtFL_CardNoTo.Text = Convert.ToString(row["FixedLength_CardNoTo"]);
                }
                // Same True and False rule as the delimiter section, applied to positions instead
                // of field names.
                if (row["FixedLength_DateTimeBit"] != DBNull.Value) {
                    if (Convert.ToString(row["FixedLength_DateTimeBit"]) == "True") {
                        rbtFLDateTime.Checked = true;
                        if (row["FixedLength_DateTimeFrom"] != DBNull.Value) {
                            txtFL_DateTimeFrom.Text = Convert.ToString(row["FixedLength_DateTimeFrom"]);
                        }
                        if (row["FixedLength_DateTimeTo"] != DBNull.Value) {
                            txtFL_DateTimeTo.Text = Convert.ToString(row["FixedLength_DateTimeTo"]);
                        }
                        if (row["DateTimeFormat"] != DBNull.Value) {
                            txt_FLDateTimeFormat.Text = Convert.ToString(row["DateTimeFormat"]);
                        }
                        txtFL_DateTimeFrom.Enabled = true;
                        txtFL_DateTimeTo.Enabled = true;
                        txt_FLDateTimeFormat.Enabled = true;
                        txtFL_DateTimeFrom.BackColor = ColorTranslator.FromHtml("#ffffff");
                        txtFL_DateTimeTo.BackColor = ColorTranslator.FromHtml("#ffffff");
                        txt_FLDateTimeFormat.BackColor = ColorTranslator.FromHtml("#ffffff");
                        txtFL_DateFrom.Enabled = false;
                        txtFL_DateTo.Enabled = false;
                        txt_FLDateFormat.Enabled = false;
                        txtFL_TimeFrom.Enabled = false;
                        txtFL_TimeTo.Enabled = false;
                        txt_FLTimeFormat.Enabled = false;
                        txtFL_DateFrom.BackColor = ColorTranslator.FromHtml("#d3dbe7");
                        txtFL_DateTo.BackColor = ColorTranslator.FromHtml("#d3dbe7");
                        txt_FLDateFormat.BackColor = ColorTranslator.FromHtml("#d3dbe7");
                        txtFL_TimeFrom.BackColor = ColorTranslator.FromHtml("#d3dbe7");
                        txtFL_TimeTo.BackColor = ColorTranslator.FromHtml("#d3dbe7");
                        txt_FLTimeFormat.BackColor = ColorTranslator.FromHtml("#d3dbe7");
                    } else if (Convert.ToString(row["FixedLength_DateTimeBit"]) == "False") {
                        // In separate mode each of the date and time positions and both formats is
                        // filled on its own null check, unlike the delimiter section, which needs
                        // both the date and the time column before filling either.
                        rbtFLDateTimeSeperate.Checked = true;
                        if (row["FixedLength_DateFrom"] != DBNull.Value) {
                            txtFL_DateFrom.Text = Convert.ToString(row["FixedLength_DateFrom"]);
                        }
                        if (row["FixedLength_DateTo"] != DBNull.Value) {
                            txtFL_DateTo.Text = Convert.ToString(row["FixedLength_DateTo"]);
                        }
                        if (row["DateFormat"] != DBNull.Value) {
                            txt_FLDateFormat.Text = Convert.ToString(row["DateFormat"]);
                        }
                        if (row["FixedLength_TimeFrom"] != DBNull.Value) {
                            txtFL_TimeFrom.Text = Convert.ToString(row["FixedLength_TimeFrom"]);
                        }
                        if (row["FixedLength_TimeTo"] != DBNull.Value) {
                            txtFL_TimeTo.Text = Convert.ToString(row["FixedLength_TimeTo"]);
                        }
                        if (row["TimeFormat"] != DBNull.Value) {
                            txt_FLTimeFormat.Text = Convert.ToString(row["TimeFormat"]);
                        }
                        txtFL_DateTimeFrom.Enabled = false;
                        txtFL_DateTimeTo.Enabled = false;
                        txt_FLDateTimeFormat.Enabled = false;
                        txtFL_DateTimeFrom.BackColor = ColorTranslator.FromHtml("#d3dbe7");
                        txtFL_DateTimeTo.BackColor = ColorTranslator.FromHtml("#d3dbe7");
                        txt_FLDateTimeFormat.BackColor = ColorTranslator.FromHtml("#d3dbe7");
                        txtFL_DateFrom.Enabled = true;
                        txtFL_DateTo.Enabled = true;
                        txt_FLDateFormat.Enabled = true;
                        txtFL_TimeFrom.Enabled = true;
                        txtFL_TimeTo.Enabled = true;
                        txt_FLTimeFormat.Enabled = true;
                        txtFL_DateFrom.BackColor = ColorTranslator.FromHtml("#ffffff");
                        txtFL_DateTo.BackColor = ColorTranslator.FromHtml("#ffffff");
                        txt_FLDateFormat.BackColor = ColorTranslator.FromHtml("#ffffff");
                        txtFL_TimeFrom.BackColor = ColorTranslator.FromHtml("#ffffff");
                        txtFL_TimeTo.BackColor = ColorTranslator.FromHtml("#ffffff");
                        txt_FLTimeFormat.BackColor = ColorTranslator.FromHtml("#ffffff");
                    }
                }
                // The punch type positions are always loaded when present, independent of the
                // date-time mode.
                if (row["FixedLength_TypeFrom"] != DBNull.Value) {
                    txtFL_TypeFrom.Text = Convert.ToString(row["FixedLength_TypeFrom"]);
                }
                if (row["FixedLength_TypeTo"] != DBNull.Value) {
                    txtFL_TypeTo.Text = Convert.ToString(row["FixedLength_TypeTo"]);
                }
                // Transaction identifier positions and value are loaded only when the bit column
                // is true.
                if (row["TransactionIdentifierBit"] != DBNull.Value && Convert.ToString(row["TransactionIdentifierBit"]) == "True") {
                    chk_FLTransIdentifier.Checked = true;
                    if (row["FixedLength_TransactionIdentifierFrom"] != DBNull.Value) {
                        txtFL_TransIdentifierFrom.Text = Convert.ToString(row["FixedLength_TransactionIdentifierFrom"]);
                    }
                    if (row["FixedLength_TransactionIdentifierTo"] != DBNull.Value) {
                        txtFL_TransIdentifierTo.Text = Convert.ToString(row["FixedLength_TransactionIdentifierTo"]);
                    }
                    if (row["TransactionIdentifierValue"] != DBNull.Value) {
                        txtFL_TIValue.Text = Convert.ToString(row["TransactionIdentifierValue"]);
                    }
                }
            } else if (lblFileType.Text == "RDBMS") {
                // RDBMS values go into the txtRDBMS controls, which the MDB branch also uses, so
                // one set of inputs serves both database types.
                lblmancount.Text = "7";
                if (row["RDBMS_ReaderNo"] != DBNull.Value) {
                    txtRDBMSReaderNo.Text = Convert.ToString(row["RDBMS_ReaderNo"]);
                }
                if (row["RDBMS_CardNo"] != DBNull.Value) {
                    txtRDBMSCardNo.Text = Convert.ToString(row["RDBMS_CardNo"]);
                }
                // The combined case fills only the column name here; its format string is filled
                // after the branch, in the block shared with MDB.
                if (row["RDBMS_DateTimeBit"] != DBNull.Value) {
                    if (Convert.ToString(row["RDBMS_DateTimeBit"]) == "True") {
                        rbtDateTime.Checked = true;
                        if (row["RDBMS_DateTime"] != DBNull.Value) {
                            txtRDBMSDateTime.Text = Convert.ToString(row["RDBMS_DateTime"]);
                        }
                        txtRDBMSDateTime.Enabled = true;
                        txt_RDBMSDateTimeFormat.Enabled = true;
                        txtRDBMSDateTime.BackColor = ColorTranslator.FromHtml("#ffffff");
                        txt_RDBMSDateTimeFormat.BackColor = ColorTranslator.FromHtml("#ffffff");
                        txtRDBMSDate.Enabled = false;
                        txt_RDBMSDateFormat.Enabled = false;
                        txtRDBMSTime.Enabled = false;
                        txt_RDBMSTimeFormat.Enabled = false;
                        txtRDBMSDate.BackColor = ColorTranslator.FromHtml("#d3dbe7");
                        txt_RDBMSDateFormat.BackColor = ColorTranslator.FromHtml("#d3dbe7");
                        txtRDBMSTime.BackColor = ColorTranslator.FromHtml("#d3dbe7");
                        txt_RDBMSTimeFormat.BackColor = ColorTranslator.FromHtml("#d3dbe7");
                    } else if (Convert.ToString(row["RDBMS_DateTimeBit"]) == "False") {
                        rbtDateTimeSeperate.Checked = true;
                        if (row["RDBMS_Date"] != DBNull.Value && row["RDBMS_Time"] != DBNull.Value) {
                            txtRDBMSDate.Text = Convert.ToString(row["RDBMS_Date"]);
                            txtRDBMSTime.Text = Convert.ToString(row["RDBMS_Time"]);
                            // The encrypted box is set only in the separate date and time case and
                            // only when both column names are present; IsEncrypted is read without
                            // a DBNull check, and a null value converts to an empty string that
                            // does not match True.
                            if (Convert.ToString(row["IsEncrypted"]) == "True") {
                                chkEncrypted.Checked = true;
                            }
                        }
                        txtRDBMSDateTime.Enabled = false;
                        txt_RDBMSDateTimeFormat.Enabled = false;
                        txtRDBMSDateTime.BackColor = ColorTranslator.FromHtml("#ffffff");
                        txt_RDBMSDateTimeFormat.BackColor = ColorTranslator.FromHtml("#ffffff");
                        txtRDBMSDate.Enabled = true;
                        txt_RDBMSDateFormat.Enabled = true;
                        txtRDBMSTime.Enabled = true;
                        txt_RDBMSTimeFormat.Enabled = true;
                        txtRDBMSDate.BackColor = ColorTranslator.FromHtml("#d3dbe7");
                        txt_RDBMSDateFormat.BackColor = ColorTranslator.FromHtml("#d3dbe7");
                        txtRDBMSTime.BackColor = ColorTranslator.FromHtml("#d3dbe7");
                        txt_RDBMSTimeFormat.BackColor = ColorTranslator.FromHtml("#d3dbe7");
                    }
                }
                // Punch type column name, loaded whatever the date-time mode.
                if (row["RDBMS_Type"] != DBNull.Value) {
                    txtRDBMSType.Text = Convert.ToString(row["RDBMS_Type"]);
                }
                if (row["TransactionIdentifierBit"] != DBNull.Value && Convert.ToString(row["TransactionIdentifierBit"]) == "True") {
                    chk_TransIdentifier.Checked = true;
                    if (row["RDBMS_TransactionIdentifier"] != DBNull.Value) {
                        txt_RDBMSTransactionIdentifier.Text = Convert.ToString(row["RDBMS_TransactionIdentifier"]);
                    }
                    if (row["TransactionIdentifierValue"] != DBNull.Value) {
                        txt_TIValue.Text = Convert.ToString(row["TransactionIdentifierValue"]);
                    }
                }
            } else if (lblFileType.Text == "MDB") {
                // MDB mirrors the RDBMS branch but reads the MDB columns, and it does not set the
                // enabled state or colours of the date and time inputs, so on first load they stay
                // as declared in markup.
                lblmancount.Text = "6";
                if (row["MDB_ReaderNo"] != DBNull.Value) {
                    txtRDBMSReaderNo.Text = Convert.ToString(row["MDB_ReaderNo"]);
                }
                if (row["MDB_CardNo"] != DBNull.Value) {
                    txtRDBMSCardNo.Text = Convert.ToString(row["MDB_CardNo"]);
                }
                if (row["MDB_DateTimeBit"] != DBNull.Value) {
                    if (Convert.ToString(row["MDB_DateTimeBit"]) == "True") {
                        rbtDateTime.Checked = true;
                        if (row["MDB_DateTime"] != DBNull.Value) {
                            txtRDBMSDateTime.Text = Convert.ToString(row["MDB_DateTime"]);
                        }
                    } else if (Convert.ToString(row["MDB_DateTimeBit"]) == "False") {
                        rbtDateTimeSeperate.Checked = true;
                        if (row["MDB_Date"] != DBNull.Value && row["MDB_Time"] != DBNull.Value) {
                            txtRDBMSDate.Text = Convert.ToString(row["MDB_Date"]);
                            txtRDBMSTime.Text = Convert.ToString(row["MDB_Time"]);
                            if (Convert.ToString(row["IsEncrypted"]) == "True") {
                                chkEncrypted.Checked = true;
                            }
                        }
                    }
                }
                // Punch type column name for MDB, shown in the same box as the RDBMS one.
                if (row["MDB_Type"] != DBNull.Value) {
                    txtRDBMSType.Text = Convert.ToString(row["MDB_Type"]);
                }
                if (row["TransactionIdentifierBit"] != DBNull.Value && Convert.ToString(row["TransactionIdentifierBit"]) == "True") {
                    chk_TransIdentifier.Checked = true;
                    if (row["MDB_TransactionIdentifier"] != DBNull.Value) {
                        txt_RDBMSTransactionIdentifier.Text = Convert.ToString(row["MDB_TransactionIdentifier"]);
                    }
                    if (row["TransactionIdentifierValue"] != DBNull.Value) {
                        txt_TIValue.Text = Convert.ToString(row["TransactionIdentifierValue"]);
                    }
                }
            }
            
            // Both database types share the connection string, table, flag, format and employee-id
            // handling below.
            if (lblFileType.Text == "RDBMS" || lblFileType.Text == "MDB") {
                if (row["ConnectionString"] != DBNull.Value) {
                    string connection = Convert.ToString(row["ConnectionString"]);
                    if (connection != "") {
                        // A stored value containing a semicolon, such as Provider=P;Data Source=F,
                        // splits into more than one part and is shown as it is; a value with no
                        // semicolon is taken to be encrypted and is decrypted first.
                        // btnModify_Click stores the encrypted form.
                        string[] parts = connection.Split(new char[] { ';' });
                        if (parts.Length > 1) {
                            txtConnectionString.Text = Convert.ToString(row["ConnectionString"]);
                        } else {
                            txtConnectionString.Text = Encryption.Decrypt(Convert.ToString(row["ConnectionString"]), "");
                        }
                    }
                    // The server, database, user and password boxes are filled by position rather
                    // than by key name, from the text now in txtConnectionString, so they rely on
                    // the segment order of the stored string.
                    string part;
                    string value;
                    if (lblFileType.Text == "RDBMS") {
                        // For Provider=P;Data Source=S;Initial Catalog=D;User Id=U;pwd=W, segment
                        // 1 is Data Source=S and its value S goes to the server box; segments 2, 3
                        // and 4 give D, U and W. Segment 0, the provider, is skipped.
                        part = splitstring(';', txtConnectionString.Text, 1);
                        value = splitstring('=', part, 1);
                        txtServerName.Text = value;
                        part = splitstring(';', txtConnectionString.Text, 2);
                        value = splitstring('=', part, 1);
                        txtDBName.Text = value;
                        part = splitstring(';', txtConnectionString.Text, 3);
                        value = splitstring('=', part, 1);
                        txtDBUserName.Text = value;
                        part = splitstring(';', txtConnectionString.Text, 4);
                        value = splitstring('=', part, 1);
                        txtDBPassword.Attributes["value"] = value;
                        txtDBPassword.Attributes.Add("value", value);
                        txtDBPassword.Text = value;
                    } else {
                        // The MDB string is read the same way with one segment fewer: for
                        // Provider=P;Data Source=F;user id=U;password=W, segments 1, 2 and 3 give
                        // F, U and W.
                        part = splitstring(';', Convert.ToString(txtConnectionString.Text), 1);
                        value = splitstring('=', part, 1);
                        txtMDBDataSource.Text = value;
                        part = splitstring(';', Convert.ToString(txtConnectionString.Text), 2);
                        value = splitstring('=', part, 1);
                        txtMDBUserName.Text = value;
                        part = splitstring(';', Convert.ToString(txtConnectionString.Text), 3);
                        value = splitstring('=', part, 1);
                        txtMDBPassword.Text = value;
                    }
                }
                // Table, flag field and the three format strings are shared by both database types
                // and come from common columns, so both the combined and the separate formats are
                // filled whichever mode is stored.
                if (row["TableName"] != DBNull.Value) {
                    txtTableName.Text = Convert.ToString(row["TableName"]);
                }
                if (row["RDBMS_MDB_Flag"] != DBNull.Value) {
                    txt_FlagField.Text = Convert.ToString(row["RDBMS_MDB_Flag"]);
                }
                if (row["DateTimeFormat"] != DBNull.Value) {
                    txt_RDBMSDateTimeFormat.Text = Convert.ToString(row["DateTimeFormat"]);
                }
                if (row["DateFormat"] != DBNull.Value) {
                    txt_RDBMSDateFormat.Text = Convert.ToString(row["DateFormat"]);
                }
                if (row["TimeFormat"] != DBNull.Value) {
                    txt_RDBMSTimeFormat.Text = Convert.ToString(row["TimeFormat"]);
                }
                // The employee-id box for the database sections is set here, after the connection
                // string, with the same True text test.
                if (row["IsEmployeeId"] != DBNull.Value && Convert.ToString(row["IsEmployeeId"]) == "True") {
                    chk_EmployeeId3.Checked = true;
                }
            }
        }
        
        /// <summary>
        /// Splits sptChr on chrStr and returns the segment at zero-based index sptCount; an empty
        /// input returns an empty string without splitting. For example splitstring(';', "a;b;c",
        /// 1) returns b, and splitstring('=', "Data Source=S", 1) returns S. The input must have at
        /// least sptCount plus one segments, or the array index throws IndexOutOfRangeException,
        /// and a value that itself contains the separator is cut there, so "pwd=a=b" yields a.
        /// </summary>
        protected string splitstring(char chrStr, string sptChr, int sptCount) {
            string result = "";
            if (sptChr != "") {
                string[] parts = sptChr.Split(new char[] { chrStr });
                result = parts[sptCount];
            }
            return result;
        }
        
        /// <summary>
        /// Changing the field count rebuilds every delimiter dropdown, which also clears whatever
        /// the user had selected in them.
        /// </summary>
        protected void txtNumberOfFields_TextChanged(object sender, EventArgs e) {
            FillDropDownLists();
        }
        
        /// <summary>
        /// Resets the seven delimiter dropdowns to a -Select- entry followed by Field1 through
        /// FieldN, where N comes from the number-of-fields box. Items are added from plain strings,
        /// so each item's text and value are the same; that is why stored names can be selected by
        /// value on load and read back by text on save. For a count of 3 each list holds -Select-,
        /// Field1, Field2 and Field3.
        /// </summary>
        public void FillDropDownLists() {
            ddlReaderNo.Items.Clear();
            ddlCardNo.Items.Clear();
            ddlDate.Items.Clear();
            ddlTime.Items.Clear();
            ddlDateTime.Items.Clear();
            ddlType.Items.Clear();
            ddlTransactionIdentifier.Items.Clear();
            ddlReaderNo.Items.Add("-Select-");
            ddlCardNo.Items.Add("-Select-");
            ddlDate.Items.Add("-Select-");
            ddlTime.Items.Add("-Select-");
            ddlDateTime.Items.Add("-Select-");
            ddlType.Items.Add("-Select-");
            ddlTransactionIdentifier.Items.Add("-Select-");
            short fieldCount;
            // An empty, non-numeric or out-of-range value fails TryParse and leaves the count at
            // 0, and a negative count skips the loop as well, so in those cases the lists hold
            // only -Select-.
            short.TryParse(txtNumberOfFields.Text, out fieldCount);
            for (int field = 1; field <= fieldCount; field++) {
                // Names are built from the one-based loop counter, so the first field is Field1,
                // never Field0.
                string fieldName = "Field" + field;
                ddlReaderNo.Items.Add(fieldName);
                ddlCardNo.Items.Add(fieldName);
                ddlDate.Items.Add(fieldName);
                ddlTime.Items.Add(fieldName);
                ddlDateTime.Items.Add(fieldName);
                ddlType.Items.Add(fieldName);
                ddlTransactionIdentifier.Items.Add(fieldName);
            }
        }
        
        /// <summary>
        /// Goes back to the list page without saving; the redirect ends the request.
        /// </summary>
        protected void btnCancel_Click(object sender, EventArgs e) {
            Response.Redirect("TA_UI_Master_TerminalDatatype.aspx");
        }
        
        /// <summary>
        /// Sets every caption from the resources in the given culture; the three sections each have
        /// their own copies of the shared captions, so one key fills several labels.
        /// </summary>
        private void LoadStrings(CultureInfo ci) {
            lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
            lbl_Rawformat.Text = rm.GetString("TerminalDataType_RawDataFormat", ci);
            lbl_Filetype.Text = rm.GetString("TerminalDataType_FileType", ci);
            lbl_FileSourcePath1.Text = rm.GetString("TerminalDataType_File_Src_Path", ci);
            lbl_FileBackupPath1.Text = rm.GetString("TerminalDataType_File_Backup_Path", ci);
            lbl_DelBackupType.Text = rm.GetString("TerminalDataType_BackupType", ci);
            rbt_DelMove.Text = rm.GetString("rbtn_TerminalDataType_Move", ci);
            rbt_DelRename.Text = rm.GetString("rbtn_TerminalDataType_Rename", ci);
            lbl_NumberofFields.Text = rm.GetString("TerminalDataType_No_Of_Fields", ci);
            lbl_Delimiter.Text = rm.GetString("TerminalDataType_Delimiter", ci);
            lbl_StringEnclosedBy.Text = rm.GetString("TerminalDataType_Str_Enclosed_By", ci);
            lbl_OurFormat1.Text = rm.GetString("TerminalDataType_OurFormat", ci);
            lbl_RawFileFields1.Text = rm.GetString("TerminalDataType_RawFileFields", ci);
            lbl_ReaderNo1.Text = rm.GetString("TerminalDataType_Reader_No", ci);
            lbl_CardNo1.Text = rm.GetString("TerminalDataType_Card_No", ci);
            chk_EmployeeId1.Text = rm.GetString("email_EmployeeId", ci);
            lbl_DateandTime1.Text = rm.GetString("TerminalDataType_Date_And_Time", ci);
            lbl_DateandTime2.Text = rm.GetString("TerminalDataType_Date_And_Time", ci);
            lbl_Date1.Text = rm.GetString("Reports_Date", ci);
            lbl_Time1.Text = rm.GetString("TerminalDataType_Time", ci);
            lbl_DelDateTimeFormat.Text = rm.GetString("TerminalDataType_DateTimeFormat", ci);
            lbl_DelDateFormat.Text = rm.GetString("DateandTimeFormat_DateFormat", ci);
            lbl_DelTimeFormat.Text = rm.GetString("DateandTimeFormat_TimeFormat", ci);
            lbl_Type1.Text = rm.GetString("PunchTypes_PunchTypes", ci);
            lbl_TransactionIdentifier1.Text = rm.GetString("TerminalDataType_TransactionIdentifier", ci);
            lblDel_TIValue.Text = rm.GetString("TerminalDataType_TransactionIdentifier_Value", ci);
            lbl_FileSourcePath2.Text = rm.GetString("TerminalDataType_File_Src_Path", ci);
            lbl_FileBackupPath2.Text = rm.GetString("TerminalDataType_File_Backup_Path", ci);
            lbl_FLBackupType.Text = rm.GetString("TerminalDataType_BackupType", ci);
            rbt_FLMove.Text = rm.GetString("rbtn_TerminalDataType_Move", ci);
            rbt_FLRename.Text = rm.GetString("rbtn_TerminalDataType_Rename", ci);
            lbl_OurFormat2.Text = rm.GetString("TerminalDataType_OurFormat", ci);
            lbl_RawFileFields2.Text = rm.GetString("TerminalDataType_RawFileFields", ci);
            lbl_ReaderNo2.Text = rm.GetString("TerminalDataType_Reader_No", ci);
            lbl_CardNo2.Text = rm.GetString("TerminalDataType_Card_No", ci);
            chk_EmployeeId2.Text = rm.GetString("email_EmployeeId", ci);
            lbl_Date2.Text = rm.GetString("Reports_Date", ci);
            lbl_Time2.Text = rm.GetString("TerminalDataType_Time", ci);
            lbl_DateandTime3.Text = rm.GetString("TerminalDataType_Date_And_Time", ci);
            lbl_FLDateTimeFormat.Text = rm.GetString("TerminalDataType_DateTimeFormat", ci);
            lbl_FLDateFormat.Text = rm.GetString("DateandTimeFormat_DateFormat", ci);
            lbl_FLTimeFormat.Text = rm.GetString("DateandTimeFormat_TimeFormat", ci);
            lbl_Type2.Text = rm.GetString("PunchTypes_PunchTypes", ci);
            chk_FLTransIdentifier.Text = rm.GetString("TerminalDataType_TransactionIdentifier", ci);
            lblFL_TIValue.Text = rm.GetString("TerminalDataType_TransactionIdentifier_Value", ci);
            // All seven From labels and all seven To labels reuse the same two keys.
            lbl_From1.Text = rm.GetString("email_FromDate", ci);
            lbl_From2.Text = rm.GetString("email_FromDate", ci);
            lbl_From3.Text = rm.GetString("email_FromDate", ci);
            lbl_From4.Text = rm.GetString("email_FromDate", ci);
            lbl_From5.Text = rm.GetString("email_FromDate", ci);
            lbl_From6.Text = rm.GetString("email_FromDate", ci);
            lbl_From7.Text = rm.GetString("email_FromDate", ci);
            lbl_To1.Text = rm.GetString("email_ToDate", ci);
            lbl_To2.Text = rm.GetString("email_ToDate", ci);
            lbl_To3.Text = rm.GetString("email_ToDate", ci);
            lbl_To4.Text = rm.GetString("email_ToDate", ci);
            lbl_To5.Text = rm.GetString("email_ToDate", ci);
            lbl_To6.Text = rm.GetString("email_ToDate", ci);
            lbl_To7.Text = rm.GetString("email_ToDate", ci);
            lbl_ConStr.Text = rm.GetString("lbl_ConnectionFilePath", ci);
            lbl_ConStr1.Text = rm.GetString("lbl_ConnectionFilePath", ci);
            lbl_ConnectionString.Text = rm.GetString("TerminalDataType_Con_string", ci);
            lbl_TableName.Text = rm.GetString("TerminalDataType_Table_Name", ci);
            lbl_OurFormat3.Text = rm.GetString("TerminalDataType_OurFormat", ci);
            lbl_RawFileFields3.Text = rm.GetString("TerminalDataType_RawFileFields", ci);
            lbl_ReaderNo3.Text = rm.GetString("TerminalDataType_Reader_No", ci);
            lbl_CardNo3.Text = rm.GetString("TerminalDataType_Card_No", ci);
            chk_EmployeeId3.Text = rm.GetString("email_EmployeeId", ci);
            lbl_DateandTime4.Text = rm.GetString("TerminalDataType_Date_And_Time", ci);
            lbl_DateandTime5.Text = rm.GetString("TerminalDataType_Date_And_Time", ci);
            lbl_Type3.Text = rm.GetString("PunchTypes_PunchTypes", ci);
            lbl_TransactionIdentifier3.Text = rm.GetString("TerminalDataType_TransactionIdentifier", ci);
            lbl_TIValue.Text = rm.GetString("TerminalDataType_TransactionIdentifier_Value", ci);
            lbl_FlagField.Text = rm.GetString("TerminalDatatype_FlagField", ci);
            lbl_Date3.Text = rm.GetString("Reports_Date", ci);
            lbl_Time3.Text = rm.GetString("TerminalDataType_Time", ci);
            lbl_RDBMSDateTimeFormat.Text = rm.GetString("TerminalDataType_DateTimeFormat", ci);
            lbl_RDBMSDateFormat.Text = rm.GetString("DateandTimeFormat_DateFormat", ci);
            lbl_RDBMSTimeFormat.Text = rm.GetString("DateandTimeFormat_TimeFormat", ci);
            rbtDateTime.Text = rm.GetString("DateTimeCombine", ci);
            rbtDateTimeSeperate.Text = rm.GetString("DateTimeSeparate", ci);
            rbtDelDateTime.Text = rm.GetString("DateTimeCombine", ci);
            rbtDelDateTimeSeperate.Text = rm.GetString("DateTimeSeparate", ci);
            rbtFLDateTime.Text = rm.GetString("DateTimeCombine", ci);
            rbtFLDateTimeSeperate.Text = rm.GetString("DateTimeSeparate", ci);
            lblDelimiterDateTimeSeparate.Text = rm.GetString("DateTimeSeparate", ci);
            lblDelimiterDateTimeCombine.Text = rm.GetString("DateTimeCombine", ci);
            lblFixedLengthDateTimeCombine.Text = rm.GetString("DateTimeCombine", ci);
            lblDBMSDateTimeCombine.Text = rm.GetString("DateTimeCombine", ci);
            lblDBMSDateTimeSeparate.Text = rm.GetString("DateTimeSeparate", ci);
            lbl_HeaderTerminalDatatype.Text = rm.GetString("Masters_Terminal_TerminalDataType", ci);
            // Two non-breaking spaces precede each button caption.
            btnModify.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Modify", ci);
            btnCancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
            lbl_BrandType.Text = rm.GetString("BrandType", ci);
            chkEncrypted.Text = rm.GetString("Encrypt", ci);
            lbl_DBServerName.Text = rm.GetString("Server_Name", ci);
            lbl_DBDatabaseName.Text = rm.GetString("DBDatabaseName", ci);
            lbl_DBUserName.Text = rm.GetString("DBUserID", ci);
            lbl_DBPassword.Text = rm.GetString("Caption_Password", ci);
            lbl_MDBDataSource.Text = rm.GetString("MDBDataSource", ci);
            lbl_MDBUserName.Text = rm.GetString("DBUserID", ci);
            lbl_MDBPassword.Text = rm.GetString("Caption_Password", ci);
            lblTerminalType.Text = rm.GetString("lbl_IsFreeScandevice", ci);
            rb_Yes.Text = rm.GetString("ShiftSetting_Yes", ci);
            rb_No.Text = rm.GetString("ShiftSetting_No", ci);
        }
        
        /// <summary>
        /// Asks for the modify right with the fixed id 10 for the session's user group; a missing
        /// group id converts to 0. An empty first table redirects to the landing page and ends the
        /// request.
        /// </summary>
        private void UserRights() {
            ds_Checkuser = objCheckUser.checkRights(10, Convert.ToInt32(Session["userGroup_Id"]), "modifyPrv");
            if (ds_Checkuser.Tables[0].Rows.Count == 0) {
                Response.Redirect("MasterLandingPage.aspx");
            }
        }
        
        /// <summary>
        /// Combined date-time overload, chosen when one column holds both date and time. It opens
        /// the OLE DB connection, runs the brand script, confirms the table exists and then checks
        /// each named column in turn, stopping at the first missing one with a message and focus on
        /// its input. Returns true only when the connection opens and every required column exists.
        /// </summary>
        private bool Validate_ConnectionString_Database_Table_Fields(string connectionString, string tableName, string readerNo, string cardNo, string dateTime, string punchType, string transactionIdentifier, string flag) {
            OleDbConnection connection;
            try {
                connection = new OleDbConnection(connectionString);
                connection.Open();
                // A connection that opens without error but reports a state other than Open is
                // treated as an invalid connection string.
                if (connection.State != ConnectionState.Open) {
                    Message(rm.GetString("Alert_InvalidConnectionStringPleaseverify", ci));
                    txtConnectionString.Focus();
                    return false;
                }
            } catch (Exception ex) {
                Message(ex.Message);
                txtConnectionString.Focus();
                return false;
            }
            
            // A brand script is chosen only for two specific brand labels, and other brands run no
            // script; the chosen file is found relative to the page through Server.MapPath and
            // skipped if it does not exist.
            string scriptFile = string.Empty;
            if (Convert.ToString(lblBrandType.Text) == "Suprema") {
                scriptFile = "BioStar_TriggerTableCreation.sql";
            } else if (Convert.ToString(lblBrandType.Text) == "Suprema-Biostar 2") {
                scriptFile = "BioStar2_TriggerTableCreation.sql";
            }
            if (scriptFile != string.Empty && File.Exists(Server.MapPath(scriptFile))) {
                using (StreamReader reader = new StreamReader(Server.MapPath(scriptFile))) {
                    // The file is cut into batches at lines that read GO after trimming, in any
                    // letter case, and the GO line itself is not sent. The lines CREATE TABLE x,
                    // go, CREATE TRIGGER y become two batches, and text after the last GO still
                    // runs as a final batch.
                    while (!reader.EndOfStream) {
                        StringBuilder script = new StringBuilder();
                        while (!reader.EndOfStream) {
                            string line = reader.ReadLine();
                            if (line != null && line.ToUpper().Trim().Equals("GO")) {
                                break;
                            }
                            script.AppendLine(line);
                        }
                        // Each batch goes to ExecuteTriggerAndTableScript with the connection
                        // string, not with the connection opened above.
                        objTerminalDatatype.ExecuteTriggerAndTableScript(Convert.ToString(script), connectionString);
                    }
                }
            }
            
            // OLE DB uses positional question-mark placeholders, so the parameter name is not
            // matched and only the order of parameters counts. The query returns the id of a user
            // table with exactly that name.
            OleDbCommand tableCommand = new OleDbCommand("select id, name from sysobjects where xtype='U' and type='U' and name = ?", connection);
            tableCommand.Parameters.AddWithValue("@name", tableName ?? string.Empty);
            // ExecuteScalar returns null when no table matches, and Convert.ToInt32 of null is 0,
            // which is treated as not found.
            int tableId = Convert.ToInt32(tableCommand.ExecuteScalar());
            if (tableId == 0) {
                Message(rm.GetString("Alert_SpecifiedTableNameisnotcorrectPleaseverify", ci));
                txtTableName.Focus();
                connection.Close();
                return false;
            }
            
            // One command checks every column: the id parameter stays fixed, and only the value of
            // the name parameter, kept in columnName, changes before each run.
            OleDbCommand columnCommand = new OleDbCommand("select name from syscolumns where id = ? and name = ?", connection);
            columnCommand.Parameters.AddWithValue("@id", tableId);
            OleDbParameter columnName = columnCommand.Parameters.AddWithValue("@name", readerNo ?? string.Empty);
            // No matching column makes ExecuteScalar return null, which Convert.ToString turns
            // into an empty string; an empty field name is also sent as an empty string and so
            // fails the same way.
            if (Convert.ToString(columnCommand.ExecuteScalar()) == string.Empty) {
                Message(rm.GetString("Alert_SpecifiedReaderNoisnotcorrectPleaseverify", ci));
                txtRDBMSReaderNo.Focus();
                connection.Close();
                return false;
            }
            // Card number is checked next; the order of these checks decides which message and
            // focus the user sees when several names are wrong.
            columnName.Value = cardNo ?? string.Empty;
            if (Convert.ToString(columnCommand.ExecuteScalar()) == string.Empty) {
                Message(rm.GetString("Alert_SpecifiedCardNoisnotcorrectPleaseverify", ci));
                txtRDBMSCardNo.Focus();
                connection.Close();
                return false;
            }
            // The combined date-time column uses the general invalid-input message.
            columnName.Value = dateTime ?? string.Empty;
            if (Convert.ToString(columnCommand.ExecuteScalar()) == string.Empty) {
                Message(rm.GetString("Alert_SpecifiedinputisnotcorrectPleaseverify", ci));
                txtRDBMSDateTime.Focus();
                connection.Close();
                return false;
            }
            columnName.Value = punchType ?? string.Empty;
            if (Convert.ToString(columnCommand.ExecuteScalar()) == string.Empty) {
                Message(rm.GetString("Alert_SpecifiedPunchTypeisnotcorrectPleaseverify", ci));
                txtRDBMSType.Focus();
                connection.Close();
                return false;
            }
            // The transaction identifier column is checked only when its checkbox is ticked, so an
            // unused identifier name does not block saving.
            if (chk_TransIdentifier.Checked) {
                columnName.Value = transactionIdentifier ?? string.Empty;
                if (Convert.ToString(columnCommand.ExecuteScalar()) == string.Empty) {
                    Message(rm.GetString("Alert_SpecifiedTransactionIdentifierisnotcorrectPleaseverify", ci));
                    txt_RDBMSTransactionIdentifier.Focus();
                    connection.Close();
                    return false;
                }
            }
            // The flag column is always required.
            columnName.Value = flag ?? string.Empty;
            if (Convert.ToString(columnCommand.ExecuteScalar()) == string.Empty) {
                Message(rm.GetString("Alert_SpecifiedFlagisnotcorrectPleaseverify", ci));
                txt_FlagField.Focus();
                connection.Close();
                return false;
            }
            connection.Close();
            return true;
        }
        
        /// <summary>
        /// Separate date and time overload, chosen when date and time are in two columns. It
        /// follows the same steps as the combined overload and differs only in checking the date
        /// column and then the time column, both with the general invalid-input message.
        /// </summary>
        private bool Validate_ConnectionString_Database_Table_Fields(string connectionString, string tableName, string readerNo, string cardNo, string date, string time, string punchType, string transactionIdentifier, string flag) {
            OleDbConnection connection;
            try {
                connection = new OleDbConnection(connectionString);
                connection.Open();
                if (connection.State != ConnectionState.Open) {
                    Message(rm.GetString("Alert_InvalidConnectionStringPleaseverify", ci));
                    txtConnectionString.Focus();
                    return false;
                }
            } catch (Exception ex) {
                Message(ex.Message);
                txtConnectionString.Focus();
                return false;
            }
            
            // Same brand script selection and GO batching as the combined overload.
            string scriptFile = string.Empty;
            if (Convert.ToString(lblBrandType.Text) == "Suprema") {
                scriptFile = "BioStar_TriggerTableCreation.sql";
            } else if (Convert.ToString(lblBrandType.Text) == "Suprema-Biostar 2") {
                scriptFile = "BioStar2_TriggerTableCreation.sql";
            }
            if (scriptFile != string.Empty && File.Exists(Server.MapPath(scriptFile))) {
                using (StreamReader reader = new StreamReader(Server.MapPath(scriptFile))) {
                    while (!reader.EndOfStream) {
                        StringBuilder script = new StringBuilder();
                        while (!reader.EndOfStream) {
                            string line = reader.ReadLine();
                            if (line != null && line.ToUpper().Trim().Equals("GO")) {
                                break;
                            }
                            script.AppendLine(line);
                        }
                        objTerminalDatatype.ExecuteTriggerAndTableScript(Convert.ToString(script), connectionString);
                    }
                }
            }
            
            OleDbCommand tableCommand = new OleDbCommand("select id, name from sysobjects where xtype='U' and type='U' and name = ?", connection);
            tableCommand.Parameters.AddWithValue("@name", tableName ?? string.Empty);
            // A missing table gives 0 here, as in the other overload.
            int tableId = Convert.ToInt32(tableCommand.ExecuteScalar());
            if (tableId == 0) {
                Message(rm.GetString("Alert_SpecifiedTableNameisnotcorrectPleaseverify", ci));
                txtTableName.Focus();
                connection.Close();
                return false;
            }
            
            OleDbCommand columnCommand = new OleDbCommand("select name from syscolumns where id = ? and name = ?", connection);
            columnCommand.Parameters.AddWithValue("@id", tableId);
            OleDbParameter columnName = columnCommand.Parameters.AddWithValue("@name", readerNo ?? string.Empty);
            if (Convert.ToString(columnCommand.ExecuteScalar()) == string.Empty) {
                Message(rm.GetString("Alert_SpecifiedReaderNoisnotcorrectPleaseverify", ci));
                txtRDBMSReaderNo.Focus();
                connection.Close();
                return false;
            }
            columnName.Value = cardNo ?? string.Empty;
            if (Convert.ToString(columnCommand.ExecuteScalar()) == string.Empty) {
                Message(rm.GetString("Alert_SpecifiedCardNoisnotcorrectPleaseverify", ci));
                txtRDBMSCardNo.Focus();
                connection.Close();
                return false;
            }
            // Date column, then time column; each failure focuses its own text box.
            columnName.Value = date ?? string.Empty;
            if (Convert.ToString(columnCommand.ExecuteScalar()) == string.Empty) {
                Message(rm.GetString("Alert_SpecifiedinputisnotcorrectPleaseverify", ci));
                txtRDBMSDate.Focus();
                connection.Close();
                return false;
            }
            columnName.Value = time ?? string.Empty;
            if (Convert.ToString(columnCommand.ExecuteScalar()) == string.Empty) {
                Message(rm.GetString("Alert_SpecifiedinputisnotcorrectPleaseverify", ci));
                txtRDBMSTime.Focus();
                connection.Close();
                return false;
            }
            columnName.Value = punchType ?? string.Empty;
            if (Convert.ToString(columnCommand.ExecuteScalar()) == string.Empty) {
                Message(rm.GetString("Alert_SpecifiedPunchTypeisnotcorrectPleaseverify", ci));
                txtRDBMSType.Focus();
                connection.Close();
                return false;
            }
            if (chk_TransIdentifier.Checked) {
                columnName.Value = transactionIdentifier ?? string.Empty;
                if (Convert.ToString(columnCommand.ExecuteScalar()) == string.Empty) {
                    Message(rm.GetString("Alert_SpecifiedTransactionIdentifierisnotcorrectPleaseverify", ci));
                    txt_RDBMSTransactionIdentifier.Focus();
                    connection.Close();
                    return false;
                }
            }
            columnName.Value = flag ?? string.Empty;
            if (Convert.ToString(columnCommand.ExecuteScalar()) == string.Empty) {
                Message(rm.GetString("Alert_SpecifiedFlagisnotcorrectPleaseverify", ci));
                txt_FlagField.Focus();
                connection.Close();
                return false;
            }
            connection.Close();
            return true;
        }
        
        /// <summary>
        /// Collects the values of the section for the current file type into locals, leaving the
        /// others at their defaults, then runs a duplicate check and updates. Strings start empty
        /// and numbers at 0, while the four date-time bits start at 2 and become 1 for combined or
        /// 0 for separate only in the section in use, so the other sections always send 2.
        /// </summary>
        protected void btnModify_Click(object sender, EventArgs e) {
            string sourcePath = "";
            string backupPath = "";
            string backupType = "";
            string delimiter = "";
            string stringEnclosedBy = "";
            string delReaderNo = "";
            string delCardNo = "";
            string delDate = "";
            string delTime = "";
            string delDateTime = "";
            string delType = "";
            string delTransactionIdentifier = "";
            string connectionString = "";
            string tableName = "";
            string mdbReaderNo = "";
            string mdbCardNo = "";
            string mdbDate = "";
            string mdbTime = "";
            string mdbDateTime = "";
            string mdbType = "";
            string mdbTransactionIdentifier = "";
            string rdbmsReaderNo = "";
            string rdbmsCardNo = "";
            string rdbmsDate = "";
            string rdbmsTime = "";
            string rdbmsDateTime = "";
            string rdbmsType = "";
            string rdbmsTransactionIdentifier = "";
            string flagField = "";
            string dateTimeFormat = "";
            string dateFormat = "";
            string timeFormat = "";
            string transactionIdentifierValue = "";
            int numberOfFields = 0;
            int delDateTimeBit = 2;
            int flReaderNoFrom = 0;
            int flReaderNoTo = 0;
            int flCardNoFrom = 0;
            int flCardNoTo = 0;
            int flDateTimeBit = 2;
            int flDateFrom = 0;
            int flDateTo = 0;
            int flTimeFrom = 0;
            int flTimeTo = 0;
            int flDateTimeFrom = 0;
            int flDateTimeTo = 0;
            int flTypeFrom = 0;
            int flTypeTo = 0;
            int flTransactionIdentifierFrom = 0;
            int flTransactionIdentifierTo = 0;
            int rdbmsDateTimeBit = 2;
            int mdbDateTimeBit = 2;
            int transactionIdentifierBit = 0;
            int isEmployeeId = 0;
            int isEncrypted = 0;
            int isFreeScan = 0;
            // File type and raw format come from labels, which the user cannot edit, so this page
            // never changes the file type and the branch below matches the section filled on load.
            string rawDataFormat = lblRawDataFormat.Text;
            string fileType = lblFileType.Text;
            
            if (fileType == "Delimiter") {
                sourcePath = txtDelimiterSourePath.Text;
                backupPath = txtDelimiterBackupPath.Text;
                // Both folders must exist as seen by the web server's process; an empty path also
                // fails Directory.Exists, and the first missing folder stops the save with its
                // message.
                if (!Directory.Exists(sourcePath)) {
                    Message(rm.GetString("Alert_InvalidFileSourcePath", ci));
                    return;
                }
                if (!Directory.Exists(backupPath)) {
                    Message(rm.GetString("Alert_InvalidFileBackupPath", ci));
                    return;
                }
                // With neither backup radio checked the backup type stays empty.
                if (rbt_DelMove.Checked) {
                    backupType = "MF";
                } else if (rbt_DelRename.Checked) {
                    backupType = "SF";
                }
                // int.Parse throws FormatException for an empty or non-numeric field count, so the
                // count must be a whole number when this runs.
                numberOfFields = int.Parse(txtNumberOfFields.Text);
                delimiter = txtDelimiter.Text;
                stringEnclosedBy = txtStringEnclosedBy.Text;
                // The selected texts are Field1 to FieldN, or -Select- when the user chose
                // nothing.
                delReaderNo = ddlReaderNo.SelectedItem.Text;
                if (chk_EmployeeId1.Checked) {
                    isEmployeeId = 1;
                }
                delCardNo = ddlCardNo.SelectedItem.Text;
                // Only the group matching the checked radio is read; with neither checked the bit
                // stays 2 and no date or time values are sent.
                if (rbtDelDateTime.Checked) {
                    delDateTimeBit = 1;
                    delDateTime = ddlDateTime.SelectedItem.Text;
                    dateTimeFormat = txt_DelDateTimeFormat.Text;
                } else if (rbtDelDateTimeSeperate.Checked) {
                    delDateTimeBit = 0;
                    delDate = ddlDate.SelectedItem.Text;
                    dateFormat = txt_DelDateFormat.Text;
                    delTime = ddlTime.SelectedItem.Text;
                    timeFormat = txt_DelTimeFormat.Text;
                }
                delType = ddlType.SelectedItem.Text;
                // The identifier field and value are sent only when the box is ticked; the bit
                // then becomes 1.
                if (chk_DelTransIdentifier.Checked) {
                    transactionIdentifierBit = 1;
                    delTransactionIdentifier = ddlTransactionIdentifier.SelectedItem.Text;
                    transactionIdentifierValue = txtDel_TIValue.Text;
                }
            } else if (fileType == "Fixed Length") {
                // The fixed-length section has its own source and backup boxes but the same two
                // folder checks and messages.
                sourcePath = txtFLSourcePath.Text;
                backupPath = txtFLBackupPath.Text;
                if (!Directory.Exists(sourcePath)) {
                    Message(rm.GetString("Alert_InvalidFileSourcePath", ci));
                    return;
                }
                if (!Directory.Exists(backupPath)) {
                    Message(rm.GetString("Alert_InvalidFileBackupPath", ci));
                    return;
                }
                if (rbt_FLMove.Checked) {
                    backupType = "MF";
                } else if (rbt_FLRename.Checked) {
                    backupType = "SF";
                }
                // Every position box read here goes through int.Parse, so each must hold a whole
                // number; a blank box throws FormatException before anything is saved.
                flReaderNoFrom = int.Parse(txtFL_ReaderNoFrom.Text);
                flReaderNoTo = int.Parse(txtFL_ReaderNoTo.Text);
                if (chk_EmployeeId2.Checked) {
                    isEmployeeId = 1;
                }
                flCardNoFrom = int.Parse(txtFL_CardNoFrom.Text);
                flCardNoTo = int.Parse(txtFL_CardNoTo.Text);
                if (rbtFLDateTime.Checked) {
                    flDateTimeBit = 1;
                    flDateTimeFrom = int.Parse(txtFL_DateTimeFrom.Text);
                    flDateTimeTo = int.Parse(txtFL_DateTimeTo.Text);
                    dateTimeFormat = txt_FLDateTimeFormat.Text;
                } else if (rbtFLDateTimeSeperate.Checked) {
                    flDateTimeBit = 0;
                    flDateFrom = int.Parse(txtFL_DateFrom.Text);
                    flDateTo = int.Parse(txtFL_DateTo.Text);
                    dateFormat = txt_FLDateFormat.Text;
                    flTimeFrom = int.Parse(txtFL_TimeFrom.Text);
                    flTimeTo = int.Parse(txtFL_TimeTo.Text);
                    timeFormat = txt_FLTimeFormat.Text;
                }
                flTypeFrom = int.Parse(txtFL_TypeFrom.Text);
                flTypeTo = int.Parse(txtFL_TypeTo.Text);
                if (chk_FLTransIdentifier.Checked) {
                    transactionIdentifierBit = 1;
                    flTransactionIdentifierFrom = int.Parse(txtFL_TransIdentifierFrom.Text);
                    flTransactionIdentifierTo = int.Parse(txtFL_TransIdentifierTo.Text);
                    transactionIdentifierValue = txtFL_TIValue.Text;
                }
            } else if (fileType == "RDBMS") {
                // The connection string is rebuilt from the four separate boxes rather than taken
                // from txtConnectionString, and the result is written back to that box, replacing
                // whatever was typed there; the builder quotes values as connection-string syntax
                // requires.
                OleDbConnectionStringBuilder rdbmsBuilder = new OleDbConnectionStringBuilder();
                rdbmsBuilder.Provider = "SQLOLEDB.1";
                rdbmsBuilder.DataSource = txtServerName.Text;
                rdbmsBuilder["Initial Catalog"] = txtDBName.Text;
                rdbmsBuilder["User Id"] = txtDBUserName.Text;
                rdbmsBuilder["pwd"] = txtDBPassword.Text;
                txtConnectionString.Text = rdbmsBuilder.ConnectionString;
                connectionString = txtConnectionString.Text;
                tableName = txtTableName.Text;
                rdbmsReaderNo = txtRDBMSReaderNo.Text;
                if (chk_EmployeeId3.Checked) {
                    isEmployeeId = 1;
                }
                rdbmsCardNo = txtRDBMSCardNo.Text;
                // Same radio rule as the file sections, and the encrypted flag is taken only in
                // separate mode.
                if (rbtDateTime.Checked) {
                    rdbmsDateTimeBit = 1;
                    rdbmsDateTime = txtRDBMSDateTime.Text;
                    dateTimeFormat = txt_RDBMSDateTimeFormat.Text;
                } else if (rbtDateTimeSeperate.Checked) {
                    rdbmsDateTimeBit = 0;
                    rdbmsDate = txtRDBMSDate.Text;
                    dateFormat = txt_RDBMSDateFormat.Text;
                    rdbmsTime = txtRDBMSTime.Text;
                    timeFormat = txt_RDBMSTimeFormat.Text;
                    if (chkEncrypted.Checked) {
                        isEncrypted = 1;
                    }
                }
                rdbmsType = txtRDBMSType.Text;
                if (chk_TransIdentifier.Checked) {
                    transactionIdentifierBit = 1;
                    rdbmsTransactionIdentifier = txt_RDBMSTransactionIdentifier.Text;
                    transactionIdentifierValue = txt_TIValue.Text;
                }
                // The flag name is trimmed, unlike the other column names, before validation and
                // saving.
                flagField = txt_FlagField.Text.Trim();
                
                // The overload is chosen by the date-time radio; with neither checked isValid
                // stays false and the method returns without a message.
                bool isValid = false;
                if (rbtDateTime.Checked) {
                    isValid = Validate_ConnectionString_Database_Table_Fields(connectionString, tableName, rdbmsReaderNo, rdbmsCardNo, rdbmsDateTime, rdbmsType, rdbmsTransactionIdentifier, flagField);
                } else if (rbtDateTimeSeperate.Checked) {
                    isValid = Validate_ConnectionString_Database_Table_Fields(connectionString, tableName, rdbmsReaderNo, rdbmsCardNo, rdbmsDate, rdbmsTime, rdbmsType, rdbmsTransactionIdentifier, flagField);
                }
                if (!isValid) {
                    return;
                }
                
                // After a successful check the brand script runs here again, with the same
                // batching.
                string scriptFile = string.Empty;
                if (Convert.ToString(lblBrandType.Text) == "Suprema") {
                    scriptFile = "BioStar_TriggerTableCreation.sql";
                } else if (Convert.ToString(lblBrandType.Text) == "Suprema-Biostar 2") {
                    scriptFile = "BioStar2_TriggerTableCreation.sql";
                }
                if (scriptFile != string.Empty && File.Exists(Server.MapPath(scriptFile))) {
                    using (StreamReader reader = new StreamReader(Server.MapPath(scriptFile))) {
                        while (!reader.EndOfStream) {
                            StringBuilder script = new StringBuilder();
                            while (!reader.EndOfStream) {
                                string line = reader.ReadLine();
                                if (line != null && line.ToUpper().Trim().Equals("GO")) {
                                    break;
                                }
                                script.AppendLine(line);
                            }
                            objTerminalDatatype.ExecuteTriggerAndTableScript(Convert.ToString(script), connectionString);
                        }
                    }
                }
            } else if (fileType == "MDB") {
                // MDB builds its string with the Jet OLE DB provider from the data source, user
                // and password boxes; unlike RDBMS, no connection, table or column check is made
                // before saving.
                OleDbConnectionStringBuilder mdbBuilder = new OleDbConnectionStringBuilder();
                mdbBuilder.Provider = "Microsoft.Jet.OLEDB.4.0";
                mdbBuilder.DataSource = txtMDBDataSource.Text;
                mdbBuilder["user id"] = txtMDBUserName.Text;
                mdbBuilder["password"] = txtMDBPassword.Text;
                txtConnectionString.Text = mdbBuilder.ConnectionString;
                connectionString = txtConnectionString.Text;
                tableName = txtTableName.Text;
                mdbReaderNo = txtRDBMSReaderNo.Text;
                if (chk_EmployeeId3.Checked) {
                    isEmployeeId = 1;
                }
                mdbCardNo = txtRDBMSCardNo.Text;
                if (rbtDateTime.Checked) {
                    mdbDateTimeBit = 1;
                    mdbDateTime = txtRDBMSDateTime.Text;
                    dateTimeFormat = txt_RDBMSDateTimeFormat.Text;
                } else if (rbtDateTimeSeperate.Checked) {
                    mdbDateTimeBit = 0;
                    mdbDate = txtRDBMSDate.Text;
                    dateFormat = txt_RDBMSDateFormat.Text;
                    mdbTime = txtRDBMSTime.Text;
                    timeFormat = txt_RDBMSTimeFormat.Text;
                    if (chkEncrypted.Checked) {
                        isEncrypted = 1;
                    }
                }
                mdbType = txtRDBMSType.Text;
                if (chk_TransIdentifier.Checked) {
                    transactionIdentifierBit = 1;
                    mdbTransactionIdentifier = txt_RDBMSTransactionIdentifier.Text;
                    transactionIdentifierValue = txt_TIValue.Text;
                }
                flagField = txt_FlagField.Text.Trim();
            }
            
            // Free-scan is 1 only when Yes is checked; No or neither gives 0.
            if (rb_Yes.Checked) {
                isFreeScan = 1;
            } else {
                isFreeScan = 0;
            }
            
            try {
                // The duplicate check receives the id and a subset of the collected values with
                // the update action code; 0 means no conflicting record and leads to the update,
                // and 1 shows the duplicate message and stops.
                int checkResult = objTerminalDatatype.CheckTerminalDatatype('U', TerminalDatatypeID, rawDataFormat, fileType, sourcePath, backupPath, numberOfFields, delimiter, stringEnclosedBy, delReaderNo, delCardNo, delDateTimeBit, delDate, delTime, delDateTime, delType, flReaderNoFrom, flReaderNoTo, flCardNoFrom, flCardNoTo, flDateTimeBit, flDateFrom, flDateTo, flTimeFrom, flTimeTo, flDateTimeFrom, flDateTimeTo, flTypeFrom, flTypeTo, connectionString, tableName, mdbReaderNo, mdbCardNo, mdbDateTimeBit, mdbDate, mdbTime, mdbDateTime, mdbType, rdbmsReaderNo, rdbmsCardNo, rdbmsDateTimeBit, rdbmsDate, rdbmsTime, rdbmsDateTime, rdbmsType, flagField);
                if (checkResult == 0) {
                    // The connection string is encrypted before it is stored, which is why the
                    // load path decrypts a stored value that has no semicolon; the user id from
                    // session is passed as the modifier.
                    objTerminalDatatype.Update_TerminalDatatype("U", TerminalDatatypeID, rawDataFormat, fileType, sourcePath, backupPath, backupType, numberOfFields, delimiter, stringEnclosedBy, delReaderNo, delCardNo, delDateTimeBit, delDate, delTime, delDateTime, delType, delTransactionIdentifier, flReaderNoFrom, flReaderNoTo, flCardNoFrom, flCardNoTo, flDateTimeBit, flDateFrom, flDateTo, flTimeFrom, flTimeTo, flDateTimeFrom, flDateTimeTo, flTypeFrom, flTypeTo, flTransactionIdentifierFrom, flTransactionIdentifierTo, Encryption.Encrypt(connectionString, ""), tableName, mdbReaderNo, mdbCardNo, mdbDateTimeBit, mdbDate, mdbTime, mdbDateTime, mdbType, mdbTransactionIdentifier, rdbmsReaderNo, rdbmsCardNo, rdbmsDateTimeBit, rdbmsDate, rdbmsTime, rdbmsDateTime, rdbmsType, rdbmsTransactionIdentifier, flagField, isEmployeeId, dateTimeFormat, dateFormat, timeFormat, isEncrypted, transactionIdentifierBit, transactionIdentifierValue, gintUserId, "", isFreeScan);
                } else if (checkResult == 1) {
                    Message(rm.GetString("Alert_DuplicateTerminalDataType", ci));
                    return;
                }
            } catch (Exception ex) {
                throw ex;
            }
            
            // On success the response carries a script that shows the localized success alert and
            // then opens the list page with location.replace, which swaps the current history
            // entry so the back button does not return to this form;
            // ScriptManager.RegisterStartupScript emits it on full and asynchronous postbacks
            // alike.
            string redirectPage = "TA_UI_Master_TerminalDatatype.aspx";
            string alertScript = "";
            alertScript += "<script language='javascript'>";
            alertScript = alertScript + "alert('" + rm.GetString("Alert_TerminalDataTypemodifiedsuccessfully", ci) + "');";
            alertScript = alertScript + "location.replace('" + redirectPage + "');";
            alertScript += "</script>";
            ScriptManager.RegisterStartupScript(this, base.GetType(), "Alert", alertScript, false);
        }
    }
}
#pragma warning restore 1591
