/*
 * Sends the machine its stored programs, reads them back, runs a chosen program and starts the
 * online test, all through text commands passed to ExecuteCommand. Sending and reading walk
 * programSettingList with a 50 ms pause after each command; reading rebuilds that list from the
 * machine's replies. Running a program starts a background thread that polls the machine every 500
 * ms. The UI and worker threads share the isProgramRun, isPressProgramStop, isOnlineRun and
 * isStopOnlineTest flags. Worker threads change controls only through Invoke.
 */
using LanveTra;
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Reflection;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Management;

namespace Program_Software
{
    public partial class Form1 : Form
    {
        #region Program

        /// <summary>
        /// Touches controls only through Invoke, so it can run on a worker thread. The catch does
        /// not rethrow, so the method always reaches its last line.
        /// </summary>
        private void SendDutProgramThread()
        {
            // Set for the whole upload and cleared at the end on both success and failure.
            isProgramRun = true;
            try
            {
                AddTextBoxString(txtProgProcessLog, "Send program data to machine...");
                // All programs on the machine are cleared first, so a program with no steps in the
                // list ends up empty there rather than keeping old steps.
                ExecuteCommand(icom, cc, false, "PROG:CLE:ALL");
                Thread.Sleep(50);
                // Programs with no steps are skipped, so they are never selected or written.
                foreach (ProgramSetting ps in programSettingList.Where(ps => ps.ValueList.Count > 0))
                {
                    // The program is selected by index before its repeat count, step total, steps
                    // and next index are written.
                    ExecuteCommand(icom, cc, false, "PROG " + ps.Index.ToString());
                    Thread.Sleep(50);
                    ExecuteCommand(icom, cc, false, "PROG:REP " + ps.Repeat.ToString());
                    Thread.Sleep(50);
                    ExecuteCommand(icom, cc, false, "PROG:TOTA " + ps.ValueList.Count.ToString());
                    Thread.Sleep(50);
                    foreach (ProgramValue pv in ps.ValueList)
                    {
                        ExecuteCommand(icom, cc, false, "PROG:STEP " + pv.Order.ToString());
                        Thread.Sleep(50);
                        // The format string is "0." followed by vp. If vp held "00", 12.5 would
                        // give "12.50". In a culture whose decimal separator is a comma the result
                        // is "12,50", and the Replace turns it back into "12.50" for the machine.
                        ExecuteCommand(icom, cc, false, "PROG:STEP:VOLT " + pv.Volt1.ToString("0." + vp).Replace(",", "."));
                        Thread.Sleep(50);
                        ExecuteCommand(icom, cc, false, "PROG:STEP:VOLT:SR " + pv.SRV1.ToString("0." + vp).Replace(",", "."));
                        Thread.Sleep(50);
                        // Currents use ip for their decimal places instead of vp.
                        ExecuteCommand(icom, cc, false, "PROG:STEP:CURR " + pv.Curr1.ToString("0." + ip).Replace(",", "."));
                        Thread.Sleep(50);
                        ExecuteCommand(icom, cc, false, "PROG:STEP:VOLT2 " + pv.Volt2.ToString("0." + vp).Replace(",", "."));
                        Thread.Sleep(50);
                        ExecuteCommand(icom, cc, false, "PROG:STEP:VOLT2:SR " + pv.SRV2.ToString("0." + vp).Replace(",", "."));
                        Thread.Sleep(50);
                        ExecuteCommand(icom, cc, false, "PROG:STEP:CURR2 " + pv.Curr2.ToString("0." + ip).Replace(",", "."));
                        Thread.Sleep(50);
                        // On-time is formatted with the voltage precision vp.
                        ExecuteCommand(icom, cc, false, "PROG:STEP:ONT " + pv.OnTime.ToString("0." + vp).Replace(",", "."));
                        Thread.Sleep(50);
                    }
                    // Written after the last step of this program. The value comes from NextIndex
                    // unchanged.
                    ExecuteCommand(icom, cc, false, "PROG:NEXT " + ps.NextIndex.ToString());
                    Thread.Sleep(50);
                }
                // Sent once, after every program has been written.
                ExecuteCommand(icom, cc, false, "PROG:SAV");
                AddTextBoxString(txtProgProcessLog, "Send program data to machine...ok");

                // Re-enables the read and run buttons on the UI thread.
                btnReadDut.Invoke(
                    new MethodInvoker(() =>
                    {
                        btnReadDut.Enabled = true;
                        btnProgramRun.Enabled = true;
                    }
                    ));             
            }
            catch(Exception ex)
            {
                ex.ToString();
                // An exception from any command ends the upload at that point. Commands that were
                // already sent, including the initial clear, stay in effect.
                AddTextBoxString(txtProgProcessLog, "Send program data to machine...fail");
                btnReadDut.Invoke(
                    new MethodInvoker(() =>
                    {
                        btnReadDut.Enabled = true;
                        btnProgramRun.Enabled = true;
                    }
                    ));                
                // The warning is shown from the calling thread after the buttons have been
                // re-enabled.
                MessageBox.Show("Send failure, please try again.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            isProgramRun = false;
        }

        /// <summary>
        /// Reads programs 1 to 10 back from the machine into a new programSettingList, one step at
        /// a time. If every read succeeds, the chart and buttons are refreshed. Any failure resets
        /// the settings instead.
        /// </summary>
        private void ReadDutProgramThread()
        {
            isProgramRun = true;
            try
            {
                AddTextBoxString(txtProgProcessLog, "Read program data from machine...");
                // The old list is replaced before any command is sent. Until the catch calls
                // InitializeProgramSetting, it holds only the programs read so far.
                programSettingList = new List<ProgramSetting>();
                string sTime = string.Empty;
                string sVolt = string.Empty;
                string sSRV = string.Empty;
                string sCurr = string.Empty;
                string sCmd = string.Empty; 
                // The number of programs is fixed at 10, whatever the list held before.
                for (int progIndex = 1; progIndex <= 10; progIndex++)
                {
                    ExecuteCommand(icom, cc, false, "PROG " + progIndex.ToString());
                    Thread.Sleep(50);
                    // int.Parse throws on a reply that is not an integer, and the outer catch
                    // handles it.
                    int totalSteps = int.Parse(ExecuteCommand(icom, cc, true, "PROG:TOTA?"));
                    ProgramSetting ps = new ProgramSetting();
                    ps.Index = progIndex;
                    ps.ValueList = new List<ProgramValue>();
                    // A program with zero steps is still added. Its Repeat and NextIndex keep
                    // their defaults and its ValueList is empty.
                    if (totalSteps > 0)
                    {
                        ps.Repeat = int.Parse(ExecuteCommand(icom, cc, true, "PROG:REP?"));
                        ps.NextIndex = int.Parse(ExecuteCommand(icom, cc, true, "PROG:NEXT?"));

                        double db_Time = 0, db_Volt = 0, db_SRV = 0, db_Curr = 0, db_Volt2 = 0, db_SRV2 = 0, db_Curr2 = 0; 
                        int i = 1;
                        for (; i <= totalSteps; i++)
                        {
                            // This reply is kept only so the format-error messages can show it.
                            sCmd = ExecuteCommand(icom, cc, false, "PROG:STEP " + i.ToString());
                            Thread.Sleep(50);
                            // Replies are parsed with double.TryParse in the current culture. When
                            // _uiCulture does not contain "US", dots become commas, so "12.500" is
                            // read as "12,500". This relies on the current culture's separator
                            // matching that choice.
                            if (_uiCulture.Contains("US"))
                            {
                                sTime = ExecuteCommand(icom, cc, true, "PROG:STEP:ONT?");
                                sVolt = ExecuteCommand(icom, cc, true, "PROG:STEP:VOLT?");
                                sSRV  = ExecuteCommand(icom, cc, true, "PROG:STEP:VOLT:SR?");
                                sCurr = ExecuteCommand(icom, cc, true, "PROG:STEP:CURR?");
                            } else
                            {
                                sTime = ExecuteCommand(icom, cc, true, "PROG:STEP:ONT?").Replace(".", ",");
                                sVolt = ExecuteCommand(icom, cc, true, "PROG:STEP:VOLT?").Replace(".", ",");
                                sSRV  = ExecuteCommand(icom, cc, true, "PROG:STEP:VOLT:SR?").Replace(".", ",");
                                sCurr = ExecuteCommand(icom, cc, true, "PROG:STEP:CURR?").Replace(".", ",");
                            }
                            bool readTime = double.TryParse(sTime, out db_Time);
                            bool readVolt = double.TryParse(sVolt, out db_Volt);
                            bool readSRV  = double.TryParse(sSRV, out db_SRV);
                            bool readCurr = double.TryParse(sCurr, out db_Curr);
                            // If any of the four values fails to parse, they are shown and a
                            // FormatException is thrown. The outer catch then resets the program
                            // settings.
                            if (!(readTime && readVolt && readSRV && readCurr))
                            {
                                MessageBox.Show(string.Format("Read Format Error: Program:{0}; time:{1}; volt:{2}; slew_Volt{3}; curr:{4}",
                                    sCmd, db_Time, db_Volt, db_SRV, db_Curr));
                                throw new FormatException();
                            }
                            // Order is the 1-based step number. The channel-2 fields stay unset
                            // here and are filled in by the second pass.
                            ps.ValueList.Add(new ProgramValue() { Order = i, OnTime = db_Time, Volt1 = db_Volt, SRV1 = db_SRV, Curr1 = db_Curr });
                        }
                        // The second pass only runs on two-channel products. It selects each step
                        // again and reads the channel-2 values.
                        if(runProduct.Channel == 2)
                        {
                            string sVolt2 = string.Empty;
                            string sSRV2 = string.Empty;
                            string sCurr2 = string.Empty;
                            i = 1;
                            for (; i <= totalSteps; i++)
                            {
                                ExecuteCommand(icom, cc, false, "PROG:STEP " + i.ToString());
                                Thread.Sleep(50);
                                if (_uiCulture.Contains("US"))
                                {
                                    sVolt2 = ExecuteCommand(icom, cc, true, "PROG:STEP:VOLT2?");
                                    sSRV2  = ExecuteCommand(icom, cc, true, "PROG:STEP:VOLT2:SR?");
                                    sCurr2 = ExecuteCommand(icom, cc, true, "PROG:STEP:CURR2?");
                                } else
                                {
                                    sVolt2 = ExecuteCommand(icom, cc, true, "PROG:STEP:VOLT2?").Replace(".", ",");
                                    sSRV2  = ExecuteCommand(icom, cc, true, "PROG:STEP:VOLT2:SR?").Replace(".", ",");
                                    sCurr2 = ExecuteCommand(icom, cc, true, "PROG:STEP:CURR2?").Replace(".", ",");
                                }

                                double db;
                                bool readTime = double.TryParse(sTime, out db);
                                bool readVolt = double.TryParse(sVolt2, out db_Volt2);
                                bool readSRV = double.TryParse(sSRV2, out db_SRV2);
                                bool readCurr = double.TryParse(sCurr2, out db_Curr2);
                                if (!(readTime && readVolt && readSRV && readCurr))
                                {
                                    MessageBox.Show(string.Format("Read CH2 Format Error: Program:{0}; time:{1}; volt:{2}; slew_Volt{3}; curr:{4}",
                                        sCmd, db, db_Volt2, db_SRV2, db_Curr2));
                                    throw new FormatException();
                                }
                                // Steps are numbered from 1 and the list from 0, so step i is
                                // entry i-1. The first pass added exactly totalSteps entries in
                                // that order.
                                ps.ValueList[i - 1].Volt2 = db_Volt2; ps.ValueList[i - 1].SRV2 = db_SRV2; ps.ValueList[i - 1].Curr2 = db_Curr2;
                            }

                        }
                    }
                    programSettingList.Add(ps);
                }
                AddTextBoxString(txtProgProcessLog, "Read program data from machine...ok");
                // On the UI thread, cmbProgram_SelectedIndexChanged is called with null arguments
                // to redraw from the new list.
                programChart.Invoke(
                    new MethodInvoker(() =>
                    {
                        cmbProgram_SelectedIndexChanged(null, null);
                        btnSendDut.Enabled = true;
                        btnProgramRun.Enabled = true;
                    }
                    )); 
            }
            catch(Exception e)
            {
                e.ToString();
                AddTextBoxString(txtProgProcessLog, "Read program data from machine...fail");
                programChart.Invoke(
                    new MethodInvoker(() =>
                    {
                        // After a failed read the partial list is replaced by
                        // InitializeProgramSetting before the redraw.
                        InitializeProgramSetting();
                        cmbProgram_SelectedIndexChanged(null, null);
                        btnSendDut.Enabled = true;
                        btnProgramRun.Enabled = true;
                    }
                    ));     
                MessageBox.Show("Read failure, please try again.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            isProgramRun = false;
        }

        /// <summary>
        /// The combo text is sent unchanged as the program number. After 200 ms the run is switched
        /// on and the buttons are locked. The background thread that polls the run unlocks them
        /// when it finishes.
        /// </summary>
        private void btnProgramRun_Click(object sender, EventArgs e)
        {
            ExecuteCommand(icom, cc, false, "PROG " + cmbSelectProgram.Text);
            Thread.Sleep(200);
            ExecuteCommand(icom, cc, false, "PROG:RUN ON");
            AddTextBoxString(txtProgProcessLog, string.Format("Run program({0}) with the machine ...", cmbSelectProgram.Text));
            // Set here on the UI thread so that CheckProgramStatus, when it finishes, knows it
            // still has to restore the buttons.
            isProgramRun = true;
            isPressProgramStop = false;
            btnReadDut.Enabled = false;
            btnSendDut.Enabled = false;
            btnProgramRun.Enabled = false;
            // As a background thread, it does not keep the process alive if the form closes
            // mid-run.
            Thread th = new Thread(CheckProgramStatus);
            th.IsBackground = true;
            th.Start();
        }

        /// <summary>
        /// Polls the run state every 500 ms. The loop keeps going while the reply is "ON" or
        /// contains "Fail", so a failed query counts as still running. Any other reply ends it.
        /// </summary>
        private void CheckProgramStatus()
        {
            string progStatus = "ON";
            while (progStatus == "ON" || progStatus.Contains("Fail"))
            {
                Thread.Sleep(500);
                progStatus = ExecuteCommand(icom, cc, true, "PROG:RUN?").Trim();
                // A stop request is handled here and the flag is cleared, so "PROG:RUN OFF" is
                // sent once per click. The loop ends only when a later poll no longer reports ON.
                if (isPressProgramStop)
                {
                    isPressProgramStop = false;
                    ExecuteCommand(icom, cc, false, "PROG:RUN OFF");
                }
            }
            btnProgramStop.Invoke(
                new MethodInvoker(() =>
                {
                    // Only acts while isProgramRun is set. Clearing it makes any later completion
                    // leave the log and buttons alone.
                    if (isProgramRun)
                    {
                        AddTextBoxString(txtProgProcessLog, "Stop running program with the machine ...");
                        isProgramRun = false;
                        isPressProgramStop = false;
                        btnReadDut.Enabled = true;
                        btnSendDut.Enabled = true;
                        btnProgramRun.Enabled = true;
                    }
                }
					)); 
        }

        /// <summary>
        /// Only sets the flag. CheckProgramStatus sends the stop command at its next poll, up to
        /// about 500 ms later.
        /// </summary>
        private void btnProgramStop_Click(object sender, EventArgs e)
        {
            isPressProgramStop = true;
        }

        private void ckbEnable_CheckedChanged(object sender, EventArgs e)
        {
            // The loop selector is enabled only while the checkbox is ticked.
            if (ckbEnable.Checked) cmbLoop.Enabled = true; else cmbLoop.Enabled = false;
        }

        #endregion

        #region Online

        /// <summary>
        /// Checks the settings, sends the output setup commands, and starts OnlineTestThread unless
        /// an online test is already running.
        /// </summary>
        private void btnOnlineTest_Click(object sender, EventArgs e)
        {
            // Cleared before validation, so a rejected start still empties the recorded data.
            RecordRealTime.Clear();
            // measTime must be at least 300, so 250 is rejected and 300 is accepted.
            if (measTime < 300)
            {
                MessageBox.Show(string.Format("measTime:{0} need to larger than 300 ms.", measTime));
                return;
            }

            if (onlineTestSettingList.Count == 0)
            {
                MessageBox.Show("No data can be tested.");
                return;
            }
            // Sent before the isOnlineRun check, so this setup is sent whenever validation passes.
            ExecuteCommand(icom, cc, false, "VSET1 1");
            Thread.Sleep(500);
            if (runProduct.Channel == 2)
            {
                // Only two-channel products get TRACK 0 and OUTM SINGLE, each followed by a 50 ms
                // pause.
                ExecuteCommand(icom, cc, false, "TRACK 0");
                Thread.Sleep(50);
                ExecuteCommand(icom, cc, false, "OUTM SINGLE");
                Thread.Sleep(50);
            }

            if (!isOnlineRun)
            {
                chartVoltCH1.Series[0].Points.Clear();
                chartVoltCH2.Series[0].Points.Clear();
                chartCurrCH1.Series[0].Points.Clear();
                chartCurrCH2.Series[0].Points.Clear();
                // Each X axis is set to start at 0, and ZoomReset(0) removes every saved zoom
                // level before new points arrive.
                chartVoltCH1.ChartAreas[0].AxisX.Minimum = 0;
                chartVoltCH2.ChartAreas[0].AxisX.Minimum = 0;
                chartCurrCH1.ChartAreas[0].AxisX.Minimum = 0;
                chartCurrCH2.ChartAreas[0].AxisX.Minimum = 0;
                chartVoltCH1.ChartAreas[0].AxisX.ScaleView.ZoomReset(0);
                chartVoltCH2.ChartAreas[0].AxisX.ScaleView.ZoomReset(0);
                chartCurrCH1.ChartAreas[0].AxisX.ScaleView.ZoomReset(0);
                chartCurrCH2.ChartAreas[0].AxisX.ScaleView.ZoomReset(0);
                // Editing, loading, saving and starting are locked while the test runs.
                gbxLoop.Enabled = false;
                gbxLevel.Enabled = false;
                btnOnlineNew.Enabled = false;
                btnOnlineEdit.Enabled = false;
                btnOnlineLoad.Enabled = false;
                btnOnlineSave.Enabled = false;
                btnAddStep.Enabled = false;
                btnOnlineTest.Enabled = false;
                dgvOnlineTest.BackgroundColor = Color.Black;
                dgvOnlineTest.RowsDefaultCellStyle.BackColor = Color.Gray;
                // Set before the thread starts, so a second click cannot start another test
                // thread.
                isOnlineRun = true;
                isStopOnlineTest = false;
                txtLog.Text = string.Empty;
                txtCmdLog.Text = string.Empty;
                Thread th = new Thread(OnlineTestThread);
                th.IsBackground = true;
                th.Start();
            }
        }


        /// <summary>
        /// Only sets isStopOnlineTest, which btnOnlineTest_Click clears before it starts
        /// OnlineTestThread.
        /// </summary>
        private void btnOnlineStop_Click(object sender, EventArgs e)
        {
            isStopOnlineTest = true;
        }

        #endregion

        #region Other function

        private void RecordErrorLog(string msg)
        {
            // The relative path resolves against the current working directory. FileMode.Append
            // creates the file if it does not exist and adds each message as a new line at the
            // end.
            System.IO.FileStream fs = new System.IO.FileStream(@"errlog.txt", FileMode.Append, System.IO.FileAccess.Write);
            System.IO.StreamWriter sw = new System.IO.StreamWriter(fs);
            sw.WriteLine(msg);
            sw.Close();
            fs.Close();
            sw = null;
            fs = null;
        }
        #endregion
    }
}
