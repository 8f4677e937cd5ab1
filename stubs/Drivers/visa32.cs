// Stand-in for NI-VISA's visa32 class. Sessions open "TCPIP0::host::port::SOCKET"
// resources over TCP and "ASRL<device path>::INSTR" resources over a serial port;
// viRead reads up to the termination character \n.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Net.Sockets;

/// <summary>
/// Manager and instrument sessions share one counter and one dictionary, and the manager's entry
/// holds null. Any handle given to viRead or viWrite must name a TCP client or serial port, or the
/// call gets VI_ERROR_INV_OBJECT.
/// </summary>
public static class visa32
{
    public const int VI_SUCCESS = 0;
    public const int VI_ERROR_INV_OBJECT = -1073807346;
    public const int VI_ERROR_RSRC_NFOUND = -1073807343;
    public const int VI_ERROR_TMO = -1073807339;
    public const int VI_ERROR_IO = -1073807298;
    public const int VI_ATTR_ASRL_BAUD = 0x3FFF0021;

    static readonly Dictionary<int, object> sessions = new Dictionary<int, object>();
    static int nextSession = 1;

    public static int viOpenDefaultRM(out int sesn)
    {
        lock (sessions) { sesn = nextSession++; sessions[sesn] = null; }
        return VI_SUCCESS;
    }

    /// <summary>
    /// The access mode and open timeout arguments are ignored, and reads always time out after a
    /// fixed 2000 ms.
    /// </summary>
    public static int viOpen(int sesn, string viDesc, int mode, int timeout, out int vi)
    {
        vi = 0;
        object link;
        try
        {
            string[] parts = viDesc.Split(new[] { "::" }, StringSplitOptions.None);
            if (parts[0].StartsWith("TCPIP") && parts.Length == 4 && parts[3] == "SOCKET")
            {
                var client = new TcpClient(parts[1], int.Parse(parts[2]));
                client.ReceiveTimeout = 2000;
                link = client;
            }
            else if (parts[0].StartsWith("ASRL") && parts.Length == 2 && parts[1] == "INSTR")
            {
                var port = new SerialPort(parts[0].Substring(4)) { ReadTimeout = 2000 };
                port.Open();
                link = port;
            }
            else
                return VI_ERROR_RSRC_NFOUND;
        }
        catch (Exception)
        {
            return VI_ERROR_RSRC_NFOUND;
        }
        lock (sessions) { vi = nextSession++; sessions[vi] = link; }
        return VI_SUCCESS;
    }

    public static int viSetAttribute(int vi, int attribute, int attrState)
    {
        var port = Find(vi) as SerialPort;
        // Only the serial baud rate can be set. Any other attribute, such as the timeout, returns
        // VI_ERROR_INV_OBJECT, whereas NI-VISA supports many more.
        if (port == null || attribute != VI_ATTR_ASRL_BAUD) return VI_ERROR_INV_OBJECT;
        port.BaudRate = attrState;
        return VI_SUCCESS;
    }

    public static int viWrite(int vi, byte[] buffer, int count, out int retCount)
    {
        retCount = 0;
        Stream stream = StreamOf(vi);
        if (stream == null) return VI_ERROR_INV_OBJECT;
        try { stream.Write(buffer, 0, count); }
        catch (Exception) { return VI_ERROR_IO; }
        retCount = count;
        return VI_SUCCESS;
    }

    public static int viRead(int vi, byte[] buffer, int count, out int retCount)
    {
        retCount = 0;
        Stream stream = StreamOf(vi);
        if (stream == null) return VI_ERROR_INV_OBJECT;
        try
        {
            while (retCount < count)
            {
                int b = stream.ReadByte();
                if (b < 0) return VI_ERROR_IO;
                buffer[retCount++] = (byte)b;
                if (b == '\n') break;
            }
        }
        catch (Exception)
        {
            return VI_ERROR_TMO;
        }
        return VI_SUCCESS;
    }

    public static int viClose(int vi)
    {
        object link;
        lock (sessions)
        {
            if (!sessions.TryGetValue(vi, out link)) return VI_ERROR_INV_OBJECT;
            sessions.Remove(vi);
        }
        (link as IDisposable)?.Dispose();
        return VI_SUCCESS;
    }

    static object Find(int vi)
    {
        lock (sessions) { object link; return sessions.TryGetValue(vi, out link) ? link : null; }
    }

    static Stream StreamOf(int vi)
    {
        object link = Find(vi);
        if (link is TcpClient) return ((TcpClient)link).GetStream();
        if (link is SerialPort) return ((SerialPort)link).BaseStream;
        return null;
    }
}
