using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace SOSRemote_Admin
{
    public static class CodigoLigacao
    {
        // IPv4 do adaptador local do Radmin VPN; lança exceção se não houver nenhum
        public static string IPRadminLocal()
        {
            return NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => (n.Name + "|" + n.Description).IndexOf("Radmin", StringComparison.OrdinalIgnoreCase) >= 0)
                .SelectMany(n => n.GetIPProperties().UnicastAddresses)
                .First(a => a.Address.AddressFamily == AddressFamily.InterNetwork).Address.ToString();
        }
    }
}
