/*
 * Sets the three-channel 9140 limits on top of _914X: 0 to 32.32 V and 0.015 to 8.08 A, with OVP
 * and OCP maxima slightly above those ranges.
 */
namespace BK_Product_Info.DC_Power_Supply_Info
{
    public class _9140 : _914X
    {
        public _9140()
        {
            Model = "9140";
            Channel = 3;
            Max_Volt = 32.32;
            Min_Volt = 0;
            Max_Curr = 8.08;
            Min_Curr = 0.015;
            Max_OVP = 35.20;
            Min_OVP = 0;
            Max_OCP = 8.80;
            Min_OCP = 0.015;
            // Both OPP bounds are 0, so unlike the PVS models no nonzero power-protection range is
            // given.
            Max_OPP = 0;
            Min_OPP = 0;

            Max_Volt_SlewRate = 3200;
            Min_Volt_SlewRate = 0.001;
            Max_Curr_SlewRate = 800;
            Min_Curr_SlewRate = 1;

            Slew_Volt_Point = 3;
            Slew_Curr_Point = 0;

            Volt_Point = 3;
            Curr_Point = 3;
            OVP_Point = 3;
            OCP_Point = 3;

            List_Count = 10;
            List_Max_Repeat = 100000;
            List_Max_Time = 9999;

            // Delays range from 0 to 3600.0. The timer is split into hour 0–99, minute 0–59 and
            // second 0–59 fields, all doubles, so the longest timer is 99 h 59 min 59 s.
            Max_On_Delay = 3600.0;
            Min_On_Delay = 0.0;
            Max_Off_Delay = 3600.0;
            Min_Off_Delay = 0.0;

            Max_Timer_Hour = 99.0;
            Min_Timer_Hour = 0.0;
            Max_Timer_Minu = 59.0;
            Min_Timer_Minu = 0.0;
            Max_Timer_Sec = 59.0;
            Min_Timer_Sec = 0.0;
        }

    }
}
