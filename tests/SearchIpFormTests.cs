using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using UdpServerDemo;
using Xunit;

namespace Tests
{
    public class SearchIpFormTests
    {
        private static string DataFolder([CallerFilePath] string source = "")
        {
            return Path.Combine(Path.GetDirectoryName(source), "data");
        }

        /// <summary>Sets rsIpAddress, puts the test's arp.exe first on PATH and clicks Search.</summary>
        private static void Search(string rsIpAddress, Action<DataGridView, DataGridView> check)
        {
            var settings = (ApplicationSettingsBase)typeof(SearchIpForm).Assembly
                .GetType("UdpServerDemo.Properties.Settings").GetProperty("Default").GetValue(null);
            settings["rsIpAddress"] = rsIpAddress;
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", DataFolder() + Path.PathSeparator + path);
            try
            {
                FormsHelper.Run(helper =>
                {
                    var form = new SearchIpForm();
                    form.Show();
                    FormsHelper.Find<Button>(form, "btnSearch").PerformClick();
                    check(FormsHelper.Find<DataGridView>(form, "dgvIPv4NetworkInterfaces"), FormsHelper.Find<DataGridView>(form, "dgvArp"));
                });
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }

        private static object[][] Rows(DataGridView grid)
        {
            return grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells.Cast<DataGridViewCell>().Select(c => c.Value).ToArray()).ToArray();
        }

        private static void AssertBothGridsFilled(DataGridView interfaces, DataGridView arp)
        {
            var adapters = NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => !n.Description.Contains("VirtualBox")
                    && (n.NetworkInterfaceType == NetworkInterfaceType.Ethernet
                        || n.NetworkInterfaceType == NetworkInterfaceType.FastEthernetT
                        || n.NetworkInterfaceType == NetworkInterfaceType.GigabitEthernet)
                    && n.OperationalStatus == OperationalStatus.Up
                    && n.Supports(NetworkInterfaceComponent.IPv4))
                .Select((n, i) => new object[] { i, n.Description, n.GetIPProperties().UnicastAddresses
                    .Where(u => u.Address.AddressFamily == AddressFamily.InterNetwork)
                    .Select(u => u.Address.ToString()).LastOrDefault() ?? "" })
                .ToArray();
            Assert.Equal(adapters, Rows(interfaces));

            Assert.Equal("MAC Address", arp.Columns[1].HeaderText);
            Assert.Equal("IP Address", arp.Columns[2].HeaderText);
            Assert.Equal(new[]
            {
                new object[] { 0, "54-4a-16-00-00-02", "127.0.0.2" },
                new object[] { 1, "68-9E-19-AB-CD-EF", "127.0.0.4" },
            }, Rows(arp));
        }

        [Fact]
        public void SearchListsTheEthernetAdaptersAndTheVendorArpEntries()
        {
            Search("127.0.0.1", AssertBothGridsFilled);
        }

        [Fact]
        public void AnUnparsableScannerAddressSkipsThePingAndStillFillsBothGrids()
        {
            Search("no address", AssertBothGridsFilled);
        }
    }
}
