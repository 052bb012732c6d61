using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject;
using Torvofen.EtubeProject.Service.ServiceSupport;
using Torvofen.EtubeProject.ServiceSupport;
using Torvofen.Stubs;
using Xunit;

namespace Etube.Tests
{
    /// <summary>
    /// The service-support account and the background uploads, against the server stand-in that
    /// the program reaches through its own proxy setting.
    /// </summary>
    public class ServiceSupportTests : IDisposable
    {
        private readonly ServerStub server = new ServerStub();

        public ServiceSupportTests()
        {
            // the program's data folder in a temp dir, before anything reads it
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            typeof(ApplicationDataDirectory).GetProperty("ApplicationDataDirPath").SetValue(null, dir);
            TextTableManager.Load("en");

            TestServer.StartOnFreePort(server);
        }

        public void Dispose()
        {
            server.Stop();
        }

        [Fact]
        public void LoginIsKeptForTheNextStartUntilLogout()
        {
            AddUser("dealer1", "secret1");
            Assert.Equal("", LogIn("dealer1", "secret1"));
            Assert.True(ServiceSupportUser.Current.IsLogin);

            // the next start logs in with the saved access key
            Restart();
            ServiceSupportCommon.AutoLogin();
            Assert.True(ServiceSupportUser.Current.IsLogin);
            Assert.Equal("dealer1", ServiceSupportUser.Current.UserId);

            ServiceSupportUser.Current.Logout();
            Restart();
            ServiceSupportCommon.AutoLogin();
            Assert.False(ServiceSupportUser.Current.IsLogin);
        }

        [Fact]
        public void WrongPasswordGivesTheErrorAndNoLogin()
        {
            AddUser("dealer2", "secret2");
            Assert.Equal(TextTableManager.GetCommonText("PasswordAuthenticationError"), LogIn("dealer2", "wrong"));
            Assert.False(ServiceSupportUser.Current.IsLogin);
        }

        [Fact]
        public void RegisteredUserLogsInWithTheMailedPasswordAndChangesIt()
        {
            Restart();
            WhenShown<UserRegistrationDialog>(d =>
            {
                Find(d, "txtUserId").Text = "dealer3";
                Find(d, "txtMailAddress").Text = "dealer3@shop.example";
                ((ComboBox)Find(d, "cmbCountry")).SelectedIndex = 0;
                ((Button)Find(d, "btnOk")).PerformClick();
            });
            using (var dialog = new UserRegistrationDialog())
            {
                Assert.Equal(DialogResult.OK, dialog.ShowDialog());
            }
            string temporary = server.ServiceSupport.Mails.Single(m => m.To == "dealer3@shop.example").Password;

            // a temporary password has to be changed before the login completes
            WhenShown<PasswordChangeDialog>(d =>
            {
                Find(d, "txtNewPassword").Text = Find(d, "txtConfirmPassword").Text = "newpass3";
                ((Button)Find(d, "btnOk")).PerformClick();
            });
            Assert.Equal("", LogIn("dealer3", temporary));
            Assert.True(ServiceSupportUser.Current.IsLogin);
            Assert.Equal("newpass3", server.ServiceSupport.Users["dealer3"].Password);
            ServiceSupportUser.Current.Logout();
        }

        [Fact]
        public void CommittedErrorLogReachesTheStandInAndTheOneBeingWrittenStays()
        {
            Restart();
            Directory.CreateDirectory(LogManager.SendingEncryptLogFolderPath);
            File.WriteAllText(LogManager.SendingEncryptLogFilePath, "being written");
            ErrorLogWatcher.Start();

            // committed as LogControl does: the closed file is moved into the folder
            var content = new byte[] { 0x00, 0x0D, 0x0A, 0xFF, 0x2D, 0x2D };
            string written = Path.Combine(ApplicationDataDirectory.ApplicationDataDirPath, "closed.dat");
            File.WriteAllBytes(written, content);
            string committed = Path.Combine(LogManager.SendingEncryptLogFolderPath, "Error_1.dat");
            File.Move(written, committed);

            WaitUntil(() => !File.Exists(committed));
            Assert.Equal(content, server.ServiceSupport.ErrorLogs.Single().Content);
            Assert.Equal("Error_1.dat", server.ServiceSupport.ErrorLogs.Single().FileName);
            Assert.True(File.Exists(LogManager.SendingEncryptLogFilePath));
        }

        [Fact]
        public void CustomizedUnitDataReachesTheStandInWhichThenKnowsTheUnit()
        {
            Restart();
            UnitTests.Connect(SimulatedBike.EBike(), BikeType.EMTB);
            UnitDataWatcher.Start();
            UnitDataManager.OnCustomizeCompleted().AcquireUnitData(UnitManager.Master);

            WaitUntil(() => server.ServiceSupport.UnitData.Count == 1 && !Directory.EnumerateFiles(UnitDataManager.UnitDataFolderPath).Any());
            string serial = UnitManager.Master.SerialNo.ToString();
            var unit = ServiceSupportFactory.Create<IUnitInfoEtube>().GetUnitInfoEtube(serial);
            Assert.True(unit.result.Success);
            Assert.Equal("4.1.0", unit.data.Single().firmware_version);
            Assert.True(ServiceSupportFactory.Create<IUnitInfoEtube>().GetUnitInfoEtube("000000").DataNotExist);
        }

        /// <summary>A start of the program: nobody logged in yet.</summary>
        private static void Restart()
        {
            typeof(ServiceSupportUser).GetProperty("Current").SetValue(null, Activator.CreateInstance(typeof(ServiceSupportUser), true));
        }

        private void AddUser(string userId, string password)
        {
            Restart();
            server.ServiceSupport.Users[userId] = new ServiceSupportApi.User
            {
                Data = new System.Collections.Generic.Dictionary<string, object> { { "user_id", userId }, { "user_type", "1" } },
                Password = password,
                PasswordExpires = DateTime.Now.AddDays(1),
            };
        }

        /// <summary>Logs in through the login dialog; returns the message it shows.</summary>
        private static string LogIn(string userId, string password)
        {
            string message = null;
            WhenShown<LoginDialog>(d =>
            {
                Find(d, "txtUserId").Text = userId;
                Find(d, "txtPassword").Text = password;
                ((Button)Find(d, "btnOk")).PerformClick();
                message = Find(d, "lblMessage").Text;
                if (d.DialogResult == DialogResult.None)
                {
                    d.DialogResult = DialogResult.Cancel;
                }
            });
            using (var dialog = new LoginDialog())
            {
                dialog.ShowDialog();
            }
            return message;
        }

        /// <summary>Acts once on the first shown dialog of type T.</summary>
        private static void WhenShown<T>(Action<T> act) where T : Form
        {
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form != null)
                {
                    timer.Dispose();
                    act(form);
                }
            };
            timer.Start();
        }

        private static Control Find(Form form, string name)
        {
            return form.Controls.Find(name, true).Single();
        }

        private static void WaitUntil(Func<bool> done)
        {
            for (int i = 0; i < 500 && !done(); i++)
            {
                Thread.Sleep(20);
            }
            Assert.True(done());
        }
    }
}
