/*
 * Defines three single-channel models whose constructors fill inherited identity and limit fields
 * with fixed numbers, so a new instance is ready to read with no further setup. Each sets Model to
 * its own class name. Brand, Series, Max_Power, OVP_Point, OCP_Point and the list-number fields
 * are not assigned here.
 */
using System;
using System.Collections.Generic;
using BK_Product_Info;

namespace BK_Product_Info.DC_Power_Supply_Info
{
    public class MR100020 : MR
    {
        public MR100020()
        {
            Model = "MR100020";
            Channel = 1;

            //Single Mode
            Max_Volt = 1020; Min_Volt = 0;
            Max_Curr = 20.400; Min_Curr = 0.00;

            // The protection maximums sit above the output maximums (1100 over 1020 V, 24 over
            // 20.4 A), so protection can be set beyond full-scale output.
            Max_OVP = 1100; Min_OVP = 5;
            Max_OCP = 24; Min_OCP = 0.05;
            Max_OPP = 5200; Min_OPP = 100;

            Max_Volt_SlewRate = 33.33; Min_Volt_SlewRate = 0.333;
            Max_Curr_SlewRate = 1000; Min_Curr_SlewRate = 7.5;

            Slew_Volt_Point = 3;
            Slew_Curr_Point = 1;

            Volt_Point = 1;
            Curr_Point = 3;

            //List Mode
            List_Count = 10;

            // The list-mode values, the OPP range and Max_Curr_SlewRate are identical across the
            // three models.
            List_Max_Repeat = 255;
            List_Max_Time = 6553.5;
        }
    }

    public class MR50040 : MR
    {
        public MR50040()
        {
            Model = "MR50040";
            Channel = 1;

            //Single Mode
            Max_Volt = 510; Min_Volt = 0;
            Max_Curr = 40.8; Min_Curr = 0;

            Max_OVP = 550; Min_OVP = 5;
            Max_OCP = 48; Min_OCP = 0.1;
            Max_OPP = 5200; Min_OPP = 100;

            // Slew ranges scale with the output ranges. Halving Max_Volt from 1020 to 510 halves
            // 33.33 to 16.67, and 255 gives 8.33. Doubling Max_Curr doubles Min_Curr_SlewRate from
            // 7.5 to 15 to 30.
            Max_Volt_SlewRate = 16.67; Min_Volt_SlewRate = 0.167;
            Max_Curr_SlewRate = 1000; Min_Curr_SlewRate = 15;

            Slew_Volt_Point = 3;
            Slew_Curr_Point = 1;

            Volt_Point = 2;
            Curr_Point = 3;

            //List Mode
            List_Count = 10;

            List_Max_Repeat = 255;
            List_Max_Time = 6553.5;
        }
    }

    public class MR25080 : MR
    {
        public MR25080()
        {
            Model = "MR25080";
            Channel = 1;
            
            //Single Mode
            Max_Volt = 255; Min_Volt = 0;
            Max_Curr = 81.6; Min_Curr = 0;

            Max_OVP = 275; Min_OVP = 5;
            Max_OCP = 96; Min_OCP = 0.1;
            Max_OPP = 5200; Min_OPP = 100;

            Max_Volt_SlewRate = 8.33; Min_Volt_SlewRate = 0.083;
            Max_Curr_SlewRate = 1000; Min_Curr_SlewRate = 30;

            Slew_Volt_Point = 3;
            Slew_Curr_Point = 1;

            Volt_Point = 2;
            Curr_Point = 3;

            //List Mode
            List_Count = 10;

            List_Max_Repeat = 255;
            List_Max_Time = 6553.5;
        }
    }
}
