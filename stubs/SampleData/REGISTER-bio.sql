-- Sample data (REGISTER) for the SMS tables the Patch (frmPatch) creates, standing in for what a
-- school sets up in SMS Settings and SMS Format: automatic SMS on, and one text each for check-in
-- (I), check-out (O) and absence (A). Load only after the Patch has run, in REGISTER. Rows only.
INSERT INTO BioSMSSetting (EnableAutoSMS, EnbleAutoAbsentSMS, EnableAutoInSMS, EnableAutoOutSMS, AbsentSMSSendTime) VALUES ('Y', 'Y', 'Y', 'Y', '10:00 AM')
GO
INSERT INTO BioSMSFormat (SMSFormatId, FormatName, FormatType, FormatContent) VALUES (1, 'Check in', 'I', 'Dear Parent, {Name} reached school on {Date} at {Time}.')
GO
INSERT INTO BioSMSFormat (SMSFormatId, FormatName, FormatType, FormatContent) VALUES (2, 'Check out', 'O', 'Dear Parent, {Name} left school on {Date} at {Time}.')
GO
INSERT INTO BioSMSFormat (SMSFormatId, FormatName, FormatType, FormatContent) VALUES (3, 'Absent', 'A', 'Dear Parent, {Name} is absent today, {Date}.')
GO
