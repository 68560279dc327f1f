/*
 * Lets a user apply, with one button, a chain of database upgrades for the biometric attendance
 * feature: tables, columns, foreign-key links, stored procedures and Params rows. Clicking Patch
 * clears the message box and runs patch(). For the school software type only, patch() calls the
 * version_ methods in ascending order against the school connection and, for some of them, the
 * registration connection. The versions build on one another through idempotent helpers:
 * createNewTable and createNewField add an object only when it is missing and report whether they
 * did, which gates one-time follow-up steps, while createProcedure drops and recreates a
 * procedure, so the last definition in the chain is the one that stays. Each version catches and
 * reports its own exceptions, so a failing step ends only that version and the chain carries on.
 * The helpers run commands on connections they never open, so those connections must already be
 * open.
 */
using Biometric.Class;
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace Biometric.Forms
{
    public partial class frmPatch : Form
    {
        /// <summary>
        /// Scratch query text shared by version_1_0_2 and version_1_0_7; most other methods declare
        /// a local strQry that hides this field.
        /// </summary>
        string strQry;
        /// <summary>
        /// Instance used only for setRelation calls; every other ClsGeneral member used here is
        /// reached statically.
        /// </summary>
        ClsGeneral clsgen = new ClsGeneral();
        public frmPatch()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets the form's title icon on load; any exception is shown in a message box so the form
        /// still opens.
        /// </summary>
        private void frmPatch_Load(object sender, EventArgs e)
        {
            try
            {
                ClsGeneral.showTitleIcon(this);
            }
            catch (Exception err)
            {
                MessageBox.Show("Exception catch here - details  : " + err.ToString());
            }

        }

        /// <summary>
        /// Runs the whole upgrade chain. The version methods catch and report their own exceptions,
        /// so the catch here only sees errors raised outside them, and the completion message still
        /// follows after a version has shown its own error box.
        /// </summary>
        private void btnPatch_Click(object sender, EventArgs e)
        {
            try
            {
                // Clears any exception text left by an earlier run, so the box only ever shows the
                // latest failure.
                RtbMessage.Text = "";
                patch();
                MessageBox.Show("Patch execution completed Successfully", "BIOMETRIC ATTENDANCE", MessageBoxButtons.OK, MessageBoxIcon.Information);

            }
            catch (Exception err)
            {
                // Puts the full exception text, stack trace included, into the read-only box so it
                // can be read or copied.
                RtbMessage.Text = err.ToString();
                MessageBox.Show("Some Problems in Patch execution", "BIOMETRIC ATTENDANCE", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Applies the versions in ascending order, which matters: 1_0_2 links tables that 1_0_1
        /// creates, 1_0_3 alters tables from 1_0_1 and 1_0_2, and later versions replace procedures
        /// that earlier ones created. For any other software type nothing runs, yet the caller
        /// still reports success.
        /// </summary>
        private void patch()
        {
            // Only the school database layout is patched; the enum value is compared as an int
            // because gConnetedSoftwareType holds an int.
            if (ClsGeneral.gConnetedSoftwareType == (int)BioMetrixCore.gEnumSoftware.gSchool)
            {
                // Every run goes through the full chain from the first version, relying on each
                // step being safe to repeat: tables and columns are skipped when present and
                // procedures are dropped and recreated.
                version_1_0_1(ClsConnection.conSchool);
                version_1_0_2(ClsConnection.conSchool, ClsConnection.conReg);
                version_1_0_3(ClsConnection.conSchool, ClsConnection.conReg);
                version_1_0_7(ClsConnection.conSchool, ClsConnection.conReg);
                version_1_0_11(ClsConnection.conSchool, ClsConnection.conReg);
                version_1_0_16(ClsConnection.conSchool, ClsConnection.conReg);
                version_1_0_19(ClsConnection.conSchool, ClsConnection.conReg);
                version_1_0_27(ClsConnection.conSchool);
                version_1_0_31(ClsConnection.conSchool, ClsConnection.conReg);
            }

        }
        /// <summary>
        /// Creates the base tables in the given database: machine configuration, school session
        /// timing and the raw punch buffer. Each table is created only if no user table of that
        /// name exists yet.
        /// </summary>
        private void version_1_0_1(SqlConnection conVal)
        {
            try
            {
                // MachineStatus and MemberType get column defaults, so an INSERT that leaves them
                // out stores N and S.
                string StrQry = " CREATE TABLE BioAttendanceMachineConfig (  MachineId int NOT NULL PRIMARY KEY,  MachineNo int NOT NULL, MachineIP VARCHAR(50) NOT NULL, MachinePort int NOT NULL, AutoConnect CHAR(1) NOT NULL, MachineStatus CHAR(1) NOT NULL default('N'), MemberType CHAR(1) NOT NULL default('S') )";
                createNewTable("BioAttendanceMachineConfig", StrQry, conVal);

                // Session boundaries are stored as VARCHAR(100) text, not time columns; the
                // late/early procedure later converts them with CONVERT(smalldatetime, ..., 103).
                StrQry = " CREATE TABLE BioSchoolSessionSetting (  FNStartTime VARCHAR(100) NOT NULL, FNStartLimit VARCHAR(100) NOT NULL, FNEndTime VARCHAR(100) NOT NULL, FNEndLimit VARCHAR(100) NOT NULL, ANStartTime VARCHAR(100) NOT NULL, ANStartLimit VARCHAR(100) NOT NULL, ANEndTime VARCHAR(100) NOT NULL, ANEndLimit VARCHAR(100) NOT NULL, ReadInterval INT NOT NULL, MinGap INT NOT NULL)";
                createNewTable("BioSchoolSessionSetting", StrQry, conVal);

                // Raw punches per admission id with the punch time as text; version_1_0_3 adds a
                // nullable MachineId column to this table.
                StrQry = " CREATE TABLE BioTMPAttendance (  AdmissionId int NOT NULL,  PunchTime VARCHAR(100) NOT NULL)";
                createNewTable("BioTMPAttendance", StrQry, conVal);



            }
            catch (Exception PEx)
            {
                MessageBox.Show("Exception catch here - details  : " + PEx.ToString());
            }
        }
        /// <summary>
        /// Creates the SMS tables in the registration database and the student attendance tables in
        /// the school database, then installs the first SMS log report procedure. Relations are
        /// added only in the run that creates the table, so repeated runs do not try to add them
        /// again.
        /// </summary>
        private void version_1_0_2(SqlConnection conVal , SqlConnection conReg)
        {
            try
            {
                // Goes to conReg, not conVal; BioSMSSetting and BioSMSFormat live in the
                // registration database while the attendance tables live in the school database.
                strQry = "CREATE TABLE BioSMSSetting (  EnableAutoSMS char(1) NOT NULL default('N'),  EnbleAutoAbsentSMS char(1) NOT NULL default('N'),  EnableAutoInSMS	char(1) NOT NULL default('N'), EnableAutoOutSMS char(1) NOT NULL default('N'), AbsentSMSSendTime varchar(50) NULL )";
                createNewTable("BioSMSSetting", strQry, conReg);
                
               
                strQry = " CREATE TABLE BioSMSFormat ( SMSFormatId int NOT NULL PRIMARY KEY, FormatName varchar(50) NOT NULL, FormatType char(1) NOT NULL, FormatContent varchar(500) NOT NULL )";
                createNewTable("BioSMSFormat", strQry, conReg);

                // Header row per attendance date and division; BioStudentAttendanceDet and
                // BioStudentAbsentDet refer to it through AttendanceId.
                strQry = " CREATE TABLE BioStudentAttendance ( AttendanceId int NOT NULL PRIMARY KEY, MachineId int NOT NULL, DivisionId int NOT NULL, AttDate datetime not null )";
                // createNewTable returns true only when it ran the CREATE. The links to
                // BioAttendanceMachineConfig from version_1_0_1 and to Divisions, which is
                // expected to exist already, are made only then.
                if (createNewTable("BioStudentAttendance", strQry, conVal))
                {
                    clsgen.setRelation("BioStudentAttendance", "BioAttendanceMachineConfig", "MachineId", "MachineId", conVal, "");
                    clsgen.setRelation("BioStudentAttendance", "Divisions", "DivisionID", "DivisionID", conVal, "");
                }

                // Detail row per student per attendance header: check-in and check-out times as
                // text with per-direction SMS flags. CheckOutTime may be null until the student
                // leaves.
                strQry = "CREATE TABLE BioStudentAttendanceDet ( AttendanceId int NOT NULL, AdmissionNo int NOT NULL, CheckInTime varchar(10) NOT NULL, CheckInSMS char(1) NOT NULL, CheckOutTime varchar(10) NULL, CheckOutSMS char(1) NOT NULL , GMobileno varchar(30) NULL )";
                if (createNewTable("BioStudentAttendanceDet", strQry, conVal))
                {
                    clsgen.setRelation("BioStudentAttendanceDet", "BioStudentAttendance", "AttendanceId", "AttendanceId", conVal, "");
                    clsgen.setRelation("BioStudentAttendanceDet", "Students", "AdmissionNo", "AdmissionNo", conVal, "");
                }

                // Students recorded as absent for an attendance header, with a flag saying whether
                // the absence SMS went out.
                strQry = "CREATE TABLE BioStudentAbsentDet ( AttendanceId int NOT NULL, AdmissionNo int NOT NULL, AbsentSMS char(1) NOT NULL , GMobileno varchar(30) NULL )";
                if (createNewTable("BioStudentAbsentDet", strQry, conVal))
                {
                    
                    clsgen.setRelation("BioStudentAbsentDet", "BioStudentAttendance", "AttendanceId", "AttendanceId", conVal, "");
                    clsgen.setRelation("BioStudentAbsentDet", "Students", "AdmissionNo", "AdmissionNo", conVal, "");
                }




                // Creates the first form of SP_Bio_rptSMSLog, which joins the machine through
                // BioStudentAttendance.MachineId. version_1_0_3 drops that column and replaces the
                // procedure right after.
                SP_Bio_rptSMSLog(conVal);
            }
            catch (Exception PEx)
            {
                MessageBox.Show("Exception catch here - details  : " + PEx.ToString());
            }
        }

        /// <summary>
        /// Moves machine tracking from the attendance header to the detail rows, giving check-in
        /// and check-out their own machine columns, then rewrites SP_Bio_rptSMSLog to use them.
        /// </summary>
        private void version_1_0_3(SqlConnection conVal , SqlConnection conReg)
        {
            try
            {


                // Adds MachineId to the punch buffer. The true result, seen only in the run that
                // adds the column, gates the one-time removal of MachineId from
                // BioStudentAttendance.
                if (createNewField(conVal, "BioTMPAttendance", "MachineId", "INT NULL") == true)
                {
                    // The named constraint is dropped before the column because SQL Server refuses
                    // to drop a column that a constraint still references. If no constraint of
                    // this name exists the ALTER throws, and the catch below ends this version
                    // before the column and procedure steps.
                    deleteRelation("BioStudentAttendance", "FK_BioAttendanceMachineConfig_BioStudentAttendance_MachineId_MachineId", conVal);
                    deleteColumn("BioStudentAttendance", "MachineId", conVal);
                }

                // Each new machine column is nullable and is linked to
                // BioAttendanceMachineConfig.MachineId only in the run that adds it.
                if (createNewField(conVal, "BioStudentAttendanceDet", "CheckinMachineId", "INT NULL") == true)
                {
                    clsgen.setRelation("BioStudentAttendanceDet", "BioAttendanceMachineConfig", "CheckinMachineId", "MachineId", conVal, "");
                    
                }

                if (createNewField(conVal, "BioStudentAttendanceDet", "CheckoutMachineId", "INT NULL") == true)
                {
                    clsgen.setRelation("BioStudentAttendanceDet", "BioAttendanceMachineConfig", "CheckoutMachineId", "MachineId", conVal, "");
                }


                // A local StringBuilder that hides the strQry field for the rest of this method.
                StringBuilder strQry = null;
                strQry = new StringBuilder();
                // The procedure builds a SELECT as text and runs it with EXEC, so each filter and
                // the date are spliced into the string as literals.
                strQry.AppendLine("CREATE PROCEDURE[dbo].[SP_Bio_rptSMSLog]");
                strQry.AppendLine("@status VARCHAR(10),");
                strQry.AppendLine("@date DateTime,");
                strQry.AppendLine("@machineId INT=0,");
                strQry.AppendLine("@sectionId INT = 0,");
                strQry.AppendLine("@courseId INT=0,");
                strQry.AppendLine("@divisionId INT = 0");
                strQry.AppendLine("AS BEGIN");
                strQry.AppendLine("DECLARE @StrQry AS VARCHAR(5000)");
                strQry.AppendLine("DECLARE @where VARCHAR(1000)=' '");
                // A machine filter applies to the column that matches @status: CheckinMachineId
                // for IN and CheckoutMachineId for OUT. For Absent no machine condition is added.
                strQry.AppendLine("IF @machineId<>0");
                strQry.AppendLine("BEGIN");
                strQry.AppendLine("IF @status = 'IN'");
                strQry.AppendLine("BEGIN");
                strQry.AppendLine("SET @where += ' AND BioStudentAttendanceDet.CheckinMachineId=' + CONVERT(VARCHAR(20), @machineId)");
                strQry.AppendLine("END");
                strQry.AppendLine("IF @status = 'OUT' ");
                strQry.AppendLine("BEGIN");
                strQry.AppendLine("SET @where += ' AND BioStudentAttendanceDet.CheckoutMachineId=' + CONVERT(VARCHAR(20), @machineId)");
                strQry.AppendLine("END");
                strQry.AppendLine("END");
                // Each non-zero id appends one AND clause to @where, and 0, the default, means no
                // filter. For @sectionId 2 and @divisionId 5 the result is ' AND
                // Courses.SectionID=2 AND BioStudentAttendance.DivisionId=5'.
                strQry.AppendLine("IF @sectionId<>0");
                strQry.AppendLine("BEGIN");
                strQry.AppendLine("SET @where += ' AND Courses.SectionID=' + CONVERT(VARCHAR(20), @sectionId)");
                strQry.AppendLine("END");
                strQry.AppendLine("IF @courseId<>0");
                strQry.AppendLine("BEGIN");
                strQry.AppendLine("SET @where += ' AND Courses.CourseID=' + CONVERT(VARCHAR(20), @courseId)");
                strQry.AppendLine("END");
                strQry.AppendLine("IF @divisionId<>0");
                strQry.AppendLine("BEGIN");
                strQry.AppendLine("SET @where += ' AND BioStudentAttendance.DivisionId=' + CONVERT(VARCHAR(20), @divisionId)");
                strQry.AppendLine("END");
                // IN lists check-in punches: CheckInTime as PunchTime, the CheckInSMS flag and the
                // check-in machine number.
                strQry.AppendLine("IF @status = 'IN'");
                strQry.AppendLine("BEGIN");
                strQry.AppendLine("SET @StrQry= 'SELECT  ROW_NUMBER() OVER(ORDER BY Sections.SlOrder, Courses.CourseOrder, Divisions.SlOrder,AdmissionNoActual ,Students.Name) AS Slno, Students.AdmissionNo AS AdmissionId, Students.AdmissionNoActual AS AdmissionNo, Students.Name, Courses.SectionID, Students.CourseID, Students.DivisionID,");
                strQry.AppendLine("Courses.Description AS CourseName, Divisions.Description AS Divsion, BioStudentAttendanceDet.CheckInTime AS PunchTime,");
                // Doubled quotes inside the T-SQL literal become single quotes in the dynamic
                // query; a Y flag shows as Send and any other value as Not Send.
                strQry.AppendLine("CASE WHEN CheckInSMS = ''Y'' THEN ''Send'' ELSE ''Not Send'' END AS SMSStatus, BioStudentAttendanceDet.GMobileno AS Mobile, BioStudentAttendanceDet.CheckinMachineId, ");
                strQry.AppendLine("BioAttendanceMachineConfig.MachineNo");
                strQry.AppendLine("FROM  BioStudentAttendance INNER JOIN");
                strQry.AppendLine("BioStudentAttendanceDet ON BioStudentAttendance.AttendanceId = BioStudentAttendanceDet.AttendanceId INNER JOIN");
                strQry.AppendLine("Students INNER JOIN");
                strQry.AppendLine("Courses ON Students.CourseID = Courses.CourseID INNER JOIN");
                // Nested join syntax: Students joins Courses and Divisions first, and that group
                // then joins the detail rows on AdmissionNo.
                strQry.AppendLine("Divisions ON Students.DivisionID = Divisions.DivisionID ON BioStudentAttendanceDet.AdmissionNo = Students.AdmissionNo INNER JOIN");
                strQry.AppendLine("Sections ON Courses.SectionID = Sections.SectionID AND Courses.SectionID = Sections.SectionID LEFT OUTER JOIN");
                // LEFT OUTER JOIN keeps punches whose machine id is null or has no configuration
                // row; MachineNo is then null.
                strQry.AppendLine("BioAttendanceMachineConfig ON BioStudentAttendanceDet.CheckinMachineId = BioAttendanceMachineConfig.MachineId");
                // CONVERT style 106 gives day, abbreviated month and four-digit year separated by
                // spaces (11 characters, hence VARCHAR(11)). REPLACE turns the spaces into slashes
                // and QUOTENAME with a quote character wraps the result in single quotes, so it
                // lands in the query as a string literal compared with AttDate.
                strQry.AppendLine("WHERE BioStudentAttendance.AttDate='+  QUOTENAME (REPLACE(CONVERT(VARCHAR(11),@date,106),' ','/'),'''') + @where +");
                strQry.AppendLine("'ORDER BY  Sections.SlOrder, Courses.CourseOrder, Divisions.SlOrder, AdmissionNo, Students.Name'");
                strQry.AppendLine("END");
                // OUT mirrors IN but reads CheckOutTime, CheckOutSMS and the check-out machine.
                strQry.AppendLine("IF @status = 'OUT'");
                strQry.AppendLine("BEGIN ");
                strQry.AppendLine(" SET @StrQry='SELECT  ROW_NUMBER() OVER(ORDER BY Sections.SlOrder, Courses.CourseOrder, Divisions.SlOrder,AdmissionNoActual ,Students.Name) AS Slno,Students.AdmissionNo AS AdmissionId, Students.AdmissionNoActual AS AdmissionNo, Students.Name, Courses.SectionID, Students.CourseID, Students.DivisionID,");
                strQry.AppendLine("Courses.Description AS CourseName, Divisions.Description AS Divsion, BioStudentAttendanceDet.CheckOutTime AS PunchTime, ");
                strQry.AppendLine("CASE WHEN CheckOutSMS = ''Y'' THEN ''Send'' ELSE ''Not Send'' END AS SMSStatus, BioStudentAttendanceDet.GMobileno AS Mobile, BioAttendanceMachineConfig.MachineNo, ");
                strQry.AppendLine("BioStudentAttendanceDet.CheckoutMachineId");
                strQry.AppendLine("FROM   BioStudentAttendance INNER JOIN");
                strQry.AppendLine("BioStudentAttendanceDet ON BioStudentAttendance.AttendanceId = BioStudentAttendanceDet.AttendanceId INNER JOIN");
                strQry.AppendLine("Students INNER JOIN");
                strQry.AppendLine("Courses ON Students.CourseID = Courses.CourseID INNER JOIN");
                strQry.AppendLine("Divisions ON Students.DivisionID = Divisions.DivisionID ON BioStudentAttendanceDet.AdmissionNo = Students.AdmissionNo INNER JOIN");
                strQry.AppendLine("Sections ON Courses.SectionID = Sections.SectionID AND Courses.SectionID = Sections.SectionID LEFT OUTER JOIN");
                strQry.AppendLine("BioAttendanceMachineConfig ON BioStudentAttendanceDet.CheckoutMachineId = BioAttendanceMachineConfig.MachineId");
                strQry.AppendLine("WHERE BioStudentAttendance.AttDate = '+  QUOTENAME (REPLACE(CONVERT(VARCHAR(11),@date,106),' ','/'),'''') + @where +");
                strQry.AppendLine("'ORDER BY Sections.SlOrder, Courses.CourseOrder, Divisions.SlOrder, AdmissionNo, Students.Name'");
                strQry.AppendLine("END");   
                // Absent reads BioStudentAbsentDet and reaches the date through its attendance
                // header; it has no machine column.
                strQry.AppendLine("IF @status = 'Absent'");
                strQry.AppendLine("BEGIN");
                strQry.AppendLine("SET @StrQry='SELECT     ROW_NUMBER() OVER(ORDER BY Sections.SlOrder, Courses.CourseOrder, Divisions.SlOrder,AdmissionNoActual ,Students.Name) AS Slno, Students.AdmissionNo AS AdmissionId,");
                strQry.AppendLine("Students.AdmissionNoActual AS AdmissionNo, Students.Name, Courses.SectionID, Students.CourseID, Students.DivisionID, ");
                strQry.AppendLine("Courses.Description AS CourseName, Divisions.Description AS Divsion, CASE WHEN AbsentSMS = ''Y'' THEN ''Send'' ELSE ''Not Send'' END AS SMSStatus, ");
                strQry.AppendLine("BioStudentAbsentDet.GMobileno AS Mobile");
                strQry.AppendLine("FROM   Students INNER JOIN");
                strQry.AppendLine("Courses ON Students.CourseID = Courses.CourseID INNER JOIN");
                strQry.AppendLine("Divisions ON Students.DivisionID = Divisions.DivisionID INNER JOIN");
                strQry.AppendLine("Sections ON Courses.SectionID = Sections.SectionID AND Courses.SectionID = Sections.SectionID INNER JOIN");
                strQry.AppendLine("BioStudentAbsentDet ON Students.AdmissionNo = BioStudentAbsentDet.AdmissionNo INNER JOIN");
                strQry.AppendLine("BioStudentAttendance ON BioStudentAbsentDet.AttendanceId = BioStudentAttendance.AttendanceId");
                strQry.AppendLine("WHERE BioStudentAttendance.AttDate='+  QUOTENAME (REPLACE(CONVERT(VARCHAR(11),@date,106),' ','/'),'''') + @where +");
                strQry.AppendLine("'ORDER BY Sections.SlOrder, Courses.CourseOrder, Divisions.SlOrder, AdmissionNo, Students.Name'");
                strQry.AppendLine("END");
                // Runs whichever query the @status branch built.
                strQry.AppendLine("EXEC(@StrQry)");
                strQry.AppendLine("END");

                // Drops any existing SP_Bio_rptSMSLog and creates this definition on the school
                // connection.
                createProcedure("[dbo].[SP_Bio_rptSMSLog]", strQry.ToString(), conVal);
            }
            catch (Exception PEx)
            {
                MessageBox.Show("Exception catch here - details  : " + PEx.ToString());
            }
        }

        /// <summary>
        /// Builds the first SP_Bio_rptSMSLog, which joins BioAttendanceMachineConfig through
        /// BioStudentAttendance.MachineId. It has no try block of its own, so failures surface in
        /// the caller's catch.
        /// </summary>
        private void SP_Bio_rptSMSLog(SqlConnection sqlConnection)
        {
            StringBuilder strQry = null;
            strQry = new StringBuilder();
            strQry.AppendLine(" CREATE PROCEDURE[dbo].[SP_Bio_rptSMSLog] ");
            strQry.AppendLine(" @status VARCHAR(10), ");
            strQry.AppendLine("@date DateTime,");
            strQry.AppendLine("@machineId INT=0,");
            strQry.AppendLine(" @sectionId INT = 0,");
            strQry.AppendLine(" @courseId INT=0,");
            strQry.AppendLine("@divisionId INT = 0");
            strQry.AppendLine("AS BEGIN");
            strQry.AppendLine("DECLARE @StrQry AS VARCHAR(5000)");
            strQry.AppendLine("DECLARE @where VARCHAR(1000)=' '");
            // In this form each filter assigns @where with = instead of appending with +=.
            strQry.AppendLine("IF @machineId<>0");
            strQry.AppendLine("BEGIN");
            strQry.AppendLine(" SET @where = ' AND BioStudentAttendance.MachineId=' + CONVERT(VARCHAR(20), @machineId)");
            strQry.AppendLine("END");
            strQry.AppendLine("IF @sectionId<>0");
            strQry.AppendLine("BEGIN");
            strQry.AppendLine("SET @where = ' AND Courses.SectionID=' + CONVERT(VARCHAR(20), @sectionId)");
            strQry.AppendLine("END");
            strQry.AppendLine("IF @courseId<>0");
            strQry.AppendLine("BEGIN");
            strQry.AppendLine("SET @where = ' AND Courses.CourseID=' + CONVERT(VARCHAR(20), @courseId)");
            strQry.AppendLine("END");
            strQry.AppendLine("IF @divisionId<>0");
            strQry.AppendLine("BEGIN");
            strQry.AppendLine("SET @where = ' AND BioStudentAttendance.DivisionId=' + CONVERT(VARCHAR(20), @divisionId)");
            strQry.AppendLine("END");
            // Here the machine is joined with an INNER JOIN through the attendance header, so rows
            // only appear when the header's MachineId has a configuration row.
            strQry.AppendLine("IF @status = 'IN'");
            strQry.AppendLine("BEGIN");
            strQry.AppendLine("SET @StrQry= 'select ROW_NUMBER() OVER(ORDER BY Students.CourseID) AS Slno, AdmissionNoActual as ''AdmissionNo'', '+");
            strQry.AppendLine("'Name, BioAttendanceMachineConfig.MachineNo,Courses.SectionID,Sections.ShortName,Courses.CourseID,BioStudentAttendance.AttDate, ");
            strQry.AppendLine(" Courses.Description As CourseName, Divisions.Description  as ''Divsion'' , CheckInTime as ''PunchTime'', ");
            strQry.AppendLine(" BioStudentAttendance.MachineId,BioStudentAttendance.DivisionId, BioStudentAttendanceDet.GMobileno as ''Mobile'','+ ");
            strQry.AppendLine(" ' case when CheckInSMS=''Y'' then ''Send'' else ''Not Send'' end as ''SMSStatus''  from BioStudentAttendanceDet'+ ");
            strQry.AppendLine(" ' inner join BioStudentAttendance on BioStudentAttendanceDet.AttendanceId=BioStudentAttendance.AttendanceId' + ");
            strQry.AppendLine("' inner join BioAttendanceMachineConfig on BioStudentAttendance.MachineId=BioAttendanceMachineConfig.MachineId' + ");
            strQry.AppendLine("' inner join Students on Students.AdmissionNo=BioStudentAttendanceDet.AdmissionNo' +");
            strQry.AppendLine(" ' inner join Divisions on BioStudentAttendance.DivisionId=Divisions.DivisionID' +");
            strQry.AppendLine(" ' inner join Courses on Students.CourseID=Courses.CourseID' + ");
            // @where is placed after the last join and before the where keyword in the dynamic
            // text.
            strQry.AppendLine(" ' inner join Sections on Courses.SectionID=Sections.SectionID' +  @where + 'where BioStudentAttendance.AttDate='+  QUOTENAME (REPLACE(CONVERT(VARCHAR(11),@date,106),' ','/'),'''')  + ");
            strQry.AppendLine("' ORDER BY Courses.SectionID,Students.CourseID,Students.DivisionID,Students.AdmissionNo,Students.Name' ");
            strQry.AppendLine(" END ");
            strQry.AppendLine("  IF @status = 'OUT' ");
            strQry.AppendLine("  BEGIN ");
            strQry.AppendLine(" SET @StrQry='select ROW_NUMBER() OVER(ORDER BY Students.CourseID) AS Slno, AdmissionNoActual as ''AdmissionNo'','+");
            strQry.AppendLine(" 'Name,BioAttendanceMachineConfig.MachineNo,Courses.SectionID,Sections.ShortName,BioStudentAttendance.AttDate, ");
            strQry.AppendLine(" Courses.CourseID,Courses.Description As CourseName, Divisions.Description  as ''Divsion'' , ");
            strQry.AppendLine(" CheckOutTime as ''PunchTime'',BioStudentAttendance.MachineId,BioStudentAttendance.DivisionId, ");
            strQry.AppendLine(" BioStudentAttendanceDet.GMobileno as ''Mobile'','+ ");
            strQry.AppendLine("  'case when CheckOutSMS=''Y'' then ''Send'' else ''Not Send'' end as ''SMSStatus''  from BioStudentAttendanceDet'+ ");
            strQry.AppendLine("  ' inner join BioStudentAttendance on BioStudentAttendanceDet.AttendanceId=BioStudentAttendance.AttendanceId' + ");
            strQry.AppendLine("  ' inner join BioAttendanceMachineConfig on BioStudentAttendance.MachineId=BioAttendanceMachineConfig.MachineId' + ");
            strQry.AppendLine(" ' inner join Students on Students.AdmissionNo=BioStudentAttendanceDet.AdmissionNo' + ");
            strQry.AppendLine(" ' inner join Divisions on BioStudentAttendance.DivisionId=Divisions.DivisionID' + ");
            strQry.AppendLine(" ' inner join Courses on Students.CourseID=Courses.CourseID' + ");
            strQry.AppendLine(" ' inner join Sections on Courses.SectionID=Sections.SectionID' +  @where  + ' where");
            // For OUT, rows whose CheckOutTime is a single space are left out, and so are rows
            // with a null CheckOutTime, since a comparison with NULL is never true.
            strQry.AppendLine(" BioStudentAttendanceDet.CheckOutTime != '' '' AND BioStudentAttendance.AttDate='+  QUOTENAME (REPLACE(CONVERT(VARCHAR(11),@date,106),' ','/'),'''')  + ");
            strQry.AppendLine("' ORDER BY Courses.SectionID,Students.CourseID,Students.DivisionID,Students.AdmissionNo,Students.Name' ");
            strQry.AppendLine(" END ");
            strQry.AppendLine("IF @status = 'Absent' ");
            strQry.AppendLine(" BEGIN ");
            strQry.AppendLine("SET @StrQry= 'select ROW_NUMBER() OVER(ORDER BY Students.CourseID) AS Slno,AdmissionNoActual as ''AdmissionNo'','+ ");
            strQry.AppendLine(" ' Name,Courses.SectionID,Sections.ShortName,Courses.CourseID,Courses.Description As CourseName, ");
            strQry.AppendLine(" BioStudentAttendance.AttDate,BioAttendanceMachineConfig.MachineNo, ");
            strQry.AppendLine(" Divisions.Description   as ''Divsion'' ,BioStudentAttendance.MachineId, ");
            strQry.AppendLine(" BioStudentAttendance.DivisionId, BioStudentAbsentDet.GMobileno as ''Mobile'', '+ ");
            strQry.AppendLine(" ' case when AbsentSMS=''Y'' then ''Send'' else ''Not Send'' end as ''SMSStatus''  ");
            strQry.AppendLine(" from BioStudentAbsentDet'+ ");
            strQry.AppendLine(" ' inner join BioStudentAttendance on BioStudentAbsentDet.AttendanceId=BioStudentAttendance.AttendanceId' +  ");
            strQry.AppendLine(" ' inner join BioAttendanceMachineConfig on BioStudentAttendance.MachineId=BioAttendanceMachineConfig.MachineId' +  ");
            strQry.AppendLine(" ' inner join Students on Students.AdmissionNo=BioStudentAbsentDet.AdmissionNo' +  ");
            strQry.AppendLine("' inner join Divisions on BioStudentAttendance.DivisionId=Divisions.DivisionID' +  ");
            strQry.AppendLine(" ' inner join Courses on Students.CourseID=Courses.CourseID' +   ");
            strQry.AppendLine(" ' inner join Sections on Courses.SectionID=Sections.SectionID' +  @where  +   ");
            strQry.AppendLine(" 'where BioStudentAttendance.AttDate=' + QUOTENAME (REPLACE(CONVERT(VARCHAR(11),@date,106),' ','/'),'''')  +  ");
            strQry.AppendLine("  ' ORDER BY Courses.SectionID,Students.CourseID,Students.DivisionID,Students.AdmissionNo,Students.Name'   ");
            strQry.AppendLine(" END  ");
            strQry.AppendLine(" EXEC(@StrQry)  ");
            strQry.AppendLine(" END  ");
            // The same drop-and-create helper as every other procedure; whichever version of
            // SP_Bio_rptSMSLog runs last in the chain is the one that stays.
            createProcedure("[dbo].[SP_Bio_rptSMSLog]", strQry.ToString(), sqlConnection);

        }

        /// <summary>
        /// Adds staff attendance: session settings per staff attendance group, read-interval and
        /// punch-gap parameters, staff attendance header, detail and punch-buffer tables, plus
        /// first forms of the staff check-in/out and late/early procedures.
        /// </summary>
        private void version_1_0_7(SqlConnection conVal,SqlConnection conReg)
        {
            try
            {
                strQry = " CREATE TABLE BioStaffSessionSetting (  FNStartTime VARCHAR(100) NOT NULL, FNStartLimit VARCHAR(100) NOT NULL, FNEndTime VARCHAR(100) NOT NULL, FNEndLimit VARCHAR(100) NOT NULL, ANStartTime VARCHAR(100) NOT NULL, ANStartLimit VARCHAR(100) NOT NULL, ANEndTime VARCHAR(100) NOT NULL, ANEndLimit VARCHAR(100) NOT NULL, StaffAttendanceGroupId INT NOT NULL)";

                // Session limits are kept per StaffAttendanceGroupId and linked to
                // StaffAttendanceGroup only when the table is first created.
                if (createNewTable("BioStaffSessionSetting", strQry, conVal) == true)
                {
                    clsgen.setRelation("BioStaffSessionSetting", "StaffAttendanceGroup", "StaffAttendanceGroupId", "StaffAttendanceGroupId", conVal, "");
                }

                // These Params rows get their values only on first insert; later runs update the
                // description, access and group fields but keep whatever SValue is stored.
                ParameterNewEntry("BIOMETRIC-STAFF-READ-INTERVAL", "10", "staff read service interval", "U", "BIOMETRIC");
                ParameterNewEntry("BIOMETRIC-STAFF-MIN-GAP-CONSECUTIVE", "2", "minimum gap between consecutive punch for staff ", "U", "BIOMETRIC");

                // Staff attendance header per date; unlike the student header it carries no
                // division.
                strQry = " CREATE TABLE BioStaffAttendanceMaster(  AttendanceId int PRIMARY KEY,  AttDate datetime NOT NULL) ";

                createNewTable("BioStaffAttendanceMaster", strQry, conVal);
                // Staff detail rows carry their own check-in and check-out machine ids from the
                // start, and both are nullable.
                strQry = " CREATE TABLE BioStaffAttendanceDet(  AttendanceId int NOT NULL,  StaffId int NOT NULL,  CheckInTime varchar(10) NOT NULL,  CheckOutTime varchar(10) NULL,  CheckinMachineId int NULL,  CheckoutMachineId int NULL) ";

                if (createNewTable("BioStaffAttendanceDet", strQry, conVal) == true)
                {
                    clsgen.setRelation("BioStaffAttendanceDet", "Staffs", "StaffId", "StaffID", conVal, "");
                    clsgen.setRelation("BioStaffAttendanceDet", "BioStaffAttendanceMaster", "AttendanceId", "AttendanceId", conVal, "");
                }

                // Punch buffer for staff, with the machine recorded for each punch.
                strQry = " CREATE TABLE BioTMPStaffAttendance (  StaffId int NOT NULL,  PunchTime VARCHAR(100) NOT NULL,  MachineId int NOT NULL)";
                createNewTable("BioTMPStaffAttendance", strQry, conVal);
                // Both procedures are created with drop-and-create; SP_StaffCheckin_CheckoutReport
                // is replaced again by version_1_0_16 and version_1_0_19.
                SP_StaffCheckin_CheckoutReport(conVal);
                SP_Bio_rptLateComingEarlyComing(conVal);
            }
            catch (Exception PEx)
            {
                MessageBox.Show("Exception catch here - details  : " + PEx.ToString());
            }
        }
        /// <summary>
        /// Installs the first student check-in/check-out report procedure on the school connection.
        /// </summary>
        private void version_1_0_11(SqlConnection conVal, SqlConnection conReg)
        {
            try
            {
                // This definition has no section or machine joins; version_1_0_16 replaces it in
                // the same patch run.
                SP_StudentCheckin_CheckoutReport(conVal);
            }
            catch (Exception PEx)
            {
                MessageBox.Show("Exception catch here - details  : " + PEx.ToString());
            }
        }
        private void version_1_0_16(SqlConnection conVal,SqlConnection conReg)
        {
            try
            {
                StringBuilder strQry = null;
                strQry = new StringBuilder();
                strQry.AppendLine("CREATE PROCEDURE[dbo].[sp_StudentCheckin_CheckoutReport] ");
                strQry.AppendLine("(@date DateTime,");
                strQry.AppendLine("@SectionId int=0,");
                strQry.AppendLine("@CourseId int=0,");
                strQry.AppendLine("@DivisionId int=0 )");
                strQry.AppendLine("AS");
                strQry.AppendLine("BEGIN");
                strQry.AppendLine("DECLARE @StrQry AS VARCHAR(5000)");
                strQry.AppendLine("DECLARE @where VARCHAR(1000)=' '");
                // The appended text has no leading space, so the separation from the previous
                // clause comes from the single space @where starts with and from the other
                // clauses' trailing digits.
                strQry.AppendLine("IF @SectionId<>0");
                strQry.AppendLine("BEGIN");
                strQry.AppendLine("SET @where +='AND Courses.SectionID ='+CONVERT(VARCHAR(20),@SectionId)");
                strQry.AppendLine("END");
                strQry.AppendLine("IF @CourseId<>0");
                strQry.AppendLine("BEGIN");
                strQry.AppendLine("SET @where +='AND Students.CourseID ='+CONVERT(VARCHAR(20),@CourseId)");
                strQry.AppendLine("END");
                strQry.AppendLine("IF @DivisionId<>0");
                strQry.AppendLine("BEGIN");
                strQry.AppendLine("SET @where +='AND Students.DivisionID ='+CONVERT(VARCHAR(20),@DivisionId)");
                strQry.AppendLine("END");
                strQry.AppendLine("BEGIN");
                strQry.AppendLine("set @StrQry ='SELECT        Divisions.Description AS Division, Students.AdmissionNo, Students.AdmissionNoActual, Students.ClassNo, Students.Name, BioStudentAttendance.AttDate,");
                strQry.AppendLine("BioStudentAttendance.AttendanceId, BioStudentAttendanceDet.CheckInTime AS Checkin, BioStudentAttendanceDet.CheckOutTime AS CheckOut,");
                strQry.AppendLine("BioAttendanceMachineConfig.MachineNo AS CheckinMachine, BioAttendanceCheckMachineConfig.MachineNo AS CheckoutMachine, Sections.SlOrder,");
                strQry.AppendLine("Courses.CourseOrder, Divisions.SlOrder AS DivisionOrder");
                strQry.AppendLine("FROM BioStudentAttendance INNER JOIN");
                strQry.AppendLine("BioStudentAttendanceDet ON BioStudentAttendance.AttendanceId = BioStudentAttendanceDet.AttendanceId INNER JOIN");
                strQry.AppendLine("Students ON BioStudentAttendanceDet.AdmissionNo = Students.AdmissionNo INNER JOIN");
                strQry.AppendLine("Divisions ON Students.DivisionID = Divisions.DivisionID INNER JOIN");
                // Courses is reached through Divisions.CourseID here rather than
                // Students.CourseID; the repeated equality condition selects the same rows as a
                // single one.
                strQry.AppendLine("Courses ON Divisions.CourseID = Courses.CourseID AND Divisions.CourseID = Courses.CourseID INNER JOIN");
                strQry.AppendLine("Sections ON Courses.SectionID = Sections.SectionID AND Courses.SectionID = Sections.SectionID LEFT OUTER JOIN");
                strQry.AppendLine("BioAttendanceMachineConfig ON BioStudentAttendanceDet.CheckinMachineId = BioAttendanceMachineConfig.MachineId LEFT OUTER JOIN");
                // BioAttendanceMachineConfig is joined twice, the second time under an alias, so
                // check-in and check-out machine numbers can come from different rows.
                strQry.AppendLine("BioAttendanceMachineConfig AS BioAttendanceCheckMachineConfig ON");
                strQry.AppendLine("BioStudentAttendanceDet.CheckoutMachineId = BioAttendanceCheckMachineConfig.MachineId");
                // The date goes in as the quoted day/month/year literal, as in the SMS log
                // procedure, and the filters follow it.
                strQry.AppendLine("WHERE BioStudentAttendance.AttDate='+ QUOTENAME (REPLACE(CONVERT(VARCHAR(11),@date,106),' ','/'),'''')  + @where +");
                strQry.AppendLine("'ORDER BY   Sections.SlOrder,Courses.CourseOrder,DivisionOrder,ClassNo,Name'");
                strQry.AppendLine("END");
                strQry.AppendLine("EXEC(@StrQry)");
                strQry.AppendLine("END");
                strQry.AppendLine("");
                createProcedure("[dbo].[sp_StudentCheckin_CheckoutReport]", strQry.ToString(), conVal);

                strQry = new StringBuilder();
                // Staff report, second form: @interval decides whether a check-out is shown, and
                // @Type picks which machine column @machineId filters.
                strQry.AppendLine("CREATE PROCEDURE[dbo].[SP_StaffCheckin_CheckoutReport] ");
                strQry.AppendLine("(@date DateTime,");
                strQry.AppendLine("@interval int,");
                strQry.AppendLine("@SectionId int=0,");
                strQry.AppendLine("@GroupId int=0,");
                strQry.AppendLine("@machineId int=0,");
                strQry.AppendLine("@Type VARCHAR(10))");
                strQry.AppendLine("AS");
                strQry.AppendLine("BEGIN");
                strQry.AppendLine("DECLARE @StrQry AS VARCHAR(5000)");
                strQry.AppendLine("DECLARE @where VARCHAR(1000)=' '");
                strQry.AppendLine("IF @sectionId<>0");
                strQry.AppendLine("BEGIN");
                strQry.AppendLine("SET @where +='AND Staffs.SectionID ='+CONVERT(VARCHAR(20),@sectionId)");
                strQry.AppendLine("END");
                strQry.AppendLine("IF @GroupId<>0");
                strQry.AppendLine("BEGIN");
                strQry.AppendLine("SET @where += ' AND StaffAttendanceGroup.StaffAttendanceGroupId =' + CONVERT(VARCHAR(20), @GroupId)");
                strQry.AppendLine("END");
                // With @Type All both machines must match. For @machineId 3 this appends ' AND (
                // BioAttendanceMachineConfig.MachineId =3 AND
                // BioAttendanceCheckoutMachineConfig.MachineId =3)'.
                strQry.AppendLine("IF @machineId<>0 AND  @Type='All'");
                strQry.AppendLine("BEGIN");
                strQry.AppendLine("SET @where += ' AND ( BioAttendanceMachineConfig.MachineId =' + CONVERT(VARCHAR(20),@machineId)+ ' AND BioAttendanceCheckoutMachineConfig.MachineId =' + CONVERT(VARCHAR(20), @machineId) + ')'");
                strQry.AppendLine("END");
                // CheckIn and Checkout filter a single machine column; a @Type other than All,
                // CheckIn or Checkout adds no machine filter.
                strQry.AppendLine("IF  @machineId<>0 AND @Type='CheckIn'");
                strQry.AppendLine("BEGIN");
                strQry.AppendLine("SET @where += ' AND BioAttendanceMachineConfig.MachineId =' + CONVERT(VARCHAR(20),@machineId)");
                strQry.AppendLine("END");
                strQry.AppendLine("IF  @machineId<>0 AND @Type='Checkout'");
                strQry.AppendLine("BEGIN");
                strQry.AppendLine("SET @where += ' AND BioAttendanceCheckoutMachineConfig.MachineId =' + CONVERT(VARCHAR(20),@machineId)");
                strQry.AppendLine("END");
                strQry.AppendLine("");
                strQry.AppendLine("set @StrQry ='SELECT Staffs.StaffID, Staffs.Name, StaffAttendanceGroup.AttendanceGroup,BioStaffAttendanceDet.CheckInTime,");
                // A check-out is shown only if it comes more than @interval minutes after
                // check-in, otherwise NULL. With @interval 10, a check-in at 09:00 and a check-out
                // at 09:05 give DATEDIFF 5, so CheckOutTime and CheckoutMachine are NULL; a
                // check-out at 09:30 gives 30 and is shown.
                strQry.AppendLine("CASE WHEN DATEDIFF(MINUTE,BioStaffAttendanceDet.CheckInTime, BioStaffAttendanceDet.CheckOutTime)>' + CONVERT(VARCHAR(20), @interval)+' THEN BioStaffAttendanceDet.CheckOutTime ELSE NULL END AS CheckOutTime,");
                strQry.AppendLine("BioAttendanceMachineConfig.MachineNo AS CheckinMachine,");
                strQry.AppendLine("CASE WHEN DATEDIFF(MINUTE,BioStaffAttendanceDet.CheckInTime, BioStaffAttendanceDet.CheckOutTime)>' + CONVERT(VARCHAR(20), @interval)+' THEN BioAttendanceCheckoutMachineConfig.MachineNo ELSE NULL END AS CheckoutMachine");
                strQry.AppendLine("FROM  BioStaffAttendanceMaster INNER JOIN");
                strQry.AppendLine("BioStaffAttendanceDet ON BioStaffAttendanceMaster.AttendanceId = BioStaffAttendanceDet.AttendanceId INNER JOIN");
                // Nested join: Staffs joins its group details and group first, and that group
                // joins the detail rows on StaffId, so staff with no attendance group membership
                // drop out.
                strQry.AppendLine("Staffs INNER JOIN");
                strQry.AppendLine("StaffAttendanceGroupDetails ON Staffs.StaffID = StaffAttendanceGroupDetails.StaffID INNER JOIN");
                strQry.AppendLine("StaffAttendanceGroup ON StaffAttendanceGroupDetails.StaffAttendanceGroupId = StaffAttendanceGroup.StaffAttendanceGroupId ON ");
                strQry.AppendLine("BioStaffAttendanceDet.StaffId = StaffAttendanceGroupDetails.StaffID LEFT OUTER JOIN");
                // Both machine tables are LEFT OUTER joins, so rows with a null or unknown machine
                // id still appear with null machine numbers.
                strQry.AppendLine("BioAttendanceMachineConfig AS BioAttendanceCheckoutMachineConfig ON ");
                strQry.AppendLine("BioStaffAttendanceDet.CheckoutMachineId = BioAttendanceCheckoutMachineConfig.MachineId LEFT OUTER JOIN");
                strQry.AppendLine("BioAttendanceMachineConfig ON BioStaffAttendanceDet.CheckinMachineId = BioAttendanceMachineConfig.MachineId");
                strQry.AppendLine("WHERE   BioStaffAttendanceMaster.AttDate =' + QUOTENAME (REPLACE(CONVERT(VARCHAR(11),@date,106),' ','/'),'''')  + @where + ");
                // Ordered by the group's GroupOrder, then by StaffOrder within the group.
                strQry.AppendLine("'ORDER BY StaffAttendanceGroup.GroupOrder, StaffAttendanceGroupDetails.StaffOrder'");
                strQry.AppendLine("EXEC(@StrQry)");
                strQry.AppendLine("END");
                createProcedure("[dbo].[SP_StaffCheckin_CheckoutReport]", strQry.ToString(), conVal);
            }
            catch (Exception PEx)
            {
                MessageBox.Show("Exception catch here - details  : " + PEx.ToString());
            }

        }
        /// <summary>
        /// Upserts one row of the Params table, always on the registration connection: inserts all
        /// five fields when Skey is missing, otherwise updates ForWhat, SAccess and Description by
        /// Skey. SValue is written only on insert, so a value already stored survives repeated
        /// patch runs.
        /// </summary>
        private void ParameterNewEntry(string Skey, string Svalue, string Description, string Saccess,string forWhat)
        {
            // A parameterised lookup; any returned row means the key exists.
            SqlCommand cmdVal = new SqlCommand("SELECT Skey FROM Params WHERE Skey=@Skey", ClsConnection.conReg);
            cmdVal.Parameters.AddWithValue("@Skey", Skey);
            DataTable TempTable = new DataTable();
            SqlDataAdapter sqlAdapter = new SqlDataAdapter(cmdVal);
            sqlAdapter.Fill(TempTable);
            sqlAdapter.Dispose();
            // Zero rows means the key is new, so all columns are inserted including the default
            // value.
            if (TempTable.Rows.Count == 0)
            {
                cmdVal = new SqlCommand("INSERT INTO Params(Skey, SValue, Description, SAccess,ForWhat) VALUES(@Skey,@SValue,@Description,@SAccess,@ForWhat)", ClsConnection.conReg);
                cmdVal.Parameters.AddWithValue("@Skey", Skey);
                cmdVal.Parameters.AddWithValue("@SValue", Svalue);
                cmdVal.Parameters.AddWithValue("@Description", Description);
                cmdVal.Parameters.AddWithValue("@SAccess", Saccess);
                cmdVal.Parameters.AddWithValue("@ForWhat", forWhat);
                cmdVal.ExecuteNonQuery();
            }
            else
            {
                // An existing key keeps its stored SValue; only descriptive fields are refreshed.
                cmdVal = new SqlCommand(" UPDATE Params SET forWhat=@ForWhat,SAccess = @SAccess,Description = @Description WHERE Skey=@Skey", ClsConnection.conReg);
                cmdVal.Parameters.AddWithValue("@ForWhat", forWhat);
                cmdVal.Parameters.AddWithValue("@SAccess", Saccess);
                cmdVal.Parameters.AddWithValue("@Description", Description);
                cmdVal.Parameters.AddWithValue("@Skey", Skey);
                cmdVal.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// Replaces a stored procedure: if an object of this name exists as a SQL (P) or CLR (PC)
        /// procedure it is dropped, then createStatement runs. Both steps run on cn, and a failure
        /// in the CREATE after the DROP leaves no procedure of that name.
        /// </summary>
        private void createProcedure(string procedureName, string createStatement, SqlConnection cn)
        {
            DataTable TempTable = new DataTable();
            // OBJECT_ID takes the name as a string, here built from procedureName through
            // ClsProject.strSQL; any returned row means the procedure exists.
            TempTable = ClsConnection.getDataTable(" SELECT 1 FROM sysobjects WHERE id = OBJECT_ID(" + ClsProject.strSQL(procedureName) + ") AND type in (N'P', N'PC') ", cn);
            if (TempTable.Rows.Count > 0)
            {
                // procedureName is spliced in as written, so callers pass the bracketed two-part
                // name.
                ExecuteSqlQuery("DROP PROCEDURE " + procedureName, cn);
            }

            // CREATE PROCEDURE must be the only statement in its batch, which is why the drop runs
            // as a separate command first.
            ExecuteSqlQuery(createStatement, cn);
        }


        /// <summary>
        /// Runs one statement with no result. ExecuteNonQuery throws when the connection is not
        /// open, and nothing here opens it.
        /// </summary>
        void ExecuteSqlQuery(string sqlQry, SqlConnection conVal)
        {
            SqlCommand cmdVal = new SqlCommand
            {
                CommandText = sqlQry,
                Connection = conVal
            };
            cmdVal.ExecuteNonQuery();
        }


        /// <summary>
        /// Creates a user table only when sysobjects has no user table (type U) of that name, and
        /// returns true only when it ran the CREATE. Callers use that result to add relations
        /// exactly once.
        /// </summary>
        private bool createNewTable(string tableName, string createTableQry, SqlConnection conVal)
        {
            SqlCommand cmdVal = new SqlCommand();
            SqlDataAdapter sqlAdapter = new SqlDataAdapter();
            DataSet tempDataSet = new DataSet();
            // The name is bound as a parameter, while createTableQry itself is run as given.
            cmdVal = new SqlCommand("SELECT 1 From sysobjects WHERE TYPE = 'U' AND NAME=@tableName", conVal);
            cmdVal.Parameters.AddWithValue("@tableName", tableName);
            sqlAdapter = new SqlDataAdapter(cmdVal);
            sqlAdapter.Fill(tempDataSet);
            sqlAdapter.Dispose();
            // A SELECT always yields one result table, so Tables[0] exists even when no row
            // matches.
            if (tempDataSet.Tables[0].Rows.Count == 0)
            {
                ExecuteSqlQuery(createTableQry, conVal);
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Adds a column when INFORMATION_SCHEMA has no column of that name on that table,
        /// returning true only when it added one. fieldSize -1 means the type string is used as is;
        /// otherwise the size is appended in parentheses.
        /// </summary>
        private bool createNewField(SqlConnection conVal, string tableName, string FieldName, string fieldType, int fieldSize = -1)
        {
            string strQry = null;
            DataTable chkTable = new DataTable();
            // Table and column names are compared through ClsGeneral.strSQL in the WHERE clause.
            strQry = "SELECT COLUMN_NAME from INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = " + ClsGeneral.strSQL(tableName) + " AND COLUMN_NAME = " + ClsGeneral.strSQL(FieldName);
            // The existence check always runs on ClsConnection.conSchool, whatever conVal is
            // passed for the ALTER.
            chkTable = ClsGeneral.getDataTable(strQry, ClsConnection.conSchool, null);
            if (chkTable.Rows.Count == 0)
            {
                // For example ("X", "Code", "VARCHAR", 20) builds "ALTER TABLE X ADD  Code
                // VARCHAR(20)", while the default size builds "ALTER TABLE X ADD  Code VARCHAR".
                if (fieldSize == -1)
                {
                    strQry = "ALTER TABLE " + tableName + " ADD  " + FieldName + " " + fieldType;
                }
                else
                {
                    strQry = "ALTER TABLE " + tableName + " ADD  " + FieldName + " " + fieldType + "(" + fieldSize + ")";
                }
                ExecuteSqlQuery(strQry, conVal);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Drops a named constraint with no existence check, so a missing constraint makes the
        /// ALTER throw to the caller.
        /// </summary>
        private void deleteRelation(string tableName, string relName, SqlConnection conVal)
        {
            string strQry = null;
            strQry = "ALTER TABLE " + tableName + " DROP CONSTRAINT " + relName;
            ExecuteSqlQuery(strQry, conVal);
        }

        /// <summary>
        /// Drops a column only when sysobjects and syscolumns show that column on a user table of
        /// that name; otherwise it does nothing.
        /// </summary>
        private void deleteColumn(string tableName, string FieldName, SqlConnection conVal)
        {
            SqlCommand cmdVal = new SqlCommand();
            SqlDataAdapter sqlAdapter = new SqlDataAdapter();
            DataSet tempDataSet = new DataSet();
            string strQry = "";
            // Names are bound as parameters for the check; the later ALTER splices them into the
            // text.
            cmdVal = new SqlCommand("SELECT 1 FROM sysobjects INNER JOIN " + " sysColumnS ON sysobjects.Id = sysColumnS.Id " + " WHERE sysobjects.NAME = @tableName AND " + " sysColumns.Name = @fieldName AND " + " sysobjects.Type = 'U' ", conVal);
            cmdVal.Parameters.AddWithValue("@tableName", tableName);
            cmdVal.Parameters.AddWithValue("@fieldName", FieldName);
            sqlAdapter = new SqlDataAdapter(cmdVal);
            sqlAdapter.Fill(tempDataSet);
            sqlAdapter.Dispose();
            if (tempDataSet.Tables[0].Rows.Count > 0)
            {
                strQry = " ALTER TABLE " + tableName + " DROP COLUMN " + FieldName;
                ExecuteSqlQuery(strQry, conVal);
            }
        }

        private void SP_StaffCheckin_CheckoutReport(SqlConnection sqlConnection)
        {
            StringBuilder strQry = null;
            strQry = new StringBuilder();
            strQry.AppendLine("CREATE PROCEDURE[dbo].[SP_StaffCheckin_CheckoutReport] ");
            strQry.AppendLine("(@date DateTime,");
            strQry.AppendLine("@interval int,");
            strQry.AppendLine("@SectionId int=0,");
            strQry.AppendLine("@GroupId int=0,");
            strQry.AppendLine("@machineId int=0)");
            strQry.AppendLine("AS");
            strQry.AppendLine("BEGIN");
            strQry.AppendLine("DECLARE @StrQry AS VARCHAR(5000)");
            strQry.AppendLine("DECLARE @where VARCHAR(1000)=' '");
            strQry.AppendLine("IF @sectionId<>0");
            strQry.AppendLine("BEGIN");
            strQry.AppendLine("SET @where +='AND Staffs.SectionID ='+CONVERT(VARCHAR(20),@sectionId)");
            strQry.AppendLine("END");
            strQry.AppendLine("IF @GroupId<>0");
            strQry.AppendLine("BEGIN");
            strQry.AppendLine("SET @where += ' AND StaffAttendanceGroup.StaffAttendanceGroupId =' + CONVERT(VARCHAR(20), @GroupId)");
            strQry.AppendLine("END");
            // A non-zero @machineId adds both conditions, so only rows checked in and out on that
            // same machine match.
            strQry.AppendLine("IF @machineId<>0");
            strQry.AppendLine("BEGIN");
            strQry.AppendLine("SET @where += ' AND BioStaffAttendanceDet.CheckinMachineId =' + CONVERT(VARCHAR(20),@machineId)");
            strQry.AppendLine("END");
            strQry.AppendLine("IF @machineId<>0");
            strQry.AppendLine("BEGIN");
            strQry.AppendLine("SET @where += ' AND BioStaffAttendanceDet.CheckoutMachineId =' + CONVERT(VARCHAR(20), @machineId)");
            strQry.AppendLine("END");
            // The check-out is shown only when it is more than @interval minutes after check-in,
            // otherwise NULL.
            strQry.AppendLine("set @StrQry ='SELECT Staffs.StaffID, Staffs.Name, StaffAttendanceGroup.AttendanceGroup,BioStaffAttendanceDet.CheckInTime,CASE WHEN DATEDIFF(MINUTE,BioStaffAttendanceDet.CheckInTime, BioStaffAttendanceDet.CheckOutTime)>' + CONVERT(VARCHAR(20), @interval)+' THEN BioStaffAttendanceDet.CheckOutTime ELSE NULL END AS CheckOutTime");
            strQry.AppendLine("FROM Staffs INNER JOIN");
            strQry.AppendLine("StaffAttendanceGroupDetails ON Staffs.StaffID = StaffAttendanceGroupDetails.StaffID INNER JOIN");
            strQry.AppendLine("StaffAttendanceGroup ON StaffAttendanceGroupDetails.StaffAttendanceGroupId = StaffAttendanceGroup.StaffAttendanceGroupId INNER JOIN");
            strQry.AppendLine("BioStaffAttendanceDet ON Staffs.StaffID = BioStaffAttendanceDet.StaffId INNER JOIN");
            strQry.AppendLine("BioStaffAttendanceMaster ON BioStaffAttendanceDet.AttendanceId = BioStaffAttendanceMaster.AttendanceId");
            // No ORDER BY in this form; the date literal is built as in the other procedures.
            strQry.AppendLine("WHERE   BioStaffAttendanceMaster.AttDate =' + QUOTENAME (REPLACE(CONVERT(VARCHAR(11),@date,106),' ','/'),'''')  + @where");
            strQry.AppendLine("EXEC(@StrQry)");
            strQry.AppendLine("END");
            createProcedure("[dbo].[SP_StaffCheckin_CheckoutReport]", strQry.ToString(), sqlConnection);
        }

        /// <summary>
        /// Builds a report of late arrivals and early departures per staff member, date and
        /// session. A forenoon subquery and an afternoon subquery compare punch times with the
        /// group's session settings, and an outer query joins Staffs and Sections, filters the date
        /// range and staff, and keeps the rows the requested option allows.
        /// </summary>
        private void SP_Bio_rptLateComingEarlyComing(SqlConnection sqlConnection)
        {
            StringBuilder strQry = null;
            strQry = new StringBuilder();
            strQry.AppendLine("CREATE PROCEDURE[dbo].[SP_Bio_rptLateComingEarlyComing] ");
            strQry.AppendLine("@SectionId INT=0,");
            strQry.AppendLine("@GroupId INT=0,");
            strQry.AppendLine("@Session INT=0,");
            strQry.AppendLine("@StaffId INT=0,");
            strQry.AppendLine("@FromDate DATETIME,");
            strQry.AppendLine("@ToDate DATETIME,");
            strQry.AppendLine("@Interval INT,");
            strQry.AppendLine("@Option INT=0");
            strQry.AppendLine("AS");
            strQry.AppendLine("BEGIN");
            strQry.AppendLine("DECLARE @strQry AS VARCHAR(5000)");
            strQry.AppendLine("DECLARE @strQryFN AS VARCHAR(2000)");
            strQry.AppendLine("DECLARE @strQryAN AS VARCHAR(2000)");
            // @where starts as '1=1', so each filter can be appended as ' AND ...' and the WHERE
            // is valid even when no filter is set.
            strQry.AppendLine("DECLARE @where AS VARCHAR(1000)='1=1'");
            strQry.AppendLine("SET NOCOUNT ON;");
            strQry.AppendLine("IF @GroupId<>0");
            strQry.AppendLine("BEGIN");
            strQry.AppendLine("SET @where=@where + ' AND BioStaffSessionSetting.StaffAttendanceGroupId=' + CONVERT(VARCHAR(20),@GroupId)");
            strQry.AppendLine("END");
            // The outer SELECT opens a derived table A; the session subqueries and the closing ')
            // A' are appended after it.
            strQry.AppendLine("SET @strQry = 'SELECT A.StaffId,Name,A.AttDate,A.Late,A.Early,A.Sessions FROM ('");

            strQry.AppendLine("SET @strQryFN= 'SELECT StaffAttendanceGroupDetails.StaffId,BioStaffAttendanceMaster.AttDate,");
            // Late is the check-in time when it falls after FNStartLimit and before FNEndTime,
            // otherwise NULL. Text values are converted with style 103; for instance a check-in of
            // 09:40 against a start limit of 09:15 and an end time of 12:30 is late.
            strQry.AppendLine("CASE WHEN convert(smalldatetime ,CheckInTime, 103)>convert(smalldatetime ,FNStartLimit, 103) AND convert(smalldatetime ,CheckInTime, 103)<convert(smalldatetime ,FNEndTime, 103) THEN CheckInTime END AS Late,");
            // A check-out counts only when it is more than @Interval minutes after check-in. It is
            // then Early if it falls between FNStartLimit and FNEndLimit. With @Interval 10, an
            // in-time of 09:00 and an out-time of 11:50 give 170 minutes, so 11:50 before a 12:30
            // end limit is Early.
            strQry.AppendLine("CASE WHEN convert(smalldatetime ,CASE WHEN (DATEDIFF(MINUTE, CheckInTime, CheckOutTime))>' + CONVERT(VARCHAR(20),@Interval) +'  THEN CheckOutTime END, 103)<convert(smalldatetime ,FNEndLimit, 103) AND convert(smalldatetime ,CASE WHEN (DATEDIFF(MINUTE, CheckInTime, CheckOutTime))>' + CONVERT(VARCHAR(20),@Interval) +'  THEN CheckOutTime END, 103)>convert(smalldatetime ,FNStartLimit, 103) THEN CheckOutTime END AS Early,");
            strQry.AppendLine(" ''ForeNoon'' AS Sessions");
            strQry.AppendLine("FROM  StaffAttendanceGroupDetails ");
            strQry.AppendLine("INNER JOIN BioStaffSessionSetting ON StaffAttendanceGroupDetails.StaffAttendanceGroupId =BioStaffSessionSetting.StaffAttendanceGroupId ");
            strQry.AppendLine("INNER JOIN BioStaffAttendanceDet ON StaffAttendanceGroupDetails.StaffID =BioStaffAttendanceDet.StaffId ");
            strQry.AppendLine("INNER JOIN BioStaffAttendanceMaster ON BioStaffAttendanceDet.AttendanceId =BioStaffAttendanceMaster.AttendanceId ");
            strQry.AppendLine("WHERE ' + @where");

            // The same tests against the afternoon limits, labelled AfterNoon.
            strQry.AppendLine("SET @strQryAN = 'SELECT StaffAttendanceGroupDetails.StaffId,BioStaffAttendanceMaster.AttDate,");
            strQry.AppendLine("CASE WHEN convert(smalldatetime ,CheckInTime, 103)>convert(smalldatetime ,ANStartLimit, 103) AND convert(smalldatetime ,CheckInTime, 103)<convert(smalldatetime ,ANEndTime, 103) THEN CheckInTime END AS Late,");
            strQry.AppendLine("CASE WHEN convert(smalldatetime ,CASE WHEN (DATEDIFF(MINUTE, CheckInTime, CheckOutTime))>' + CONVERT(VARCHAR(20),@Interval) + '  THEN CheckOutTime END, 103)<convert(smalldatetime ,ANEndLimit, 103) AND convert(smalldatetime ,CASE WHEN (DATEDIFF(MINUTE, CheckInTime, CheckOutTime))>' + CONVERT(VARCHAR(20),@Interval) + '  THEN CheckOutTime END, 103)>convert(smalldatetime ,ANStartLimit, 103) THEN CheckOutTime END AS Early,");
            strQry.AppendLine("''AfterNoon'' AS Sessions");
            strQry.AppendLine("FROM  StaffAttendanceGroupDetails ");
            strQry.AppendLine("INNER JOIN BioStaffSessionSetting ON StaffAttendanceGroupDetails.StaffAttendanceGroupId =BioStaffSessionSetting.StaffAttendanceGroupId ");
            strQry.AppendLine("INNER JOIN BioStaffAttendanceDet ON StaffAttendanceGroupDetails.StaffID =BioStaffAttendanceDet.StaffId ");
            strQry.AppendLine("INNER JOIN BioStaffAttendanceMaster ON BioStaffAttendanceDet.AttendanceId =BioStaffAttendanceMaster.AttendanceId");
            strQry.AppendLine("WHERE ' + @where ");

            // @Session 0 combines both sessions with UNION, 2 keeps forenoon only and 3 afternoon
            // only.
            strQry.AppendLine("IF @Session=0");
            strQry.AppendLine("BEGIN");
            strQry.AppendLine("SET @strQry =@strQry + @strQryFN + ' UNION ' + @strQryAN");
            strQry.AppendLine("END");
            strQry.AppendLine("ELSE IF @Session =2");
            strQry.AppendLine("BEGIN");
            strQry.AppendLine("SET @strQry =@strQry + @strQryFN ");
            strQry.AppendLine("END");
            strQry.AppendLine("ELSE IF @Session =3");
            strQry.AppendLine("BEGIN");
            strQry.AppendLine("SET @strQry =@strQry + @strQryAN ");
            strQry.AppendLine("END");
            // The derived table is closed and joined to Staffs and Sections, so SectionID can be
            // filtered after the session subqueries.
            strQry.AppendLine("SET @strQry=@strQry + ') A ");
            strQry.AppendLine("INNER JOIN Staffs ON A.StaffID =Staffs.StaffID ");
            strQry.AppendLine("INNER JOIN Sections ON Staffs.SectionID =Sections.SectionID ");
            // Both ends of the range use the same quoted day/month/year literal, and BETWEEN
            // includes both dates.
            strQry.AppendLine("WHERE A.AttDate BETWEEN ' + QUOTENAME (REPLACE(CONVERT(VARCHAR(20),@FromDate,106),' ','/'),'''') + ' AND ' + QUOTENAME (REPLACE(CONVERT(VARCHAR(20),@ToDate,106),' ','/'),'''')");

            // Staff and section filters are applied to the outer query, while the group filter was
            // applied inside each session subquery.
            strQry.AppendLine("IF @StaffId<>0");
            strQry.AppendLine("BEGIN");
            strQry.AppendLine("SET @strQry=@strQry + ' AND A.StaffID =' + CONVERT(VARCHAR(20),@StaffId)");
            strQry.AppendLine("END");

            strQry.AppendLine("IF @SectionId<>0");
            strQry.AppendLine("BEGIN");
            strQry.AppendLine("SET @strQry=@strQry + ' AND Staffs.SectionID=' + CONVERT(VARCHAR(20),@SectionId)");
            strQry.AppendLine("END");

            // @Option 1 keeps late rows, 2 keeps early rows and any other value keeps rows with
            // either.
            strQry.AppendLine("IF @Option=1");
            strQry.AppendLine("BEGIN");
            strQry.AppendLine("SET @strQry=@strQry + ' AND A.Late IS NOT NULL '");
            strQry.AppendLine("END");
            strQry.AppendLine("ELSE IF @Option=2");
            strQry.AppendLine("BEGIN");
            strQry.AppendLine("SET @strQry=@strQry + 'AND A.Early IS NOT NULL '");
            strQry.AppendLine("END");
            strQry.AppendLine("ELSE");
            strQry.AppendLine("BEGIN");
            strQry.AppendLine("SET @strQry=@strQry + ' AND (A.Late IS NOT NULL OR A.Early IS NOT NULL) '");
            strQry.AppendLine("END");

            // Sessions DESC puts ForeNoon before AfterNoon within each date because F sorts after
            // A.
            strQry.AppendLine("SET @strQry=@strQry+ ' ORDER BY AttDate,Sessions DESC'");
            strQry.AppendLine("EXEC(@strQry)");
            strQry.AppendLine("END");

            createProcedure("[dbo].[SP_Bio_rptLateComingEarlyComing]", strQry.ToString(), sqlConnection);
        }

        /// <summary>
        /// First student check-in/out report: times per student for one date with section, course
        /// and division filters, no machine columns, ordered by section, course and division ids.
        /// </summary>
        private void SP_StudentCheckin_CheckoutReport(SqlConnection sqlConnection)
        {
            StringBuilder strQry = null;
            strQry = new StringBuilder();
            strQry.AppendLine("CREATE PROCEDURE[dbo].[sp_StudentCheckin_CheckoutReport] ");
            strQry.AppendLine("(@date DateTime,");
            strQry.AppendLine("@SectionId int=0,");
            strQry.AppendLine("@CourseId int=0,");
            strQry.AppendLine("@DivisionId int=0 )");
            strQry.AppendLine("AS");
            strQry.AppendLine("BEGIN");
            strQry.AppendLine("DECLARE @StrQry AS VARCHAR(5000)");
            strQry.AppendLine("DECLARE @where VARCHAR(1000)=' '");
            strQry.AppendLine("IF @SectionId<>0");
            strQry.AppendLine("BEGIN");
            strQry.AppendLine("SET @where +='AND Courses.SectionID ='+CONVERT(VARCHAR(20),@SectionId)");
            strQry.AppendLine("END");
            strQry.AppendLine("IF @CourseId<>0");
            strQry.AppendLine("BEGIN");
            strQry.AppendLine("SET @where +='AND Students.CourseID ='+CONVERT(VARCHAR(20),@CourseId)");
            strQry.AppendLine("END");
            strQry.AppendLine("IF @DivisionId<>0");
            strQry.AppendLine("BEGIN");
            strQry.AppendLine("SET @where +='AND Students.DivisionID ='+CONVERT(VARCHAR(20),@DivisionId)");
            strQry.AppendLine("END");
            strQry.AppendLine("BEGIN");
            strQry.AppendLine("set @StrQry ='SELECT  Courses.SectionID,Students.CourseID, Students.DivisionID, Divisions.Description AS Division, Students.AdmissionNo, Students.AdmissionNoActual, Students.ClassNo, Students.Name, ");
            strQry.AppendLine("BioStudentAttendance.AttDate, BioStudentAttendance.AttendanceId, BioStudentAttendanceDet.CheckInTime AS Checkin, BioStudentAttendanceDet.CheckOutTime AS CheckOut");
            strQry.AppendLine("FROM  BioStudentAttendance INNER JOIN");
            strQry.AppendLine("BioStudentAttendanceDet ON BioStudentAttendance.AttendanceId = BioStudentAttendanceDet.AttendanceId INNER JOIN");
            strQry.AppendLine("Students ON BioStudentAttendanceDet.AdmissionNo = Students.AdmissionNo INNER JOIN");
            strQry.AppendLine("Divisions ON Students.DivisionID = Divisions.DivisionID INNER JOIN");
            // Courses is reached through Divisions.CourseID; the doubled equality condition
            // matches the same rows as a single one.
            strQry.AppendLine("Courses ON Divisions.CourseID = Courses.CourseID AND Divisions.CourseID = Courses.CourseID");
            strQry.AppendLine("WHERE BioStudentAttendance.AttDate='+ QUOTENAME (REPLACE(CONVERT(VARCHAR(11),@date,106),' ','/'),'''')  + @where +");
            strQry.AppendLine("'order by  Courses.SectionID,Students.CourseID, Students.DivisionID'");
            strQry.AppendLine("END");
            strQry.AppendLine("EXEC(@StrQry)");
            strQry.AppendLine("END");
            strQry.AppendLine("");
            createProcedure("[dbo].[sp_StudentCheckin_CheckoutReport]", strQry.ToString(), sqlConnection);

        }

        private void version_1_0_19(SqlConnection conVal,SqlConnection conReg)
        {
            try
            {
                StringBuilder strQry = null;
                strQry = new StringBuilder();
                // Same student report text as version_1_0_16; recreating it leaves that definition
                // in place after this step.
                strQry.AppendLine("CREATE PROCEDURE[dbo].[sp_StudentCheckin_CheckoutReport] ");
                strQry.AppendLine("(@date DateTime,");
                strQry.AppendLine("@SectionId int=0,");
                strQry.AppendLine("@CourseId int=0,");
                strQry.AppendLine("@DivisionId int=0 )");
                strQry.AppendLine("AS");
                strQry.AppendLine("BEGIN");
                strQry.AppendLine("DECLARE @StrQry AS VARCHAR(5000)");
                strQry.AppendLine("DECLARE @where VARCHAR(1000)=' '");
                strQry.AppendLine("IF @SectionId<>0");
                strQry.AppendLine("BEGIN");
                strQry.AppendLine("SET @where +='AND Courses.SectionID ='+CONVERT(VARCHAR(20),@SectionId)");
                strQry.AppendLine("END");
                strQry.AppendLine("IF @CourseId<>0");
                strQry.AppendLine("BEGIN");
                strQry.AppendLine("SET @where +='AND Students.CourseID ='+CONVERT(VARCHAR(20),@CourseId)");
                strQry.AppendLine("END");
                strQry.AppendLine("IF @DivisionId<>0");
                strQry.AppendLine("BEGIN");
                strQry.AppendLine("SET @where +='AND Students.DivisionID ='+CONVERT(VARCHAR(20),@DivisionId)");
                strQry.AppendLine("END");
                strQry.AppendLine("BEGIN");
                strQry.AppendLine("set @StrQry ='SELECT        Divisions.Description AS Division, Students.AdmissionNo, Students.AdmissionNoActual, Students.ClassNo, Students.Name, BioStudentAttendance.AttDate,");
                strQry.AppendLine("BioStudentAttendance.AttendanceId, BioStudentAttendanceDet.CheckInTime AS Checkin, BioStudentAttendanceDet.CheckOutTime AS CheckOut,");
                strQry.AppendLine("BioAttendanceMachineConfig.MachineNo AS CheckinMachine, BioAttendanceCheckMachineConfig.MachineNo AS CheckoutMachine, Sections.SlOrder,");
                strQry.AppendLine("Courses.CourseOrder, Divisions.SlOrder AS DivisionOrder");
                strQry.AppendLine("FROM BioStudentAttendance INNER JOIN");
                strQry.AppendLine("BioStudentAttendanceDet ON BioStudentAttendance.AttendanceId = BioStudentAttendanceDet.AttendanceId INNER JOIN");
                strQry.AppendLine("Students ON BioStudentAttendanceDet.AdmissionNo = Students.AdmissionNo INNER JOIN");
                strQry.AppendLine("Divisions ON Students.DivisionID = Divisions.DivisionID INNER JOIN");
                strQry.AppendLine("Courses ON Divisions.CourseID = Courses.CourseID AND Divisions.CourseID = Courses.CourseID INNER JOIN");
                strQry.AppendLine("Sections ON Courses.SectionID = Sections.SectionID AND Courses.SectionID = Sections.SectionID LEFT OUTER JOIN");
                strQry.AppendLine("BioAttendanceMachineConfig ON BioStudentAttendanceDet.CheckinMachineId = BioAttendanceMachineConfig.MachineId LEFT OUTER JOIN");
                strQry.AppendLine("BioAttendanceMachineConfig AS BioAttendanceCheckMachineConfig ON");
                strQry.AppendLine("BioStudentAttendanceDet.CheckoutMachineId = BioAttendanceCheckMachineConfig.MachineId");
                strQry.AppendLine("WHERE BioStudentAttendance.AttDate='+ QUOTENAME (REPLACE(CONVERT(VARCHAR(11),@date,106),' ','/'),'''')  + @where +");
                strQry.AppendLine("'ORDER BY   Sections.SlOrder,Courses.CourseOrder,DivisionOrder,ClassNo,Name'");
                strQry.AppendLine("END");
                strQry.AppendLine("EXEC(@StrQry)");
                strQry.AppendLine("END");
                strQry.AppendLine("");
                createProcedure("[dbo].[sp_StudentCheckin_CheckoutReport]", strQry.ToString(), conVal);

                // Staff report, final form in the chain: the parameters of the second form plus
                // @fromDate.
                strQry = new StringBuilder();
                strQry.AppendLine("CREATE PROCEDURE[dbo].[SP_StaffCheckin_CheckoutReport] ");
                strQry.AppendLine("(@date DateTime,");
                // @fromDate is the start of the range and @date its end; both are required because
                // neither has a default.
                strQry.AppendLine("@fromDate DateTime,");
                strQry.AppendLine("@interval int,");
                strQry.AppendLine("@SectionId int=0,");
                strQry.AppendLine("@GroupId int=0,");
                strQry.AppendLine("@machineId int=0,");
                strQry.AppendLine("@Type VARCHAR(10))");
                strQry.AppendLine("AS");
                strQry.AppendLine("BEGIN");
                strQry.AppendLine("DECLARE @StrQry AS VARCHAR(5000)");
                strQry.AppendLine("DECLARE @where VARCHAR(1000)=' '");
                strQry.AppendLine("IF @sectionId<>0");
                strQry.AppendLine("BEGIN");
                strQry.AppendLine("SET @where +='AND Staffs.SectionID ='+CONVERT(VARCHAR(20),@sectionId)");
                strQry.AppendLine("END");
                strQry.AppendLine("IF @GroupId<>0");
                strQry.AppendLine("BEGIN");
                strQry.AppendLine("SET @where += ' AND StaffAttendanceGroup.StaffAttendanceGroupId =' + CONVERT(VARCHAR(20), @GroupId)");
                strQry.AppendLine("END");
                strQry.AppendLine("IF @machineId<>0 AND  @Type='All'");
                strQry.AppendLine("BEGIN");
                strQry.AppendLine("SET @where += ' AND ( BioAttendanceMachineConfig.MachineId =' + CONVERT(VARCHAR(20),@machineId)+ ' AND BioAttendanceCheckoutMachineConfig.MachineId =' + CONVERT(VARCHAR(20), @machineId) + ')'");
                strQry.AppendLine("END");
                strQry.AppendLine("IF  @machineId<>0 AND @Type='CheckIn'");
                strQry.AppendLine("BEGIN");
                strQry.AppendLine("SET @where += ' AND BioAttendanceMachineConfig.MachineId =' + CONVERT(VARCHAR(20),@machineId)");
                strQry.AppendLine("END");
                strQry.AppendLine("IF  @machineId<>0 AND @Type='Checkout'");
                strQry.AppendLine("BEGIN");
                strQry.AppendLine("SET @where += ' AND BioAttendanceCheckoutMachineConfig.MachineId =' + CONVERT(VARCHAR(20),@machineId)");
                strQry.AppendLine("END");
                strQry.AppendLine("");
                strQry.AppendLine("set @StrQry ='SELECT Staffs.StaffID, Staffs.Name, StaffAttendanceGroup.AttendanceGroup,BioStaffAttendanceMaster.AttDate,BioStaffAttendanceDet.CheckInTime,");
                strQry.AppendLine("CASE WHEN DATEDIFF(MINUTE,BioStaffAttendanceDet.CheckInTime, BioStaffAttendanceDet.CheckOutTime)>' + CONVERT(VARCHAR(20), @interval)+' THEN BioStaffAttendanceDet.CheckOutTime ELSE NULL END AS CheckOutTime,");
                strQry.AppendLine("BioAttendanceMachineConfig.MachineNo AS CheckinMachine,");
                strQry.AppendLine("CASE WHEN DATEDIFF(MINUTE,BioStaffAttendanceDet.CheckInTime, BioStaffAttendanceDet.CheckOutTime)>' + CONVERT(VARCHAR(20), @interval)+' THEN BioAttendanceCheckoutMachineConfig.MachineNo ELSE NULL END AS CheckoutMachine");
                strQry.AppendLine("FROM  BioStaffAttendanceMaster INNER JOIN");
                strQry.AppendLine("BioStaffAttendanceDet ON BioStaffAttendanceMaster.AttendanceId = BioStaffAttendanceDet.AttendanceId INNER JOIN");
                strQry.AppendLine("Staffs INNER JOIN");
                strQry.AppendLine("StaffAttendanceGroupDetails ON Staffs.StaffID = StaffAttendanceGroupDetails.StaffID INNER JOIN");
                strQry.AppendLine("StaffAttendanceGroup ON StaffAttendanceGroupDetails.StaffAttendanceGroupId = StaffAttendanceGroup.StaffAttendanceGroupId ON ");
                strQry.AppendLine("BioStaffAttendanceDet.StaffId = StaffAttendanceGroupDetails.StaffID LEFT OUTER JOIN");
                strQry.AppendLine("BioAttendanceMachineConfig AS BioAttendanceCheckoutMachineConfig ON ");
                strQry.AppendLine("BioStaffAttendanceDet.CheckoutMachineId = BioAttendanceCheckoutMachineConfig.MachineId LEFT OUTER JOIN");
                strQry.AppendLine("BioAttendanceMachineConfig ON BioStaffAttendanceDet.CheckinMachineId = BioAttendanceMachineConfig.MachineId");
                // BETWEEN includes both ends, so a single day is reported when @fromDate equals
                // @date.
                strQry.AppendLine("WHERE BioStaffAttendanceMaster.AttDate BETWEEN ' + QUOTENAME (REPLACE(CONVERT(VARCHAR(11),@fromDate,106),' ','/'),'''') +' and ' + QUOTENAME (REPLACE(CONVERT(VARCHAR(11),@date,106),' ','/'),'''')  + @where + ");
                strQry.AppendLine("'ORDER BY StaffAttendanceGroup.GroupOrder, StaffAttendanceGroupDetails.StaffOrder'");
                strQry.AppendLine("EXEC(@StrQry)");
                strQry.AppendLine("END");
                createProcedure("[dbo].[SP_StaffCheckin_CheckoutReport]", strQry.ToString(), conVal);
            }
            catch (Exception PEx)
            {
                MessageBox.Show("Exception catch here - details  : " + PEx.ToString());
            }

        }
        /// <summary>
        /// Changes BioStudentAttendance.AttDate to the date type, dropping the time part, on
        /// ClsConnection.conSchool rather than the conVal argument.
        /// </summary>
        private void version_1_0_27(SqlConnection conVal)
        {
            try
            {
                // ModifyFileldType has its own try block, so an error here is reported there and
                // this catch does not see it.
                ModifyFileldType(ClsConnection.conSchool, "BioStudentAttendance", "AttDate", "date NOT NULL");
            }
            catch (Exception PEx)
            {
                MessageBox.Show("Exception catch here - details  : " + PEx.ToString());
            }
        }
        /// <summary>
        /// Adds the parameter that says whether students and staff share the same machines,
        /// inserted as FALSE on first run and left at its stored value afterwards.
        /// </summary>
        private void version_1_0_31(SqlConnection conVal,SqlConnection conReg)
        {
            try
            {
                ParameterNewEntry("BOTH_STUDENTS_AND_STAFFS_USE_SAME_MACHINE","FALSE","Both Students and Staffs use Same Machine", "U", "BIOMETRIC");
            }
            catch (Exception PEx)
            {
                MessageBox.Show("Exception catch here - details  : " + PEx.ToString());
            }
        }
        /// <summary>
        /// Runs ALTER COLUMN to set the column's type and nullability. A probe SELECT confirms the
        /// table and column can be queried first, and errors are shown in a message box instead of
        /// going to the caller.
        /// </summary>
        private void ModifyFileldType(SqlConnection conVal, string tableName, string FieldName, string fieldType)
        {
            try
            {
                DataTable chkTable = new DataTable();
                string strQry = "";
                // WHERE 1=2 matches no rows, so the probe returns only the column layout.
                strQry = "SELECT " + FieldName + " FROM " + tableName + " WHERE 1=2";
                chkTable = ClsGeneral.getDataTable(strQry, conVal, null);
                // Since the probe returns no rows, this branch is taken whenever getDataTable
                // returns normally, so the ALTER text is built on every run.
                if (chkTable.Rows.Count == 0)
                {
                    strQry = "ALTER TABLE " + tableName + " ALTER Column " + FieldName + " " + fieldType;
                }
                // Re-running the ALTER with the same type on later patch runs leaves the column as
                // it is.
                ExecuteSqlQuery(strQry, conVal);
            }
            catch (Exception PEx)
            {
                MessageBox.Show("Exception catch here - details  : " + PEx.ToString());
            }
        }
    }
}
