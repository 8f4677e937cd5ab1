/*
 * Holds one timed setting: an index, a duration given as a value and a unit, and two voltage and
 * current pairs. Derived properties give the duration as text and in seconds, and the copy
 * constructor duplicates every stored field.
 */
namespace Program_Software
{
    public class OnlineTestSetting
    {
        public int Index { get; set; }
        public double TimeValue { get; set; }
        public string TimeUnit { get; set; }
        public double Volt1 { get; set; }
        public double Curr1 { get; set; }
        public double Volt2 { get; set; }
        public double Curr2 { get; set; }

        public string TimeIntegrate { get { return TimeValue.ToString() + TimeUnit; } }

        public double RunSeconde
        {
            get
            {
                // Any unit other than "hr" or "min", null included, counts as seconds; for
                // example, 1.5 with "hr" gives 5400.
                if (TimeUnit == "hr") return TimeValue * 3600;
                if (TimeUnit == "min") return TimeValue * 60;
                return TimeValue;
            }
        }

        public OnlineTestSetting()
        {
        }

        public OnlineTestSetting(OnlineTestSetting source)
        {
            Index = source.Index;
            TimeValue = source.TimeValue;
            TimeUnit = source.TimeUnit;
            Volt1 = source.Volt1;
            Curr1 = source.Curr1;
            Volt2 = source.Volt2;
            Curr2 = source.Curr2;
        }
    }
}
