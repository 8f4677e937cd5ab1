/*
 * Sets the PVS60085 ratings on top of the PVS command tables: 5 to 606 V, 0.034 to 8.585 A and
 * 5000 W. The upper protection bounds sit above the output maxima, for example OVP 660 over 606 V.
 * IT6634S runs after this constructor, keeps every limit and replaces only Brand and Model.
 */
namespace BK_Product_Info.DC_Power_Supply_Info
{
   public class PVS60085 : PVS
    {
        public PVS60085()
        {
            Model = "PVS60085";
            Channel = 1;
            Max_Volt = 606;
            Min_Volt = 5;
            Max_Curr = 8.585;
            Min_Curr = 0.034;
            Max_Power = 5000;

            Max_OVP = 660;
            Min_OVP = 5;
            Max_OCP = 8.670;
            Min_OCP = 0.050;
            Max_OPP = 5302.50;
            Min_OPP = 100;

            Max_Volt_SlewRate = 6;
            Min_Volt_SlewRate = 0.1;
            Max_Curr_SlewRate = 85;
            Min_Curr_SlewRate = 0.3;

            Slew_Volt_Point = 2;
            Slew_Curr_Point = 2;

            Volt_Point = 2;
            Curr_Point = 4;

            List_Count = 9;
            List_Max_Repeat = 99;
            List_Max_Time = 6000;
        }
    }

    public class IT6634S : PVS60085
    {
        public IT6634S()
        {
            Brand = "ZENRORIX";
            Model = "IT6634S";
        }
    }
}
