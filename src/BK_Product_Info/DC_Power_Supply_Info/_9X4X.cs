/*
 * Adds on/off delay and timer range fields to DC_Source for model subclasses.
 */
namespace BK_Product_Info.DC_Power_Supply_Info
{
    public class _9X4X : DC_Source
    {
        /// <summary>
        /// Fields stay zero until a model subclass constructor assigns them.
        /// </summary>
        public _9X4X()
        {

        }

        // 在 914X _924X _934X _994X 才會用到
        public double Max_On_Delay;
        public double Min_On_Delay;

        public double Max_Off_Delay;
        public double Min_Off_Delay;

        public double Max_Timer_Hour;
        public double Min_Timer_Hour;
        public double Max_Timer_Minu;
        public double Min_Timer_Minu;
        public double Max_Timer_Sec;
        public double Min_Timer_Sec;
    }
}
