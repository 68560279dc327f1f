using System;

namespace ReadService.Class
{
    /// <summary>
    /// Time in the device
    /// </summary>
    class DeviceTimeInfo
    {
        public string DeviceTime { get; set; }
    }

    /// <summary>
    /// Attendance record
    /// </summary>
    public class MachineInfo
    {
        public int MachineNumber { get; set; }
        public int IndRegID { get; set; }
        public string DateTimeRecord { get; set; }
        public DateTime DateOnlyRecord { get { return DateTime.Parse(DateTime.Parse(DateTimeRecord).ToString("yyyy-MM-dd")); } }
        /// <summary>
        /// A record at 14:30:15 becomes "14:30:15". Parsing that back gives today's date at
        /// 14:30:15, not the record's date.
        /// </summary>
        public DateTime TimeOnlyRecord { get { return DateTime.Parse(DateTime.Parse(DateTimeRecord).ToString("HH:mm:ss")); } }

    }

    /// <summary>
    /// User information, existed in the device
    /// </summary>
    class UserIDInfo
    {
        public int MachineNumber { get; set; }
        public int EnrollNumber { get; set; }
        public int BackUpNumber { get; set; }
        public int Privelage { get; set; }
        public int Enabled { get; set; }
    }

    /// <summary>
    /// Detail user information
    /// </summary>
    class UserInfo
    {
        public int MachineNumber { get; set; }
        public string EnrollNumber { get; set; }
        public string Name { get; set; }
        public int FingerIndex { get; set; }
        public string TmpData { get; set; }
        public int Privelage { get; set; }
        public string Password { get; set; }
        public bool Enabled { get; set; }
        public string iFlag { get; set; }
    }
}
