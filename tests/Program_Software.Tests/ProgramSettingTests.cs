/*
 * xUnit tests for the program page, which holds ten programs in the form's private
 * programSettingList, each with a repeat, a next program and a list of steps. They edit programs
 * through the grid, the EditProgram dialogs and the combo boxes. They also save and load them as
 * CSV scripts and send them to or read them from the supply held by Bench. Dump flattens every
 * program into one string, so a whole set can be compared before and after a save, load or device
 * round trip.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Program_Software.Tests
{
    public class ProgramSettingTests
    {
        static List<ProgramSetting> Programs(App app) => app.Field<List<ProgramSetting>>("programSettingList");

        /// <summary>
        /// Writes each program as Index:Repeat:NextIndex: followed by its steps joined with commas,
        /// each step as eight slash-separated values, and joins programs with "|". Since steps use
        /// only slashes inside, splitting one program's dump at commas yields its steps in order.
        /// </summary>
        static string Dump(IEnumerable<ProgramSetting> programs) => string.Join("|", programs.Select(p =>
            $"{p.Index}:{p.Repeat}:{p.NextIndex}:" + string.Join(",", p.ValueList.Select(v => $"{v.Order}/{v.OnTime}/{v.Volt1}/{v.SRV1}/{v.Curr1}/{v.Volt2}/{v.SRV2}/{v.Curr2}"))));

        /// <summary>
        /// Selects a program by its 1-based number and sets its step count through cmbStep, which
        /// resizes that program's step list.
        /// </summary>
        static void SetSteps(App app, int program, int steps)
        {
            app.Run(() => app.Get<ComboBox>("cmbProgram").SelectedIndex = program - 1);
            app.SetText("cmbStep", steps.ToString());
        }

        [Fact]
        public void EditingAOneChannelProgramKeepsItsStepsRepeatAndNextAndChecksTheDialog()
        {
            using (new Bench("9171", serial: false))
            using (var app = new App())
            {
                CommunicationTests.Connect(app, gpib: true);
                SetSteps(app, 2, 3);
                app.SetText("txtRepeat", "7");
                app.SetText("cmbNext", "3");
                Assert.Equal(3, app.Run(() => app.Get<DataGridView>("dgvProgram").Rows.Count));
                // The grid shows one row per step, and the counter reports used steps against 150.
                Assert.Equal("Used Steps = 3 / 150", app.Text("lbStepCount"));
                app.Run(() => app.Get<ComboBox>("cmbProgram").SelectedIndex = 0);
                Assert.Equal("0", app.Text("txtRepeat"));
                app.Run(() => app.Get<ComboBox>("cmbProgram").SelectedIndex = 1);
                // Each program keeps its own repeat, next and step count when another program is
                // selected and it is then reselected.
                Assert.Equal(new[] { "7", "3", "3" }, new[] { app.Text("txtRepeat"), app.Text("cmbNext"), app.Text("cmbStep") });
                app.SetText("txtRepeat", "9000");
                // A repeat of 9000 is stored as 5000.
                Assert.Equal(5000, Programs(app)[1].Repeat);

                // the one-channel dialog: a value past the model's limit is refused, a good one is cut to its decimals or kept as typed
                app.PostDoubleClick("dgvProgram", 2, 1);
                var dialog = app.WaitForm(f => f is EditProgram_CH1);
                app.Fill(dialog, "btnSave", "txtVolt1", "25");
                Assert.Equal("The value of voltage is out of the range.", app.Answer());
                app.Fill(dialog, "btnSave", "txtTime", "2", "txtVolt1", "12.3456", "txtSRV1", "3", "txtCurr1", "2.01");
                Assert.Equal("The value of SRV is out of the range.", app.Answer());
                app.Fill(dialog, "btnSave", "txtSRV1", "1.2345");
                // Numbers are cut to three decimals: 12.3456 V becomes 12.345 and SRV 1.2345
                // becomes 1.234, while 2.01 A and an on-time of 2 stay as typed. Index [1] of the
                // split is the second step.
                App.WaitUntil(() => Dump(new[] { Programs(app)[1] }).Split(',')[1] == "2/2/12.345/1.234/2.01/0/0/0", 5, "the saved step");
                App.WaitUntil(() => dialog.IsDisposed, 5, "the dialog to be disposed");
                Assert.Equal("12.345", app.Run(() => app.Get<DataGridView>("dgvProgram").Rows[1].Cells[2].FormattedValue.ToString()));
                var chart = app.Get<System.Windows.Forms.DataVisualization.Charting.Chart>("programChart");
                // The X values are running sums of the three on-times 0.01, 2 and 0.01, giving
                // 0.01, 2.01 and 2.02. The Y axis top equals the largest voltage, 12.345.
                Assert.Equal(new double[] { 0, 0, 0.01, 2.01, 2.02 }, app.Run(() => chart.Series[0].Points.Select(p => Math.Round(p.XValue, 3)).ToArray()));
                Assert.Equal(12.345, app.Run(() => chart.ChartAreas[0].AxisY.Maximum));

                // fewer steps only after Yes; New clears all after its confirmation
                app.Post(() => app.Get<ComboBox>("cmbStep").Text = "1");
                Assert.Equal("This action will be remove existing items.", app.Answer("Yes"));
                App.WaitUntil(() => Programs(app)[1].ValueList.Count == 1, 5, "one step left");
                app.PostClick("btnNew");
                app.Answer("Yes");
                App.WaitUntil(() => Programs(app).Sum(p => p.ValueList.Count) == 0, 5, "New to clear the programs");
                Assert.Equal("Used Steps = 0 / 150", app.Text("lbStepCount"));
            }
        }

        [Fact]
        public void ATwoChannelStepIsEditedInTheCh2DialogWithItsOwnLimits()
        {
            using (new Bench("9173", serial: false))
            using (var app = new App())
            {
                CommunicationTests.Connect(app, gpib: true);
                SetSteps(app, 1, 1);
                // One step in program 1, opened by double-clicking row 0 at column 1.
                app.PostDoubleClick("dgvProgram", 1, 0);
                var dialog = app.WaitForm(f => f is EditProgram_CH2);
                app.Fill(dialog, "btnSave", "txtVolt2", "21");
                Assert.Equal("The value of CH2 voltage is out of the range.", app.Answer());
                // above RealVolt1 the high range's current limit holds
                app.Fill(dialog, "btnSave", "txtVolt2", "12", "txtCurr2", "6");
                Assert.Equal("The value of CH2 current is out of the range.", app.Answer());
                app.Fill(dialog, "btnSave", "txtCurr2", "4.5");
                App.WaitUntil(() => Programs(app)[0].ValueList[0].Volt2 == 12, 5, "the CH2 values");
                App.WaitUntil(() => dialog.IsDisposed, 5, "the dialog to be disposed");
                Assert.Equal(4.5, Programs(app)[0].ValueList[0].Curr2);
                // Series 1 of the chart carries CH2, so its second point holds the new 12 V.
                Assert.Equal(12, app.Run(() => app.Get<System.Windows.Forms.DataVisualization.Charting.Chart>("programChart").Series[1].Points[1].YValues[0]));
            }
        }

        [Fact]
        public void SaveAsWritesTheScriptAndLoadReadsItBackOrRefusesIt()
        {
            using (new Bench("9171", serial: false))
            using (var app = new App())
            {
                string dir = Path.Combine(Path.GetTempPath(), "prog_" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(dir);
                CommunicationTests.Connect(app, gpib: true);
                SetSteps(app, 1, 2);
                SetSteps(app, 3, 1);
                app.SetText("txtRepeat", "4");
                app.SetText("cmbNext", "1");
                // Program 1 has two steps, and program 3 has one step with repeat 4 and next 1;
                // before records the whole set for comparison after the reload.
                string before = Dump(Programs(app));

                string file = Path.Combine(dir, "9171_test_US.csv");
                app.PostClick("btnSaveAs");
                app.AnswerFileDialog(file);
                Assert.Equal("Save successful", app.Answer());
                var lines = File.ReadAllLines(file);
                // Each program is written as a PROG line with its number, step total, repeat and
                // next, then a STEP header, one line per step and a blank line. New steps carry
                // 0.01 s, 0 V, SRV 2.5 and 0.1 A.
                Assert.Equal(new[] { "PROG,1,TOTA,2,REP,0,NEXT,0", "STEP,ON TIME,VOLT,SRV,CURR", "1,0.01,0,2.5,0.1", "2,0.01,0,2.5,0.1", "" }, lines.Take(5));
                Assert.Contains("PROG,3,TOTA,1,REP,4,NEXT,1", lines);

                app.PostClick("btnNew");
                app.Answer("Yes");
                // New clears the programs only when its message box has returned: until then Load would ask again
                App.WaitUntil(() => Programs(app).Sum(p => p.ValueList.Count) == 0, 5, "New to clear the programs");
                app.PostClick("btnLoad");
                app.AnswerFileDialog(file);
                App.WaitUntil(() => Dump(Programs(app)) == before, 5, "the loaded programs");
                Assert.Equal("2", app.Text("cmbStep"));

                // A copy without the _US name ending is refused on culture.
                File.Copy(file, Path.Combine(dir, "9171_test.csv"));
                app.PostClick("btnLoad");
                app.Answer("Yes");
                app.AnswerFileDialog(Path.Combine(dir, "9171_test.csv"));
                Assert.Equal("File Culture Error: your culture US", app.Answer());

                // The voltage of program 1 step 2 is raised to 30. Counting the PROG and STEP
                // lines, that is row 4, and the refusal leaves ten empty programs.
                File.WriteAllLines(Path.Combine(dir, "bad_US.csv"), lines.Select(l => l == "2,0.01,0,2.5,0.1" ? "2,0.01,30,2.5,0.1" : l));
                app.PostClick("btnLoad");
                app.Answer("Yes");
                app.AnswerFileDialog(Path.Combine(dir, "bad_US.csv"));
                Assert.Equal("The value of voltage is out of the range at row 4.", app.Answer());
                App.WaitUntil(() => Programs(app).Count == 10 && Programs(app).All(p => p.ValueList.Count == 0), 5, "the programs reset");

                // a program header that is not a number, or fewer than ten programs, is refused the same way
                foreach (var script in new[] { new[] { "PROG,one,TOTA,0,REP,0,NEXT,0" }, lines.Take(5).ToArray() })
                {
                    File.WriteAllLines(Path.Combine(dir, "part_US.csv"), script);
                    // No Yes is answered here: the programs are already empty, so Load asks
                    // nothing first.
                    app.PostClick("btnLoad");
                    app.AnswerFileDialog(Path.Combine(dir, "part_US.csv"));
                    Assert.Equal("This program script format is not correctly.", app.Answer());
                    App.WaitUntil(() => Programs(app).Count == 10 && Programs(app).All(p => p.ValueList.Count == 0), 5, "the programs reset");
                }
            }
        }

        /// <summary>
        /// Runs once on a 9172 under the default culture and once on a 9173 under de-DE, where the
        /// decimal separator is a comma. The decimal values must survive sending and reading in
        /// either format.
        /// </summary>
        [Theory]
        [InlineData("9172", null)]
        [InlineData("9173", "de-DE")]
        public void SendToTheSupplyThenReadBackGivesTheSamePrograms(string model, string culture)
        {
            using (var bench = new Bench(model, serial: false))
            using (var app = new App(culture))
            {
                CommunicationTests.Connect(app, gpib: true);
                SetSteps(app, 2, 2);
                app.SetText("txtRepeat", "3");
                app.SetText("cmbNext", "5");
                app.Run(() =>
                {
                    var steps = Programs(app)[1].ValueList;
                    // The 9172 current of 1.2345 has four decimals; the round trip below still has
                    // to return it unchanged.
                    steps[0].Volt1 = 1.5; steps[0].Curr1 = model == "9172" ? 1.2345 : 0.25; steps[0].OnTime = 0.5; steps[0].SRV1 = 1;
                    steps[1].Volt1 = 3; steps[1].OnTime = 1.25;
                    // Only the two-channel model gets CH2 values, so the 9173 round trip covers
                    // both channels.
                    if (model == "9173") { steps[0].Volt2 = 2; steps[0].Curr2 = 0.5; steps[1].Volt2 = 4; steps[1].SRV2 = 2; steps[1].Curr2 = 0.75; }
                });
                string sent = Dump(Programs(app));

                app.Click("btnSendDut");
                App.WaitUntil(() => app.Text("txtProgProcessLog").Contains("Send program data to machine...ok"), 30, "the send");
                // Program 2 on the form lands at index 1 of the supply's programs.
                Assert.Equal(3, bench.Supply.Programs[1].Repeat);
                Assert.Equal(2, bench.Supply.Programs[1].Steps.Count);

                app.PostClick("btnReadDut");
                app.Answer("Yes");
                App.WaitUntil(() => app.Text("txtProgProcessLog").Contains("Read program data from machine...ok"), 30, "the read");
                Assert.Equal(sent, Dump(Programs(app)));
                Assert.True(app.Run(() => app.Get<Button>("btnSendDut").Enabled && app.Get<Button>("btnProgramRun").Enabled));

                // an answer that is not a number fails the read: the programs start anew and the buttons come back
                Faulty.Install(app, model == "9172" ? "PROG:STEP:ONT?" : "PROG:STEP:VOLT2?", failWrite: false);
                app.PostClick("btnReadDut");
                app.Answer("Yes");
                Assert.StartsWith(model == "9172" ? "Read Format Error: " : "Read CH2 Format Error: ", app.Answer());
                Assert.Equal("Read failure, please try again.", app.Answer());
                App.WaitUntil(() => app.Run(() => app.Get<Button>("btnSendDut").Enabled && app.Get<Button>("btnProgramRun").Enabled), 10, "the buttons back");
                Assert.Equal(10, Programs(app).Count);
                Assert.Equal(0, Programs(app).Sum(p => p.ValueList.Count));
            }
        }

        [Fact]
        public void RunLastsWhileTheSupplyRunsTheProgramAndStopEndsIt()
        {
            using (var bench = new Bench("9171", serial: false))
            using (var app = new App())
            {
                CommunicationTests.Connect(app, gpib: true);
                // On the supply, index 1 lasts 1.5 s and index 2 lasts 600 s. Selecting index 1 in
                // cmbSelectProgram makes the supply's ProgramIndex 2.
                bench.Supply.Programs[1].Steps.Add(new Instrument.Step { OnTime = 1.5 });
                bench.Supply.Programs[2].Steps.Add(new Instrument.Step { OnTime = 600 });
                app.Run(() => app.Get<ComboBox>("cmbSelectProgram").SelectedIndex = 1);

                var started = DateTime.Now;
                app.Click("btnProgramRun");
                // The command log is the failure message, showing what was sent.
                Assert.True(2 == bench.Supply.ProgramIndex, app.Text("txtCmdLog"));
                Assert.False(app.Run(() => app.Get<Button>("btnProgramRun").Enabled));
                App.WaitUntil(() => app.Text("txtProgProcessLog").Contains("Stop running program with the machine ..."), 10, "the program's end");
                // The page waits for the program's end, so at least its 1.5 s pass before the run
                // buttons return.
                Assert.True(DateTime.Now - started >= TimeSpan.FromSeconds(1.5));
                Assert.True(app.Run(() => app.Get<Button>("btnProgramRun").Enabled && app.Get<Button>("btnReadDut").Enabled));

                app.Run(() => app.Get<ComboBox>("cmbSelectProgram").SelectedIndex = 2);
                app.Click("btnProgramRun");
                // The 600 s program is still running when Stop is clicked; PROG:RUN? on the supply
                // shows ON before and OFF after.
                Assert.Equal("ON", bench.Supply.Execute("PROG:RUN?"));
                app.Click("btnProgramStop");
                App.WaitUntil(() => app.Run(() => app.Get<Button>("btnProgramRun").Enabled), 5, "Stop");
                Assert.Equal("OFF", bench.Supply.Execute("PROG:RUN?"));
            }
        }
    }
}
