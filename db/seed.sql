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
  ('ReportsBasedOn', 'False');

INSERT INTO TA_Tbl_UserGroup (UserGroup_Id, GroupName, HasSpecialRights, IndividualUsers) VALUES (1, 'Administrator', 1, 0);

INSERT INTO TA_Tbl_Employee (Employee_Auto_Id, Employee_Code_Id, Employee_Name, Email_Id, Grade_Level) VALUES (1, 'ADMIN', 'Administrator', 'admin@localhost', 1);

-- Password: the Base64 MD5 hash of 'admin'.
INSERT INTO TA_Tbl_Login (Login_Name, Password, Employee_Auto_Id, UserGroup_Id) VALUES ('admin', 'ISMvKXpXpadDiUoOSoAfww==', 1, 1);

INSERT INTO TA_Tbl_YearSettings (From_Date, To_Date, Is_Active) VALUES
  (MAKEDATE(YEAR(CURDATE()), 1), MAKEDATE(YEAR(CURDATE()) + 1, 1) - INTERVAL 1 DAY, 1);
