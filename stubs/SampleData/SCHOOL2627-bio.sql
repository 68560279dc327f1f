-- Sample data (SCHOOL2627) for the tables the Patch (frmPatch) creates, standing in for what a
-- school sets up in the program: six devices on this machine (127.0.0.1; students on ports 4370, 4372
-- and 4374, staff on 4371, 4373 and 4375; the device stand-in has folders for all but 4374 and 4375),
-- the student session times, and the session times of each staff group.
-- Load only after the Patch has run, in SCHOOL2627. Rows only.
INSERT INTO BioAttendanceMachineConfig (MachineId, MachineNo, MachineIP, MachinePort, AutoConnect, MachineStatus, MemberType) VALUES (1, 1, '127.0.0.1', 4370, 'Y', 'N', 'Y')
GO
INSERT INTO BioAttendanceMachineConfig (MachineId, MachineNo, MachineIP, MachinePort, AutoConnect, MachineStatus, MemberType) VALUES (2, 2, '127.0.0.1', 4371, 'Y', 'N', 'E')
GO
INSERT INTO BioAttendanceMachineConfig (MachineId, MachineNo, MachineIP, MachinePort, AutoConnect, MachineStatus, MemberType) VALUES (3, 3, '127.0.0.1', 4372, 'Y', 'N', 'Y')
GO
INSERT INTO BioAttendanceMachineConfig (MachineId, MachineNo, MachineIP, MachinePort, AutoConnect, MachineStatus, MemberType) VALUES (4, 4, '127.0.0.1', 4373, 'Y', 'N', 'E')
GO
INSERT INTO BioAttendanceMachineConfig (MachineId, MachineNo, MachineIP, MachinePort, AutoConnect, MachineStatus, MemberType) VALUES (5, 5, '127.0.0.1', 4374, 'Y', 'N', 'Y')
GO
INSERT INTO BioAttendanceMachineConfig (MachineId, MachineNo, MachineIP, MachinePort, AutoConnect, MachineStatus, MemberType) VALUES (6, 6, '127.0.0.1', 4375, 'Y', 'N', 'E')
GO
INSERT INTO BioSchoolSessionSetting (FNStartTime, FNStartLimit, FNEndTime, FNEndLimit, ANStartTime, ANStartLimit, ANEndTime, ANEndLimit, ReadInterval, MinGap) VALUES ('9:00 AM', '9:30 AM', '12:30 PM', '1:00 PM', '1:30 PM', '2:00 PM', '3:30 PM', '4:00 PM', 5, 2)
GO
INSERT INTO BioStaffSessionSetting (FNStartTime, FNStartLimit, FNEndTime, FNEndLimit, ANStartTime, ANStartLimit, ANEndTime, ANEndLimit, StaffAttendanceGroupId) VALUES ('8:45 AM', '9:15 AM', '12:30 PM', '1:00 PM', '1:30 PM', '2:00 PM', '3:45 PM', '4:15 PM', 1)
GO
INSERT INTO BioStaffSessionSetting (FNStartTime, FNStartLimit, FNEndTime, FNEndLimit, ANStartTime, ANStartLimit, ANEndTime, ANEndLimit, StaffAttendanceGroupId) VALUES ('9:30 AM', '10:00 AM', '1:00 PM', '1:30 PM', '2:00 PM', '2:30 PM', '4:30 PM', '5:00 PM', 2)
GO
