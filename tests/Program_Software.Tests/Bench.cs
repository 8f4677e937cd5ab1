using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Instrument;

namespace Program_Software.Tests
{
    /// <summary>The instrument stand-in on 127.0.0.1 (5001 is GPIB address 1), and the serial bridge that puts it behind /dev/ttyUSB0.</summary>
    public sealed class Bench : IDisposable
    {
        /// <summary>
        /// socat makes this path a link to a pty, so the tests need socat and the right to create
        /// the link.
        /// </summary>
        public const string SerialPort = "/dev/ttyUSB0";
        public Supply Supply { get; }
        public Server Server => server;
        readonly Server server;
        Process socat;

        public Bench(string model, bool serial = true, int port = 5001)
        {
            Supply = new Supply(model, 10);
            server = new Server(port, Supply);
            server.Start();
            if (serial) Bridge();
        }

        /// <summary>socat ends when the port is closed: each connection over USB needs a new bridge.</summary>
        public void Bridge()
        {
            // Only one bridge runs at a time. A new one starts only after the previous socat has
            // exited.
            if (socat != null && !socat.HasExited) return;
            socat = Process.Start(new ProcessStartInfo("socat", $"pty,raw,echo=0,link={SerialPort} tcp:127.0.0.1:{server.Port}") { UseShellExecute = false });
            App.WaitUntil(() => File.Exists(SerialPort), 10, SerialPort);
            // Gives socat a moment once the link exists before the program opens it.
            Thread.Sleep(200);
        }

        public void Dispose()
        {
            // The test waits for the kill to finish so that a later Bench's socat does not overlap
            // this one.
            if (socat != null && !socat.HasExited) { socat.Kill(); socat.WaitForExit(); }
            server.Stop();
        }
    }
}
