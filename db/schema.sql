-- The program's tables (MariaDB). Tables and columns are named as the code names them.

CREATE TABLE TA_Tbl_Settings (
  Setting_Name VARCHAR(100) NOT NULL PRIMARY KEY,
  Setting_Value VARCHAR(1000) NULL
);

CREATE TABLE TA_Tbl_UserGroup (
  UserGroup_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  GroupName VARCHAR(100) NOT NULL,
  HasSpecialRights TINYINT NOT NULL DEFAULT 0,
  IndividualUsers TINYINT NOT NULL DEFAULT 0,
  -- The group page's reports choice (0: level rights, 1: reporting-to mapping) and past-day leave approval; who changed it last.
  Reports_BasedOn TINYINT NOT NULL DEFAULT 0, Allow_LeaveApproval_PastEntry TINYINT NOT NULL DEFAULT 0, Modified_By INT NULL, Modified_Date DATETIME NULL
);

CREATE TABLE TA_Tbl_Employee (
  Employee_Auto_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Employee_Code_Id VARCHAR(50) NOT NULL,
  Employee_Name VARCHAR(200) NOT NULL,
  Email_Id VARCHAR(200) NULL,
  Grade_Level INT NULL,
  Is_Active TINYINT NOT NULL DEFAULT 1,
  Licence_Activated TINYINT NOT NULL DEFAULT 1,
  Country_Id INT NULL, State_Id INT NULL, City_Id INT NULL, Religion_Id INT NULL,
  Title_Id INT NULL,
  -- The employee pages' personal, official and other details (Employee_Name: the first name, Is_Active: the status,
  -- Level_Id: the unit, Title_Id: the designation, UserGroup_Ids: a comma list; Is_Deleted: deleted, to be restored).
  Employee_MiddleName VARCHAR(100) NULL, Employee_LastName VARCHAR(100) NULL, Father_Name VARCHAR(100) NULL, Mother_Name VARCHAR(100) NULL,
  DateofBirth DATE NULL, DateofBirth_Record DATE NULL, Blood_Group VARCHAR(20) NULL, Contact_Address VARCHAR(500) NULL,
  Permanent_Address VARCHAR(500) NULL, Phone_Number VARCHAR(30) NULL, Mobile_Number VARCHAR(30) NULL, Gender VARCHAR(10) NULL,
  Marital_Status VARCHAR(10) NULL, Nationality VARCHAR(100) NULL, Photo LONGBLOB NULL, Personal_MailId VARCHAR(200) NULL,
  Passport_No VARCHAR(50) NULL, Passport_ExpiryDate DATE NULL, Visa_No VARCHAR(50) NULL, Visa_ExpiryDate DATE NULL,
  Vehicle_Type VARCHAR(50) NULL, Vehicle_No VARCHAR(50) NULL, Anniversary_Date DATE NULL, District VARCHAR(100) NULL,
  Spouse_No INT NOT NULL DEFAULT 0, Children_No INT NOT NULL DEFAULT 0, Level_Id INT NULL, Level_EffDate DATE NULL,
  UserGroup_Ids VARCHAR(200) NULL, Title_EffDate DATE NULL, Date_Of_Joining DATE NULL, Reporting_To INT NULL,
  Leave_Sanc_Authority INT NULL, Prev_Experience DECIMAL(6,2) NOT NULL DEFAULT 0, Basic_Salary DOUBLE NOT NULL DEFAULT 0,
  Basic_Salary_EffDate DATE NULL, Hostel TINYINT(1) NOT NULL DEFAULT 0, User_Name VARCHAR(100) NULL, Emp_Password VARCHAR(200) NULL,
  Qual_JoiningTime VARCHAR(500) NULL, Qual_Employment VARCHAR(500) NULL, OutDoorJob TINYINT(1) NOT NULL DEFAULT 0,
  OT_Eligible TINYINT(1) NOT NULL DEFAULT 0, CompOff_Eligible TINYINT(1) NOT NULL DEFAULT 0, ESI_Eligible TINYINT(1) NOT NULL DEFAULT 0,
  PF_Eligible TINYINT(1) NOT NULL DEFAULT 0, Report_Exclude TINYINT(1) NOT NULL DEFAULT 0, SwipeCardNo VARCHAR(50) NULL,
  -- The data process's names: IsDeleted (0: active, from Is_Active) and Employee_ID (the card number).
  IsDeleted TINYINT AS (NOT Is_Active) VIRTUAL, Employee_ID VARCHAR(50) AS (SwipeCardNo) VIRTUAL,
  Category_Id INT NULL, Category_EffDate DATE NULL, Type_Id INT NULL, Type_EffDate DATE NULL, Is_Flexible TINYINT(1) NOT NULL DEFAULT 0,
  InActive_Date DATE NULL, Bus_Id INT NULL, CustomField1 VARCHAR(200) NULL, CustomField2 VARCHAR(200) NULL, CustomField3 VARCHAR(200) NULL,
  CustomField4 VARCHAR(200) NULL, CustomField5 VARCHAR(200) NULL, Is_Deleted TINYINT(1) NOT NULL DEFAULT 0, Modified_By INT NULL, Modified_Date DATETIME NULL
);

CREATE TABLE TA_Tbl_Login (
  Login_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Login_Name VARCHAR(100) NOT NULL UNIQUE,
  Password VARCHAR(100) NOT NULL,
  Employee_Auto_Id INT NOT NULL,
  UserGroup_Id INT NOT NULL,
  Last_Login_Time DATETIME NULL,
  Last_Logout_Time DATETIME NULL
);

CREATE TABLE TA_Tbl_LevelRights (
  UserGroup_Id INT NOT NULL PRIMARY KEY,
  LevelId VARCHAR(1000) NULL
);

-- The organization units (a company, its branches, ...): Level_Type is the TA_Tbl_Level they stand at.
CREATE TABLE TA_Tbl_OrgLevel (
  Level_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Parent_Id INT NOT NULL DEFAULT 0,
  Level_Name VARCHAR(200) NOT NULL,
  Level_Type INT NOT NULL DEFAULT 0,
  Description VARCHAR(500) NULL, City VARCHAR(100) NULL, State VARCHAR(100) NULL, Country VARCHAR(100) NULL,
  Zip VARCHAR(20) NULL, Phone1 VARCHAR(30) NULL, Phone2 VARCHAR(30) NULL, Fax1 VARCHAR(30) NULL, Fax2 VARCHAR(30) NULL,
  Email VARCHAR(200) NULL, Web_Address VARCHAR(200) NULL, Logo LONGBLOB NULL,
  Is_Deleted TINYINT NOT NULL DEFAULT 0,
  Modified_By VARCHAR(50) NULL
);

-- The organization's levels (Company > Branch > ...): each names the level above it.
CREATE TABLE TA_Tbl_Level (
  Level_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Parent_Level_Id INT NOT NULL DEFAULT 0,
  Level_Name VARCHAR(200) NOT NULL,
  Description VARCHAR(500) NULL, City VARCHAR(100) NULL, State VARCHAR(100) NULL, Country VARCHAR(100) NULL,
  Zip VARCHAR(20) NULL, Phone1 VARCHAR(30) NULL, Phone2 VARCHAR(30) NULL, Fax1 VARCHAR(30) NULL, Fax2 VARCHAR(30) NULL,
  Email VARCHAR(200) NULL, Web_Address VARCHAR(200) NULL
);

CREATE TABLE TA_Tbl_YearSettings (
  YearSettings_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  From_Date DATE NOT NULL,
  To_Date DATE NOT NULL,
  Is_Active TINYINT NOT NULL DEFAULT 0,
  Modified_By INT NULL
);

CREATE TABLE TA_Tbl_ErrorLog (
  Error_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Error_Time DATETIME NOT NULL,
  Page_Name VARCHAR(200) NULL,
  Tracking_Platform VARCHAR(200) NULL,
  Error_Msg TEXT NULL,
  Error_Text TEXT NULL
);

-- Grades: Grade_Level orders them; a grade in use by a title can't be deleted.
CREATE TABLE TA_Tbl_Grade (
  Grade_ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Grade_Name VARCHAR(100) NOT NULL,
  Grade_Level INT NOT NULL DEFAULT 0,
  Is_Deleted TINYINT(1) NOT NULL DEFAULT 0,
  Modified_By INT NULL,
  Modified_Date DATETIME NULL
);

-- Titles (designations) of a company (TA_Tbl_OrgLevel), with their grade and leave policy.
CREATE TABLE TA_Tbl_Title (
  TitleId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  TitleName VARCHAR(200) NOT NULL,
  TitleDescription VARCHAR(500) NULL,
  CompanyId INT NOT NULL DEFAULT 0,
  Policy_Id INT NOT NULL DEFAULT 0,
  Grade_Id INT NOT NULL DEFAULT 0,
  Is_Deleted TINYINT(1) NOT NULL DEFAULT 0,
  Modified_By INT NULL,
  Modified_Date DATETIME NULL
);

-- Employee types and categories; a category carries its minimum working hours.
CREATE TABLE TA_Tbl_EmployeeType (
  TypeId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  TypeName VARCHAR(100) NOT NULL,
  IsFlexible TINYINT(1) NOT NULL DEFAULT 0,
  Is_Deleted TINYINT(1) NOT NULL DEFAULT 0,
  Modified_By INT NULL,
  Modified_Date DATETIME NULL
);

CREATE TABLE TA_Tbl_EmployeeCategory (
  CategoryId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  CategoryName VARCHAR(100) NOT NULL,
  IsFlexible TINYINT(1) NOT NULL DEFAULT 0,
  MonToSat_WorkHrs DECIMAL(6,2) NOT NULL DEFAULT 0,
  Sat_WorkHrs DECIMAL(6,2) NOT NULL DEFAULT 0,
  WeekDay_WorkHrs DECIMAL(6,2) NOT NULL DEFAULT 0,
  ARMIS_WorkHrs DECIMAL(6,2) NOT NULL DEFAULT 0,
  Is_Deleted TINYINT(1) NOT NULL DEFAULT 0,
  Modified_By INT NULL,
  Modified_Date DATETIME NULL
);

-- Leave policies (the title add page lists them; the leave pages own the rest of the policy).
CREATE TABLE TA_Tbl_LeavePolicy (
  Policy_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  PolicyName VARCHAR(200) NOT NULL,
  -- Whom the policy is for (0 / 'Both': anyone): employee category, type, gender, religion.
  Category_Id INT NOT NULL DEFAULT 0, Type_Id INT NOT NULL DEFAULT 0, Gender VARCHAR(10) NOT NULL DEFAULT 'Both', Religion_Id INT NOT NULL DEFAULT 0,
  Is_Deleted TINYINT(1) NOT NULL DEFAULT 0,
  -- Permission hours (hh:mm; '' = no permission) and comp-off (OtMinHrs: half-day minimum hours; '' = no comp-off).
  Permission_MaxHrs_Month VARCHAR(10) NOT NULL DEFAULT '', Permission_MaxInstances_Month INT NOT NULL DEFAULT 0, Permission_MaxHrs_Instance VARCHAR(10) NOT NULL DEFAULT '',
  PermissionBeforeLeave TINYINT(1) NOT NULL DEFAULT 0, PermissionAfterLeave TINYINT(1) NOT NULL DEFAULT 0, OtHourWise TINYINT(1) NOT NULL DEFAULT 0, OtDayWise TINYINT(1) NOT NULL DEFAULT 0,
  OtMinHrs VARCHAR(10) NOT NULL DEFAULT '', FullDayOTMinHrs VARCHAR(10) NOT NULL DEFAULT '', CompOffValidDays INT NOT NULL DEFAULT 0, Modified_By INT NULL, Modified_Date DATETIME NULL
);

-- Lookups: countries (Lookup_Type 1), states (2, Parent_Id: the country) and cities (3, Parent_Id: the state).
CREATE TABLE TA_Tbl_Lookup (
  Lookup_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Lookup_Type INT NOT NULL,
  Lookup_Name VARCHAR(100) NOT NULL,
  Parent_Id INT NULL,
  Is_Deleted TINYINT(1) NOT NULL DEFAULT 0,
  Modified_By INT NULL,
  Modified_Date DATETIME NULL
);

-- Religions; an employee's religion can't be deleted.
CREATE TABLE TA_Tbl_Religion (
  Religion_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Religion_Name VARCHAR(100) NOT NULL,
  Description VARCHAR(250) NOT NULL,
  Is_Deleted TINYINT(1) NOT NULL DEFAULT 0,
  Modified_By INT NULL,
  Modified_Date DATETIME NULL
);

-- Languages (Resource_File_Name: the resource set, e.g. Resource_EN) and the one each employee chose.
CREATE TABLE TA_Tbl_Language (
  Language_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Language_Name VARCHAR(100) NOT NULL,
  Resource_File_Name VARCHAR(100) NOT NULL,
  Is_Active TINYINT(1) NOT NULL DEFAULT 0
);

CREATE TABLE TA_Tbl_EmployeeLingual (
  Employee_Auto_Id INT NOT NULL PRIMARY KEY,
  Language_Id INT NOT NULL
);

-- Menu: the pages (Parent_Id 0: the top groups), their name's resource key, path and edition
-- (empty: every edition; else a comma list such as 'Standard,Express').
CREATE TABLE TA_Tbl_Page (
  Page_Id INT NOT NULL PRIMARY KEY,
  Parent_Id INT NOT NULL DEFAULT 0,
  Display_Name VARCHAR(100) NOT NULL,
  Page_Path VARCHAR(300) NOT NULL DEFAULT '',
  Edition VARCHAR(100) NULL,
  Page_Order INT NOT NULL DEFAULT 0
);

-- What each user group may do on each page (1: allowed).
CREATE TABLE TA_Tbl_UserRights (
  UserGroup_Id INT NOT NULL,
  Page_Id INT NOT NULL,
  addPrv TINYINT NOT NULL DEFAULT 0,
  modifyPrv TINYINT NOT NULL DEFAULT 0,
  deletePrv TINYINT NOT NULL DEFAULT 0,
  viewPrv TINYINT NOT NULL DEFAULT 0,
  PRIMARY KEY (UserGroup_Id, Page_Id)
);

-- News shown in the headers' left and right boxes.
CREATE TABLE TA_Tbl_NewsEvents (
  NewsEvent_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  NewsEventTitle VARCHAR(500) NULL,
  NewsEventDescription TEXT NULL,
  NewsEventImage VARCHAR(300) NULL,
  NewsEventFromDate DATE NULL,
  NewsEventToDate DATE NULL,
  NewsEventActive TINYINT NOT NULL DEFAULT 1,
  Left_News TINYINT NOT NULL DEFAULT 0,
  Right_News TINYINT NOT NULL DEFAULT 0,
  -- News deleted from the list (to be restored), who changed it last.
  Is_Deleted TINYINT(1) NOT NULL DEFAULT 0, Modified_By INT NULL, Modified_Date DATETIME NULL
);

-- The customer logo shown in the headers.
CREATE TABLE TA_Tbl_CustomerLogo (
  Logo_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Cus_Image LONGBLOB NULL
);

-- Terminals and their data types: the punch types name a terminal.
CREATE TABLE TA_Tbl_TerminalDatatype (
  TerminalDatatype_ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  FileType VARCHAR(50) NULL,
  BrandId INT NOT NULL DEFAULT 0,
  ConnectionString VARCHAR(1000) NULL,
  IsDeleted TINYINT(1) NOT NULL DEFAULT 0,
  -- The data type's name, its file (Delimiter, Fixed Length) or database (RDBMS, MDB) layout; *Bit: 1 date and time in one field, 0 apart.
  Raw_Data_Format VARCHAR(200) NULL, File_SourcePath VARCHAR(500) NULL, File_BackupPath VARCHAR(500) NULL, File_BackupType VARCHAR(2) NULL,
  Delimiter_NoOfFields INT NULL, Delimiter_Delimiter VARCHAR(10) NULL, Delimiter_StringEnclosedBy VARCHAR(10) NULL,
  Delimiter_ReaderNo VARCHAR(50) NULL, Delimiter_CardNo VARCHAR(50) NULL, Delimiter_DateTimeBit TINYINT(1) NULL, Delimiter_Date VARCHAR(50) NULL,
  Delimiter_Time VARCHAR(50) NULL, Delimiter_DateTime VARCHAR(50) NULL, Delimiter_Type VARCHAR(50) NULL, Delimiter_TransactionIdentifier VARCHAR(50) NULL,
  FixedLength_ReaderNoFrom INT NULL, FixedLength_ReaderNoTo INT NULL, FixedLength_CardNoFrom INT NULL, FixedLength_CardNoTo INT NULL,
  FixedLength_DateTimeBit TINYINT(1) NULL, FixedLength_DateFrom INT NULL, FixedLength_DateTo INT NULL, FixedLength_TimeFrom INT NULL, FixedLength_TimeTo INT NULL,
  FixedLength_DateTimeFrom INT NULL, FixedLength_DateTimeTo INT NULL, FixedLength_TypeFrom INT NULL, FixedLength_TypeTo INT NULL,
  FixedLength_TransactionIdentifierFrom INT NULL, FixedLength_TransactionIdentifierTo INT NULL, TableName VARCHAR(200) NULL,
  MDB_ReaderNo VARCHAR(100) NULL, MDB_CardNo VARCHAR(100) NULL, MDB_DateTimeBit TINYINT(1) NULL, MDB_Date VARCHAR(100) NULL, MDB_Time VARCHAR(100) NULL,
  MDB_DateTime VARCHAR(100) NULL, MDB_Type VARCHAR(100) NULL, MDB_TransactionIdentifier VARCHAR(100) NULL,
  RDBMS_ReaderNo VARCHAR(100) NULL, RDBMS_CardNo VARCHAR(100) NULL, RDBMS_DateTimeBit TINYINT(1) NULL, RDBMS_Date VARCHAR(100) NULL, RDBMS_Time VARCHAR(100) NULL,
  RDBMS_DateTime VARCHAR(100) NULL, RDBMS_Type VARCHAR(100) NULL, RDBMS_TransactionIdentifier VARCHAR(100) NULL, RDBMS_MDB_Flag VARCHAR(100) NULL,
  IsEmployeeId TINYINT(1) NOT NULL DEFAULT 0, DateTimeFormat VARCHAR(50) NULL, DateFormat VARCHAR(50) NULL, TimeFormat VARCHAR(50) NULL,
  IsEncrypted TINYINT(1) NOT NULL DEFAULT 0, TransactionIdentifierBit TINYINT(1) NOT NULL DEFAULT 0, TransactionIdentifierValue VARCHAR(50) NULL,
  IsFreeScan TINYINT(1) NOT NULL DEFAULT 0, Modified_By INT NULL, Modified_Date DATETIME NULL
);

-- The terminal makes a data type is for (TA_Tbl_TerminalDatatype.BrandId).
CREATE TABLE TA_Tbl_TerminalBrand (
  KeyValue INT NOT NULL PRIMARY KEY,
  DisplayName VARCHAR(100) NOT NULL
);

CREATE TABLE TA_Tbl_Terminal (
  Terminal_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Terminal_ReaderID VARCHAR(50) NOT NULL,
  Terminal_Name VARCHAR(200) NULL,
  Terminal_Description VARCHAR(500) NULL,
  TerminalDatatype_ID INT NOT NULL DEFAULT 0,
  IsDeleted TINYINT(1) NOT NULL DEFAULT 0,
  Modified_By INT NULL, Modified_Date DATETIME NULL
);

-- Entrances (a unit's door: its in and out terminals, in order; Reader_Id is the Terminal_Id).
CREATE TABLE TA_Tbl_Entrance (
  Entrance_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Entrance_Name VARCHAR(200) NOT NULL,
  Entrance_Description VARCHAR(500) NULL,
  Level_Id INT NOT NULL DEFAULT 0,
  NoOfInTerminals INT NOT NULL DEFAULT 0,
  NoOfOutTerminals INT NOT NULL DEFAULT 0,
  IsDeleted TINYINT(1) NOT NULL DEFAULT 0,
  Modified_By INT NULL, Modified_Date DATETIME NULL
);
CREATE TABLE TA_Tbl_EntranceTerminal (
  Entrance_Id INT NOT NULL,
  Direction VARCHAR(3) NOT NULL,
  Position INT NOT NULL,
  Reader_Id INT NOT NULL,
  PRIMARY KEY (Entrance_Id, Direction, Position)
);

-- Raw punches as read from the terminals: a punch type whose terminal and value were recorded can't be changed or deleted.
CREATE TABLE TA_Tbl_RawData (
  RawData_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Terminal_Id INT NOT NULL,
  SwipeCardNo VARCHAR(50) NULL,
  PunchTime DATETIME NULL,
  PunchValue VARCHAR(50) NULL,
  IsVoid TINYINT(1) NOT NULL DEFAULT 0 -- Swipes handling: punch ignored
);

-- Punch types: the value a terminal sends for In, Out, Break In ...
CREATE TABLE TA_Tbl_PunchTypes (
  PunchType_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Terminal_Id INT NOT NULL,
  PunchType VARCHAR(50) NOT NULL,
  `Value` VARCHAR(50) NOT NULL,
  IsDeleted TINYINT(1) NOT NULL DEFAULT 0,
  Modified_By INT NULL,
  Modified_Date DATETIME NULL
);

-- Attendance codes: a company's (TA_Tbl_OrgLevel) code for Absent, Present or Leave.
CREATE TABLE TA_Tbl_AttandanceCode (
  AttandanceID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  AttandanceCode VARCHAR(50) NOT NULL,
  AttandanceValue VARCHAR(20) NOT NULL,
  CompanyID INT NOT NULL DEFAULT 0,
  IsDeleted TINYINT(1) NOT NULL DEFAULT 0,
  Modified_By INT NULL,
  Modified_Date DATETIME NULL
);

-- Overtime types: a company's name for overtime on a working day, weekly off or holiday.
CREATE TABLE TA_Tbl_OverTimeType (
  OtTypeID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  OtType VARCHAR(50) NOT NULL,
  OtValue VARCHAR(20) NOT NULL,
  CompanyID INT NOT NULL DEFAULT 0,
  IsDeleted TINYINT(1) NOT NULL DEFAULT 0,
  Modified_By INT NULL,
  Modified_Date DATETIME NULL
);

-- Licence: the licence requests as the licence server numbered them (pending until their licence is in,
-- Result: the server's answer on a pending request), and the installed licence's values, each encrypted.
CREATE TABLE TA_Tbl_LicenseRequest (
  RequestID BIGINT NOT NULL PRIMARY KEY,
  Mac_Address VARCHAR(50) NOT NULL DEFAULT '',
  Is_Pending TINYINT(1) NOT NULL DEFAULT 1,
  Result VARCHAR(500) NULL,
  Request_Date DATETIME NOT NULL
);
CREATE TABLE TA_Tbl_Protection (
  No_Of_Employee TEXT, Is_Modify TEXT, No_Of_Module TEXT, No_Of_Terminal TEXT, No_Of_Concurrent_User TEXT, Version_Type TEXT,
  Mac_Address TEXT, Expiry_Date TEXT, Date_Of_Issue TEXT, No_Of_SHR TEXT, No_Of_LUD TEXT, No_Of_Roster TEXT, No_Of_SE TEXT,
  No_Of_OT TEXT, No_Of_PH TEXT, Excluded_Page_Ids TEXT
);

-- Mail texts by name (the licence mails), with <<placeholders>> that the sender fills.
CREATE TABLE TA_Tbl_EmailScripts (
  Script_Name VARCHAR(100) NOT NULL PRIMARY KEY,
  ScriptText TEXT NOT NULL
);

-- Holiday settings of a year (most global holiday days; most restricted holidays an employee may take).
CREATE TABLE TA_Tbl_HolidaySettings (
  YearSettings_Id INT NOT NULL PRIMARY KEY,
  Global_Maxdays INT NOT NULL,
  Yearly_Maxdays INT NOT NULL
);

-- Holidays (Holiday_Type G global, Y restricted) of a year, for units (LevelId; 0: the whole organization);
-- Copied_From: the holiday of an earlier year it was copied from. The restricted holidays employees took (the leave application writes them).
CREATE TABLE TA_Tbl_Holiday (
  Holiday_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Holiday_Type CHAR(1) NOT NULL,
  Holiday_FromDate DATE NOT NULL,
  Holiday_ToDate DATE NOT NULL,
  Holiday_Description VARCHAR(500) NOT NULL,
  YearSettings_Id INT NOT NULL,
  Copied_From INT NULL,
  Is_Deleted TINYINT(1) NOT NULL DEFAULT 0,
  Modified_By INT NULL,
  Modified_Date DATETIME NULL
);

CREATE TABLE TA_Tbl_Holiday_Levels (
  Holiday_Id INT NOT NULL,
  LevelId INT NOT NULL,
  PRIMARY KEY (Holiday_Id, LevelId)
);

CREATE TABLE TA_Tbl_LeaveRestrictedHoliday (
  Employee_Auto_Id INT NOT NULL,
  Holiday_Id INT NOT NULL,
  PRIMARY KEY (Employee_Auto_Id, Holiday_Id)
);

-- Shifts (the shift pages own them and add their columns); a shift of a unit (Level_Id; 0: every unit).
CREATE TABLE TA_Tbl_Shift (
  Shift_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Shift_Name VARCHAR(100) NOT NULL,
  Shift_ShortName VARCHAR(20) NOT NULL,
  Shift_StartTime TIME NOT NULL,
  Shift_EndTime TIME NOT NULL,
  Level_Id INT NOT NULL DEFAULT 0,
  Isdeleted TINYINT(1) NOT NULL DEFAULT 0,
  -- The rest of the shift pages' fields (times of the halves and breaks; grace and overtime texts, e.g. '00:10';
  -- ShiftType 1: free scan, 0: function key; DefaultShift: the company's default shift).
  Shift_Description VARCHAR(500) NULL,
  Shift_FirstHalf_StartTime TIME NULL, Shift_FirstHalf_EndTime TIME NULL,
  Shift_SecondHalf_StartTime TIME NULL, Shift_SecondHalf_EndTime TIME NULL,
  Shift_BreakStartTime1 TIME NULL, Shift_BreakEndTime1 TIME NULL,
  Shift_BreakStartTime2 TIME NULL, Shift_BreakEndTime2 TIME NULL,
  Shift_BreakStartTime3 TIME NULL, Shift_BreakEndTime3 TIME NULL,
  Shift_GraceInTime VARCHAR(10) NULL, Shift_GraceOutTime VARCHAR(10) NULL,
  Shift_MinTimeOT VARCHAR(10) NULL, Shift_MaxTimeOT VARCHAR(10) NULL,
  Shift_WorkingDay_OverTime FLOAT NOT NULL DEFAULT 0,
  Shift_WeekOff_OverTime FLOAT NULL, Shift_HoliDay_OverTime FLOAT NULL, -- Week-off/holiday overtime thresholds (hours)
  Shift_TotalWorkingHours VARCHAR(10) NULL,
  Shift_FirstHalfWorkingHours VARCHAR(10) NULL, Shift_SecondHalfWorkingHours VARCHAR(10) NULL,
  DefaultShift TINYINT(1) NOT NULL DEFAULT 0,
  ShiftType TINYINT(1) NOT NULL DEFAULT 1,
  `24HrsShift` TINYINT(1) NOT NULL DEFAULT 0,
  Created_By INT NULL, Created_Date DATETIME NULL, Modified_By INT NULL, Modified_Date DATETIME NULL
);

-- The shift master procedure that ShiftMasterBL calls through SQL Server's client (operation 1: add, 2: change the
-- shift of the code; status 1: live). Dates come as 'MM/dd/yyyy'.
DELIMITER //
CREATE PROCEDURE spTMGShiftMaster(IN operation INT, IN ShiftName VARCHAR(100), IN ShiftCode VARCHAR(20), IN CreateDate VARCHAR(30),
  IN Status TINYINT, IN CreateUserKey INT, IN ShiftInTime TIME, IN ShiftOutTime TIME, IN BreakStartTime1 DATETIME,
  IN BreakEndTime1 DATETIME, IN BreakStartTime2 DATETIME, IN BreakEndTime2 DATETIME)
BEGIN
  IF operation = 1 THEN
    INSERT INTO TA_Tbl_Shift (Shift_Name, Shift_ShortName, Shift_StartTime, Shift_EndTime, Isdeleted, Shift_BreakStartTime1, Shift_BreakEndTime1,
      Shift_BreakStartTime2, Shift_BreakEndTime2, Created_By, Created_Date)
    VALUES (ShiftName, ShiftCode, ShiftInTime, ShiftOutTime, NOT Status, TIME(BreakStartTime1), TIME(BreakEndTime1), TIME(BreakStartTime2),
      TIME(BreakEndTime2), CreateUserKey, IFNULL(STR_TO_DATE(CreateDate, '%m/%d/%Y'), NOW()));
  ELSEIF operation = 2 THEN
    UPDATE TA_Tbl_Shift SET Shift_Name = ShiftName, Shift_StartTime = ShiftInTime, Shift_EndTime = ShiftOutTime, Isdeleted = NOT Status,
      Shift_BreakStartTime1 = TIME(BreakStartTime1), Shift_BreakEndTime1 = TIME(BreakEndTime1), Shift_BreakStartTime2 = TIME(BreakStartTime2),
      Shift_BreakEndTime2 = TIME(BreakEndTime2), Modified_By = CreateUserKey, Modified_Date = NOW()
    WHERE Shift_ShortName = ShiftCode;
  END IF;
END //
DELIMITER ;

-- Temporary weekdays (days off that units work until a closing time, e.g. '06:00 PM'), with their units and shifts.
CREATE TABLE TA_Tbl_Temporary_WeeklyOff (
  TempWeekday_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Temporary_FromDate DATE NOT NULL,
  Temporary_ToDate DATE NOT NULL,
  Closing_Time VARCHAR(20) NOT NULL,
  Reason VARCHAR(500) NULL,
  Is_Deleted TINYINT(1) NOT NULL DEFAULT 0,
  Modified_By INT NULL,
  Modified_Date DATETIME NULL
);

CREATE TABLE TA_Tbl_Temporary_WeeklyOff_Levels (
  TempWeekday_Id INT NOT NULL,
  LevelId INT NOT NULL,
  PRIMARY KEY (TempWeekday_Id, LevelId)
);

CREATE TABLE TA_Tbl_Temporary_WeeklyOff_Shifts (
  TempWeekday_Id INT NOT NULL,
  Shift_Id INT NOT NULL,
  PRIMARY KEY (TempWeekday_Id, Shift_Id)
);

-- Additional weekly offs: a unit's day (Sunday...Saturday) of one week of each month (First Week...Fifth Week).
CREATE TABLE TA_Tbl_Additional_WeeklyOff (
  Addl_WeeklyOff_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Addl_WeekOff_Day VARCHAR(20) NOT NULL,
  Addl_WeekOff_Week VARCHAR(20) NOT NULL,
  LevelId INT NOT NULL,
  Is_Deleted TINYINT(1) NOT NULL DEFAULT 0,
  Modified_By INT NULL,
  Modified_Date DATETIME NULL
);

-- An employee's children and spouses, entrance (by employee code: the add page keeps it before the employee row),
-- leave policies with their leave types' days, leave balances carried in per year, and the year closure balances.
CREATE TABLE TA_Tbl_EmployeeFamily (
  Family_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Employee_Auto_Id INT NOT NULL,
  Relation CHAR(1) NOT NULL,
  Name VARCHAR(200) NOT NULL,
  DOB DATE NULL,
  Modified_By INT NULL
);
CREATE TABLE TA_Tbl_EmployeeEntrance (
  Employee_Code_Id VARCHAR(50) NOT NULL PRIMARY KEY,
  Terminal_ReaderID VARCHAR(50) NOT NULL
);
CREATE TABLE TA_Tbl_LeaveType (
  LeaveType_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  LeaveType VARCHAR(100) NOT NULL,
  Is_Deleted TINYINT(1) NOT NULL DEFAULT 0,
  -- Description, the one count-factor type, and whom the type is for (0 / 'Both': anyone).
  LeaveDescription VARCHAR(250) NOT NULL DEFAULT '', CountFactor TINYINT(1) NOT NULL DEFAULT 0,
  Category_Id INT NOT NULL DEFAULT 0, Type_Id INT NOT NULL DEFAULT 0, Gender VARCHAR(10) NOT NULL DEFAULT 'Both', Religion_Id INT NOT NULL DEFAULT 0,
  Modified_By INT NULL, Modified_Date DATETIME NULL
);
-- A policy's leave types (yearly days), and leave applications (a leave type in use can't change).
CREATE TABLE TA_Tbl_LeavePolicyDetails (
  Policy_Id INT NOT NULL,
  LeaveType_Id INT NOT NULL,
  MaxDays_applicable INT NOT NULL DEFAULT 0,
  -- The leave type's rules in the policy (days per month, per spell, spells a year, carry-over, loss of pay, week-off counting, count factor).
  MaxDays_Month FLOAT NOT NULL DEFAULT 0, MaxDays_avail FLOAT NOT NULL DEFAULT 0, MinDays_avail FLOAT NOT NULL DEFAULT 0, Spells INT NOT NULL DEFAULT 0, MaxDays_Acc FLOAT NOT NULL DEFAULT 0,
  LossOfPay TINYINT(1) NOT NULL DEFAULT 0, Max_LOP_Days FLOAT NOT NULL DEFAULT 0, Count_BeforeWeeklyOff TINYINT(1) NOT NULL DEFAULT 0, Count_AfterWeeklyOff TINYINT(1) NOT NULL DEFAULT 0,
  Count_Intervening TINYINT(1) NOT NULL DEFAULT 0, Borrow_FromNextYear TINYINT(1) NOT NULL DEFAULT 0, Carry_ToNextYear TINYINT(1) NOT NULL DEFAULT 0, Encashment TINYINT(1) NOT NULL DEFAULT 0,
  Calc_Factor FLOAT NOT NULL DEFAULT 0, MinWorkDays FLOAT NOT NULL DEFAULT 0, WeekDays TINYINT(1) NOT NULL DEFAULT 0, WeekOff TINYINT(1) NOT NULL DEFAULT 0, `Leave` TINYINT(1) NOT NULL DEFAULT 0,
  Holidays TINYINT(1) NOT NULL DEFAULT 0, ApplicableAfterDays FLOAT NOT NULL DEFAULT 0, Modified_By INT NULL,
  PRIMARY KEY (Policy_Id, LeaveType_Id)
);
CREATE TABLE TA_Tbl_LeaveApplication (
  LeaveApp_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Employee_Auto_Id INT NOT NULL,
  LeaveType_Id INT NOT NULL,
  From_Date DATE NOT NULL,
  To_Date DATE NOT NULL,
  No_Of_Days DECIMAL(6,2) NOT NULL DEFAULT 0,
  Is_Deleted TINYINT(1) NOT NULL DEFAULT 0,
  -- The application (Type_Of_Leave: Leave, Restricted Holiday (LeaveType_Id: the holiday), Comp Off, LOP; Leave_Status: Pending, Forwarded, Approved, Rejected, Cancelled).
  Application_Date DATE NULL, Type_Of_Leave VARCHAR(30) NOT NULL DEFAULT 'Leave', Session_From VARCHAR(20) NULL, Session_To VARCHAR(20) NULL,
  Reason VARCHAR(500) NULL, Borrow_Leave TINYINT(1) NOT NULL DEFAULT 0, YearSettings_Id INT NULL, Leave_Status VARCHAR(20) NOT NULL DEFAULT 'Pending',
  Successive_Year TINYINT(1) NOT NULL DEFAULT 0, Intervening VARCHAR(20) NULL, Modified_By INT NULL, Modified_Date DATETIME NULL,
  -- The sanctioning authority's remarks.
  Remarks VARCHAR(500) NULL
);
-- The comments made on a leave application while it is sanctioned (the view page lists them).
CREATE TABLE TA_Tbl_LeaveConversation (
  Conversation_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, LeaveApp_Id INT NOT NULL, Emp_Id INT NOT NULL, Comments VARCHAR(1000) NOT NULL, TimeStamp DATETIME NOT NULL
);
-- Private notes on a leave application among the authorities (the applicant does not see them), with the mail ids they went to.
CREATE TABLE TA_Tbl_LeavePrivateNotes (
  Note_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, LeaveApp_Id INT NOT NULL, Notes_By INT NOT NULL, To_MailIds VARCHAR(500) NULL, Cc_MailIds VARCHAR(500) NULL,
  Notes VARCHAR(1000) NOT NULL, TimeStamp DATETIME NOT NULL
);
-- Mails about applications that could not be sent, kept to be sent again.
CREATE TABLE TA_Tbl_EmailTrigger (
  Trigger_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Application_Id INT NOT NULL, From_Id VARCHAR(200) NULL, To_Id VARCHAR(200) NULL, CC_Id VARCHAR(200) NULL,
  Subject VARCHAR(500) NULL, Body TEXT NULL, Bcc_Id VARCHAR(200) NULL, Application_Type VARCHAR(50) NOT NULL, Created_Date DATETIME NULL
);
-- Permission applications (a few hours of a day; Permission_Hours 'hh:mm'; Permission_Status: Pending, Forwarded, Approved, Rejected, Resend, Reply;
-- UnPlanned: applied after the permission's day) and the comments made on them while they are sanctioned (CommentsBy: 0 the employee, 1-3 the authorities).
CREATE TABLE TA_Tbl_LeavePermission (
  Permission_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Employee_Auto_Id INT NOT NULL, Permission_Date DATE NOT NULL, Permission_AppliedDate DATETIME NOT NULL,
  Permission_Type INT NOT NULL DEFAULT 1, Permission_FromTime DATETIME NOT NULL, Permission_ToTime DATETIME NOT NULL, Permission_Hours VARCHAR(10) NOT NULL DEFAULT '00:00',
  Permission_Reason VARCHAR(1000) NULL, Permission_Status VARCHAR(20) NOT NULL DEFAULT 'Pending', CcMail VARCHAR(500) NULL, Remarks VARCHAR(500) NULL,
  YearSettings_Id INT NULL, UnPlanned TINYINT NOT NULL DEFAULT 0, Is_Deleted TINYINT(1) NOT NULL DEFAULT 0, Created_By INT NULL, Modified_By INT NULL, Modified_Date DATETIME NULL
);
CREATE TABLE TA_Tbl_PermissionConversation (
  Conversation_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Permission_Id INT NOT NULL, Emp_Id INT NOT NULL, CommentsBy INT NOT NULL DEFAULT 0,
  Comments VARCHAR(1000) NOT NULL, Status VARCHAR(20) NULL, TimeStamp DATETIME NOT NULL
);
CREATE TABLE TA_Tbl_EmpLeavePolicy (
  Emp_LeavePolicy_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Employee_Auto_Id INT NOT NULL,
  Policy_Id INT NOT NULL,
  From_Date DATE NULL,
  To_Date DATE NULL,
  Modified_By INT NULL
);
CREATE TABLE TA_Tbl_EmpLeavePolicyDetails (
  Emp_LeavePolicy_Id INT NOT NULL,
  Employee_Auto_Id INT NOT NULL,
  Policy_Id INT NOT NULL,
  LeaveType_Id INT NOT NULL,
  No_Of_Days DECIMAL(6,2) NOT NULL DEFAULT 0,
  Modified_By INT NULL
);
CREATE TABLE TA_Tbl_EmpLeaveBalance (
  Employee_Auto_Id INT NOT NULL,
  LeaveType_Id INT NOT NULL,
  YearSettings_Id INT NOT NULL,
  PreviousYearBalance DECIMAL(6,2) NOT NULL DEFAULT 0,
  NoOffLeaveAvailed DECIMAL(6,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (Employee_Auto_Id, LeaveType_Id, YearSettings_Id)
);
-- Leave encashment entries.
CREATE TABLE TA_Tbl_Encashment (
  Encashment_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Employee_Auto_Id INT NOT NULL,
  LeaveType_Id INT NOT NULL,
  YearSettings_Id INT NOT NULL,
  No_Of_Days DECIMAL(6,2) NOT NULL DEFAULT 0,
  Reason VARCHAR(500) NOT NULL DEFAULT '',
  Created_Date DATETIME NULL
);
-- The leave analysis report's notes.
CREATE TABLE TA_Tbl_LeaveAnalysisNotes (
  Notes_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Notes_Date DATE NOT NULL, Notes VARCHAR(1000) NOT NULL, Created_By INT NOT NULL DEFAULT 0, Is_Deleted TINYINT(1) NOT NULL DEFAULT 0
);
CREATE TABLE TA_Tbl_YearClosure (
  Employee_Auto_Id INT NOT NULL,
  LeaveType_Id INT NOT NULL,
  YearSettings_Id INT NOT NULL,
  Level_Id INT NULL,
  Balance DECIMAL(6,2) NOT NULL DEFAULT 0,
  Is_Closed TINYINT(1) NOT NULL DEFAULT 0,
  Modified_By INT NULL,
  PRIMARY KEY (Employee_Auto_Id, LeaveType_Id, YearSettings_Id),
  -- The year's leave account of the closure (carried, quota, borrowed, taken, available, encashed days), changed by year closure modify.
  YearClosure_Id INT NOT NULL AUTO_INCREMENT UNIQUE, Carry_PrevYear DECIMAL(6,2) NOT NULL DEFAULT 0, Current_Quota DECIMAL(6,2) NOT NULL DEFAULT 0,
  Borrow_NextYear DECIMAL(6,2) NOT NULL DEFAULT 0, Leave_Taken DECIMAL(6,2) NOT NULL DEFAULT 0, Available_Leaves DECIMAL(6,2) NOT NULL DEFAULT 0,
  Encashment DECIMAL(6,2) NOT NULL DEFAULT 0
);
-- Transport routes (the employee pages list them).
-- Each route's organization level, vehicle and description; the vehicles.
CREATE TABLE TA_Tbl_TransportRoute (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Route_Name VARCHAR(100) NOT NULL,
  Is_Deleted TINYINT(1) NOT NULL DEFAULT 0,
  Level_ID INT NULL,
  VehicleID INT NULL,
  Route_Description VARCHAR(250) NULL,
  Modified_By INT NULL
);
CREATE TABLE TA_Tbl_TransportVehicle (
  VehicleId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  VehicleNo VARCHAR(50) NOT NULL,
  VehicleDescription VARCHAR(250) NULL,
  Is_Deleted TINYINT(1) NOT NULL DEFAULT 0,
  Modified_By INT NULL
);

-- The SMS gateway (one row: the service URL and the names of its number and text fields, and a phone number),
-- the SMS templates (Receivers: the user groups' names, ';' between; Status 1: enabled), the tags each kind of
-- template may use, and the log of every SMS tried (Status 1: the gateway took it).
CREATE TABLE TA_Tbl_SMSGateway (
  Gateway_Id INT NOT NULL PRIMARY KEY,
  ServiceUrl VARCHAR(500) NOT NULL,
  DestinationKey VARCHAR(100) NOT NULL,
  MessageKey VARCHAR(100) NOT NULL,
  PhNo VARCHAR(30) NULL,
  Modified_By INT NULL,
  Modified_Date DATETIME NULL
);
CREATE TABLE TA_Tbl_SMSTemplate (
  TemplateId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  TemplateName VARCHAR(100) NOT NULL,
  Message VARCHAR(1000) NOT NULL DEFAULT '',
  Tags VARCHAR(500) NULL,
  Receivers VARCHAR(1000) NULL,
  Filters VARCHAR(1000) NULL,
  ReportType VARCHAR(100) NULL,
  First_TriggeringTime VARCHAR(20) NULL,
  Second_TriggeringTime VARCHAR(20) NULL,
  LessHrsLimitation VARCHAR(20) NULL,
  Continue_AbsentDays INT NOT NULL DEFAULT 0,
  ToEmployee TINYINT(1) NOT NULL DEFAULT 0,
  Status TINYINT(1) NOT NULL DEFAULT 0,
  Modified_By INT NULL,
  Modified_Date DATETIME NULL
);
CREATE TABLE TA_Tbl_SMSTags (
  Template_Kind VARCHAR(50) NOT NULL,
  Tags VARCHAR(50) NOT NULL,
  PRIMARY KEY (Template_Kind, Tags)
);
CREATE TABLE TA_Tbl_SMSLog (
  Log_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  TemplateName VARCHAR(100) NOT NULL,
  Receiver_Code VARCHAR(50) NULL,
  Receiver_Name VARCHAR(200) NULL,
  Mobile_Number VARCHAR(30) NULL,
  Employee_Code_Id VARCHAR(50) NULL,
  Message VARCHAR(1000) NULL,
  Status TINYINT(1) NOT NULL DEFAULT 0,
  Reason VARCHAR(500) NULL,
  Triggered_Time DATETIME NOT NULL
);
-- The mail server settings as the mail configuration page saved them last (one row; Password encrypted).
CREATE TABLE TA_Tbl_MailConfiguration (
  Config_Id INT NOT NULL PRIMARY KEY,
  From_Id VARCHAR(200) NULL,
  SMTP_Host VARCHAR(200) NULL,
  SMTP_Port VARCHAR(10) NULL,
  SSL_Enable TINYINT NOT NULL DEFAULT 0,
  Authentication TINYINT NOT NULL DEFAULT 0,
  User_Name VARCHAR(200) NULL,
  Password VARCHAR(500) NULL,
  Modified_Date DATETIME NULL
);

-- Shift patterns of a company (Level_Id): Shift_days days, each day's Shift_Id, -1 (off) or 0 (not chosen). The day
-- columns follow Shift_days (the view page reads them from index 3); the modify page saves through a data adapter over select *.
CREATE TABLE TA_Tbl_ShiftPattern (
  ShiftPattern_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Pattern_Name VARCHAR(100) NOT NULL,
  Shift_days INT NOT NULL,
  Day1_Shift INT NOT NULL DEFAULT 0, Day2_Shift INT NOT NULL DEFAULT 0, Day3_Shift INT NOT NULL DEFAULT 0,
  Day4_Shift INT NOT NULL DEFAULT 0, Day5_Shift INT NOT NULL DEFAULT 0, Day6_Shift INT NOT NULL DEFAULT 0,
  Day7_Shift INT NOT NULL DEFAULT 0, Day8_Shift INT NOT NULL DEFAULT 0, Day9_Shift INT NOT NULL DEFAULT 0,
  Day10_Shift INT NOT NULL DEFAULT 0, Day11_Shift INT NOT NULL DEFAULT 0, Day12_Shift INT NOT NULL DEFAULT 0,
  Day13_Shift INT NOT NULL DEFAULT 0, Day14_Shift INT NOT NULL DEFAULT 0, Day15_Shift INT NOT NULL DEFAULT 0,
  Day16_Shift INT NOT NULL DEFAULT 0, Day17_Shift INT NOT NULL DEFAULT 0, Day18_Shift INT NOT NULL DEFAULT 0,
  Day19_Shift INT NOT NULL DEFAULT 0, Day20_Shift INT NOT NULL DEFAULT 0, Day21_Shift INT NOT NULL DEFAULT 0,
  Day22_Shift INT NOT NULL DEFAULT 0, Day23_Shift INT NOT NULL DEFAULT 0, Day24_Shift INT NOT NULL DEFAULT 0,
  Day25_Shift INT NOT NULL DEFAULT 0, Day26_Shift INT NOT NULL DEFAULT 0, Day27_Shift INT NOT NULL DEFAULT 0,
  Day28_Shift INT NOT NULL DEFAULT 0, Day29_Shift INT NOT NULL DEFAULT 0, Day30_Shift INT NOT NULL DEFAULT 0,
  Day31_Shift INT NOT NULL DEFAULT 0,
  Level_Id INT NOT NULL DEFAULT 0,
  Isdeleted TINYINT(1) NOT NULL DEFAULT 0,
  Modified_By INT NULL
);

-- Shift rosters of a company: NumberOfPatterns patterns in order (0: none). IsDeleted is read as 0/1 (not TINYINT(1)).
CREATE TABLE TA_Tbl_ShiftRoaster (
  ShiftRoaster_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  ShiftRoaster_Name VARCHAR(100) NOT NULL,
  NumberOfPatterns INT NOT NULL,
  Pattern1 INT NOT NULL DEFAULT 0, Pattern2 INT NOT NULL DEFAULT 0, Pattern3 INT NOT NULL DEFAULT 0, Pattern4 INT NOT NULL DEFAULT 0, Pattern5 INT NOT NULL DEFAULT 0,
  Pattern6 INT NOT NULL DEFAULT 0, Pattern7 INT NOT NULL DEFAULT 0, Pattern8 INT NOT NULL DEFAULT 0, Pattern9 INT NOT NULL DEFAULT 0, Pattern10 INT NOT NULL DEFAULT 0,
  Level_Id INT NOT NULL DEFAULT 0,
  IsDeleted TINYINT NOT NULL DEFAULT 0,
  Modified_By INT NULL
);

-- For the shift reports (the shift allocation pages write them): an employee's shift of each day of a month, permanent and
-- temporary (which goes before the permanent one): a shift id, -1 off, 0 none.
CREATE TABLE TA_Tbl_PermanentShiftAllocation (
  EmployeeId INT NOT NULL, Year INT NOT NULL, Month INT NOT NULL,
  Day1Shift INT NOT NULL DEFAULT 0, Day2Shift INT NOT NULL DEFAULT 0, Day3Shift INT NOT NULL DEFAULT 0, Day4Shift INT NOT NULL DEFAULT 0, Day5Shift INT NOT NULL DEFAULT 0, Day6Shift INT NOT NULL DEFAULT 0,
  Day7Shift INT NOT NULL DEFAULT 0, Day8Shift INT NOT NULL DEFAULT 0, Day9Shift INT NOT NULL DEFAULT 0, Day10Shift INT NOT NULL DEFAULT 0, Day11Shift INT NOT NULL DEFAULT 0, Day12Shift INT NOT NULL DEFAULT 0,
  Day13Shift INT NOT NULL DEFAULT 0, Day14Shift INT NOT NULL DEFAULT 0, Day15Shift INT NOT NULL DEFAULT 0, Day16Shift INT NOT NULL DEFAULT 0, Day17Shift INT NOT NULL DEFAULT 0, Day18Shift INT NOT NULL DEFAULT 0,
  Day19Shift INT NOT NULL DEFAULT 0, Day20Shift INT NOT NULL DEFAULT 0, Day21Shift INT NOT NULL DEFAULT 0, Day22Shift INT NOT NULL DEFAULT 0, Day23Shift INT NOT NULL DEFAULT 0, Day24Shift INT NOT NULL DEFAULT 0,
  Day25Shift INT NOT NULL DEFAULT 0, Day26Shift INT NOT NULL DEFAULT 0, Day27Shift INT NOT NULL DEFAULT 0, Day28Shift INT NOT NULL DEFAULT 0, Day29Shift INT NOT NULL DEFAULT 0, Day30Shift INT NOT NULL DEFAULT 0,
  Day31Shift INT NOT NULL DEFAULT 0,
  PRIMARY KEY (EmployeeId, Year, Month)
);
CREATE TABLE TA_Tbl_TemporaryShiftAllocation (
  EmployeeId INT NOT NULL, Year INT NOT NULL, Month INT NOT NULL,
  Day1Shift INT NOT NULL DEFAULT 0, Day2Shift INT NOT NULL DEFAULT 0, Day3Shift INT NOT NULL DEFAULT 0, Day4Shift INT NOT NULL DEFAULT 0, Day5Shift INT NOT NULL DEFAULT 0, Day6Shift INT NOT NULL DEFAULT 0,
  Day7Shift INT NOT NULL DEFAULT 0, Day8Shift INT NOT NULL DEFAULT 0, Day9Shift INT NOT NULL DEFAULT 0, Day10Shift INT NOT NULL DEFAULT 0, Day11Shift INT NOT NULL DEFAULT 0, Day12Shift INT NOT NULL DEFAULT 0,
  Day13Shift INT NOT NULL DEFAULT 0, Day14Shift INT NOT NULL DEFAULT 0, Day15Shift INT NOT NULL DEFAULT 0, Day16Shift INT NOT NULL DEFAULT 0, Day17Shift INT NOT NULL DEFAULT 0, Day18Shift INT NOT NULL DEFAULT 0,
  Day19Shift INT NOT NULL DEFAULT 0, Day20Shift INT NOT NULL DEFAULT 0, Day21Shift INT NOT NULL DEFAULT 0, Day22Shift INT NOT NULL DEFAULT 0, Day23Shift INT NOT NULL DEFAULT 0, Day24Shift INT NOT NULL DEFAULT 0,
  Day25Shift INT NOT NULL DEFAULT 0, Day26Shift INT NOT NULL DEFAULT 0, Day27Shift INT NOT NULL DEFAULT 0, Day28Shift INT NOT NULL DEFAULT 0, Day29Shift INT NOT NULL DEFAULT 0, Day30Shift INT NOT NULL DEFAULT 0,
  Day31Shift INT NOT NULL DEFAULT 0,
  PRIMARY KEY (EmployeeId, Year, Month)
);

-- Shift exchanges: two employees swap their shifts of a day (each with the shift he held before; Company_Id: the company level).
CREATE TABLE TA_Tbl_ShiftExchange (
  ShiftExchange_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Company_Id INT NOT NULL, Exchange_Date DATE NOT NULL,
  Employee1_Id INT NOT NULL, Employee1_ShiftId INT NOT NULL, Employee2_Id INT NOT NULL, Employee2_ShiftId INT NOT NULL,
  Created_By INT NULL, Created_Date DATETIME NULL, YearSettings_Id INT NULL
);

-- The employees a login chose for a shift allocation or delete (EmpID the auto id, EmployeeId the code).
CREATE TABLE TA_Tbl_TempShiftAllocation (
  EmpID INT NOT NULL, EmployeeId VARCHAR(50) NOT NULL, EmployeeName VARCHAR(200) NULL, LoginEmployeeId INT NOT NULL,
  PRIMARY KEY (LoginEmployeeId, EmpID)
);

-- A company's shift settings (one row per company; times as 'hh:mm' texts). The general tab ("Gen") and the overtime and
-- comp-off tab ("OT") each save their own columns; the OT round-off ranges of a setting (times 'hh:mm' and in minutes).
CREATE TABLE TA_Tbl_ShiftSettings (
  ShiftSettingId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  CompanyId INT NOT NULL UNIQUE,
  maxHoursBeforeShift VARCHAR(10) NULL, maxHoursAfterShift VARCHAR(10) NULL, ShiftBreak VARCHAR(10) NULL, ShiftMaxBreak VARCHAR(10) NULL,
  WorkingHoursMonth VARCHAR(10) NULL, WorkingHoursWeek VARCHAR(10) NULL, MaxHoursBeforeShift_24HrsShift VARCHAR(10) NULL,
  WeeklyOffStartHours_24HrsShift VARCHAR(10) NULL, DefaultMonthClosureDate DATE NULL, WeeklyOffStartHours VARCHAR(10) NULL,
  IgnoreDuplicatePunch INT NOT NULL DEFAULT 0, PunchInterval VARCHAR(10) NULL, NoOfSuccessiveDaysInYear INT NOT NULL DEFAULT 0,
  LateEntry INT NOT NULL DEFAULT 0, EarlyEntry INT NOT NULL DEFAULT 0, EarlyExit INT NOT NULL DEFAULT 0, LateExit INT NOT NULL DEFAULT 0,
  IsLunchDeduction TINYINT(1) NOT NULL DEFAULT 0, LunchDeductionHours VARCHAR(10) NOT NULL DEFAULT '00:00',
  CumulativeWeekStartDay VARCHAR(2) NOT NULL DEFAULT '1', CumulativeWeekEndDay VARCHAR(2) NOT NULL DEFAULT '7',
  DefaultLunchHours VARCHAR(10) NOT NULL DEFAULT '01:00', MaxLunchHours VARCHAR(10) NOT NULL DEFAULT '00:10', MaxWorkPlaceInHours VARCHAR(10) NOT NULL DEFAULT '00:40',
  FirstAndLast TINYINT(1) NOT NULL DEFAULT 0, No_Instances INT NOT NULL DEFAULT 0, No_LeaveDeduction DOUBLE NOT NULL DEFAULT 0,
  HolidayOT VARCHAR(10) NULL, WeekOffOT VARCHAR(10) NULL, otOption VARCHAR(20) NOT NULL DEFAULT 'Holiday', IsFlexible TINYINT(1) NOT NULL DEFAULT 0,
  FlexibleFlag INT NOT NULL DEFAULT 0, OTRoundoffEnable INT NOT NULL DEFAULT 0, FullDayAttendance INT NOT NULL DEFAULT 1, halfdayAttendance INT NOT NULL DEFAULT 1,
  AfterShiftTime INT NOT NULL DEFAULT 0, BeforeShiftTime INT NOT NULL DEFAULT 0, DefinedWorkhrs INT NOT NULL DEFAULT 0,
  CompensationValitityDays INT NOT NULL DEFAULT 0, HalfDayCompOff VARCHAR(10) NOT NULL DEFAULT '00:00', FullDayCompOff VARCHAR(10) NOT NULL DEFAULT '00:00',
  VaildityCompOffDays INT NOT NULL DEFAULT 0, Flexi_AfterShiftTime INT NOT NULL DEFAULT 0, Flexi_BeforeShiftTime INT NOT NULL DEFAULT 0,
  Flexi_DefinedWorkhrs INT NOT NULL DEFAULT 0, Carry_Forward_COff_Year INT NOT NULL DEFAULT 0, isRequestingforCompOff INT NOT NULL DEFAULT 0,
  Modified_By INT NULL, Modified_Date DATETIME NULL
);
CREATE TABLE TA_Tbl_OTRoundoff (
  OTRoundoff_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  ShiftSettingId INT NOT NULL,
  StartTime VARCHAR(5) NOT NULL, EndTime VARCHAR(5) NOT NULL, StartMinutes FLOAT NOT NULL, EndMinutes FLOAT NOT NULL, RoundedAs VARCHAR(5) NOT NULL
);

-- Whether a company's shift patterns, rosters, overtime, leave, permission, manual entry and on duty need approval.
CREATE TABLE TA_Tbl_ApprovalSettings (
  CompanyId INT NOT NULL PRIMARY KEY,
  Pattern TINYINT(1) NOT NULL DEFAULT 0, Roster TINYINT(1) NOT NULL DEFAULT 0, OTApproval TINYINT(1) NOT NULL DEFAULT 0,
  LeaveSanction TINYINT(1) NOT NULL DEFAULT 0, PermissionSanction TINYINT(1) NOT NULL DEFAULT 0, ManualEntry TINYINT(1) NOT NULL DEFAULT 0,
  ODEntry TINYINT(1) NOT NULL DEFAULT 0, Approval TINYINT(1) NOT NULL DEFAULT 0, Modified_By INT NULL, Modified_Date DATETIME NULL,
  -- The mail ids copied on approved applications (';' list).
  ApprovalCC VARCHAR(500) NULL,
  -- The mail ids (';' list) the leave and permission daily report is sent to and copied to.
  ToMail_DailyReport VARCHAR(500) NULL, CCMail_DailyReport VARCHAR(500) NULL
);

-- CC mail groups: for a company's (LevelID) designation, the user groups that get a copy of the planned and unplanned
-- leave, other and on-duty approval mails, and whether the second level gets the planned and unplanned ones.
CREATE TABLE TA_Tbl_CCGroup (
  CCGroupID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  LevelID INT NOT NULL, DesignationID INT NOT NULL,
  MailTo_SecondLevel_Planned TINYINT NOT NULL DEFAULT 0, MailTo_SecondLevel_UnPlanned TINYINT NOT NULL DEFAULT 0,
  UNIQUE (LevelID, DesignationID)
);
CREATE TABLE TA_Tbl_CCGroup_Planned (CCGroupID INT NOT NULL, CC_Planned INT NOT NULL, PRIMARY KEY (CCGroupID, CC_Planned));
CREATE TABLE TA_Tbl_CCGroup_UnPlanned (CCGroupID INT NOT NULL, CC_UnPlanned INT NOT NULL, PRIMARY KEY (CCGroupID, CC_UnPlanned));
CREATE TABLE TA_Tbl_CCGroup_Others (CCGroupID INT NOT NULL, CC_Others INT NOT NULL, PRIMARY KEY (CCGroupID, CC_Others));
CREATE TABLE TA_Tbl_CCGroup_ODApproval (CCGroupID INT NOT NULL, CC_ODApproval INT NOT NULL, PRIMARY KEY (CCGroupID, CC_ODApproval));

-- The month closures (a company's pay period: OrgLevel_Id, month name, year, dates) whose processed payroll is exported.
CREATE TABLE TA_Tbl_MonthClosure (
  MonthClosure_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  OrgLevel_Id INT NOT NULL, MonthClosure_Month VARCHAR(20) NOT NULL, MonthClosure_Year INT NOT NULL,
  MonthClosure_StartDate DATE NOT NULL, MonthClosure_EndDate DATE NOT NULL, MonthClosure_ClosingDate DATE NULL,
  YearSettings_Id INT NULL, Process_Flag TINYINT NOT NULL DEFAULT 0, Created_By INT NULL, Created_Date DATETIME NULL
);
-- The processed payroll of a month closure that the data export reads: per employee (summarized), per day (daily), leave.
CREATE TABLE TA_Tbl_PayrollSummary (
  MonthClosure_Id INT NOT NULL, Employee_Auto_Id INT NOT NULL,
  PresentDays DECIMAL(6,2) NOT NULL DEFAULT 0, AbsentDays DECIMAL(6,2) NOT NULL DEFAULT 0, LeaveDays DECIMAL(6,2) NOT NULL DEFAULT 0,
  WeekOffDays DECIMAL(6,2) NOT NULL DEFAULT 0, HolidayDays DECIMAL(6,2) NOT NULL DEFAULT 0, WorkedHours DECIMAL(8,2) NOT NULL DEFAULT 0,
  NormOTMins INT NOT NULL DEFAULT 0, WeekOffOTMins INT NOT NULL DEFAULT 0, HolidayOTMins INT NOT NULL DEFAULT 0,
  LateMins INT NOT NULL DEFAULT 0, EarlyMins INT NOT NULL DEFAULT 0,
  PRIMARY KEY (MonthClosure_Id, Employee_Auto_Id)
);
CREATE TABLE TA_Tbl_PayrollDaily (
  MonthClosure_Id INT NOT NULL, Employee_Auto_Id INT NOT NULL, Att_Date DATE NOT NULL,
  Attn_Code VARCHAR(10) NOT NULL DEFAULT '', In_Time DATETIME NULL, Out_Time DATETIME NULL,
  WorkedHours DECIMAL(6,2) NOT NULL DEFAULT 0, OTMins INT NOT NULL DEFAULT 0,
  PRIMARY KEY (MonthClosure_Id, Employee_Auto_Id, Att_Date)
);
CREATE TABLE TA_Tbl_PayrollLeave (
  Leave_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  MonthClosure_Id INT NOT NULL, Employee_Auto_Id INT NOT NULL, Leave_FromDate DATE NOT NULL, Leave_Todate DATE NOT NULL,
  LeaveType VARCHAR(50) NOT NULL, NoOfDays DECIMAL(6,2) NOT NULL, TransactionType VARCHAR(20) NOT NULL DEFAULT 'New',
  FTP_Uploaded TINYINT NOT NULL DEFAULT 0
);
-- The export's FTP server (one row; Password encrypted), and the export's custom formats and field names per
-- option (All, OT, Attendance, Leave), data type (S: summarized, D: daily) and company.
CREATE TABLE TA_Tbl_FTPConfiguration (
  FTP_Id INT NOT NULL PRIMARY KEY, Address VARCHAR(300) NOT NULL, UserName VARCHAR(100) NOT NULL DEFAULT '',
  Password VARCHAR(300) NOT NULL DEFAULT '', Port VARCHAR(10) NOT NULL DEFAULT ''
);
CREATE TABLE TA_Tbl_ExportCustomFormat (
  OptionType VARCHAR(20) NOT NULL, DataType VARCHAR(5) NOT NULL, CompanyID INT NOT NULL,
  DateFormat VARCHAR(50) NOT NULL DEFAULT '', TimeFormat VARCHAR(50) NOT NULL DEFAULT '', DateTimeFormat VARCHAR(50) NOT NULL DEFAULT '',
  XML_RootTag VARCHAR(100) NOT NULL DEFAULT '', XML_FirstChildTag VARCHAR(100) NOT NULL DEFAULT '',
  PRIMARY KEY (OptionType, DataType, CompanyID)
);
CREATE TABLE TA_Tbl_ExportCustomFields (
  Field_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  OptionType VARCHAR(20) NOT NULL, DataType VARCHAR(5) NOT NULL, CompanyID INT NOT NULL,
  FieldName VARCHAR(100) NOT NULL, UserDefinedFieldName VARCHAR(100) NOT NULL DEFAULT '', FieldType VARCHAR(20) NOT NULL DEFAULT 'Normal'
);

-- The employee import's rows that could not be imported (the advanced template's columns as typed, all text), with what is wrong
-- with each (Error_Message: the faults joined by '~'), until they are mended on the import page or the next file is uploaded.
CREATE TABLE TA_Tbl_ImportMaster (
  Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Emp_FirstName VARCHAR(200) NULL, Emp_MiddleName VARCHAR(100) NULL, Emp_LastName VARCHAR(100) NULL, Father_Name VARCHAR(100) NULL, Mother_Name VARCHAR(100) NULL,
  DateOfBirth VARCHAR(50) NULL, DateOfBirth_Record VARCHAR(50) NULL, Blood_Group VARCHAR(50) NULL, Email_Id VARCHAR(200) NULL, Contact_Address VARCHAR(500) NULL,
  Permanent_Address VARCHAR(500) NULL, Phone_Number VARCHAR(50) NULL, Mobile_Number VARCHAR(50) NULL, Gender VARCHAR(50) NULL, Marital_Status VARCHAR(50) NULL,
  Nationality VARCHAR(100) NULL, Religion VARCHAR(100) NULL, Personal_EmailID VARCHAR(200) NULL, Passport_No VARCHAR(50) NULL, Passport_ExpiryDate VARCHAR(50) NULL,
  Visa_No VARCHAR(50) NULL, Visa_ExpiryDate VARCHAR(50) NULL, Employee_Code VARCHAR(50) NULL, DateOfJoining VARCHAR(50) NULL, Qualification_joiningtime VARCHAR(500) NULL,
  Qualification_Employement VARCHAR(500) NULL, CompOff_Eligible VARCHAR(10) NULL, OT_Eligible VARCHAR(10) NULL, Report_Exclude VARCHAR(10) NULL,
  Employee_Status VARCHAR(10) NULL, IsDeleted VARCHAR(10) NULL, Hostel VARCHAR(10) NULL, Designation VARCHAR(200) NULL, Grade VARCHAR(100) NULL, GradeNo VARCHAR(10) NULL,
  Employee_Type VARCHAR(100) NULL, Employee_Category VARCHAR(100) NULL, BasicSalary VARCHAR(50) NULL, Card_Number VARCHAR(50) NULL,
  Level1 VARCHAR(200) NULL, Level2 VARCHAR(200) NULL, Level3 VARCHAR(200) NULL, Level4 VARCHAR(200) NULL, Level5 VARCHAR(200) NULL,
  Level6 VARCHAR(200) NULL, Level7 VARCHAR(200) NULL, Level8 VARCHAR(200) NULL, Level9 VARCHAR(200) NULL, Level10 VARCHAR(200) NULL,
  Error_Message VARCHAR(2000) NULL
);

-- Audit trail: the tables it offers (page name shown), what the settings page saved (tables, their fields and
-- the actions recorded), and the log its triggers write.
CREATE TABLE TA_Tbl_Audit_TableList (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  TableName VARCHAR(100) NOT NULL UNIQUE,
  Description VARCHAR(200) NOT NULL
);
CREATE TABLE TA_Tbl_Audit_Table_Name (
  TableID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  TableName VARCHAR(100) NOT NULL UNIQUE,
  PageName VARCHAR(200) NULL,
  Status TINYINT(1) NOT NULL DEFAULT 0
);
CREATE TABLE TA_Tbl_Audit_Field (
  FieldID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  TableID INT NOT NULL,
  FieldName VARCHAR(100) NOT NULL,
  LabelName VARCHAR(200) NULL,
  InsertBit TINYINT(1) NOT NULL DEFAULT 0,
  UpdateBit TINYINT(1) NOT NULL DEFAULT 0,
  DeleteBit TINYINT(1) NOT NULL DEFAULT 0,
  Status TINYINT(1) NOT NULL DEFAULT 0
);
CREATE TABLE TA_Tbl_AuditTrail (
  Audit_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Table_Name VARCHAR(100) NOT NULL,
  Operation VARCHAR(10) NOT NULL,
  Field_Name VARCHAR(100) NOT NULL,
  Old_Value TEXT NULL,
  New_Value TEXT NULL,
  Changed_Date DATETIME NOT NULL
);

-- E-mail schedules of reports (Frequency Daily/Weekly/Monthly; EmailSendType 0 link, 1 attachment; Authentication 1: the link asks
-- for a login; Status Enabled/Disabled/Deleted), their mail template, the report filters chosen for them and their To/CC addresses.
CREATE TABLE TA_Tbl_EmailSchedule (
  ScheduleId INT NOT NULL AUTO_INCREMENT PRIMARY KEY, ScheduleName VARCHAR(200) NOT NULL, ReportId INT NOT NULL, ReportName VARCHAR(200) NULL,
  Frequency VARCHAR(10) NOT NULL, DayToSend VARCHAR(20) NULL, DayFrom VARCHAR(20) NULL, DayTo VARCHAR(20) NULL,
  DateToSend INT NOT NULL DEFAULT 0, DateFrom INT NOT NULL DEFAULT 0, DateTo INT NOT NULL DEFAULT 0, TimeToSend VARCHAR(20) NULL,
  CreatedBy INT NOT NULL DEFAULT 0, EmailSendType TINYINT NOT NULL DEFAULT 0, Authentication TINYINT NOT NULL DEFAULT 0,
  FileType VARCHAR(20) NULL, Status VARCHAR(10) NOT NULL DEFAULT 'Enabled', Created_Date DATETIME NULL
);
CREATE TABLE TA_Tbl_EmailScheduleTemplate (ScheduleId INT NOT NULL PRIMARY KEY, Subject VARCHAR(500) NULL, EmailContent TEXT NULL);
CREATE TABLE TA_Tbl_EmailScheduleFilters (ScheduleId INT NOT NULL PRIMARY KEY, Filters TEXT NULL, ReportType VARCHAR(50) NULL, CompanyId INT NOT NULL DEFAULT 0);
CREATE TABLE TA_Tbl_EmailScheduleMailIds (Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, ScheduleId INT NOT NULL, MailType VARCHAR(5) NOT NULL, Email_Id VARCHAR(200) NOT NULL);

-- The help page's topics (Help_Content is HTML); the dashboard's data items (BoardName AttendanceData, ApprovalData, ExceptionData)
-- and what each user group sees of them (ViewPrev 1: shown; the display flags: summary, grid, chart).
CREATE TABLE TA_Tbl_HelpContent (Help_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Help_Title VARCHAR(200) NOT NULL, Help_Content TEXT NULL, Help_Order INT NOT NULL DEFAULT 0);
CREATE TABLE TA_Tbl_DashboardData (DataId INT NOT NULL PRIMARY KEY, BoardName VARCHAR(50) NOT NULL, BoardChildName VARCHAR(100) NOT NULL);
CREATE TABLE TA_Tbl_DashboardRights (
  UserGroup_Id INT NOT NULL, DataId INT NOT NULL, ViewPrev TINYINT NOT NULL DEFAULT 0, Dash_Display TINYINT NOT NULL DEFAULT 0,
  Grid_Display TINYINT NOT NULL DEFAULT 0, Chart_Display TINYINT NOT NULL DEFAULT 0, Modified_By INT NULL, Modified_Date DATETIME NULL,
  PRIMARY KEY (UserGroup_Id, DataId)
);

-- Processed attendance per employee (SwipeCardNo) and day (Date as the site's short date, dd/MM/yyyy); a raw punch
-- keeps the day's first in and last out (HH:mm) here, the data process computes hours, late, early, overtime and marks P/A.
CREATE TABLE TA_Tbl_ProcessedData (
  Process_Rec_ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Employee_Code_Id VARCHAR(50) NOT NULL, `Date` VARCHAR(10) NOT NULL, Shift_Id INT NOT NULL DEFAULT 1,
  InTime VARCHAR(20) NOT NULL DEFAULT '', OutTime VARCHAR(20) NOT NULL DEFAULT '', HrsWork VARCHAR(20) NOT NULL DEFAULT '',
  HrsOT VARCHAR(20) NOT NULL DEFAULT '0', NormOT VARCHAR(20) NOT NULL DEFAULT '0', OffOT VARCHAR(20) NOT NULL DEFAULT '0',
  HolOT VARCHAR(20) NOT NULL DEFAULT '0', EarlyOut VARCHAR(20) NOT NULL DEFAULT '0', LateIn VARCHAR(20) NOT NULL DEFAULT '0',
  LeaveType VARCHAR(10) NOT NULL DEFAULT '', WorkHrs VARCHAR(20) NOT NULL DEFAULT '', HrsLess VARCHAR(20) NOT NULL DEFAULT '0',
  HrsExtra VARCHAR(20) NOT NULL DEFAULT '0', ActNormOTMins INT NULL, ActOffOTMins INT NULL,
  -- The overtime sanction: the computed hours (Act*, kept when the sanction changes them), sanctioned minutes, status, overtime or comp-off.
  ActHolOTMins INT NULL, ActOTMins INT NULL, ActHrsOT VARCHAR(20) NULL, ActNormOT VARCHAR(20) NULL, ActOffOT VARCHAR(20) NULL, ActHolOT VARCHAR(20) NULL,
  NormOTMins INT NULL, OffOTMins INT NULL, HolOTMins INT NULL, OTMins INT NULL, OverTimeStatus VARCHAR(20) NOT NULL DEFAULT 'Pending',
  OTSelection TINYINT(1) NULL, CompOffSelection TINYINT(1) NULL,
  UNIQUE KEY (Employee_Code_Id, `Date`)
);
-- Manual time entries (in and/or out punch typed by hand; times as typed, e.g. '09:00:00 AM'), their sanction (Status
-- Pending, Forwarded, Approved, Rejected; Remarks of the sanctioning user) and whether it is an on-duty entry.
CREATE TABLE TA_Tbl_ManualTimeEntry (
  ManualTimeEntry_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Employee_Auto_Id INT NOT NULL, ManualTimeEntry_Date DATE NOT NULL,
  ManualTimeEntry_InDate DATE NULL, ManualTimeEntry_InTime VARCHAR(20) NOT NULL DEFAULT '', ManualTimeEntry_InPunchType VARCHAR(50) NOT NULL DEFAULT '',
  ManualTimeEntry_OutDate DATE NULL, ManualTimeEntry_OutTime VARCHAR(20) NOT NULL DEFAULT '', ManualTimeEntry_OutPunchType VARCHAR(50) NOT NULL DEFAULT '',
  ManualTimeEntry_InReaderID INT NOT NULL DEFAULT 0, ManualTimeEntry_OutReaderID INT NOT NULL DEFAULT 0, Entrance_Id INT NULL,
  ManualTimeEntry_Reason VARCHAR(500) NOT NULL DEFAULT '', ManualTimeEntry_Status VARCHAR(20) NOT NULL DEFAULT 'Pending', ManualTimeEntry_Remarks VARCHAR(500) NULL,
  IsOnDuty TINYINT(1) NOT NULL DEFAULT 0, IsDeleted TINYINT(1) NOT NULL DEFAULT 0,
  -- The on-duty application (TA_Tbl_OnDutyEntry) that an on-duty day's entry belongs to.
  Onduty_Id INT NULL,
  Sanctioned_By INT NULL, Sanctioned_Date DATETIME NULL, Modified_By INT NULL, Modified_Date DATETIME NULL
);
-- The bonus leave quota of an employee in a year.
CREATE TABLE TA_Tbl_BonusLeave (
  YearSettings_Id INT NOT NULL, Employee_Auto_Id INT NOT NULL, BonusLeaveQuota INT NOT NULL DEFAULT 0, Modified_By INT NULL, Modified_Date DATETIME NULL,
  PRIMARY KEY (YearSettings_Id, Employee_Auto_Id)
);
-- The punches of the mobile clock-in service (Punch_Type 'Shift In' / 'Shift Out'), beside the manual time entries they make.
CREATE TABLE TA_Tbl_MobileClockInOut (
  MobileClockInOut_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Employee_Code_Id VARCHAR(50) NOT NULL, Punch_Date DATE NOT NULL,
  Punch_Time VARCHAR(20) NOT NULL DEFAULT '', Punch_Type VARCHAR(20) NOT NULL, Created_Date DATETIME NOT NULL
);
-- On-duty applications (Onduty_Type 1: one day, 2: several days; Include_WeeklyOff 1: yes, 2: no; sessions 'First half'/'Second half';
-- times as typed; Onduty_Status Pending, Forwarded, Approved, Rejected, Resend, Reply); each day's in and out is a manual time entry (IsOnDuty 1).
CREATE TABLE TA_Tbl_OnDutyEntry (
  Onduty_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Employee_Auto_Id INT NOT NULL, Onduty_EntryDate DATE NOT NULL, Onduty_Type INT NOT NULL DEFAULT 1,
  Include_WeeklyOff INT NOT NULL DEFAULT 1, Onduty_FromDate DATE NOT NULL, Onduty_FromTime VARCHAR(20) NOT NULL DEFAULT '', Onduty_ToDate DATE NOT NULL,
  Onduty_ToTime VARCHAR(20) NOT NULL DEFAULT '', Onduty_Reason VARCHAR(1000) NOT NULL DEFAULT '', Onduty_Status VARCHAR(20) NOT NULL DEFAULT 'Pending',
  From_Session VARCHAR(20) NULL, To_Session VARCHAR(20) NULL, Onduty_Remarks VARCHAR(1000) NULL, IsDeleted TINYINT(1) NOT NULL DEFAULT 0,
  Created_By INT NULL, Sanctioned_By INT NULL, Sanctioned_Date DATETIME NULL, Modified_By INT NULL, Modified_Date DATETIME NULL
);
-- The comments made on an on-duty application while it is sanctioned.
CREATE TABLE TA_Tbl_OnDutyConversation (
  Conversation_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Onduty_Id INT NOT NULL, Emp_Id INT NOT NULL, Comments VARCHAR(1000) NOT NULL, Status VARCHAR(20) NULL, TimeStamp DATETIME NOT NULL
);
-- Each day's clock pair per card, from the raw punches.
CREATE VIEW TA_Tbl_ClockDetails AS SELECT SwipeCardNo AS Clk_EmpId, DATE_FORMAT(PunchTime, '%d/%m/%Y') AS Clk_InDate,
  DATE_FORMAT(MIN(PunchTime), '%H:%i') AS Clk_InTime, DATE_FORMAT(MAX(PunchTime), '%H:%i') AS Clk_OutTime
  FROM TA_Tbl_RawData WHERE SwipeCardNo IS NOT NULL AND PunchTime IS NOT NULL GROUP BY SwipeCardNo, DATE(PunchTime);
DELIMITER //
CREATE TRIGGER TA_Trg_RawData_Processed AFTER INSERT ON TA_Tbl_RawData FOR EACH ROW
BEGIN
  IF NEW.SwipeCardNo IS NOT NULL AND NEW.PunchTime IS NOT NULL THEN
    INSERT INTO TA_Tbl_ProcessedData (Employee_Code_Id, `Date`, InTime, OutTime, LeaveType)
      VALUES (NEW.SwipeCardNo, DATE_FORMAT(NEW.PunchTime, '%d/%m/%Y'), DATE_FORMAT(NEW.PunchTime, '%H:%i'), DATE_FORMAT(NEW.PunchTime, '%H:%i'), '')
      ON DUPLICATE KEY UPDATE
        InTime = IF(InTime IN ('', '0') OR DATE_FORMAT(NEW.PunchTime, '%H:%i') < InTime, DATE_FORMAT(NEW.PunchTime, '%H:%i'), InTime),
        OutTime = IF(OutTime IN ('', '0') OR DATE_FORMAT(NEW.PunchTime, '%H:%i') > OutTime, DATE_FORMAT(NEW.PunchTime, '%H:%i'), OutTime);
  END IF;
END //
DELIMITER ;
-- Comp-off credits for extra hours worked on a duty date (from its processed day), their status (Pending, Approved, Rejected) and whether a leave availed it.
CREATE TABLE TA_Tbl_Compensation (
  Compensation_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Employee_Auto_Id INT NOT NULL, Process_Rec_ID INT NOT NULL DEFAULT 0, Application_Date DATE NOT NULL, Duty_Date DATE NOT NULL,
  WorkedHours VARCHAR(10) NOT NULL DEFAULT '', ExtraMins INT NOT NULL DEFAULT 0, OverTimeStatus VARCHAR(20) NOT NULL DEFAULT '', Company_Id INT NOT NULL DEFAULT 0,
  DayWorked VARCHAR(20) NOT NULL DEFAULT '', InTime VARCHAR(10) NOT NULL DEFAULT '', OutTime VARCHAR(10) NOT NULL DEFAULT '', Reason VARCHAR(500) NOT NULL DEFAULT '',
  Comp_Status VARCHAR(20) NOT NULL DEFAULT 'Pending', Availed TINYINT(1) NOT NULL DEFAULT 0, IsDeleted TINYINT(1) NOT NULL DEFAULT 0
);
-- The month's attendance typed per employee (present and other days; OD, EL, CL, SL and loss of pay days).
CREATE TABLE TA_Tbl_AttendanceEntry (
  Employee_Auto_Id INT NOT NULL, `Year` INT NOT NULL, `Month` INT NOT NULL,
  PresentDays DECIMAL(5,1) NOT NULL DEFAULT 0, OtherDays DECIMAL(5,1) NOT NULL DEFAULT 0, OD DECIMAL(5,1) NOT NULL DEFAULT 0, EL DECIMAL(5,1) NOT NULL DEFAULT 0,
  CL DECIMAL(5,1) NOT NULL DEFAULT 0, SL DECIMAL(5,1) NOT NULL DEFAULT 0, LOP DECIMAL(5,1) NOT NULL DEFAULT 0,
  PRIMARY KEY (Employee_Auto_Id, `Year`, `Month`)
);

-- The employees a user has picked on the group leave policy page (Login_Emp_Id: the user's employee id), until the policy is saved.
CREATE TABLE TA_Tbl_GroupPolicyEmployee (
  Login_Emp_Id INT NOT NULL,
  Employee_Auto_Id INT NOT NULL,
  Employee_Code_Id VARCHAR(50) NOT NULL,
  Employee_Name VARCHAR(300) NOT NULL,
  DateOfJoining DATE NULL,
  Level_Id INT NOT NULL DEFAULT 0,
  PRIMARY KEY (Login_Emp_Id, Employee_Auto_Id)
);
-- The reason an employee gives for a late entry (a processed day) and its sanction status (Pending, Approved ...).
CREATE TABLE TA_Tbl_LateInReason (
  Process_Rec_ID INT NOT NULL PRIMARY KEY, Employee_Auto_Id INT NOT NULL, Reason VARCHAR(500) NOT NULL DEFAULT '',
  Status VARCHAR(20) NOT NULL DEFAULT 'Pending', Modified_Date DATETIME NULL,
  -- The sanctioning user's remarks on the exemption request (the approvals page).
  Remarks VARCHAR(500) NULL, Modified_By INT NULL
);
-- The employees' monthly salary structure (the payslip report prorates earnings by the paid days) and the payslips saved from that report.
CREATE TABLE TA_Tbl_EmployeeSalary (
  Employee_Auto_Id INT NOT NULL PRIMARY KEY, CostToCompany BIGINT NOT NULL DEFAULT 0, BasicSalary BIGINT NOT NULL DEFAULT 0, Dearness_Allowance BIGINT NOT NULL DEFAULT 0,
  HouseRent_Allowance BIGINT NOT NULL DEFAULT 0, Conveyance_Allowance BIGINT NOT NULL DEFAULT 0, Medical_Allowance BIGINT NOT NULL DEFAULT 0,
  Children_Education_Allowance BIGINT NOT NULL DEFAULT 0, ProvidentFund BIGINT NOT NULL DEFAULT 0, ESI BIGINT NOT NULL DEFAULT 0, Professional_Tax BIGINT NOT NULL DEFAULT 0,
  TDSAmount BIGINT NOT NULL DEFAULT 0, Tds_PolicyId INT NOT NULL DEFAULT 0
);
CREATE TABLE TA_Tbl_Payslip (
  Payslip_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY, Employee_Code_Id VARCHAR(50) NOT NULL, EmployeeName VARCHAR(200) NULL, Designation VARCHAR(200) NULL, Gender VARCHAR(20) NULL,
  PayslipMonth VARCHAR(20) NOT NULL, PayslipYear VARCHAR(4) NOT NULL, Calender_Days INT NOT NULL DEFAULT 0, Present_Days INT NOT NULL DEFAULT 0, Absent_Days INT NOT NULL DEFAULT 0,
  Leave_Days INT NOT NULL DEFAULT 0, Weekly_OFF_Days INT NOT NULL DEFAULT 0, Holiday_Days INT NOT NULL DEFAULT 0, LossofPay_Days INT NOT NULL DEFAULT 0, TotalOTHrs VARCHAR(20) NULL,
  CostToCompany BIGINT NOT NULL DEFAULT 0, BasicSalary BIGINT NOT NULL DEFAULT 0, Dearness_Allowance BIGINT NOT NULL DEFAULT 0, HouseRent_Allowance BIGINT NOT NULL DEFAULT 0,
  EarnedAmount BIGINT NOT NULL DEFAULT 0, Conveyance_Allowance BIGINT NOT NULL DEFAULT 0, Medical_Allowance BIGINT NOT NULL DEFAULT 0, Children_Education_Allowance BIGINT NOT NULL DEFAULT 0,
  OA BIGINT NOT NULL DEFAULT 0, Tds_PolicyId INT NOT NULL DEFAULT 0, ProvidentFund BIGINT NOT NULL DEFAULT 0, ESI BIGINT NOT NULL DEFAULT 0, LoanCount BIGINT NOT NULL DEFAULT 0,
  LoanDueAmount BIGINT NOT NULL DEFAULT 0, TDSAmount BIGINT NOT NULL DEFAULT 0, Professional_Tax BIGINT NOT NULL DEFAULT 0, TotalDeduction BIGINT NOT NULL DEFAULT 0,
  TotalAdditions BIGINT NOT NULL DEFAULT 0, NetSalary BIGINT NOT NULL DEFAULT 0, UNIQUE KEY (Employee_Code_Id, PayslipMonth, PayslipYear)
);
