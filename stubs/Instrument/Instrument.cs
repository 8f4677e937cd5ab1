// Stand-in for a DR-series / 9170-9180 DC power supply (the device is not part of this repository).
// A TCP server on 127.0.0.1 playing one supply for several clients over one shared state:
//   mono Instrument.exe [port=5001] [model=9171] [load ohms=10]
// It also answers a VXI-11 portmap GETPORT on UDP 127.0.0.1:111 with its port, as an LXI instrument does.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Instrument
{
    public class Step
    {
        public double Volt, VoltSR, Curr, Volt2, Volt2SR, Curr2, OnTime;
    }

    public class StoredProgram
    {
        public int Repeat, Next;
        public List<Step> Steps = new List<Step>();
    }

    public class Supply
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public readonly string Model;
        public readonly double LoadOhms;
        public readonly double[] VSet = new double[2], ISet = new double[2];
        public readonly bool[] Output = new bool[2];
        public bool HighRange = true;
        public int Average = 1, Channel = 1;
        public readonly StoredProgram[] Programs = Enumerable.Range(0, 10).Select(i => new StoredProgram()).ToArray();
        public int ProgramIndex = 1, StepIndex = 1;
        DateTime runUntil = DateTime.MinValue;

        public Supply(string model, double loadOhms)
        {
            Model = model;
            LoadOhms = loadOhms;
        }

        StoredProgram Program => Programs[ProgramIndex - 1];
        Step CurrentStep => Program.Steps[StepIndex - 1];

        /// <summary>Runs one line of commands split by ';' and returns their answers joined by ';' (null: no answer).</summary>
        public string Execute(string line)
        {
            var answers = new List<string>();
            lock (this)
            {
                foreach (string part in line.Split(';'))
                {
                    string command = part.Trim();
                    if (command.Length == 0) continue;
                    string answer;
                    try { answer = Run(command); }
                    catch (Exception) { answer = command.Contains("?") ? "ERR: bad query " + command : null; }
                    if (answer != null) answers.Add(answer);
                }
            }
            return answers.Count == 0 ? null : string.Join(";", answers);
        }

        string Run(string command)
        {
            string[] words = command.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            string head = words[0].ToUpperInvariant();
            string arg = words.Length > 1 ? words[1].Trim() : string.Empty;
            Func<double> number = () => double.Parse(arg, Inv);
            Func<bool> on = () => arg.ToUpperInvariant() == "ON" || arg == "1";

            switch (head)
            {
                case "*IDN?": return "SIM," + Model + ",SN000001,1.00";
                case "VSET1": VSet[0] = number(); return null;
                case "ISET1": ISet[0] = number(); return null;
                case "VSET2": VSet[1] = number(); return null;
                case "ISET2": ISet[1] = number(); return null;
                case "VOLT?": return F(VSet[0]);
                case "CURR?": return F(ISet[0]);
                case "VOLT2?": return F(VSet[1]);
                case "CURR2?": return F(ISet[1]);
                case "OUT1": Output[0] = on(); return null;
                case "OUT2": Output[1] = on(); return null;
                case "OUT:ALL": Output[0] = Output[1] = on(); return null;
                case "VOUT1?": return F(Measure(0, true));
                case "IOUT1?": return F(Measure(0, false));
                case "VOUT2?": return F(Measure(1, true));
                case "IOUT2?": return F(Measure(1, false));
                case "RANG": HighRange = on(); return null;
                case "RANG?": return HighRange ? "HIGH" : "LOW";
                case "SYS:AVE": Average = (int)number(); return null;
                case "SYS:AVE?": return Average.ToString(Inv);
                case "CHANNEL": Channel = (int)number(); return null;
                case "TRACK":
                case "OUTM":
                    return null;
                case "PROG": ProgramIndex = Range((int)number(), 1, 10); return null;
                case "PROG:CLE:ALL": foreach (var p in Programs) { p.Steps.Clear(); p.Repeat = p.Next = 0; } return null;
                case "PROG:REP": Program.Repeat = (int)number(); return null;
                case "PROG:REP?": return Program.Repeat.ToString(Inv);
                case "PROG:NEXT": Program.Next = (int)number(); return null;
                case "PROG:NEXT?": return Program.Next.ToString(Inv);
                case "PROG:TOTA":
                    int total = Range((int)number(), 0, 150);
                    while (Program.Steps.Count < total) Program.Steps.Add(new Step());
                    Program.Steps.RemoveRange(total, Program.Steps.Count - total);
                    return null;
                case "PROG:TOTA?": return Program.Steps.Count.ToString(Inv);
                case "PROG:STEP": StepIndex = Range((int)number(), 1, Program.Steps.Count); return null;
                case "PROG:STEP:VOLT": CurrentStep.Volt = number(); return null;
                case "PROG:STEP:VOLT?": return F(CurrentStep.Volt);
                case "PROG:STEP:VOLT:SR": CurrentStep.VoltSR = number(); return null;
                case "PROG:STEP:VOLT:SR?": return F(CurrentStep.VoltSR);
                case "PROG:STEP:CURR": CurrentStep.Curr = number(); return null;
                case "PROG:STEP:CURR?": return F(CurrentStep.Curr);
                case "PROG:STEP:VOLT2": CurrentStep.Volt2 = number(); return null;
                case "PROG:STEP:VOLT2?": return F(CurrentStep.Volt2);
                case "PROG:STEP:VOLT2:SR": CurrentStep.Volt2SR = number(); return null;
                case "PROG:STEP:VOLT2:SR?": return F(CurrentStep.Volt2SR);
                case "PROG:STEP:CURR2": CurrentStep.Curr2 = number(); return null;
                case "PROG:STEP:CURR2?": return F(CurrentStep.Curr2);
                case "PROG:STEP:ONT": CurrentStep.OnTime = number(); return null;
                case "PROG:STEP:ONT?": return F(CurrentStep.OnTime);
                case "PROG:SAV": return null;
                case "PROG:RUN":
                    runUntil = on() ? DateTime.Now.AddSeconds(Program.Steps.Sum(s => s.OnTime) * Math.Max(1, Program.Repeat)) : DateTime.MinValue;
                    return null;
                case "PROG:RUN?": return DateTime.Now < runUntil ? "ON" : "OFF";
            }
            if (command.Contains("?")) return "ERR: unknown query " + command;
            Console.Error.WriteLine("ignored: " + command);
            return null;
        }

        /// <summary>The output into the resistive load: constant voltage until the set current limits it.</summary>
        double Measure(int channel, bool volt)
        {
            if (!Output[channel]) return 0;
            double current = Math.Min(VSet[channel] / LoadOhms, ISet[channel]);
            return volt ? current * LoadOhms : current;
        }

        static int Range(int value, int min, int max)
        {
            if (value < min || value > max) throw new ArgumentOutOfRangeException();
            return value;
        }

        static string F(double value) => value.ToString("0.0000", Inv);
    }

    public class Server
    {
        readonly Supply supply;
        readonly TcpListener listener;
        UdpClient portmap;

        public Server(int port, Supply supply)
        {
            this.supply = supply;
            listener = new TcpListener(IPAddress.Loopback, port);
        }

        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        public void Start()
        {
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient client;
                    try { client = listener.AcceptTcpClient(); }
                    catch (Exception) { return; }
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Stop();
            portmap?.Close();
        }

        void Serve(TcpClient client)
        {
            using (client)
            using (var reader = new StreamReader(client.GetStream(), Encoding.ASCII))
            {
                var stream = client.GetStream();
                try
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        string answer = supply.Execute(line);
                        if (answer == null) continue;
                        byte[] bytes = Encoding.ASCII.GetBytes(answer + "\r\n");
                        stream.Write(bytes, 0, bytes.Length);
                    }
                }
                catch (IOException) { }
            }
        }

        /// <summary>Answers a portmap GETPORT for VXI-11 (program 395183) on UDP 127.0.0.1:111 with this server's port.</summary>
        public void AnswerPortmap()
        {
            var udp = portmap = new UdpClient(new IPEndPoint(IPAddress.Loopback, 111));
            new Thread(() =>
            {
                while (true)
                {
                    var from = new IPEndPoint(IPAddress.Any, 0);
                    byte[] call;
                    try { call = udp.Receive(ref from); }
                    catch (Exception) { return; }
                    // Only the program number at byte 40 is checked, which assumes a 40-byte call
                    // header with empty credentials and verifier; the procedure and the portmap
                    // program at byte 12 are ignored. A call for any other program gets no reply,
                    // unlike a portmapper under ONC RPC, which answers GETPORT for an unregistered
                    // program with port 0.
                    if (call.Length < 56 || Word(call, 40) != 395183) continue;
                    var reply = new byte[28];
                    Array.Copy(call, reply, 4);                       // xid
                    PutWord(reply, 4, 1);                             // REPLY; accepted, AUTH_NULL, SUCCESS stay 0
                    // The reply always carries this server's TCP port, whatever version and
                    // protocol the call named, unlike a portmapper, which looks up the mapping for
                    // that program, version and protocol.
                    PutWord(reply, 24, (uint)Port);
                    udp.Send(reply, reply.Length, from);
                }
            }) { IsBackground = true }.Start();
        }

        static uint Word(byte[] b, int i) => (uint)(b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3]);
        static void PutWord(byte[] b, int i, uint v) { b[i] = (byte)(v >> 24); b[i + 1] = (byte)(v >> 16); b[i + 2] = (byte)(v >> 8); b[i + 3] = (byte)v; }

        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 5001;
            string model = args.Length > 1 ? args[1] : "9171";
            double load = args.Length > 2 ? double.Parse(args[2], CultureInfo.InvariantCulture) : 10;
            var server = new Server(port, new Supply(model, load));
            server.Start();
            try { server.AnswerPortmap(); }
            catch (SocketException ex) { Console.Error.WriteLine("portmap not answered: " + ex.Message); }
            Console.WriteLine("Instrument stand-in: model {0} on 127.0.0.1:{1}, load {2} ohm", model, port, load);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
