/*
 * Fixes the ratings of one PVS model and a renamed variant. PVS10005 sets every voltage, current,
 * power, protection, slew and list value after the PVS constructor has set brand and series.
 * IT6635S runs afterward, replaces Brand and Model, and raises both slew point values from 1 to 2
 * while keeping every limit.
 */
namespace BK_Product_Info.DC_Power_Supply_Info
{
    public class PVS10005 : PVS
    {
        public PVS10005()
        {
            Model = "PVS10005";
            Channel = 1;
            Max_Volt = 1010;
            Min_Volt = 5;
            Max_Curr = 5.1;
            Min_Curr = 0.020;
            Max_Power = 5000;

            Max_OVP = 1100;
            Min_OVP = 5;
            Max_OCP = 5.1;
            Min_OCP = 0.050;
            Max_OPP = 5200.50;
            Min_OPP = 100;

            Max_Volt_SlewRate = 4;
            Min_Volt_SlewRate = 0.1;
            Max_Curr_SlewRate = 20;
            Min_Curr_SlewRate = 0.3;

            Slew_Volt_Point = 1;
            Slew_Curr_Point = 1;

            Volt_Point = 1;
            Curr_Point = 4;

            List_Count = 9;
            List_Max_Repeat = 99;
            List_Max_Time = 6000;
        }
    }

    /// <summary>
    /// PVS10005的itech型号
    /// </summary>
    public class IT6635S : PVS10005
    {
        public IT6635S()
        {
            Brand = "ZENRORIX";
            Model = "IT6635S";
            //slew没有这个是item
            Slew_Volt_Point = 2;
            Slew_Curr_Point = 2;
        }
    }
}
