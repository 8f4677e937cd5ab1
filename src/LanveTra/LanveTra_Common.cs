/*
 * Gives a measurement program one set of connection classes: raw TCP, line-based TCP, GPIB, CAN
 * bus, serial port and VISA, each with the same Open, Close, WriteBytes, WriteString, ReadString,
 * ReadBytes and Clear_Buffer members from ICommunication. Callers open a connection, write a
 * command, read the reply and close; each class keeps its own handle or socket between those
 * calls. Several classes rewrap library exceptions as a plain Exception whose message starts with
 * "Failure: ", while BKEthernet2 and ClientSocket record errors in a BKHandler.ErrorHandler passed
 * by ref instead of throwing. BKCANBUS turns text commands into CAN frames and decodes reply
 * frames back into text. USBTMC lists USB test devices found through a WMI query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;

using System.IO;
using System.IO.Ports;
using System.Net;
using System.Net.Sockets;

using VCI_CAN_DotNET;

using NationalInstruments.NI4882;

using System.Management;
using System.Text.RegularExpressions;


namespace LanveTra
{
    public class ConnectionClass
    {

        public string DeviceType { get; set; }

        public ConnectType CType { get; set; }

        public string Port { get; set; }

        public string Command { get; set; }

        public int Baudrate { get; set; }
    }

    /// <summary>
    /// Raw TCP transport over TcpClient. Writes first throw away any unread bytes; reads wait for
    /// the first byte and then for the received count to stop changing before taking everything
    /// available.
    /// </summary>
    public class BKEthernet : ICommunication
    {

        private NetworkStream myNetworkStream;
        private TcpClient myTcpClient;

        private string myIP = string.Empty;
        private string myPort = string.Empty;

        /// <summary>
        /// Number of 1 ms polls CheckReceiveStatus makes before giving up; each Thread.Sleep(1) may
        /// last a full scheduler tick, so the real wait is often longer than TimeoutCount
        /// milliseconds.
        /// </summary>
        public int TimeoutCount = 50;

        /// <summary>
        /// Expects "host:port"; a string with no colon makes the second Split index throw
        /// IndexOutOfRangeException.
        /// </summary>
        public BKEthernet(string IP)
        {
            this.myIP = IP.Split(':')[0];
            this.myPort = IP.Split(':')[1];
        }

        public void Open()
        {
            try
            {
                // Open does nothing while a client exists, so repeated calls keep the first
                // connection; Close must clear the client before a reconnect can happen.
                if (myTcpClient == null)
                {
                    this.myTcpClient = new TcpClient();
                    // These 1000 ms limits apply to blocking reads and writes on the stream taken
                    // below.
                    this.myTcpClient.SendTimeout = 1000;
                    this.myTcpClient.ReceiveTimeout = 1000;
                    this.myTcpClient.Connect(this.myIP, Convert.ToInt32(this.myPort));
                    this.myNetworkStream = this.myTcpClient.GetStream();
                }
            }
            catch (Exception ex)
            {
                // The half-built client is closed and cleared so the next Open starts fresh
                // instead of being skipped because myTcpClient is not null.
                if (this.myTcpClient != null)
                    this.myTcpClient.Close();
                this.myTcpClient = null;
                throw new Exception("Failure: " + ex.Message);
            }
        }

        public void Close()
        {
            try
            {
                myTcpClient.Close();
                myNetworkStream.Close();
                // Clearing both references lets a later Open build a new connection.
                myTcpClient = null;
                myNetworkStream = null;
            }
            catch (Exception ex)
            {
                throw new Exception("Failure: " + ex.Message);
            }
        }

        public void WriteBytes(byte[] data)
        {
            WriteBytes(data, 0, data.Length);
        }

        public void WriteBytes(byte[] data, int offset, int length)
        {
            try
            {
                // Bytes still pending from earlier replies are read and discarded so the next
                // ReadBytes returns only the answer to this write.
                if (myTcpClient.Available > 0)
                {
                    byte[] temp = new byte[myTcpClient.Available];
                    myNetworkStream.Read(temp, 0, temp.Length);
                }

                this.myNetworkStream.Write(data, offset, length);
            }
            catch (Exception ex)
            {
                throw new Exception("Failure: " + ex.Message);
            }
        }

        public void WriteString(string data)
        {
            try
            {
                // Uses Encoding.Default, the same encoding ReadString decodes with, so text goes
                // out and comes back in one code page.
                byte[] ByteData = Encoding.Default.GetBytes(data);
                WriteBytes(ByteData, 0, ByteData.Length);
            }
            catch (Exception ex)
            {
                throw new Exception("Failure: " + ex.Message);
            }
        }

        public string ReadString()
        {
            try
            {
                return Encoding.Default.GetString(ReadBytes());
            }
            catch (Exception ex)
            {
                throw new Exception("Failure: " + ex.Message);
            }
        }

        public byte[] ReadBytes()
        {
            try
            {
                byte[] data = null;
                
                // If nothing arrives within TimeoutCount polls, data stays null; ReadString then
                // passes null to GetString, which throws, and the caller sees a Failure exception.
                if(CheckReceiveStatus())
                {
                    // The counter restarts whenever Available changes, so the loop ends only after
                    // five checks in a row see the same count; e.g. counts 12, 40, 40, 40, 40, 40
                    // end on the fifth 40. These checks do not sleep, so the window lasts only
                    // five property reads.
                    int compareAvailable = myTcpClient.Available;

                    int temp = 0;
                    while (temp < 5)
                    {

                      
                        if ((compareAvailable == myTcpClient.Available))
                        {
                            
                        }
                        else
                        {
                            compareAvailable = myTcpClient.Available;
                            temp = 0;
                        }
                        temp++;
                    }
             
                    // Reads exactly the settled count; bytes arriving after the last check stay in
                    // the socket and are discarded by the next write.
                    data = new byte[myTcpClient.Available];

                    myNetworkStream.Read(data, 0, data.Length);
                }
  
                return data;
            }
            catch (Exception ex)
            {
                throw new Exception("Failure: " + ex.Message);
            }
        }

        public void Clear_Buffer()
        {
        }

        /// <summary>
        /// Returns true as soon as any byte is waiting. Timeout starts at 1 and is compared before
        /// it is incremented, so false comes after TimeoutCount sleeps.
        /// </summary>
        private bool CheckReceiveStatus()
        {
            int Timeout = 1;
            while (myTcpClient.Available == 0)
            {
                Thread.Sleep(1);

                if (Timeout == TimeoutCount)
                    return false;

                Timeout++;
            }
            return true;
        }

        public string ReturnIP()
        {
            return myIP;
        }

    }

    /// <summary>
    /// TCP transport built on ClientSocket with CRLF as both write and read terminator. Each
    /// WriteString sends one line, and each ReadString returns text up to and including the first
    /// CRLF. Failures are recorded in ErrorHandler1 instead of being thrown.
    /// </summary>
    public class BKEthernet2 : ICommunication
    {
        public ClientSocket myTcpClient;
        public BKHandler.ErrorHandler ErrorHandler1;

        private string myIP = string.Empty;
        private string myPort = string.Empty;

        public int TimeoutCount = 50;

        public BKEthernet2(string IP)
        {
            this.myIP = IP.Split(':')[0];
            this.myPort = IP.Split(':')[1];
            // The same handler is passed by ref to Open, WriteString and ReadString, so error
            // state from one call is seen by the next. ClientSocket returns without acting
            // whenever the handler already reports IsError.
            ErrorHandler1 = new BKHandler.ErrorHandler();
        }

        public void Open()
        {
            // Each Open creates a new ClientSocket and replaces any earlier one without
            // disconnecting it.
            this.myTcpClient = new ClientSocket();
            int myPortInt = Convert.ToInt32(myPort);
            myTcpClient.Connect(myIP, myPortInt, "\r\n", "\r\n", ref ErrorHandler1);
        }

        public void Close()
        {
            // Close and Clear_Buffer use a new local handler that hides the field, so they still
            // run after ErrorHandler1 has recorded an error.
            BKHandler.ErrorHandler ErrorHandler1 = new BKHandler.ErrorHandler();
            myTcpClient.Disconnect(ref ErrorHandler1);
        }

        public void WriteBytes(byte[] data)
        {
            
        }

        public void WriteBytes(byte[] data, int offset, int length)
        {
            
        }

        public void WriteString(string data)
        {            
            myTcpClient.WriteStringData(data, ref ErrorHandler1);
        }

        public string ReadString()
        {
            string strdata = "";
            byte[] bytedata;
            // ReadStringData sets strdata to null on error, so this returns null instead of
            // throwing.
            myTcpClient.ReadStringData(out strdata, out bytedata, ref ErrorHandler1);
            return strdata;
        }

        public byte[] ReadBytes()
        {
            return null;
        }

        public void Clear_Buffer()
        {
            BKHandler.ErrorHandler ErrorHandler1 = new BKHandler.ErrorHandler();
            try
            {
                // Any exception from ClearBuffer is swallowed, so a missing or closed socket goes
                // unreported here.
                myTcpClient.ClearBuffer(ref ErrorHandler1);
            }
            catch
            { }
        }

        public string ReturnIP()
        {
            return myIP;
        }
    }

    /// <summary>
    /// GPIB transport over the NI-488.2 Device class, addressed by board index and primary address.
    /// Text and byte reads pass straight to the device, and byte writes throw
    /// NotSupportedException.
    /// </summary>
    public class BKGPIB : ICommunication
    {

        private int boardID;
        private byte primaryAddress;
        public int BoardID { get { return boardID; } }
        public byte PrimaryAddress { get { return primaryAddress; } }

        public Device dev = null;

        public BKGPIB(int boardID, byte primaryAddress)
        {
            try
            {
                this.boardID = boardID;
                this.primaryAddress = primaryAddress;
            }
            catch (Exception ex)
            {
                throw new Exception("Faiiure: " + ex.Message);
            }
        }

        /// <summary>
        /// UpdateTimeout converts these by underlying value, so the members must stay in the same
        /// order as NI-488.2's TimeoutValue; T1s has value 11 here and becomes TimeoutValue 11.
        /// </summary>
        public enum Timeout
        {
            None,
            T10us,
            T30us,
            T100us,
            T300us,
            T1ms,
            T3ms,
            T10ms,
            T30ms,
            T100ms,
            T300ms,
            T1s,
            T3s,
            T10s,
            T30s,
            T100s,
            T300s,
            T1000s
        }

        public void Open()
        {
            // The device is created only once. A new device always starts with a one-second I/O
            // timeout, which overrides any earlier UpdateTimeout.
            if (dev == null)
            {
                dev = new Device(boardID, primaryAddress);

                dev.IOTimeout = TimeoutValue.T1s;
            }
        }

        public void Close()
        {
            // Needs an open device. Disposing and clearing it lets Open create a new one.
            dev.Dispose();
            dev = null;
        }

        public void WriteBytes(byte[] data)
        {
            throw new NotSupportedException();
        }

        public void WriteBytes(byte[] data,int offset,int length)
        {
            throw new NotSupportedException();
        }

        public void WriteString(string data)
        {
            try
            {
                dev.Write(data);
            }
            catch (Exception ex)
            {
                throw new Exception("Failure: " + ex.Message);
            }
        }

        public string ReadString()
        {
            try
            {
                return dev.ReadString();
            }
            catch (Exception ex)
            {
                throw new Exception("Failure: " + ex.Message);
            }
        }

        public byte[] ReadBytes()
        {
            try
            {
                return dev.ReadByteArray();
            }
            catch (Exception ex)
            {
                throw new Exception("Failure: " + ex.Message);
            }
        }

        public void UpdateTimeout(Timeout t)
        {
            // Before Open this has no effect, and the value is not kept, because Open applies the
            // one-second default.
            if (dev != null)
            {
                dev.IOTimeout = (TimeoutValue)t;
            }
        }

        public void Clear_Buffer()
        {
        }
    }

    /// <summary>
    /// Sends text commands as CAN frames through the VCI SDK and decodes reply frames into text.
    /// The frame ID carries the node number shifted left 18 bits plus a command code in the low
    /// bits. "*IDN?" is answered locally from module information read during Open.
    /// </summary>
    public class BKCANBUS : ICommunication
    {
        /// <summary>
        /// Indexed by the error code a VCI_SDK call returns; the table covers codes 0 to 17, and a
        /// larger code makes RetErrMsg throw IndexOutOfRangeException.
        /// </summary>
        string[] ErrMsg = new string[]{"No_Err",					// 0	沒有錯誤
                                            "DEV_ModName_Err",			// 1	USB_CAN 模塊名錯誤
                                            "DEV_ModNotExist_Err",		// 2	USB_CAN 模塊不存在
                                            "DEV_PortNotExist_Err",		// 3	USB_CAN 模塊埠不存在
                                            "DEV_PortInUse_Err",		// 4	USB_CAN 模塊埠已被佔用
                                            "DEV_PortNotOpen_Err",		// 5	所屬 USB_CAN 模塊埠沒有被打開
                                            "CAN_ConfigFail_Err",		// 6	配置 CAN-bus 晶片失敗
                                            "CAN_HARDWARE_Err",			// 7	USB_CAN 內部通信出錯並退出
                                            "CAN_PortNo_Err",			// 8	CAN 埠錯誤
                                            "CAN_FIDLength_Err",		// 9	CAN 幀 ID 號的屬性必須設定不是標準就是擴展
                                            "CAN_DevDisconnect_Err",	// 10	CAN_USB (USB_CAN)總線不好或電腦突然斷電
                                            "CAN_TimeOut_Err",			// 11	CAN 操作超時，超時時間默認為 1000ms
                                            "CAN_ConfigCmd_Err",		// 12	CAN 配置命令有誤
                                            "CAN_ConfigBusy_Err",		// 13	CAN 配置忙
                                            "CAN_RxBufEmpty",			// 14	CAN 接收緩衝區空
                                            "CAN_TxBufFull",			// 15	CAN 發送緩衝區滿
                                            "CAN_UserDefISRNo_Err",		// 16	CAN ISR 號定義錯誤，硬體定時器內部將呼叫用戶 ISR 來發送用戶自已的特定功能訊息
                                            "CAN_HWSendTimerNo_Err"		// 17	硬體發送定時器號錯誤
        };

        /// <summary>
        /// Device number passed to every VCI_SDK call after opening; Open, Write and both reads use
        /// this same value.
        /// </summary>
        byte CANBUS_PC_ID = 1;

        string portName = string.Empty;
        int baudrate = 0;
        /// <summary>
        /// IDN holds either the module name, serial and version joined by commas, or the error text
        /// from a failed Open.
        /// </summary>
        string IDN = string.Empty;
        /// <summary>
        /// Set by WriteString on "*IDN?" and cleared by the next ReadString, which then returns IDN
        /// without touching the bus.
        /// </summary>
        bool QueryIDN = false;

        public BKCANBUS(string portName, int baudrate)
        {
            this.portName = portName;
            this.baudrate = baudrate;
        }

        /// <summary>
        /// Command codes for the low bits of the frame ID: requests GetIDN 1, GetAD 3, SetDO 5 and
        /// GetDO 6; Parser decodes replies RetIDN 2, RetAD 4 and GetDO 6.
        /// </summary>
        private enum CMD : int
        {
            GetIDN = 1,
            RetIDN = 2,
            GetAD = 3,
            RetAD = 4,
            SetDO = 5,
            GetDO = 6
        }

        private string RetErrMsg(int ErrNo)
        {
            return ErrMsg[ErrNo];
        }

        /// <summary>
        /// Sends one frame carrying data.Count bytes. Any nonzero return raises an exception
        /// carrying the matching ErrMsg text.
        /// </summary>
        private void Write(int mode,int rtr, uint id, List<byte> data)
        {
            int Err;
            Err = VCI_SDK.VCI_SendCANMsg_NoStruct(CANBUS_PC_ID, (byte)mode, (byte)rtr, (byte)data.Count, id, data.ToArray());

            if (Err != 0)
                throw new Exception(RetErrMsg(Err));
        }

        /// <summary>
        /// cmd is the command code taken from a received frame ID. Bytes 'A','B','C','D','E','F',7
        /// under RetIDN give "ABCDEF7"; bytes 0x10,0x27,0,0 under RetAD give "10000" on a
        /// little-endian machine; GetDO gives "ON" for 1 and "OFF" otherwise. Unknown codes give an
        /// empty string.
        /// </summary>
        private string Parser(int cmd, byte[] data)
        {
            string ReturnValue = string.Empty;
            switch (cmd)
            {
                case (int)CMD.RetIDN:
                    ReturnValue = Encoding.ASCII.GetString(data, 0, 6) + data[6].ToString();
                    break;

                case (int)CMD.RetAD:
                    ReturnValue = BitConverter.ToUInt32(data, 0).ToString();
                    break;

                case (int)CMD.GetDO:
                    ReturnValue = (data[0] == 1) ? "ON" : "OFF";

                    break;

                default:
                    break;
            }

            return ReturnValue;
        }

        public void Open()
        {
            int Err;
            byte[] cpInitConfig = new byte[512];
            cpInitConfig[0] = 0;
            cpInitConfig[1] = 0;

            VCI_SDK.VCI_Set_MOD_Ex(cpInitConfig);
            // The port number is whatever follows the first three characters of portName, so
            // "COM4" gives 4. The baudrate is multiplied by 1000 for both rate arguments, so 500
            // becomes 500000.
            Err = VCI_SDK.VCI_OpenCAN_NoStruct(((byte)int.Parse(portName.Substring(3))), CANBUS_PC_ID, (uint)(Convert.ToSingle(baudrate)*1000), (uint)(Convert.ToSingle(baudrate) * 1000));

            // A failed open or buffer clear does not throw; the error text goes into IDN, so a
            // later "*IDN?" reports it. A failed module-info read does throw.
            if(Err != 0)
                IDN = RetErrMsg(Err);
            else
            {
                Err = VCI_SDK.VCI_Clr_RxMsgBuf(CANBUS_PC_ID);
                if(Err != 0)
                {
                    IDN = RetErrMsg(Err);
                }
                else
                {
                    char[] cpMOD_Name = new char[50];
                    char[] cpMOD_SN = new char[50];
                    char[] cpMOD_Ver = new char[50];
                    Err = VCI_SDK.VCI_Get_MODInfo_NoStruct(cpMOD_Name, cpMOD_SN, cpMOD_Ver);
                    if(Err != 0)
                        throw new Exception(RetErrMsg(Err));

                    // Trim('\0') drops the unused tail of each 50-character buffer.
                    IDN = new string(cpMOD_Name).Trim('\0') + "," +
                            new string(cpMOD_SN).Trim('\0') + "," +
                            new string(cpMOD_Ver).Trim('\0');
                }
            }
        }


        public void Close()
        {
            int Err;
            // Uses the same port-number parsing as Open, so portName must keep its three-character
            // prefix.
            Err = VCI_SDK.VCI_CloseCAN(((byte)int.Parse(portName.Substring(3))));

            if (Err != 0)
                throw new Exception(RetErrMsg(Err));
        }

        public void WriteBytes(byte[] data)
        {
            throw new NotSupportedException();
        }

        public void WriteBytes(byte[] data, int offset, int length)
        {
            throw new NotSupportedException();
        }

        public void WriteString(string data)
        {
            // Commands are matched by prefix, ignoring case, after trimming; "DO?" must be tested
            // before "DO", or every query would fall into the set branch. Text matching no prefix
            // sends nothing.
            data = data.Trim();
            QueryIDN = false;
            if (data.ToUpper().StartsWith("*IDN?"))
            {
                QueryIDN = true;
            }
            else if (data.ToUpper().StartsWith("MODEL?"))
            {
                // "MODEL?5" gives node 5 and frame ID (5 << 18) + 1 = 1310721, with no data bytes.
                uint Id = uint.Parse(data.Substring(6).Split(',')[0]);
                Write(1, 0, (Id << 18) + (uint)CMD.GetIDN,new List<byte>());
            }
            else if (data.ToUpper().StartsWith("AD?"))
            {
                // "AD?3,1" gives node 3, one data byte 1, and frame ID (3 << 18) + 3 = 786435; a
                // missing second field throws IndexOutOfRangeException.
                string[] temp = data.Substring(3).Split(',');
                uint Id = uint.Parse(temp[0]);
                List<byte> byte_temp = new List<byte>() { byte.Parse(temp[1]) };
                Write(1, 0, (Id << 18) + (uint)CMD.GetAD,byte_temp);
            }
            else if (data.ToUpper().StartsWith("DO?"))
            {
                string[] temp = data.Substring(3).Split(',');
                uint Id = uint.Parse(temp[0]);
                List<byte> byte_temp = new List<byte>() { byte.Parse(temp[1]) };
                Write(1, 0, (Id << 18) + (uint)CMD.GetDO,byte_temp);
            }
            else if (data.ToUpper().StartsWith("DO"))
            {
                // Substring(3) skips "DO" and one more character, so a separator must follow "DO":
                // "DO 2,1,0" gives node 2, data bytes 1 and 0, and frame ID (2 << 18) + 5 =
                // 524293.
                string[] temp = data.Substring(3).Split(',');
                uint Id = uint.Parse(temp[0]);
                List<byte> byte_temp = new List<byte>() { byte.Parse(temp[1]) ,byte.Parse(temp[2]) };
                Write(1, 0, (Id << 18) + (uint)CMD.SetDO,byte_temp);
            }
        }

        public string ReadString()
        {
            // Answers a preceding "*IDN?" from the text stored during Open and clears the flag, so
            // the next read goes back to the bus.
            if (QueryIDN)
            {
                QueryIDN = false;
                return IDN;
            }
            else
            {
                byte INFO = 0;
                byte SEND_TYPE = 0;
                byte REMOTE_FLAG = 0;
                byte[] data = new byte[8];
                uint TIMESTAMP = 0;
                uint ID = 0;
                uint DATA_LEN = 0;
                uint i = 0;
                
                string ErrMsg = string.Empty;

                // i is incremented before the test, so up to five receives are tried 5 ms apart.
                // Success on the first try leaves i at 1; five failures leave i at 6, and the
                // method returns "Fail: " with the last error text.
                while (((i = i + 1) <= 5))
                {
                    int Err = VCI_SDK.VCI_RecvCANMsg_NoStruct(CANBUS_PC_ID, ref INFO, ref SEND_TYPE, ref REMOTE_FLAG, ref ID, ref TIMESTAMP, ref DATA_LEN, data);                    
              
                    if (Err == 0)
                    {
                        break;
                    }
                    else
                    {
                        ErrMsg = RetErrMsg(Err);
                        Thread.Sleep(5);
                    }
                }

                if (i > 5)
                    return "Fail: " + ErrMsg;
                else
                    return Parser((int)(ID & 0x0003FFFF), data);
            }
        }


        /// <summary>
        /// Uses the same five-attempt receive as ReadString but returns the 8-byte data buffer
        /// itself instead of parsed text.
        /// </summary>
        public byte[] ReadBytes()
        {
            byte INFO = 0;
            byte SEND_TYPE = 0;
            byte REMOTE_FLAG = 0;
            byte[] data = new byte[8];
            uint TIMESTAMP = 0;
            uint ID = 0;
            uint DATA_LEN = 0;
            uint i = 0;

            string ErrMsg = string.Empty;

            while (((i = i + 1) <= 5))
            {
                int Err = VCI_SDK.VCI_RecvCANMsg_NoStruct(CANBUS_PC_ID, ref INFO, ref SEND_TYPE, ref REMOTE_FLAG, ref TIMESTAMP, ref ID, ref DATA_LEN, data);

                if (Err == 0)
                {
                    break;
                }
                else
                {
                    ErrMsg = RetErrMsg(Err);
                    Thread.Sleep(5);
                }
            }

            return data;
        }

        public void Clear_Buffer()
        {
        }
    }

    /// <summary>
    /// Serial transport in which a System.Timers.Timer waits for the first incoming byte or a
    /// timeout, and the reading thread then drains the port until the reply looks complete. The
    /// last write sets the mode: WriteString means line mode (stop at CR or LF), WriteBytes means
    /// binary mode (stop after a short silence).
    /// </summary>
    public class BKSerialPort : ICommunication
    {
        #region public property

        public bool IsOpen { get { return sp.IsOpen; } }
        public int BytesToRead { get { return sp.BytesToRead; } }
        public string PortName { get { return sp.PortName; } }
        public int Baudrate { get { return sp.BaudRate; } }

        #endregion
        /// <summary>
        /// Public, and replaced by Close, so outside references to it no longer match the port this
        /// object uses after Close.
        /// </summary>
        public SerialPort sp = new SerialPort();
        private System.Timers.Timer timer = new System.Timers.Timer();
        /// <summary>
        /// ReadDelayTime sets the timer interval only in the constructors; later changes need
        /// UpdateReceiveDelayTime. ReadTimeoutTime counts timer ticks, not milliseconds: 500 ticks
        /// of 100 ms give a 50-second wait for the first byte.
        /// </summary>
        public int ReadDelayTime = 100;
        public int ReadTimeoutTime = 500;

        /// <summary>
        /// timer_Elapsed writes these flags on a thread-pool thread while ReadBytes polls them on
        /// the calling thread. isTimerStop ends the wait, isReadTimeout says the wait ended without
        /// data, and count holds the number of empty ticks.
        /// </summary>
        private bool isTimerStop = false;
        private bool isReadTimeout = false;
        private int count = 0;

        /// <summary>
        /// True after WriteString and false after either WriteBytes, this picks line mode or binary
        /// mode for the next read.
        /// </summary>
        private bool isSCPI = false;
        private bool isTimerEvent = false;

        /// <summary>
        /// -1 turns off the length limit; any other value makes a read return once more than that
        /// many bytes have been collected.
        /// </summary>
        public int Buffer_Size = -1;
        /// <summary>
        /// BKSerialPort
        /// </summary>
        /// <param name="portName">COM1</param>
        /// <param name="baudrate">9600</param>
        public BKSerialPort(string portName, int baudrate)
        {
            this.sp = new SerialPort();
            this.sp.PortName = portName;
            this.sp.BaudRate = baudrate;

            timer.Elapsed += new System.Timers.ElapsedEventHandler(timer_Elapsed);
            timer.Interval = ReadDelayTime;
        }

        /// <summary>
        /// BKSerialPort
        /// </summary>
        /// <param name="portName">COM1</param>
        /// <param name="baudrate">9600</param>
        /// <param name="parity">Parity.None</param>
        /// <param name="dataBits">8</param>
        /// <param name="stopBits">StopBits.One</param>
        public BKSerialPort(string portName, int baudrate, System.IO.Ports.Parity parity, int dataBits, System.IO.Ports.StopBits stopBits)
        {
            this.sp = new SerialPort();
            this.sp.PortName = portName;
            this.sp.BaudRate = baudrate;
            this.sp.Parity = parity;
            this.sp.DataBits = dataBits;
            this.sp.StopBits = stopBits;

            timer.Elapsed += new System.Timers.ElapsedEventHandler(timer_Elapsed);
            timer.Interval = ReadDelayTime;
        }

        /// <summary>
        /// OPEN
        /// </summary>
        public void Open()
        {
            try
            {
                // Opening a port that is already open is skipped instead of throwing.
                if (!sp.IsOpen)
                {
                    sp.Open();
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Failure: " + ex.Message);
            }
        }
        /// <summary>
        /// CLOSE
        /// </summary>
        public void Close()
        {
            try
            {
                if (sp.IsOpen)
                {
                    // The port is closed, disposed and replaced by a new SerialPort with the same
                    // name and line settings, so Open can be called again. Close does nothing when
                    // the port is not open.
                    sp.Close();
                    sp.Dispose();
                    sp = new SerialPort(sp.PortName, sp.BaudRate, sp.Parity, sp.DataBits, sp.StopBits);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Failure: " + ex.Message);
            }
        }
        /// <summary>
        /// TX DATA
        /// </summary>
        /// <param name="data">give byte format</param>
        public void WriteBytes(byte[] data)
        {
            isSCPI = false;
            WriteBytes(data, 0, data.Length);
        }
        /// <summary>
        /// TX DATA
        /// </summary>
        /// <param name="data">give byte format</param>
        /// <param name="offset">tx start</param>
        /// <param name="length">length</param>
        public void WriteBytes(byte[] data, int offset, int length)
        {
            isSCPI = false;
            try
            {
                // Unread bytes from earlier replies are discarded before writing, so the next read
                // starts with this command's reply.
                if (sp.BytesToRead>0)
                    sp.ReadExisting();
                
                sp.Write(data, offset, length);
            }
            catch (Exception ex)
            {
                throw new Exception("Failure: " + ex.Message);
            }

        }
        /// <summary>
        /// TX DATA
        /// </summary>
        /// <param name="data">give string format</param>
        public void WriteString(string data)
        {
            isSCPI = true;

            try
            {
                if (sp.BytesToRead > 0)
                    sp.ReadExisting();
                
                // SerialPort.Write(string) encodes with the port's Encoding, which is ASCII by
                // default.
                sp.Write(data);
            }
            catch (Exception ex)
            {
                throw new Exception("Failure: " + ex.Message);
            }
        }
        /// <summary>
        /// RX DATA
        /// </summary>
        /// <returns>return string format</returns>
        public string ReadString()
        {
            // Decodes as ASCII, so any byte above 127 becomes '?'.
            byte[] data = ReadBytes();
            return System.Text.Encoding.ASCII.GetString(data, 0, data.Length);
        }

        /// <summary>
        /// Same as ReadString but reads through ReadBytes2, which accepts a shorter terminated
        /// line.
        /// </summary>
        public string ReadString2()
        {
            byte[] data = ReadBytes2();
            return System.Text.Encoding.ASCII.GetString(data, 0, data.Length);
        }

        /// <summary>
        /// RX DATA
        /// </summary>
        /// <returns>return byte format</returns>
        public byte[] ReadBytes()
        {
            List<byte> data = new List<byte>();

            isTimerStop = false;
            isReadTimeout = false;
            // The flags are reset before the timer is enabled, so values left from the previous
            // read cannot end this wait at once.
            timer.Enabled = true;

            count = 0;

            while (true)
            {
                // The outer loop spins without sleeping until a timer tick sets isTimerStop; the
                // first tick comes one interval later, e.g. 100 ms, even if data was already
                // waiting.
                if (isTimerStop)
                {
                    if (isReadTimeout)
                    {
                        throw new Exception("Failure: Read Data Timeout.");
                    }

                    try
                    {
                        // Counts empty polls in a row and is reset whenever bytes arrive, so only
                        // silence after the last chunk counts.
                        int Timeout = 0;
                        while (true)
                        {
                            if (sp.BytesToRead > 0)
                            {
                                Timeout = 0;

                                int cdata_size = sp.BytesToRead;
                                byte[] cdata = new byte[cdata_size];
                                sp.Read(cdata, 0, cdata_size);

                                data.AddRange(cdata);

                                if(Buffer_Size != -1)
                                {
                                    // The test is strictly greater: with Buffer_Size 10 the read
                                    // returns once the total is 11 or more, and one large chunk
                                    // can push it well past.
                                    if((data.Count) > Buffer_Size)
                                        return data.ToArray();
                                    
                                }

                            }
                            else
                            {
                                if (isSCPI)
                                {
                                    // Line mode: a reply ends when its last byte is CR (13) or LF
                                    // (10) and at least three bytes have arrived. "OK\r\n" (4
                                    // bytes) returns at once; "1\n" (2 bytes) is returned only
                                    // after 500 empty 1 ms polls.
                                    byte lastdata = data[data.Count - 1];

                                    if ((lastdata == 13 || lastdata == 10) && data.Count>2)
                                        return data.ToArray();
                                    else
                                    {
                                        if (++Timeout == 500)
                                            return data.ToArray();
                                        else
                                        {
                                            Thread.Sleep(1);
                                            continue;
                                        }
                                    }
                                }
                                else
                                {
                                    // Binary mode: five empty polls in a row, about 5 ms or more,
                                    // end the reply.
                                    if (++Timeout == 5)
                                        return data.ToArray();
                                    else
                                    {
                                        Thread.Sleep(1);
                                        continue;
                                    }
                                }
                                

                                
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors in the drain loop are rethrown with the "Failure:" prefix and
                        // lose their original type.
                        throw new Exception("Failure:" + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Same as ReadBytes except that line mode accepts a terminated reply of two or more bytes,
        /// so "1\n" returns as soon as it is seen.
        /// </summary>
        public byte[] ReadBytes2()
        {
            List<byte> data = new List<byte>();

            isTimerStop = false;
            isReadTimeout = false;
            timer.Enabled = true;

            count = 0;

            while (true)
            {
                if (isTimerStop)
                {
                    if (isReadTimeout)
                    {
                        throw new Exception("Failure: Read Data Timeout.");
                    }

                    try
                    {
                        int Timeout = 0;
                        while (true)
                        {
                            if (sp.BytesToRead > 0)
                            {
                                Timeout = 0;

                                int cdata_size = sp.BytesToRead;
                                byte[] cdata = new byte[cdata_size];
                                sp.Read(cdata, 0, cdata_size);

                                data.AddRange(cdata);

                                if (Buffer_Size != -1)
                                {
                                    if ((data.Count) > Buffer_Size)
                                        return data.ToArray();

                                }

                            }
                            else
                            {
                                if (isSCPI)
                                {
                                    byte lastdata = data[data.Count - 1];

                                    if ((lastdata == 13 || lastdata == 10) && data.Count > 1)
                                        return data.ToArray();
                                    else
                                    {
                                        if (++Timeout == 500)
                                            return data.ToArray();
                                        else
                                        {
                                            Thread.Sleep(1);
                                            continue;
                                        }
                                    }
                                }
                                else
                                {
                                    if (++Timeout == 5)
                                        return data.ToArray();
                                    else
                                    {
                                        Thread.Sleep(1);
                                        continue;
                                    }
                                }



                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("Failure:" + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// DiscardInBuffer drops unread input; the exception it raises on a closed port is
        /// swallowed.
        /// </summary>
        public void Clear_Buffer()
        {
            try
            {
                this.sp.DiscardInBuffer();
            }
            catch
            { }
            
        }

        /// <summary>
        /// Runs on a thread-pool thread once per interval; isTimerEvent makes a tick that overlaps
        /// a still-running one return at once. The first tick that sees data stops the timer and
        /// releases the reader; otherwise, after ReadTimeoutTime empty ticks, it stops the timer
        /// and flags a timeout.
        /// </summary>
        private void timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if(!isTimerEvent)
            {
                isTimerEvent = true;

                if (sp.BytesToRead > 0)
                {
                    count = 0;
                    timer.Enabled = false;
                    isTimerStop = true;
                    isTimerEvent = false;
                }
                else
                {
                    if (++count >= ReadTimeoutTime)
                    {
                        count = 0;
                        timer.Enabled = false;
                        isTimerStop = true;
                        isReadTimeout = true;
                    }
                    isTimerEvent = false;
                }
            }
        }

        /// <summary>
        /// 即時更新Receive延時時間
        /// </summary>
        /// <param name="ms">毫秒</param>
        public void UpdateReceiveDelayTime(int ms)
        {
            // Applies from the next tick and also changes the total timeout, since ReadTimeoutTime
            // counts ticks: a 50 ms interval with 500 ticks gives 25 seconds.
            timer.Interval = ms;
        }
    }

    /// <summary>
    /// Text transport through the VISA C API. Open creates a resource manager and a session on
    /// visaName, WriteString and ReadString move ASCII text through that session, and Close
    /// releases both. Any nonzero VISA status is treated as failure.
    /// </summary>
    public class BKVISA : ICommunication
    {
        /// <summary>
        /// Resource manager handle and instrument session handle; both stay 0 until Open succeeds.
        /// </summary>
        int videfaultRM = 0;

        int vi = 0;

        string visaName = string.Empty;

        /// <summary>
        /// Size of the buffer for each read, and so the most bytes one ReadString can return; set
        /// it with SetReceiveDataLen before reading.
        /// </summary>
        int ReceiveLen = 256;

        int Timeout = 2000;

        byte TerminChar = 0x0A;

        bool TerminCharEnable = true;

        /// <summary>
        /// Applied only in Open and only to "ASRL" resources, so SetBaudrate must be called before
        /// Open.
        /// </summary>
        int Baudrate = 9600;

        public BKVISA(string visaName)
        {
            this.visaName = visaName;

        }

        public void SetReceiveDataLen(int len)
        {
            ReceiveLen = len;

        }

        public void SetTimeOut(int sec)
        {
            Timeout = sec;
        }

        public void SetBaudrate(int rate)
        {
            Baudrate = rate;
        }

        public void Open()
        {
            if (visa32.viOpenDefaultRM(out videfaultRM) != 0)
            {
                throw new Exception("VISA Error: Initial fail.");
            }

            // If the session cannot be opened, the resource manager is closed before throwing, so
            // its handle is not left open.
            if (visa32.viOpen(videfaultRM, this.visaName, 0, 0, out vi) != 0)
            {
                visa32.viClose(videfaultRM);
                throw new Exception("VISA Error: Open fail.");
            }

            // visaName needs at least four characters, or Substring throws
            // ArgumentOutOfRangeException. Names starting with "ASRL" are VISA serial resources
            // and get the stored baud rate.
            if (visaName.Substring(0, 4) == "ASRL")
            {
                if (visa32.viSetAttribute(vi, visa32.VI_ATTR_ASRL_BAUD, this.Baudrate) != 0)
                {
                    throw new Exception("VISA Error: Set baudrate fail.");
                }
            }
        }

        public void Close()
        {
            

            // The instrument session is closed before the resource manager that created it.
            visa32.viClose(this.vi);
            visa32.viClose(this.videfaultRM);
        }

        public void WriteBytes(byte[] data)
        {
            throw new NotSupportedException();
        }

        public void WriteBytes(byte[] data, int offset, int length)
        {
            throw new NotSupportedException();
        }

        public void WriteString(string data)
        {

            int Timeout = 0;
            int i=0;
            byte[] TxData = System.Text.Encoding.ASCII.GetBytes(data);
            // Text is sent as ASCII with no terminator added, so the caller must include one if
            // the instrument needs it. The byte count VISA reports through the out argument is
            // discarded.
            i = visa32.viWrite(vi, TxData, TxData.Length, out Timeout);

            if (i!=0)
                throw new Exception("VISA Error: Send fail.");
        }

        public string ReadString()
        {

            int Timeout = 0;
            int i=0;
            byte[] RcvData = new byte[this.ReceiveLen];

            // viRead fills at most ReceiveLen bytes and leaves the rest of the buffer zero;
            // Trim('\0') removes that, so a 12-byte reply in a 256-byte buffer returns 12
            // characters.
            i = visa32.viRead(vi, RcvData, this.ReceiveLen, out Timeout);

            if(i!=0)
                throw new Exception("VISA Error: Read fail.");

            return System.Text.Encoding.ASCII.GetString(RcvData).Trim('\0');
        } 

        public byte[] ReadBytes()
        {
            throw new NotSupportedException();
        }

        public string ReturnVISAName()
        {
            return visaName;
        }

        public void Clear_Buffer()
        { 
        }
    }

    #region Net_Object
    /// <summary>
    /// Blocking TCP client that adds a write terminator to each command and reads until a read
    /// terminator appears. Failures are recorded in a BKHandler.ErrorHandler passed by ref instead
    /// of being thrown, and each method returns without acting when that handler already reports
    /// IsError.
    /// </summary>
    public class ClientSocket
    {
        public Socket socket = null;
        public IPEndPoint iPEndPoint;

        public string IpString;
        public int Port;
        public string CRWord_Write;
        public string CRWord_Read;
        /// <summary>
        /// Fixed at 2000 ms; applied after a successful connect and restored after ClearBuffer.
        /// </summary>
        public int ReceiveTimeout { get { return 2000; } }
        /// <summary>
        /// Milliseconds Connect waits for the TCP handshake before recording a timeout.
        /// </summary>
        public int Connect_Timeout = 1000;
        public ClientSocket()
        {

        }


        public void Connect(string ipString, int port, string cRWord_Write, string cRWord_Read, ref BKHandler.ErrorHandler errorHandlerIn)
        {
            // The settings are stored before the IsError check, so they are kept even when the
            // call returns early.
            IpString = ipString;
            Port = port;
            CRWord_Write = cRWord_Write;
            CRWord_Read = cRWord_Read;

            if (errorHandlerIn.IsError)
                return;

            // A socket that is still connected is disconnected, with reuse allowed, before a new
            // one is made.
            if (socket != null)
                if (socket.Connected)
                    socket.Disconnect(true);

            // Only the number of dot-separated parts is checked. A four-part string that is not a
            // valid IPv4 address makes IPAddress.Parse throw FormatException to the caller,
            // because that call sits outside the try.
            if (IpString.Split('.').Length != 4)
            {
                string errorString = string.Format("IP address wrong!({0})", IpString);
                errorHandlerIn.SetErrorData(true, 0, errorString);
            }
            else if (Port < 0 || Port > 65536)
            {
                string errorString = string.Format("Port wrong!({0})", Port);
                errorHandlerIn.SetErrorData(true, 0, errorString);
            }
            else
            {
                IPAddress iPAddress = IPAddress.Parse(IpString);
                this.iPEndPoint = new IPEndPoint(iPAddress, Port);
                EndPoint endPoint = iPEndPoint;

                try
                {
                    this.socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

                    // BeginConnect plus WaitOne bounds the connect wait; with 1000 ms, an
                    // unreachable host is reported as "Socket connect timeout!" after about one
                    // second instead of the system's longer default.
                    IAsyncResult myResult = socket.BeginConnect(endPoint, null, null); 

                    if (myResult.AsyncWaitHandle.WaitOne(Connect_Timeout, true))
                    {
                        socket.EndConnect(myResult);
                        socket.ReceiveTimeout = ReceiveTimeout;
                    }
                    else
                    {
                        // On timeout the socket is closed and cleared, so later writes and reads
                        // report "Socket is Null!".
                        socket.Close();
                        socket = null;
                        errorHandlerIn.SetErrorData(true, 0, string.Format("Socket connect timeout!"));
                    }
                }
                catch (ArgumentOutOfRangeException ex)
                {
                    socket = null;
                    errorHandlerIn.SetErrorData(true, 0, ex.Message);
                    
                }
                catch (SocketException ex)
                {
                    if (socket != null)
                        socket.Close();
                    socket = null;
                    errorHandlerIn.SetErrorData(true, 0, ex.SocketErrorCode.ToString() + "," + ex.Message);
                }
            }
        }

        public void Disconnect(ref BKHandler.ErrorHandler errorHandlerIn)
        {
            if (errorHandlerIn.IsError)
                return;

            if (socket != null)
            {
                // Skipped when no socket exists; otherwise the socket is disconnected without
                // reuse, closed and cleared.
                socket.Disconnect(false);
                socket.Close();
                socket = null;
            }
        }

        public void WriteStringData(string sendStringData, ref BKHandler.ErrorHandler errorHandlerIn)
        {
            if (errorHandlerIn.IsError)
                return;

            if (socket == null)
            {
                string errorString = string.Format("Socket is Null! (SendStringData) [{0}].", sendStringData);
                errorHandlerIn.SetErrorData(true, 0, errorString);
            }
            else
            {
                // The terminator is added before encoding; with BKEthernet2's CRLF, "MEAS?" goes
                // out as "MEAS?\r\n".
                Byte[] sendByteData = System.Text.Encoding.Default.GetBytes(sendStringData + CRWord_Write);

                try
                {
                    socket.Send(sendByteData);
                }
                catch (ArgumentOutOfRangeException ex)
                {
                    errorHandlerIn.SetErrorData(true, 0, ex.Message);

                    return;
                }
                catch (SocketException ex)
                {
                    errorHandlerIn.SetErrorData(true, 0, ex.SocketErrorCode.ToString() + "," + ex.Message);
                    return;
                }

                // Pauses 10 ms after every successful send before the method returns.
                Thread.Sleep(10);
            }
        }

        public void ReadStringData(out string stringData, out byte[] byteData, ref BKHandler.ErrorHandler errorHandlerIn)
        {
            if (errorHandlerIn.IsError)
            {
                stringData = null;
                byteData = null;
            }
            else if (socket == null)
            {
                stringData = null;
                byteData = null;
                errorHandlerIn.SetErrorData(true, 0, "Socket is Null! (ReadStringData).");
            }
            else
            {
                // With no read terminator, one Receive returns whatever has arrived, up to 10240
                // bytes, and the whole buffer is decoded, including the zero bytes after the
                // reply.
                if (CRWord_Read == "")
                {
                    byteData = new Byte[10240];

                    try
                    {
                        socket.Receive(byteData);
                        stringData = Encoding.Default.GetString(byteData);
                    }
                    catch (Exception ex)
                    {
                        stringData = null;
                        byteData = null;
                        errorHandlerIn.SetErrorData(true, 0, ex.Message);

                        return;
                    }
                }
                else
                {
                    // Otherwise one byte is received at a time and appended until the text
                    // contains CRWord_Read. "1.23\r\n" takes six receives and is returned with its
                    // terminator, and byteData ends up holding only the last byte. A receive that
                    // exceeds ReceiveTimeout throws and is recorded as an error.
                    stringData = "";
                    byteData = new Byte[1];
                    while (true)
                    {
                        try
                        {
                            // A Receive returning 0 means the peer closed the connection; the
                            // empty array makes the check below record "Socket has no data."
                            if (socket.Receive(byteData) == 0)
                            {
                                byteData = new Byte[0];
                                break;
                            }
                        }
                        catch (Exception ex)
                        {
                            stringData = null;
                            byteData = null;
                            errorHandlerIn.SetErrorData(true, 0, ex.Message);
                            return;
                        }

                        if (Encoding.Default.GetString(byteData) != "")
                            stringData = stringData + Encoding.Default.GetString(byteData);
                        if (stringData.Contains(CRWord_Read))
                        {
                            break;
                        }
                    }
                }

                // A read that got data pauses 10 ms; an empty result clears both outputs and
                // records an error.
                if (byteData.Length != 0)
                {
                    Thread.Sleep(10);
                }
                else
                {
                    stringData = null;
                    byteData = null;
                    errorHandlerIn.SetErrorData(true, 0, "Socket has no data.");
                }
            }
        }

        public void ClearBuffer(ref BKHandler.ErrorHandler errorHandlerIn)
        {
            if (errorHandlerIn.IsError)
                return;

            try
            {
                // Shortens the receive timeout to 10 ms and makes one Receive of up to 1024 bytes
                // to discard pending input; anything beyond 1024 bytes stays. With nothing
                // pending, Receive times out, throws, and the catch restores the normal timeout.
                socket.ReceiveTimeout = 10;
                Byte[] data = new byte[1024];
                socket.Receive(data);
                socket.ReceiveTimeout = ReceiveTimeout;
            }
            catch 
            {
                // A null socket makes the first line of the try throw, which ends up here; the
                // null check stops this line from throwing again.
                if (socket != null)
                    socket.ReceiveTimeout = ReceiveTimeout;
            }
        }
    }
    #endregion

    #region USBTMC

    /// <summary>
    /// Static helpers that list devices bound to the usbtmc service through a WMI query and take
    /// the vendor and product IDs out of each PNP device ID string.
    /// </summary>
    public class USBTMC
    {
        #region public property
        public class PnPEntityInfo
        {
            public string PNPDeviceID { get; set; }
            public string VendorID { get; set; }
            public string ProductID { get; set; }
            /// <summary>
            /// Takes the last backslash-separated part of PNPDeviceID;
            /// "USB\VID_1A2B&amp;PID_0C3D\ABC123" gives "ABC123".
            /// </summary>
            public string SN { get { string[] Temps = this.PNPDeviceID.Split('\\'); return Temps[Temps.Length - 1]; } }
        }

        #endregion
        
        /// <summary>
        /// return all usbtmc device
        /// </summary>
        static public PnPEntityInfo[] AllUSBTMCDevices()
        {            
            // Queries Win32_PnPEntity through System.Management, which works only on Windows, and
            // keeps each device whose ID contains a vendor/product pair.
            List<PnPEntityInfo> list = new List<PnPEntityInfo>();
            ManagementObjectCollection devices = new ManagementObjectSearcher("SELECT PNPDeviceID FROM Win32_PnPEntity where Service = 'usbtmc'").Get();

            foreach (ManagementObject device in devices)
            {
                
                string PNPDeviceID = device["PNPDeviceID"] as string;
                // Matches text such as "VID_1A2B&PID_0C3D". The four hex digits sit at offsets 4
                // and 13 of the match, and IDs with lowercase hex letters do not match and are
                // skipped.
                Match m = Regex.Match(PNPDeviceID, "VID_[0-9|A-F]{4}&PID_[0-9|A-F]{4}");
                
                if (m.Success)
                {
                    ushort deviceVendor = Convert.ToUInt16(m.Value.Substring(4, 4), 16);

                    ushort deviceProduct = Convert.ToUInt16(m.Value.Substring(13, 4), 16);

                    PnPEntityInfo temp = new PnPEntityInfo();
                    temp.PNPDeviceID = PNPDeviceID;
                    // The "X" format drops leading zeros and PadLeft puts them back: 0x0C3D
                    // formats as "C3D" and becomes "0x0C3D".
                    temp.VendorID = "0x" + deviceVendor.ToString("X").PadLeft(4, '0');
                    temp.ProductID = "0x" + deviceProduct.ToString("X").PadLeft(4, '0');
                    
                    list.Add(temp);

                }
            }

            // Returns null rather than an empty array when nothing matches, so callers must check
            // for null.
            if (list.Count == 0)
                return null;
            else
                return list.ToArray();
        }

        /// <summary>
        /// Who is the device
        /// </summary>
        /// <param name="VendorID">device vender id ,e.g. 0xFFFF, 0x05E6</param>
        /// <param name="ProductID">device product id ,e.g. 0x3005, 0x3202</param>
        /// <returns></returns>
        static public PnPEntityInfo[] WhoUsbDevice(UInt16 VendorID, UInt16[] ProductID)
        {
            // Runs the same scan but keeps only devices whose vendor equals VendorID and whose
            // product appears in ProductID; the vendor is checked first, so the product list is
            // searched only for matching vendors.
            List<PnPEntityInfo> list = new List<PnPEntityInfo>();
            ManagementObjectCollection devices = new ManagementObjectSearcher("SELECT PNPDeviceID FROM Win32_PnPEntity where Service = 'usbtmc'").Get();

            foreach (ManagementObject device in devices)
            {
                
                string PNPDeviceID = device["PNPDeviceID"] as string;
                Match m = Regex.Match(PNPDeviceID, "VID_[0-9|A-F]{4}&PID_[0-9|A-F]{4}");
                
                if (m.Success)
                {
                    ushort deviceVendor = Convert.ToUInt16(m.Value.Substring(4, 4), 16);

                    if(VendorID != deviceVendor)
                        continue;

                    ushort deviceProduct = Convert.ToUInt16(m.Value.Substring(13, 4), 16);

                    if(!Contain(ProductID,deviceProduct))
                        continue;

                    PnPEntityInfo temp = new PnPEntityInfo();
                    temp.PNPDeviceID = PNPDeviceID;
                    temp.VendorID = "0x" + deviceVendor.ToString("X").PadLeft(4, '0');
                    temp.ProductID = "0x" + deviceProduct.ToString("X").PadLeft(4, '0');
                    
                    list.Add(temp);

                }
            }

            if (list.Count == 0)
                return null;
            else
                return list.ToArray();
        }

        /// <summary>
        /// Linear search that returns true on the first equal entry; an empty array gives false,
        /// and a null array throws NullReferenceException.
        /// </summary>
        static bool Contain(UInt16[] ProductID, ushort id)
        {
            bool ReturnValue = false;

            for (int i = 0; i < ProductID.Length; i++)
            {
                if (ProductID[i] == id)
                    return ReturnValue = true;
            }

            return ReturnValue;
        }

    }
    #endregion
}
