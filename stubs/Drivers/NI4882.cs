// Stand-in for NationalInstruments.NI4882 (the NI-488.2 GPIB driver).
// It does the bus's work over loopback: primary address A on board 0 is the instrument
// listening on 127.0.0.1, port 5000 + A. Like the bus, it reaches the device at the first
// read or write, not when the Device is made.
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace NationalInstruments.NI4882
{
    /// <summary>
    /// Each Device keeps one TCP connection, opened on first use. Its receive timeout is reset from
    /// IOTimeout before every read or write.
    /// </summary>
    public enum TimeoutValue
    {
        None, T10us, T30us, T100us, T300us, T1ms, T3ms, T10ms, T30ms, T100ms,
        T300ms, T1s, T3s, T10s, T30s, T100s, T300s, T1000s
    }

    public class Device : IDisposable
    {
        static readonly double[] Milliseconds =
        {
            0, 0.01, 0.03, 0.1, 0.3, 1, 3, 10, 30, 100,
            300, 1000, 3000, 10000, 30000, 100000, 300000, 1000000
        };

        readonly int port;
        TcpClient client;
        StreamReader reader;

        public Device(int boardNumber, byte primaryAddress)
        {
            port = 5000 + primaryAddress;
            IOTimeout = TimeoutValue.T10s;
        }

        public TimeoutValue IOTimeout { get; set; }

        TcpClient Bus()
        {
            if (client == null)
            {
                try { client = new TcpClient("127.0.0.1", port); }
                catch (SocketException) { throw new InvalidOperationException("No listener at the GPIB address (port " + port + ")."); }
                reader = new StreamReader(client.GetStream(), Encoding.ASCII);
            }
            client.ReceiveTimeout = IOTimeout == TimeoutValue.None ? 0 : (int)Math.Max(1, Milliseconds[(int)IOTimeout]);
            return client;
        }

        public void Write(string data)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(data);
            Bus().GetStream().Write(bytes, 0, bytes.Length);
        }

        public string ReadString()
        {
            string line;
            try
            {
                Bus();
                line = reader.ReadLine();
            }
            catch (IOException)
            {
                // Failures surface here as InvalidOperationException, not as the real driver's
                // GpibException.
                throw new InvalidOperationException("GPIB read timed out (" + IOTimeout + ").");
            }
            if (line == null)
                throw new InvalidOperationException("GPIB device closed the bus.");
            return line + "\r\n";
        }

        public byte[] ReadByteArray()
        {
            return Encoding.ASCII.GetBytes(ReadString());
        }

        public void Dispose()
        {
            client?.Close();
        }
    }
}
