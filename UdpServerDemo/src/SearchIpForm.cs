/*
 * Fills two read-only grids when Search is clicked. First it pings the address in the rsIpAddress
 * setting, if that setting parses, and traces only the reply status. Then it lists the active,
 * IPv4-capable wired Ethernet adapters with their IPv4 address. Last it lists the entries of the
 * arp -a table whose MAC address starts with one of two fixed prefixes. Both lists come from
 * static helpers that share no state and also write a detailed trace to the debug output. Each
 * click clears both grids and rebuilds them, numbering rows from 0.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Diagnostics;
using System.Windows.Forms;
using NLog;

#endregion

namespace UdpServerDemo
{
    public partial class SearchIpForm : Form
    {
        /// <summary>
        /// One row of the interface grid. Both fields start empty, so an adapter with no IPv4
        /// unicast address still shows a row with a blank address.
        /// </summary>
        private class InterfaceItem
        {
            public string Name;
            public string IpAddress;

            public InterfaceItem()
            {
                Name = "";
                IpAddress = "";
            }
        }

        /// <summary>
        /// One parsed arp line, holding the first, second and third words of that line in that
        /// order. Only the first two are shown in the grid.
        /// </summary>
        private class ArpItem
        {
            public string IpAddress;
            public string MacAddress;
            public string Typ;
            public ArpItem(string ipAddress, string macAddress, string typ)
            {
                IpAddress = ipAddress;
                MacAddress = macAddress;
                Typ = typ;
            }
        }

        public SearchIpForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs arp -a hidden with its output redirected. It reads standard output line by line
        /// until the stream ends and echoes every line to the debug output.
        /// </summary>
        private static List<ArpItem> GetARP()
        {
            var result = new List<ArpItem>();
            Debug.WriteLine("");
            Debug.WriteLine("");
            Debug.WriteLine("ARP:");
            Process process = new Process();
            process.StartInfo.FileName = "arp.exe";
            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.Arguments = "-a";
            process.StartInfo.RedirectStandardOutput = true;
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.RedirectStandardError = true;
            process.Start();
            StreamReader streamReader = new StreamReader(process.StandardOutput.BaseStream, process.StandardOutput.CurrentEncoding);
            string strLine;
            while ((strLine = streamReader.ReadLine()) != null)
            {
                Debug.WriteLine(strLine);
                // Only lines that begin with two spaces are considered. Of those, only lines that
                // split into exactly three words are kept, so a line with more or fewer words
                // fails the length check and is skipped.
                if (strLine.StartsWith("  "))
                {
                    var values = strLine.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    if (values.Length == 3)
                    {
                        // Keeps only MAC addresses that start with one of two fixed prefixes. The
                        // comparison ignores case, so lowercase and uppercase hyphenated forms
                        // both match. Lines with any other MAC address are dropped.
                        if (values[1].StartsWith("54-4A-16", true, null) || values[1].StartsWith("68-9E-19", true, null))
                        {
                            result.Add(new ArpItem(values[0], values[1], values[2]));
                        }
                    }
                }
            }
            streamReader.Close();
            process.Dispose();
            return result;
        }

        /// <summary>
        /// Enumerates all adapters and keeps one item for each adapter that passes four filters in
        /// order: the description does not contain VirtualBox, the type is Ethernet, FastEthernetT
        /// or GigabitEthernet, the status is Up, and the adapter supports IPv4. Wireless, loopback
        /// and tunnel adapters therefore never appear in the result.
        /// </summary>
        private static List<InterfaceItem> GetIPv4NetworkInterfaces()
        {
            var result = new List<InterfaceItem>();
            NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();
            IPGlobalProperties computerProperties = IPGlobalProperties.GetIPGlobalProperties();
            
            Debug.WriteLine("");
            Debug.WriteLine("");
            // The host and domain names only label the debug trace and are not returned.
            Debug.WriteLine(string.Format("IPv4 interface information for {0} {1}:",
                computerProperties.HostName,
                computerProperties.DomainName));
            Debug.WriteLine("");

            foreach (NetworkInterface networkInterface in nics)
            {
                var item = new InterfaceItem();
                if (networkInterface.Description.Contains("VirtualBox"))
                {
                    continue;
                }
                if (networkInterface.NetworkInterfaceType != NetworkInterfaceType.Ethernet &&
                    networkInterface.NetworkInterfaceType != NetworkInterfaceType.FastEthernetT &&
                    networkInterface.NetworkInterfaceType != NetworkInterfaceType.GigabitEthernet)
                {
                    continue;
                }
                if (networkInterface.OperationalStatus != OperationalStatus.Up)
                {
                    continue;
                }
                if (!networkInterface.Supports(NetworkInterfaceComponent.IPv4))
                {
                    continue;
                }
                item.Name = networkInterface.Description;
                Debug.WriteLine(networkInterface.Description);
                Debug.WriteLine("".PadLeft(networkInterface.Description.Length, '='));

                IPInterfaceProperties properties = networkInterface.GetIPProperties();
                IPv4InterfaceProperties ipv4 = properties.GetIPv4Properties();
                // An adapter with no IPv4 properties is still added to the result, with an empty
                // address.
                if (ipv4 == null)
                {
                    Debug.WriteLine("No IPv4 information is available for this interface.");
                    Debug.WriteLine("");
                }
                else
                {
                    Debug.Write("  IP-Address ........................ : ");
                    // All unicast addresses are scanned, and each IPv4 address overwrites the one
                    // before it. An adapter with two IPv4 addresses therefore shows only the last
                    // one in the list, and IPv6 addresses are ignored.
                    foreach (var unicast in properties.UnicastAddresses)
                    {
                        if (unicast.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                        {
                            item.IpAddress = unicast.Address.ToString();
                            Debug.Write(item.IpAddress);
                        }
                    }
                    Debug.WriteLine("");
                    // The remaining IPv4 properties go only to the debug output and are not stored
                    // in the item.
                    Debug.WriteLine(string.Format("  Index ............................. : {0}", ipv4.Index));
                    Debug.WriteLine(string.Format("  MTU ............................... : {0}", ipv4.Mtu));
                    Debug.WriteLine(string.Format("  APIPA active....................... : {0}", ipv4.IsAutomaticPrivateAddressingActive));
                    Debug.WriteLine(string.Format("  APIPA enabled...................... : {0}", ipv4.IsAutomaticPrivateAddressingEnabled));
                    Debug.WriteLine(string.Format("  Forwarding enabled................. : {0}", ipv4.IsForwardingEnabled));
                    Debug.WriteLine(string.Format("  Uses WINS ......................... : {0}", ipv4.UsesWins));
                    Debug.WriteLine("");
                }
                result.Add(item);
            }
            return result;
        }

        /// <summary>
        /// Runs entirely on the UI thread. The ping, the adapter scan and the arp call all block
        /// the form until they finish.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            IPAddress rsIp;
            // The ping is skipped when the setting does not parse as an IP address. Its reply
            // status is only traced, and the grids are filled either way.
            if (IPAddress.TryParse(Properties.Settings.Default.rsIpAddress, out rsIp))
            {
                var ping = new Ping();
                var reply = ping.Send(rsIp);
                ping.Dispose();
                Debug.WriteLine(string.Format("Ping RS: {0}", reply.Status));
            }

            // Rows are cleared before each fill. The number column gets the list index, so the
            // first row shows 0.
            dgvIPv4NetworkInterfaces.Rows.Clear();
            var interfaces = GetIPv4NetworkInterfaces();
            for (int i = 0; i < interfaces.Count; i++)
            {
                dgvIPv4NetworkInterfaces.Rows.Add(new Object[] { i, interfaces[i].Name, interfaces[i].IpAddress });
            }

            dgvArp.Rows.Clear();
            // The ARP grid shows the MAC address in its second column and the address in its
            // third, matching the designer's column order.
            var arpItems = GetARP();
            for (int i = 0; i < arpItems.Count; i++)
            {
                dgvArp.Rows.Add(new Object[] { i, arpItems[i].MacAddress, arpItems[i].IpAddress });
            }
        }
    }
}
