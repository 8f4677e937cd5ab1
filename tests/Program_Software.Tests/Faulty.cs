/*
 * Wraps the ICommunication that Form1 holds in its icom field. A test can then make one command's
 * write throw, or make the reply read after it come back as "#\r\n", while every other call passes
 * straight through. Install swaps the field on the UI thread and returns the wrapper, whose public
 * Command can be changed afterwards.
 */
using System;
using System.Reflection;
using LanveTra;

namespace Program_Software.Tests
{
    /// <summary>The program's connection with one command gone wrong: its write fails, or its answer is not a number.</summary>
    public sealed class Faulty : ICommunication
    {
        readonly ICommunication inner;
        readonly bool failWrite;
        bool hit;

        public string Command;

        Faulty(ICommunication inner, string command, bool failWrite)
        {
            this.inner = inner;
            Command = command;
            this.failWrite = failWrite;
        }

        /// <summary>Puts itself between Form1 and the connection it holds.</summary>
        public static Faulty Install(App app, string command, bool failWrite)
        {
            var field = typeof(Form1).GetField("icom", BindingFlags.NonPublic | BindingFlags.Instance);
            return app.Run(() =>
            {
                var faulty = new Faulty((ICommunication)field.GetValue(app.Form), command, failWrite);
                field.SetValue(app.Form, faulty);
                return faulty;
            });
        }

        public void WriteString(string data)
        {
            // hit is recomputed on every write, so only the read that follows a matching write is
            // replaced. Trim drops the line ending, so "VOLT?\r\n" matches a Command of "VOLT?".
            hit = data.Trim() == Command;
            if (hit && failWrite) throw new Exception("Failure: the write of " + Command + " failed.");
            inner.WriteString(data);
        }

        public string ReadString()
        {
            // The wrapped connection's reply is still read and then dropped, so its buffer stays
            // in step with the commands sent.
            string answer = inner.ReadString();
            return hit ? "#\r\n" : answer;
        }

        public void Open() => inner.Open();
        public void Close() => inner.Close();
        public void WriteBytes(byte[] data) => inner.WriteBytes(data);
        public void WriteBytes(byte[] data, int offset, int length) => inner.WriteBytes(data, offset, length);
        public byte[] ReadBytes() => inner.ReadBytes();
        public void Clear_Buffer() => inner.Clear_Buffer();
    }
}
