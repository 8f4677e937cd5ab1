/*
 * Describes a product's channel count, rated voltages and currents, slew rate and two point
 * counts. Each Real value adds its Remainder to its Spec value, except voltage 1, which is
 * returned as is.
 */
namespace Program_Software
{
    public class Product
    {
        public string Name { get; set; }
        public string Model { get; set; }
        public int Channel { get; set; }
        public double SpecVolt1 { get; set; }
        public double SpecVolt2 { get; set; }
        public double SpecCurr1 { get; set; }
        public double SpecCurr2 { get; set; }
        public double Slewrate { get; set; }
        public double RemainderVolt2 { get; set; }
        public double RemainderCurr1 { get; set; }
        public double RemainderCurr2 { get; set; }
        public int VoltPoint { get; set; }
        public int CurrPoint { get; set; }

        public double RealVolt1 { get { return SpecVolt1; } }
        /// <summary>
        /// For example, SpecVolt2 30 with RemainderVolt2 2 gives 32.
        /// </summary>
        public double RealVolt2 { get { return SpecVolt2 + RemainderVolt2; } }
        public double RealCurr1 { get { return SpecCurr1 + RemainderCurr1; } }
        public double RealCurr2 { get { return SpecCurr2 + RemainderCurr2; } }
    }
}
