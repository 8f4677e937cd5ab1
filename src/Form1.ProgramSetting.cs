/*
 * Event handlers of the main form that edit the program table. programSettingList holds the
 * programs, each with an Index, a step list (ValueList), a repeat count and a next-program index.
 * cmbProgram picks which program the step count, next index, grid and chart act on. Edits from the
 * combo boxes, the grid and the step dialogs change that list and then rebuild the grid and chart
 * through UpdateProgramDataGridView and UpdateProgramChart. CSV load and save, and the background
 * threads for sending to or reading from the device, work on the same list. runProduct supplies
 * the channel count, limits and decimal places throughout.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using NationalInstruments.NI4882;
using System.Threading;
using System.IO;
using VCI_CAN_DotNET;
using System.Linq;
using System.Net.Sockets;
using System.Management;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace Program_Software
{
    public partial class Form1 : Form
    {
        #region "Program Event"
        /// <summary>
        /// Every lookup with Single needs exactly one program whose Index equals the number in
        /// cmbProgram; otherwise Single throws.
        /// </summary>
        private void cmbStep_SelectedIndexChanged(object sender, EventArgs e)
        {
            var ps = programSettingList.Single(t => t.Index == int.Parse(cmbProgram.Text));

            // Lowering the step count trims steps from the end after confirmation. For example,
            // with 5 steps and 3 selected, RemoveRange(3, 2) removes steps 4 and 5.
            if (int.Parse(cmbStep.Text) < ps.ValueList.Count)
            {
                if (MessageBox.Show("This action will be remove existing items.","Warning",MessageBoxButtons.YesNo,MessageBoxIcon.Warning) == DialogResult.No)
                    return;
                ps.ValueList.RemoveRange(int.Parse(cmbStep.Text), ps.ValueList.Count - int.Parse(cmbStep.Text));
            }
            else
            {
                // Raising the count appends default steps numbered on from the current count. With
                // 3 steps and 5 selected, steps with Order 4 and 5 are added. When the count is
                // unchanged, nothing is added but the views are still rebuilt.
                for (int i = ps.ValueList.Count + 1; i <= int.Parse(cmbStep.Text); i++)
                {
                    // New steps start at 0.01 s, the lowest on-time the load and edit checks
                    // accept, with 0 V, 0.1 A and the product's full slew rate. Any channel count
                    // other than 1 also gets second-output defaults.
                    if (runProduct.Channel == 1)
                        ps.ValueList.Add(new ProgramValue { Order = i, OnTime = 0.01, Volt1 = 0.0, Curr1 = 0.1, SRV1 = runProduct.Slewrate });
                    else
                        ps.ValueList.Add(new ProgramValue { Order = i, OnTime = 0.01, Volt1 = 0.0, Curr1 = 0.1, SRV1 = runProduct.Slewrate, Volt2 = 0.0, Curr2 = 0.1, SRV2 = runProduct.Slewrate });
                }
            }

            // The grid and chart are rebuilt from the list so both show the changed step count.
            UpdateProgramDataGridView(ps.ValueList);
            UpdateProgramChart(ps);
        }

        private void cmbNext_SelectedIndexChanged(object sender, EventArgs e)
        {
            var ps = programSettingList.Single(t => t.Index == int.Parse(cmbProgram.Text));
            // Only the model changes here; the grid and chart do not show the next index.
            ps.NextIndex = int.Parse(cmbNext.Text);
        }

        private void dgvProgram_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Column 0 holds the step Order and row -1 is the header, so double-clicking either
            // one does nothing.
            if (e.ColumnIndex > 0 && e.RowIndex >= 0)
            {
                var pv = new ProgramValue();
                // Only channel counts 1 and 2 open a dialog; any other value ignores the click.
                if (runProduct.Channel == 1)
                {
                    // The grid columns are read in the order Order, OnTime, Volt1, SRV1, Curr1;
                    // channel 2 adds Volt2, SRV2 and Curr2 in columns 5 to 7.
                    pv.Order = Convert.ToInt32(dgvProgram.Rows[e.RowIndex].Cells[0].Value);
                    pv.OnTime = Convert.ToDouble(dgvProgram.Rows[e.RowIndex].Cells[1].Value);
                    pv.Volt1 = Convert.ToDouble(dgvProgram.Rows[e.RowIndex].Cells[2].Value);
                    pv.SRV1 = Convert.ToDouble(dgvProgram.Rows[e.RowIndex].Cells[3].Value);
                    pv.Curr1 = Convert.ToDouble(dgvProgram.Rows[e.RowIndex].Cells[4].Value);
                    // The using statement's body is the if below, so the dialog is disposed after
                    // its result has been copied.
                    using (var f = new EditProgram_CH1(runProduct, pv))

                    if (f.ShowDialog() == DialogResult.OK)
                    {
                        // The dialog edited a copy built from the grid cells, so the matching step
                        // is looked up by Order and its fields are copied back. Order must be
                        // unique within the program for Single to succeed.
                        var list = programSettingList.Single(t => t.Index == int.Parse(cmbProgram.Text));
                        var step = list.ValueList.Single(t => t.Order == pv.Order);
                        step.OnTime = f.pv.OnTime;
                        step.Volt1 = f.pv.Volt1;
                        step.SRV1 = f.pv.SRV1;
                        step.Curr1 = f.pv.Curr1;
                        // The grid is rebuilt from the list, replacing the old table rather than
                        // patching the clicked row.
                        UpdateProgramDataGridView(list.ValueList);
                        UpdateProgramChart(list);
                    }
                }
                else if (runProduct.Channel == 2)
                {
                    pv.Order = Convert.ToInt32(dgvProgram.Rows[e.RowIndex].Cells[0].Value);
                    pv.OnTime = Convert.ToDouble(dgvProgram.Rows[e.RowIndex].Cells[1].Value);
                    pv.Volt1 = Convert.ToDouble(dgvProgram.Rows[e.RowIndex].Cells[2].Value);
                    pv.SRV1 = Convert.ToDouble(dgvProgram.Rows[e.RowIndex].Cells[3].Value);
                    pv.Curr1 = Convert.ToDouble(dgvProgram.Rows[e.RowIndex].Cells[4].Value);
                    pv.Volt2 = Convert.ToDouble(dgvProgram.Rows[e.RowIndex].Cells[5].Value);
                    pv.SRV2 = Convert.ToDouble(dgvProgram.Rows[e.RowIndex].Cells[6].Value);
                    pv.Curr2 = Convert.ToDouble(dgvProgram.Rows[e.RowIndex].Cells[7].Value);
                    // The two-output path mirrors the single-output one, adding the second
                    // voltage, SRV and current.
                    using (var f = new EditProgram_CH2(runProduct, pv))

                    if (f.ShowDialog() == DialogResult.OK)
                    {
                        var list = programSettingList.Single(t => t.Index == int.Parse(cmbProgram.Text));
                        var step = list.ValueList.Single(t => t.Order == pv.Order);
                        step.OnTime = f.pv.OnTime;
                        step.Volt1 = f.pv.Volt1;
                        step.SRV1 = f.pv.SRV1;
                        step.Curr1 = f.pv.Curr1;
                        step.Volt2 = f.pv.Volt2;
                        step.SRV2 = f.pv.SRV2;
                        step.Curr2 = f.pv.Curr2;
                        UpdateProgramDataGridView(list.ValueList);
                        UpdateProgramChart(list);
                    }
                }
            }
        }

        /// <summary>
        /// Only the displayed text changes; the bound values keep full precision. Columns 2, 3, 5
        /// and 6 (voltages and SRVs) use the vp digit string, and columns 4 and 7 (currents) use
        /// ip.
        /// </summary>
        private void dgvProgram_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex == 2 || e.ColumnIndex == 3 || e.ColumnIndex == 5 || e.ColumnIndex == 6)
                e.Value = Convert.ToDouble(e.Value).ToString("0." + vp + "\"");
            else if (e.ColumnIndex == 4 || e.ColumnIndex == 7)
                e.Value = Convert.ToDouble(e.Value).ToString("0." + ip + "\"");
        }

        /// <summary>
        /// Shared by the repeat, delay-time and measure-time boxes, which accept whole numbers
        /// only. Assigning Text raises TextChanged again, so each correction re-enters this handler
        /// with the corrected text.
        /// </summary>
        private void txt_TextChanged(object sender, EventArgs e)
        {
            int i = 0;
            // When parsing fails, TryParse leaves i at 0, which matches the 0 written back to the
            // box.
            if (!int.TryParse((sender as TextBox).Text, out i))
                (sender as TextBox).Text = "0";

            if (i < 0)
            {
                i = 0;
                (sender as TextBox).Text = "0";
            }

            // Of the three boxes, only the repeat box stores its value here, on the selected
            // program, clamped to 0 to 5000. Typing 6000 rewrites the box to 5000, and the
            // re-entered handler stores 5000 as well.
            if ((sender as TextBox).Name == "txtRepeat")
            {
                if (i > 5000)
                {
                    i = 5000;
                    (sender as TextBox).Text = "5000";
                }
                programSettingList.Single(t => t.Index == int.Parse(cmbProgram.Text)).Repeat = i;
            }
            else if ((sender as TextBox).Name == "txtDelayTime")
            {
                // The delay and measure times are only clamped in the box (to 3000 and 1800000)
                // and are not written to the model by this handler.
                if (i > 3000)
                    (sender as TextBox).Text = "3000";
            }
            else if ((sender as TextBox).Name == "txtMeasTime")
            {
                if (i > 1800000)
                    (sender as TextBox).Text = "1800000";
            }
        }

        /// <summary>
        /// Rebinds the grid to a fresh table built from the step list each time.
        /// </summary>
        private void UpdateProgramDataGridView(List<ProgramValue> list)
        {
            DataTable dt = ListtoDataTableConverter.ToDataTable(list);
            // Marking Order unique makes the table hold only one row per step number.
            dt.Columns["Order"].Unique = true;
            // DataSource is cleared first so the grid drops its old binding before the new table
            // is attached.
            dgvProgram.DataSource = null;
            dgvProgram.DataSource = dt;
            // Clearing the selection leaves no cell highlighted after the rebind.
            dgvProgram.ClearSelection();
        }

        /// <summary>
        /// Rebuilds both chart series from one program. The step-count label, however, sums steps
        /// across every program against a total of 150.
        /// </summary>
        private void UpdateProgramChart(ProgramSetting ps)
        {
            lbStepCount.Text = string.Format("Used Steps = {0} / 150", programSettingList.Sum(t => t.ValueList.Count));

            programChart.Series[0].Points.Clear();
            programChart.Series[1].Points.Clear();

            double totaltime = 0.0;
            double ymax = 0.0;

            // Both series start at the origin (time 0, value 0) before the first step.
            programChart.Series[0].Points.Add(new DataPoint { XValue = 0, YValues = new double[] { 0 } });
            programChart.Series[1].Points.Add(new DataPoint { XValue = 0, YValues = new double[] { 0 } });

            // Each step adds a point at its start time with that step's voltage, then the running
            // time moves on by its OnTime. With steps (2 s, 5 V) and (3 s, 10 V), Series 0 gets
            // (0,0), (0,5), (2,10), and then (5,10) from the closing point below.
            for (int i = 0; i < ps.ValueList.Count; i++)
            {
                // ymax tracks the largest voltage of either output across the steps.
                if (ymax < ps.ValueList[i].Volt1)
                    ymax = ps.ValueList[i].Volt1;

                if (ymax < ps.ValueList[i].Volt2)
                    ymax = ps.ValueList[i].Volt2;

                programChart.Series[0].Points.Add(new DataPoint { XValue = totaltime, YValues = new double[] { ps.ValueList[i].Volt1 } });
                // Series 1 carries the second output's voltage.
                programChart.Series[1].Points.Add(new DataPoint { XValue = totaltime, YValues = new double[] { ps.ValueList[i].Volt2 } });
                totaltime += ps.ValueList[i].OnTime;
            }

            // The closing point repeats the last voltage at the total time, so the last step spans
            // its full duration on the axis. With no steps, the X maximum is left as it was.
            if (ps.ValueList.Count > 0)
            {
                programChart.Series[0].Points.Add(new DataPoint { XValue = totaltime, YValues = new double[] { ps.ValueList.Last().Volt1 } });
                programChart.Series[1].Points.Add(new DataPoint { XValue = totaltime, YValues = new double[] { ps.ValueList.Last().Volt2 } });

                programChart.ChartAreas[0].AxisX.Maximum = totaltime;
            }

            // A program with all-zero voltages would give an empty Y range, so the axis maximum
            // falls back to 1.
            if (ymax == 0)
                ymax = 1;
            programChart.ChartAreas[0].AxisY.Maximum = ymax;
        }

        /// <summary>
        /// Asks for confirmation only when some program holds at least one step. It then resets the
        /// list and selects program 1.
        /// </summary>
        private void btnNew_Click(object sender, EventArgs e)
        {
            if (programSettingList.Sum(t => t.ValueList.Count) > 0)
            {
                if (MessageBox.Show("This action will be remove existing items.", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                    return;
            }

            InitializeProgramSetting();
            cmbProgram.Text = "1";
        }

        /// <summary>
        /// Replaces the whole program list from a CSV script in the layout that btnSaveAs_Click
        /// writes. On any format or range error it shows a warning, calls InitializeProgramSetting
        /// and stops.
        /// </summary>
        private void btnLoad_Click(object sender, EventArgs e)
        {
            if (programSettingList.Sum(t => t.ValueList.Count) > 0)
            {
                if (MessageBox.Show("This action will be remove existing items.", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                    return;
            }

            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "ProgramScript(*.csv)|*.csv";
            dialog.InitialDirectory = Application.StartupPath + "\\ProgramSetting_Script";

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // The file name must contain the current UI culture string; files written by
                // btnSaveAs_Click carry it at the end of their default name.
                if (!dialog.FileName.Contains(_uiCulture))
                {
                    MessageBox.Show("File Culture Error: your culture " + _uiCulture);
                    return;
                }

                // The list is emptied before reading, so every error path below has to reset it
                // through InitializeProgramSetting.
                programSettingList.Clear();
                using Stream st = dialog.OpenFile();
                using StreamReader sr = new StreamReader(st);
                string str = string.Empty;
                string[] strfield = null;
                // u is the program whose steps are being read; each PROG row replaces it, and
                // following step rows go into it.
                ProgramSetting u = new ProgramSetting();
                int row = 0;

                while ((str = sr.ReadLine()) != null)
                {
                    row++;
                    try
                    {
                        // Cultures containing EU use semicolon-separated fields; all others use
                        // commas.
                        if (_uiCulture.Contains("EU"))
                            strfield = str.Split(';');
                        else
                            strfield = str.Split(',');

                        // A program row is laid out as PROG, index, TOTA, count, REP, repeat,
                        // NEXT, next. Fields 1, 5 and 7 are read, and the written step count in
                        // field 3 is not used.
                        if (strfield[0] == "PROG")
                        {
                            try
                            {
                                u = new ProgramSetting();
                                u.ValueList = new List<ProgramValue>();
                                u.Index = int.Parse(strfield[1]);
                                u.Repeat = int.Parse(strfield[5]);
                                u.NextIndex = int.Parse(strfield[7]);
                                programSettingList.Add(u);
                            }
                            catch (Exception ex)
                            {
                                ex.ToString();
                                MessageBox.Show("This program script format is not correctly.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                InitializeProgramSetting();
                                return;
                            }
                        }
                        else if (strfield[0] == "STEP" || string.IsNullOrWhiteSpace(strfield[0]))
                        { }
                        else
                        {
                            if (_uiCulture.Contains("EU"))
                                strfield = str.Split(';');
                            else
                                strfield = str.Split(',');

                            // A single-output row needs exactly 5 fields, or more if field 5 is
                            // empty. For example, "1,0.5,12,1,2" passes, and a trailing separator
                            // is also accepted. A two-output row needs exactly 8 fields.
                            if (runProduct.Channel == 1)
                            {
                                if (strfield.Length > 5)
                                {
                                    if (strfield[5] != "")
                                    {
                                        MessageBox.Show("This program script format is not correctly.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        InitializeProgramSetting();
                                        return;
                                    }
                                }
                                else if (strfield.Length != 5)
                                {
                                    MessageBox.Show("This program script format is not correctly.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    InitializeProgramSetting();
                                    return;
                                }
                            }
                            else if (runProduct.Channel == 2)
                            {
                                if (strfield.Length != 8)
                                {
                                    MessageBox.Show("This program script format is not correctly.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    InitializeProgramSetting();
                                    return;
                                }
                            }

                            // Field order matches the saved header: step, on time, volt, SRV,
                            // curr, then volt2, SRV2 and curr2 for two outputs.
                            double ontime = double.Parse(strfield[1]);
                            double volt = double.Parse(strfield[2]);
                            double curr = double.Parse(strfield[4]);
                            double srv = double.Parse(strfield[3]);
                            double volt2 = 0.0;
                            double curr2 = 0.0;
                            double srv2 = 0.0;

                            if (runProduct.Channel == 2)
                            {
                                volt2 = double.Parse(strfield[5]);
                                curr2 = double.Parse(strfield[7]);
                                srv2 = double.Parse(strfield[6]);
                            }

                            // The ranges match the step dialog's checks, and each failure message
                            // reports the 1-based file row.
                            if (runProduct.SpecVolt2 == 0)
                            {
                                if (ontime > 20000 || ontime < 0.01)
                                {
                                    MessageBox.Show(string.Format("The value of time is out of the range at row {0}.", row), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    InitializeProgramSetting();
                                    return;
                                }
                                if (volt > runProduct.RealVolt1 || volt < 0)
                                {
                                    MessageBox.Show(string.Format("The value of voltage is out of the range at row {0}.", row), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    InitializeProgramSetting();
                                    return;
                                }
                                if (srv > runProduct.Slewrate || srv < 0)
                                {
                                    MessageBox.Show(string.Format("The value of SRV is out of the range at row {0}.", row), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    InitializeProgramSetting();
                                    return;
                                }
                                if (curr > runProduct.RealCurr1 || curr < 0)
                                {
                                    MessageBox.Show(string.Format("The value of current is out of the range at row {0}.", row), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    InitializeProgramSetting();
                                    return;
                                }

                                // On a single-range product, the second output is checked against
                                // the same first-range limits.
                                if (runProduct.Channel == 2)
                                {
                                    if (volt2 > runProduct.RealVolt1 || volt2 < 0)
                                    {
                                        MessageBox.Show(string.Format("The value of voltage is out of the range at row {0}.", row), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        InitializeProgramSetting();
                                        return;
                                    }
                                    if (srv2 > runProduct.Slewrate || srv2 < 0)
                                    {
                                        MessageBox.Show(string.Format("The value of SRV is out of the range at row {0}.", row), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        InitializeProgramSetting();
                                        return;
                                    }
                                    if (curr2 > runProduct.RealCurr1 || curr2 < 0)
                                    {
                                        MessageBox.Show(string.Format("The value of current is out of the range at row {0}.", row), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        InitializeProgramSetting();
                                        return;
                                    }
                                }
                            }
                            else
                            {
                                if (ontime > 20000 || ontime < 0.01)
                                {
                                    MessageBox.Show(string.Format("The value of time is out of the range at row {0}.", row), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    InitializeProgramSetting();
                                    return;
                                }
                                if (volt > runProduct.RealVolt2 || volt < 0)
                                {
                                    MessageBox.Show(string.Format("The value of voltage is out of the range at row {0}.", row), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    InitializeProgramSetting();
                                    return;
                                }
                                if (srv > runProduct.Slewrate || srv < 0)
                                {
                                    MessageBox.Show(string.Format("The value of SRV is out of the range at row {0}.", row), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    InitializeProgramSetting();
                                    return;
                                }
                                // In the two-range case the current limit follows the voltage: at
                                // or below RealVolt1 it is RealCurr1, above it RealCurr2.
                                if (volt <= runProduct.RealVolt1)
                                {
                                    if (curr > runProduct.RealCurr1 || curr < 0)
                                    {
                                        MessageBox.Show(string.Format("The value of current is out of the range at row {0}.", row), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        InitializeProgramSetting();
                                        return;
                                    }
                                }
                                else
                                {
                                    if (curr > runProduct.RealCurr2 || curr < 0)
                                    {
                                        MessageBox.Show(string.Format("The value of current is out of the range at row {0}.", row), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        InitializeProgramSetting();
                                        return;
                                    }
                                }

                                if (runProduct.Channel == 2)
                                {
                                    if (volt2 > runProduct.RealVolt2 || volt2 < 0)
                                    {
                                        MessageBox.Show(string.Format("The value of voltage is out of the range at row {0}.", row), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        InitializeProgramSetting();
                                        return;
                                    }
                                    if (srv2 > runProduct.Slewrate || srv2 < 0)
                                    {
                                        MessageBox.Show(string.Format("The value of SRV is out of the range at row {0}.", row), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        InitializeProgramSetting();
                                        return;
                                    }
                                    // The second output uses the same voltage-dependent choice of
                                    // current limit.
                                    if (volt2 <= runProduct.RealVolt1)
                                    {
                                        if (curr2 > runProduct.RealCurr1 || curr2 < 0)
                                        {
                                            MessageBox.Show(string.Format("The value of current is out of the range at row {0}.", row), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                            InitializeProgramSetting();
                                            return;
                                        }
                                    }
                                    else
                                    {
                                        if (curr2 > runProduct.RealCurr2 || curr2 < 0)
                                        {
                                            MessageBox.Show(string.Format("The value of current is out of the range at row {0}.", row), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                            InitializeProgramSetting();
                                            return;
                                        }
                                    }
                                }
                            }

                            // Voltage and current are floored to the product's decimal places and
                            // SRV to three, as the step dialog does. On-time is kept as read.
                            var v = new ProgramValue();
                            // Order comes from the step number in the file, which btnSaveAs_Click
                            // writes as 1, 2, 3 and so on.
                            v.Order = int.Parse(strfield[0]);
                            v.OnTime = ontime;
                            v.Volt1 = (double)Math.Floor((decimal)volt * (decimal)Math.Pow(10, runProduct.VoltPoint)) / Math.Pow(10, runProduct.VoltPoint);
                            v.SRV1 = (double)Math.Floor((decimal)srv * (decimal)Math.Pow(10, 3)) / Math.Pow(10, 3);
                            v.Curr1 = (double)Math.Floor((decimal)curr * (decimal)Math.Pow(10, runProduct.CurrPoint)) / Math.Pow(10, runProduct.CurrPoint);

                            if (runProduct.Channel == 2)
                            {
                                v.Volt2 = (double)Math.Floor((decimal)volt2 * (decimal)Math.Pow(10, runProduct.VoltPoint)) / Math.Pow(10, runProduct.VoltPoint);
                                v.SRV2 = (double)Math.Floor((decimal)srv2 * (decimal)Math.Pow(10, 3)) / Math.Pow(10, 3);
                                v.Curr2 = (double)Math.Floor((decimal)curr2 * (decimal)Math.Pow(10, runProduct.CurrPoint)) / Math.Pow(10, runProduct.CurrPoint);
                            }

                            u.ValueList.Add(v);
                        }
                    }
                    catch (Exception ex)
                    {
                        ex.ToString();
                        MessageBox.Show("This program script format is not correctly.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        InitializeProgramSetting();
                        return;
                    }
                }

                // The last program read must have Index 10, which means a complete file has
                // programs 1 to 10 with 10 last; otherwise the load is rejected and the list
                // reset.
                if (u.Index == 10)
                {
                    // Setting cmbProgram to text it already shows would not change its selection,
                    // so the handler is called directly to refresh the views.
                    if (cmbProgram.Text == "1")
                        this.cmbProgram_SelectedIndexChanged(null, null);
                    else
                        cmbProgram.Text = "1";
                }
                else
                {
                    MessageBox.Show("This program script format is not correctly.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    InitializeProgramSetting();
                }
            }
        }

        /// <summary>
        /// Writes programs 1 to 10 to CSV, taken by position 0 to 9 in programSettingList, so the
        /// list must hold at least ten entries.
        /// </summary>
        private void btnSaveAs_Click(object sender, EventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = "Program Setting Script(*.csv)|*.csv";
            // The default name joins the device name, a yyyyMMdd_HHmmss timestamp and the UI
            // culture, which the culture check in btnLoad_Click looks for.
            dialog.FileName = string.Format("{0}_{1}_{2}", _readIDNName, DateTime.Now.ToString("yyyyMMdd_HHmmss"), _uiCulture);
            dialog.InitialDirectory = Application.StartupPath + "\\ProgramSetting_Script";

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                Stream st = dialog.OpenFile();
                StreamWriter sw = new StreamWriter(st);

                for (int i = 0; i < 10; i++)
                {
                    // The program row is written only when the culture contains US (commas) or EU
                    // (semicolons).
                    if (_uiCulture.Contains("US")) sw.WriteLine("PROG,{0},TOTA,{1},REP,{2},NEXT,{3}", i + 1, programSettingList[i].ValueList.Count, programSettingList[i].Repeat, programSettingList[i].NextIndex);
                    if (_uiCulture.Contains("EU")) sw.WriteLine("PROG;{0};TOTA;{1};REP;{2};NEXT;{3}", i + 1, programSettingList[i].ValueList.Count, programSettingList[i].Repeat, programSettingList[i].NextIndex);

                    // For a single output, US uses commas and every other culture uses semicolons
                    // for the step rows.
                    if (runProduct.Channel == 1)
                    {
                        if (_uiCulture.Contains("US"))
                        {
                            // The column header row appears only once, before the first program's
                            // steps, and the loader skips it.
                            if (i == 0)
                                sw.WriteLine("STEP,ON TIME,VOLT,SRV,CURR");
                            // Steps are renumbered 1, 2, 3 and so on from their list position
                            // rather than written with their Order field.
                            for (int j = 0; j < programSettingList[i].ValueList.Count; j++)
                                sw.WriteLine("{0},{1},{2},{3},{4}", j + 1, programSettingList[i].ValueList[j].OnTime, programSettingList[i].ValueList[j].Volt1, programSettingList[i].ValueList[j].SRV1, programSettingList[i].ValueList[j].Curr1);
                        }
                        else
                        {
                            if (i == 0)
                                sw.WriteLine("STEP;ON TIME;VOLT;SRV;CURR");
                            for (int j = 0; j < programSettingList[i].ValueList.Count; j++)
                                sw.WriteLine("{0};{1};{2};{3};{4}", j + 1, programSettingList[i].ValueList[j].OnTime, programSettingList[i].ValueList[j].Volt1, programSettingList[i].ValueList[j].SRV1, programSettingList[i].ValueList[j].Curr1);
                        }
                    }
                    else
                    {
                        // For two outputs the header is written only for US or EU cultures, while
                        // the step rows use commas for US and semicolons otherwise.
                        if (i == 0)
                        {
                            if (_uiCulture.Contains("US"))
                                sw.WriteLine("STEP,ON TIME,VOLT,SRV,CURR,VOLT2,SRV2,CURR2");
                            if (_uiCulture.Contains("EU"))
                                sw.WriteLine("STEP;ON TIME;VOLT;SRV;CURR;VOLT2;SRV2;CURR2");
                        }
                        if (_uiCulture.Contains("US"))
                        {
                            for (int j = 0; j < programSettingList[i].ValueList.Count; j++)
                                sw.WriteLine("{0},{1},{2},{3},{4},{5},{6},{7}", j + 1, programSettingList[i].ValueList[j].OnTime, programSettingList[i].ValueList[j].Volt1, programSettingList[i].ValueList[j].SRV1, programSettingList[i].ValueList[j].Curr1, programSettingList[i].ValueList[j].Volt2, programSettingList[i].ValueList[j].SRV2, programSettingList[i].ValueList[j].Curr2);
                        }
                        else
                        {
                            for (int j = 0; j < programSettingList[i].ValueList.Count; j++)
                                sw.WriteLine("{0};{1};{2};{3};{4};{5};{6};{7}", j + 1, programSettingList[i].ValueList[j].OnTime, programSettingList[i].ValueList[j].Volt1, programSettingList[i].ValueList[j].SRV1, programSettingList[i].ValueList[j].Curr1, programSettingList[i].ValueList[j].Volt2, programSettingList[i].ValueList[j].SRV2, programSettingList[i].ValueList[j].Curr2);
                        }
                    }
                    // A blank line ends each program block; the loader skips rows with an empty
                    // first field.
                    sw.WriteLine("");
                }

                // The writer is closed before the stream so its buffered text reaches the file.
                sw.Close();
                st.Close();

                MessageBox.Show("Save successful");
            }
        }

        private void btnSendDut_Click(object sender, EventArgs e)
        {
            // The transfer runs on a background thread, which does not keep the process alive
            // after the form closes.
            Thread tdut = new Thread(SendDutProgramThread);
            tdut.IsBackground = true;
            tdut.Start();

            // Read and Run are disabled while the send thread runs.
            btnReadDut.Enabled = false;
            btnProgramRun.Enabled = false;
        }

        private void btnReadDut_Click(object sender, EventArgs e)
        {
            // Reading from the device replaces the current steps, so it asks for confirmation when
            // any program has steps.
            if (programSettingList.Sum(t => t.ValueList.Count) > 0)
            {
                if (MessageBox.Show("This action will be remove existing items.", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                    return;
            }

            Thread tdut = new Thread(ReadDutProgramThread);
            tdut.IsBackground = true;
            tdut.Start();

            // Send and Run are disabled while the read thread runs.
            btnSendDut.Enabled = false;
            btnProgramRun.Enabled = false;
        }
        #endregion
    }
}
