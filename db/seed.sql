-- A fresh install: one administrator (login admin, password admin) whose group holds every right,
-- the language, date and time formats, and the current year's settings.

INSERT INTO TA_Tbl_Settings (Setting_Name, Setting_Value) VALUES
  ('Version', 'V1.3'),
  ('ClientName', 'General'),
  ('MandatoryChecking', '0'),
  ('MDateFormat', 'dd-MMM-yyyy'),
  ('IDateFormat', 'dd-MMM-yyyy'),
  ('MTimeFormat', 'HH:mm'),
  ('ITimeFormat', 'HH:mm:ss'),
  ('ReportsBasedOn', 'False'),
  -- The report week and accounting month, as the shift settings page offers them by default.
  ('WeekStartDay', '1'),
  ('WeekEndDay', '7'),
  ('MonthStartDay', '1'),
  ('MonthEndDay', '31');

INSERT INTO TA_Tbl_UserGroup (UserGroup_Id, GroupName, HasSpecialRights, IndividualUsers) VALUES (1, 'SuperAdmin', 1, 0);

INSERT INTO TA_Tbl_Employee (Employee_Auto_Id, Employee_Code_Id, Employee_Name, Email_Id, Grade_Level) VALUES (1, 'ADMIN', 'Administrator', 'admin@localhost', 1);

-- Password: the Base64 MD5 hash of 'admin'.
INSERT INTO TA_Tbl_Login (Login_Name, Password, Employee_Auto_Id, UserGroup_Id) VALUES ('admin', 'ISMvKXpXpadDiUoOSoAfww==', 1, 1);

INSERT INTO TA_Tbl_YearSettings (From_Date, To_Date, Is_Active) VALUES
  (MAKEDATE(YEAR(CURDATE()), 1), MAKEDATE(YEAR(CURDATE()) + 1, 1) - INTERVAL 1 DAY, 1);

-- The organization's levels: Company > Branch > Department.
INSERT INTO TA_Tbl_Level (Level_Id, Parent_Level_Id, Level_Name) VALUES (1, 0, 'Company'), (2, 1, 'Branch'), (3, 2, 'Department');

-- Lookups: a country with its states, for the city and employee address lists; the English language.
INSERT INTO TA_Tbl_Lookup (Lookup_Id, Lookup_Type, Lookup_Name, Parent_Id) VALUES
  (1, 1, 'India', NULL), (2, 2, 'Kerala', 1), (3, 2, 'Tamil Nadu', 1), (4, 3, 'Kochi', 2);
INSERT INTO TA_Tbl_Language (Language_Id, Language_Name, Resource_File_Name, Is_Active) VALUES (1, 'English', 'Resource_EN', 1);

-- Menu: the page rows (TA_Tbl_Page). Parent_Id 0: the top groups (1 Masters, 2 Transactions,
-- 3 Reports, 4 Organization settings, 5 System settings) and the Dashboard (landing page, 179).
-- Display_Name is a resource key (Resource_EN.resx: the name; KEY_Title: its tooltip). Page_Path is
-- written from the site root one folder down ('../Masters/X.aspx'), so that it opens from the root
-- pages and from the folders alike. A page's Page_Id is the id its code uses (checkRights(226, ...),
-- menu("...", "226")).
INSERT INTO TA_Tbl_Page (Page_Id, Parent_Id, Display_Name, Page_Path, Page_Order) VALUES
  (179, 0, 'Dashboard', '../landing.aspx', 1),
  (1, 0, 'Menu_Masters', '', 2),
  (2, 0, 'Menu_Transactions', '', 3),
  (3, 0, 'Menu_Reports', '', 4),
  (4, 0, 'Menu_Org_Settings', '', 5),
  (5, 0, 'Menu_System_Settings', '', 6);
-- The state (226) and religion (229) lists.
INSERT INTO TA_Tbl_Page (Page_Id, Parent_Id, Display_Name, Page_Path, Page_Order) VALUES
  (226, 1, 'Menu_StateList', '../Masters/TA_UI_Master_StateList.aspx', 10),
  (229, 1, 'Menu_ReligionList', '../Masters/TA_UI_Master_ReligionList.aspx', 11);
-- New pages add their rows here, above the rights insert, one statement each, e.g.:
-- INSERT INTO TA_Tbl_Page (Page_Id, Parent_Id, Display_Name, Page_Path, Page_Order) VALUES (226, 1, 'Menu_StateList', '../Masters/TA_UI_Master_StateList.aspx', 10);
-- The seed runs once: add the page row to the list above; the rights insert at the end covers it.
-- (On the live database, insert the page row and its group-1 rights row by hand.)

-- Punch types (68), attendance codes (99), overtime types (100), under Masters.
INSERT INTO TA_Tbl_Page (Page_Id, Parent_Id, Display_Name, Page_Path, Page_Order) VALUES
  (68, 1, 'Menu_PunchTypes', '../Masters/TA_UI_Master_PunchTypes_List.aspx', 50),
  (99, 1, 'Menu_AttandanceCode', '../Masters/TA_UI_Master_AttandanceCode.aspx', 51),
  (100, 1, 'Menu_OverTimeType', '../Masters/TA_UI_Master_OverTimeType.aspx', 52);

-- The organization levels (6), under Organization settings.
INSERT INTO TA_Tbl_Page (Page_Id, Parent_Id, Display_Name, Page_Path, Page_Order) VALUES
  (6, 4, 'Menu_Masters_OrgLevels', '../Masters/TA_UI_Master_OrganisationLevels.aspx', 20);

-- The organization level settings (47: the levels, their details and the add page), under Organization settings.
INSERT INTO TA_Tbl_Page (Page_Id, Parent_Id, Display_Name, Page_Path, Page_Order) VALUES
  (47, 4, 'Menu_OrgLevelSettings', '../Organization Settings/Organization_levels.aspx', 21);

-- Grades (228), designations (17: the list), employee types (95) and categories (94), under Masters.
INSERT INTO TA_Tbl_Page (Page_Id, Parent_Id, Display_Name, Page_Path, Page_Order) VALUES
  (228, 1, 'Menu_Grade', '../Masters/TA_UI_Master_GradeList.aspx', 30),
  (17, 1, 'Menu_Designation', '../Masters/TA_UI_Master_TitleFirstList.aspx', 31),
  (95, 1, 'Menu_EmployeeType', '../Masters/TA_UI_Master_EmployeeTypeList.aspx', 32),
  (94, 1, 'Menu_EmployeeCategory', '../Masters/TA_UI_Master_EmployeeCategorylist.aspx', 33);

-- The organization settings report (its code names no page id: 400), under Reports.
INSERT INTO TA_Tbl_Page (Page_Id, Parent_Id, Display_Name, Page_Path, Page_Order) VALUES
  (400, 3, 'Menu_Report_OrgSettings', '../Reports/Report_OrgSettings.aspx', 10);

-- The licence request (197), update (198) and information (199) pages, under System settings.
INSERT INTO TA_Tbl_Page (Page_Id, Parent_Id, Display_Name, Page_Path, Page_Order) VALUES
  (197, 5, 'Menu_LicenseRequest', '../System Settings/SystemSetting_LicenseRequest.aspx', 90),
  (198, 5, 'Menu_LicenseUpdater', '../System Settings/SystemSetting_LicenseUpdater.aspx', 91),
  (199, 5, 'Menu_ViewLicenseInfo', '../System Settings/SystemSetting_ViewLicenseInfo.aspx', 92);

-- Holidays (16) under Masters; year settings (50), holiday settings (52), temporary weekdays (48) and additional weekly offs (49) under Organization settings.
INSERT INTO TA_Tbl_Page (Page_Id, Parent_Id, Display_Name, Page_Path, Page_Order) VALUES
  (16, 1, 'Menu_Holidays', '../Masters/TA_UI_Master_Holiday.aspx', 40),
  (50, 4, 'Menu_YearSetting', '../Organization Settings/Organization_YearSetting.aspx', 30),
  (52, 4, 'Menu_HolidaySetting', '../Organization Settings/Organization_HolidaySetting.aspx', 31),
  (48, 4, 'Menu_TemporaryWeekday', '../Organization Settings/Organization_Tempweekdaylist.aspx', 32),
  (49, 4, 'Menu_AdditionalWeeklyOff', '../Organization Settings/Organization_AddlWeekoff.aspx', 33);

-- The employees (18), under Masters; the religion that the employee add page chooses first (1).
INSERT INTO TA_Tbl_Page (Page_Id, Parent_Id, Display_Name, Page_Path, Page_Order) VALUES
  (18, 1, 'Menu_EmployeeMaster', '../Masters/TA_UI_Master_Employee.aspx', 5);
INSERT INTO TA_Tbl_Religion (Religion_Id, Religion_Name, Description) VALUES (1, 'Not specified', 'The religion an employee has until another is chosen');

-- The SMS configuration (243), templates (244) and log (245), and the mail configuration (106), under System settings.
INSERT INTO TA_Tbl_Page (Page_Id, Parent_Id, Display_Name, Page_Path, Page_Order) VALUES
  (243, 5, 'Menu_SMSConfiguration', '../Masters/SMS_Configuration.aspx', 60),
  (244, 5, 'Menu_SMSTemplates', '../Masters/SMS_TemplateList.aspx', 61),
  (245, 5, 'Menu_SMSLogDetails', '../Masters/SMS_LogDetails.aspx', 62),
  (106, 5, 'Menu_MailConfiguration', '../System Settings/SystemSetting_MailConfiguration.aspx', 63);
-- The SMS gateway (the stand-in on this machine, stubs/servers/sms_gateway.py), the templates (disabled until
-- configured) and the tags that each kind of template may use.
INSERT INTO TA_Tbl_SMSGateway (Gateway_Id, ServiceUrl, DestinationKey, MessageKey, PhNo) VALUES (1, 'http://127.0.0.1:8091/sms', 'to', 'text', '9800000000');
INSERT INTO TA_Tbl_SMSTemplate (TemplateName, Message, Tags) VALUES
  ('Late Entry', 'Dear {User Name}, {Employee Name} ({Employee Code}) came late on {Date}.', '{User Name},{Employee Name},{Employee Code},{Date}'),
  ('Early Exit', 'Dear {User Name}, {Employee Name} ({Employee Code}) left early on {Date}.', '{User Name},{Employee Name},{Employee Code},{Date}'),
  ('Less Hours Worked', 'Dear {User Name}, {Employee Name} ({Employee Code}) worked less hours on {Date}.', '{User Name},{Employee Name},{Employee Code},{Date}'),
  ('Absent - Single Day', 'Dear {User Name}, {Employee Name} ({Employee Code}) was absent on {Date}.', '{User Name},{Employee Name},{Employee Code},{Date}'),
  ('Continuous Absent', 'Dear {User Name}, {Employee Name} ({Employee Code}) has been absent since {Date}.', '{User Name},{Employee Name},{Employee Code},{Date}'),
  ('Leave Application - Apply', 'Dear {User Name}, {Employee Name} ({Employee Code}) applied for {Leave Type} for {Period} ({No Of Days} days).', '{User Name},{Employee Name},{Employee Code},{Leave Type},{Period},{No Of Days}'),
  ('Leave Application - Forward', 'Dear {User Name}, the {Leave Type} of {Employee Name} ({Employee Code}) for {Period} was forwarded.', '{User Name},{Employee Name},{Employee Code},{Leave Type},{Period}'),
  ('Leave Application - Approved', 'Dear {User Name}, the {Leave Type} of {Employee Name} ({Employee Code}) for {Period} was approved.', '{User Name},{Employee Name},{Employee Code},{Leave Type},{Period}'),
  ('Leave Application - Rejected', 'Dear {User Name}, the {Leave Type} of {Employee Name} ({Employee Code}) for {Period} was rejected.', '{User Name},{Employee Name},{Employee Code},{Leave Type},{Period}'),
  ('Permission Application - Apply', 'Dear {User Name}, {Employee Name} ({Employee Code}) asked permission for {Period} ({No Of Hours} hours).', '{User Name},{Employee Name},{Employee Code},{Period},{No Of Hours}'),
  ('Permission Application - Forward', 'Dear {User Name}, the permission of {Employee Name} ({Employee Code}) for {Period} was forwarded.', '{User Name},{Employee Name},{Employee Code},{Period}'),
  ('Permission Application - Approved', 'Dear {User Name}, the permission of {Employee Name} ({Employee Code}) for {Period} was approved.', '{User Name},{Employee Name},{Employee Code},{Period}'),
  ('Permission Application - Rejected', 'Dear {User Name}, the permission of {Employee Name} ({Employee Code}) for {Period} was rejected.', '{User Name},{Employee Name},{Employee Code},{Period}'),
  ('OnDuty - Apply', 'Dear {User Name}, {Employee Name} ({Employee Code}) applied for on duty for {Period}.', '{User Name},{Employee Name},{Employee Code},{Period}'),
  ('OnDuty - Forward', 'Dear {User Name}, the on duty of {Employee Name} ({Employee Code}) for {Period} was forwarded.', '{User Name},{Employee Name},{Employee Code},{Period}'),
  ('OnDuty - Approved', 'Dear {User Name}, the on duty of {Employee Name} ({Employee Code}) for {Period} was approved.', '{User Name},{Employee Name},{Employee Code},{Period}'),
  ('OnDuty - Rejected', 'Dear {User Name}, the on duty of {Employee Name} ({Employee Code}) for {Period} was rejected.', '{User Name},{Employee Name},{Employee Code},{Period}');
INSERT INTO TA_Tbl_SMSTags (Template_Kind, Tags) VALUES
  ('LateEntry', '{User Name}'), ('LateEntry', '{Employee Name}'), ('LateEntry', '{Employee Code}'), ('LateEntry', '{Date}'),
  ('EarlyExit', '{User Name}'), ('EarlyExit', '{Employee Name}'), ('EarlyExit', '{Employee Code}'), ('EarlyExit', '{Date}'),
  ('LessHours', '{User Name}'), ('LessHours', '{Employee Name}'), ('LessHours', '{Employee Code}'), ('LessHours', '{Date}'),
  ('AbsentSingleDay', '{User Name}'), ('AbsentSingleDay', '{Employee Name}'), ('AbsentSingleDay', '{Employee Code}'), ('AbsentSingleDay', '{Date}'),
  ('AbsentContinuousDay', '{User Name}'), ('AbsentContinuousDay', '{Employee Name}'), ('AbsentContinuousDay', '{Employee Code}'), ('AbsentContinuousDay', '{Date}'),
  ('LeaveApplication', '{User Name}'), ('LeaveApplication', '{Employee Name}'), ('LeaveApplication', '{Employee Code}'), ('LeaveApplication', '{Leave Type}'),
  ('LeaveApplication', '{Period}'), ('LeaveApplication', '{No Of Days}'),
  ('PermissionApplication', '{User Name}'), ('PermissionApplication', '{Employee Name}'), ('PermissionApplication', '{Employee Code}'),
  ('PermissionApplication', '{Period}'), ('PermissionApplication', '{No Of Hours}'),
  ('OnDuty', '{User Name}'), ('OnDuty', '{Employee Name}'), ('OnDuty', '{Employee Code}'), ('OnDuty', '{Period}');

-- The user groups (21: their list, group page, rights and delete) under Masters; change password (54) and reset password (55) under System settings.
INSERT INTO TA_Tbl_Page (Page_Id, Parent_Id, Display_Name, Page_Path, Page_Order) VALUES
  (21, 1, 'Menu_Masters_UserGroups', '../Masters/TA_UI_Master_groupView.aspx', 60),
  (54, 5, 'Menu_ChangePassword', '../System Settings/System_ChangePassword.aspx', 10),
  (55, 5, 'Menu_ResetPassword', '../System Settings/System_ResetPassword.aspx', 11);
-- The mail that tells an employee the administrator has reset the password.
INSERT INTO TA_Tbl_EmailScripts (Script_Name, ScriptText) VALUES
  ('ResetPassword', '<p><<employee>>,</p><p>Your password has been reset to the default password by the administrator. Please log in with it and change it.</p>');

-- Terminal data types (223), under Masters; the terminal makes a data type can be for.
INSERT INTO TA_Tbl_Page (Page_Id, Parent_Id, Display_Name, Page_Path, Page_Order) VALUES
  (223, 1, 'Menu_TerminalDatatype', '../Masters/TA_UI_Master_TerminalDatatype.aspx', 55);
INSERT INTO TA_Tbl_TerminalBrand (KeyValue, DisplayName) VALUES (1, 'Generic'), (3, 'Access control database');

-- Shift patterns (20: the list, its view, add and modify pages), under Masters.
INSERT INTO TA_Tbl_Page (Page_Id, Parent_Id, Display_Name, Page_Path, Page_Order) VALUES
  (20, 1, 'Menu_ShiftPattern', '../Masters/TA_UI_Master_ShiftPattern.aspx', 42);

-- Shifts (19: the list, its view, add and modify pages), under Masters.
INSERT INTO TA_Tbl_Page (Page_Id, Parent_Id, Display_Name, Page_Path, Page_Order) VALUES
  (19, 1, 'Menu_ShiftMaster', '../Masters/TA_UI_Master_ShiftDetails.aspx', 41);

-- The data export (66: the page id both export pages check; the organization settings export), and the export with FTP
-- (its code checks page 66 too: 401), under Organization settings and System settings.
INSERT INTO TA_Tbl_Page (Page_Id, Parent_Id, Display_Name, Page_Path, Page_Order) VALUES
  (66, 4, 'Menu_ExportData', '../Organization Settings/Organization_ExportData.aspx', 60),
  (401, 5, 'Menu_ExportDataFTP', '../System Settings/ExportDataForORCL.aspx', 70);

-- Shift settings (51), news (53), logins (72) and CC mail groups (115: the group list, linking the add and modify pages), under Organization settings;
-- the directory sign-in is off (IsDomain 1: no) until My preferences turns it on.
INSERT INTO TA_Tbl_Page (Page_Id, Parent_Id, Display_Name, Page_Path, Page_Order) VALUES
  (51, 4, 'Menu_ShiftSetting', '../Organization Settings/Organization_ShiftSetting.aspx', 34),
  (53, 4, 'Menu_NewsEvents', '../Organization Settings/Organization_NewsView.aspx', 35),
  (72, 4, 'Menu_LoginList', '../Organization Settings/LoginList.aspx', 36),
  (115, 4, 'Menu_CCMailGroup', '../Organization Settings/Organization_CCMailGroup.aspx', 37);
INSERT INTO TA_Tbl_Settings (Setting_Name, Setting_Value) VALUES ('IsDomain', '1');

-- Terminals (224: the list, its view, add and modify pages check page 10) and entrances (15: the entrance list, linking the add page and the views), under Masters.
INSERT INTO TA_Tbl_Page (Page_Id, Parent_Id, Display_Name, Page_Path, Page_Order) VALUES
  (224, 1, 'Menu_Terminal', '../Masters/TA_UI_Master_Terminal.aspx', 56),
  (15, 1, 'Menu_Entrance', '../Masters/TA_UI_Master_Entrance.aspx', 57);

-- Date and time format (67), branding (77), language selection (75), audit trail (78), under System settings.
INSERT INTO TA_Tbl_Page (Page_Id, Parent_Id, Display_Name, Page_Path, Page_Order) VALUES
  (67, 5, 'Menu_SystemSettings_DateandTimeFormat', '../System Settings/System_DateTimeFormat.aspx', 80),
  (77, 5, 'System_Branding', '../System Settings/System_Branding.aspx', 81),
  (75, 5, 'SystemSettings_MultiLingualSelection', '../System Settings/System_MultiLingual.aspx', 82),
  (78, 5, 'Report_Audit_Trail', '../System Settings/System_AuditTrail.aspx', 83);

-- Leave (7: the leave page, linking the leave types (195) and leave policies (196)), under Masters.
INSERT INTO TA_Tbl_Page (Page_Id, Parent_Id, Display_Name, Page_Path, Page_Order) VALUES
  (7, 1, 'Menu_Leave', '../Masters/TA_UI_MasterLeaveMain.aspx', 60),
  (195, 1, 'Menu_LeaveType', '../Masters/TA_UI_MasterLeaveTypeList.aspx', 61),
  (196, 1, 'Menu_LeavePolicy', '../Masters/TA_UI_MasterLeavePolicyList.aspx', 62);

-- The employees' flexible timings (103) under Organization settings, the employee import (104) under System settings,
-- the employee history report (84) under Reports.
INSERT INTO TA_Tbl_Page (Page_Id, Parent_Id, Display_Name, Page_Path, Page_Order) VALUES
  (103, 4, 'Menu_EmployeeFlexiEligible', '../Organization Settings/Organization_EmployeeFlexiEligible.aspx', 34),
  (104, 5, 'Menu_ImportEmployee', '../System Settings/ImportEmployee.aspx', 20),
  (84, 3, 'Menu_EmployeeHistory', '../Reports/TA_UI_Report_EmployeeHistory.aspx', 20);

-- Transportation (12: the transport page, whose rights every vehicle and route page checks, linking the vehicles (230)
-- and the routes (231)), under Organization settings (its code names that menu).
INSERT INTO TA_Tbl_Page (Page_Id, Parent_Id, Display_Name, Page_Path, Page_Order) VALUES
  (12, 4, 'Menu_Transportation', '../Masters/TA_UI_MasterTransportationMappingMain.aspx', 38),
  (230, 4, 'Menu_TransportationVehicle', '../Masters/TA_UI_MasterTransportationVehicleList.aspx', 39),
  (231, 4, 'Menu_TransportationRoute', '../Masters/TA_UI_MasterTransportationRouteList.aspx', 40);

-- The tables the audit trail offers.
INSERT INTO TA_Tbl_Audit_TableList (TableName, Description) VALUES
  ('TA_Tbl_Employee', 'Employees'), ('TA_Tbl_Login', 'Logins'), ('TA_Tbl_UserGroup', 'User groups'), ('TA_Tbl_Settings', 'Settings');

-- The e-mail schedules (177: the list, add and modify; its code also checks page 136, rights row below), under Masters.
INSERT INTO TA_Tbl_Page (Page_Id, Parent_Id, Display_Name, Page_Path, Page_Order) VALUES
  (177, 1, 'Masters_EmailConfiguration', '../Masters/TA_UI_EmailScheduleList.aspx', 60);

-- The calendar (246) and the deviation dashboard (312), at the top beside the dashboard; the user's profile (page 250: its code names no id) and the help (249), under System settings.
INSERT INTO TA_Tbl_Page (Page_Id, Parent_Id, Display_Name, Page_Path, Page_Order) VALUES
  (246, 0, 'Menu_Master_MyCalendar', '../MyCalendar.aspx', 7),
  (250, 5, 'Menu_UserProfile', '../Masters/UserProfile.aspx', 90),
  (249, 5, 'Menu_help', '../Help/Help.aspx', 91),
  (312, 0, 'Dashboard_Quavilor', '../Dashboard_Quavilor.aspx', 8);

-- Leave application (22: the list, linking the add page), under Transactions.
INSERT INTO TA_Tbl_Page (Page_Id, Parent_Id, Display_Name, Page_Path, Page_Order) VALUES
  (22, 2, 'Menu_LeaveApplication', '../Transactions/TA_UI_Transactions_LeaveApplication.aspx', 20);

-- Group leave policy (108), under Transactions.
INSERT INTO TA_Tbl_Page (Page_Id, Parent_Id, Display_Name, Page_Path, Page_Order) VALUES
  (108, 2, 'Menu_GroupLeavePolicy', '../Transactions/TA_UI_Transactions_GroupLeavePolicy.aspx', 21),
  (96, 2, 'Menu_BonusLeaveAllocation', '../Transactions/TA_UI_Transactions_BonusLeaveList.aspx', 22);

-- Permission application (23: the list, linking the add, view and modify pages), under Transactions; the mail sent about a permission.
INSERT INTO TA_Tbl_Page (Page_Id, Parent_Id, Display_Name, Page_Path, Page_Order) VALUES
  (23, 2, 'Menu_Transactions_Permission', '../Transactions/TA_UI_Transactions_LeavePermission.aspx', 22);
INSERT INTO TA_Tbl_EmailScripts (Script_Name, ScriptText) VALUES
  ('New Permission Form', '<p><<PermissionForm>></p><p><<lblEmployeeId>>: <<EmployeeId>><br/><<lblEmployeeName>>: <<EmployeeName>><br/><<lblDepartment>>: <<Department>><br/><<lblApplicationDate>>: <<ApplicationDate>><br/><<lblPermissionDate>>: <<PermissionDate>><br/><<lblFromTime>>: <<FromTime>><br/><<lblToTime>>: <<ToTime>><br/><<lblNumberOfHoursApplied>>: <<NumberOfHoursApplied>><br/><<lblStatus>>: <<Status>><br/><<lblReason>>: <<Reason>></p><p><<LinkData>></p>');

-- Shift allocation (28), under Transactions.
INSERT INTO TA_Tbl_Page (Page_Id, Parent_Id, Display_Name, Page_Path, Page_Order) VALUES
  (28, 2, 'Menu_Transactions_ShiftAllocation', '../Transactions/TA_UI_Transaction_ShiftAllocation.aspx', 10);

-- Data processing (29), non-processed data (178), month closure (27), year closure (30), reprocessing (203); 178, 27, 203: the ids their code checks. Under Transactions.
INSERT INTO TA_Tbl_Page (Page_Id, Parent_Id, Display_Name, Page_Path, Page_Order) VALUES
  (29, 2, 'Menu_DataProcess', '../Transactions/TA_UI_Transactions_DataProcess.aspx', 70),
  (178, 2, 'Menu_NonProcessedData', '../Transactions/TA_UI_Transaction_NonProcessedData.aspx', 71),
  (27, 2, 'Menu_MonthClosure', '../Transactions/TA_UI_Transactions_MonthClosure.aspx', 72),
  (62, 2, 'Menu_YearClosure', '../Transactions/TA_UI_Transactions_YearClosure.aspx', 73),
  (203, 2, 'Menu_DataReprocessing', '../Transactions/TA_UI_Transaction_DataReprocessing.aspx', 74);

-- Manual time entry (26: its page of links) and its sanction (98), under Transactions.
INSERT INTO TA_Tbl_Page (Page_Id, Parent_Id, Display_Name, Page_Path, Page_Order) VALUES
  (26, 2, 'Menu_ManualTimeEntry', '../Transactions/TA_UI_Transactions_ManualTimeEntryList.aspx', 30),
  (98, 2, 'Menu_ManualTimeEntrySanction', '../Transactions/TA_UI_Transactions_ManualTimeEntrySanction.aspx', 31);

-- The overtime sanction (97) and the approvals page (248: pending leave, permission, on-duty and exemption requests), under Transactions.
INSERT INTO TA_Tbl_Page (Page_Id, Parent_Id, Display_Name, Page_Path, Page_Order) VALUES
  (97, 2, 'Menu_OverTimeSanction', '../Transactions/TA_UI_Transactions_OverTimeSanction.aspx', 33),
  (248, 2, 'Menu_Approvals', '../Transactions/TA_UI_Transaction_Sanctions.aspx', 32);

-- Compensation (comp-off credit) entries (254), under Transactions.
INSERT INTO TA_Tbl_Page (Page_Id, Parent_Id, Display_Name, Page_Path, Page_Order) VALUES
  (254, 2, 'Menu_CompensationEntry', '../Transactions/TA_UI_Transactions_ManualCompensationEntry.aspx', 32);

-- The discrepancy list (222: missing punches of processed days, entered as manual time entries; its popup checks 222 too), under Transactions.
INSERT INTO TA_Tbl_Page (Page_Id, Parent_Id, Display_Name, Page_Path, Page_Order) VALUES
  (222, 2, 'Menu_Discrepancy', '../Transactions/TA_UI_Transactions_DiscrepancyList.aspx', 30);

-- The attendance reports under Reports: raw data (183), monthly attendance (40), worked days (184), employee in-out (105), detailed attendance (30).
INSERT INTO TA_Tbl_Page (Page_Id, Parent_Id, Display_Name, Page_Path, Page_Order) VALUES
  (183, 3, 'Menu_Report_RawData', '../Reports/TA_UI_Report_RawData.aspx', 30),
  (40, 3, 'Report_Monthly_Attendance', '../Reports/TA_UI_Report_MonthlyAttendance.aspx', 31),
  (184, 3, 'Menu_Report_WorkedDays', '../Reports/TA_UI_Report_WorkedDays.aspx', 32),
  (105, 3, 'MustoRollReport', '../Reports/TA_UI_Report_EmployeeInOut.aspx', 33),
  (30, 3, 'Report_Detailed_Attendance', '../Reports/TA_UI_Report_DetailAttendance.aspx', 34);

-- The overtime (36), summary (118) and system log (265) reports under Reports; the shift report checks page 44 (the nearest shift
-- allocation's row) and the employee schedule checks none, so their menu rows take ids of their own (1044, 1109).
INSERT INTO TA_Tbl_Page (Page_Id, Parent_Id, Display_Name, Page_Path, Page_Order) VALUES
  (36, 3, 'Report_Overtime', '../Reports/TA_UI_Report_OverTime.aspx', 40),
  (118, 3, 'Report_SummaryReport', '../Reports/TA_UI_Report_Summary.aspx', 41),
  (265, 3, 'Menu_Report_SystemLogs', '../Reports/TA_UI_Report_SystemLogDetails.aspx', 42),
  (1044, 3, 'Reports_Shift_ShiftReport', '../Reports/TA_UI_Report_Shift.aspx', 43),
  (1109, 3, 'Menu_Report_EmployeeSchedule', '../Reports/TA_UI_Report_EmployeeSchedule.aspx', 44);

-- On-duty entry (173: the add page; the list page is in no part), under Transactions. Its view, sanction view, sanction and bulk approval check 173 and 248.
INSERT INTO TA_Tbl_Page (Page_Id, Parent_Id, Display_Name, Page_Path, Page_Order) VALUES
  (173, 2, 'UserGroups_ManualODEntry', '../Transactions/TA_UI_Transactions_OnDutyAdd.aspx', 34);

-- Leave sanction (24: the filter page; 260: the filter page of the other approval flow, whose list and modify pages check 260 too), under Transactions.
INSERT INTO TA_Tbl_Page (Page_Id, Parent_Id, Display_Name, Page_Path, Page_Order) VALUES
  (24, 2, 'Menu_Transactions_LeaveSanction', '../Transactions/TA_UI_Transactions_LeaveSanction.aspx', 35),
  (260, 2, 'Menu_Transactions_LeaveSanctionAngler', '../Transactions/TA_UI_Transactions_LeaveSanction_Angler.aspx', 36);

-- Permission sanction (25: the filter page; 261: the filter page of the other approval flow, whose sanction page checks 261 too), under Transactions.
INSERT INTO TA_Tbl_Page (Page_Id, Parent_Id, Display_Name, Page_Path, Page_Order) VALUES
  (25, 2, 'Menu_Transactions_PermissionSanction', '../Transactions/TA_UI_Transactions_PermissionSanction.aspx', 37),
  (261, 2, 'Menu_Transactions_PermissionSanctionAngler', '../Transactions/TA_UI_Transactions_PermissionSanction_Angler.aspx', 38);
-- The mails sent when a permission is sanctioned (to the applicant) and when it is forwarded (to the sanctioning authority).
INSERT INTO TA_Tbl_EmailScripts (Script_Name, ScriptText) VALUES
  ('Permission Application Sanction By Reporting to Person', '<p><<lblPermissionSanction>></p><p><<lblEmployeeId>>: <<EmployeeId>><br/><<lblEmployeeName>>: <<EmployeeName>><br/><<lblDepartment>>: <<Department>><br/><<lblPermissionDate>>: <<PermissionDate>><br/><<lblFromTime>>: <<FromTime>><br/><<lblToTime>>: <<ToTime>><br/><<lblNumberOfHoursApplied>>: <<NumberOfHoursApplied>><br/><<lblStatus>>: <<Status>><br/><<lblReason>>: <<Reason>><br/><<lblRemarks>>: <<Remarks>></p><<divMailThread>><p><a href=<<LinkData>>><font face="Arial" size="2">Click here for approval</font></a></p>'),
  ('Forwarded Permission Application Sanction', '<p><<lblPermissionSanction>></p><p><<lblEmployeeId>>: <<EmployeeId>><br/><<lblEmployeeName>>: <<EmployeeName>><br/><<lblDepartment>>: <<Department>><br/><<lblPermissionDate>>: <<PermissionDate>><br/><<lblFromTime>>: <<FromTime>><br/><<lblToTime>>: <<ToTime>><br/><<lblNumberOfHoursApplied>>: <<NumberOfHoursApplied>><br/><<lblStatus>>: <<Status>><br/><<lblReason>>: <<Reason>></p><<divMailThread>><p><a href=<<LinkData>>><font face="Arial" size="2">Click here for approval</font></a></p>');

-- The mail sent to the applicant when an application is sanctioned.
INSERT INTO TA_Tbl_EmailScripts (Script_Name, ScriptText) VALUES
  ('Leave Application Sanction By Reporting to Person', '<p><<lblLeaveApplicationForm>></p><p><<lblEmployeeId>>: <<EmployeeId>><br/><<lblEmployeeName>>: <<EmployeeName>><br/><<lblApplicationDate>>: <<ApplicationDate>><br/><<lblLeaveType>>: <<LeaveType>><br/><<lblLeaveDate>> <<lblFromDate>>: <<FromDate>> <<FromSession>> <<lblToDate>>: <<ToDate>> <<ToSession>><br/><<lblNumberDaysApplied>>: <<NumberDaysApplied>><br/><<lblStatus>>: <<Status>><br/><<lblRemarks>>: <<Remarks>></p><p><font face="Arial" size="2"><a href="<<LinkData>>">Click here for approval</a></font></p>');
-- The mails of the other flow's leave sanction page: to the next authority or the applicant (one month or two), and the private notes among the authorities.
INSERT INTO TA_Tbl_EmailScripts (Script_Name, ScriptText) VALUES
  ('Forwarded Leave Application Sanction', '<p><<lblLeaveApplicationForm>></p><p><<lblEmployeeId>>: <<EmployeeId>><br/><<lblEmployeeName>>: <<EmployeeName>><br/><<lblDepartment>>: <<Department>><br/><<lblApplicationDate>>: <<ApplicationDate>><br/><<lblNoOfLeaveAvailedMonth>>: <<NoOfLeaveAvailedMonth>><br/><<lblNumberDaysApplied>>: <<NumberDaysApplied>><br/><<lblStatus>>: <<Status>><br/><<lblReason>>: <<Reason>></p><<divMailLeaveThread>><p>Previous leaves: <<divLeaveThread>></p><<divMailThread>><p><font face="Arial" size="2"><a href="<<LinkData>>">Click here for approval</a></font></p>'),
  ('Forwarded CrossDate Leave Application Sanction', '<p><<lblLeaveApplicationForm>></p><p><<lblEmployeeId>>: <<EmployeeId>><br/><<lblEmployeeName>>: <<EmployeeName>><br/><<lblDepartment>>: <<Department>><br/><<lblApplicationDate>>: <<ApplicationDate>><br/><<lblNoOfLeaveAvailedinFirstMonth>>: <<NoOfLeaveAvailedInFirstMonth>><br/><<lblNoOfLeaveAvailedinsecondMonth>>: <<NoOfLeaveAvailedinsecondMonth>><br/><<lblNumberDaysApplied>>: <<NumberDaysApplied>><br/><<lblStatus>>: <<Status>><br/><<lblReason>>: <<Reason>></p><<divMailLeaveThread>><p>Previous leaves: <<divLeaveThread>></p><<divMailThread>><p><font face="Arial" size="2"><a href="<<LinkData>>">Click here for approval</a></font></p>'),
  ('Leave Sanction Private Notes', '<p><<lblLeaveApplicationForm>></p><p><<lblEmployeeId>>: <<EmployeeId>><br/><<lblEmployeeName>>: <<EmployeeName>><br/><<lblDepartment>>: <<Department>><br/><<lblApplicationDate>>: <<ApplicationDate>><br/><<lblNoOfLeaveAvailedMonth>>: <<NoOfLeaveAvailedMonth>><br/><<lblNoOfLeaveAvailedYear>>: <<NoOfLeaveAvailedYear>><br/><<lblLeaveType>>: <<LeaveType>><br/><<lblReason>>: <<Reason>></p><<divMailLeaveThread>><p>Private notes:</p><<divMailPrivateNotesThread>><<divMailThread>>'),
  ('Leave Sanction Cross Private Notes', '<p><<lblLeaveApplicationForm>></p><p><<lblEmployeeId>>: <<EmployeeId>><br/><<lblEmployeeName>>: <<EmployeeName>><br/><<lblDepartment>>: <<Department>><br/><<lblApplicationDate>>: <<ApplicationDate>><br/><<lblNoOfLeaveAvailedinFirstMonth>>: <<NoOfLeaveAvailedinFirstMonth>><br/><<lblNoOfLeaveAvailedinSecondMonth>>: <<NoOfLeaveAvailedinSecondMonth>><br/><<lblNoOfLeaveAvailedYear>>: <<NoOfLeaveAvailedYear>><br/><<lblLeaveType>>: <<LeaveType>><br/><<lblReason>>: <<Reason>></p><<divMailLeaveThread>><p>Private notes:</p><<divMailPrivateNotesThread>><<divMailThread>>');
-- The mail sent when an application is cancelled from the multiple leave view.
INSERT INTO TA_Tbl_EmailScripts (Script_Name, ScriptText) VALUES
  ('Leave Cancellation', '<div dir="<<ltr_rtl>>"><p><<lblLeaveApplicationForm>></p><p><<lblEmployeeId>>: <<EmployeeId>><br/><<lblEmployeeName>>: <<EmployeeName>><br/><<lblDepartment>>: <<Department>><br/><<lblApplicationDate>>: <<ApplicationDate>><br/><<lblStatus>>: <<Status>><br/><<lblReason>>: <<Reason>></p><<divMailThread>></div>');

-- The late, early, hours and deviation reports under Reports: late and early entries (37; its late-in and early-exit grids are opened from it),
-- total late hours (74), less hours worked (127), work hours deviation (161), daily deviation (163).
INSERT INTO TA_Tbl_Page (Page_Id, Parent_Id, Display_Name, Page_Path, Page_Order) VALUES
  (37, 3, 'Report_Late_Entry', '../Reports/TA_UI_Report_LateInstance.aspx', 40),
  (74, 3, 'Menu_Report_TotalHoursList', '../Reports/TA_UI_Report_TotalHoursList.aspx', 41),
  (127, 3, 'Report_LessHoursWorked', '../Reports/TA_UI_Report_LessHoursWorked.aspx', 42),
  (161, 3, 'Menu_Report_DeviatedWorkHours', '../Reports/TA_UI_Report_DeviatedWorkHours.aspx', 43),
  (163, 3, 'Menu_Report_DailyDeviation', '../Reports/TA_UI_Report_DailyDeviation.aspx', 44);

-- Shift exchange (60: its list, linking the add page), nearest shift allocation (44), shift re-allocation (116) and shift export (202), under Transactions.
INSERT INTO TA_Tbl_Page (Page_Id, Parent_Id, Display_Name, Page_Path, Page_Order) VALUES
  (60, 2, 'Menu_ShiftExchange', '../Transactions/TA_UI_Transaction_ShiftExchangeList.aspx', 11),
  (44, 2, 'Menu_NearestShiftAllocation', '../Transactions/TA_UI_Transaction_NearestShiftAllocation.aspx', 12),
  (116, 2, 'Menu_ShiftReAllocation', '../Transactions/TA_UI_Transactions_ShiftReAllocation.aspx', 12),
  (202, 2, 'Menu_ShiftExport', '../Transactions/TA_UI_Transaction_ShiftExport.aspx', 13);

-- The payroll report (71, as its code checks) and the payslip grid report (322).
INSERT INTO TA_Tbl_Page (Page_Id, Parent_Id, Display_Name, Page_Path, Page_Order) VALUES
  (71, 3, 'Menu_Report_Payroll', '../Reports/TA_UI_Report_PayRoll.aspx', 45),
  (322, 3, 'Menu_Report_PayrollGrid', '../Reports/TA_UI_Report_PayrollGridReport.aspx', 46);

-- The grid reports page under Reports (its code checks no page: 1054); its employee detail grid checks 232 (row below, without a menu row).
INSERT INTO TA_Tbl_Page (Page_Id, Parent_Id, Display_Name, Page_Path, Page_Order) VALUES
  (1054, 3, 'Report_XtraGrid_ModuleTitle', '../Reports/TA_UI_XtraGridMain.aspx', 47);

-- Leave encashment (76), under Transactions; the leave application report (242) and leave analysis (82), under Reports
-- (the bulk approval pages check 24 and 260, the leave sanction rows).
INSERT INTO TA_Tbl_Page (Page_Id, Parent_Id, Display_Name, Page_Path, Page_Order) VALUES
  (76, 2, 'UserGroups_Encashment', '../Transactions/TA_UI_Transaction_Encashment.aspx', 39),
  (242, 3, 'Menu_Report_LeaveApplication', '../Reports/TA_UI_Report_LeaveApplication_Angler.aspx', 48),
  (82, 3, 'Menu_Report_LeaveAnalysis', '../Reports/TA_UI_Report_LeaveAnalysis.aspx', 49);

-- The leave and permission daily report under Reports; it checks page 44 (the nearest shift allocation's row), so its menu row takes an id of its own (1226).
INSERT INTO TA_Tbl_Page (Page_Id, Parent_Id, Display_Name, Page_Path, Page_Order) VALUES
  (1226, 3, 'Menu_Report_LeavePermissionDaily', '../Reports/TA_UI_LeavePermissionDailyReport.aspx', 50);

-- The movements (all swipes) report under Reports; it checks page 41.
INSERT INTO TA_Tbl_Page (Page_Id, Parent_Id, Display_Name, Page_Path, Page_Order) VALUES
  (41, 3, 'Report_All_Swipes', '../Reports/TA_UI_Report_MovementsEntry.aspx', 45);

-- The administrator group (1) holds every right on every page row above.
INSERT INTO TA_Tbl_UserRights (UserGroup_Id, Page_Id, addPrv, modifyPrv, deletePrv, viewPrv)
  SELECT 1, Page_Id, 1, 1, 1, 1 FROM TA_Tbl_Page;

-- Rights on pages that other pages open and that have no menu row here: the country (225) and city (227)
-- views, lists and modify pages (reached from the lookup list, TA_UI_Masters_Generic_List.aspx), and the employee page (18), on whose add right the city add page depends.
INSERT IGNORE INTO TA_Tbl_UserRights (UserGroup_Id, Page_Id, addPrv, modifyPrv, deletePrv, viewPrv) VALUES
  (1, 225, 1, 1, 1, 1), (1, 227, 1, 1, 1, 1), (1, 18, 1, 1, 1, 1);
-- The rights that the shift roster view and modify pages check (69); its menu row, the roster list, under Masters.
INSERT IGNORE INTO TA_Tbl_UserRights (UserGroup_Id, Page_Id, addPrv, modifyPrv, deletePrv, viewPrv) VALUES (1, 69, 1, 1, 1, 1);
INSERT INTO TA_Tbl_Page (Page_Id, Parent_Id, Display_Name, Page_Path, Page_Order) VALUES
  (69, 1, 'Masters_ShiftRoster', '../Masters/TA_UI_Master_ShiftRoaster.aspx', 43);
-- The rights that the terminal and terminal data type pages check (page 10), without a menu row.
INSERT IGNORE INTO TA_Tbl_UserRights (UserGroup_Id, Page_Id, addPrv, modifyPrv, deletePrv, viewPrv) VALUES (1, 10, 1, 1, 1, 1);
-- The right that the permission sanction list and sanction page check (248, the approvals page).
INSERT IGNORE INTO TA_Tbl_UserRights (UserGroup_Id, Page_Id, addPrv, modifyPrv, deletePrv, viewPrv) VALUES (1, 248, 1, 1, 1, 1);

-- The licence mails (to the licence administrators, to the customer, on activation).
INSERT INTO TA_Tbl_EmailScripts (Script_Name, ScriptText) VALUES
  ('License Request', '<p><<licenserequestdetails>></p><p><<lblemployee>>: <<employee>><br/><<lblconcurrentusers>>: <<concurrentusers>><br/><<lblterminals>>: <<terminals>><br/><<lblversion>>: <<version>></p><p><<regards>><br/><<clientname>></p>'),
  ('License Request Client', '<p><<licenserequestusername>>,</p><p><<licenserequestdetails>></p><p><<lblemployee>>: <<employee>><br/><<lblconcurrentusers>>: <<concurrentusers>><br/><<lblterminals>>: <<terminals>><br/><<lblversion>>: <<version>></p><p><<regards>><br/><<clientname>></p>'),
  ('License Activation', '<p><<licenserequestdetails>></p><p><<lblemployee>>: <<employee>><br/><<lblconcurrentusers>>: <<concurrentusers>><br/><<lblterminals>>: <<terminals>><br/><<lblversion>>: <<version>></p><p><<regards>><br/><<clientname>></p>');
-- The right that the e-mail schedule list checks on opening (136), without a menu row.
INSERT IGNORE INTO TA_Tbl_UserRights (UserGroup_Id, Page_Id, addPrv, modifyPrv, deletePrv, viewPrv) VALUES (1, 136, 1, 1, 1, 1);
-- The dashboard's data items, the administrator's dashboard rights, and the help topics.
INSERT INTO TA_Tbl_DashboardData (DataId, BoardName, BoardChildName) VALUES
  (1, 'AttendanceData', 'Present'), (2, 'AttendanceData', 'Absent'), (3, 'AttendanceData', 'Leave Taken'), (4, 'AttendanceData', 'OnDuty'),
  (5, 'AttendanceData', 'Punctuality'), (6, 'AttendanceData', 'Attendance Summary'), (7, 'AttendanceData', 'Approved Leave'), (8, 'AttendanceData', 'Approved Onduty'),
  (9, 'ApprovalData', 'Leave'), (10, 'ApprovalData', 'Onduty'), (11, 'ApprovalData', 'Permission'),
  (12, 'ExceptionData', 'Late Entry'), (13, 'ExceptionData', 'Early Exit'), (14, 'ExceptionData', 'Less Hours Worked'), (15, 'ExceptionData', 'Overtime'),
  (16, 'ExceptionData', 'Discrepancy'), (17, 'ExceptionData', 'Approved Overtime'), (18, 'ExceptionData', 'Non Processed Record');
INSERT INTO TA_Tbl_DashboardRights (UserGroup_Id, DataId, ViewPrev, Dash_Display, Grid_Display, Chart_Display) SELECT 1, DataId, 1, 1, 1, 1 FROM TA_Tbl_DashboardData;
INSERT INTO TA_Tbl_HelpContent (Help_Title, Help_Content, Help_Order) VALUES
  ('Signing in', 'Type your user name and password on the start page. A new sign-in of the same user ends the user''s other sessions.', 1),
  ('Your profile', 'Open <b>My profile</b> to change your name, contact details, marital status, family and photo, then save.', 2),
  ('Your calendar', 'The calendar shows your holidays, leave and attendance of each month; a manager also sees the team.', 3);
-- The manual entry import and export (221: reached from the manual time entry page) have no menu row.
INSERT IGNORE INTO TA_Tbl_UserRights (UserGroup_Id, Page_Id, addPrv, modifyPrv, deletePrv, viewPrv) VALUES (1, 221, 1, 1, 1, 1);
-- The right that the employee detail grid report checks (232), reached from the grid reports page.
INSERT IGNORE INTO TA_Tbl_UserRights (UserGroup_Id, Page_Id, addPrv, modifyPrv, deletePrv, viewPrv) VALUES (1, 232, 1, 1, 1, 1);
-- The mails that the leave, permission, on-duty and exemption pages look up by name; each holds the placeholders that its callers
-- replace, and the approval link in the form that the callers remove where they send no link.
INSERT INTO TA_Tbl_EmailScripts (Script_Name, ScriptText) VALUES
  ('New Leave Application Form', '<div dir="<<ltr_rtl>>"><p><<lblleaveapplicationform>></p><p><<lblemployeeid>>: <<employeeid>><br/><<lblemployeename>>: <<employeename>><br/><<lblapplicationdate>>: <<applicationdate>><br/><<lblleavetype>>: <<leavetype>><br/><<lblnumberdaysapplied>>: <<numberdaysapplied>><br/><<lblleavedate>> <<lblfromdate>>: <<fromdate>> (<<lblfromsession>> <<fromsession>>) <<lbltodate>>: <<todate>> (<<lbltosession>> <<tosession>>)<br/><<lblreason>>: <<reason>></p><p><a href="<<LinkData>>">Click here for approval</a></p></div>'),
  ('Permission Modify Form', '<p><<PermissionForm>></p><p><<lblEmployeeId>>: <<EmployeeId>><br/><<lblEmployeeName>>: <<EmployeeName>><br/><<lblDepartment>>: <<Department>><br/><<lblApplicationDate>>: <<ApplicationDate>><br/><<lblPermissionDate>>: <<PermissionDate>><br/><<lblFromTime>>: <<FromTime>><br/><<lblToTime>>: <<ToTime>><br/><<lblNumberOfHoursApplied>>: <<NumberOfHoursApplied>><br/><<lblStatus>>: <<Status>><br/><<lblReason>>: <<Reason>></p><<divMailThread>><p><a href="<<LinkData>>">Click here for approval</a></p>'),
  ('Permission Delete Form', '<p><<PermissionForm>></p><p><<lblEmployeeId>>: <<EmployeeId>><br/><<lblEmployeeName>>: <<EmployeeName>><br/><<lblPermissionDate>>: <<PermissionDate>><br/><<lblFromTime>>: <<FromTime>><br/><<lblToTime>>: <<ToTime>><br/><<lblNumberOfHoursApplied>>: <<NumberOfHoursApplied>><br/><<lblReason>>: <<Reason>></p><p><a href=<<LinkData>>>      <font face="Arial" size="2">Click here for approval</font></a></p>'),
  ('Onduty Application From', '<div dir="<<ltr_rtl>>"><p><<lblOndutyForm>></p><p><<lblEmployeeID>>: <<EmployeeID>><br/><<lblEmployeeName>>: <<EmployeeName>><br/><<lblApplicationDate>>: <<ApplicationDate>><br/><<lblODDate>> <<lblFromDate>>: <<FromDate>> <<lblToDate>>: <<ToDate>><br/><<lblStatus>>: <<Status>><br/><<lblReason>>: <<Reason>></p><p><font face="Arial" size="2"><a href="<<LinkData>>">Click here for approval </a></font></p></div>'),
  ('Onduty Application Modify', '<div dir="<<ltr_rtl>>"><p><<lblOndutyForm>></p><p><<lblEmployeeID>>: <<EmployeeID>><br/><<lblEmployeeName>>: <<EmployeeName>><br/><<lblApplicationDate>>: <<ApplicationDate>><br/><<lblODDate>> <<lblFromDate>>: <<FromDate>> <<lblToDate>>: <<ToDate>><br/><<lblStatus>>: <<Status>><br/><<lblReason>>: <<Reason>><br/><<lblRemarks>>: <<Remarks>></p><p><font face="Arial" size="2"><a href="<<LinkData>>">Click here for approval </a></font></p></div>'),
  ('ExemptionRequest', '<p><<lblemployeeid>>: <<employeeid>><br/><<lblemployeename>>: <<employeename>><br/><<lblapplicationdate>>: <<applicationdate>><br/><<lblintime>>: <<intime>><br/><<lbllateby>>: <<lateby>><br/><<lblreason>>: <<reason>></p>');
