-- SCHOOLyyyy catalog (one per academic year, e.g. SCHOOL2627): the tables the programs expect to
-- exist already (the Patch, frmPatch, adds the Bio* tables and the report procedures). Only the
-- columns the code reads or writes; the attendance tables in the order their positional INSERTs
-- need.
CREATE TABLE Sections (
    SectionID INT NOT NULL PRIMARY KEY,
    ShortName VARCHAR(20) NOT NULL,
    SlOrder INT NOT NULL
)
GO
CREATE TABLE Courses (
    CourseID INT NOT NULL PRIMARY KEY,
    SectionID INT NOT NULL,
    Description VARCHAR(50) NOT NULL,
    CourseOrder INT NOT NULL
)
GO
CREATE TABLE Divisions (
    DivisionID INT NOT NULL PRIMARY KEY,
    CourseID INT NOT NULL,
    Description VARCHAR(50) NOT NULL,
    SlOrder INT NOT NULL
)
GO
CREATE TABLE Students (
    AdmissionNo INT NOT NULL PRIMARY KEY,
    AdmissionNoActual VARCHAR(20) NOT NULL,
    Name VARCHAR(100) NOT NULL,
    ClassNo INT NULL,
    CourseID INT NOT NULL,
    DivisionID INT NULL,
    GMobileno VARCHAR(30) NULL,
    TerminationStatus INT NOT NULL
)
GO
CREATE TABLE StudentCalendarDetails (
    CourseId INT NOT NULL,
    Calendardate DATETIME NOT NULL,
    Holiday CHAR(1) NOT NULL
)
GO
CREATE TABLE StaffCalendarDetails (
    StaffId INT NOT NULL,
    Calendardate DATETIME NOT NULL,
    Holiday CHAR(1) NOT NULL
)
GO
CREATE TABLE StudentAttendanceMaster (
    AttendanceId INT NOT NULL PRIMARY KEY,
    DivisionId INT NOT NULL,
    AttDate DATETIME NOT NULL
)
GO
CREATE TABLE StudentAttendanceDetails (
    AttendanceId INT NOT NULL,
    AdmissionNo INT NOT NULL,
    ForNoon CHAR(1) NOT NULL,
    AfterNoon CHAR(1) NOT NULL
)
GO
CREATE TABLE StaffAttendanceMaster (
    AttendanceId INT NOT NULL PRIMARY KEY,
    AttDate DATETIME NOT NULL
)
GO
CREATE TABLE StaffAttendanceDetails (
    AttendanceId INT NOT NULL,
    StaffID INT NOT NULL,
    ForNoon CHAR(1) NOT NULL,
    AfterNoon CHAR(1) NOT NULL
)
GO
CREATE TABLE Staffs (
    StaffID INT NOT NULL PRIMARY KEY,
    Name VARCHAR(100) NOT NULL,
    SectionID INT NOT NULL
)
GO
CREATE TABLE StaffAttendanceGroup (
    StaffAttendanceGroupId INT NOT NULL PRIMARY KEY,
    AttendanceGroup VARCHAR(50) NOT NULL,
    GroupOrder INT NOT NULL
)
GO
CREATE TABLE StaffAttendanceGroupDetails (
    StaffAttendanceGroupId INT NOT NULL,
    StaffID INT NOT NULL,
    StaffOrder INT NOT NULL
)
GO
CREATE TABLE Alls (
    id INT NOT NULL,
    Description VARCHAR(50) NOT NULL
)
GO
