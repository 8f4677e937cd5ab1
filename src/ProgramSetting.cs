/*
 * Holds a stored program: an index, a repeat count, a next index and a list of values. Each value
 * has an order, an on time, and a voltage, slew rate and current for each of two outputs.
 */
using System.Collections.Generic;

namespace Program_Software
{
    public class ProgramSetting
    {
        public int Index { get; set; }
        public int Repeat { get; set; }
        public int NextIndex { get; set; }
        public List<ProgramValue> ValueList { get; set; }
    }

    public class ProgramValue
    {
        public int Order { get; set; }
        public double OnTime { get; set; }
        public double Volt1 { get; set; }
        public double SRV1 { get; set; }
        public double Curr1 { get; set; }
        public double Volt2 { get; set; }
        public double SRV2 { get; set; }
        public double Curr2 { get; set; }
    }
}
