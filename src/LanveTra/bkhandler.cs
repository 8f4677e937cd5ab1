/*
 * Holds three independent helpers. StringUtil adjusts line endings and decimal separators in
 * instrument text. BKLXI finds LXI instruments on the network. It builds a fixed ONC RPC
 * portmapper request, marshals it to bytes and sends it by UDP to DiscoveryAddress on port 111.
 * Each reply carrying a non-zero port becomes an endpoint made of the responder's address and that
 * port. ErrorHandler, in a separate namespace, stores one error plus a list of warnings and shows
 * them in message boxes only when asked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Net;

namespace LanveTra
{
    public class StringUtil
    {
        public enum CultureType
        {
            US,
            DE
        }
        /// <summary>
        /// Appends a CR LF pair; an empty string becomes just the terminator.
        /// </summary>
        public static string AddEndSign(string s)
        {
            return s + "\r\n";
        }

        /// <summary>
        /// Swaps the decimal separator for the target culture: DE turns "1.5" into "1,5", and any
        /// other value turns "1,5" into "1.5". Every occurrence is replaced, so DE turns "1,000.5"
        /// into "1,000,5".
        /// </summary>
        public static string ConvertCultureNumber(string s, CultureType Type)
        {
            if (Type == CultureType.DE)
            {
                s = s.Replace(".", ",");
            }
            else
            {
                s = s.Replace(",", ".");
            }
            return s;
        }

        /// <summary>
        /// Splits on commas first, then for DE converts each part's points to commas, so "1.5,2.25"
        /// gives ["1,5","2,25"]. For US the parts are returned as split. Input already in DE form
        /// is split at its decimal commas, so "1,5" gives ["1","5"].
        /// </summary>
        public static string[] ConvertCultureNumberArray(string s, CultureType Type)
        {
            string[] str = s.Split(',');
            if (Type == CultureType.DE)
            {
                for (int i = 0; i < str.Length; i++)
                {
                    string st = str[i];
                    // IndexOf returns the first equal entry. Converted entries no longer contain a
                    // point, so a later duplicate still finds its own slot, and entries with no
                    // point are unchanged either way.
                    int j = Array.IndexOf(str, st);
                    str[j] = st.Replace(".", ",");
                }
            }
            return str;
        }

    }

    /// <summary>
    /// The structs below are marshalled byte for byte, so their field order and 4-byte packing
    /// define the packet layout; reordering a field changes what is sent or read.
    /// </summary>
    public class BKLXI
    {
        /// <summary>
        /// Fourteen 4-byte fields, counting the nested ones, give a 56-byte call packet.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4, CharSet = CharSet.Ansi)]
        struct RpcCallPacket
        {
            public UInt32 xid;
            public UInt32 type;
            public call_body cbody;
            public UInt32 prgm;
            public UInt32 vers;
            public UInt32 proto;
            public UInt32 port;
        };

        /// <summary>
        /// Seven 4-byte fields, so a reply is read as 28 bytes; the last one carries the port the
        /// reply reports.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4, CharSet = CharSet.Ansi)]
        struct RpcReplyPacket
        {
            public UInt32 xid;
            public UInt32 type;
            public reply_body rbody;
            public UInt32 port;
        }

        enum accept_stat
        {
            SUCCESS,
            PROG_UNAVAIL,
            PROG_MISMATCH,
            PROC_UNAVAIL,
            GARBAGE_ARGS
        }

        enum auth_flavor
        {
            AUTH_NULL,
            AUTH_UNIX,
            AUTH_SHORT,
            AUTH_DES
        }

        [StructLayout(LayoutKind.Sequential, Pack = 4, CharSet = CharSet.Ansi)]
        struct call_body
        {
            public UInt32 rpcvers;
            public UInt32 prog;
            public UInt32 vers;
            public UInt32 proc;
            public opaque_auth cred;
            public opaque_auth verf;
        }

        enum msg_type
        {
            CALL,
            REPLY
        }

        /// <summary>
        /// Only flavor and length are carried; with length zero no body bytes follow, so no data
        /// field is declared.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4, CharSet = CharSet.Ansi)]
        struct opaque_auth
        {
            public auth_flavor flavor;
            public UInt32 length;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 4, CharSet = CharSet.Ansi)]
        struct reply_body
        {
            public UInt32 replystate;
            public opaque_auth verf;
            public UInt32 acceptstate;
        }

        enum reply_stat
        {
            MSG_ACCEPTED,
            MSG_DENIED
        }

        /// <summary>
        /// Local port the UDP client binds to; if another socket already holds it, the discovery
        /// returns null.
        /// </summary>
        private const int RPC_CLNT_PORT = 9757;
        /// <summary>
        /// Destination port of the request; 111 is the standard portmapper port.
        /// </summary>
        private const int RPC_SRV_PORT = 111;
        /// <summary>
        /// Capacity of the endpoint buffer in SendDiscoveryPcktGetResp, counted in endpoints, not
        /// bytes.
        /// </summary>
        private const int MAX_BUF_SIZE = 255;
        /// <summary>
        /// Milliseconds each Receive waits; a gap this long with no reply ends collection.
        /// </summary>
        private const int RECEIVE_TMO = 2000;
        private const int ZERO = 0;
        /// <summary>
        /// Transaction id for the next request, kept within 1000..1999 by RpcCallPacketInit.
        /// </summary>
        static int m_xid = 1000;
        /// <summary>Where the discovery packet goes: the broadcast address, or one host's address.</summary>
        public static IPAddress DiscoveryAddress = IPAddress.Broadcast;

        /// <summary>
        /// Sends one request and makes one collection pass. Returns null, never an empty array,
        /// when nothing answered or the socket failed, so callers must test for null. Without
        /// failures it blocks at least RECEIVE_TMO milliseconds.
        /// </summary>
        public static IPEndPoint[] GetLXIs()
        {
            // Initialize RPC call packet with default values
            RpcCallPacket sRpcCallPacket = new RpcCallPacket();
            RpcCallPacketInit(ref sRpcCallPacket);


            return SendDiscoveryPcktGetResp(GetBytes(sRpcCallPacket));
        }

        /// <summary>
        /// Fills every field in network byte order, as XDR requires, then advances m_xid. The call
        /// is program 100000 version 2 procedure 3, asking for the port of program 395183 version 1
        /// over protocol 6; the reply's port field carries the answer.
        /// </summary>
        static void RpcCallPacketInit(ref RpcCallPacket rRpcCallPacket)
        {
            rRpcCallPacket.xid = (UInt32)IPAddress.HostToNetworkOrder(m_xid);
            rRpcCallPacket.type = (UInt32)IPAddress.HostToNetworkOrder((int)msg_type.CALL);
            rRpcCallPacket.cbody.rpcvers = (UInt32)IPAddress.HostToNetworkOrder(2);
            rRpcCallPacket.cbody.prog = (UInt32)IPAddress.HostToNetworkOrder(100000);
            rRpcCallPacket.cbody.vers = (UInt32)IPAddress.HostToNetworkOrder(2);
            rRpcCallPacket.cbody.proc = (UInt32)IPAddress.HostToNetworkOrder(3);
            // The flavor enum is written without byte swapping; AUTH_NULL is zero, which reads the
            // same in either byte order.
            rRpcCallPacket.cbody.cred.flavor = auth_flavor.AUTH_NULL;
            rRpcCallPacket.cbody.cred.length = (UInt32)IPAddress.HostToNetworkOrder(0);
            rRpcCallPacket.cbody.verf.flavor = auth_flavor.AUTH_NULL;
            rRpcCallPacket.cbody.verf.length = (UInt32)IPAddress.HostToNetworkOrder(0);
            rRpcCallPacket.prgm = (UInt32)IPAddress.HostToNetworkOrder(395183);
            rRpcCallPacket.vers = (UInt32)IPAddress.HostToNetworkOrder(1);
            rRpcCallPacket.proto = (UInt32)IPAddress.HostToNetworkOrder(6);
            rRpcCallPacket.port = (UInt32)IPAddress.HostToNetworkOrder(0);
            // Wraps the id within 1000..1999: 1000 becomes 1001, and 1999 becomes 1000 + 2000 %
            // 1000 = 1000.
            m_xid = (1000 + (m_xid + 1) % 1000);
        }

        /// <summary>
        /// Zeroes every field, so a reply too short to parse yields port 0 and is ignored by the
        /// receive loop.
        /// </summary>
        static void RpcReplyPacketInit(ref RpcReplyPacket sRpcReplyPacket)
        {
            sRpcReplyPacket.xid = ZERO;
            sRpcReplyPacket.type = ZERO;
            sRpcReplyPacket.rbody.replystate = ZERO;
            sRpcReplyPacket.rbody.verf.flavor = auth_flavor.AUTH_NULL;
            sRpcReplyPacket.rbody.verf.length = ZERO;
            sRpcReplyPacket.rbody.acceptstate = ZERO;
            sRpcReplyPacket.port = ZERO;
        }

        /// <summary>
        /// Marshals the struct into unmanaged memory and copies it out, giving the 56-byte packet
        /// image. Values are already big-endian from RpcCallPacketInit, so no swapping happens
        /// here.
        /// </summary>
        static byte[] GetBytes(RpcCallPacket sRpcCallPacket)
        {
            // Get the size of packet in bytes.
            int iPcktSize = Marshal.SizeOf(sRpcCallPacket);

            // Allocate global memory of packet size.
            IntPtr ptrRawPckt = Marshal.AllocHGlobal(iPcktSize);

            // Copy the packet content using the allocated memory.
            Marshal.StructureToPtr(sRpcCallPacket, ptrRawPckt, false);

            // Copy that packet contents to an allocated memory.
            byte[] byRawPckt = new byte[iPcktSize];
            Marshal.Copy(ptrRawPckt, byRawPckt, 0, iPcktSize);

            // Free the global memory.
            Marshal.FreeHGlobal(ptrRawPckt);

            return byRawPckt;
        }

        /// <summary>
        /// Copies only the first 28 bytes, so the extra bytes of a longer reply are ignored. Fields
        /// stay in network order, which is why the caller converts the port.
        /// </summary>
        static RpcReplyPacket GetPacketFromBytes(byte[] byRawRespData)
        {
            // Local variables
            RpcReplyPacket sRpcReplyPacket = new RpcReplyPacket();

            // Initialize
            RpcReplyPacketInit(ref sRpcReplyPacket);

            // Get the size of packet in bytes.
            int iPcktSize = Marshal.SizeOf(sRpcReplyPacket);

            // A reply shorter than the packet is not from an LXI device: its port stays zero.
            if (byRawRespData.Length < iPcktSize)
                return sRpcReplyPacket;

            // Allocate global memory of packet size.
            IntPtr ptrRawPckt = Marshal.AllocHGlobal(iPcktSize);

            // Copy the packet contents to allocated memory.
            Marshal.Copy(byRawRespData, ZERO, ptrRawPckt, iPcktSize);

            // Read the contents form allocated memory.
            sRpcReplyPacket = (RpcReplyPacket)Marshal.PtrToStructure(ptrRawPckt, typeof(RpcReplyPacket));

            // Global memory can be freed.
            Marshal.FreeHGlobal(ptrRawPckt);

            return sRpcReplyPacket;
        }

        /// <summary>
        /// Binds port 9757, sends byRawData once, then keeps receiving until any exception,
        /// normally the receive timeout. Each reply with a non-zero port is stored as the sender's
        /// address with that port. Up to MAX_BUF_SIZE entries are buffered, then copied into an
        /// array of exactly the count found.
        /// </summary>
        static IPEndPoint[] SendDiscoveryPcktGetResp(byte[] byRawData)
        {
            UdpClient sUdpclient = null;
            try
            {
                // Initialize the UDP broadcast endpoint.

                IPEndPoint sIpEndPoint = new IPEndPoint(DiscoveryAddress, RPC_SRV_PORT);

                // Initialize the UDP client.

                sUdpclient = new UdpClient(RPC_CLNT_PORT);
                sUdpclient.EnableBroadcast = true;
                sUdpclient.Client.Blocking = true;
                sUdpclient.Client.EnableBroadcast = true;
                sUdpclient.Client.ReceiveTimeout = RECEIVE_TMO;


                // Send the discovery packet to broadcast port 111

                sUdpclient.Send(byRawData, byRawData.Length, sIpEndPoint);

                // Receive the responses from all LXI capable devices
                IPEndPoint[] _ipep = new IPEndPoint[MAX_BUF_SIZE];
                IPEndPoint[] sIPEndPoint = null;
                int i = 0;
                while (true)
                {
                    try
                    {
                        IPEndPoint ipEndpoint = new IPEndPoint(IPAddress.Any, ZERO);
                        // Receive overwrites ipEndpoint with the sender's address and source port;
                        // the address becomes the device address.
                        byte[] byRawRespData = sUdpclient.Receive(ref ipEndpoint);

                        // convert raw data to Rpc Reply Packet
                        RpcReplyPacket sRpcReplyData = GetPacketFromBytes(byRawRespData);

                        // The port arrives big-endian; converting gives the host value, e.g. bytes
                        // 00 00 04 00 become 1024.
                        int iPort = IPAddress.NetworkToHostOrder((int)sRpcReplyData.port);

                        // Check for non zero port number in Rx data
                        // It means that the response is from LXI device
                        if (ZERO != iPort)
                        {
                            _ipep[i] = ipEndpoint;
                            // The reported port replaces the UDP source port, so the endpoint
                            // points at the service the portmapper named rather than at port 111.
                            _ipep[i].Port = iPort;
                            i++;
                        }
                    }
                    catch (Exception ec)
                    {
                        // A receive timeout lands here and is the normal end of the loop; the
                        // stack trace goes to the console.
                        Console.Write(ec.StackTrace);
                        break;
                    }
                }
                // With zero matches sIPEndPoint stays null, which is what the caller receives.
                if (0 < i)
                {
                    sIPEndPoint = new IPEndPoint[i];
                    for (int j = 0; j < i; j++)
                    {
                        sIPEndPoint[j] = _ipep[j];
                    }
                }
                sUdpclient.Close();

                // close the UDP client and return the list of LXI ip address and port.
                return sIPEndPoint;
            }
            catch (Exception es)
            {
                Console.Write(es.StackTrace);
                // Reached when binding, sending or setup fails; the client is closed only if it
                // was created.
                if (sUdpclient != null)
                    sUdpclient.Close();
                return null;
            }
        }
    }

}

namespace BKHandler
{
    /// <summary>
    /// Holds one error and any number of warnings. Storing data and showing it are separate calls,
    /// and showing never clears anything.
    /// </summary>
    public class ErrorHandler
    {
        public bool IsError = false;
        /// <summary>
        /// Only ShowErrorMessage checks this flag; ShowWarningMessage shows warnings regardless.
        /// </summary>
        public bool Show_Error_Message = true;
        public int ErrorCode = 0;
        public string ErrorMessage = "";
        public List<string> WarningMessage = new List<string>();

        public ErrorHandler()
        {
            IsError = false;
            ErrorMessage = "";
            ErrorCode = 0;
            WarningMessage = new List<string>();
        }

        /// <summary>
        /// Copies the error fields into a new warning list, so warnings added later to either
        /// object do not reach the other. Show_Error_Message is not copied and stays true.
        /// </summary>
        public ErrorHandler(ErrorHandler errorHandler)
        {
            IsError = errorHandler.IsError;
            ErrorCode = errorHandler.ErrorCode;
            ErrorMessage = errorHandler.ErrorMessage;
            WarningMessage = new List<string>();
            foreach (string warning in errorHandler.WarningMessage)
            {
                WarningMessage.Add(warning);
            }
        }

        /// <summary>
        /// Clears the error and all warnings; Show_Error_Message keeps its value.
        /// </summary>
        public void RemoveError()
        {
            IsError = false;
            ErrorMessage = "";
            ErrorCode = 0;
            WarningMessage = new List<string>();
        }

        public void SetWarningData(string warningData)
        {
            WarningMessage.Add(warningData);
        }

        /// <summary>
        /// Joins all warnings, each followed by CR LF, into one box titled "Warning"; an empty list
        /// shows nothing. The list is not cleared, so a second call shows the same text.
        /// </summary>
        public void ShowWarningMessage()
        {
            if (WarningMessage.Count == 0)
            {
                return;
            }
            string text = "";
            foreach (string warning in WarningMessage)
            {
                text = text + warning + "\r\n";
            }
            MessageBox.Show(text, "Warning");
        }

        /// <summary>
        /// Overwrites the current error and leaves warnings untouched. With isError false the code
        /// and message are stored, but ShowErrorMessage then shows nothing.
        /// </summary>
        public void SetErrorData(bool isError, int ErrorCode, string errorMessage)
        {
            IsError = isError;
            this.ErrorCode = ErrorCode;
            ErrorMessage = errorMessage;
        }

        /// <summary>
        /// Shows a box only when both Show_Error_Message and IsError are true. OnlyMessage shows
        /// just the text, and MessageAndCode puts "Error code: n" on its own line first; any other
        /// value shows nothing.
        /// </summary>
        public void ShowErrorMessage(ErrorMessageType mtype)
        {
            if (!Show_Error_Message)
            {
                return;
            }
            if (IsError)
            {
                switch (mtype)
                {
                    case ErrorMessageType.OnlyMessage:
                        MessageBox.Show(ErrorMessage);
                        break;
                    case ErrorMessageType.MessageAndCode:
                        MessageBox.Show("Error code: " + ErrorCode.ToString() + "\r\n" + ErrorMessage);
                        break;
                }
            }
        }
    }
}
