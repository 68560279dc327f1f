/*
 * Wraps one CZKEM SDK object so callers can connect to a device over the network, read its general
 * log records and set user records through it. Each public method passes its arguments straight to
 * the CZKEM method of the same name and returns that method's result. The SDK's disconnect event
 * is forwarded to the handler given at construction as this client plus the text "Disconnected".
 */
using System;
using zkemkeeper;

namespace BioMetrixCore
{
    /// <summary>
    /// Wraps the device SDK class CZKEM and reports the device's events to the caller's handler.
    /// </summary>
    public class ZkemClient
    {
        private readonly CZKEM objCZKEM = new CZKEM();
        private readonly Action<object, string> raiseDeviceEvent;

        public ZkemClient(Action<object, string> RaiseDeviceEvent)
        {
            raiseDeviceEvent = RaiseDeviceEvent;
            // Subscribed once per instance; the handler passed in must not be null, since
            // ObjCZKEM_OnDisconnected calls it without a check.
            objCZKEM.OnDisconnected += ObjCZKEM_OnDisconnected;
        }

        private void ObjCZKEM_OnDisconnected()
        {
            raiseDeviceEvent(this, "Disconnected");
        }

        public bool Connect_Net(string IPAdd, int Port)
        {
            return objCZKEM.Connect_Net(IPAdd, Port);
        }

        public void Disconnect()
        {
            objCZKEM.Disconnect();
        }

        public bool ReadAllGLogData(int dwMachineNumber)
        {
            return objCZKEM.ReadAllGLogData(dwMachineNumber);
        }

        public bool SSR_GetGeneralLogData(int dwMachineNumber, out string dwEnrollNumber, out int dwVerifyMode, out int dwInOutMode,
            out int dwYear, out int dwMonth, out int dwDay, out int dwHour, out int dwMinute, out int dwSecond, ref int dwWorkCode)
        {
            // dwWorkCode is passed by ref, so the caller must assign it before calling; the other
            // outputs are filled by CZKEM.
            return objCZKEM.SSR_GetGeneralLogData(dwMachineNumber, out dwEnrollNumber, out dwVerifyMode, out dwInOutMode,
                out dwYear, out dwMonth, out dwDay, out dwHour, out dwMinute, out dwSecond, ref dwWorkCode);
        }

        public bool SSR_SetUserInfo(int dwMachineNumber, string dwEnrollNumber, string Name, string Password, int Privilege, bool Enabled)
        {
            return objCZKEM.SSR_SetUserInfo(dwMachineNumber, dwEnrollNumber, Name, Password, Privilege, Enabled);
        }
    }
}
