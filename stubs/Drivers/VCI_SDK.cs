// Stand-in for VCI_CAN_DotNET.VCI_SDK (the ICP DAS USB-CAN driver).
// An in-process CAN bus that holds one simulated I/O node (node id 1): it answers
// GetIDN with RetIDN, GetAD with RetAD and GetDO with the DO state SetDO stored.
using System;
using System.Collections.Generic;
using System.Text;

namespace VCI_CAN_DotNET
{
    /// <summary>
    /// Every method works on static state behind one lock: the set of open CAN numbers, one receive
    /// queue that all open ports share, and a 256-entry DO table indexed by the first data byte.
    /// Sends to node 1 queue replies that VCI_RecvCANMsg_NoStruct then dequeues in order.
    /// </summary>
    public static class VCI_SDK
    {
        const int NoError = 0, PortNotExist = 3, PortNotOpen = 5, RxBufEmpty = 14;
        const uint NodeId = 1;
        const int GetIDN = 1, RetIDN = 2, GetAD = 3, RetAD = 4, SetDO = 5, GetDO = 6;

        static readonly HashSet<byte> openPorts = new HashSet<byte>();
        static readonly Queue<KeyValuePair<uint, byte[]>> rxBuffer = new Queue<KeyValuePair<uint, byte[]>>();
        static readonly byte[] doState = new byte[256];
        static readonly object sync = new object();

        public static int VCI_Set_MOD_Ex(byte[] initConfig)
        {
            return NoError;
        }

        public static int VCI_OpenCAN_NoStruct(byte devPort, byte canNo, uint can1Baud, uint can2Baud)
        {
            if (devPort == 0) return PortNotExist;
            lock (sync) openPorts.Add(canNo);
            return NoError;
        }

        public static int VCI_CloseCAN(byte devPort)
        {
            lock (sync) { openPorts.Clear(); rxBuffer.Clear(); }
            return NoError;
        }

        public static int VCI_Clr_RxMsgBuf(byte canNo)
        {
            lock (sync)
            {
                if (!openPorts.Contains(canNo)) return PortNotOpen;
                rxBuffer.Clear();
            }
            return NoError;
        }

        public static int VCI_Get_MODInfo_NoStruct(char[] modName, char[] modSN, char[] modVer)
        {
            "USB-CAN-SIM".CopyTo(0, modName, 0, 11);
            "SN000001".CopyTo(0, modSN, 0, 8);
            "1.00".CopyTo(0, modVer, 0, 4);
            return NoError;
        }

        public static int VCI_SendCANMsg_NoStruct(byte canNo, byte mode, byte rtr, byte dataLength, uint id, byte[] data)
        {
            lock (sync)
            {
                if (!openPorts.Contains(canNo)) return PortNotOpen;
                if (id >> 18 != NodeId) return NoError; // nobody on the bus at that id
                uint reply = NodeId << 18;
                switch ((int)(id & 0x3FFFF))
                {
                    case GetIDN:
                        byte[] idn = new byte[8];
                        Encoding.ASCII.GetBytes("IO-NOD").CopyTo(idn, 0);
                        idn[6] = 3;
                        rxBuffer.Enqueue(new KeyValuePair<uint, byte[]>(reply + RetIDN, idn));
                        break;
                    case GetAD:
                        // a 16-bit reading that follows the channel: the node's inputs are tied to 100 counts per channel
                        uint reading = (uint)(data[0] + 1) * 100;
                        rxBuffer.Enqueue(new KeyValuePair<uint, byte[]>(reply + RetAD, BitConverter.GetBytes(reading)));
                        break;
                    case SetDO:
                        doState[data[0]] = data[1];
                        break;
                    case GetDO:
                        rxBuffer.Enqueue(new KeyValuePair<uint, byte[]>(reply + GetDO, new byte[] { doState[data[0]] }));
                        break;
                }
            }
            return NoError;
        }

        public static int VCI_RecvCANMsg_NoStruct(byte canNo, ref byte info, ref byte sendType, ref byte remoteFlag,
            ref uint id, ref uint timestamp, ref uint dataLength, byte[] data)
        {
            lock (sync)
            {
                if (!openPorts.Contains(canNo)) return PortNotOpen;
                if (rxBuffer.Count == 0) return RxBufEmpty;
                var msg = rxBuffer.Dequeue();
                id = msg.Key;
                dataLength = (uint)msg.Value.Length;
                timestamp = (uint)Environment.TickCount;
                Array.Copy(msg.Value, data, Math.Min(data.Length, msg.Value.Length));
            }
            return NoError;
        }
    }
}
