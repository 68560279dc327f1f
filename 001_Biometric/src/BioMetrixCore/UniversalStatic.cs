using System.Net;
using System.Net.NetworkInformation;

namespace BioMetrixCore
{
    public static class UniversalStatic
    {
        /// <summary>True for a dotted IPv4 address of four parts.</summary>
        public static bool ValidateIP(string addr)
        {
            IPAddress ip;
            return addr != null && addr.Split('.').Length == 4 && IPAddress.TryParse(addr, out ip);
        }

        /// <summary>Sends one ping and tells whether the device answered.</summary>
        public static bool PingTheDevice(string ipAdd)
        {
            try
            {
                using (Ping pingSender = new Ping())
                {
                    PingReply reply = pingSender.Send(IPAddress.Parse(ipAdd), 1000);
                    return reply.Status == IPStatus.Success;
                }
            }
            catch
            {
                return false;
            }
        }
    }
}
