/*
 * Handles the form's communication and navigation events. A timer keeps the list of serial ports
 * current. The Connect/Disconnect button opens a serial or GPIB link, identifies the instrument
 * with "*IDN?" and finds it in productList. It then adapts grid headers, channel-2 controls and
 * chart precision to that product. On disconnect it undoes this and resets the program and
 * online-test state. Tab switching is blocked while a program or online run is active.
 * EnabledControl toggles whole control trees, and cmbProgram_SelectedIndexChanged shows one
 * program slot within a shared 150-step budget.
 */
using System;
using System.Management;
using System.Windows.Forms;
using System.Drawing;
using System.IO.Ports;
using LanveTra;
using System.Linq;
using System.Timers;

namespace Program_Software
{
    /// <summary>
    /// Lets the port list cross from the timer's thread to the UI thread through BeginInvoke.
    /// </summary>
    public delegate void UpdateComport(string[] source);

    public partial class Form1 : Form
    {
        /// <summary>
        /// System.Timers.Timer raises this on a thread-pool thread, so controls may not be touched
        /// here directly.
        /// </summary>
        private void search_timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // On the first tick only, the interval is switched to 1000 ms, so later scans run once
            // a second. Disabling and re-enabling restarts the countdown with the new interval.
            if (search_timer_Initial == true)
            {
                search_timer_Initial = false;
                search_timer.Enabled = false;
                search_timer.Interval = 1000;
                search_timer.Enabled = true;
            }

            try
            {
                // The port names are read on this thread, and the UI update is queued onto the
                // form's thread without waiting for it.
                this.BeginInvoke(new UpdateComport(UpdateComportHander), new object[] { SerialPort.GetPortNames() });
            }
            catch (Exception x)
            {
                x.ToString();
            }
        }

        /// <summary>
        /// Both radio buttons share this handler. Only the button that becomes checked acts: USB
        /// enables the port box and disables the GPIB address, and GPIB does the reverse.
        /// </summary>
        private void rb_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton rb = (RadioButton)sender;
            if (rb.Name == "rbUSB")
            {
                if (rb.Checked == true)
                {
                    cmbAddress.Enabled = false;
                    cmbPort.Enabled = true;
                }
            }
            else if (rb.Name == "rbGPIB")
            {
                if (rb.Checked == true)
                {
                    cmbAddress.Enabled = true;
                    cmbPort.Enabled = false;
                }
            }
        }

        /// <summary>
        /// The button's caption selects the action: "Connect" opens and identifies the instrument,
        /// and "Disconnect" tears everything down.
        /// </summary>
        private void btnConnect_Click(object sender, EventArgs e)
        {
            if (btnConnect.Text == "Connect")
            {
                #region Communication Setting
                if (rbUSB.Checked == true)
                {
                    // The serial link uses the chosen port and the fixed baud rate text, parsed as
                    // an int.
                    cc = new ConnectionClass()
                    {
                        CType = ConnectType.COM,
                        Port = cmbPort.Text,
                        Baudrate = int.Parse(cmbBaudrate.Text)
                    };

                    icom = new BKSerialPort(cc.Port, cc.Baudrate);
                }
                else if (rbGPIB.Checked == true)
                {
                    cc = new ConnectionClass()
                    {
                        CType = ConnectType.GPIB,
                        Port = cmbAddress.Text.Split('-')[1]
                    };

                    // The GPIB address is the text after the first '-' in the selected item; for
                    // example "A-5" gives "5", sent as byte 5.
                    icom = new BKGPIB(0, (byte)Convert.ToInt32(cc.Port));
                }

                try
                {
                    // If opening fails, the user is told and nothing else changes, so the button
                    // still reads "Connect".
                    icom.Open();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Open Communication Error: " + ex.Message);
                    return;
                }

                string respond;
                try
                {
                    // Any exception is turned into the response text, so its message goes through
                    // the same "Fail" check as a device reply.
                    respond = ExecuteCommand(icom, cc, true, "*IDN?");
                }
                catch (Exception ex)
                {
                    respond = ex.Message;
                }
                if (respond.Contains("Fail"))
                {
                    MessageBox.Show("Communication error.");
                    CloseConnect();
                    return;
                }
                else
                {
                    // Read Product Name.
                    try
                    {
                        // The model name is the second comma-separated field of the identification
                        // reply; "A, B ,C" gives "B".
                        _readIDNName = respond.Split(',')[1].Trim();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(_readIDNName + ", " + ex.Message);
                    }

                    // The model must match a Name in productList. Otherwise the link is closed and
                    // the form stays disconnected.
                    if (productList.Count(t => _readIDNName == t.Name) > 0)
                    {
                        runProduct = productList.Where(t => _readIDNName == t.Name).First();
                        this.Text = this.Text + " - " + _readIDNName;
                    }
                    else
                    {
                        MessageBox.Show("This machine does not support. Model: " + _readIDNName);
                        CloseConnect();
                        return;
                    }

                    // vp and ip become strings of zeros, one per decimal place; VoltPoint 3 gives
                    // "000" and so the format "{0:0.000}".
                    vp = string.Empty;
                    ip = string.Empty;

                    for (int i = 0; i < runProduct.VoltPoint; i++)
                        vp += "0";
                    for (int i = 0; i < runProduct.CurrPoint; i++)
                        ip += "0";

                    // 有兩種操作模式的機型顯示檔位設定。
                    // 目前只有DR2004、DR2005有雙模式。
                    if (runProduct.Model == "DR2004" || runProduct.Model == "DR2005")
                    {
                        gbxLevel.Visible = true;
                        lbWarning.Visible = true;
                        // Only the two dual-mode models query the range. "HIGH" selects the high
                        // level, and any other reply selects low.
                        level = ExecuteCommand(icom, cc, true, "RANG?").Trim();
                        if (level == "HIGH")
                            rbHigh.Checked = true;
                        else
                            rbLow.Checked = true;
                    }
                    else
                    {
                        gbxLevel.Visible = false;
                        lbWarning.Visible = false;
                    }
                }
                #endregion

                // Connected state is set only after identification succeeds. The mode group is
                // locked so the link type cannot change mid-session.
                isConnect = true;
                gbxComMode.Enabled = false;
                btnConnect.Text = "Disconnect";
                btnConnect.BackColor = Color.LightGreen;
                EnabledControl(tabMain.TabPages[1].Controls, true);
                EnabledControl(tabMain.TabPages[2].Controls, true);

                // A nonzero SpecVolt2 means the model has a second rating, shown as "V(a/bV)" and
                // "I(a/bA)". Otherwise only the first rating appears.
                if (runProduct.SpecVolt2 != 0)
                {
                    dgvProgram.Columns["Column3"].HeaderText = string.Format("V({0}/{1}V)", runProduct.SpecVolt1, runProduct.SpecVolt2);
                    dgvProgram.Columns["Column5"].HeaderText = string.Format("I({0}/{1}A)", runProduct.SpecCurr1, runProduct.SpecCurr2);
                    dgvOnlineTest.Columns["Col2"].HeaderText = string.Format("V({0}/{1}V)", runProduct.SpecVolt1, runProduct.SpecVolt2);
                    dgvOnlineTest.Columns["Col3"].HeaderText = string.Format("I({0}/{1}A)", runProduct.SpecCurr1, runProduct.SpecCurr2);
                }
                else
                {
                    dgvProgram.Columns["Column3"].HeaderText = string.Format("V({0}V)", runProduct.SpecVolt1);
                    dgvProgram.Columns["Column5"].HeaderText = string.Format("I({0}A)", runProduct.SpecCurr1);
                    dgvOnlineTest.Columns["Col2"].HeaderText = string.Format("V({0}V)", runProduct.SpecVolt1);
                    dgvOnlineTest.Columns["Col3"].HeaderText = string.Format("I({0}A)", runProduct.SpecCurr1);
                }

                // The slew-rate column header carries the product's Slewrate value.
                dgvProgram.Columns["Column4"].HeaderText = string.Format("SRV({0}V)", runProduct.Slewrate);

                // A two-channel model shows the CH2 columns, group box and charts, with the same
                // header rules. Single-channel models hide them and blank the CH1 group title.
                if (runProduct.Channel == 2)
                {
                    if (runProduct.SpecVolt2 != 0)
                    {
                        dgvProgram.Columns["Column6"].HeaderText = string.Format("V({0}/{1}V)", runProduct.SpecVolt1, runProduct.SpecVolt2);
                        dgvProgram.Columns["Column8"].HeaderText = string.Format("I({0}/{1}A)", runProduct.SpecCurr1, runProduct.SpecCurr2);
                        dgvOnlineTest.Columns["Col4"].HeaderText = string.Format("V({0}/{1}V)", runProduct.SpecVolt1, runProduct.SpecVolt2);
                        dgvOnlineTest.Columns["Col5"].HeaderText = string.Format("I({0}/{1}A)", runProduct.SpecCurr1, runProduct.SpecCurr2);
                    }
                    else
                    {
                        dgvProgram.Columns["Column6"].HeaderText = string.Format("V({0}V)", runProduct.SpecVolt1);
                        dgvProgram.Columns["Column8"].HeaderText = string.Format("I({0}A)", runProduct.SpecCurr1);
                        dgvOnlineTest.Columns["Col4"].HeaderText = string.Format("V({0}V)", runProduct.SpecVolt1);
                        dgvOnlineTest.Columns["Col5"].HeaderText = string.Format("I({0}A)", runProduct.SpecCurr1);
                    }

                    dgvProgram.Columns["Column7"].HeaderText = string.Format("SRV({0}V)", runProduct.Slewrate);
                    gbxCH1.Text = "CH1";
                    gbxCH2.Visible = true;

                    dgvProgram.Columns["Column6"].Visible = true;
                    dgvProgram.Columns["Column7"].Visible = true;
                    dgvProgram.Columns["Column8"].Visible = true;
                    dgvOnlineTest.Columns["Col4"].Visible = true;
                    dgvOnlineTest.Columns["Col5"].Visible = true;

                    // Live chart labels switch to the connected model's precision, overriding the
                    // defaults from DataInitial.
                    chartVoltCH1.ChartAreas[0].AxisY.LabelStyle.Format = "{0:0." + vp + "}";
                    chartCurrCH1.ChartAreas[0].AxisY.LabelStyle.Format = "{0:0." + ip + "}";
                    chartVoltCH2.ChartAreas[0].AxisY.LabelStyle.Format = "{0:0." + vp + "}";
                    chartCurrCH2.ChartAreas[0].AxisY.LabelStyle.Format = "{0:0." + ip + "}";
                }
                else
                {
                    dgvProgram.Columns["Column6"].Visible = false;
                    dgvProgram.Columns["Column7"].Visible = false;
                    dgvProgram.Columns["Column8"].Visible = false;
                    dgvOnlineTest.Columns["Col4"].Visible = false;
                    dgvOnlineTest.Columns["Col5"].Visible = false;
                    gbxCH1.Text = "";
                    gbxCH2.Visible = false;

                    chartVoltCH1.ChartAreas[0].AxisY.LabelStyle.Format = "{0:0." + vp + "}";
                    chartCurrCH1.ChartAreas[0].AxisY.LabelStyle.Format = "{0:0." + ip + "}";
                }
            }
            else if (btnConnect.Text == "Disconnect")
            {
                // Disconnect restores the controls before the link is closed, so the UI is reset
                // even if closing fails.
                isConnect = false;
                btnConnect.Text = "Connect";
                gbxComMode.Enabled = true;
                gbxLevel.Visible = false;
                lbWarning.Visible = false;
                btnConnect.BackColor = Color.Transparent;
                // The title keeps only the text before the first '-', which drops the " - name"
                // suffix added on connect.
                this.Text = this.Text.Split('-')[0].Trim();
                EnabledControl(tabMain.TabPages[1].Controls, false);
                EnabledControl(tabMain.TabPages[2].Controls, false);
                // The program settings and online test are reset, so the next connection starts
                // from a clean state.
                InitializeProgramSetting();
                InitializeOnlineTest();

                CloseConnect();
            }
        }

        /// <summary>
        /// A diamond marks the selected tab's caption. Selecting tabs 0 or 1 also scrolls their log
        /// box to the caret.
        /// </summary>
        private void tabMain_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabMain.SelectedIndex == 0)
            {
                tabMain.TabPages[0].Text = "◆ Communication Setting";
                tabMain.TabPages[1].Text = "Program Setting";
                tabMain.TabPages[2].Text = "Online Test";
                txtCmdLog.ScrollToCaret();
            }
            else if (tabMain.SelectedIndex == 1)
            {
                tabMain.TabPages[0].Text = "Communication Setting";
                tabMain.TabPages[1].Text = "◆ Program Setting";
                tabMain.TabPages[2].Text = "Online Test";
                txtProgProcessLog.ScrollToCaret();
            }
            else if (tabMain.SelectedIndex == 2)
            {
                tabMain.TabPages[0].Text = "Communication Setting";
                tabMain.TabPages[1].Text = "Program Setting";
                tabMain.TabPages[2].Text = "◆ Online Test";
            }
        }

        /// <summary>
        /// Cancelling Selecting keeps the current tab while a program run or online run is in
        /// progress.
        /// </summary>
        private void tabMain_Selecting(object sender, TabControlCancelEventArgs e)
        {
            if (isProgramRun == true
                || isOnlineRun == true)
                e.Cancel = true;
        }

        private void btnSend_Click(object sender, EventArgs e)
        {
            if (isConnect == true)
            {
                // Text containing '?' is sent with the flag set to true, as with the "*IDN?" and
                // "RANG?" queries whose results are used above; other commands use false. Nothing
                // is sent while disconnected.
                if (txtCmd.Text.Trim().Contains('?'))
                {
                    ExecuteCommand(icom, cc, true, txtCmd.Text);
                }
                else
                {
                    ExecuteCommand(icom, cc, false, txtCmd.Text);
                }
            }
        }

        private void picbDevice_Click(object sender, EventArgs e)
        {
            // Opens the Windows Device Manager console so the user can look up port numbers.
            System.Diagnostics.Process.Start("Devmgmt.msc");
        }

        /// <summary>
        /// Sets Enabled on every control in the tree except Label and Panel (matched by exact type)
        /// and the controls named in n. Skipped containers are still recursed into, so a Panel's
        /// children are toggled.
        /// </summary>
        private void EnabledControl(Control.ControlCollection controls, bool state)
        {
            string[] n = { "cmbLoop", "txtVoltCH1", "txtVoltCH2", "txtCurrCH1", "txtCurrCH2", "txtCount" };

            foreach (Control ctrl in controls)
            {
                // To avoid labels and panels being disabled.
                if (ctrl.GetType() != typeof(Label) && ctrl.GetType() != typeof(Panel)
                    && !n.Contains(ctrl.Name))
                    ctrl.Enabled = state;

                EnabledControl(ctrl.Controls, state);
            }
        }

        /// <summary>
        /// Shows the selected program slot. Single relies on the slot numbers 1 to 10 being unique,
        /// which DataInitial guarantees.
        /// </summary>
        private void cmbProgram_SelectedIndexChanged(object sender, EventArgs e)
        {
            // 取得程式設定內容
            ProgramSetting item = programSettingList.Single(t => t.Index == int.Parse(cmbProgram.Text));
            txtRepeat.Text = item.Repeat.ToString();
            cmbNext.Text = item.NextIndex.ToString();
            cmbStep.Items.Clear();
            // Step choices run from 0 to the free budget plus this slot's own steps. For example,
            // with 120 steps used in total and 20 in this slot, the range is 0 to 50, so the slot
            // can grow into all 30 free steps.
            for (int j = 0; j <= (150 - programSettingList.Sum(t => t.ValueList.Count) + item.ValueList.Count); j++)
                cmbStep.Items.Add(j);
            cmbStep.Text = item.ValueList.Count.ToString();

            // The usage total covers every slot, not only the selected one.
            lbStepCount.Text = string.Format("Used Steps = {0} / 150", programSettingList.Sum(t => t.ValueList.Count));

            // Redraws the program chart from the slot that was just loaded.
            UpdateProgramChart(item);
        }
    }
}
