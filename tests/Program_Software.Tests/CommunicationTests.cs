/*
 * Drives Form1's connection controls through App against a Bench and checks what a connection
 * changes: the title, the Connect/Disconnect button, the send buttons, grid headers and columns,
 * the range controls and the command log. Each test builds the Bench before the App, so the server
 * (and, over USB, the serial bridge) is listening when Form1 loads and when Connect is pressed.
 * The nested using blocks dispose the App first. Clicks that open a message box go through Post,
 * and Answer closes the box and returns its text.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Program_Software.Tests
{
    public class CommunicationTests
    {
        /// <summary>Picks the port or address and presses Connect, as a person would.</summary>
        internal static void Connect(App app, bool gpib = false, string address = "GPIB0-1")
        {
            if (gpib)
            {
                app.Run(() => app.Get<RadioButton>("rbGPIB").Checked = true);
                app.SetText("cmbAddress", address);
            }
            else
            {
                // Waits up to 10 seconds for the bridge's path to be one of cmbPort's items before
                // typing it. If it never appears, WaitUntil throws TimeoutException and Connect is
                // not pressed.
                App.WaitUntil(() => app.Run(() => app.Get<ComboBox>("cmbPort").Items.Contains(Bench.SerialPort)), 10, "the serial port in the list");
                app.SetText("cmbPort", Bench.SerialPort);
            }
            // Click goes through Invoke and returns only when the click handler has finished, so
            // the asserts after Connect see its result. A handler that opens a modal box would
            // block here, which is why the error test wraps Connect in Post.
            app.Click("btnConnect");
        }

        static void AssertConnected(App app, string model, string voltHeader)
        {
            Assert.EndsWith(" - " + model, app.Run(() => app.Form.Text));
            Assert.Equal("Disconnect", app.Text("btnConnect"));
            Assert.True(app.Run(() => app.Get<Button>("btnSendDut").Enabled && app.Get<Button>("btnOnlineTest").Enabled));
            Assert.Equal(voltHeader, app.Run(() => app.Get<DataGridView>("dgvProgram").Columns["Column3"].HeaderText));
            Assert.Equal(voltHeader, app.Run(() => app.Get<DataGridView>("dgvOnlineTest").Columns["Col2"].HeaderText));
        }

        [Fact]
        public void ConnectOverUsbFindsTheModelAndDisconnectUndoesIt()
        {
            using (var bench = new Bench("9171"))
            using (var app = new App())
            {
                string title = app.Run(() => app.Form.Text);
                Connect(app);
                AssertConnected(app, "9171", "V(10/20V)");
                // Column6 is expected to be hidden after connecting a 9171, while the 9173 test
                // expects it to be shown.
                Assert.False(app.Run(() => app.Get<DataGridView>("dgvProgram").Columns["Column6"].Visible));

                // A second press of the same button disconnects, and the title goes back to the
                // one read before connecting.
                app.Click("btnConnect");
                Assert.Equal("Connect", app.Text("btnConnect"));
                Assert.Equal(title, app.Run(() => app.Form.Text));
                Assert.False(app.Run(() => app.Get<Button>("btnSendDut").Enabled));
            }
        }

        [Fact]
        public void ConnectOverGpibReachesAddressOne()
        {
            using (var bench = new Bench("9173", serial: false))
            using (var app = new App())
            {
                Connect(app, gpib: true);
                AssertConnected(app, "9173", "V(10/20V)");
                Assert.True(app.Run(() => app.Get<DataGridView>("dgvProgram").Columns["Column6"].Visible));
            }
        }

        [Fact]
        public void AModelNotInTheListIsRefusedAndAPortThatCannotOpenIsAnError()
        {
            using (var bench = new Bench("9999", serial: false))
            using (var app = new App())
            {
                app.Post(() => Connect(app, gpib: true));
                Assert.Equal("This machine does not support. Model: 9999", app.Answer());
                // Form1's icom field is read through reflection, and it must become null within 5
                // seconds once the refusal has been answered.
                App.WaitUntil(() => app.Field<LanveTra.ICommunication>("icom") == null, 5, "the connection closed");
                Assert.Equal("Connect", app.Text("btnConnect"));

                // no instrument answers at address 9
                app.Post(() => Connect(app, gpib: true, address: "GPIB0-9"));
                Assert.Equal("Communication error.", app.Answer());
                App.WaitUntil(() => app.Field<LanveTra.ICommunication>("icom") == null, 5, "the connection closed");

                app.Run(() => app.Get<RadioButton>("rbUSB").Checked = true);
                app.SetText("cmbPort", "/dev/ttyUSB9");
                app.PostClick("btnConnect");
                Assert.StartsWith("Open Communication Error: ", app.Answer());
                Assert.Equal("Connect", app.Text("btnConnect"));
            }
        }

        [Fact]
        public void TheHighLowRangeOfADr2004FollowsTheSupply()
        {
            using (var bench = new Bench("9184", serial: false))
            using (var app = new App())
            {
                // Set before connecting, so that the low range is what Form1 finds. Tab 2 is
                // selected first because a control on a hidden tab page reports Visible as false.
                bench.Supply.HighRange = false;
                Connect(app, gpib: true);
                app.Run(() => app.Get<TabControl>("tabMain").SelectedIndex = 2);
                Assert.True(app.Run(() => app.Get<GroupBox>("gbxLevel").Visible && app.Get<Label>("lbWarning").Visible));
                Assert.True(app.Run(() => app.Get<RadioButton>("rbLow").Checked));

                // Checking a range button must change the Supply's range. The RANG text only names
                // the wait in a timeout message.
                app.Run(() => app.Get<RadioButton>("rbHigh").Checked = true);
                App.WaitUntil(() => bench.Supply.HighRange, 5, "RANG 1");
                app.Run(() => app.Get<RadioButton>("rbLow").Checked = true);
                App.WaitUntil(() => !bench.Supply.HighRange, 5, "RANG 0");
            }
        }

        [Fact]
        public void SendWritesACommandAndShowsTheAnswerToAQuery()
        {
            using (var bench = new Bench("9171"))
            using (var app = new App())
            {
                Connect(app);
                app.SetText("txtCmd", "VSET1 2.5");
                app.Click("btnSend");
                // A set gives no reply to read back, so the test polls the Supply's first VSet
                // entry until it holds 2.5.
                App.WaitUntil(() => bench.Supply.VSet[0] == 2.5, 5, "VSET1 2.5");

                app.SetText("txtCmd", "VOLT?");
                app.Click("btnSend");
                // Click returns after the handler, so the log already holds both lines: the query
                // ending in "<--" and the reply ending in "-->", which is 2.5 with four decimals.
                var log = app.Text("txtCmdLog").Split('\n');
                Assert.Contains(log, l => l.EndsWith("<-- VOLT?"));
                Assert.Contains(log, l => l.EndsWith("--> 2.5000"));
            }
        }
    }
}
