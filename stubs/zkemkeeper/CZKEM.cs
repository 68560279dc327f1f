// Stand-in for the fingerprint device SDK (the COM class zkemkeeper.CZKEM) and for the device itself.
// A device is a folder named "<ip>_<port>" under the root folder that the environment setting
// BIO_DEVICE_ROOT names (default: the folder "Devices" below the working folder). Its attendance log is
// the text file attlog.txt, one punch a line: enroll number, date and time (yyyy-MM-dd HH:mm:ss),
// verify mode and in/out mode, separated by tabs. Its users are the text file users.txt, one user a line:
// enroll number, name, password, privilege and enabled (1 or 0), separated by tabs; SSR_SetUserInfo writes
// the line of an enroll number anew. Only the members that BioMetrixCore.ZkemClient calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace zkemkeeper
{
    public delegate void _IZKEMEvents_OnDisconnectedEventHandler();

    public class CZKEM
    {
        private string deviceFolder;
        private readonly Queue<string[]> logBuffer = new Queue<string[]>();

        public event _IZKEMEvents_OnDisconnectedEventHandler OnDisconnected;

        private static string DeviceRoot
        {
            get
            {
                string root = Environment.GetEnvironmentVariable("BIO_DEVICE_ROOT");
                return string.IsNullOrEmpty(root) ? Path.Combine(Environment.CurrentDirectory, "Devices") : root;
            }
        }

        public bool Connect_Net(string IPAdd, int Port)
        {
            string folder = Path.Combine(DeviceRoot, IPAdd.Trim() + "_" + Port);
            deviceFolder = Directory.Exists(folder) ? folder : null;
            return deviceFolder != null;
        }

        public void Disconnect()
        {
            deviceFolder = null;
            logBuffer.Clear();
        }

        /// <summary>Loads the device's whole attendance log into the buffer that SSR_GetGeneralLogData reads.</summary>
        public bool ReadAllGLogData(int dwMachineNumber)
        {
            logBuffer.Clear();
            if (deviceFolder == null || !Directory.Exists(deviceFolder))
            {
                LoseConnection();
                return false;
            }
            string logFile = Path.Combine(deviceFolder, "attlog.txt");
            if (!File.Exists(logFile))
                return false;
            foreach (string line in File.ReadAllLines(logFile))
            {
                string[] fields = line.Split('\t');
                if (fields.Length >= 2 && fields[0].Trim() != "")
                    logBuffer.Enqueue(fields);
            }
            return logBuffer.Count > 0;
        }

        /// <summary>Hands out the next punch of the buffer; false when the buffer is empty.</summary>
        public bool SSR_GetGeneralLogData(int dwMachineNumber, out string dwEnrollNumber, out int dwVerifyMode, out int dwInOutMode,
            out int dwYear, out int dwMonth, out int dwDay, out int dwHour, out int dwMinute, out int dwSecond, ref int dwWorkCode)
        {
            dwEnrollNumber = "";
            dwVerifyMode = dwInOutMode = dwYear = dwMonth = dwDay = dwHour = dwMinute = dwSecond = 0;
            if (logBuffer.Count == 0)
                return false;
            string[] fields = logBuffer.Dequeue();
            DateTime punch = DateTime.ParseExact(fields[1].Trim(), "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            dwEnrollNumber = fields[0].Trim();
            dwVerifyMode = fields.Length > 2 ? int.Parse(fields[2]) : 1;
            dwInOutMode = fields.Length > 3 ? int.Parse(fields[3]) : 0;
            dwYear = punch.Year;
            dwMonth = punch.Month;
            dwDay = punch.Day;
            dwHour = punch.Hour;
            dwMinute = punch.Minute;
            dwSecond = punch.Second;
            return true;
        }

        /// <summary>Stores one user on the device, replacing the user of the same enroll number.</summary>
        public bool SSR_SetUserInfo(int dwMachineNumber, string dwEnrollNumber, string Name, string Password, int Privilege, bool Enabled)
        {
            if (deviceFolder == null || !Directory.Exists(deviceFolder))
            {
                LoseConnection();
                return false;
            }
            string usersFile = Path.Combine(deviceFolder, "users.txt");
            List<string> users = File.Exists(usersFile)
                ? File.ReadAllLines(usersFile).Where(line => line.Split('\t')[0] != dwEnrollNumber).ToList()
                : new List<string>();
            users.Add(string.Join("\t", dwEnrollNumber, Name, Password, Privilege, Enabled ? 1 : 0));
            File.WriteAllLines(usersFile, users);
            return true;
        }

        private void LoseConnection()
        {
            deviceFolder = null;
            if (OnDisconnected != null)
                OnDisconnected();
        }
    }
}
