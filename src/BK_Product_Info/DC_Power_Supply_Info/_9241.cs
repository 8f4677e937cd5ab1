/*
 * Gives the 9241 model its own ranges after the _924X constructor has set the series defaults and
 * SCPI objects. It keeps the 9240's channel count, list, delay and timer limits. It differs in
 * higher voltage and OVP maxima, lower current and OCP maxima, and slower slew-rate maxima.
 */
namespace BK_Product_Info.DC_Power_Supply_Info
{
    public class _9241 : _924X
    {
        public _9241()
        {
            Model = "9241";
            Channel = 3;

            Max_Volt = 60.6;         // 1.3.3
            Min_Volt = 0;            // 1.3.3
            Max_Curr = 5.05;         // 1.3.4
            Min_Curr = 0.015;        // 1.3.4
            Max_OVP = 66;            // 1.3.5
            Min_OVP = 0;             // 1.3.5
            Max_OCP = 6;             // 1.3.6
            Min_OCP = 0.015;         // 1.3.6
            // Zero OPP limits match the empty OPP command strings in SCPI_DCS_924X.
            Max_OPP = 0;
            Min_OPP = 0;
            Max_Volt_SlewRate = 3000;   // 1.3.9
            Min_Volt_SlewRate = 0.001;  // 1.3.9
            Max_Curr_SlewRate = 200;    // 1.3.10
            Min_Curr_SlewRate = 1;      // 1.3.10

            Slew_Volt_Point = 3;
            Slew_Curr_Point = 0;
            Volt_Point = 3;
            Curr_Point = 3;
            OVP_Point = 3;
            OCP_Point = 3;

            // List sizes, repeat and step time maxima are identical to the 9240 values.
            List_Count = 10;            // 915X
            Max_List_Num = 10;          // 1.11.1
            Min_List_Num = 1;           // 1.11.1
            List_Max_Repeat = 100000;   // 1.4.3.13  List_Step_Number最大值
            List_Max_Time = 9999;     // 1.4.3.14  List_Step_Time最大值

            Max_On_Delay = 3600;
            Min_On_Delay = 0;

            Max_Off_Delay = 3600;
            Min_Off_Delay = 0;

            Max_Timer_Hour = 99;
            Min_Timer_Hour = 0;
            Max_Timer_Minu = 59;
            Min_Timer_Minu = 0;
            Max_Timer_Sec = 59;
            Min_Timer_Sec = 0;
        }
    }
}
