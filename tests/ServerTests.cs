/*
 * Tests drive Form1 through the helpers in Ui against a local server folder and a rules file, both
 * named by environment variables. Each test opens the form, triggers an action or lets loading
 * run, and polls with Pump until an asynchronous result shows up in the form or on disk before
 * asserting. The constructor and Dispose reset shared state, the working directory and the
 * server's upgrade file, so the tests do not depend on each other's order.
 */
using System;
using System.IO;
using Xunit;
using static boostmic7.tests.Ui;

namespace boostmic7.tests
{
    // Jobs 10, 11 and 14: the IP service, the ads with the firewall rules, and the upgrade, on the web stand-in
    // (stubs/server) and the netsh stand-in (stubs/bin); the program's folder is the working directory.
    public class ServerTests : IDisposable
    {
        /// <summary>
        /// The file tests place in the server's data folder to offer an upgrade. Without it the
        /// server has no program to compare against.
        /// </summary>
        static readonly string Upgrade = Path.Combine(Environment.GetEnvironmentVariable("SERVER_DIR"), "data", "boostmic7", "boostmic7.exe");
        Form1 form;

        /// <summary>
        /// xUnit builds a new instance per test, so every test starts here, and relative names such
        /// as boostmic7.exe point at the program's folder.
        /// </summary>
        public ServerTests() => Directory.SetCurrentDirectory(Environment.GetEnvironmentVariable("PROGRAM_DIR"));

        public void Dispose()
        {
            form?.Close();
            // Removes any offered upgrade so the next test sees none on the server.
            File.Delete(Upgrade);
        }

        [Fact]
        public void LoadShowsThePublicIp()
        {
            form = Open();
            Assert.Equal("127.0.0.1", form.realipaddrtxt.Text);
        }

        [Fact]
        public void LoadShowsAnAdAfterTheFirewallRulesAndAdchangeLoadsAnother()
        {
            form = Open();
            Assert.NotNull(form.adpictureBox1.Image);
            // The exact order is asserted: the outbound rule is written before the inbound one.
            Assert.Equal(new[] { "Allow boostmic7.exe Outbound", "Allow boostmic7.exe Inbound" },
                File.ReadAllLines(Environment.GetEnvironmentVariable("NETSH_RULES")));
            string adlink = Get<codes.Upgraderoutine>(form, "upgraderoute").adlink;
            // The ad is one of two, so either link must pass.
            Assert.Contains(adlink, new[] { "www.bravito.example~", "shop.jaltafen.example~index.php-item=7" });
            Assert.Contains("adlink : " + adlink, Text(form));

            // Cleared first so Pump can tell that a new image arrived, not the one left from
            // loading.
            form.adpictureBox1.Image = null;
            Click(form, "adchangebtn_Click");
            Pump(() => form.adpictureBox1.Image != null);
            Assert.NotNull(form.adpictureBox1.Image);
        }

        [Fact]
        public void ServersNotAnsweringAreLogged()
        {
            string proxy = Environment.GetEnvironmentVariable("http_proxy");
            // This test relies on the program's web requests going through http_proxy.
            Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:9"); // nothing listens there
            try
            {
                form = Open();
                Pump(() => Text(form).Contains("add check error"));
            }
            finally
            {
                // Restored even on failure so later tests reach the server again.
                Environment.SetEnvironmentVariable("http_proxy", proxy);
            }
            Assert.Equal("", form.realipaddrtxt.Text);
            Assert.Contains("realipreadfunc", Text(form)); // the IP service's error
            Assert.Contains("add check error", Text(form));
        }

        [Fact]
        public void UpgradeCheckKeepsTheProgramWhenTheServerHasNoNewerOne()
        {
            byte[] program = File.ReadAllBytes("boostmic7.exe");
            form = Open();
            Click(form, "Upgradebtn_Click");
            // The first click runs while the server has no program yet.
            Pump(() => Text(form).Contains("server version check error"));
            Assert.Contains("server version check error", Text(form)); // none on the server

            Directory.CreateDirectory(Path.GetDirectoryName(Upgrade));
            File.WriteAllText(Upgrade, "");
            File.SetLastWriteTime(Upgrade, new DateTime(2000, 1, 2, 3, 4, 5));
            Click(form, "Upgradebtn_Click");
            // The server file's time is logged as year, month, day, hour, minute and second digits
            // run together, taken from the write time set above.
            Pump(() => Text(form).Contains("serverDate : 20000102030405"));
            Assert.Contains("serverDate : 20000102030405", Text(form));
            // Gives a wrongful replacement time to happen before the bytes are compared.
            Wait(500);
            Assert.Equal(program, File.ReadAllBytes("boostmic7.exe"));
        }

        [Fact]
        public void UpgradeDownloadFailingPutsTheProgramBack()
        {
            byte[] program = File.ReadAllBytes("boostmic7.exe");
            form = Open();
            string message = CloseMessageBox(() =>
            {
                // An empty third argument names no file on the server, so the download fails.
                _ = Get<codes.Upgraderoutine>(form, "upgraderoute").fileupdate("jaltafen", "boostmic7", ""); // none on the server
                // The backup disappearing is the sign that it was moved back over the program.
                Pump(() => !File.Exists("boostmic7_b.exe"));
            });
            Assert.StartsWith("다운로드 완료 (오류 발생)", message);
            Assert.False(File.Exists("boostmic7_b.exe"));
            Assert.Equal(program, File.ReadAllBytes("boostmic7.exe"));
        }

        [Fact]
        public void UpgradeCheckDownloadsANewerProgramStartsItAndCloses()
        {
            form = Open();
            Directory.CreateDirectory(Path.GetDirectoryName(Upgrade));
            File.Copy(typeof(Ui).Assembly.Location, Upgrade, true); // newer than the running program
            Click(form, "Upgradebtn_Click");
            // The test takes the marker file as proof that the downloaded program was started.
            Pump(() => form.IsDisposed && File.Exists("upgrade-started"));

            Assert.True(form.IsDisposed);
            Assert.True(File.Exists("upgrade-started"));
            // After a successful upgrade the backup stays, and the program has the server's bytes.
            Assert.True(File.Exists("boostmic7_b.exe"));
            Assert.Equal(File.ReadAllBytes(Upgrade), File.ReadAllBytes("boostmic7.exe"));
        }
    }
}
