-- SEDB: schema and reference data of SE (supplier quality evaluation).
-- Plain T-SQL accepted by SQL Server and by the SQL Server stand-in (stubs/SqlServer).
-- Guids are written and compared as lower-case text ('xxxxxxxx-xxxx-...').

-- ===== User management =====
-- Departments (部门)
CREATE TABLE Department (
    DeptID INT IDENTITY(1,1) PRIMARY KEY,
    DeptName NVARCHAR(100) NOT NULL,
    Remark NVARCHAR(200) NULL
);
GO
-- Job titles (职务)
CREATE TABLE JobTitle (
    JobTitleID INT IDENTITY(1,1) PRIMARY KEY,
    JobTitleName NVARCHAR(100) NOT NULL,
    Remark NVARCHAR(200) NULL
);
GO
-- User groups (组管理/权限)
CREATE TABLE UserGroup (
    GroupID INT IDENTITY(1,1) PRIMARY KEY,
    GroupName NVARCHAR(100) NOT NULL,
    Remark NVARCHAR(200) NULL
);
GO
-- Users. Password holds the lower-case hex SHA-256 of the UTF-8 password
-- (BusinessLogic.UserManager.UserInfoManagerBLL.EncryptPassword).
-- UserType: 1 = administrator, 2 = user.
CREATE TABLE UserInfo (
    UserID NVARCHAR(50) NOT NULL PRIMARY KEY,
    UserName NVARCHAR(100) NOT NULL,
    Password NVARCHAR(100) NULL,
    Email NVARCHAR(200) NULL,
    Tel NVARCHAR(50) NULL,
    DeptID INT NULL,
    JobTitleID INT NULL,
    GroupID INT NULL,
    UserType INT NOT NULL DEFAULT 2,
    Remark NVARCHAR(200) NULL
);
GO

-- ===== Suppliers =====
-- Supplier groups (供应商分组)
CREATE TABLE S_SupplierGroup (
    GroupID UNIQUEIDENTIFIER NOT NULL PRIMARY KEY,
    GroupName NVARCHAR(100) NOT NULL,
    Remark NVARCHAR(200) NULL
);
GO
-- Suppliers. SnID is the key; SupplierID is the supplier number (SupplierNO);
-- Email is the supplier's address; InnerContact is the UserID of the inner contact (buyer).
CREATE TABLE S_SupplierInfo (
    SnID UNIQUEIDENTIFIER NOT NULL PRIMARY KEY,
    SupplierID NVARCHAR(50) NOT NULL,
    CompanyName NVARCHAR(200) NOT NULL,
    GroupID UNIQUEIDENTIFIER NULL,
    Contact NVARCHAR(100) NULL,
    Tel NVARCHAR(50) NULL,
    Fax NVARCHAR(50) NULL,
    Email NVARCHAR(200) NULL,
    Address NVARCHAR(200) NULL,
    InnerContact NVARCHAR(50) NULL,
    Remark NVARCHAR(500) NULL,
    CreateTime DATETIME NULL
);
GO

-- ===== Evaluation =====
-- Score table of the evaluation items: a measured value in [MinValue, MaxValue] (both ends
-- included) scores Score points.
CREATE TABLE S_EvaluationConfig (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    EvaluationItem NVARCHAR(100) NOT NULL,
    MinValue INT NOT NULL,
    MaxValue INT NOT NULL,
    Score INT NOT NULL
);
GO
-- Monthly quality evaluation of one supplier (one row per SnID, EYear, EMonth).
-- Measured values: QualifiedBatch/TotalBatch -> QualifiedRate (Lot Qualified Rate, BatchScore);
-- ZeroHourDefect (0-Hour Defect PPM, PPMScore); SampleCount/SampleDefect -> SampleRate
-- (Audit Failure Rate, SampleScore); FreezeQty/OutputQty -> FreezeRate (Block Rate, FreezeScore);
-- StoppedMinutes (Production Stop Time, StoppedScore). Flaw: evaluated as flawed, every score 0.
-- IsAlerted: the alert mail of the month went out to the supplier.
CREATE TABLE S_QualityEvaluate (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    SnID UNIQUEIDENTIFIER NOT NULL,
    SupplierID NVARCHAR(50) NOT NULL,
    EYear INT NOT NULL,
    EMonth INT NOT NULL,
    QualifiedBatch INT NULL,
    TotalBatch INT NULL,
    QualifiedRate DECIMAL(18,2) NULL,
    BatchScore INT NOT NULL DEFAULT 0,
    ZeroHourDefect DECIMAL(18,2) NULL,
    PPMScore INT NOT NULL DEFAULT 0,
    SampleCount INT NULL,
    SampleDefect INT NULL,
    SampleRate DECIMAL(18,2) NULL,
    SampleScore INT NOT NULL DEFAULT 0,
    FreezeQty INT NULL,
    OutputQty INT NULL,
    FreezeRate DECIMAL(18,2) NULL,
    FreezeScore INT NOT NULL DEFAULT 0,
    StoppedMinutes INT NULL,
    StoppedScore INT NOT NULL DEFAULT 0,
    TotalScore INT NOT NULL DEFAULT 0,
    Flaw BIT NOT NULL DEFAULT 0,
    IsAlerted BIT NOT NULL DEFAULT 0,
    Remark NVARCHAR(500) NULL,
    Evaluator NVARCHAR(50) NULL,
    EvaluateTime DATETIME NULL
);
GO
-- Quarterly evaluation of one supplier (scores of the quarter).
CREATE TABLE S_QuarterlyEvaluate (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    SnID UNIQUEIDENTIFIER NOT NULL,
    SupplierID NVARCHAR(50) NOT NULL,
    EYear INT NOT NULL,
    EQuarter INT NOT NULL,
    BatchScore DECIMAL(5,1) NOT NULL DEFAULT 0,
    PPMScore DECIMAL(5,1) NOT NULL DEFAULT 0,
    SampleScore DECIMAL(5,1) NOT NULL DEFAULT 0,
    FreezeScore DECIMAL(5,1) NOT NULL DEFAULT 0,
    StoppedScore DECIMAL(5,1) NOT NULL DEFAULT 0,
    TotalScore DECIMAL(5,1) NOT NULL DEFAULT 0,
    Remark NVARCHAR(500) NULL,
    EvaluateTime DATETIME NULL
);
GO
-- Zero-hour defects (0公里缺陷) of a supplier in a month. The month's 0-Hour Defect value is
-- SUM(DefectQty) * 1000000 / SUM(InputQty) (PPM).
CREATE TABLE S_ZeroHourDefect (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    SnID UNIQUEIDENTIFIER NOT NULL,
    EYear INT NOT NULL,
    EMonth INT NOT NULL,
    PartNo NVARCHAR(50) NULL,
    PartName NVARCHAR(100) NULL,
    DefectDescription NVARCHAR(500) NULL,
    DefectQty INT NOT NULL DEFAULT 0,
    InputQty INT NOT NULL DEFAULT 0,
    Remark NVARCHAR(500) NULL,
    CreateTime DATETIME NULL
);
GO
-- Defect items of the monthly evaluation report (imported from Excel or typed in), one picture each.
CREATE TABLE S_ItemsEvaluationReportDaoru (
    no UNIQUEIDENTIFIER NOT NULL PRIMARY KEY,
    EvaluationItem NVARCHAR(100) NULL,
    Defect_Description NVARCHAR(MAX) NULL,
    Cause NVARCHAR(MAX) NULL,
    Action NVARCHAR(MAX) NULL,
    Comments NVARCHAR(MAX) NULL,
    UploadImage IMAGE NULL,
    Year INT NOT NULL,
    Month INT NOT NULL,
    SnID UNIQUEIDENTIFIER NOT NULL
);
GO
-- Monthly state flags: notice mail sent, report mail sent, alert mails sent, evaluation finished.
-- (Whether the month is evaluated - every supplier has an S_QualityEvaluate row - is computed.)
CREATE TABLE S_MonthState (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    EYear INT NOT NULL,
    EMonth INT NOT NULL,
    Notice BIT NOT NULL DEFAULT 0,
    Report BIT NOT NULL DEFAULT 0,
    Alert BIT NOT NULL DEFAULT 0,
    Finished BIT NOT NULL DEFAULT 0
);
GO

-- ===== Parameters and e-mail =====
-- Parameters (kept as one row): target PPM, notice window begin day, alert/report day, alert score.
CREATE TABLE S_ParaSetting (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    TargetPPM FLOAT NOT NULL DEFAULT 0,
    EBeginDate INT NOT NULL DEFAULT 1,
    AlertDate INT NOT NULL DEFAULT 10,
    alertscore INT NOT NULL DEFAULT 80
);
GO
-- Mailing lists: ReportType -> ';'-separated UserIDs.
CREATE TABLE S_EmailList (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    ReportType NVARCHAR(100) NOT NULL,
    EmailList NVARCHAR(MAX) NULL
);
GO
-- E-mail templates. EmailType: 1 notice (质量评审通知), 2 report (质量评审报告), 3 alert (供应商预警).
-- Frequency (alert tiers, 0 for notice/report): 1 强制发送, 2 第一次警告/连续两次,
-- 3 第二次警告/连续三次, 4 第三次警告/大于等于3小于5, 5 第四次警告/低于警告分数, 6 第五次警告/大于等于5.
-- The text AlertScore in ContentMiddle is replaced with the alert score.
CREATE TABLE S_EmailContent (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    EmailType INT NOT NULL,
    Frequency INT NOT NULL DEFAULT 0,
    Subject NVARCHAR(200) NOT NULL,
    ContentUp NVARCHAR(MAX) NULL,
    ContentMiddle NVARCHAR(MAX) NULL,
    ContentBottom NVARCHAR(MAX) NULL
);
GO
-- Sent-mail log. EmailType: 1 notice (通知邮件), 2 report to buyers (发邮件给采购员), 3 alert (供应商预警).
CREATE TABLE S_EmailMessage (
    ID INT IDENTITY(1,1) PRIMARY KEY,
    EYear INT NOT NULL,
    EMonth INT NOT NULL,
    EmailType INT NOT NULL,
    Message NVARCHAR(MAX) NULL,
    SendTime DATETIME NULL
);
GO
-- Named send states of the mail job (e.g. 'Report state' = 'faile').
CREATE TABLE S_NoticeState (
    StateName NVARCHAR(50) NOT NULL PRIMARY KEY,
    StateValue NVARCHAR(100) NULL,
    UpdateTime DATETIME NULL
);
GO

-- ===== Reference data =====
INSERT INTO UserInfo (UserID, UserName, Password, Email, UserType)
VALUES ('admin', 'Administrator', '8c6976e5b5410415bde908bd4dee15dfb167a9c873fc4bb8a81f6f2ab448a918', 'admin@se.local', 1);
GO

-- Departments: no page edits them (the account and e-mail list pages only choose from them).
INSERT INTO Department (DeptName) VALUES ('Quality');
INSERT INTO Department (DeptName) VALUES ('Purchasing');
INSERT INTO Department (DeptName) VALUES ('Production');
GO

INSERT INTO S_ParaSetting (TargetPPM, EBeginDate, AlertDate, alertscore) VALUES (500, 1, 10, 80);
GO

INSERT INTO S_EmailList (ReportType, EmailList) VALUES ('Quality Evaluation Notice', 'admin');
INSERT INTO S_EmailList (ReportType, EmailList) VALUES ('Quality Evaluation Report', 'admin');
GO

-- Score ranges. Each item scores up to 20 points, so TotalScore is 0..100.
-- Lot Qualified Rate (QZ1): qualified lots in percent, higher is better.
INSERT INTO S_EvaluationConfig (EvaluationItem, MinValue, MaxValue, Score) VALUES ('Lot Qualified Rate (QZ1)', 100, 100, 20);
INSERT INTO S_EvaluationConfig (EvaluationItem, MinValue, MaxValue, Score) VALUES ('Lot Qualified Rate (QZ1)', 98, 99, 16);
INSERT INTO S_EvaluationConfig (EvaluationItem, MinValue, MaxValue, Score) VALUES ('Lot Qualified Rate (QZ1)', 95, 97, 12);
INSERT INTO S_EvaluationConfig (EvaluationItem, MinValue, MaxValue, Score) VALUES ('Lot Qualified Rate (QZ1)', 90, 94, 8);
INSERT INTO S_EvaluationConfig (EvaluationItem, MinValue, MaxValue, Score) VALUES ('Lot Qualified Rate (QZ1)', 80, 89, 4);
INSERT INTO S_EvaluationConfig (EvaluationItem, MinValue, MaxValue, Score) VALUES ('Lot Qualified Rate (QZ1)', 0, 79, 0);
-- Audit Failure Rate: failed samples in percent, lower is better.
INSERT INTO S_EvaluationConfig (EvaluationItem, MinValue, MaxValue, Score) VALUES ('Audit Failure Rate', 0, 0, 20);
INSERT INTO S_EvaluationConfig (EvaluationItem, MinValue, MaxValue, Score) VALUES ('Audit Failure Rate', 1, 2, 16);
INSERT INTO S_EvaluationConfig (EvaluationItem, MinValue, MaxValue, Score) VALUES ('Audit Failure Rate', 3, 5, 12);
INSERT INTO S_EvaluationConfig (EvaluationItem, MinValue, MaxValue, Score) VALUES ('Audit Failure Rate', 6, 10, 8);
INSERT INTO S_EvaluationConfig (EvaluationItem, MinValue, MaxValue, Score) VALUES ('Audit Failure Rate', 11, 20, 4);
INSERT INTO S_EvaluationConfig (EvaluationItem, MinValue, MaxValue, Score) VALUES ('Audit Failure Rate', 21, 100, 0);
-- Block Rate: blocked (frozen) parts of the output in percent, lower is better.
INSERT INTO S_EvaluationConfig (EvaluationItem, MinValue, MaxValue, Score) VALUES ('Block Rate', 0, 0, 20);
INSERT INTO S_EvaluationConfig (EvaluationItem, MinValue, MaxValue, Score) VALUES ('Block Rate', 1, 2, 16);
INSERT INTO S_EvaluationConfig (EvaluationItem, MinValue, MaxValue, Score) VALUES ('Block Rate', 3, 5, 12);
INSERT INTO S_EvaluationConfig (EvaluationItem, MinValue, MaxValue, Score) VALUES ('Block Rate', 6, 10, 8);
INSERT INTO S_EvaluationConfig (EvaluationItem, MinValue, MaxValue, Score) VALUES ('Block Rate', 11, 20, 4);
INSERT INTO S_EvaluationConfig (EvaluationItem, MinValue, MaxValue, Score) VALUES ('Block Rate', 21, 100, 0);
-- Production Stop Time: minutes of line stop caused by the supplier, lower is better.
INSERT INTO S_EvaluationConfig (EvaluationItem, MinValue, MaxValue, Score) VALUES ('Production Stop Time', 0, 0, 20);
INSERT INTO S_EvaluationConfig (EvaluationItem, MinValue, MaxValue, Score) VALUES ('Production Stop Time', 1, 30, 16);
INSERT INTO S_EvaluationConfig (EvaluationItem, MinValue, MaxValue, Score) VALUES ('Production Stop Time', 31, 60, 12);
INSERT INTO S_EvaluationConfig (EvaluationItem, MinValue, MaxValue, Score) VALUES ('Production Stop Time', 61, 120, 8);
INSERT INTO S_EvaluationConfig (EvaluationItem, MinValue, MaxValue, Score) VALUES ('Production Stop Time', 121, 240, 4);
INSERT INTO S_EvaluationConfig (EvaluationItem, MinValue, MaxValue, Score) VALUES ('Production Stop Time', 241, 2147483647, 0);
-- 0-Hour Defect: zero-hour defects in PPM, lower is better.
INSERT INTO S_EvaluationConfig (EvaluationItem, MinValue, MaxValue, Score) VALUES ('0-Hour Defect', 0, 100, 20);
INSERT INTO S_EvaluationConfig (EvaluationItem, MinValue, MaxValue, Score) VALUES ('0-Hour Defect', 101, 300, 16);
INSERT INTO S_EvaluationConfig (EvaluationItem, MinValue, MaxValue, Score) VALUES ('0-Hour Defect', 301, 500, 12);
INSERT INTO S_EvaluationConfig (EvaluationItem, MinValue, MaxValue, Score) VALUES ('0-Hour Defect', 501, 1000, 8);
INSERT INTO S_EvaluationConfig (EvaluationItem, MinValue, MaxValue, Score) VALUES ('0-Hour Defect', 1001, 2000, 4);
INSERT INTO S_EvaluationConfig (EvaluationItem, MinValue, MaxValue, Score) VALUES ('0-Hour Defect', 2001, 2147483647, 0);
GO

-- E-mail templates: notice, report, and one alert template per frequency.
INSERT INTO S_EmailContent (EmailType, Frequency, Subject, ContentUp, ContentMiddle, ContentBottom)
VALUES (1, 0, 'Supplier Quality Evaluation Notice', 'Supplier Quality Evaluation',
 'Please enter the quality evaluation data of your suppliers for last month before the alert date.',
 'This mail was sent automatically by SE. Please do not reply.');
INSERT INTO S_EmailContent (EmailType, Frequency, Subject, ContentUp, ContentMiddle, ContentBottom)
VALUES (2, 0, 'Supplier Quality Evaluation Report', 'Supplier Quality Evaluation Report',
 'The following suppliers scored below the alert score last month:',
 'The monthly score and the historic performance charts are attached. This mail was sent automatically by SE.');
INSERT INTO S_EmailContent (EmailType, Frequency, Subject, ContentUp, ContentMiddle, ContentBottom)
VALUES (3, 1, 'Supplier Quality Alert', 'Supplier Quality Alert',
 'Your quality evaluation needs your attention. Please review the evaluation of last month (alert score AlertScore) and send us your improvement actions.',
 'Best regards, Supplier Quality');
INSERT INTO S_EmailContent (EmailType, Frequency, Subject, ContentUp, ContentMiddle, ContentBottom)
VALUES (3, 2, 'Supplier Quality Alert - First Warning', 'Supplier Quality Alert - First Warning',
 'Your quality score was below the alert score AlertScore for two months in a row. Please send us your corrective action plan within two weeks.',
 'Best regards, Supplier Quality');
INSERT INTO S_EmailContent (EmailType, Frequency, Subject, ContentUp, ContentMiddle, ContentBottom)
VALUES (3, 3, 'Supplier Quality Alert - Second Warning', 'Supplier Quality Alert - Second Warning',
 'Your quality score was below the alert score AlertScore for three months in a row. A quality review meeting with your management is required.',
 'Best regards, Supplier Quality');
INSERT INTO S_EmailContent (EmailType, Frequency, Subject, ContentUp, ContentMiddle, ContentBottom)
VALUES (3, 4, 'Supplier Quality Alert - Third Warning', 'Supplier Quality Alert - Third Warning',
 'Your quality score was below the alert score AlertScore three or four times this year. An on-site audit will be scheduled.',
 'Best regards, Supplier Quality');
INSERT INTO S_EmailContent (EmailType, Frequency, Subject, ContentUp, ContentMiddle, ContentBottom)
VALUES (3, 5, 'Supplier Quality Alert', 'Supplier Quality Alert',
 'Your quality score of last month was below the alert score AlertScore. Please check the evaluation and improve your quality.',
 'Best regards, Supplier Quality');
INSERT INTO S_EmailContent (EmailType, Frequency, Subject, ContentUp, ContentMiddle, ContentBottom)
VALUES (3, 6, 'Supplier Quality Alert - Final Warning', 'Supplier Quality Alert - Final Warning',
 'Your quality score was below the alert score AlertScore five or more times this year. Your supplier status will be reviewed.',
 'Best regards, Supplier Quality');
GO
