/*
 * Exercises the communication classes and helpers directly: TCP, serial, CAN, VISA and LXI
 * discovery, StringUtil, ErrorHandler and each model's command tables. Form1 is not involved, and
 * an App is started only where a message box must be answered. Tests that only need TCP start the
 * Bench with serial: false, and they compare replies with Idn. Failures that a test provokes are
 * checked through the exception message or the ErrorHandler the class fills.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using BK_Product_Info.DC_Power_Supply_Info;
using BKHandler;
using LanveTra;
using Xunit;

namespace Program_Software.Tests
{
    public class LibraryTests
    {
        /// <summary>
        /// The reply keeps its "\r\n": every reader here is expected to return it as received.
        /// </summary>
        const string Idn = "SIM,9171,SN000001,1.00\r\n";

        [Fact]
        public void BKEthernetAndBKEthernet2ReadTheIdnAnswerOverTcp()
        {
            // a failed connect leaves the client ready to connect again
            var raw = new BKEthernet("127.0.0.1:5001");
            // No Bench is running yet, so nothing listens on 5001 and Open throws an exception
            // whose message starts with "Failure: ".
            Assert.StartsWith("Failure: ", Assert.Throws<Exception>(() => raw.Open()).Message);
            using (new Bench("9171", serial: false))
            {
                raw.Open();
                // BKEthernet is given the command with AddEndSign's terminator. BKEthernet2 below
                // gets the bare "*IDN?" and is still expected to receive the reply.
                raw.WriteString(StringUtil.AddEndSign("*IDN?"));
                Assert.Equal(Idn, raw.ReadString());
                raw.Close();

                var lines = new BKEthernet2("127.0.0.1:5001");
                lines.Open();
                lines.WriteString("*IDN?");
                Assert.Equal(Idn, lines.ReadString());
                Assert.False(lines.ErrorHandler1.IsError);
                // clearing an empty buffer gives the socket back its read timeout
                lines.Clear_Buffer();
                Assert.Equal(2000, lines.myTcpClient.socket.ReceiveTimeout);
                lines.Close();
            }
        }

        [Fact]
        public void BKEthernet2ReportsAPeerThatClosesBeforeTheTerminator()
        {
            // Port 0 lets the system pick a free port. The peer sends the single byte '1' with no
            // terminator and closes at once.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var lines = new BKEthernet2("127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
            lines.Open();
            using (var peer = listener.AcceptTcpClient())
                peer.GetStream().Write(new byte[] { (byte)'1' }, 0, 1);
            listener.Stop();
            string answer = "";
            // The read runs on its own thread and is given 5 seconds, so a read that never returns
            // fails the test instead of hanging it. Closing the socket then frees the thread.
            var read = new Thread(() => answer = lines.ReadString());
            read.Start();
            bool ended = read.Join(5000);
            if (!ended) lines.myTcpClient.socket.Close();
            Assert.True(ended, "the read ended");
            Assert.Null(answer);
            Assert.Equal("Socket has no data.", lines.ErrorHandler1.ErrorMessage);
        }

        [Fact]
        public void BKSerialPortReadsTheIdnAnswerAndOpensAgainAfterClose()
        {
            using (var bench = new Bench("9171"))
            {
                var port = new BKSerialPort(Bench.SerialPort, 57600);
                // Two rounds check that the port opens again after Close. The 500 ms pause and
                // Bridge give the second Open a fresh bridge, because the first one ends with the
                // close.
                for (int i = 0; i < 2; i++)
                {
                    port.Open();
                    port.WriteString(StringUtil.AddEndSign("*IDN?"));
                    Assert.Equal(Idn, port.ReadString());
                    port.Close();
                    Assert.False(port.IsOpen);
                    Thread.Sleep(500);
                    bench.Bridge();
                }
            }
        }

        [Fact]
        public void ClientSocketPutsAWrongAddressAndARefusedConnectionIntoTheErrorHandler()
        {
            var wrong = new ErrorHandler();
            // "127.0.0" has only three parts. Connect reports this in the ErrorHandler passed by
            // ref instead of throwing, and the message quotes the address.
            new ClientSocket().Connect("127.0.0", 5001, "\r\n", "\r\n", ref wrong);
            Assert.True(wrong.IsError);
            Assert.Equal("IP address wrong!(127.0.0)", wrong.ErrorMessage);

            // Nothing listens on 5999, so Open records the refusal, and later calls only return
            // without a reply.
            var refused = new BKEthernet2("127.0.0.1:5999");
            refused.Open();
            Assert.True(refused.ErrorHandler1.IsError);
            Assert.StartsWith("ConnectionRefused", refused.ErrorHandler1.ErrorMessage);
            // once in error, the socket does nothing more
            refused.WriteString("*IDN?");
            Assert.Null(refused.ReadString());
        }

        [Fact]
        public void BKCanBusTalksToTheIoNodeThroughTheUsbCanDriver()
        {
            // No Bench is started here. Order matters below: each DO write sets output 2 of node
            // 1, and the DO? that follows must read it back as ON or OFF.
            var can = new BKCANBUS("COM3", 500);
            can.Open();
            can.WriteString("*IDN?");
            Assert.Equal("USB-CAN-SIM,SN000001,1.00", can.ReadString());
            can.WriteString("MODEL?1");
            Assert.Equal("IO-NOD3", can.ReadString());
            can.WriteString("AD?1,2");
            Assert.Equal("300", can.ReadString());
            can.WriteString("DO 1,2,1");
            can.WriteString("DO?1,2");
            Assert.Equal("ON", can.ReadString());
            can.WriteString("DO 1,2,0");
            can.WriteString("DO?1,2");
            Assert.Equal("OFF", can.ReadString());
            // no node answers at id 5
            can.WriteString("MODEL?5");
            Assert.Equal("Fail: CAN_RxBufEmpty", can.ReadString());
            can.Close();
        }

        [Fact]
        public void BKVisaRoundTripsTheIdnQueryOnASocketResource()
        {
            using (new Bench("9171", serial: false))
            {
                // A raw socket resource on the Bench's port. Unlike BKEthernet2, the terminator
                // "\n" is written by the test.
                var visa = new BKVISA("TCPIP0::127.0.0.1::5001::SOCKET");
                visa.Open();
                visa.WriteString("*IDN?\n");
                Assert.Equal(Idn, visa.ReadString());
                visa.Close();

                var missing = new BKVISA("TCPIP0::127.0.0.1::5999::SOCKET");
                Assert.Equal("VISA Error: Open fail.", Assert.Throws<Exception>(() => missing.Open()).Message);
            }
        }

        [Fact]
        public void GetLxisListsTheInstrumentThatAnswersThePortmapRequest()
        {
            using (var bench = new Bench("9171", serial: false))
            {
                // The static DiscoveryAddress is put back to Broadcast in finally, so later tests
                // in this serial run search as before even if an assert fails.
                bench.Server.AnswerPortmap();
                try
                {
                    // a discovery that cannot send closes its client: its port is free even to a bind that does not share it
                    BKLXI.DiscoveryAddress = IPAddress.IPv6Loopback;
                    // An IPv6 target cannot be reached from the IPv4 discovery, so GetLXIs returns
                    // null. Binding 9757 without ReuseAddress then succeeds only if that failed
                    // discovery released the port.
                    Assert.Null(BKLXI.GetLXIs());
                    using (var probe = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
                    {
                        probe.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, false);
                        probe.Bind(new IPEndPoint(IPAddress.Any, 9757));
                    }
                    BKLXI.DiscoveryAddress = IPAddress.Loopback;
                    var found = BKLXI.GetLXIs();
                    Assert.Equal(new[] { new IPEndPoint(IPAddress.Loopback, 5001) }, found);
                }
                finally
                {
                    BKLXI.DiscoveryAddress = IPAddress.Broadcast;
                }
            }
        }

        [Fact]
        public void StringUtilEndsCommandsAndConvertsNumbersBetweenCultures()
        {
            // AddEndSign appends "\r\n". DE turns the decimal point into a comma, and US turns it
            // back. In the arrays, "1.5,1.5,2" splits on its commas into three items, each
            // converted: "1,5", "1,5" and "2".
            Assert.Equal("VOLT?\r\n", StringUtil.AddEndSign("VOLT?"));
            Assert.Equal("1,5", StringUtil.ConvertCultureNumber("1.5", StringUtil.CultureType.DE));
            Assert.Equal("1.5", StringUtil.ConvertCultureNumber("1,5", StringUtil.CultureType.US));
            Assert.Equal(new[] { "1,5", "1,5", "2" }, StringUtil.ConvertCultureNumberArray("1.5,1.5,2", StringUtil.CultureType.DE));
            Assert.Equal(new[] { "1.5", "2" }, StringUtil.ConvertCultureNumberArray("1.5,2", StringUtil.CultureType.US));
        }

        [Fact]
        public void ErrorHandlerKeepsCopiesClearsAndShowsItsMessages()
        {
            var handler = new ErrorHandler();
            handler.SetErrorData(true, 7, "boom");
            handler.SetWarningData("w1");
            // The copy is taken after w1 but before w2. It keeps IsError true and the single
            // warning w1, while RemoveError empties the original's error and warnings.
            var copy = new ErrorHandler(handler);
            handler.SetWarningData("w2");
            handler.RemoveError();
            Assert.False(handler.IsError);
            Assert.Empty(handler.WarningMessage);
            Assert.True(copy.IsError);
            Assert.Equal(new[] { "w1" }, copy.WarningMessage);

            using (var app = new App())
            {
                // Post is used because the box is modal. Answer presses OK and returns its text;
                // with MessageAndCode, code 7 and "boom" give "Error code: 7\r\nboom".
                app.Post(() => copy.ShowErrorMessage(ErrorMessageType.OnlyMessage));
                Assert.Equal("boom", app.Answer());
                app.Post(() => copy.ShowErrorMessage(ErrorMessageType.MessageAndCode));
                Assert.Equal("Error code: 7\r\nboom", app.Answer());
                copy.SetWarningData("w2");
                // Warnings are joined with "\r\n" after each one, so w1 and w2 give
                // "w1\r\nw2\r\n".
                app.Post(() => copy.ShowWarningMessage());
                Assert.Equal("w1\r\nw2\r\n", app.Answer());
                // shown only while there is an error and showing is on
                copy.Show_Error_Message = false;
                // Run, not Post: a box here would block Invoke and hang the test, so returning
                // shows that nothing was displayed. handler has no error after RemoveError, so its
                // call shows nothing either.
                app.Run(() => copy.ShowErrorMessage(ErrorMessageType.OnlyMessage));
                handler.ShowErrorMessage(ErrorMessageType.OnlyMessage);
            }
        }

        /// <summary>
        /// Each row holds a model, a command name, the SCPI text expected for it, and a name that
        /// must come later in the listing than that command.
        /// </summary>
        public static IEnumerable<object[]> Models()
        {
            yield return new object[] { new MR100020(), "Get Output Volt", "MEAS:VOLT?", "Get TCPIP Mode" };
            yield return new object[] { new IT6635S(), "Get Output Volt", "MEAS:VOLT?", "Get GPIB Address" };
            yield return new object[] { new _9140(), "Get Output Volt", "MEAS:VOLT?", "Idn" };
            yield return new object[] { new _9241(), "Get Output Volt", "MEAS:VOLT?", "Idn" };
        }

        [Theory]
        [MemberData(nameof(Models))]
        public void DisplayAllCommandListsTheNonEmptyCommandsOfAModelsTables(object model, string name, string scpi, string fromLaterTable)
        {
            // Display_All_Command fills its two out parameters, names and SCPI texts, through the
            // args array. Entries are paired by index, so both lists must be the same length,
            // unique in name and free of empty SCPI.
            var args = new object[2];
            model.GetType().GetMethod("Display_All_Command").Invoke(model, args);
            var names = (List<string>)args[0];
            var scpis = (List<string>)args[1];
            Assert.Equal(names.Count, scpis.Count);
            Assert.DoesNotContain("", scpis);
            Assert.Equal(scpi, scpis[names.IndexOf(name)]);
            Assert.True(names.IndexOf(fromLaterTable) > names.IndexOf(name));
            Assert.Equal(names.Count, names.Distinct().Count());
            // a setter ends in the space before its value, and no header has an empty level
            Assert.All(scpis.Where((s, i) => names[i].StartsWith("Set ")), s => Assert.EndsWith(" ", s));
            Assert.DoesNotContain(scpis, s => s.Contains("::"));
        }
    }
}
