-- Sample data (REGISTER) for a small school, standing in for a school's real register data: one
-- academic year, the school's name, an administrator and a restricted user with rights, an SMS
-- account, and the staff joining dates. Params stays empty: the Patch (frmPatch) writes its rows.
-- School names and passwords are stored in the ClsGeneral.encrypt form (computed by running it):
-- School: Green Meadow / Public School / Sampletown; users admin/admin, teacher/teacher;
-- SMS token smstoken. Run after 001_Biometric/src/Database/REGISTER.sql, in REGISTER.
INSERT INTO AcademicYear (AcademicYearID, Description) VALUES (1, '2026-2027')
GO
INSERT INTO School (FirstName, SecondName, Place) VALUES (N'~©œœ¥W„œ˜›¦®', N'‡¬™£ šWŠšŸ¦¦£', N'Š˜¤§£œ«¦®¥')
GO
INSERT INTO Users (UserId, UserName, Password, UserPowerId) VALUES (1, 'admin', N'˜›¤ ¥', 1)
GO
INSERT INTO Users (UserId, UserName, Password, UserPowerId) VALUES (2, 'teacher', N'«œ˜šŸœ©', 2)
GO
INSERT INTO AppObjects (ObjectId, ObjectName, ObjectType, AppName, SortOrder) VALUES (1, 'mnuBioReports', 1, 'SCHOOL', 1)
GO
INSERT INTO AppObjects (ObjectId, ObjectName, ObjectType, AppName, SortOrder) VALUES (2, 'mnuBioManualReadingStudent', 1, 'SCHOOL', 2)
GO
INSERT INTO AppObjects (ObjectId, ObjectName, ObjectType, AppName, SortOrder) VALUES (3, 'mnuBioManualReadingStaff', 1, 'SCHOOL', 3)
GO
INSERT INTO UserOption (ObjectId, UserPowerId) VALUES (1, 2)
GO
INSERT INTO UserOption (ObjectId, UserPowerId) VALUES (2, 2)
GO
INSERT INTO SMSPackUserDetails (UserPackId, SMSProviderId, SMSLoginUserName, SMSLoginPassword, IsActive, SenderID, SID) VALUES (1, 5, 'greenmeadow', N'ª¤ª«¦¢œ¥', 1, 'GMSCHL', 'gmschl')
GO
INSERT INTO StaffRegister (StaffID, DOAUnderMgmt, DateOfLeaving) VALUES (1, '2015-06-01', NULL)
GO
INSERT INTO StaffRegister (StaffID, DOAUnderMgmt, DateOfLeaving) VALUES (2, '2018-06-01', NULL)
GO
INSERT INTO StaffRegister (StaffID, DOAUnderMgmt, DateOfLeaving) VALUES (3, '2021-07-15', NULL)
GO
INSERT INTO StaffRegister (StaffID, DOAUnderMgmt, DateOfLeaving) VALUES (4, '2019-04-01', NULL)
GO
