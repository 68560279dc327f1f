/*
 * Main MDI window of the attendance application. On load it reads the school's name details from
 * the database, builds the title and status bar, and makes sure a local data folder exists. It
 * then enables or disables menus based on the user's power id, the student and staff flags, and
 * whether the main Windows service is running. Most menu items open one child form each, and
 * isFormOpened reuses an already open instance found by its Name. Start and Stop drive the main
 * service through ServiceController, polling its status, and then switch the menus to the same
 * running or stopped layout that the load-time check uses. Every database query shares the
 * ClsConnection.conReg connection and reads globals in ClsGeneral that must be filled before this
 * form loads.
 */
#region

using System;
using System.Configuration;
using System.Web;
using System.Windows.Forms;
using System.IO;
using System.ServiceProcess;
using Biometric.Class;
using Biometric.Forms.SMS.Reports;

#endregion

namespace Biometric.Forms
{
    public partial class MDIBioMetric : Form
    {
        /// <summary>
        /// Counter for the captions of blank windows from ShowNewForm; because it is
        /// post-incremented, the first window is captioned "Window 0".
        /// </summary>
        private int childFormNumber = 0;
        /// <summary>
        /// Field initializers run before the constructor body, so ClsGeneral.getReadServiceName and
        /// getStaffReadServiceName are called whenever this form is constructed.
        /// </summary>
        System.ServiceProcess.ServiceController controllerRead = new System.ServiceProcess.ServiceController(Biometric.Class.ClsGeneral.getReadServiceName());
        System.ServiceProcess.ServiceController controllerStaffRead = new System.ServiceProcess.ServiceController(Biometric.Class.ClsGeneral.getStaffReadServiceName());
        #region Constructor

        public MDIBioMetric()
        {
            InitializeComponent();
        }

        #endregion
        #region User Implemented methodes

        private void ShowNewForm(object sender, EventArgs e)
        {
            // Creates a new empty MDI child on every call, with no reuse check, unlike the menu
            // handlers below.
            var childForm = new Form();
            childForm.MdiParent = this;
            childForm.Text = "Window " + childFormNumber++;
            childForm.Show();
        }

        private void OpenFile(object sender, EventArgs e)
        {
            var openFileDialog = new OpenFileDialog();
            // SpecialFolder.Personal resolves to the current user's Documents folder; the filter
            // lists text files first, so they are the default choice.
            openFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            openFileDialog.Filter = "Text Files (*.txt)|*.txt|All Files (*.*)|*.*";
            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                string FileName = openFileDialog.FileName;
            }
        }
        /// <summary>
        /// method to find whether form already there in child mdi or not.
        /// </summary>
        /// /// <param name="FormName">The form to find whether it is already open in mdi or not .</param>
        /// 
        /// <return >is Form already opened or not .</return>
        /// 
        public bool isFormOpened(string FormName)
        {
            // Application.OpenForms includes this parent and every open child, and the match is on
            // the Name property rather than the type, so the string a handler passes must equal
            // the child form's Name or a second copy will be opened.
            foreach (Form ChildForm in Application.OpenForms)
            {
                // Make sure this Form instance is not the MDI Parent
                if ((ChildForm.Name != this.Name) && (ChildForm.Name == FormName))
                {
                    // Brings the existing instance to the front so a repeated menu click focuses
                    // it instead of opening a duplicate; only the first matching form is
                    // activated.
                    ChildForm.Activate();
                    return true;
                }
            }
            return false;
        }
        private void SaveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var saveFileDialog = new SaveFileDialog();
            saveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            saveFileDialog.Filter = "Text Files (*.txt)|*.txt|All Files (*.*)|*.*";
            if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                string FileName = saveFileDialog.FileName;
            }
        }
        #endregion

        /// <summary>
        /// Order matters here: initForm loads the school details and fills the title and status
        /// strip before DisableorEnable queries permissions and the service state.
        /// </summary>
        private void MDIBioMetric_Load(object sender, EventArgs e)
        {
            Class.ClsGeneral.showTitleIcon(this);
            initForm();
            DisableorEnable();
        }
        private void initForm()
        {
            Class.ClsGeneral.showTitleIcon(this);
            // Must run before the title is built, because the title reads the gCompanyFirstName,
            // gCompanyMiddleName and gPlace globals that this call sets.
            SchoolinFo();

            // Optional appSettings key; when it is missing the indexer returns null and the else
            // branch uses only the base folder.
            string installationName = ConfigurationManager.AppSettings["InstallationName"];

            if (installationName != null)
            {
                // Example: with Text "BIO METRIC" and InstallationName "North", the title becomes
                // "BIO METRIC   - North   [First Middle Place]", built from the three globals
                // separated by single spaces.
                this.Text = this.Text+"   - " + installationName + "   [" + Class.ClsGeneral.gCompanyFirstName + " " + Class.ClsGeneral.gCompanyMiddleName + " " + Class.ClsGeneral.gPlace + "]"; ;

                // Creates a per-installation folder under a fixed path on drive C;
                // Directory.CreateDirectory also creates any missing parent folders.
                if (!Directory.Exists("C:\\LORRATRA\\BioMetric\\" + installationName))
                    Directory.CreateDirectory("C:\\LORRATRA\\BioMetric\\" + installationName);
            }
            else
            {
                this.Text = this.Text + "   [" + Class.ClsGeneral.gCompanyFirstName + " " + Class.ClsGeneral.gCompanyMiddleName + " " + Class.ClsGeneral.gPlace + "]"; ;

                if (!Directory.Exists("C:\\LORRATRA\\BioMetric\\"))
                    Directory.CreateDirectory("C:\\LORRATRA\\BioMetric\\");
            }
            // The transaction date global is shown as it is, without any formatting.
            stripDate.Text = Class.ClsGeneral.gTranDate;
           
            // ProductVersion is taken from the assembly's version attributes.
            stripVersion.Text = Application.ProductVersion.ToString();
            stripUs.Text = "Example Systems [P] Ltd., Sampletown. Ph: 000 0000000, 0000000, 0000000";
        }

        void SchoolinFo()
        {
            // Reads only the first row of School; when the table has no rows, the three globals
            // keep whatever values they already had. Each column is passed through
            // ClsGeneral.decrypt before it is stored.
            var cmdComp = new System.Data.SqlClient.SqlCommand("Select FirstName, SecondName, Place from School", Biometric.Class.ClsConnection.conReg);
            System.Data.SqlClient.SqlDataReader rsComp = cmdComp.ExecuteReader();
            if (rsComp.Read())
            {
               Class.ClsGeneral.gCompanyFirstName = ClsGeneral.decrypt(rsComp.GetValue(0).ToString());
                Class.ClsGeneral.gCompanyMiddleName = ClsGeneral.decrypt(rsComp.GetValue(1).ToString());
                Class.ClsGeneral.gPlace = ClsGeneral.decrypt(rsComp.GetValue(2).ToString());
            }
            // The reader must be closed because later queries reuse conReg, and a SqlConnection
            // allows only one open reader at a time unless multiple active result sets are
            // enabled.
            rsComp.Close();
        }

        /// <summary>
        /// Three paths decide the menus. A non-administrator gets rights from UserOption rows. An
        /// administrator on the server machine gets menus set by the main service's state. An
        /// administrator elsewhere gets only reports and SMS. The student and staff flags are
        /// compared as the exact strings "TRUE" and "FALSE", so any other value leaves the affected
        /// items in their previous state.
        /// </summary>
        private void DisableorEnable()
        {
            // Non-administrator path: every top menu and both Export items are locked first, then
            // reports and manual reading are reopened one by one from the user's rights.
            if (isNotAdministratorPowerId(Biometric.Class.ClsGeneral.gLoginUserId))
            {
                mnuStart.Enabled = false;
                mnuStop.Enabled = false;
                mnuMaster.Enabled = false;
                mnuSessionSettings.Enabled = false;
                mnuEntry.Enabled = false;
                mnuSMS.Enabled = false;
                mnuSystemAdmin.Enabled = false;
                mnuExportStaff.Enabled = false;
                mnuExportStudent.Enabled = false;

                // Records whether any manual-read item was granted, because the Entries parent
                // must be enabled for its drop-down items to be reachable.
                bool blnEntryEnable = false;

                if (isEnableDisable("mnuBioReports"))
                {
                    // When both flags are "TRUE", only the Report parent is set, which leaves both
                    // submenus at their designer default of enabled.
                    if (ClsGeneral.gIsStudent == "TRUE" && ClsGeneral.gIsStaff == "TRUE")
                    {
                        mnuReport.Enabled = true;
                    }
                    else if (ClsGeneral.gIsStudent == "TRUE" && ClsGeneral.gIsStaff == "FALSE")
                    {
                        mnuReport.Enabled = true;
                        mnuStudentreport.Enabled = true;
                        mnuStaffReport.Enabled = false;
                    }
                    else if (ClsGeneral.gIsStudent == "FALSE" && ClsGeneral.gIsStaff == "TRUE")
                    {
                        mnuReport.Enabled = true;
                        mnuStudentreport.Enabled = false;
                        mnuStaffReport.Enabled = true;
                    }
                }
                else
                {
                    mnuReport.Enabled = false;
                }

                // Manual reading is offered only when gIsServer is set; otherwise the whole
                // Entries menu stays disabled.
                if (Biometric.Class.ClsGeneral.gIsServer)
                {
                    if (isEnableDisable("mnuBioManualReadingStudent"))
                    {
                        mnuManualReadStudent.Enabled = true;
                        blnEntryEnable = true;
                    }
                    else
                    {
                        mnuManualReadStudent.Enabled = false;
                    }
                    if (isEnableDisable("mnuBioManualReadingStaff"))
                    {
                        mnuManualReadStaff.Enabled = true;
                        blnEntryEnable = true;
                    }
                    else
                    {
                        mnuManualReadStaff.Enabled = false;
                    }

                    // Example: a user granted mnuBioManualReadingStaff but not
                    // mnuBioManualReadingStudent gets Entries enabled with only the staff item
                    // active, while the Export items stay disabled from the earlier lock.
                    if (blnEntryEnable == true)
                    {
                        mnuEntry.Enabled = true;
                    }
                    else
                    {
                        mnuEntry.Enabled = false;
                    }
                   
                   
                }
                else
                {
                    mnuEntry.Enabled = false;
                }


            }
            else
            {

                if (Biometric.Class.ClsGeneral.gIsServer)
                {
                    // Administrator on the server: the main service's current status picks the
                    // layout, and while the service is Running only Stop remains enabled.
                    ServiceController controllerMain = new System.ServiceProcess.ServiceController(Biometric.Class.ClsGeneral.getMainServiceName());
                    if (controllerMain.Status == ServiceControllerStatus.Running)
                    {
                        mnuStart.Enabled = false;
                        mnuStop.Enabled = true;

                        mnuMaster.Enabled = false;
                        mnuSessionSettings.Enabled = false;
                        mnuEntry.Enabled = false;
                        mnuSMS.Enabled = false;
                        mnuReport.Enabled = false;
                        mnuSystemAdmin.Enabled = false;
                    }
                    else
                    {
                        mnuStart.Enabled = true;
                        mnuStop.Enabled = false;

                        mnuMaster.Enabled = true;
                        mnuSessionSettings.Enabled = true;
                        mnuEntry.Enabled = true;
                         mnuSMS.Enabled = true;
                        mnuReport.Enabled = true;
                        mnuSystemAdmin.Enabled = true;

                        // Student-only setup: student items are on, and staff items and System
                        // Settings are off; SMS depends on an active row in SMSPackUserDetails.
                        if (ClsGeneral.gIsStudent == "TRUE" && ClsGeneral.gIsStaff == "FALSE")
                        {

                            mnuSessionStudent.Enabled = true;
                            mnuExportStudent.Enabled = true;
                            mnuManualReadStudent.Enabled = true;
                            if (this.isSMSinSchool())
                            {
                                mnuSMS.Enabled = true;
                            }
                            else
                            {
                                mnuSMS.Enabled = false;
                            }
                            mnuStudentreport.Enabled = true;



                            mnuSessionStaff.Enabled = false;
                            mnuExportStaff.Enabled = false;
                            mnuManualReadStaff.Enabled = false;
                            mnuStaffReport.Enabled = false;
                            mnuStaffSystemSettings.Enabled = false;
                        }
                        else if (ClsGeneral.gIsStudent == "FALSE" && ClsGeneral.gIsStaff == "TRUE")
                        {
                            mnuSessionStudent.Enabled = false;
                            mnuExportStudent.Enabled = false;
                            mnuManualReadStudent.Enabled = false;
                            mnuSMS.Enabled = false;
                            mnuStudentreport.Enabled = false;


                            mnuSessionStaff.Enabled = true;
                            mnuExportStaff.Enabled = true;
                            mnuManualReadStaff.Enabled = true;
                            mnuStaffReport.Enabled = true;
                            mnuStaffSystemSettings.Enabled = true;
                        }
                         // This check runs after the flag branches and sets mnuSMS in every case,
                         // so the staff-only branch's disabled SMS is overridden whenever an
                         // active SMS pack exists.
                         if (this.isSMSinSchool())
                        {
                            mnuSMS.Enabled = true;
                        }
                        else
                        {
                            mnuSMS.Enabled = false;
                        }


                    }
                }
                else
                {
                    // Administrator on a client machine: service control, masters, session
                    // settings and entries are off, reports follow the flags as in the
                    // non-administrator path, and System Admin is always off.
                    mnuStart.Enabled = false;
                    mnuStop.Enabled = false;

                    mnuMaster.Enabled = false;
                    mnuSessionSettings.Enabled = false;
                    mnuEntry.Enabled = false;
                    if (this.isSMSinSchool())
                    {
                        mnuSMS.Enabled = true;
                    }
                    else
                    {
                        mnuSMS.Enabled = false;
                    }
                   
                    if (ClsGeneral.gIsStudent == "TRUE" && ClsGeneral.gIsStaff == "TRUE")
                    {
                        mnuReport.Enabled = true;
                    }
                    else if (ClsGeneral.gIsStudent == "TRUE" && ClsGeneral.gIsStaff == "FALSE")
                    {
                        mnuReport.Enabled = true;
                        mnuStudentreport.Enabled = true;
                        mnuStaffReport.Enabled = false;
                    }
                    else if (ClsGeneral.gIsStudent == "FALSE" && ClsGeneral.gIsStaff == "TRUE")
                    {
                        mnuReport.Enabled = true;
                        mnuStudentreport.Enabled = false;
                        mnuStaffReport.Enabled = true;
                    }
                    mnuSystemAdmin.Enabled = false;
                }
            }

            
        }

        /// <summary>
        /// Returns true when at least one active row exists in SMSPackUserDetails, since SELECT 1
        /// only tests for existence; the reader is closed on both branches so conReg is free for
        /// the next query.
        /// </summary>
        private bool isSMSinSchool()
        {
            System.Data.SqlClient.SqlCommand cmdParent = new System.Data.SqlClient.SqlCommand("SELECT 1 FROM SMSPackUserDetails WHERE IsActive = 1 ", Biometric.Class.ClsConnection.conReg);

            System.Data.SqlClient.SqlDataReader rsParent = cmdParent.ExecuteReader();
            if (rsParent.Read())
            {
                rsParent.Close();
                return true;
            }
            else
            {
                rsParent.Close();
                return false;
            }
        }

        /// <summary>
        /// Each menu handler follows the same pattern: look for an open child by Name and, only if
        /// none is found, create one, attach it as an MDI child and show it.
        /// </summary>
        private void mnuMachine_Click(object sender, EventArgs e)
        {
            if (isFormOpened("frmAttendanceConfig") == false)
            {
                var childForm = new frmAttendanceConfig();
                // Form.ActiveForm is the application's currently active top-level form, not
                // necessarily this instance, and it becomes the child's MDI parent.
                childForm.MdiParent = ActiveForm;
                childForm.Show();
            }
        }

        private void mnuSessionStudent_Click(object sender, EventArgs e)
        {
            if (isFormOpened("frmSession") == false)
            {
                var childForm = new frmSession();
                childForm.MdiParent = ActiveForm;
                childForm.Show();
            }
        }

        private void mnuSessionStaff_Click(object sender, EventArgs e)
        {
            if (isFormOpened("frmStaffSession") == false)
            {

                var childForm = new frmStaffSession();
                childForm.MdiParent = ActiveForm;
                childForm.Show();
            }
        }

        private void mnuExportStudent_Click(object sender, EventArgs e)
        {
            if (isFormOpened("frmImportStudent") == false)
            {

                var childForm = new frmImportStudent();
                childForm.MdiParent = ActiveForm;
                childForm.Show();
            }
        }

        private void mnuManualReadStudent_Click(object sender, EventArgs e)
        {
            if (isFormOpened("frmManualRead") == false)
            {
                var childForm = new frmManualRead();
                childForm.MdiParent = ActiveForm;
                childForm.Show();
            }
        }

        private void mnuExportStaff_Click(object sender, EventArgs e)
        {
            if (isFormOpened("frmImportStaffs") == false)
            {

                var childForm = new frmImportStaffs();
                childForm.MdiParent = ActiveForm;
                childForm.Show();
            }
        }

        private void mnuManualReadStaff_Click(object sender, EventArgs e)
        {
            if (isFormOpened("frmStaffManualRead") == false)
            {
                var childForm = new frmStaffManualRead();
                childForm.MdiParent = ActiveForm;
                childForm.Show();
            }
        }

        private void mnuSMSSettings_Click(object sender, EventArgs e)
        {
            if (isFormOpened("frmSMSSettings") == false)
            {
                var childForm = new frmSMSSettings();
                childForm.MdiParent = ActiveForm;
                childForm.Show();
            }
        }

        private void mnuSMSFormat_Click(object sender, EventArgs e)
        {
            if (isFormOpened("frmSMSFormat") == false)
            {
                var childForm = new frmSMSFormat();
                childForm.MdiParent = ActiveForm;
                childForm.Show();
            }
        }

        private void mnuSMSLog_Click(object sender, EventArgs e)
        {
            // The SMS log is a report form from Biometric.Forms.SMS.Reports; its Name must be
            // "rptSMSLog" for the reuse check to find it.
            if (isFormOpened("rptSMSLog") == false)
            {

                var childForm = new rptSMSLog();
                childForm.MdiParent = ActiveForm;
                childForm.Show();
            }
        }

        private void mnuStudentCheckinCheckoutReport_Click(object sender, EventArgs e)
        {
            if (isFormOpened("frmStudentCheckin_CheckOutReport") == false)
            {

                var childForm = new frmStudentCheckin_CheckOutReport();
                childForm.MdiParent = ActiveForm;
                childForm.Show();
            }
        }
        /// <summary>
        /// Same open-or-activate pattern for the staff check-in report; the name string here
        /// differs in case from the student one, and must match the form's Name exactly.
        /// </summary>
        private void mnuStaffCheckinCheckoutReport_Click(object sender, EventArgs e)
        {
            if (isFormOpened("frmStaffCheckin_CheckoutReport") == false)
            {

                var childForm = new frmStaffCheckin_CheckoutReport();
                childForm.MdiParent = ActiveForm;
                childForm.Show();
            }
        }
        private void mnuStaffLateEarlyReport_Click(object sender, EventArgs e)
        {
            if (isFormOpened("frmLateComingEarlyGoing") == false)
            {

                var childForm = new frmLateComingEarlyGoing();
                childForm.MdiParent = ActiveForm;
                childForm.Show();
            }
        }

        /// <summary>
        /// System Settings opens frmSettings, which is disabled for student-only administrators in
        /// DisableorEnable.
        /// </summary>
        private void mnuStaffSystemSettings_Click(object sender, EventArgs e)
        {
            if (isFormOpened("frmSettings") == false)
            {
                var childForm = new frmSettings();
                childForm.MdiParent = ActiveForm;
                childForm.Show();
            }
        }

        /// <summary>
        /// Patch follows the same single-instance pattern; it is reachable only when System Admin
        /// is enabled.
        /// </summary>
        private void mnuPatch_Click(object sender, EventArgs e)
        {
            if (isFormOpened("frmPatch") == false)
            {
                var childForm = new frmPatch();
                childForm.MdiParent = ActiveForm;
                childForm.Show();
            }
        }

        /// <summary>
        /// The wait cursor covers the time that startMainService blocks the UI thread while
        /// polling; the catch restores the cursor and shows the message of any exception, for
        /// example one thrown by ServiceController when the service cannot be found or started.
        /// </summary>
        private void mnuStart_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                this.startMainService();

                this.Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;

                MessageBox.Show(ex.Message, "BIOMETRIC ATTENDANCE", MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
        }

        /// <summary>
        /// Acts only when the service is Stopped; in any other state, such as Running or a pending
        /// state, it returns with no change and no message. Statuses are compared by their enum
        /// names as strings.
        /// </summary>
        private void startMainService()
        {
            System.ServiceProcess.ServiceController controllerMain = new System.ServiceProcess.ServiceController(Biometric.Class.ClsGeneral.getMainServiceName());
            string sStatus = controllerMain.Status.ToString();
            if (sStatus == "Stopped")
            {

                lblMessage.Visible = true;
                lblMessage.Text = "Bio metric main service is starting, Please wait......";
                controllerMain.Start();
                // Refresh is required inside the loop because ServiceController caches Status.
                // Without it the loop would keep reading the value from before Start. A service
                // that fails to start goes back to Stopped, which also ends the wait.
                do
                {
                    controllerMain.Refresh();
                    sStatus = controllerMain.Status.ToString();
                } while (sStatus != "Running" && sStatus != "Stopped");

                // Only a successful start shows the confirmation and switches the menus to the
                // running layout, which matches what DisableorEnable sets for a running service;
                // if the wait ended in Stopped, nothing more is changed here.
                if (sStatus == "Running")
                {
                    lblMessage.Visible = false;
                    System.Windows.Forms.MessageBox.Show("Bio metric main service Started", "BIOMETRIC ATTENDANCE", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    mnuStart.Enabled = false;
                    mnuStop.Enabled = true;
                    mnuMaster.Enabled = false;
                    mnuSessionSettings.Enabled = false;
                    mnuEntry.Enabled = false;
                     mnuSMS.Enabled = false;
                    mnuReport.Enabled = false;
                    mnuSystemAdmin.Enabled = false;
                }

            }
        }

        /// <summary>
        /// Mirrors mnuStart_Click: the wait cursor is shown while stopMainService polls and is
        /// restored both on success and on error.
        /// </summary>
        private void mnuStop_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                
                this.stopMainService();
               
                this.Cursor = Cursors.Default;
            }
             catch (Exception ex)
            {
                this.Cursor = Cursors.Default;

                MessageBox.Show(ex.Message, "BIOMETRIC ATTENDANCE", MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
        }

        /// <summary>
        /// Handles two states. If the service is already Stopped, it only confirms and resets the
        /// menus. If it is Running, it issues Stop and polls until the status is Stopped. Pending
        /// states match neither check and leave everything unchanged.
        /// </summary>
        private void stopMainService()
        {
            System.ServiceProcess.ServiceController controllerMain = new System.ServiceProcess.ServiceController(Biometric.Class.ClsGeneral.getMainServiceName());
            string sStatus = controllerMain.Status.ToString();
            if (sStatus == "Stopped")
            {
                lblMessage.Visible = false;
                System.Windows.Forms.MessageBox.Show("Automatic Reading Stopped", "BIOMETRIC ATTENDANCE", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                mnuStart.Enabled = true;
                mnuStop.Enabled = false;
                mnuMaster.Enabled = true;
                mnuSessionSettings.Enabled = true;
                mnuEntry.Enabled = true;
                // SMS is not simply re-enabled; it follows the active-pack check, as the load-time
                // logic does.
                mnuSMS.Enabled = this.isSMSinSchool();
                mnuReport.Enabled = true;
                mnuSystemAdmin.Enabled = true;
            }
            if (sStatus == "Running")
            {
                lblMessage.Visible = true;
                lblMessage.Text = "Bio metric main service is stoping, Please wait......";
                controllerMain.Stop();
                // Unlike the start loop, this loop waits only for Stopped; Refresh is needed on
                // each pass because ServiceController caches Status.
                while (sStatus != "Stopped")
                {
                    controllerMain.Refresh();
                    sStatus = controllerMain.Status.ToString();
                }

                if (sStatus == "Stopped")
                {
                    lblMessage.Visible = false;
                    System.Windows.Forms.MessageBox.Show("Automatic Reading Stopped", "BIOMETRIC ATTENDANCE", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    mnuStart.Enabled = true;
                    mnuStop.Enabled = false;
                    mnuMaster.Enabled = true;
                    mnuSessionSettings.Enabled = true;
                    mnuEntry.Enabled = true;
                    mnuSMS.Enabled = this.isSMSinSchool();
                    mnuReport.Enabled = true;
                    mnuSystemAdmin.Enabled = true;
                }

            }
        }


        /// <summary>
        /// Returns true when the current power id (gUserPowerId, not the login user id) has a
        /// UserOption row for the named object of type 1 in the 'SCHOOL' application. For example,
        /// isEnableDisable("mnuBioReports") is true only if such a joined row exists. The menu name
        /// is passed as a parameter, and the reader is closed before returning.
        /// </summary>
        private bool isEnableDisable(string MenuName)
        {
            var SqlCmd = new System.Data.SqlClient.SqlCommand("SELECT  ObjectName FROM AppObjects INNER JOIN UserOption " +
            " ON UserOption.ObjectId = AppObjects.ObjectId  WHERE objectType = 1 AND " +
            " UserPowerId = @UserPowerId AND ObjectName = @ObjectName AND AppName = 'SCHOOL' ORDER BY ObjectType, SortOrder", Biometric.Class.ClsConnection.conReg);
            SqlCmd.Parameters.AddWithValue("@UserPowerId", Biometric.Class.ClsGeneral.gUserPowerId);
            SqlCmd.Parameters.AddWithValue("@ObjectName", MenuName);

            System.Data.SqlClient.SqlDataReader RSSql = SqlCmd.ExecuteReader();
            if (RSSql.Read())
            {
                RSSql.Close();
                return true; 
            }
            else
            {
                RSSql.Close();
                return false;
            }

        }

        /// <summary>
        /// Returns true when the user's row has a UserPowerId other than 1, which DisableorEnable
        /// treats as a non-administrator. It returns false both for power id 1 and when no Users
        /// row matches the id, so both cases take the administrator path.
        /// </summary>
        private bool isNotAdministratorPowerId(long userId)
        {
            var SqlCmd = new System.Data.SqlClient.SqlCommand("SELECT UserPowerId FROM Users " +
                "WHERE Users.UserId = @UserId AND " +
                " UserPowerId <> 1", Biometric.Class.ClsConnection.conReg);
            SqlCmd.Parameters.AddWithValue("@UserId", userId);
            System.Data.SqlClient.SqlDataReader RSSql = SqlCmd.ExecuteReader();
            if (RSSql.Read())
            {
                RSSql.Close();
                return true;
            }
            else
            {
                RSSql.Close();
                return false;
            }
        }

        /// <summary>
        /// Reuses an open "frmStaffPresent_AbsentStatistics" form when its Name matches; otherwise
        /// it opens a new one under the active form.
        /// </summary>
        private void mnuStaffPresentAbsentStatistics_Click(object sender, EventArgs e)
        {
            if (isFormOpened("frmStaffPresent_AbsentStatistics") == false)
            {

                var childForm = new frmStaffPresent_AbsentStatistics();
                childForm.MdiParent = ActiveForm;
                childForm.Show();
            }
        }
    }
}
