/*
 * Main window for connecting to an instrument and running saved programs and online tests against
 * it; the product-model table and connection state feed the other tabs. The constructor builds the
 * controls and then hooks Load and FormClosing. Form1_Load titles the window, picks a logo, starts
 * a 500 ms timer that calls search_timer_Elapsed, and creates the working folders. It then fixes
 * the default thread culture from the system decimal separator and calls DataInitial. Closing the
 * form always calls CloseConnect. UpdateComportHander rebuilds the port combo box only when the
 * offered port list has changed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.IO.Ports;
using LanveTra;
using System.Timers;
using System.Threading;
using System.Diagnostics;
using VCI_CAN_DotNET;

namespace Program_Software
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Control fields that InitializeComponent creates, lays out and wires up; code elsewhere
        /// in the class reads and writes them directly.
        /// </summary>
        private System.Windows.Forms.TabControl tabMain;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button btnSend;
        private System.Windows.Forms.TextBox txtCmd;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnConnect;
        private System.Windows.Forms.GroupBox gbxComMode;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lbVersion;
        private System.Windows.Forms.RadioButton rbUSB;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox cmbBaudrate;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cmbPort;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox cmbAddress;
        private System.Windows.Forms.RadioButton rbGPIB;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnSaveAs;
        private System.Windows.Forms.Button btnLoad;
        private System.Windows.Forms.Button btnNew;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.ComboBox cmbProgram;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox txtRepeat;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ComboBox cmbStep;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.ComboBox cmbNext;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label lbStepCount;
        private System.Windows.Forms.DataGridView dgvProgram;
        private System.Windows.Forms.DataVisualization.Charting.Chart programChart;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Button btnProgramStop;
        private System.Windows.Forms.Button btnProgramRun;
        private System.Windows.Forms.Button btnSendDut;
        private System.Windows.Forms.Button btnReadDut;
        private System.Windows.Forms.ComboBox cmbSelectProgram;
        private System.Windows.Forms.PictureBox picbDevice;
        private System.Windows.Forms.BindingSource programValueBindingSource;
        private System.Windows.Forms.GroupBox gbxLoop;
        private System.Windows.Forms.ComboBox cmbLoop;
        private System.Windows.Forms.CheckBox ckbEnable;
        private System.Windows.Forms.Button btnOnlineTest;
        private System.Windows.Forms.Button btnOnlineSave;
        private System.Windows.Forms.Button btnOnlineLoad;
        private System.Windows.Forms.Button btnOnlineEdit;
        private System.Windows.Forms.Button btnOnlineNew;
        private System.Windows.Forms.TextBox txtMeasTime;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox txtDelayTime;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label lbRunDelayTime;
        private System.Windows.Forms.Button btnUpMeas;
        private System.Windows.Forms.Button btnUpDelay;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label lbRunMeasTime;
        private System.Windows.Forms.Button btnAddStep;
        private System.Windows.Forms.DataGridView dgvOnlineTest;
        private System.Windows.Forms.GroupBox gbxCH2;
        private System.Windows.Forms.GroupBox gbxCH1;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartCurrCH2;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartVoltCH2;
        private System.Windows.Forms.TextBox txtCurrCH1;
        private System.Windows.Forms.TextBox txtVoltCH1;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartCurrCH1;
        private System.Windows.Forms.DataVisualization.Charting.Chart chartVoltCH1;
        private System.Windows.Forms.TextBox txtCurrCH2;
        private System.Windows.Forms.TextBox txtVoltCH2;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.BindingSource onlineTestSettingBindingSource;
        private System.Windows.Forms.TextBox txtCount;
        private System.Windows.Forms.TextBox txtLog;
        private System.Windows.Forms.GroupBox gbxLevel;
        private System.Windows.Forms.RadioButton rbLow;
        private System.Windows.Forms.RadioButton rbHigh;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Button btnOnlineStop;
        private System.Windows.Forms.Label lbWarning;
        private System.Windows.Forms.DataGridViewButtonColumn Index;
        private System.Windows.Forms.DataGridViewTextBoxColumn Index1;
        private System.Windows.Forms.DataGridViewTextBoxColumn col1;
        private System.Windows.Forms.DataGridViewTextBoxColumn col2;
        private System.Windows.Forms.DataGridViewTextBoxColumn col3;
        private System.Windows.Forms.DataGridViewTextBoxColumn col4;
        private System.Windows.Forms.DataGridViewTextBoxColumn col5;
        private System.Windows.Forms.DataGridViewTextBoxColumn timeValueDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn timeUnitDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn runSecondeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column4;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column5;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column6;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column7;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column8;
        private System.Windows.Forms.TextBox txtCmdLog;
        private System.Windows.Forms.TextBox txtProgProcessLog;
        private System.Windows.Forms.Label lab_Infinity;
        private System.Windows.Forms.Button btn_RealtimeFloder;
        /// <summary>
        /// Container that InitializeComponent fills with non-visual components; it stays null if
        /// the designer adds none.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Chooses the logo in Form1_Load: 1, 2 and 3 each pick a resource image, and any other
        /// value leaves pictureBox1 as the designer set it.
        /// </summary>
        private int Logo_Select = 1;
        /// <summary>
        /// Copied into lbVersion on load; this is the only place the shown code sets the displayed
        /// version.
        /// </summary>
        private string Software_Version = "Version 1.6.5";
        /// <summary>
        /// Catalog of 42 product entries in groups that reuse the same Model and identical spec
        /// values under different Names, so a lookup by Name can give the same specs as another
        /// entry. Channel is 1 or 2, and only the DR1201/DR1202 models use 2. RemainderCurr2 is set
        /// only on entries whose Model is DR2004 or DR2005; the others keep the property's default.
        /// The trailing comma before the closing brace is legal initializer syntax and adds no
        /// element.
        /// </summary>
        private List<Product> productList = new List<Product>()
        { new Product(){ Name="DR 1001",Model="DR1001",SpecVolt1=10,SpecVolt2=20,SpecCurr1=10,SpecCurr2=5,Channel=1,Slewrate=2.5,RemainderVolt2=0.4,RemainderCurr1=0.2,VoltPoint=3,CurrPoint=3},
          new Product(){ Name="DR 1002",Model="DR1002",SpecVolt1=35,SpecVolt2=70,SpecCurr1=3,SpecCurr2=1.5,Channel=1,Slewrate=7,RemainderVolt2=1.4,RemainderCurr1=0.06,VoltPoint=3,CurrPoint=4},
          new Product(){ Name="DR 1201",Model="DR1201",SpecVolt1=10,SpecVolt2=20,SpecCurr1=10,SpecCurr2=5,Channel=2,Slewrate=2.5,RemainderVolt2=0.4,RemainderCurr1=0.2,VoltPoint=3,CurrPoint=3},
          new Product(){ Name="DR 1202",Model="DR1202",SpecVolt1=35,SpecVolt2=70,SpecCurr1=3,SpecCurr2=1.5,Channel=2,Slewrate=7,RemainderVolt2=1.4,RemainderCurr1=0.06,VoltPoint=3,CurrPoint=4}
         ,new Product(){ Name="DR 2001",Model="DR2001",SpecVolt1=18,SpecVolt2=36,SpecCurr1=8,SpecCurr2=4,Channel=1,Slewrate=4.5,RemainderVolt2=0.72,RemainderCurr1=0.16,VoltPoint=3,CurrPoint=3},
          new Product(){ Name="DR 2002",Model="DR2002",SpecVolt1=10,SpecVolt2=20,SpecCurr1=20,SpecCurr2=10,Channel=1,Slewrate=2.5,RemainderVolt2=0.4,RemainderCurr1=0.4,VoltPoint=3,CurrPoint=3},
          new Product(){ Name="DR 2003",Model="DR2003",SpecVolt1=35,SpecVolt2=70,SpecCurr1=6,SpecCurr2=3,Channel=1,Slewrate=7,RemainderVolt2=1.4,RemainderCurr1=0.12,VoltPoint=3,CurrPoint=4},
          new Product(){ Name="DR 2004",Model="DR2004",SpecVolt1=100,SpecVolt2=200,SpecCurr1=2,SpecCurr2=1,Channel=1,Slewrate=6.666,RemainderVolt2=4,RemainderCurr1=0.04,RemainderCurr2=0.02,VoltPoint=2,CurrPoint=4},
          new Product(){ Name="DR 2005",Model="DR2005",SpecVolt1=400,SpecVolt2=600,SpecCurr1=0.5,SpecCurr2=0.35,Channel=1,Slewrate=15,RemainderVolt2=12,RemainderCurr1=0.01,RemainderCurr2=0.007,VoltPoint=2,CurrPoint=5},
          new Product(){ Name="DR 2006",Model="DR2006",SpecVolt1=50,SpecVolt2=70,SpecCurr1=4,SpecCurr2=3,Channel=1,Slewrate=7,RemainderVolt2=1.4,RemainderCurr1=0.12,VoltPoint=3,CurrPoint=4}
        ,new Product(){ Name="DR1001-MO",Model="DR1001",SpecVolt1=10,SpecVolt2=20,SpecCurr1=10,SpecCurr2=5,Channel=1,Slewrate=2.5,RemainderVolt2=0.4,RemainderCurr1=0.2,VoltPoint=3,CurrPoint=3},
          new Product(){ Name="DR1002-MO",Model="DR1002",SpecVolt1=35,SpecVolt2=70,SpecCurr1=3,SpecCurr2=1.5,Channel=1,Slewrate=7,RemainderVolt2=1.4,RemainderCurr1=0.06,VoltPoint=3,CurrPoint=4},
          new Product(){ Name="DR1201-MO",Model="DR1201",SpecVolt1=10,SpecVolt2=20,SpecCurr1=10,SpecCurr2=5,Channel=2,Slewrate=2.5,RemainderVolt2=0.4,RemainderCurr1=0.2,VoltPoint=3,CurrPoint=3},
          new Product(){ Name="DR1202-MO",Model="DR1202",SpecVolt1=35,SpecVolt2=70,SpecCurr1=3,SpecCurr2=1.5,Channel=2,Slewrate=7,RemainderVolt2=1.4,RemainderCurr1=0.06,VoltPoint=3,CurrPoint=4}
         ,new Product(){ Name="DR2001-MO",Model="DR2001",SpecVolt1=18,SpecVolt2=36,SpecCurr1=8,SpecCurr2=4,Channel=1,Slewrate=4.5,RemainderVolt2=0.72,RemainderCurr1=0.16,VoltPoint=3,CurrPoint=3},
          new Product(){ Name="DR2002-MO",Model="DR2002",SpecVolt1=10,SpecVolt2=20,SpecCurr1=20,SpecCurr2=10,Channel=1,Slewrate=2.5,RemainderVolt2=0.4,RemainderCurr1=0.4,VoltPoint=3,CurrPoint=3},
          new Product(){ Name="DR2003-MO",Model="DR2003",SpecVolt1=35,SpecVolt2=70,SpecCurr1=6,SpecCurr2=3,Channel=1,Slewrate=7,RemainderVolt2=1.4,RemainderCurr1=0.12,VoltPoint=3,CurrPoint=4},
          new Product(){ Name="DR2004-MO",Model="DR2004",SpecVolt1=100,SpecVolt2=200,SpecCurr1=2,SpecCurr2=1,Channel=1,Slewrate=6.666,RemainderVolt2=4,RemainderCurr1=0.04,RemainderCurr2=0.02,VoltPoint=2,CurrPoint=4},
          new Product(){ Name="DR2005-MO",Model="DR2005",SpecVolt1=400,SpecVolt2=600,SpecCurr1=0.5,SpecCurr2=0.35,Channel=1,Slewrate=15,RemainderVolt2=12,RemainderCurr1=0.01,RemainderCurr2=0.007,VoltPoint=2,CurrPoint=5},
          new Product(){ Name="DR2006-MO",Model="DR2006",SpecVolt1=50,SpecVolt2=70,SpecCurr1=4,SpecCurr2=3,Channel=1,Slewrate=7,RemainderVolt2=1.4,RemainderCurr1=0.12,VoltPoint=3,CurrPoint=4}
        ,new Product(){ Name="9171",Model="DR1001",SpecVolt1=10,SpecVolt2=20,SpecCurr1=10,SpecCurr2=5,Channel=1,Slewrate=2.5,RemainderVolt2=0.4,RemainderCurr1=0.2,VoltPoint=3,CurrPoint=3},
          new Product(){ Name="9172",Model="DR1002",SpecVolt1=35,SpecVolt2=70,SpecCurr1=3,SpecCurr2=1.5,Channel=1,Slewrate=7,RemainderVolt2=1.4,RemainderCurr1=0.06,VoltPoint=3,CurrPoint=4},
          new Product(){ Name="9173",Model="DR1201",SpecVolt1=10,SpecVolt2=20,SpecCurr1=10,SpecCurr2=5,Channel=2,Slewrate=2.5,RemainderVolt2=0.4,RemainderCurr1=0.2,VoltPoint=3,CurrPoint=3},
          new Product(){ Name="9174",Model="DR1202",SpecVolt1=35,SpecVolt2=70,SpecCurr1=3,SpecCurr2=1.5,Channel=2,Slewrate=7,RemainderVolt2=1.4,RemainderCurr1=0.06,VoltPoint=3,CurrPoint=4}
         ,new Product(){ Name="9181",Model="DR2001",SpecVolt1=18,SpecVolt2=36,SpecCurr1=8,SpecCurr2=4,Channel=1,Slewrate=4.5,RemainderVolt2=0.72,RemainderCurr1=0.16,VoltPoint=3,CurrPoint=3},
          new Product(){ Name="9182",Model="DR2002",SpecVolt1=10,SpecVolt2=20,SpecCurr1=20,SpecCurr2=10,Channel=1,Slewrate=2.5,RemainderVolt2=0.4,RemainderCurr1=0.4,VoltPoint=3,CurrPoint=3},
          new Product(){ Name="9183",Model="DR2003",SpecVolt1=35,SpecVolt2=70,SpecCurr1=6,SpecCurr2=3,Channel=1,Slewrate=7,RemainderVolt2=1.4,RemainderCurr1=0.12,VoltPoint=3,CurrPoint=4},
          new Product(){ Name="9184",Model="DR2004",SpecVolt1=100,SpecVolt2=200,SpecCurr1=2,SpecCurr2=1,Channel=1,Slewrate=6.666,RemainderVolt2=4,RemainderCurr1=0.04,RemainderCurr2=0.02,VoltPoint=2,CurrPoint=4},
          new Product(){ Name="9185",Model="DR2005",SpecVolt1=400,SpecVolt2=600,SpecCurr1=0.5,SpecCurr2=0.35,Channel=1,Slewrate=15,RemainderVolt2=12,RemainderCurr1=0.01,RemainderCurr2=0.007,VoltPoint=2,CurrPoint=5},
          new Product(){ Name="9186h",Model="DR2006",SpecVolt1=50,SpecVolt2=70,SpecCurr1=4,SpecCurr2=3,Channel=1,Slewrate=7,RemainderVolt2=1.4,RemainderCurr1=0.12,VoltPoint=3,CurrPoint=4}
        ,new Product(){ Name="9171B",Model="DR1001",SpecVolt1=10,SpecVolt2=20,SpecCurr1=10,SpecCurr2=5,Channel=1,Slewrate=2.5,RemainderVolt2=0.4,RemainderCurr1=0.2,VoltPoint=3,CurrPoint=3},
          new Product(){ Name="9172B",Model="DR1002",SpecVolt1=35,SpecVolt2=70,SpecCurr1=3,SpecCurr2=1.5,Channel=1,Slewrate=7,RemainderVolt2=1.4,RemainderCurr1=0.06,VoltPoint=3,CurrPoint=4},
          new Product(){ Name="9173B",Model="DR1201",SpecVolt1=10,SpecVolt2=20,SpecCurr1=10,SpecCurr2=5,Channel=2,Slewrate=2.5,RemainderVolt2=0.4,RemainderCurr1=0.2,VoltPoint=3,CurrPoint=3},
          new Product(){ Name="9174B",Model="DR1202",SpecVolt1=35,SpecVolt2=70,SpecCurr1=3,SpecCurr2=1.5,Channel=2,Slewrate=7,RemainderVolt2=1.4,RemainderCurr1=0.06,VoltPoint=3,CurrPoint=4}
         ,new Product(){ Name="9181B",Model="DR2001",SpecVolt1=18,SpecVolt2=36,SpecCurr1=8,SpecCurr2=4,Channel=1,Slewrate=4.5,RemainderVolt2=0.72,RemainderCurr1=0.16,VoltPoint=3,CurrPoint=3},
          new Product(){ Name="9182B",Model="DR2002",SpecVolt1=10,SpecVolt2=20,SpecCurr1=20,SpecCurr2=10,Channel=1,Slewrate=2.5,RemainderVolt2=0.4,RemainderCurr1=0.4,VoltPoint=3,CurrPoint=3},
          new Product(){ Name="9183B",Model="DR2003",SpecVolt1=35,SpecVolt2=70,SpecCurr1=6,SpecCurr2=3,Channel=1,Slewrate=7,RemainderVolt2=1.4,RemainderCurr1=0.12,VoltPoint=3,CurrPoint=4},
          new Product(){ Name="9184B",Model="DR2004",SpecVolt1=100,SpecVolt2=200,SpecCurr1=2,SpecCurr2=1,Channel=1,Slewrate=6.666,RemainderVolt2=4,RemainderCurr1=0.04,RemainderCurr2=0.02,VoltPoint=2,CurrPoint=4},
          new Product(){ Name="9185B",Model="DR2005",SpecVolt1=400,SpecVolt2=600,SpecCurr1=0.5,SpecCurr2=0.35,Channel=1,Slewrate=15,RemainderVolt2=12,RemainderCurr1=0.01,RemainderCurr2=0.007,VoltPoint=2,CurrPoint=5}
        ,new Product(){ Name="IT6233",Model="DR2003",SpecVolt1=35,SpecVolt2=70,SpecCurr1=6,SpecCurr2=3,Channel=1,Slewrate=7,RemainderVolt2=1.4,RemainderCurr1=0.12,VoltPoint=3,CurrPoint=4},
          new Product(){ Name="IT6235",Model="DR2004",SpecVolt1=100,SpecVolt2=200,SpecCurr1=2,SpecCurr2=1,Channel=1,Slewrate=6.666,RemainderVolt2=4,RemainderCurr1=0.04,RemainderCurr2=0.02,VoltPoint=2,CurrPoint=4},
          new Product(){ Name="IT6236",Model="DR2005",SpecVolt1=400,SpecVolt2=600,SpecCurr1=0.5,SpecCurr2=0.35,Channel=1,Slewrate=15,RemainderVolt2=12,RemainderCurr1=0.01,RemainderCurr2=0.007,VoltPoint=2,CurrPoint=5}
        ,
        };
        private bool isConnect = false;//for connect 
        private bool isProgramRun = false;//for program run
        /// <summary>
        /// Separate from isProgramRun, so a stop request can be recorded while a run is still in
        /// progress.
        /// </summary>
        private bool isPressProgramStop = false;
        private bool isOnlineRun = false;//for online run
        private bool search_timer_Initial = false;//for search port no use
        /// <summary>
        /// Stays null until a product is chosen for a run; code that reads its specs must not run
        /// before that.
        /// </summary>
        private Product runProduct = null;
        //Communication-----------------
        private ICommunication icom = null;
        /// <summary>
        /// Second connection holder alongside icom; both start as null.
        /// </summary>
        private ConnectionClass cc = null;
        //------------------------------
        List<ChartPoint> CH1_Volt_List = new List<ChartPoint>();
        List<ChartPoint> CH1_Curr_List = new List<ChartPoint>();
        List<ChartPoint> CH2_Volt_List = new List<ChartPoint>();
        List<ChartPoint> CH2_Curr_List = new List<ChartPoint>();
        /// <summary>
        /// Working list of program steps, separate from the grid and binding source that display
        /// it.
        /// </summary>
        List<ProgramSetting> programSettingList = new List<ProgramSetting>();
        /// <summary>
        /// Working list of online-test steps, shown through onlineTestSettingBindingSource and
        /// dgvOnlineTest.
        /// </summary>
        List<OnlineTestSetting> onlineTestSettingList = new List<OnlineTestSetting>();
        /// <summary>
        /// A System.Timers.Timer raises Elapsed on a thread-pool thread, and Form1_Load sets no
        /// SynchronizingObject. Any handler work that touches controls, such as
        /// UpdateComportHander, must therefore be marshalled to the UI thread.
        /// </summary>
        System.Timers.Timer search_timer = new System.Timers.Timer();
        /// <summary>
        /// Default delay value, paired with measTime below; both sit beside the txtDelayTime and
        /// txtMeasTime inputs.
        /// </summary>
        private int delayTime = 400;
        private int measTime = 300;
        /// <summary>
        /// Starts true, so the form opens in the stopped state for online tests.
        /// </summary>
        private bool isStopOnlineTest = true;
        private bool isEditOnlineTest = true;
        /// <summary>
        /// Upper bound on points kept for a chart.
        /// </summary>
        private int maxChartPoint = 100000;
        /// <summary>
        /// Starts as "HIGH", which matches rbHigh, one of the two level radio buttons.
        /// </summary>
        private string level = "HIGH";
        private string avgTime = string.Empty;
        private string vp = string.Empty;
        private string ip = string.Empty;

        /// <summary>
        /// Either "US" or "EU". Form1_Load overwrites it from the detected decimal separator, so
        /// the initial value only holds until then.
        /// </summary>
        string _uiCulture = "US";
        string _readIDNName = string.Empty;
        /// <summary>
        /// Parallel lists: each recorded timestamp in change_Datetime_List goes with a millisecond
        /// value in milliSec_List.
        /// </summary>
        List<double> milliSec_List = new List<double>();
        List<DateTime> change_Datetime_List = new List<DateTime>();//加入秒計數
        /// <summary>
        /// System counter for the percentage of committed memory in use. As a field initializer it
        /// is created during construction, before InitializeComponent runs.
        /// </summary>
        PerformanceCounter pfc = new PerformanceCounter("Memory", "% Committed Bytes in Use");
        /// <summary>
        /// Read-only constant; nothing in the shown code changes it after construction.
        /// </summary>
        private readonly int First_Time_Delay = 40;
        ///-------------------------------------
        List<String> ReportData = new List<string>();
        List<String> RecordRealTime = new List<string>();
        ///-------------------------------------

        public Form1()
        {
            // Must run before the handler hookups below, because Form1_Load reads controls such as
            // lbVersion and pictureBox1.
            InitializeComponent();

            // Load fires once, before the form is first shown, so the initial setup runs after all
            // controls exist.
            this.Load += new EventHandler(Form1_Load);
            // Hooked for every close, including system shutdown, so the connection is released
            // however the window ends.
            this.FormClosing += new FormClosingEventHandler(Form1_FormClosing);

        }

        void Form1_Load(object sender, EventArgs e)
        {
            // Splits the full executable path on backslashes; the last segment is the file name.
            string[] sArray = Application.ExecutablePath.Split('\\');
            // Drops the last four characters of the file name, i.e. the extension. For example,
            // "C:\Tools\Meter.exe" gives the segment "Meter.exe", and the window title becomes
            // "Meter".
            this.Text = sArray[sArray.Length - 1].Remove(sArray[sArray.Length - 1].Length - 4, 4);
            this.lbVersion.Text = Software_Version;
            // Compared as an integer. With the default of 1 the first image is shown, and values
            // outside 1–3 load no image.
            if (this.Logo_Select == 1)
                this.pictureBox1.Image = Properties.Resources.bk_logo;
            else if (this.Logo_Select == 2)
                this.pictureBox1.Image = Properties.Resources.itech_logo;
            else if (this.Logo_Select == 3)
                this.pictureBox1.Image = Properties.Resources.motech_logo;
            // The handler is attached before Enabled is set, so no tick fires without it.
            this.search_timer.Elapsed += new ElapsedEventHandler(search_timer_Elapsed);
            // Interval is in milliseconds, so the handler runs about twice a second.
            this.search_timer.Interval = 500;
            // Setting Enabled starts the timer at once. Its handler can therefore run on a pool
            // thread while the folder creation, culture setup and DataInitial below are still
            // running.
            this.search_timer.Enabled = true;
            //-----------------------------------------------------------
            if (!Directory.Exists(Application.StartupPath + @"\ProgramSetting_Script")) Directory.CreateDirectory(Application.StartupPath + @"\ProgramSetting_Script");
            // Together with the line above, this makes sure the four script and output folders
            // exist under the startup folder. Existing folders are left as they are, and
            // CreateDirectory also creates any missing parents.
            if (!Directory.Exists(Application.StartupPath + @"\OnlineTest_Script")) Directory.CreateDirectory(Application.StartupPath + @"\OnlineTest_Script");
            if (!Directory.Exists(Application.StartupPath + @"\OnlineTest_Output")) Directory.CreateDirectory(Application.StartupPath + @"\OnlineTest_Output");
            if (!Directory.Exists(Application.StartupPath + @"\OnlineTest_RealtimeOutput")) Directory.CreateDirectory(Application.StartupPath + @"\OnlineTest_RealtimeOutput");
            //=========================
            //判斷系統小數點 
            //=========================
            double test = 1.2;
            // Formats 1.2 with the current culture; the result contains a comma only when that
            // culture uses a comma as its decimal separator.
            string test_String = test.ToString();
            // Only the decimal separator decides the branch. For example, an fr-FR system formats
            // "1,2" and takes the EU path, while en-GB formats "1.2" and takes the US path.
            if (test_String.Contains(","))
            {
                this._uiCulture = "EU";
                // Every comma-decimal culture is collapsed to de-DE. This sets the default culture
                // for threads in the application domain that don't set their own, so numbers
                // format the same way on those threads.
                System.Globalization.CultureInfo.DefaultThreadCurrentCulture = System.Globalization.CultureInfo.CreateSpecificCulture("de-DE");
                System.Globalization.CultureInfo.DefaultThreadCurrentUICulture = System.Globalization.CultureInfo.CreateSpecificCulture("de-DE");
            }
            else
            {
                this._uiCulture = "US";
                // Every other culture is collapsed to en-US, which gives a period decimal
                // separator on threads that use the default.
                System.Globalization.CultureInfo.DefaultThreadCurrentCulture = System.Globalization.CultureInfo.CreateSpecificCulture("en-US");
                System.Globalization.CultureInfo.DefaultThreadCurrentUICulture = System.Globalization.CultureInfo.CreateSpecificCulture("en-US");
            }
            // Called last, so the working folders and the culture defaults are in place before it
            // runs.
            DataInitial();
        }
        void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs for every close reason and doesn't set e.Cancel, so the form always closes
            // after the connection is shut down.
            CloseConnect();

        }

        /// <summary>
        /// Takes the latest list of port names and changes the combo box only when that list
        /// differs. It reads and writes cmbPort, so it must run on the UI thread.
        /// </summary>
        private void UpdateComportHander(string[] source)
        {
            // SequenceEqual compares order as well as content, so the same ports in a new order
            // also trigger a rebuild. When nothing changed, the items, text and user selection are
            // left untouched.
            if (!this.cmbPort.Items.Cast<string>().SequenceEqual(source))
            {
                // Captured before Clear, so the earlier choice can be restored if the port still
                // exists.
                string lastport = this.cmbPort.Text;
                this.cmbPort.Items.Clear();
                this.cmbPort.Items.AddRange(source);
                // When the new list is empty the box stays cleared and no selection is made.
                if (source.Length != 0)
                {
                    // Exact, case-sensitive match against the new names. For example, with text
                    // "COM3" and source ["COM1","COM4"], COM3 is missing, so index 0 ("COM1") is
                    // selected.
                    if (source.Contains(lastport))
                        this.cmbPort.Text = lastport;
                    else
                        this.cmbPort.SelectedIndex = 0;
                }
            }
        }
    }
}
