using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Torvofen.EtubeCommons;
using Torvofen.EtubeDataLinks;
using Torvofen.EtubeProject.ServiceSupport;
using Torvofen.EtubeProject.ServiceSupport.Warranty;
using Torvofen.EtubeProject.WizardView;
using Torvofen.Stubs;
using Xunit;

namespace Etube.Tests
{
    /// <summary>
    /// The warranty menu in a wizard, with the e-bike set on the device stand-in and the records
    /// kept by the server stand-in.
    /// </summary>
    public class WarrantyTests : IDisposable
    {
        private readonly ServerStub server = new ServerStub();

        public WarrantyTests()
        {
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            typeof(ApplicationDataDirectory).GetProperty("ApplicationDataDirPath").SetValue(null, dir);
            TextTableManager.Load("en");
            TestServer.StartOnFreePort(server);
            typeof(ServiceSupportUser).GetProperty("Current").SetValue(null, Activator.CreateInstance(typeof(ServiceSupportUser), true));
        }

        public void Dispose()
        {
            server.Stop();
        }

        [Fact]
        public void ApplicationForTheEBikeIsRegisteredWithTheDataOfItsUnits()
        {
            UnitTests.Connect(SimulatedBike.EBike(), BikeType.EMTB);
            // as the start's connection ends: its power check finds the battery, and the check
            // after the recognition lists it behind the drive unit
            EtubeDataLinksPce.SendPowerInfoCommand();
            UnitManager.UnitCheckConnectingOver();
            LogIn("dealer1", true);
            using (var form = ShowMenu(out WizardPanel wizard))
            {
                var input = Open<WarrantyInputPanel>(wizard, "btnRegist");
                Assert.Equal("Bike shop 1", Find<TextBox>(input, "txtCompanyName").Text);
                Find<ComboBox>(input, "cmbDefectiveComponent").SelectedItem = DuE8000Unit.Spec.ModelNo;
                Find<TextBox>(input, "txtDescriptionError").Text = "No assist";
                input.RightButtonClickedHandler();

                var collect = Assert.IsType<WarrantyCollectPanel>(wizard.CurrentContent);
                PumpUntil(() => collect.CenterButtonVisible);
                Assert.False(collect.IsErrorContent);
                Assert.Contains("Report number: 00000001", collect.Message);
            }

            var record = server.ServiceSupport.Warranties.Single();
            Assert.Equal("dealer1", record["user_id"]);
            Assert.Equal("No assist", record["description_error"]);
            Assert.Equal(UnitManager.Get(DuE8000Unit.Spec.ModelNo).SerialNo.ToString(), record["serial_number"]);
            Assert.Equal("DU-E8000", record["ut_unit_name"]);
            // the drive unit is the defective part, so its settings are there too
            Assert.True(record.ContainsKey("light_connect_kbn"));
            Assert.Equal(new object[] { "BT-E8010", "0.4.0", 123, 97 }, new[] { "bt_unit_name", "bt_firmware_version", "bt_cycle_count", "bt_remaining_capacity" }.Select(k => record[k]));
            var sw = (Dictionary<string, object>)((object[])record["sw"]).Single();
            Assert.StartsWith("SW-E8000-L", (string)sw["sw_unit_name"]);
        }

        [Fact]
        public void FoundWarrantyGetsItsStatusUpdatedAndGivesItsReport()
        {
            AddRecord("2100");
            AddRecord("2200");
            LogIn("dealer1", true);
            using (var form = ShowMenu(out WizardPanel wizard))
            {
                var search = Open<WarrantySearchPanel>(wizard, "btnSearch");
                Find<TextBox>(search, "txtSerialNumber").Text = "123456";
                Button(search, "btnSearch").PerformClick();
                var list = Find<ListView>(search, "lvwWarranty");
                Assert.Equal(new[] { "00000001", "00000002" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));

                list.Items[1].Selected = true;
                search.RightButtonClickedHandler();
                var detail = Assert.IsType<WarrantyDetailPanel>(wizard.CurrentContent);
                var rows = Find<ListView>(detail, "lvwWarranty").Items.Cast<ListViewItem>().Select(i => i.Text + "=" + i.SubItems[1].Text).ToList();
                Assert.Contains("Company name=Bike shop 1", rows);
                Assert.Contains("Switch 1: Unit=SW-E8000-L", rows);
                Assert.Contains("Previous check: tire circumference=2100", rows);

                Find<ComboBox>(detail, "cmbStatus").SelectedItem = TextTableManager.GetCommonText("WarrantyStatus3");
                Find<TextBox>(detail, "txtMemo").Text = "Replaced the motor";
                Button(detail, "btnUpdate").PerformClick();
                Assert.Same(search, wizard.CurrentContent);
                Assert.Equal("Checked", list.Items[1].SubItems[2].Text);
                Assert.Equal("3", server.ServiceSupport.Warranties[1]["warranty_state"]);
                Assert.Equal("Replaced the motor", server.ServiceSupport.Warranties[1]["warranty_memo"]);

                list.Items[1].Selected = true;
                search.RightButtonClickedHandler();
                string report = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".pdf");
                AnswerFileDialog(report);
                Button(wizard.CurrentContent, "btnReport").PerformClick();
                Assert.Contains("Status,Checked", File.ReadAllLines(report));
            }
        }

        [Fact]
        public void ChargingEBikeStopsTheCollectionAndNothingIsRegistered()
        {
            UnitTests.Connect(SimulatedBike.EBike(), BikeType.EMTB);
            LogIn("dealer1", true);
            // as the device reports a charging battery
            typeof(UnitManager).GetProperty("IsBatteryCharging").SetValue(null, true);
            try
            {
                using (var form = ShowMenu(out WizardPanel wizard))
                {
                    var input = Open<WarrantyInputPanel>(wizard, "btnRegist");
                    Find<ComboBox>(input, "cmbDefectiveComponent").SelectedIndex = 0;
                    input.RightButtonClickedHandler();
                    var collect = (WarrantyCollectPanel)wizard.CurrentContent;
                    PumpUntil(() => collect.CenterButtonVisible);
                    Assert.True(collect.IsErrorContent);
                    Assert.StartsWith("The e-bike started charging", collect.Message);
                }
            }
            finally
            {
                typeof(UnitManager).GetProperty("IsBatteryCharging").SetValue(null, false);
            }
            Assert.Empty(server.ServiceSupport.Warranties);
        }

        [Fact]
        public void OnlyAUserWithTheWarrantyAuthorityIsGrantedTheMenu()
        {
            LogIn("dealer2", false);
            Assert.False(ServiceSupportUser.Current.authCheck(ServiceSupportUser.authType.WarrantyAvailable).authSuccess);
            LogIn("dealer1", true);
            Assert.True(ServiceSupportUser.Current.authCheck(ServiceSupportUser.authType.WarrantyAvailable).authSuccess);
        }

        /// <summary>A warranty as the stand-in keeps a registered one, for the same unit each time.</summary>
        private void AddRecord(string tyreCircumference)
        {
            var sw = new Dictionary<string, object> { { "sw_unit_name", "SW-E8000-L" }, { "sw_x", 1 } };
            server.ServiceSupport.Warranties.Add(new Dictionary<string, object>
            {
                { "report_no", (server.ServiceSupport.Warranties.Count + 1).ToString("D8") }, { "user_id", "dealer1" }, { "company_name", "Bike shop 1" },
                { "defective_component", "DU-E8000" }, { "serial_number", "123456" }, { "ut_tyre_circumference", tyreCircumference },
                { "add_date", "2024/05/01 10:00:00" }, { "warranty_state", "1" }, { "lock_version", "1" }, { "sw", new object[] { sw } },
            });
        }

        /// <summary>Registers the user at the stand-in and logs in through the login dialog.</summary>
        private void LogIn(string userId, bool warrantyAvailable)
        {
            server.ServiceSupport.Users[userId] = new ServiceSupportApi.User
            {
                Data = new[] { "user_type", "mail_address", "country", "zip_code", "address1", "address2", "contact_person", "telefon", "customer_no" }
                    .ToDictionary(k => k, k => (object)(k + " 1")),
                Password = "secret",
                PasswordExpires = DateTime.Now.AddDays(1),
            };
            server.ServiceSupport.Users[userId].Data["user_id"] = userId;
            server.ServiceSupport.Users[userId].Data["company_name"] = "Bike shop 1";
            if (warrantyAvailable)
            {
                server.ServiceSupport.Users[userId].Authorities.Add(ServiceSupportUser.authType.WarrantyAvailable.ToString());
            }
            WhenShown(f => f is LoginDialog, dialog =>
            {
                Find<TextBox>(dialog, "txtUserId").Text = userId;
                Find<TextBox>(dialog, "txtPassword").Text = "secret";
                ((Button)Find<Control>(dialog, "btnOk")).PerformClick();
            });
            using (var dialog = new LoginDialog())
            {
                dialog.ShowDialog();
            }
            Assert.Equal(userId, ServiceSupportUser.Current.UserId);
        }

        /// <summary>A form with a wizard showing the warranty menu over a home screen.</summary>
        private static Form ShowMenu(out WizardPanel wizard)
        {
            var form = new Form { Size = new System.Drawing.Size(400, 460) };
            wizard = new WizardPanel { Dock = DockStyle.Fill };
            form.Controls.Add(wizard);
            form.Show();
            wizard.Next(new MessagePanel());
            wizard.Next(new WarrantyMenuPanel());
            return form;
        }

        private static T Open<T>(WizardPanel wizard, string menuButton) where T : WizardContentPanel
        {
            Button(wizard.CurrentContent, menuButton).PerformClick();
            return Assert.IsType<T>(wizard.CurrentContent);
        }

        private static LogButton Button(Control parent, string name)
        {
            return Find<LogButton>(parent, name);
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>Acts once on the first shown form that is the one looked for.</summary>
        private static void WhenShown(Func<Form, bool> which, Action<Form> act)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && which(f));
                if (form != null)
                {
                    timer.Dispose();
                    act(form);
                }
            };
            timer.Start();
        }

        /// <summary>Types the file name into the save dialog and presses Save.</summary>
        private static void AnswerFileDialog(string fileName)
        {
            WhenShown(f => f.Modal, dialog =>
            {
                Descendants(dialog).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = fileName;
                dialog.AcceptButton.PerformClick();
            });
        }

        private static IEnumerable<Control> Descendants(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
        }

        private static void PumpUntil(Func<bool> done)
        {
            for (int i = 0; i < 3000 && !done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.True(done());
        }
    }
}
