-- Sample data (SCHOOL2627, the catalog of academic year 2026-2027) for a small school, standing in
-- for a school's real year data: two sections, two classes, three divisions, six students (one
-- terminated), four staff in two attendance groups, two calendar rows. Mobile numbers are in the
-- forms getCorrectMobNo (clsReadSMS.cs) accepts, one per form, plus one it refuses.
-- Run after 001_Biometric/src/Database/SCHOOL.sql, in SCHOOL2627.
INSERT INTO Sections (SectionID, ShortName, SlOrder) VALUES (1, 'LP', 1)
GO
INSERT INTO Sections (SectionID, ShortName, SlOrder) VALUES (2, 'UP', 2)
GO
INSERT INTO Courses (CourseID, SectionID, Description, CourseOrder) VALUES (1, 1, 'Class 1', 1)
GO
INSERT INTO Courses (CourseID, SectionID, Description, CourseOrder) VALUES (2, 2, 'Class 5', 2)
GO
INSERT INTO Divisions (DivisionID, CourseID, Description, SlOrder) VALUES (1, 1, '1 A', 1)
GO
INSERT INTO Divisions (DivisionID, CourseID, Description, SlOrder) VALUES (2, 1, '1 B', 2)
GO
INSERT INTO Divisions (DivisionID, CourseID, Description, SlOrder) VALUES (3, 2, '5 A', 3)
GO
INSERT INTO Students (AdmissionNo, AdmissionNoActual, Name, ClassNo, CourseID, DivisionID, GMobileno, TerminationStatus) VALUES (101, 'GM101', 'Aarav Menon', 1, 1, 1, '9000000101', 0)
GO
INSERT INTO Students (AdmissionNo, AdmissionNoActual, Name, ClassNo, CourseID, DivisionID, GMobileno, TerminationStatus) VALUES (102, 'GM102', 'Diya Pillai', 2, 1, 1, '09000000102', 0)
GO
INSERT INTO Students (AdmissionNo, AdmissionNoActual, Name, ClassNo, CourseID, DivisionID, GMobileno, TerminationStatus) VALUES (103, 'GM103', 'Kiran Thomas', 1, 1, 2, '919000000103', 0)
GO
INSERT INTO Students (AdmissionNo, AdmissionNoActual, Name, ClassNo, CourseID, DivisionID, GMobileno, TerminationStatus) VALUES (104, 'GM104', 'Meera Nair', 1, 2, 3, '9000000104,9000000114', 0)
GO
INSERT INTO Students (AdmissionNo, AdmissionNoActual, Name, ClassNo, CourseID, DivisionID, GMobileno, TerminationStatus) VALUES (105, 'GM105', 'Rohan Das', 2, 2, 3, '9000000105 9000000115', 0)
GO
INSERT INTO Students (AdmissionNo, AdmissionNoActual, Name, ClassNo, CourseID, DivisionID, GMobileno, TerminationStatus) VALUES (106, 'GM106', 'Sneha Iyer', 3, 2, 3, '12345', 1)
GO
INSERT INTO Staffs (StaffID, Name, SectionID) VALUES (1, 'Anita George', 1)
GO
INSERT INTO Staffs (StaffID, Name, SectionID) VALUES (2, 'Biju Varghese', 1)
GO
INSERT INTO Staffs (StaffID, Name, SectionID) VALUES (3, 'Lakshmi Rao', 2)
GO
INSERT INTO Staffs (StaffID, Name, SectionID) VALUES (4, 'Suresh Kumar', 2)
GO
INSERT INTO StaffAttendanceGroup (StaffAttendanceGroupId, AttendanceGroup, GroupOrder) VALUES (1, 'Teaching', 1)
GO
INSERT INTO StaffAttendanceGroup (StaffAttendanceGroupId, AttendanceGroup, GroupOrder) VALUES (2, 'Office', 2)
GO
INSERT INTO StaffAttendanceGroupDetails (StaffAttendanceGroupId, StaffID, StaffOrder) VALUES (1, 1, 1)
GO
INSERT INTO StaffAttendanceGroupDetails (StaffAttendanceGroupId, StaffID, StaffOrder) VALUES (1, 2, 2)
GO
INSERT INTO StaffAttendanceGroupDetails (StaffAttendanceGroupId, StaffID, StaffOrder) VALUES (1, 3, 3)
GO
INSERT INTO StaffAttendanceGroupDetails (StaffAttendanceGroupId, StaffID, StaffOrder) VALUES (2, 4, 1)
GO
INSERT INTO StudentCalendarDetails (CourseId, Calendardate, Holiday) VALUES (1, '2027-01-26', 'Y')
GO
INSERT INTO StaffCalendarDetails (StaffId, Calendardate, Holiday) VALUES (4, '2027-01-26', 'Y')
GO
INSERT INTO Alls (id, Description) VALUES (-9999, 'All')
GO
