/*
 * Runs the online test part of the form: it builds, loads, saves and edits a list of timed steps,
 * and it writes each measured entry to a report list, a stream and the on-screen log. Every change
 * to onlineTestSettingList goes through UpdateOnlineDataGridView, which renumbers Index from 1 and
 * rebinds the grid. The delete and edit handlers rely on that numbering to find the item behind a
 * row. The isEditOnlineTest flag, set by the New, Edit and Load buttons, gates the grid's click
 * handlers, and the step list is capped at 300. _uiCulture chooses comma or semicolon separators
 * for script files and reports alike, and the file also covers the high/low range switch, the loop
 * box and the reset of the ten program slots.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Management;
using System.IO;
using System.Runtime.InteropServices;
using LanveTra;
using System.Data;
using System.Drawing;

namespace Program_Software
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Formats one two-channel entry from the given readings. The time is the seconds since
        /// dtInitial, worked out from ticks of 100 ns, so 25,000,000 ticks give 2.5. The report
        /// list line carries power per channel as volts times amps. The caller gets back both the
        /// elapsed time and the timestamp through the out parameters.
        /// </summary>
        private void Get2CHReport(double volt1, double volt2, double curr1, double curr2, out double time, List<string> reportData, DateTime dtInitial, out DateTime now, StreamWriter sw)
        {
            now = DateTime.Now;
            time = (now - dtInitial).Ticks / 10000000.0;

            // Cultures whose name contains "US" get comma-separated fields, and any other culture
            // gets semicolons, matching the script files read and written below.
            if (_uiCulture.Contains("US"))
            {
                reportData.Add(string.Format(@"({0}),[{1}],CH1,=,{2},V,{3},A,{4},W,,CH2,=,{5},V,{6},A,{7},W,", now.ToString("HH:mm:ss.fff"), time, volt1, curr1, (volt1 * curr1), volt2, curr2, (volt2 * curr2)));
                sw.WriteLine(string.Format(@"({0}),[{1}],CH1,=,{2},V,{3},A,,CH2,=,{4},V,{5},A,", now.ToString("HH:mm:ss.fff"), time, volt1, curr1, volt2, curr2));
            }
            else
            {
                reportData.Add(string.Format(@"({0});[{1}];CH1;=;{2};V;{3};A;{4};W;;CH2;=;{5};V;{6};A;{7};W", now.ToString("HH:mm:ss.fff"), time, volt1, curr1, (volt1 * curr1), volt2, curr2, (volt2 * curr2)));
                sw.WriteLine(string.Format(@"({0});[{1}];CH1;=;{2};V;{3};A;{4};W;;CH2;=;{5};V;{6};A;{7};W", now.ToString("HH:mm:ss.fff"), time, volt1, curr1, (volt1 * curr1), volt2, curr2, (volt2 * curr2)));
            }

            // The log line shows voltage with three decimals and current with five, for example
            // CH1 = 5.000/0.10000.
            AddOnlineTestLog(string.Format(@"({0}) CH1 = {1}/{2}; CH2 = {3}/{4}", now.ToString("HH:mm:ss.fff"), volt1.ToString("0.000"), curr1.ToString("0.00000"), volt2.ToString("0.000"), curr2.ToString("0.00000")));
        }

        /// <summary>
        /// Single-channel form of Get2CHReport: it uses the same elapsed-time math and separator
        /// choice, and only the report list line gets the power field.
        /// </summary>
        private void GetReport(double volt1, double curr1, out double time, List<string> reportData, DateTime dtInitial, out DateTime now, StreamWriter sw)
        {
            now = DateTime.Now;
            time = (now - dtInitial).Ticks / 10000000.0;

            if (_uiCulture.Contains("US"))
            {
                reportData.Add(string.Format(@"({0}),[{1}],CH1,=,{2},V,{3},A,{4},W", now.ToString("HH:mm:ss.fff"), time, volt1, curr1, (volt1 * curr1)));
                sw.WriteLine(string.Format(@"({0}),[{1}],CH1,=,{2},V,{3},A", now.ToString("HH:mm:ss.fff"), time, volt1, curr1));
            }
            else
            {
                reportData.Add(string.Format(@"({0});[{1}];CH1;=;{2};V;{3};A;{4};W", now.ToString("HH:mm:ss.fff"), time, volt1, curr1, (volt1 * curr1)));
                sw.WriteLine(string.Format(@"({0});[{1}];CH1;=;{2};V;{3};A", now.ToString("HH:mm:ss.fff"), time, volt1, curr1));
            }
            
            // Decimal places here are built from vp and ip instead of the fixed counts used in the
            // two-channel log.
            AddOnlineTestLog(string.Format(@"({0}) {1}/{2}", now.ToString("HH:mm:ss.fff"), volt1.ToString("0." + vp), curr1.ToString("0." + ip)));
        }

        #region Online Test Write Log
        /// <summary>
        /// Can be called from a non-UI thread, since Invoke runs the append on the thread that owns
        /// txtLog and waits for it to finish. Once the box holds more than 5000 characters it is
        /// wiped before the next line is added, so its length stays bounded.
        /// </summary>
        private void AddOnlineTestLog(string s)
        {
            this.txtLog.Invoke(new MethodInvoker(() =>
            {
                if(this.txtLog.TextLength > 5000) this.txtLog.Text = string.Empty;
                this.txtLog.AppendText(s + "\r\n");
            }));
        }
        #endregion

        #region Online Test
        /// <summary>
        /// Clears the step list, asking for confirmation first when steps exist, and opens an empty
        /// table for editing. It sets the same silver background and white rows that Edit and Load
        /// also set.
        /// </summary>
        private void btnOnlineNew_Click(object sender, EventArgs e)
        {
            if(onlineTestSettingList.Count > 0)
            {
                if (MessageBox.Show("This action will be remove existing items.", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No) return;
            }

            onlineTestSettingList.Clear();
            UpdateOnlineDataGridView();

            isEditOnlineTest = true;
            btnAddStep.Enabled = true;

            dgvOnlineTest.BackgroundColor = System.Drawing.Color.Silver;
            dgvOnlineTest.RowsDefaultCellStyle.BackColor = System.Drawing.Color.White;
        }

        /// <summary>
        /// Add stays enabled only below the 300-step cap. Passing column 1 and row 0 to the
        /// double-click handler meets its column &gt; 0 and row &gt;= 0 guard, so the first step
        /// opens in its edit dialog straight away. An empty grid returns before that.
        /// </summary>
        private void btnOnlineEdit_Click(object sender, EventArgs e)
        {
            if (onlineTestSettingList.Count < 300) btnAddStep.Enabled = true;
            else btnAddStep.Enabled = false;

            isEditOnlineTest = true;

            dgvOnlineTest.BackgroundColor = System.Drawing.Color.Silver;
            dgvOnlineTest.RowsDefaultCellStyle.BackColor = System.Drawing.Color.White;

            if (dgvOnlineTest.Rows.Count == 0) return;
            dgvOnlineTest.Rows[0].Selected = true;

            dgvOnlineTest_CellDoubleClick(dgvOnlineTest, new DataGridViewCellEventArgs(1, 0));
            MessageBox.Show("Double click to Edit specify Row");
        }

        /// <summary>
        /// A culture mismatch or a cancelled dialog leaves the existing steps alone. After that
        /// check the list is cleared first, so a bad header or a rejected row leaves it empty.
        /// </summary>
        private void btnOnlineLoad_Click(object sender, EventArgs e)
        {
            if (onlineTestSettingList.Count > 0)
            {
                if (MessageBox.Show("This action will be remove existing items.", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No) return;
            }

            // The dialog opens in the OnlineTest_Script folder under the application's start-up
            // path and lists only .csv files.
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "Online Test Script(*.csv)|*.csv";
            ofd.InitialDirectory = Application.StartupPath + @"\OnlineTest_Script";

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                // The file name must contain the current culture string. Save suggests names
                // ending in _uiCulture, so files it writes pass this check.
                if (!ofd.FileName.Contains(_uiCulture))
                {
                    MessageBox.Show("File Culture Error: your culture " + _uiCulture);
                    return;
                }
                
                onlineTestSettingList.Clear();

                // The reader and stream are closed by hand on every exit path below, including the
                // catch.
                Stream streamRead = ofd.OpenFile();
                StreamReader sr = new StreamReader(streamRead);
                string s = sr.ReadLine();
                string[] arrayString = null;

                // An empty file has no header line, so ReadLine returns null here.
                if (s == null)                
                {
                    MessageBox.Show("This online test script is not correct.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    sr.Close(); streamRead.Close();
                    return;
                }

                if (_uiCulture.Contains("US")) arrayString = s.Split(',');
                else arrayString = s.Split(';');

                // Only the header's field count is checked: 4 fields for one channel and 6 for
                // two. Any other channel count skips this check.
                if (runProduct.Channel == 1)
                {
                    if (arrayString.Length != 4)
                    {
                        MessageBox.Show("This online test script format is not correct.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        sr.Close(); streamRead.Close();
                        return;
                    }
                }
                else if (runProduct.Channel == 2)
                {
                    if (arrayString.Length != 6)
                    {
                        MessageBox.Show("This online test script format is not correct.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        sr.Close(); streamRead.Close();
                        return;
                    }
                }

                try
                {
                    int step = 1;
                    while ((s = sr.ReadLine()) != null)
                    {
                        step++;

                        if (_uiCulture.Contains("US")) arrayString = s.Split(',');
                        else arrayString = s.Split(';');

                        OnlineTestSetting ots = new OnlineTestSetting();

                        // Column 1 holds the period as a number followed by its unit. The unit's
                        // letters are cut off the end, so "12.37sec" becomes "12.37", and the
                        // value is floored to one decimal, giving 12.3. An unparseable number
                        // becomes 0 and then fails the range check below.
                        if (arrayString[1].ToLower().Contains("sec"))
                        {
                            ots.TimeUnit = "sec";
                            string s2 = arrayString[1].Remove(arrayString[1].Length - 3);
                            double searchTime = 0.0;
                            ots.TimeValue = double.TryParse(s2, out searchTime) ? searchTime : 0;
                            ots.TimeValue = (double)Math.Floor((decimal)ots.TimeValue * 10) / 10;
                        }
                        else if (arrayString[1].ToLower().Contains("min"))
                        {
                            ots.TimeUnit = "min";
                            string s2 = arrayString[1].Remove(arrayString[1].Length - 3);
                            double searchTime = 0.0;
                            ots.TimeValue = double.TryParse(s2, out searchTime) ? searchTime : 0;
                            ots.TimeValue = (double)Math.Floor((decimal)ots.TimeValue * 10) / 10;
                        }
                        else if (arrayString[1].ToLower().Contains("hr"))
                        {
                            // "hr" has two letters, so only two characters are removed.
                            ots.TimeUnit = "hr";
                            string s2 = arrayString[1].Remove(arrayString[1].Length - 2);
                            double searchTime = 0.0;
                            ots.TimeValue = double.TryParse(s2, out searchTime) ? searchTime : 0;
                            ots.TimeValue = (double)Math.Floor((decimal)ots.TimeValue * 10) / 10;
                        }

                        // The allowed period is 0.1 to 20000 in the row's own unit. Any rejected
                        // row clears the whole list and stops reading, so no partial script is
                        // kept. The break still reaches the close and grid update after the loop.
                        if (ots.TimeValue > 20000 || ots.TimeValue < 0.1)
                        {
                            MessageBox.Show(string.Format("The value of time is out of the range at row {0}.", step), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            onlineTestSettingList.Clear();
                            break;
                        }

                        // A row with too few fields throws an index exception, which the catch
                        // below turns into the format warning.
                        double v1 = 0, c1 = 0;
                        GetVoltCurrByCulture(arrayString, 1, out v1, out c1);

                        // When SpecVolt2 is zero there is one range: voltage up to RealVolt1 and
                        // current up to RealCurr1. Otherwise voltage may go up to RealVolt2, and
                        // the current limit depends on the voltage band: RealCurr1 up to
                        // RealVolt1, and RealCurr2 above it. For example, with RealVolt1 = 30,
                        // RealVolt2 = 60 and RealCurr2 = 2.5, a row of 40 V at 3 A is rejected.
                        if (runProduct.SpecVolt2 == 0)
                        {
                            if (v1 > runProduct.RealVolt1 || v1 < 0)
                            {
                                MessageBox.Show(string.Format("The value of voltage is out of the range at row {0}.", step), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                onlineTestSettingList.Clear();
                                break;
                            }

                            if (c1 > runProduct.RealCurr1 || c1 < 0)
                            {
                                MessageBox.Show(string.Format("The value of current is out of the range at row {0}.", step), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                onlineTestSettingList.Clear();
                                break;
                            }
                        }
                        else
                        {
                            if (v1 > runProduct.RealVolt2 || v1 < 0)
                            {
                                MessageBox.Show(string.Format("The value of voltage is out of the range at row {0}.", step), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                onlineTestSettingList.Clear();
                                break;
                            }

                            if (v1 <= runProduct.RealVolt1)
                            {
                                if (c1 > runProduct.RealCurr1 || c1 < 0)
                                {
                                    MessageBox.Show(string.Format("The value of current is out of the range at row {0}.", step), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    onlineTestSettingList.Clear();
                                    break;
                                }
                            }
                            else
                            {
                                if (c1 > runProduct.RealCurr2 || c1 < 0)
                                {
                                    MessageBox.Show(string.Format("The value of current is out of the range at row {0}.", step), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    onlineTestSettingList.Clear();
                                    break;
                                }
                            }
                        }

                        // Truncates to VoltPoint and CurrPoint decimals: 12.34567 with 3 decimals
                        // becomes 12345.67, floors to 12345 and yields 12.345. Doing the multiply
                        // in decimal keeps a value such as 4.35 times 100 at exactly 435. Double
                        // arithmetic lands just under 435 and would floor to 434.
                        ots.Volt1 = (double)Math.Floor((decimal)v1 * (decimal)Math.Pow(10, runProduct.VoltPoint)) / Math.Pow(10, runProduct.VoltPoint);
                        ots.Curr1 = (double)Math.Floor((decimal)c1 * (decimal)Math.Pow(10, runProduct.CurrPoint)) / Math.Pow(10, runProduct.CurrPoint);

                        // Channel 2 fields sit at indices 4 and 5 and go through the same range
                        // rules and truncation as channel 1.
                        if (runProduct.Channel == 2)
                        {
                            double v2 = 0, c2 = 0;
                            GetVoltCurrByCulture(arrayString, 2, out v2, out c2);

                            if (runProduct.SpecVolt2 == 0)
                            {
                                if (v2 > runProduct.RealVolt1 || v2 < 0)
                                {
                                    MessageBox.Show(string.Format("The value of voltage is out of the range at row {0}.", step), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    onlineTestSettingList.Clear();
                                    break;
                                }

                                if (c2 > runProduct.RealCurr1 || c2 < 0)
                                {
                                    MessageBox.Show(string.Format("The value of current is out of the range at row {0}.", step), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    onlineTestSettingList.Clear();
                                    break;
                                }
                            }
                            else
                            {
                                if (v2 > runProduct.RealVolt2 || v2 < 0)
                                {
                                    MessageBox.Show(string.Format("The value of voltage is out of the range at row {0}.", step), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    onlineTestSettingList.Clear();
                                    break;
                                }

                                if (v2 <= runProduct.RealVolt1)
                                {
                                    if (c2 > runProduct.RealCurr1 || c2 < 0)
                                    {
                                        MessageBox.Show(string.Format("The value of current is out of the range at row {0}.", step), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        onlineTestSettingList.Clear();
                                        break;
                                    }
                                }
                                else
                                {
                                    if (c2 > runProduct.RealCurr2 || c2 < 0)
                                    {
                                        MessageBox.Show(string.Format("The value of current is out of the range at row {0}.", step), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        onlineTestSettingList.Clear();
                                        break;
                                    }
                                }
                            }

                            ots.Volt2 = (double)Math.Floor((decimal)v2 * (decimal)Math.Pow(10, runProduct.VoltPoint)) / Math.Pow(10, runProduct.VoltPoint);
                            ots.Curr2 = (double)Math.Floor((decimal)c2 * (decimal)Math.Pow(10, runProduct.CurrPoint)) / Math.Pow(10, runProduct.CurrPoint);
                        }

                        // The check runs before Add, so a script stops at 300 steps. The 301st
                        // data row triggers the warning, rows after it are not read, and Add is
                        // disabled.
                        if(onlineTestSettingList.Count == 300)
                        {
                            MessageBox.Show("The maximum of online test items is 300.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            btnAddStep.Enabled = false;
                            break;
                        }

                        onlineTestSettingList.Add(ots);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception in the loop drops all rows read so far and closes the file
                    // before returning.
                    ex.ToString();
                    MessageBox.Show("This online test script format is not correct.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    onlineTestSettingList.Clear();
                    sr.Close(); streamRead.Close();
                    return;
                }

                sr.Close();
                streamRead.Close();

                // Loaded steps get no Index of their own, so this refresh numbers them from 1.
                UpdateOnlineDataGridView();

                if (onlineTestSettingList.Count < 300) btnAddStep.Enabled = true;
                else btnAddStep.Enabled = false;

                isEditOnlineTest = true;

                dgvOnlineTest.BackgroundColor = System.Drawing.Color.Silver;
                dgvOnlineTest.RowsDefaultCellStyle.BackColor = System.Drawing.Color.White;
            }
        }

        /// <summary>
        /// Channel 1 reads fields 2 and 3, and channel 2 reads fields 4 and 5. Any other channel
        /// number falls back to index 0. Text that fails double.TryParse, which uses the current
        /// culture's number format, gives 0.
        /// </summary>
        private void GetVoltCurrByCulture(string[] arrayString, int channel, out double volt, out double curr)
        {
            int index = 0;

            switch (channel)
            {
                case 1: index = 2; break;
                case 2: index = 4; break;
            }

            double v = 0.0, c = 0.0;

            volt = double.TryParse(arrayString[index], out v) ? v : 0;
            curr = double.TryParse(arrayString[index + 1], out c) ? c : 0;
        }

        /// <summary>
        /// Writes a header with the same field count that Load checks, 4 for one channel and 6 for
        /// two, then one line per step. The suggested file name joins _readIDNName, a
        /// yyyyMMdd_HHmmss timestamp and _uiCulture, so Load's culture check accepts the file.
        /// </summary>
        private void btnOnlineSave_Click(object sender, EventArgs e)
        {
            if (onlineTestSettingList.Count == 0)
            {
                MessageBox.Show("No data can be saved.");
                return;
            }

            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "Online Test Script(*.csv)|*.csv";
            sfd.FileName = string.Format("{0}_{1}_{2}", _readIDNName, DateTime.Now.ToString("yyyyMMdd_HHmmss"), _uiCulture);
            sfd.InitialDirectory = Application.StartupPath + @"\OnlineTest_Script";

            if (sfd.ShowDialog() == DialogResult.OK)
            {
                Stream streamWrite = sfd.OpenFile();
                StreamWriter sw = new StreamWriter(streamWrite);

                if (_uiCulture.Contains("US"))
                {
                    if (runProduct.Channel == 1)
                    {
                        // The header's value columns take the grid's current header text from
                        // columns 3 to 6.
                        sw.WriteLine(@"Step,Period,{0},{1}",
                        dgvOnlineTest.Columns[3].HeaderText, dgvOnlineTest.Columns[4].HeaderText);
                    }
                    else if (runProduct.Channel == 2)
                    {
                        sw.WriteLine(@"Step,Period,{0},{1},{2},{3}",
                        dgvOnlineTest.Columns[3].HeaderText, dgvOnlineTest.Columns[4].HeaderText,
                        dgvOnlineTest.Columns[5].HeaderText, dgvOnlineTest.Columns[6].HeaderText);
                    }
                }
                else
                {
                    if (runProduct.Channel == 1)
                    {
                        sw.WriteLine(@"Step;Period;{0};{1}",
                        dgvOnlineTest.Columns[3].HeaderText, dgvOnlineTest.Columns[4].HeaderText);
                    }
                    else if (runProduct.Channel == 2)
                    {
                        sw.WriteLine(@"Step;Period;{0};{1};{2};{3}",
                        dgvOnlineTest.Columns[3].HeaderText, dgvOnlineTest.Columns[4].HeaderText,
                        dgvOnlineTest.Columns[5].HeaderText, dgvOnlineTest.Columns[6].HeaderText);
                    }
                }

                // Step numbers are zero-padded to three digits, so 7 becomes 007. Column 1 is
                // written from TimeIntegrate, which is the column Load parses as a number followed
                // by a unit.
                for (int i = 0; i < onlineTestSettingList.Count; i++)
                {
                    if (_uiCulture.Contains("US"))
                    {
                        if (runProduct.Channel == 1)
                        sw.WriteLine(@"{0},{1},{2},{3}",
                        onlineTestSettingList[i].Index.ToString("000"), onlineTestSettingList[i].TimeIntegrate,
                        onlineTestSettingList[i].Volt1, onlineTestSettingList[i].Curr1);
                        else if (runProduct.Channel == 2)
                        sw.WriteLine(@"{0},{1},{2},{3},{4},{5}",
                        onlineTestSettingList[i].Index.ToString("000"), onlineTestSettingList[i].TimeIntegrate,
                        onlineTestSettingList[i].Volt1, onlineTestSettingList[i].Curr1,
                        onlineTestSettingList[i].Volt2, onlineTestSettingList[i].Curr2);
                    }
                    else
                    {
                        if (runProduct.Channel == 1)
                        sw.WriteLine(@"{0};{1};{2};{3}",
                        onlineTestSettingList[i].Index.ToString("000"), onlineTestSettingList[i].TimeIntegrate,
                        onlineTestSettingList[i].Volt1, onlineTestSettingList[i].Curr1);
                        else if (runProduct.Channel == 2)
                        sw.WriteLine(@"{0};{1};{2};{3};{4};{5}",
                        onlineTestSettingList[i].Index.ToString("000"), onlineTestSettingList[i].TimeIntegrate,
                        onlineTestSettingList[i].Volt1, onlineTestSettingList[i].Curr1,
                        onlineTestSettingList[i].Volt2, onlineTestSettingList[i].Curr2);
                    }
                }

                sw.Close();
                streamWrite.Close();
                MessageBox.Show("Save successful");
            }
        }

        /// <summary>
        /// The box must hold an integer, since Convert.ToInt32 throws otherwise. A value below 400
        /// is raised to 400 in the box before delayTime and its label take it, so 250 becomes 400.
        /// </summary>
        private void btnUpDelay_Click(object sender, EventArgs e)
        {
            if (Convert.ToInt32(txtDelayTime.Text) < 400)
            {
                txtDelayTime.Text = "400";
            }

            delayTime = Convert.ToInt32(txtDelayTime.Text);
            lbRunDelayTime.Text = txtDelayTime.Text;
        }

        /// <summary>
        /// Unlike the delay, this value has no lower bound; the text is only converted to an
        /// integer.
        /// </summary>
        private void btnUpMeas_Click(object sender, EventArgs e)
        {
            measTime = Convert.ToInt32(txtMeasTime.Text);
            lbRunMeasTime.Text = txtMeasTime.Text;
        }

        /// <summary>
        /// The edit dialog that matches the product's channel count builds the new step, and a
        /// cancelled dialog adds nothing. The grid refresh numbers the new step, and Add is
        /// disabled once the list reaches 300.
        /// </summary>
        private void btnAddStep_Click(object sender, EventArgs e)
        {
            if (runProduct.Channel == 1)
            {
                using (EditOnline_CH1 ddc1 = new EditOnline_CH1(runProduct))
                if (ddc1.ShowDialog() == DialogResult.OK) onlineTestSettingList.Add(ddc1.ots);
            }
            else if (runProduct.Channel == 2)
            {
                using (EditOnline_CH2 ddc2 = new EditOnline_CH2(runProduct))
                if (ddc2.ShowDialog() == DialogResult.OK) onlineTestSettingList.Add(ddc2.ots);
            }
            
            UpdateOnlineDataGridView();
            if (onlineTestSettingList.Count == 300) btnAddStep.Enabled = false;
        }

        /// <summary>
        /// While editing is on, a click in column 0 of a data row deletes that row's step. Column 1
        /// holds the 1-based Index, so Index minus 1 is the step's list position; this holds only
        /// because every refresh renumbers the list. After a delete the count is under 300, so Add
        /// is enabled again.
        /// </summary>
        private void dgvOnlineTest_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 0 && e.RowIndex >= 0 && isEditOnlineTest)
            {
                int index = Convert.ToInt32(dgvOnlineTest.Rows[e.RowIndex].Cells[1].Value);
                onlineTestSettingList.RemoveAt(index - 1);
                UpdateOnlineDataGridView();

                btnAddStep.Enabled = true;
            }
        }

        /// <summary>
        /// Column 0 and header rows are ignored here. The step is rebuilt from grid cells: 1 for
        /// Index, 3 to 6 for the values, 7 for the time value and 8 for the unit. These positions
        /// must match the bound table's columns. On OK the matching list item is found by Index,
        /// which Single requires to be unique, and it is updated in place.
        /// </summary>
        private void dgvOnlineTest_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex > 0 && e.RowIndex >= 0 && isEditOnlineTest)
            {
                OnlineTestSetting ots = new OnlineTestSetting();

                if (runProduct.Channel == 1)
                {
                    ots.Index = Convert.ToInt32(dgvOnlineTest.Rows[e.RowIndex].Cells[1].Value);
                    ots.TimeValue = Convert.ToDouble(dgvOnlineTest.Rows[e.RowIndex].Cells[7].Value);
                    ots.TimeUnit = dgvOnlineTest.Rows[e.RowIndex].Cells[8].Value.ToString();
                    ots.Volt1 = Convert.ToDouble(dgvOnlineTest.Rows[e.RowIndex].Cells[3].Value);
                    ots.Curr1 = Convert.ToDouble(dgvOnlineTest.Rows[e.RowIndex].Cells[4].Value);

                    using (EditOnline_CH1 ddc1 = new EditOnline_CH1(runProduct, ots))
                    if (ddc1.ShowDialog() == DialogResult.OK)
                    {
                        OnlineTestSetting eots = onlineTestSettingList.Single(t => t.Index == ots.Index);
                        eots.TimeValue = ddc1.ots.TimeValue;
                        eots.TimeUnit = ddc1.ots.TimeUnit;
                        eots.Volt1 = ddc1.ots.Volt1;
                        eots.Curr1 = ddc1.ots.Curr1;
                    }
                }
                else
                {
                    ots.Index = Convert.ToInt32(dgvOnlineTest.Rows[e.RowIndex].Cells[1].Value);
                    ots.TimeValue = Convert.ToDouble(dgvOnlineTest.Rows[e.RowIndex].Cells[7].Value);
                    ots.TimeUnit = dgvOnlineTest.Rows[e.RowIndex].Cells[8].Value.ToString();
                    ots.Volt1 = Convert.ToDouble(dgvOnlineTest.Rows[e.RowIndex].Cells[3].Value);
                    ots.Curr1 = Convert.ToDouble(dgvOnlineTest.Rows[e.RowIndex].Cells[4].Value);
                    ots.Volt2 = Convert.ToDouble(dgvOnlineTest.Rows[e.RowIndex].Cells[5].Value);
                    ots.Curr2 = Convert.ToDouble(dgvOnlineTest.Rows[e.RowIndex].Cells[6].Value);

                    using (EditOnline_CH2 ddc2 = new EditOnline_CH2(runProduct, ots))
                    if (ddc2.ShowDialog() == DialogResult.OK)
                    {
                        OnlineTestSetting eots = onlineTestSettingList.Single(t => t.Index == ots.Index);
                        eots.TimeValue = ddc2.ots.TimeValue;
                        eots.TimeUnit = ddc2.ots.TimeUnit;
                        eots.Volt1 = ddc2.ots.Volt1;
                        eots.Curr1 = ddc2.ots.Curr1;
                        eots.Volt2 = ddc2.ots.Volt2;
                        eots.Curr2 = ddc2.ots.Curr2;
                    }
                }

                UpdateOnlineDataGridView();
            }
        }

        /// <summary>
        /// Columns 3 and 5 take their decimal places from vp and columns 4 and 6 from ip. The
        /// format string is built for each cell as it is drawn.
        /// </summary>
        private void dgvOnlineTest_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            //針對每筆line item格式化
            if (e.ColumnIndex == 3 || e.ColumnIndex == 5) 
                e.Value = Convert.ToDouble(e.Value).ToString("0." + vp + "\"");
            else if(e.ColumnIndex == 4 || e.ColumnIndex == 6)
                e.Value = Convert.ToDouble(e.Value).ToString("0." + ip + "\"");
        }

        /// <summary>
        /// Renumbers Index from 1 to n before conversion, so each step's Index and list position
        /// stay in step after adds and deletes. Marking Index unique makes the table reject
        /// duplicates. Setting DataSource to null first forces a full rebind to the new table, and
        /// clearing the selection leaves no row picked.
        /// </summary>
        private void UpdateOnlineDataGridView()
        {
            for (int i = 0; i < onlineTestSettingList.Count; i++) onlineTestSettingList[i].Index = i + 1;
            DataTable dt = ListtoDataTableConverter.ToDataTable(onlineTestSettingList);
            dt.Columns["Index"].Unique = true;
            dgvOnlineTest.DataSource = null;
            dgvOnlineTest.DataSource = dt;
            dgvOnlineTest.ClearSelection();
        }
        #endregion

        #region Switch High/Low
        /// <summary>
        /// Both radio buttons share this handler. CheckedChanged fires for the button leaving the
        /// checked state and for the one entering it, so the Checked test sends exactly one command
        /// per switch: "RANG 1" for high and "RANG 0" for low. level is set to the checked button's
        /// text.
        /// </summary>
        private void SwitchLevel_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rb = sender as RadioButton;

            if(rb.Name == "rbHigh")
            {         
                if (rb.Checked)
                {
                    level = rb.Text;
                    ExecuteCommand(icom, cc, false, "RANG 1");
                }
            }
            else if(rb.Name == "rbLow")
            {
                if (rb.Checked)
                {
                    level = rb.Text;
                    ExecuteCommand(icom, cc, false, "RANG 0");
                }
            }
        }
        #endregion

        #region Program

        /// <summary>
        /// A failed parse leaves tempRepeat at 0, so both non-numeric text and values below 1 reset
        /// the box to "1".
        /// </summary>
        private void cmbLoop_TextUpdate(object sender, EventArgs e)
        {
            int tempRepeat = 0;
            if (!int.TryParse(cmbLoop.Text, out tempRepeat)) cmbLoop.Text = "1";
            if (tempRepeat < 1) cmbLoop.Text = "1";
        }

        /// <summary>
        /// Resets all ten program slots to empty, with no repeat and no next index, then shows the
        /// slot chosen in cmbProgram. int.Parse throws if that text is not a number, and Single
        /// throws if the number is not 1 to 10.
        /// </summary>
        private void InitializeProgramSetting()
        {
            programSettingList.Clear();

            for (int i = 1; i <= 10; i++)
            {
                programSettingList.Add(new ProgramSetting { Index = i, Repeat = 0, NextIndex = 0, ValueList = new List<ProgramValue>() });
            }

            ProgramSetting p = programSettingList.Single(t => t.Index == int.Parse(cmbProgram.Text));
            txtRepeat.Text = p.Repeat.ToString();
            cmbNext.Text = p.NextIndex.ToString();

            cmbStep.Items.Clear();
            // All programs share 150 steps, so the choices offered run up to the unused steps plus
            // the steps the current program already holds. With 100 used in total, 20 of them in
            // this program, the list runs from 0 to 70. Right after this reset every list is
            // empty, so it runs from 0 to 150.
            for (int i = 0; i <= (150 - programSettingList.Sum(t => t.ValueList.Count) + p.ValueList.Count); i++) cmbStep.Items.Add(i);
            cmbStep.Text = p.ValueList.Count.ToString();

            lbStepCount.Text = "Used Steps = " + programSettingList.Sum(t => t.ValueList.Count) + " / 150";

            UpdateProgramChart(p);
        }
        #endregion
    }
}
