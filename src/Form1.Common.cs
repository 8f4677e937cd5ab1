using NationalInstruments.NI4882;
using System;
using System.Diagnostics;
using System.IO;
using System.Management;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace Program_Software
{
    public partial class Form1 : Form
    {
        #region Online load program Setting

        /// <summary>
        /// This resets the online page to its two-channel defaults. It clears the settings list,
        /// charts, log, level options and timing.
        /// </summary>
        private void InitializeOnlineTest()
        {
            //整個dgv清空-->不刪除欄位
            onlineTestSettingList.Clear();
            UpdateOnlineDataGridView();

            chartVoltCH1.Series[0].Points.Clear();
            chartVoltCH2.Series[0].Points.Clear();
            chartCurrCH1.Series[0].Points.Clear();
            chartCurrCH2.Series[0].Points.Clear();

            //圖表的 X 軸最小值 & 縮放
            chartVoltCH1.ChartAreas[0].AxisX.Minimum = 0;
            chartVoltCH2.ChartAreas[0].AxisX.Minimum = 0;
            chartCurrCH1.ChartAreas[0].AxisX.Minimum = 0;
            chartCurrCH2.ChartAreas[0].AxisX.Minimum = 0;

            // ZoomReset(0) undoes every stored zoom level, not just the last one.
            chartVoltCH1.ChartAreas[0].AxisX.ScaleView.ZoomReset(0);
            chartVoltCH2.ChartAreas[0].AxisX.ScaleView.ZoomReset(0);
            chartCurrCH1.ChartAreas[0].AxisX.ScaleView.ZoomReset(0);
            chartCurrCH2.ChartAreas[0].AxisX.ScaleView.ZoomReset(0);

            txtLog.Text = "";

            gbxCH1.Text = "CH1";
            gbxCH2.Text = "CH2";
            gbxCH2.Visible = true;
            gbxLevel.Visible = false;
            rbHigh.Checked = false;
            rbLow.Checked = false;
            ckbEnable.Checked = false;
            // Index 0 requires cmbLoop to already hold at least one item.
            cmbLoop.SelectedIndex = 0;

            //timeSetting
            delayTime = 400;
            // The field and both displays are set together so the shown timing matches what the
            // run uses.
            txtDelayTime.Text = "400";
            lbRunDelayTime.Text = "400";

            measTime = 300;
            txtMeasTime.Text = "300";
            lbRunMeasTime.Text = "300";

            //設定program微調頁面
            dgvProgram.Columns["Column3"].HeaderText = "Volt1";
            dgvProgram.Columns["Column4"].HeaderText = "SRV1";
            dgvProgram.Columns["Column5"].HeaderText = "Curr1";
            dgvProgram.Columns["Column6"].HeaderText = "Volt2";
            dgvProgram.Columns["Column7"].HeaderText = "SRV2";
            dgvProgram.Columns["Column8"].HeaderText = "Curr2";

            //設定online頁面
            dgvOnlineTest.Columns["Col2"].HeaderText = "Volt1";
            dgvOnlineTest.Columns["Col3"].HeaderText = "Curr1";
            dgvOnlineTest.Columns["Col4"].HeaderText = "Volt2";
            dgvOnlineTest.Columns["Col5"].HeaderText = "Curr2";

            dgvProgram.Columns["Column6"].Visible = true;
            dgvProgram.Columns["Column7"].Visible = true;
            dgvProgram.Columns["Column8"].Visible = true;
            dgvOnlineTest.Columns["Col4"].Visible = true;
            dgvOnlineTest.Columns["Col5"].Visible = true;
        }
        #endregion

        #region 公用Function

        private string ExecuteCommand(LanveTra.ICommunication icom, LanveTra.ConnectionClass cc, bool isRead, string command)
        {
            string value = string.Empty;
            // The write sits outside the try blocks, so a write failure reaches the caller as an
            // exception. For connection types other than COM and GPIB the command is still sent,
            // but nothing is logged or read, and the result is empty.
            icom.WriteString(LanveTra.StringUtil.AddEndSign(command));

            if (cc.CType == LanveTra.ConnectType.COM)
            {
                try
                {
                    //寫Log資訊
                    AddTextBoxString(txtCmdLog, string.Format("({0}) {1} <-- {2}",
                                                   DateTime.Now.ToString("HH:mm:ss.fff"),
                                                   cc.Port,
                                                   command));

                    if (isRead)
                    {
                        value = icom.ReadString();
                        //寫Log資訊
                        AddTextBoxString(txtCmdLog, string.Format("({0}) {1} --> {2}",
                                                      DateTime.Now.ToString("HH:mm:ss.fff"),
                                                      cc.Port,
                                                      value));
                    }
                }
                catch (Exception ex)
                {
                    //寫Log資訊
                    AddTextBoxString(txtCmdLog, string.Format("({0}) {1} setup fail: {2}",
                                                   DateTime.Now.ToString("HH:mm:ss.fff"),
                                                   cc.Port,
                                                   ex.Message));

                    // On failure the exception text is returned in place of a reply, so callers
                    // see it as the instrument's answer.
                    value = ex.Message;
                }
            }
            else if (cc.CType == LanveTra.ConnectType.GPIB)
            {
                try
                {
                    //寫Log資訊
                    AddTextBoxString(txtCmdLog, string.Format("({0}) GPIB0#{1} <-- {2}",
                                                   DateTime.Now.ToString("HH:mm:ss.fff"),
                                                   cc.Port,
                                                   command));

                    if (isRead)
                    {
                        value = icom.ReadString();

                        //寫Log資訊
                        AddTextBoxString(txtCmdLog, string.Format("({0}) GPIB0#{1} --> {2}",
                                                       DateTime.Now.ToString("HH:mm:ss.fff"),
                                                       cc.Port,
                                                       value));
                    }
                }
                catch (Exception ex)
                {
                    //寫Log資訊
                    AddTextBoxString(txtCmdLog, string.Format("({0}) GPIB0#{1} setup fail: {2}",
                                                   DateTime.Now.ToString("HH:mm:ss.fff"),
                                                   cc.Port,
                                                   ex.Message));

                    value = ex.Message;
                }
            }

            return value;
        }

        private void AddTextBoxString(TextBox tb, string s)
        {
            // Invoke waits until the UI thread has appended the text.
            tb.Invoke(new MethodInvoker(() =>
            {
                //limit text length(避免溢位
                if (tb.TextLength > 20000) tb.Text = string.Empty;

                //寫入s字串換行
                tb.AppendText(s.Trim() + "\n");
            }));
        }

        private void CloseConnect()
        {
            if (icom != null)
            {
                icom.Close();
                // Setting this to null makes a second CloseConnect call do nothing.
                icom = null;
            }
        }

        #endregion

        #region 界面操作

        private void txtLog_DoubleClick(object sender, EventArgs e)
        {
            TextBox txtBox = (TextBox)sender;
            txtBox.Text = string.Empty;
        }

        private void btn_RealtimeFloder_Click(object sender, EventArgs e)
        {
            string runCsvPath = Application.StartupPath + @"\OnlineTest_RealtimeOutput";
            try
            {
                // A file is written only when there are recorded entries. The folder is opened
                // either way.
                if (RecordRealTime.Count != 0)
                {
                    //檢查是否存在Log資料夾
                    if (!Directory.Exists(Application.StartupPath + @"\OnlineTest_RealtimeOutput"))
                        Directory.CreateDirectory(Application.StartupPath + @"\OnlineTest_RealtimeOutput");

                    //開啟可寫入StreamWriter檔案
                    string filePath = Application.StartupPath + @"\OnlineTest_RealtimeOutput\RealTime_{0}_{1}_{2}.csv";

                    // The timestamp is to the second. With FileMode.Create, two exports in the
                    // same second overwrite one file.
                    filePath = string.Format(filePath, _readIDNName, DateTime.Now.ToString("yyyyMMdd_HHmmss"), _uiCulture);
                    FileStream csvFileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write);
                    StreamWriter sw = new StreamWriter(csvFileStream);

                    // No separator is added, so line breaks come only from the stored entries.
                    foreach (string voltage in RecordRealTime)
                    {
                        sw.Write(voltage);
                    }


                    sw.Close();
                    csvFileStream.Close();
                }

                // If nothing was ever recorded, the folder may not exist. The resulting exception
                // ends up in the message box.
                Process.Start(runCsvPath);
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("RealTime Output Folder cannot be open.\r\n{0}", ex));
            }
        }
        #endregion

        #region 設定確認是否合法

        private bool SetValueValid(string getSetCmd, double setValue)
        {
            bool valueValid = true;

            double tol = 0.1; //10%公差
            // The accepted band is ±10% of the set value: 5.0 gives 4.5 to 5.5. A set value of 0
            // leaves a band of exactly 0.
            double setValueHigh = setValue * (1 + tol);
            double setValueLow = setValue * (1 - tol);

            string value = ExecuteCommand(icom, cc, true, getSetCmd);

            // A reply that does not parse counts as 0. This includes the exception message
            // ExecuteCommand returns on failure, so it fails unless the set value is 0.
            double readValue = (double.TryParse(value, out double v)) ? v : 0;

            //比較是否合法
            if ((readValue > setValueHigh) || (readValue < setValueLow))
            {
                //Error Message and Stop Test
                MessageBox.Show(string.Format("Set Value Error not in Setting SPEC: readValue:{0} spec:{1}~{2}", readValue, setValueLow, setValueHigh));
                valueValid = false;

                // Invoke runs these updates on the UI thread whichever thread calls this. It
                // re-enables the online-test controls and raises the stop flag so the run ends.
                btnOnlineNew.Invoke(new MethodInvoker(() =>
                {
                    gbxLoop.Enabled = true;
                    gbxLevel.Enabled = true;
                    btnOnlineNew.Enabled = true;
                    btnOnlineEdit.Enabled = true;
                    btnOnlineLoad.Enabled = true;
                    btnOnlineSave.Enabled = true;
                    btnOnlineTest.Enabled = true;

                    isOnlineRun = false;

                    isStopOnlineTest = true;
                }));
            }

            return valueValid;
        }

        #endregion

    }
}
