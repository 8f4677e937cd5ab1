/*
 * Runs a timed voltage and current program on a power supply through ExecuteCommand, repeating
 * every step of onlineTestSettingList for the chosen number of loops on one or two channels. Each
 * step sends its setpoints and then polls the measured output until the step's absolute deadline.
 * Each reading becomes a report line through GetReport or Get2CHReport, is copied into
 * RecordRealTime, and is shown in the text boxes and charts. Deadlines are cumulative step
 * durations counted from the moment step 0 starts, so a skipped or shortened step leaves its time
 * to the next one instead of shifting the schedule. The device's averaging setting is read first,
 * forced to 1 for the run and sent back on normal completion and on each error exit, and controls
 * are touched only inside Invoke delegates.
 */
using NationalInstruments.NI4882;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.IO.Ports;
using System.IO.Pipes;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Threading;
using System.Timers;
using System.Web;
using System.Windows.Forms;
using VCI_CAN_DotNET;
namespace Program_Software
{
    public partial class Form1 : Form
    {

        #region OnlineTest
        /// <summary>
        /// Blocks for the whole test: it sleeps between steps and readings and waits on Invoke for
        /// every UI update. It returns only when every loop has run, isStopOnlineTest is seen as
        /// set, or a reading fails. Any exception not handled by the inner read handlers lands in
        /// the outer catch, which switches all outputs off and restores averaging.
        /// </summary>
        private void OnlineTestThread()
        {
            // Largest observed overshoot, in milliseconds, of a polling cycle beyond measTime. It
            // starts at 0, only grows, and is kept across steps and loops, so each later pacing
            // sleep is shortened to measTime - OS_Time.
            int OS_Time = 0;//OS時間誤差           
            try
            {
                isEditOnlineTest = false;
                CH1_Volt_List.Clear();
                CH1_Curr_List.Clear();
                CH2_Volt_List.Clear();
                CH2_Curr_List.Clear();
                //取得 Range
                if (runProduct.Model == "DR2004" || runProduct.Model == "DR2005")
                {
                    // Only DR2004 and DR2005 get a range command: level LOW sends RANG 0 and HIGH
                    // sends RANG 1. Any other level value sends nothing and leaves the
                    // instrument's range as it was.
                    if (level == "LOW")
                        ExecuteCommand(icom,cc, false, "RANG 0");
                    else if (level == "HIGH")
                        ExecuteCommand(icom,cc, false, "RANG 1");
                }

                #region 初始化
                // Last parsed readings. They persist across polls and steps, so a report written
                // without a fresh query repeats the previous values, and a reply that fails to
                // parse stores 0.
                double volt1 = 0;
                double volt2 = 0;
                double curr1 = 0;
                double curr2 = 0;
                // Filled by GetReport or Get2CHReport. The code treats it as seconds, flooring it
                // for the chart axis and multiplying differences by 1000 for pacing.
                double time = 0;               
                // Number of loops to run. It stays 0 if the loop text fails to parse; then no loop
                // below runs, but the output is still switched on, set and switched off again.
                uint runCount = 0;

                // Invoke runs the delegate on the UI thread and waits for it, so runCount is
                // settled before the file and device setup below continue.
                cmbLoop.Invoke(new MethodInvoker(delegate
                {
                    if (ckbEnable.Checked)
                    {
                        lab_Infinity.Visible = true;
                        // With looping enabled, "Infinite" is capped to 1000000 runs and written
                        // back into the combo box, so the box shows the count actually used.
                        if (cmbLoop.Text == "Infinite")
                        {
                            cmbLoop.Text = 1000000.ToString();
                            runCount = 1000000;
                        }
                        else
                        {
                            uint runTimes;
                            // A numeric entry above 1000000 is clamped and shown clamped; for
                            // example, 2500000 becomes 1000000. Values up to the cap are used as
                            // typed.
                            if (uint.TryParse(cmbLoop.Text, out runTimes))
                            {
                                if (runTimes > 1000000)
                                {
                                    cmbLoop.Text = 1000000.ToString();
                                    runTimes = 1000000;
                                }
                            }
                            else
                            {
                                // This return leaves only the delegate, not the thread, and
                                // runCount keeps its initial 0.
                                MessageBox.Show("Loop value Error");
                                return;
                            }
                            runCount = runTimes;
                        }
                    }
                    else
                    {
                        // With looping disabled there is a single pass through the steps, whatever
                        // the combo box says.
                        runCount = 1;
                    }
                }));

                #endregion

                #region OnlineLog記錄初始化
                // The file name joins _readIDNName, a yyyyMMdd_HHmmss timestamp and _uiCulture.
                // The OnlineTest_Output folder under the start-up path has to exist; otherwise
                // FileStream throws and the outer catch ends the test.
                string path = Application.StartupPath + "\\OnlineTest_Output\\{0}_{1}_{2}.csv";//判別是在指定檔案路徑下
                string onlineFile = string.Format(path, _readIDNName, DateTime.Now.ToString("yyyyMMdd_HHmmss"), _uiCulture);
                // Create makes a new file or truncates one of the same name. It is then reopened
                // in Append mode for the writer.
                FileStream fsOnline = new FileStream(onlineFile, FileMode.Create, FileAccess.Write);
                fsOnline.Close();
                fsOnline = new FileStream(onlineFile, FileMode.Append, FileAccess.Write);
                StreamWriter swOnlineReport = new StreamWriter(fsOnline);
                // AutoFlush pushes every WriteLine to disk at once, so the CSV holds everything
                // written so far even when the thread leaves through an error return.
                swOnlineReport.AutoFlush = true;
                #endregion

                #region OnLineTest_RealTimeOutput記錄初始化
                string rTpath = Application.StartupPath + "\\OnlineTest_RealtimeOutput\\RealTime_{0}_{1}_{2}.csv";//判別是在指定檔案路徑下
                string RealTime = string.Format(rTpath, _readIDNName, DateTime.Now.ToString("yyyyMMdd_HHmmss"), _uiCulture);
                #endregion

                // The current averaging setting is kept in avgTime, so that each exit path can
                // send it back with SYS:AVE. The run itself uses averaging 1.
                avgTime = ExecuteCommand(icom,cc, true, "SYS:AVE?");
                ExecuteCommand(icom,cc, false, "SYS:AVE 1");                

                #region 單通道
                // Channel 1 runs the single-output sequence and Channel 2 the dual one. Any other
                // value runs neither and goes straight to the closing of the report and the
                // restoring of averaging below.
                if (runProduct.Channel == 1)
                {
                    // Output 1 is enabled before the first setpoints are written.
                    ExecuteCommand(icom,cc, false, "OUT1 1");

                    //2004 only (SetVolt < RealDAC(OverCurrLimitVal) and SetCurr < RealDAC(OverCurrLimitVal))
                    //2005 set all      
                    if (runProduct.Model == "DR2004" || runProduct.Model == "DR2005")
                    {
                        if (level == "HIGH")
                        {
                            // On DR2004 and DR2005 a setpoint is applied only if it fits the
                            // selected range: HIGH needs Curr1 <= RealCurr2, and LOW needs Volt1
                            // <= RealVolt1. Other models always take it. The same test is repeated
                            // for each step in the run loop, where a failing step is skipped.
                            if (onlineTestSettingList[0].Curr1 <= runProduct.RealCurr2)
                            {
                                // Values use vp decimals for voltage and ip decimals for current,
                                // and any comma becomes a dot. The instrument therefore gets a dot
                                // decimal whatever the UI culture; for example, 12,500 formatted
                                // under a decimal-comma culture is sent as 12.500.
                                ExecuteCommand(icom,cc, false, "VSET1 " + onlineTestSettingList[0].Volt1.ToString($"0.{vp}").Replace(",", ".") + ";ISET1 " + onlineTestSettingList[0].Curr1.ToString($"0.{ip}").Replace(",", "."));
                            }
                        }
                        else if (level == "LOW")
                        {
                            if (onlineTestSettingList[0].Volt1 <= runProduct.RealVolt1)
                            {
                                ExecuteCommand(icom,cc, false, "VSET1 " + onlineTestSettingList[0].Volt1.ToString($"0.{vp}").Replace(",", ".") + ";ISET1 " + onlineTestSettingList[0].Curr1.ToString($"0.{ip}").Replace(",", "."));
                            }
                        }
                    }
                    else
                    {
                        ExecuteCommand(icom,cc, false, "VSET1 " + onlineTestSettingList[0].Volt1.ToString($"0.{vp}").Replace(",", ".") + ";ISET1 " + onlineTestSettingList[0].Curr1.ToString($"0.{ip}").Replace(",", "."));
                    }
                    // Two seconds for the output to settle before the chart origin points are
                    // added and the timed loop begins.
                    Thread.Sleep(2000);

                    chartVoltCH1.Invoke(new MethodInvoker(delegate
                    {
                        // Each CH1 series gets an origin point before any reading is plotted.
                        chartVoltCH1.Series[0].Points.AddXY(0, 0);
                        chartCurrCH1.Series[0].Points.AddXY(0, 0);
                    }));

                    // Copies of each step's settings, repeated runCount times. The Setting log
                    // lines read them by currStep.
                    BindingList<OnlineTestSetting> OnlineTestSettingClone = new BindingList<OnlineTestSetting>();
                  
                    // In this branch milliSec_List and change_Datetime_List are the class-level
                    // lists, emptied before the schedule is rebuilt.
                    milliSec_List.Clear();
                    change_Datetime_List.Clear();
                    // Builds cumulative end times in milliseconds over all loops and steps. Steps
                    // of 2 s and 3 s with runCount 2 give 2000, 5000, 7000 and 10000. Unlike the
                    // dual-channel branch, First_Time_Delay is not added to the first entry.
                    for (int i = 0; i < runCount; i++)
                    {
                        for (int j = 0; j < onlineTestSettingList.Count; j++)
                        {
                            double thisSecMilli = onlineTestSettingList[j].RunSeconde * 1000;

                            if (j == 0 && i == 0)
                                milliSec_List.Add(thisSecMilli);
                            else
                                milliSec_List.Add(milliSec_List[milliSec_List.Count - 1] + thisSecMilli);
                          
                            OnlineTestSettingClone.Add(new OnlineTestSetting(onlineTestSettingList[j]));                           
                        }
                    }

                    // Initial origin for report times. It is replaced once, when the first step of
                    // the first loop starts measuring, and is passed to GetReport with every
                    // reading.
                    DateTime dtInitial = DateTime.Now;
                    // Holds at most two report times, the earlier one in [0] and the latest in
                    // [1]. Together they measure how long one polling cycle really took.
                    List<double> timeList = new List<double>();

                    // Each pass is one loop over all steps. The loop header goes to ReportData,
                    // the CSV and the online log.
                    for (uint currRun = 0; currRun < runCount; currRun++)
                    {
                        //Report log
                        ReportData.Add("Loop," + (currRun + 1)); swOnlineReport.WriteLine("Loop," + (currRun + 1));
                        AddOnlineTestLog($"[Loop#{(currRun + 1)}]");

                        // Rebuilt every loop at step 0 from that loop's own start time, so each
                        // loop's deadlines are relative to its start. Only indexes 0 to Count-1
                        // are read, through currStep.
                        change_Datetime_List = new List<DateTime>();
                        for (int currStep = 0; currStep < onlineTestSettingList.Count; currStep++)
                        {
                            // Pacing restarts for each step, so the first cycle of a step is never
                            // measured against a reading from the previous step.
                            timeList.Clear();

                            DateTime thisSet_sTime;

                            // First Delay
                            if (currStep == 0)
                            {
                                // Step 0's setting time is logged as now plus First_Time_Delay +
                                // 100 ms, not as the moment the command is sent.
                                thisSet_sTime = DateTime.Now.AddMilliseconds(First_Time_Delay + 100);
                                // Deadlines are Start plus each cumulative offset. With offsets
                                // 2000 and 5000, step 0 ends at Start + 2 s and step 1 at Start +
                                // 5 s.
                                DateTime Start = DateTime.Now;
                                for (int i = 0; i < milliSec_List.Count; i++)
                                {
                                    change_Datetime_List.Add( Start.AddMilliseconds( milliSec_List[i]));
                                }  
                                AddOnlineTestLog("changeinit:(" + Start.ToString("HH:mm:ss.fff"));

                                // The deadline list is filled before this range check. If step 0
                                // is skipped with continue, later steps still have deadlines, and
                                // step 1 simply runs until Start + its own offset.
                                if (runProduct.Model == "DR2004" || runProduct.Model == "DR2005")
                                {
                                    if (level == "HIGH" && onlineTestSettingList[currStep].Curr1 > runProduct.RealCurr2)
                                    {
                                        continue;
                                    }
                                    else if (level == "LOW" && onlineTestSettingList[currStep].Volt1 > runProduct.RealVolt1)
                                    {
                                        continue;
                                    }
                                }

                                string cmd= "VSET1 " + onlineTestSettingList[currStep].Volt1.ToString($"0.{vp}").Replace(",", ".") + ";ISET1 " + onlineTestSettingList[currStep].Curr1.ToString($"0.{ip}").Replace(",", ".");
                                ExecuteCommand(icom, cc, false, cmd);
                            }
                            else
                            {
                                // Later steps log the actual time the command is sent.
                                thisSet_sTime = DateTime.Now;

                                //2004 only (SetVolt < RealDAC(OverCurrLimitVal) and SetCurr < RealDAC(OverCurrLimitVal))
                                //2005 set all
                                if (runProduct.Model == "DR2004" || runProduct.Model == "DR2005")
                                {
                                    // A step outside the selected range is skipped at once, with
                                    // no waiting, readings or log lines. Because deadlines are
                                    // absolute, the next step takes over the skipped step's time.
                                    if (level == "HIGH" && onlineTestSettingList[currStep].Curr1 > runProduct.RealCurr2)
                                    {
                                        continue;
                                    }
                                    else if (level == "LOW" && onlineTestSettingList[currStep].Volt1 > runProduct.RealVolt1)
                                    {
                                        continue;
                                    }                                   
                                }
                                string cmd= "VSET1 " + onlineTestSettingList[currStep].Volt1.ToString($"0.{vp}").Replace(",", ".") +";ISET1 "+ onlineTestSettingList[currStep].Curr1.ToString($"0.{ip}").Replace(",", ".");
                                ExecuteCommand(icom, cc, false, cmd);
                            }

                            // OSTime
                            if ((change_Datetime_List[currStep] - DateTime.Now).TotalMilliseconds > delayTime)
                            {
                                Thread.Sleep(delayTime);
                            }
                            else
                            {
                                for (int i = 0; i < 400; i++)
                                {
                                    Thread.Sleep(1);
                                    if ((DateTime.Now - change_Datetime_List[currStep]).TotalMilliseconds > 0 || isStopOnlineTest) break;
                                }
                                continue;
                            }

                            if (currStep == 0 && currRun == 0)
                            {
                                // The time origin is taken only once, after the first step's
                                // settle delay, so the report times of every loop count from the
                                // same point.
                                dtInitial = DateTime.Now;
                            }
                             AddOnlineTestLog("dtInitial: " + dtInitial.ToString("HH:mm:ss.fff"));

                            //GirdRow selected
                            int tmpCStep = currStep % onlineTestSettingList.Count;
                            // Highlights the grid row of the running step. Invoke waits until the
                            // UI thread has done it.
                            dgvOnlineTest.Invoke(new MethodInvoker(delegate
                            {
                                dgvOnlineTest.Rows[tmpCStep].Selected = true;//Selected list
                            }));

                            // Forces the first pass of the polling loop to take a reading, even
                            // when less than measTime + 100 ms is already left.
                            bool isDelayBefore = true;
                            
                            //Setting Log
                            ReportData.Add("Step," + (currStep + 1)); swOnlineReport.WriteLine("Step," + (currStep + 1));
                            AddOnlineTestLog("Step#" + (currStep + 1) + "\r\n");

                            ReportData.Add("Setting"); swOnlineReport.WriteLine("Setting");
                            AddOnlineTestLog("[Setting]");

                            // When _uiCulture contains US, the CSV fields are separated by commas;
                            // otherwise semicolons are used, because the numbers may then carry
                            // decimal commas.
                            if (_uiCulture.Contains("US"))
                            {
                                ReportData.Add($"({ thisSet_sTime:HH:mm:ss.fff}),Setting,=,{OnlineTestSettingClone[currStep].Volt1},V,{OnlineTestSettingClone[currStep].Curr1},A");
                                swOnlineReport.WriteLine($"({ thisSet_sTime:HH:mm:ss.fff}),Setting,=,{OnlineTestSettingClone[currStep].Volt1},V,{OnlineTestSettingClone[currStep].Curr1},A");
                            }
                            else
                            {
                                ReportData.Add($"({ thisSet_sTime:HH:mm:ss.fff});Setting;=;{OnlineTestSettingClone[currStep].Volt1};V;{OnlineTestSettingClone[currStep].Curr1};A");
                                swOnlineReport.WriteLine($"({ thisSet_sTime:HH:mm:ss.fff});Setting;=;{OnlineTestSettingClone[currStep].Volt1};V;{OnlineTestSettingClone[currStep].Curr1};A");
                            }
                            // The online log shows the setpoints with vp and ip decimals, while
                            // the CSV line above uses the default text of the doubles.
                            AddOnlineTestLog($"({ thisSet_sTime.ToString("HH:mm:ss.fff")}) {OnlineTestSettingClone[currStep].Volt1.ToString($"0.{vp}")}/{OnlineTestSettingClone[currStep].Curr1.ToString($"0.{ip}")}");
                            
                            ReportData.Add("Reading"); swOnlineReport.WriteLine("Reading");
                            AddOnlineTestLog("[Reading]");
                            // RecordRealTime gets a block header here and, after each report, a
                            // copy of the newest ReportData line.
                            RecordRealTime.Add("[Loop#" + (currRun + 1) + "]\r\nStep#" + (currStep + 1) + "\r\n[Reading]\r\n");

                            // Polls until the step's deadline. Each pass either takes a fresh
                            // reading (on the first pass, or while more than measTime + 100 ms
                            // remain) or, close to the deadline, waits 130 ms and writes one last
                            // line with the held values before leaving.
                            while ((DateTime.Now - change_Datetime_List[currStep]).TotalMilliseconds < 0)
                            {
                                if (isDelayBefore || (change_Datetime_List[currStep] - DateTime.Now).TotalMilliseconds > measTime + 100)
                                {
                                    isDelayBefore = false;
                                    try
                                    {
                                        string temp1 = string.Empty;
                                        // For non-US cultures the instrument's dot decimal is
                                        // turned into a comma to match a decimal-comma culture
                                        // before Double.TryParse, which reads with the thread's
                                        // current culture. A reply that still fails to parse
                                        // yields 0 rather than an exception.
                                        if (_uiCulture.Contains("US"))
                                        {
                                            temp1 = ExecuteCommand(icom, cc, true, "VOUT1?");
                                        }
                                        else
                                        {
                                            temp1 = ExecuteCommand(icom, cc, true, "VOUT1?").Replace(".", ",");
                                        }
                                        volt1 = Double.TryParse(temp1, out double t) ? t : 0;
                                    }
                                    catch (Exception ex)
                                    {
                                        // A failed query ends the test from here. The error is
                                        // logged and shown, output 1 is switched off, averaging
                                        // restored, the controls re-enabled, the stop flags set
                                        // and the report closed. The message box blocks this
                                        // thread, so the off command is sent only after the box is
                                        // dismissed.
                                        RecordErrorLog(ex.ToString());
                                        MessageBox.Show("Get Voltage Value Error!!!");

                                        //ErrorMsg模式 預覽模式要RESET
                                        ExecuteCommand(icom,cc, false, "OUT1 0");//OFF
                                        ExecuteCommand(icom,cc, false, "SYS:AVE " + avgTime);

                                        //Recovery btn
                                        btnOnlineNew.Invoke(new MethodInvoker(delegate
                                        {
                                            gbxLoop.Enabled  =true;

                                            btnOnlineNew.Enabled = true;
                                            btnOnlineEdit.Enabled = true;
                                            btnOnlineLoad.Enabled = true;
                                            btnOnlineSave.Enabled = true;
                                            btnOnlineTest.Enabled = true;

                                            isOnlineRun = false;
                                            isStopOnlineTest = true;
                                        }));
                                        try
                                        {
                                            // Close failures are ignored, so the return is always
                                            // reached.
                                            swOnlineReport.Close();
                                        }
                                        catch (Exception exfs2)
                                        {
                                        }
                                        try
                                        {
                                            fsOnline.Close();
                                        }
                                        catch (Exception exfs)
                                        {
                                        }
                                        return;
                                    }
                                    // If the deadline passes or a stop arrives during the voltage
                                    // query, polling ends here, before the current query and
                                    // without a report line.
                                    if ((DateTime.Now - change_Datetime_List[currStep]).TotalMilliseconds > 0 || isStopOnlineTest)
                                    {
                                        break;
                                    }

                                    try
                                    {
                                        string temp1 = string.Empty;
                                        if (_uiCulture.Contains("US"))
                                        {
                                            temp1 = ExecuteCommand(icom, cc, true, "IOUT1?");
                                        }
                                        else
                                        {
                                            temp1 = ExecuteCommand(icom, cc, true, "IOUT1?").Replace(".", ",");
                                        }
                                        // The current reading uses the same culture handling and
                                        // the same 0 fallback as the voltage reading.
                                        curr1 = Double.TryParse(temp1, out double t) ? t : 0;
                                    }
                                    catch (Exception ex)
                                    {
                                        RecordErrorLog(ex.ToString());
                                        // Same shutdown sequence as for a failed voltage query.
                                        MessageBox.Show("Get Current Value Error!!!");

                                        //ErrorMsg模式 預覽模式要RESET
                                         ExecuteCommand(icom,cc, false, "OUT1 0");//OFF
                                        ExecuteCommand(icom,cc, false, "SYS:AVE " + avgTime);

                                        //Recovery btn
                                        btnOnlineNew.Invoke(new MethodInvoker(delegate
                                        {
                                            gbxLoop.Enabled  =true;
                                            btnOnlineNew.Enabled = true;
                                            btnOnlineEdit.Enabled = true;
                                            btnOnlineLoad.Enabled = true;
                                            btnOnlineSave.Enabled = true;
                                            btnOnlineTest.Enabled = true;

                                            isOnlineRun = false;
                                            isStopOnlineTest = true;
                                        }));
                                        try
                                        {
                                            swOnlineReport.Close();
                                        }
                                        catch (Exception exfs2)
                                        {
                                        }
                                        try
                                        {
                                            fsOnline.Close();
                                        }
                                        catch (Exception exfs)
                                        {
                                        }
                                        return;
                                    }
                                }
                                else
                                {
                                    // Delay 130ms
                                    Thread.Sleep(130);
                                    // After the 130 ms wait, a passed deadline or a stop leaves
                                    // without a report. Otherwise one final line is written with
                                    // the readings from the last poll, and the break then ends
                                    // polling for this step.
                                    if ((DateTime.Now - change_Datetime_List[currStep]).TotalMilliseconds > 0 || isStopOnlineTest)
                                    {
                                        break;
                                    }
                                    // The newest ReportData entry is taken as this report's line
                                    // and copied to RecordRealTime.
                                    GetReport(volt1, curr1, out time, ReportData, dtInitial, out DateTime dt, swOnlineReport);
                                    RecordRealTime.Add(ReportData[ReportData.Count - 1] + "\r\n");
                                    break;
                                }

                                // Each fresh reading becomes one report line and one real-time
                                // record.
                                GetReport(volt1, curr1, out time, ReportData, dtInitial, out DateTime dt2, swOnlineReport);
                                RecordRealTime.Add(ReportData[ReportData.Count - 1] + "\r\n");
                                // The first two readings of a step fill [0] and [1]; after that
                                // only [1] moves, and [0] catches up only when the pacing sleep
                                // below is shortened. For example, readings at 1.20 s and 1.85 s
                                // give [0]=1.20 and [1]=1.85; then [0] becomes 1.85 and a reading
                                // at 2.40 s sets [1]=2.40.
                                if ((timeList == null || timeList.Count < 2) || !timeList.Any())
                                    timeList.Add(time);
                                if (timeList.Count == 2)
                                    timeList[1] = time;
                                

                                txtVoltCH1.Invoke(new MethodInvoker(delegate
                                {
                                    // The text boxes show the latest readings, and txtCount shows
                                    // the current loop over the total.
                                    txtVoltCH1.Text = volt1.ToString($"0.{vp}\"");

                                    txtCurrCH1.Text = curr1.ToString($"0.{ip}\"");
                                   
                                    txtCount.Text = $"{(currRun + 1)}/{(runCount == 4000000000u ? "∞" : runCount.ToString())}";
                                }));

                                chartVoltCH1.Invoke(new MethodInvoker(delegate
                                {
                                    //曾自動刪除最舊的Data
                                    if (chartVoltCH1.Series[0].Points.Count == maxChartPoint)
                                    {
                                        chartVoltCH1.Series[0].Points.Clear();
                                        
                                        chartCurrCH1.Series[0].Points.Clear();                                       
                                        chartVoltCH1.ChartAreas[0].AxisX.Minimum = Math.Floor(time);
                                       
                                        chartCurrCH1.ChartAreas[0].AxisX.Minimum = Math.Floor(time);
                                       
                                        chartVoltCH1.Series[0].Points.AddXY(Math.Floor(time), volt1);
                                        chartCurrCH1.Series[0].Points.AddXY(Math.Floor(time), curr1);                                        
                                    }
                                    //ADD 
                                    chartVoltCH1.Series[0].Points.AddXY(time, volt1);
                                    chartCurrCH1.Series[0].Points.AddXY(time, curr1);                              

                                }));
                                // Deadline and stop are checked again after the UI work and before
                                // any pacing sleep.
                                if ((DateTime.Now - change_Datetime_List[currStep]).TotalMilliseconds > 0 || isStopOnlineTest)
                                {
                                    break;
                                }

                                if (timeList.Count == 2)
                                {
                                    // Real length of the last polling cycle in milliseconds; for
                                    // example, times of 0.80 s and 1.45 s give 650.
                                    int real = (int)((timeList[1] - timeList[0]) * 1000);
                                
                                    //系統配置影響需再設置
                                    if ((real) - measTime > OS_Time)
                                    {
                                        OS_Time = real - measTime;                                      
                                    }
                                    int spare_time = 300;//spare time
                                    // While the overshoot is below measTime, the sleep is
                                    // shortened to measTime - OS_Time (350 ms in the example) and
                                    // [0] moves to the latest time. Once OS_Time reaches measTime,
                                    // the full measTime is slept and [0] stays, so the next cycle
                                    // is measured from the older reading.
                                    if (OS_Time >= 0)
                                    {
                                        if (OS_Time < measTime)
                                        {
                                            spare_time = measTime - OS_Time;
                                            Thread.Sleep(spare_time);
                                            timeList[0] = timeList[1];
                                        }
                                        else
                                            Thread.Sleep(measTime);
                                    }
                                }
                                else
                                    Thread.Sleep(measTime);
                            }

                            //End-of-step log
                            ReportData.Add("");
                            // A blank line closes each step in ReportData, the CSV and the log. A
                            // stop request ends the step loop right after it.
                            swOnlineReport.WriteLine("");
                            AddOnlineTestLog("");
                            if (isStopOnlineTest)
                            {
                                break;
                            }
                        }
                        //End-of-Loop log
                        ReportData.Add("");
                        // A further blank line closes each loop.
                        swOnlineReport.WriteLine("");
                        AddOnlineTestLog("");

                        // ReportData is cleared at the end of each loop, after its blank
                        // separator, and a stop request then ends the loop sequence.
                        ReportData.Clear();
                        if (isStopOnlineTest)
                        {
                           
                            break;
                        }
                    }
                    // After the last loop or a stop, the readouts show OFF. Output 1 is switched
                    // off only after a further First_Time_Delay ms.
                    txtVoltCH1.Invoke(new MethodInvoker(delegate
                    {
                        txtVoltCH1.Text = "OFF";
                        txtCurrCH1.Text = "OFF";
                    }));
                    Thread.Sleep(First_Time_Delay);
                    ExecuteCommand(icom,cc, false, "OUT1 0");
                }
                #endregion

                #region 雙通道
                else if (runProduct.Channel == 2)
                {
                    // Both outputs are switched on together. Each channel's first setpoints are
                    // then sent with a CHANNEL prefix, 200 ms apart. Unlike the single-channel
                    // branch, there is no model or range check on the setpoints.
                    ExecuteCommand(icom,cc, false, "OUT:ALL 1");
                    string st = "CHANNEL 1;VSET1 " + onlineTestSettingList[0].Volt1.ToString($"0.{vp}").Replace(",", ".") + ";ISET1 " + onlineTestSettingList[0].Curr1.ToString($"0.{ip}").Replace(",", ".");
                    ExecuteCommand(icom,cc, false, st);
                    Thread.Sleep(200);
                    st = "CHANNEL 2;VSET2 " + onlineTestSettingList[0].Volt2.ToString($"0.{vp}").Replace(",", ".") + ";ISET2 " + onlineTestSettingList[0].Curr2.ToString($"0.{ip}").Replace(",", ".");
                    ExecuteCommand(icom,cc, false, st);
                    // Two seconds for both outputs to settle before the charts get their origin
                    // points.
                    Thread.Sleep(2000);

                    // All four charts get an origin point before any reading.
                    chartVoltCH1.Invoke(new MethodInvoker(delegate
                    {
                        chartVoltCH1.Series[0].Points.AddXY(0, 0);
                      
                        chartCurrCH1.Series[0].Points.AddXY(0, 0);
                   
                        chartVoltCH2.Series[0].Points.AddXY(0, 0);
                      
                        chartCurrCH2.Series[0].Points.AddXY(0, 0);
                     
                    }));
                    BindingList<OnlineTestSetting> OnlineTestSettingClone = new BindingList<OnlineTestSetting>();
                    // These local schedule lists hide the class-level lists that the
                    // single-channel branch uses.
                    List<double> milliSec_List = new List<double>();
                    List<DateTime> change_Datetime_List = new List<DateTime>();//实际设置时间
                    // Cumulative deadlines are built as in the single-channel branch, but
                    // First_Time_Delay is added to the first entry. First_Time_Delay 500 with
                    // steps of 2 s and 3 s gives 2500, then 5500.
                    for (int i = 0; i < runCount; i++)
                    {
                        for (int j = 0; j < onlineTestSettingList.Count; j++)
                        {
                            double diff_Value = onlineTestSettingList[j].RunSeconde * 1000;
                            if (j == 0 && i == 0)
                                milliSec_List.Add(diff_Value + First_Time_Delay);
                            else
                                milliSec_List.Add(milliSec_List[milliSec_List.Count - 1] + diff_Value);
                            OnlineTestSettingClone.Add(new OnlineTestSetting(onlineTestSettingList[j]));
                        }
                    }
                    DateTime dtInitial = DateTime.Now;
                    List<double> timeList = new List<double>();
                    for (uint currRun = 0; currRun < runCount; currRun++)
                    {                    
                        ReportData.Add("Loop," + (currRun + 1)); swOnlineReport.WriteLine("Loop," + (currRun + 1));
                        AddOnlineTestLog($"[Loop#{(currRun + 1)}]");

                        change_Datetime_List = new List<DateTime>();

                        for (int currStep = 0; currStep < onlineTestSettingList.Count; currStep++)
                        {
                            timeList.Clear();
                            // All four setpoint commands are built up front with dot decimals,
                            // using vp for voltages and ip for currents.
                            string cmdVSet_CH1 = "VSET1 " + onlineTestSettingList[currStep].Volt1.ToString($"0.{vp}").Replace(",", ".");
                            string cmdISet_CH1 = "ISET1 " + onlineTestSettingList[currStep].Curr1.ToString($"0.{ip}").Replace(",", ".");
                            string cmdVSet_CH2 = "VSET2 " + onlineTestSettingList[currStep].Volt2.ToString($"0.{vp}").Replace(",", ".");
                            string cmdISet_CH2 = "ISET2 " + onlineTestSettingList[currStep].Curr2.ToString($"0.{ip}").Replace(",", ".");
                            DateTime thisSetStart_DT;
                            if (currStep == 0)
                            {
                                // As in the single-channel branch, step 0's setting time is logged
                                // as now plus First_Time_Delay + 100 ms.
                                thisSetStart_DT = DateTime.Now.AddMilliseconds(First_Time_Delay + 100);
                                
                                DateTime Start= DateTime.Now;//实际设置时间
                                for (int i = 0; i < milliSec_List.Count; i++)
                                {
                                    change_Datetime_List.Add(Start.AddMilliseconds(milliSec_List[i]));
                                }                        

                                // CH1 and CH2 are set 100 ms apart, and each command selects its
                                // channel first.
                                ExecuteCommand(icom,cc, false, "CHANNEL 1;" + cmdVSet_CH1 + ";" + cmdISet_CH1);
                                Thread.Sleep(100);
                                ExecuteCommand(icom,cc, false, "CHANNEL 2;" + cmdVSet_CH2 + ";" + cmdISet_CH2);
                            }
                            else
                            {
                                // Later steps log the time just before the CH1 command is sent.
                                thisSetStart_DT = DateTime.Now;
                                ExecuteCommand(icom,cc, false, "CHANNEL 1;" + cmdVSet_CH1 + ";" + cmdISet_CH1);
                                Thread.Sleep(100);
                                ExecuteCommand(icom,cc, false, "CHANNEL 2;" + cmdVSet_CH2 + ";" + cmdISet_CH2);
                            }

                            // OSTime
                            if ((change_Datetime_List[currStep] - DateTime.Now).TotalMilliseconds > delayTime)
                            {
                                Thread.Sleep(delayTime);
                            }
                            else
                            {
                                for (int i = 0; i < 400; i++)
                                {
                                    Thread.Sleep(1);
                                    if ((DateTime.Now - change_Datetime_List[currStep]).TotalMilliseconds > 0 || isStopOnlineTest) break;
                                }
                                continue;
                            }

                            // The shared time origin is taken once, as in the single-channel
                            // branch.
                            if (currStep == 0 && currRun == 0)
                            {
                                dtInitial = DateTime.Now;
                            }
                            AddOnlineTestLog("dtInitial: " + dtInitial.ToString("HH:mm:ss.fff"));
                            //GirdRow selected
                            int cloneStep = currStep % onlineTestSettingList.Count;
                           // Highlights the running step's grid row.
                           dgvOnlineTest.Invoke(new MethodInvoker(delegate
                            {
                                dgvOnlineTest.Rows[cloneStep].Selected = true;//Selected list
                            }));

                            bool isDelayBefore = true;
                           

                            ReportData.Add("Step," + (currStep + 1)); swOnlineReport.WriteLine("Step," + (currStep + 1));
                            AddOnlineTestLog("Step#" + (currStep + 1) + "\r\n");

                            ReportData.Add("Setting"); swOnlineReport.WriteLine("Setting");
                            AddOnlineTestLog("[Setting]");

                            // One CSV line holds both channels' setpoints, with an empty field
                            // between them. The online log below uses fixed three and five
                            // decimals instead of vp and ip.
                            if (_uiCulture.Contains("US"))
                            {
                                ReportData.Add($"({thisSetStart_DT.ToString("HH:mm:ss.fff")}),CH1,=,{onlineTestSettingList[currStep].Volt1},V,{onlineTestSettingList[currStep].Curr1},A,,CH2,=,{onlineTestSettingList[currStep].Volt2},V,{onlineTestSettingList[currStep].Curr2},A");
                                swOnlineReport.WriteLine($"({thisSetStart_DT.ToString("HH:mm:ss.fff")}),CH1,=,{onlineTestSettingList[currStep].Volt1},V,{onlineTestSettingList[currStep].Curr1},A,,CH2,=,{onlineTestSettingList[currStep].Volt2},V,{onlineTestSettingList[currStep].Curr2},A");
                            }
                            else
                            {
                                ReportData.Add($"({thisSetStart_DT.ToString("HH:mm:ss.fff")});CH1;=;{onlineTestSettingList[currStep].Volt1};V;{onlineTestSettingList[currStep].Curr1};A;;CH2;=;{onlineTestSettingList[currStep].Volt2};V;{onlineTestSettingList[currStep].Curr2};A");
                                swOnlineReport.WriteLine($"({thisSetStart_DT.ToString("HH:mm:ss.fff")});CH1;=;{onlineTestSettingList[currStep].Volt1};V;{onlineTestSettingList[currStep].Curr1};A;;CH2;=;{onlineTestSettingList[currStep].Volt2};V;{onlineTestSettingList[currStep].Curr2};A");
                            }

                            AddOnlineTestLog($"({thisSetStart_DT.ToString("HH:mm:ss.fff")}) CH1 = {onlineTestSettingList[currStep].Volt1.ToString("0.000")}/{onlineTestSettingList[currStep].Curr1.ToString("0.00000")}; CH2 = {onlineTestSettingList[currStep].Volt2.ToString("0.000")}/{onlineTestSettingList[currStep].Curr2.ToString("0.00000")}");
                            ReportData.Add("Reading"); swOnlineReport.WriteLine("Reading");
                            AddOnlineTestLog("[Reading]");
                            RecordRealTime.Add("[Loop#" + (currRun + 1) + "]\r\nStep#" + (currStep + 1) + "\r\n[Reading]\r\n");
                            // Polls until the step's deadline. isDelayBefore is cleared at the top
                            // of every pass, so no reading is forced: if no more than measTime +
                            // 100 ms remain on the first pass, the else path reports the values
                            // still held from earlier readings.
                            while ((DateTime.Now - change_Datetime_List[currStep]).TotalMilliseconds < 0)
                            {
                               
                                isDelayBefore = false;
                                if ((change_Datetime_List[currStep] - DateTime.Now).TotalMilliseconds > measTime + 100)
                                {
                                    try
                                    {
                                        // Voltage and current are asked for in one query. The
                                        // reply is split on line breaks, or on semicolons when it
                                        // contains one, and if fewer than two parts come back,
                                        // each value is queried on its own. Non-US cultures get
                                        // commas for dots before parsing, and an unparsable value
                                        // becomes 0.
                                        string temp1 = _uiCulture.Contains("US") ? ExecuteCommand(icom, cc, true, "VOUT1?;IOUT1?") : ExecuteCommand(icom, cc, true, "VOUT1?;IOUT1?").Replace(".", ",");
                                        string[] temp2 = temp1.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                                        if (temp1.Contains(";")) temp2 = temp1.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                                        string dVolt, dCurr;
                                        if (temp2.Length >= 2)
                                        {
                                            dVolt = temp2[0];
                                            dCurr = temp2[1];
                                        }
                                        else
                                        {
                                            dVolt = (_uiCulture.Contains("US")) ? ExecuteCommand(icom, cc, true, "VOUT1?") : ExecuteCommand(icom, cc, true, "VOUT1?").Replace(".", ",");
                                            dCurr = _uiCulture.Contains("US") ? ExecuteCommand(icom, cc, true, "IOUT1?") : ExecuteCommand(icom, cc, true, "IOUT1?").Replace(".", ",");
                                        }                                        
                                        volt1 = Double.TryParse(dVolt, out double t) ? t : 0;
                                        curr1 = Double.TryParse(dCurr, out double t2) ? t2 : 0;
                                    }
                                    catch (Exception ex)
                                    {
                                        // As in the single-channel branch, a failed query stops
                                        // the run. Here both outputs go off with OUT:ALL 0, and
                                        // the message shows the last held CH1 values.
                                        RecordErrorLog(ex.ToString());
                                        MessageBox.Show($"Get CH1 Value Error!!! {volt1},{curr1}");
                                        //ErrorMsg模式 預覽模式要RESET
                                        ExecuteCommand(icom,cc, false, "OUT:ALL 0");//OFF
                                        ExecuteCommand(icom,cc, false, "SYS:AVE " + avgTime);

                                        //Recovery btn
                                        btnOnlineNew.Invoke(new MethodInvoker(delegate
                                        {
                                            gbxLoop.Enabled = true;
                                            btnOnlineNew.Enabled = true;
                                            btnOnlineEdit.Enabled = true;
                                            btnOnlineLoad.Enabled = true;
                                            btnOnlineSave.Enabled = true;
                                            btnOnlineTest.Enabled = true;

                                            isOnlineRun = false;
                                            isStopOnlineTest = true;
                                        }));
                                        try
                                        {
                                            swOnlineReport.Close();
                                        }
                                        catch (Exception exfs2)
                                        {
                                        }
                                        try
                                        {
                                            fsOnline.Close();
                                        }
                                        catch (Exception exfs)
                                        {
                                        }
                                        return;
                                    }
                                    // If the deadline passes or a stop arrives during the CH1
                                    // query, polling ends before CH2 is read.
                                    if ((DateTime.Now - change_Datetime_List[currStep]).TotalMilliseconds > 0 || isStopOnlineTest) 
                                    {
                                        break;
                                    }
                                    try
                                    {                                       
                                        // CH2 is read the same way as CH1, with its own combined
                                        // query and the same fallback to separate queries.
                                        string temp1 = _uiCulture.Contains("US") ? ExecuteCommand(icom, cc, true, "VOUT2?;IOUT2?") : ExecuteCommand(icom, cc, true, "VOUT2?;IOUT2?").Replace(".", ",");
                                        string[] temp2 = temp1.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                                        if (temp1.Contains(";")) temp2 = temp1.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                                        string dVolt, dCurr;
                                        if (temp2.Length >= 2)
                                        {
                                            dVolt = temp2[0];
                                            dCurr = temp2[1];
                                        }
                                        else
                                        {
                                            dVolt = (_uiCulture.Contains("US")) ? ExecuteCommand(icom, cc, true, "VOUT2?") : ExecuteCommand(icom, cc, true, "VOUT2?").Replace(".", ",");
                                            dCurr = _uiCulture.Contains("US") ? ExecuteCommand(icom, cc, true, "IOUT2?") : ExecuteCommand(icom, cc, true, "IOUT2?").Replace(".", ",");
                                        }
                                        volt2 = Double.TryParse(dVolt, out double t) ? t : 0;
                                        curr2 = Double.TryParse(dCurr, out double t2) ? t2 : 0;
                                    }
                                    catch (Exception ex)
                                    {
                                        RecordErrorLog(ex.ToString());
                                        // Same shutdown sequence as for a failed CH1 query,
                                        // showing the last held CH2 values.
                                        MessageBox.Show($"Get CH2 Value Error!!! {volt2},{curr2}");
                                        //ErrorMsg模式 預覽模式要RESET
                                         ExecuteCommand(icom,cc, false, "OUT:ALL 0");//OFF
                                        ExecuteCommand(icom,cc, false, "SYS:AVE " + avgTime);

                                        //Recovery btn
                                        btnOnlineNew.Invoke(new MethodInvoker(delegate
                                        {
                                            gbxLoop.Enabled = true;
                                            btnOnlineNew.Enabled = true;
                                            btnOnlineEdit.Enabled = true;
                                            btnOnlineLoad.Enabled = true;
                                            btnOnlineSave.Enabled = true;
                                            btnOnlineTest.Enabled = true;

                                            isOnlineRun = false;
                                            isStopOnlineTest = true;
                                        }));
                                        try
                                        {
                                            swOnlineReport.Close();
                                        }
                                        catch (Exception exfs2)
                                        {
                                        }
                                        try
                                        {
                                            fsOnline.Close();
                                        }
                                        catch (Exception exfs)
                                        {
                                        }
                                        return;
                                    }
                                    // A second check after the CH2 query. When it breaks, no
                                    // report line is written for this pass.
                                    if ((DateTime.Now - change_Datetime_List[currStep]).TotalMilliseconds > 0 || isStopOnlineTest)
                                    {
                                        break;
                                    }
                                }
                                else
                                {
                                    // Delay 250ms
                                    Thread.Sleep(250);
                                    // Close to the deadline, the thread sleeps 250 ms and then
                                    // writes one report line with the held values, whether or not
                                    // the deadline has passed or a stop was requested. Polling for
                                    // the step ends on both paths.
                                    if ((DateTime.Now - change_Datetime_List[currStep]).TotalMilliseconds > 0 || isStopOnlineTest)
                                    {
                                        Get2CHReport(volt1, volt2, curr1, curr2, out time, ReportData, dtInitial, out DateTime dt, swOnlineReport);
                                        RecordRealTime.Add(ReportData[ReportData.Count - 1] + "\r\n");
                                        break;
                                    }
                                    Get2CHReport(volt1, volt2, curr1, curr2, out time, ReportData, dtInitial, out DateTime dt2, swOnlineReport);
                                    RecordRealTime.Add(ReportData[ReportData.Count - 1] + "\r\n");
                                    break;
                                }

                                // Each fresh pair of channel readings becomes one two-channel
                                // report line and one real-time record.
                                Get2CHReport(volt1, volt2, curr1, curr2, out time, ReportData, dtInitial, out DateTime dt3, swOnlineReport);
                                RecordRealTime.Add(ReportData[ReportData.Count - 1] + "\r\n");
                                // Same two-timestamp bookkeeping as in the single-channel branch.
                                if ((timeList == null || timeList.Count < 2) || !timeList.Any())
                                    timeList.Add(time);
                                if (timeList.Count == 2)
                                    timeList[1] = time;

                                txtVoltCH1.Invoke(new MethodInvoker(
                                delegate
                                {
                                    // All four readouts and the loop counter are refreshed
                                    // together.
                                    txtVoltCH1.Text = volt1.ToString($"0.{vp}\"");
                                  
                                    txtCurrCH1.Text = curr1.ToString($"0.{ip}\"");
                                    
                                    txtVoltCH2.Text = volt2.ToString($"0.{vp}\"");
                                   
                                    txtCurrCH2.Text = curr2.ToString($"0.{ip}\"");
                                  
                                    txtCount.Text = $"{(currRun + 1)}/{(runCount == 4000000000u ? "∞" : runCount.ToString())}";
                                }));

                                chartVoltCH1.Invoke(new MethodInvoker(delegate
                                {
                                    //曾自動刪除最舊的Data
                                    if (chartVoltCH1.Series[0].Points.Count == maxChartPoint)
                                    {
                                        chartVoltCH1.Series[0].Points.Clear();
                                        chartVoltCH2.Series[0].Points.Clear();
                                        chartCurrCH1.Series[0].Points.Clear();
                                        chartCurrCH2.Series[0].Points.Clear();

                                        chartVoltCH1.ChartAreas[0].AxisX.Minimum = Math.Floor(time);
                                        chartVoltCH2.ChartAreas[0].AxisX.Minimum = Math.Floor(time);
                                        chartCurrCH1.ChartAreas[0].AxisX.Minimum = Math.Floor(time);
                                        chartCurrCH2.ChartAreas[0].AxisX.Minimum = Math.Floor(time);

                                        chartVoltCH1.Series[0].Points.AddXY(Math.Floor(time), volt1);
                                        chartVoltCH2.Series[0].Points.AddXY(Math.Floor(time), volt2);
                                        chartCurrCH1.Series[0].Points.AddXY(Math.Floor(time), curr1);
                                        chartCurrCH2.Series[0].Points.AddXY(Math.Floor(time), curr2);
                                    }
                                    //ADD 
                                    chartVoltCH1.Series[0].Points.AddXY(time, volt1);
                                    chartVoltCH2.Series[0].Points.AddXY(time, volt2);
                                    chartCurrCH1.Series[0].Points.AddXY(time, curr1);
                                    chartCurrCH2.Series[0].Points.AddXY(time, curr2);
                                }));
                                // Deadline and stop are checked again after the UI updates and
                                // before pacing.
                                if ((DateTime.Now - change_Datetime_List[currStep]).TotalMilliseconds > 0 || isStopOnlineTest)
                                {
                                    break;
                                }

                                // Same overshoot-based pacing as in the single-channel branch.
                                // Here one polling cycle covers both channels' queries, so real
                                // includes both.
                                if (timeList.Count == 2)
                                {
                                    int real = (int)((timeList[1] - timeList[0]) * 1000);

                                    //系統配置影響需再設置
                                    if ((real) - measTime > OS_Time)
                                    {
                                        OS_Time = real - measTime;
                                    }
                                    int spare_time = 300;//spare time
                                    if (OS_Time >= 0)
                                    {
                                        if (OS_Time < measTime)
                                        {
                                            spare_time = measTime - OS_Time;
                                            Thread.Sleep(spare_time);
                                            timeList[0] = timeList[1];
                                        }
                                        else
                                            Thread.Sleep(measTime);
                                    }
                                }
                                else
                                    Thread.Sleep(measTime);
                            }
                            // Blank separator and stop check for each step, as in the
                            // single-channel branch.
                            ReportData.Add("");
                            swOnlineReport.WriteLine("");
                            AddOnlineTestLog("");
                            if (isStopOnlineTest)
                            {
                                break;
                            }
                        }
                        //End-of-Loop log
                        ReportData.Add("");
                        swOnlineReport.WriteLine("");
                        AddOnlineTestLog("");

                        // ReportData is cleared after each loop, and a stop request then ends the
                        // loop sequence.
                        ReportData.Clear();
                        if (isStopOnlineTest)
                        {                            
                            break;
                        }
                    }
                    // The readouts show OFF, and both outputs go off after a further
                    // First_Time_Delay ms.
                    txtVoltCH1.Invoke(new MethodInvoker(delegate
                    {
                        txtVoltCH1.Text = "OFF";
                        txtCurrCH1.Text = "OFF";
                        txtVoltCH2.Text = "OFF";
                        txtCurrCH2.Text = "OFF";
                    }));
                    Thread.Sleep(First_Time_Delay);
                    ExecuteCommand(icom,cc, false, "OUT:ALL 0");
                }
                #endregion
                // Closing the writer also closes the underlying stream; closing fsOnline again has
                // no effect, and failures of either close are ignored.
                try
                {
                    swOnlineReport.Close();
                }
                catch (Exception exfs2)
                {
                }
                try
                {
                    fsOnline.Close();
                }
                catch (Exception exfs)
                {
                }
                // Averaging goes back to the value read before the run.
                ExecuteCommand(icom,cc, false, "SYS:AVE " + avgTime);

                // isStopOnlineTest is read before the block below sets it, so it still tells a
                // user stop from a run that went through all its loops.
                if (isStopOnlineTest)
                    AddOnlineTestLog("(USER BREAK)");
                else
                    AddOnlineTestLog("(PROCEDURE FINISHED)");

                //預覽模式要RESET
                btnOnlineNew.Invoke(new MethodInvoker(delegate
                {
                    // Re-enables the loop and level groups and the online buttons, and marks the
                    // run as no longer active.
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
                // A full garbage collection is requested after the run, once the per-run clones
                // and schedule lists are out of use.
                GC.Collect();
            }
            catch (Exception ex)
            {
                // Any exception outside the inner read handlers ends here. The controls are
                // restored, and OUT:ALL 0 switches off all outputs, even on a single-channel
                // model.
                btnOnlineNew.Invoke(new MethodInvoker(delegate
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
                ExecuteCommand(icom,cc, false, "OUT:ALL 0");
                // Averaging is set back to avgTime, and the exception text is shown, with
                // MethodBase.GetCurrentMethod naming this method.
                ExecuteCommand(icom,cc, false, "SYS:AVE " + avgTime);
                MessageBox.Show($"Function:{MethodBase.GetCurrentMethod().Name} ErrorMsg:{ex.ToString()}");
            }
        }
        #endregion

    }// PartialEnd
           
}//
