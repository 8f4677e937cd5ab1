/*
 * Cuts PVS60085's Max_Power to 3000 and Max_OPP to 3181.50 and keeps all other limits. IT6624S
 * inherits these values and renames only Brand and Model.
 */
namespace BK_Product_Info.DC_Power_Supply_Info
{//and PVS60046C and PVS60063M-2
    public class PVS60085MR : PVS60085
    {
        public PVS60085MR()
        {
            Max_OPP = 3181.50;
            Max_Power = 3000;
            Model = "PVS60085MR";
        }
    }

    public class IT6624S:PVS60085MR
    {
        public IT6624S()
        {
            Brand = "ZENRORIX";
            Model = "IT6624S";
        }
    }
}
