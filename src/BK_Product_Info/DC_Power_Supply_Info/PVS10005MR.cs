/*
 * Lower-power variant of PVS10005: only Max_OPP and Max_Power drop, to 3120.30 and 3000. IT6625S
 * inherits those values and the slew points of 1, since it derives from PVS10005MR rather than
 * IT6635S, and replaces only Brand and Model.
 */
namespace BK_Product_Info.DC_Power_Supply_Info
{// and PVS10011C and PVS10015M-2
    public class PVS10005MR : PVS10005
    {
        public PVS10005MR()
        {
            Max_OPP = 3120.30;
            Max_Power = 3000;
            Model = "PVS10005MR";
        }
    }

    public class IT6625S:PVS10005MR
    {
        public IT6625S()
        {
            Brand = "ZENRORIX";
            Model = "IT6625S";
        }
    }
}
