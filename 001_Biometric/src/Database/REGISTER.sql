-- REGISTER catalog: the tables the programs expect to exist already (the Patch, frmPatch, adds
-- BioSMSSetting and BioSMSFormat). Only the columns the code reads or writes. Run in REGISTER.
CREATE TABLE AcademicYear (
    AcademicYearID INT NOT NULL PRIMARY KEY,
    Description VARCHAR(20) NOT NULL
)
GO
CREATE TABLE Params (
    SKey VARCHAR(100) NOT NULL PRIMARY KEY,
    SValue VARCHAR(500) NULL,
    Description VARCHAR(500) NULL,
    SAccess CHAR(1) NULL,
    ForWhat VARCHAR(50) NULL
)
GO
CREATE TABLE School (
    FirstName NVARCHAR(100) NULL,
    SecondName NVARCHAR(100) NULL,
    Place NVARCHAR(100) NULL
)
GO
CREATE TABLE Users (
    UserId INT NOT NULL PRIMARY KEY,
    UserName VARCHAR(50) NOT NULL,
    Password NVARCHAR(50) NOT NULL,
    UserPowerId INT NOT NULL
)
GO
CREATE TABLE AppObjects (
    ObjectId INT NOT NULL PRIMARY KEY,
    ObjectName VARCHAR(100) NOT NULL,
    ObjectType INT NOT NULL,
    AppName VARCHAR(50) NOT NULL,
    SortOrder INT NOT NULL
)
GO
CREATE TABLE UserOption (
    ObjectId INT NOT NULL,
    UserPowerId INT NOT NULL
)
GO
CREATE TABLE SMSPackUserDetails (
    UserPackId INT NOT NULL PRIMARY KEY,
    SMSProviderId INT NOT NULL,
    SMSLoginUserName VARCHAR(100) NULL,
    SMSLoginPassword NVARCHAR(100) NULL,
    IsActive INT NOT NULL,
    SenderID VARCHAR(20) NULL,
    SID VARCHAR(50) NULL
)
GO
CREATE TABLE StaffRegister (
    StaffID INT NOT NULL PRIMARY KEY,
    DOAUnderMgmt DATETIME NULL,
    DateOfLeaving DATETIME NULL
)
GO
