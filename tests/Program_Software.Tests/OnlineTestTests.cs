/*
 * xUnit tests that drive the online-test page of Form1 against the supply held by Bench, through
 * the App wrapper. Each test connects over GPIB and builds a step list, either through the edit
 * dialogs or directly in the form's private list. It then runs, saves, loads or stops that list
 * and checks the log text, charts, written CSV files and the supply's output state. Every touch of
 * the form goes through app.Run. Dialogs and message boxes are opened with the Post calls and then
 * answered with Fill, Answer or AnswerFileDialog.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Xunit;

namespace Program_Software.Tests
{
    public class OnlineTestTests
    {
        /// <summary>
        /// Reads the form's private step list by field name; the tests both inspect and change it
        /// through this reference.
        /// </summary>
        static List<OnlineTestSetting> Steps(App app) => app.Field<List<OnlineTestSetting>>("onlineTestSettingList");

        static void AddSteps(App app, params OnlineTestSetting[] steps)
        {
            app.Run(() =>
            {
                Steps(app).AddRange(steps);
                // Appending to the list alone leaves the grid stale, so the private
                // UpdateOnlineDataGridView is invoked by reflection afterwards. Both happen inside
                // one app.Run call, so the list and the grid change together.
                typeof(Form1).GetMethod("UpdateOnlineDataGridView", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(app.Form, null);
            });
        }

        /// <summary>
        /// Builds a step whose period is in seconds; the CH2 values default to zero, which the
        /// one-channel tests rely on.
        /// </summary>
        static OnlineTestSetting Step(double seconds, double v1, double i1, double v2 = 0, double i2 = 0) =>
            new OnlineTestSetting { TimeValue = seconds, TimeUnit = "sec", Volt1 = v1, Curr1 = i1, Volt2 = v2, Curr2 = i2 };

        /// <summary>The files the program wrote under Application.StartupPath with a Windows path: the backslashes stand in their names.</summary>
        static string[] Written(string folder, string prefix)
        {
            string start = Application.StartupPath + "\\" + folder + "\\" + prefix;
            // Lists the folder that Path.GetDirectoryName takes from the built prefix and keeps
            // only the full paths that begin with the prefix. Callers compare a listing taken
            // before a run with one taken after to find the new file.
            return Directory.GetFiles(Path.GetDirectoryName(start)).Where(f => f.StartsWith(start)).ToArray();
        }

        /// <summary>
        /// Starts a run and blocks until the log shows the end marker, then until btnOnlineTest is
        /// enabled again. Assertions on outputs and files therefore only follow a finished run.
        /// Returns the whole log.
        /// </summary>
        static string RunAndWait(App app, string end = "(PROCEDURE FINISHED)", int seconds = 60)
        {
            app.Click("btnOnlineTest");
            App.WaitUntil(() => app.Text("txtLog").Contains(end), seconds, end);
            App.WaitUntil(() => app.Run(() => app.Get<Button>("btnOnlineTest").Enabled), 10, "the buttons back");
            return app.Text("txtLog");
        }

        [Fact]
        public void TheStepListIsEditedThroughItsDialogs()
        {
            using (new Bench("9171", serial: false))
            using (var app = new App())
            {
                CommunicationTests.Connect(app, gpib: true);
                app.PostClick("btnAddStep");
                var dialog = app.WaitForm(f => f is EditOnline_CH1);
                // The dialog stays open after each refusal, so later Fill calls only change the
                // fields they name; a period of 0.05 is refused.
                app.Fill(dialog, "btnSave", "txtTime", "0.05");
                Assert.Equal("The value of time is out of the range.", app.Answer());
                // With a time of 1.55 and 15 V, 6 A is still refused; the next Fill changes only
                // the current.
                app.Fill(dialog, "btnSave", "txtTime", "1.55", "txtVolt1", "15", "txtCurr1", "6");
                Assert.Equal("The value of current is out of the range.", app.Answer());
                app.Fill(dialog, "btnSave", "txtCurr1", "4.56789");
                App.WaitUntil(() => Steps(app).Count == 1, 5, "the new step");
                App.WaitUntil(() => dialog.IsDisposed, 5, "the dialog to be disposed");
                // Values are cut, not rounded: 1.55 s becomes "1.5sec" and 4.56789 A becomes
                // 4.567, where rounding would give 4.568.
                Assert.Equal("1.5sec", Steps(app)[0].TimeIntegrate);
                Assert.Equal(4.567, Steps(app)[0].Curr1);

                app.PostClick("btnAddStep");
                app.Fill(app.WaitForm(f => f is EditOnline_CH1), "btnSave", "txtTime", "2", "txtVolt1", "3");
                App.WaitUntil(() => Steps(app).Count == 2, 5, "a second step");
                // The second step keeps the default current; column 1 of its grid row shows the
                // period "2".
                Assert.Equal("2", app.Run(() => app.Get<DataGridView>("dgvOnlineTest").Rows[1].Cells[1].Value.ToString()));

                // Double-clicking row 0 at column 3 reopens the first step, whose 15 V shows with
                // three decimals.
                app.PostDoubleClick("dgvOnlineTest", 3, 0);
                dialog = app.WaitForm(f => f is EditOnline_CH1);
                Assert.Equal("15.000", app.Run(() => dialog.Controls.Find("txtVolt1", true)[0].Text));
                app.Run(() => ((ComboBox)dialog.Controls.Find("cmbUnit", true)[0]).Text = "min");
                app.Fill(dialog, "btnSave", "txtVolt1", "9");
                App.WaitUntil(() => Steps(app)[0].Volt1 == 9, 5, "the edited step");
                App.WaitUntil(() => dialog.IsDisposed, 5, "the dialog to be disposed");
                // Switching the unit to min makes the 1.5 period 90 seconds in RunSeconde.
                Assert.Equal(90, Steps(app)[0].RunSeconde);

                // A click on column 0 of row 0 deletes the first step; the remaining step moves up
                // and is renumbered to Index 1.
                app.PostCellEvent("dgvOnlineTest", "OnCellClick", 0, 0);
                App.WaitUntil(() => Steps(app).Count == 1, 5, "the deleted step");
                Assert.Equal(3, Steps(app)[0].Volt1);
                Assert.Equal(1, Steps(app)[0].Index);

                app.PostClick("btnOnlineNew");
                // New asks first and only clears the list after Yes.
                Assert.Equal("This action will be remove existing items.", app.Answer("Yes"));
                App.WaitUntil(() => Steps(app).Count == 0, 5, "New");
            }
        }

        [Fact]
        public void ATwoChannelStepIsAddedAndEditedThroughTheCh2Dialog()
        {
            using (new Bench("9173", serial: false))
            using (var app = new App())
            {
                CommunicationTests.Connect(app, gpib: true);
                app.PostClick("btnAddStep");
                // The 9173 opens EditOnline_CH2 instead of the CH1 dialog; CH2 voltage has its own
                // limit, and 21 is past it.
                var dialog = app.WaitForm(f => f is EditOnline_CH2);
                app.Fill(dialog, "btnSave", "txtVolt2", "21");
                Assert.Equal("The value of CH2 voltage is out of the range.", app.Answer());
                app.Fill(dialog, "btnSave", "txtVolt2", "2.5");
                App.WaitUntil(() => Steps(app).Count == 1, 5, "the new step");
                App.WaitUntil(() => dialog.IsDisposed, 5, "the dialog to be disposed");
                Assert.Equal(2.5, Steps(app)[0].Volt2);

                // Reopening shows 2.500, and an edit of the CH2 current alone is saved back into
                // the same step.
                app.PostDoubleClick("dgvOnlineTest", 3, 0);
                dialog = app.WaitForm(f => f is EditOnline_CH2);
                Assert.Equal("2.500", app.Run(() => dialog.Controls.Find("txtVolt2", true)[0].Text));
                app.Fill(dialog, "btnSave", "txtCurr2", "1.5");
                App.WaitUntil(() => Steps(app)[0].Curr2 == 1.5, 5, "the edited step");
                App.WaitUntil(() => dialog.IsDisposed, 5, "the dialog to be disposed");
            }
        }

        [Fact]
        public void SaveWritesTheScriptAndLoadReadsItBackOrRefusesIt()
        {
            using (new Bench("9171", serial: false))
            using (var app = new App())
            {
                // A fresh temp folder per run keeps earlier script files from matching.
                string dir = Path.Combine(Path.GetTempPath(), "online_" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(dir);
                CommunicationTests.Connect(app, gpib: true);
                // The second step uses a min period, so the unit is written and read back as
                // given.
                AddSteps(app, Step(1.5, 5, 1), new OnlineTestSetting { TimeValue = 2, TimeUnit = "min", Volt1 = 12.5, Curr1 = 0.25 });

                string file = Path.Combine(dir, "9171_test_US.csv");
                app.PostClick("btnOnlineSave");
                app.AnswerFileDialog(file);
                Assert.Equal("Save successful", app.Answer());
                // The script is a header, then one line per step: a three-digit step number, the
                // period with its unit, the voltage and the current, e.g. "002,2min,12.5,0.25".
                Assert.Equal(new[] { "Step,Period,V(10/20V),I(10/5A)", "001,1.5sec,5,1", "002,2min,12.5,0.25" }, File.ReadAllLines(file));

                app.PostClick("btnOnlineNew");
                app.Answer("Yes");
                App.WaitUntil(() => Steps(app).Count == 0, 5, "New");
                app.PostClick("btnOnlineLoad");
                app.AnswerFileDialog(file);
                App.WaitUntil(() => Steps(app).Count == 2, 5, "the loaded steps");
                Assert.Equal("2min", Steps(app)[1].TimeIntegrate);
                Assert.Equal(12.5, Steps(app)[1].Volt1);

                // Writes a script and opens Load, answering its confirmation only when steps
                // exist, since Load asks only then. It then picks the file and checks the refusal
                // message.
                void Refused(string name, string[] lines, string message)
                {
                    File.WriteAllLines(Path.Combine(dir, name), lines);
                    bool confirm = Steps(app).Count > 0;
                    app.PostClick("btnOnlineLoad");
                    if (confirm) app.Answer("Yes");
                    app.AnswerFileDialog(Path.Combine(dir, name));
                    Assert.Equal(message, app.Answer());
                }
                // The same content without the _US name ending is refused as a culture mismatch.
                Refused("9171_test.csv", File.ReadAllLines(file), "File Culture Error: your culture US");
                // Six fields per line are not accepted for a one-channel model.
                Refused("fields_US.csv", new[] { "Step,Period,V,I,V2,I2", "001,1sec,1,1,1,1" }, "This online test script format is not correct.");
                // Row numbers count the header, so the bad second step is row 3; after this
                // refusal the list is empty.
                Refused("range_US.csv", new[] { "Step,Period,V,I", "001,1sec,1,1", "002,1sec,21,1" }, "The value of voltage is out of the range at row 3.");
                Assert.Empty(Steps(app));
                // 301 steps are refused with the limit message, yet the first 300 are kept and
                // btnAddStep is disabled at the limit.
                Refused("many_US.csv", new[] { "Step,Period,V,I" }.Concat(Enumerable.Range(1, 301).Select(i => $"{i:000},1sec,1,1")).ToArray(), "The maximum of online test items is 300.");
                App.WaitUntil(() => Steps(app).Count == 300, 5, "300 steps");
                Assert.False(app.Run(() => app.Get<Button>("btnAddStep").Enabled));
            }
        }

        [Fact]
        public void DelayAndMeasuringTimeAreTakenByTheirUpdateButtonsAndChecked()
        {
            using (new Bench("9171", serial: false))
            using (var app = new App())
            {
                CommunicationTests.Connect(app, gpib: true);
                app.SetText("txtDelayTime", "100");
                app.Click("btnUpDelay");
                // 100 ms comes back as 400 in both the box and the run label, while 900 is taken
                // as it is into delayTime.
                Assert.Equal(new[] { "400", "400" }, new[] { app.Text("txtDelayTime"), app.Text("lbRunDelayTime") });
                app.SetText("txtDelayTime", "900");
                app.Click("btnUpDelay");
                Assert.Equal(900, app.Field<int>("delayTime"));
                Assert.Equal("900", app.Text("lbRunDelayTime"));

                app.SetText("txtMeasTime", "200");
                app.Click("btnUpMeas");
                Assert.Equal("200", app.Text("lbRunMeasTime"));
                app.PostClick("btnOnlineTest");
                // btnUpMeas accepts 200, but starting a run rejects it as not above 300 ms. 500
                // passes that check, and the run then stops because the list is empty.
                Assert.Equal("measTime:200 need to larger than 300 ms.", app.Answer());
                app.SetText("txtMeasTime", "500");
                app.Click("btnUpMeas");
                app.PostClick("btnOnlineTest");
                Assert.Equal("No data can be tested.", app.Answer());
            }
        }

        [Fact]
        public void AOneChannelRunSetsEachStepReadsTheOutputAndWritesTheCsvForEachLoop()
        {
            using (var bench = new Bench("9171", serial: false))
            using (var app = new App())
            {
                CommunicationTests.Connect(app, gpib: true);
                AddSteps(app, Step(1.2, 5, 1), Step(1.2, 8, 0.3));
                app.Run(() => app.Get<CheckBox>("ckbEnable").Checked = true);
                app.SetText("cmbLoop", "2");
                // Snapshot of the existing output files, so the file this run writes is the single
                // new one.
                var before = Written("OnlineTest_Output", "9171_");

                string log = RunAndWait(app);
                Assert.Contains("[Loop#2]", log);
                Assert.Contains("5.000/0.500", log);   // 5 V into 10 ohm
                Assert.Contains("3.000/0.300", log);   // 8 V limited at 0.3 A
                // txtCount shows finished loops over total; after the run CH1 reads OFF and the
                // supply's output is off.
                Assert.Equal("2/2", app.Text("txtCount"));
                Assert.Equal("OFF", app.Text("txtVoltCH1"));
                Assert.False(bench.Supply.Output[0]);
                var volts = app.Run(() => app.Get<Chart>("chartVoltCH1").Series[0].Points.Select(p => p.YValues[0]).ToList());
                Assert.Contains(5.0, volts);
                Assert.Contains(3.0, volts);

                var csv = File.ReadAllLines(Written("OnlineTest_Output", "9171_").Except(before).Single());
                // One CSV file for the whole run, holding one "Loop," line per loop and a row for
                // the 5 V step read as 5 V and 0.5 A.
                Assert.Equal(2, csv.Count(l => l.StartsWith("Loop,")));
                Assert.Contains(csv, l => l.EndsWith(",CH1,=,5,V,0.5,A"));
            }
        }

        [Fact]
        public void StopBreaksARunAndTurnsTheOutputOff()
        {
            using (var bench = new Bench("9171", serial: false))
            using (var app = new App())
            {
                CommunicationTests.Connect(app, gpib: true);
                // A 600 s step would outlast the test, so only Stop ends it. The test waits for a
                // 2.000 V reading first, so the output is on when Stop is pressed.
                AddSteps(app, Step(600, 2, 1));
                app.Click("btnOnlineTest");
                App.WaitUntil(() => app.Text("txtLog").Contains("[Reading]"), 20, "the run");
                App.WaitUntil(() => app.Text("txtVoltCH1") == "2.000", 5, "a reading");
                app.Click("btnOnlineStop");
                App.WaitUntil(() => app.Text("txtLog").Contains("(USER BREAK)"), 10, "the break");
                Assert.False(bench.Supply.Output[0]);
            }
        }

        [Fact]
        public void ATwoChannelRunSetsAndReadsBothOutputsAndAFailedReadTurnsBothOff()
        {
            using (var bench = new Bench("9173", serial: false))
            using (var app = new App())
            {
                CommunicationTests.Connect(app, gpib: true);
                AddSteps(app, Step(1.2, 5, 1, 2, 0.1));
                string log = RunAndWait(app);
                // CH2 asks for 2 V with a 0.1 A limit and reads back 1.000 V at 0.10000 A, while
                // CH1 gives 5 V at 0.5 A.
                Assert.Contains("CH1 = 5.000/0.50000; CH2 = 1.000/0.10000", log);
                Assert.Equal(1.0, app.Run(() => app.Get<Chart>("chartVoltCH2").Series[0].Points.Last().YValues[0]));
                Assert.False(bench.Supply.Output[0] || bench.Supply.Output[1]);
                Assert.Equal("OFF", app.Text("txtVoltCH2"));

                // a reading of either channel that fails ends the run with both outputs off
                var faulty = Faulty.Install(app, "", failWrite: true);
                foreach (string channel in new[] { "1", "2" })
                {
                    // The faulty command is switched to each channel's combined voltage and
                    // current query in turn. Each run must end with that channel's error message
                    // and both outputs off.
                    faulty.Command = $"VOUT{channel}?;IOUT{channel}?";
                    app.Click("btnOnlineTest");
                    Assert.StartsWith($"Get CH{channel} Value Error!!!", app.Answer());
                    App.WaitUntil(() => app.Run(() => app.Get<Button>("btnOnlineTest").Enabled), 10, "the buttons back");
                    Assert.False(bench.Supply.Output[0] || bench.Supply.Output[1]);
                }
            }
        }

        [Fact]
        public void RealtimeOutputWritesTheLastRunsReadings()
        {
            using (new Bench("9171", serial: false))
            using (var app = new App())
            {
                CommunicationTests.Connect(app, gpib: true);
                AddSteps(app, Step(1.2, 4, 1));
                RunAndWait(app);
                // The realtime file is written by the button press after the run, so the wait is
                // on a new file appearing rather than on the log.
                var before = Written("OnlineTest_RealtimeOutput", "RealTime_9171_");
                app.PostClick("btn_RealtimeFloder");
                App.WaitUntil(() => Written("OnlineTest_RealtimeOutput", "RealTime_9171_").Length > before.Length, 5, "the realtime file");
                string file = Written("OnlineTest_RealtimeOutput", "RealTime_9171_").Except(before).Single();
                // The file name ends with the culture tag _US.
                Assert.EndsWith("_US.csv", file);
                string text = File.ReadAllText(file);
                Assert.Contains("[Loop#1]", text);
                // 4 V at a 1 A limit reads 4 V and 0.4 A, so the row shows 1.6 W, the product of
                // the two.
                Assert.Contains(",CH1,=,4,V,0.4,A,1.6,W", text);
                // there is no file manager here to show the folder: the program says so
                Assert.StartsWith("RealTime Output Folder cannot be open.", app.Answer());
            }
        }

        [Fact]
        public void ADr2004RunSetsTheRangeFirstAndSkipsStepsAboveIt()
        {
            using (var bench = new Bench("9184", serial: false))
            using (var app = new App())
            {
                CommunicationTests.Connect(app, gpib: true);
                // The low range is chosen before the steps exist; after the run HighRange stays
                // false.
                app.Run(() => app.Get<RadioButton>("rbLow").Checked = true);
                AddSteps(app, Step(1.2, 150, 0.5), Step(1.2, 50, 1.5));
                string log = RunAndWait(app);
                Assert.False(bench.Supply.HighRange);
                // 150 V lies above the low range, so step 1 never appears in the log, and the
                // supply's last voltage setting is step 2's 50 V.
                Assert.DoesNotContain("Step#1", log);
                Assert.Contains("Step#2", log);
                Assert.Equal(50, bench.Supply.VSet[0]);
            }
        }
    }
}
