CREATE TABLE Company (CompanyId INTEGER PRIMARY KEY, CompanySName TEXT, CompanyFName TEXT);
CREATE TABLE Department (DepartmentId INTEGER PRIMARY KEY, DepartmentSName TEXT, CompanyId INTEGER);
CREATE TABLE Category (CategoryId INTEGER PRIMARY KEY, CategorySName TEXT);
CREATE TABLE EmploymentType (EmploymentTypeId INTEGER PRIMARY KEY, EmploymentTypeName TEXT);
CREATE TABLE Designation (DesignationId INTEGER PRIMARY KEY, DesignationsName TEXT);
CREATE TABLE Location (LocationId INTEGER PRIMARY KEY, LocationName TEXT);
CREATE TABLE Grade (GradeId INTEGER PRIMARY KEY, GradeName TEXT);
CREATE TABLE Team (TeamId INTEGER PRIMARY KEY, TeamName TEXT);
CREATE TABLE Shift (ShiftId INTEGER PRIMARY KEY, ShiftCode TEXT, ShiftName TEXT, BeginTime TEXT, EndTime TEXT, WeeklyOff TEXT);
CREATE TABLE Device (DeviceId INTEGER PRIMARY KEY, DeviceName TEXT);
CREATE TABLE SystemUsers (UserId INTEGER PRIMARY KEY, UserName TEXT, IsAdmin INTEGER, CompanyIds TEXT, DepartmentIds TEXT, LocationIds TEXT);
CREATE TABLE Employees (EmployeeId INTEGER PRIMARY KEY, EmployeeCode TEXT, EmployeeName TEXT, CompanyId INTEGER, DepartmentId INTEGER,
    CategoryId INTEGER, Designation INTEGER NOT NULL DEFAULT 0, EmployementType INTEGER NOT NULL DEFAULT 0, Grade INTEGER NOT NULL DEFAULT 0,
    Team INTEGER NOT NULL DEFAULT 0, Location INTEGER, ShiftId INTEGER, DOJ TEXT, DOR TEXT NOT NULL DEFAULT '');
CREATE TABLE Punches (EmployeeId INTEGER, PunchTime TEXT, DeviceId INTEGER);
CREATE TABLE Leaves (EmployeeId INTEGER, LeaveDate TEXT, LeaveType TEXT, LeaveStatus TEXT, LeaveRemarks TEXT);
CREATE TABLE AttendanceLogs (EmployeeId INTEGER, AttendanceDate TEXT, ShiftId INTEGER, InTime TEXT, InDeviceId INTEGER, OutTime TEXT,
    OutDeviceId INTEGER, PunchRecords TEXT, Duration INTEGER NOT NULL DEFAULT 0, LateBy INTEGER NOT NULL DEFAULT 0,
    EarlyBy INTEGER NOT NULL DEFAULT 0, OverTime INTEGER NOT NULL DEFAULT 0, OverTimeE INTEGER NOT NULL DEFAULT 0, TotalDuration INTEGER,
    Status TEXT, AttStatus TEXT, StatusCode TEXT, LeaveType TEXT, LeaveStatus TEXT, LeaveRemarks TEXT,
    IsonSpecialOff INTEGER NOT NULL DEFAULT 0, AttRemarks TEXT NOT NULL DEFAULT '', P1Status TEXT NOT NULL DEFAULT '',
    P2Status TEXT NOT NULL DEFAULT '', P3Status TEXT NOT NULL DEFAULT '', UNIQUE (EmployeeId, AttendanceDate));
CREATE TABLE AttMonth (AttMonthId INTEGER PRIMARY KEY, FromDate TEXT, ToDate TEXT, CompanyId INTEGER, IsLocked INTEGER);
CREATE TABLE MasterSettings (IsAttLockByCompany INTEGER, TotalDurationFormula TEXT);
CREATE TABLE CustomizeReportSettings (Field1 TEXT, Field2 TEXT, Field3 TEXT, Field4 TEXT, Field5 TEXT, Field6 TEXT, Field7 TEXT, Field8 TEXT, Field9 TEXT, Field10 TEXT, Field11 TEXT, Field12 TEXT, Field13 TEXT, Field14 TEXT, Field15 TEXT, Field16 TEXT, Field17 TEXT, Field18 TEXT, Field19 TEXT, Field20 TEXT, Field21 TEXT, Field22 TEXT, Field23 TEXT, Field24 TEXT, Field25 TEXT, Field26 TEXT, Field27 TEXT, Field28 TEXT, Field29 TEXT, Field30 TEXT, Field31 TEXT, Group1 TEXT, Group2 TEXT);
INSERT INTO CustomizeReportSettings VALUES (
    'True$AttendanceDate$Date',
    'True$EmployeeCode$Emp Code',
    'True$EmployeeName$Employee Name',
    'False$CompanyFName$Company',
    'True$DepartmentSName$Department',
    'False$CategorySName$Category',
    'False$Designation$Designation',
    'False$EmployementType$Employment Type',
    'False$Grade$Grade',
    'False$Team$Team',
    'False$Location$Location',
    'False$DOJ$Joining Date',
    'False$DOR$Leaving Date',
    'False$ShiftCode$Shift',
    'False$ShiftName$Shift Name',
    'False$BeginTime$Begin',
    'False$EndTime$End',
    'True$InTime$In',
    'False$InDevice$In Device',
    'True$OutTime$Out',
    'False$OutDevice$Out Device',
    'False$PunchRecords$Punches',
    'True$Duration$Work Duration',
    'True$LateBy$Late By',
    'True$EarlyBy$Early By',
    'False$OverTime$Over Time',
    'False$OverTimeE$Early Over Time',
    'True$TotalDuration$Total Duration',
    'True$Status$Status',
    'False$LeaveType$Leave Type',
    'True$LeaveStatus$Leave',
    'DepartmentSName', 'EmployeeCode');
INSERT INTO Company VALUES (1, 'ACME', 'Acme Industries'), (2, 'BETA', 'Beta Traders');
INSERT INTO Department VALUES (1, 'Production', 1), (2, 'Accounts', 1), (3, 'Sales', 2);
INSERT INTO Category VALUES (1, 'Staff'), (2, 'Worker');
INSERT INTO EmploymentType VALUES (1, 'Permanent'), (2, 'Contract');
INSERT INTO Designation VALUES (1, 'Operator'), (2, 'Supervisor');
INSERT INTO Location VALUES (1, 'Pune'), (2, 'Mumbai');
INSERT INTO Grade VALUES (1, 'G1'), (2, 'G2');
INSERT INTO Team VALUES (1, 'Alpha'), (2, 'Bravo');
INSERT INTO Shift VALUES (1, 'GEN', 'General', '09:00', '18:00', 'Sunday');
INSERT INTO Device VALUES (1, 'Main Gate'), (2, 'Back Gate');
INSERT INTO SystemUsers VALUES (1, 'admin', 1, '', '', ''), (2, 'manager', 0, '1', '1', '1');
INSERT INTO Employees VALUES (1, '101', 'Anil Kumar', 1, 1, 1, 1, 1, 1, 1, 1, 1, '2020-01-15', ''),
    (2, '102', 'Bina Shah', 1, 1, 2, 2, 2, 2, 1, 2, 1, '2021-03-01', ''),
    (3, '103', 'Dev Patel', 1, 2, 1, 2, 1, 1, 2, 1, 1, '2019-07-10', ''),
    (4, '201', 'Carl Dsouza', 2, 3, 1, 1, 1, 1, 2, 1, 1, '2018-05-20', '');
INSERT INTO Punches VALUES (1, '2026-11-02 09:00', 1), (1, '2026-11-02 13:00', 2), (1, '2026-11-02 18:00', 2),
    (1, '2026-11-03 09:20', 1), (1, '2026-11-03 18:30', 1), (1, '2026-11-04 09:00', 1), (1, '2026-11-04 17:30', 2),
    (1, '2026-11-07 09:00', 1), (2, '2026-11-02 08:45', 1), (2, '2026-11-02 18:00', 1), (2, '2026-11-03 13:00', 1),
    (2, '2026-11-03 18:00', 1), (3, '2026-11-02 09:00', 2), (3, '2026-11-02 18:00', 2), (4, '2026-11-02 09:00', 1),
    (4, '2026-11-02 18:00', 1), (4, '2026-10-05 10:00', 1), (4, '2026-10-05 18:00', 1);
INSERT INTO Leaves VALUES (1, '2026-11-06', 'CL', '1', 'Family function'), (2, '2026-11-03', 'SL', '.5', 'Doctor'),
    (2, '2026-11-04', 'CL', '.75', ''), (2, '2026-11-05', 'CL', '.25', '');
INSERT INTO AttendanceLogs (EmployeeId, AttendanceDate, ShiftId, InTime, InDeviceId, OutTime, OutDeviceId, PunchRecords, Duration,
    TotalDuration, Status, AttStatus, StatusCode, LeaveType, LeaveStatus, LeaveRemarks)
    VALUES (4, '2026-10-05', 1, '09:00', 1, '18:00', 1, '09:00,18:00', 540, 540, 'P', 'Present', 'P', '', '', '');
INSERT INTO AttMonth VALUES (1, '2026-10-01', '2026-10-31', 2, 1), (2, '2026-11-01', '2026-11-30', 1, 0), (3, '2026-11-01', '2026-11-30', 2, 0);
INSERT INTO MasterSettings VALUES (0, 'OutTime- InTime');
