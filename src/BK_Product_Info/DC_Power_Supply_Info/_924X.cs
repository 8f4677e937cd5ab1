using System.Collections.Generic;

namespace BK_Product_Info.DC_Power_Supply_Info
{
    /// <summary>
    /// One 924 series supply. It has the same layout as _914X, with its own Max_Power and its own
    /// DC command table.
    /// </summary>
    public class _924X :_9X4X
    {
        /// <summary>
        /// As in _914X, the field shares its type's name, and new SCPI_Common() in the constructor
        /// still means the type.
        /// </summary>
        public SCPI_Common SCPI_Common; // 1.4.1.924x#include SYSTEM...Subsystem.
        /// <summary>
        /// Its members override SCPI_DCS, so the 924 strings are returned even when this object is
        /// held as the base type.
        /// </summary>
        public SCPI_DCS_924X SCPI_DCS; //  1.4.2.924x#include DC subsystem
        public _924X()
        {
            Brand = "EVRILIX Precision";
            Series = "924";

            // 120 for this series, against 100 for the 914.
            Max_Power = 120;

            // Both tables exist before any method runs. Display_All_Command relies on them staying
            // non-null.
            SCPI_Common = new SCPI_Common();
            SCPI_DCS = new SCPI_DCS_924X();
        }

        /// <summary>
        /// Fills parallel lists, with names[i] describing sCPIs[i]. DC entries go first, then the
        /// common ones. Example: 4 DC entries and 2 common ones give 6 in each list, with the
        /// common entries at indexes 4 and 5.
        /// </summary>
        public void Display_All_Command(out List<string> names, out List<string> sCPIs)
        {
            // Replaced on every call, never appended to.
            names = new List<string>();
            sCPIs = new List<string>();

            List<string> m_names, m_sCPIs;
            // Each call returns names and commands together, which keeps them paired by index.
            Globel_Variable_SCPI.Get_Obj_All_Properties(SCPI_DCS, out m_names, out m_sCPIs);

            List<string> s_names, s_sCPIs;
            Globel_Variable_SCPI.Get_Obj_All_Properties(SCPI_Common, out s_names, out s_sCPIs);


            // AddRange throws if either call returns a null list.
            names.AddRange(m_names);
            names.AddRange(s_names);

            // Must follow the same order as the names above, or the indexes stop matching.
            sCPIs.AddRange(m_sCPIs);
            sCPIs.AddRange(s_sCPIs);
        }

        /// <summary>
        /// Every string matches SCPI_DCS_914X entry for entry, but they are separate classes, so
        /// editing one leaves the other unchanged. Setters end in a space for the value ("CURR " +
        /// "2" gives "CURR 2"), queries end in '?', and an empty string means no command is defined
        /// for this series.
        /// </summary>
        public class SCPI_DCS_924X : SCPI_DCS
        {
            //1.4.2.924x#include DC subsystem.
           
            /// <summary>
            /// Measure the voltage output by channel parameter.
            /// </summary>
            public override string Get_Output_Volt { get { return "MEAS:VOLT?"; } }
            /// <summary>
            /// Measure voltage output current by channel parameter.
            /// </summary>
            public override string Get_Output_Curr { get { return "MEAS:CURR?"; } }
            /// <summary>
            /// Measure voltage output power by channel parameter.
            /// </summary>
            public override string Get_Output_Pow { get { return ""; } }
            /// <summary>
            /// Set voltage by channel parameter.
            /// </summary>
            public override string Set_Volt { get { return "VOLT "; } }
            /// <summary>
            /// Query the voltage setting value, 
            /// the command does not measure the actual power supply voltage.
            /// Set_Volt
            /// </summary>
            public override string Get_Volt_Setting { get { return "VOLT?"; } }
            /// <summary>
            /// Set current by channel parameter.
            /// </summary>
            public override string Set_Curr { get { return "CURR "; } }
            /// <summary>
            /// Query current setting, 
            /// the command does not measure the actual power supply current.
            /// </summary>
            public override string Get_Curr_Setting { get { return "CURR?"; } }
            /// <summary>
            /// Set upper limit of voltage output.
            /// </summary>
            public override string Set_Volt_Up_Limit { get { return ""; } }
            /// <summary>
            /// Query the upper limit of output voltage
            /// Set_Volt_Up_Limit
            /// </summary>
            public override string Get_Volt_Up_Limit { get { return ""; } }
            /// <summary>
            /// Set lower limit of voltage output
            /// </summary>
            public override string Set_Volt_Lo_Limit { get { return ""; } }
            /// <summary>
            /// Query the lower limit of output voltage
            /// Set_Volt_Lo_Limit
            /// </summary>
            public override string Get_Volt_Lo_Limit { get { return ""; } }
            /// <summary>
            /// Set output current upper limit
            /// </summary>
            public override string Set_Curr_Up_Limit { get { return ""; } }
            /// <summary>
            /// Query output current upper limit
            /// Set_Curr_Up_Limit
            /// </summary>
            public override string Get_Curr_Up_Limit { get { return ""; } }
            /// <summary>
            /// Set output current lower limit
            /// </summary>
            public override string Set_Curr_Lo_Limit { get { return ""; } }
            /// <summary>
            /// Query the lower limit of output current 
            /// Set_Curr_Lo_Limit
            /// </summary>
            public override string Get_Curr_Lo_Limit { get { return ""; } }
            /// <summary>
            /// Voltage conversion rate setting
            /// </summary>
            public override string Set_Volt_Slew_Rate { get { return "VOLTage:SLOPe "; } }
            /// <summary>
            /// Voltage conversion rate query
            /// Set_Volt_Slew_Rate
            /// </summary>
            public override string Get_Volt_Slew_Rate { get { return "VOLTage:SLOPe?"; } }
            /// <summary>
            /// Current conversion rate setting
            /// </summary>
            public override string Set_Curr_Slew_Rate { get { return "CURRent:SLOPe "; } }
            /// <summary>
            /// Current conversion rate query 
            /// Set_Curr_Slew_Rate
            /// </summary>
            public override string Get_Curr_Slew_Rate { get { return "CURRent:SLOPe?"; } }
            /// <summary>
            /// Measure output status, 
            /// power supply constant voltage mode or constant current mode 
            /// </summary>
            public override string Get_Output_Mode { get { return "STATus:QUEStionable:INSTrument:ISUMmary1:CONDition?"; } }
            /// <summary>
            /// Set output state.
            /// </summary>
            public override string Set_Output_Status { get { return "OUTput "; } }
            /// <summary>
            /// Query output state 
            /// Set_Output_Status
            /// </summary>
            public override string Get_Output_Status { get { return "OUTput?"; } }
            /// <summary>
            /// Set voltage measurement mode 
            /// </summary>
            public override string Set_Volt_Sense { get { return "VOLTage:SENSe "; } }
            /// <summary>
            /// Query voltage measurement mode 
            /// Set_Volt_Sense
            /// </summary>
            public override string Get_Volt_Sense { get { return "VOLTage:SENSe?"; } }
            /// <summary>
            /// Set OVP protection point 
            /// </summary>
            public override string Set_OVP_Value { get { return "VOLTage:PROTection "; } }
            /// <summary>
            /// Query OVP protection point setting 
            /// Set_OVP_Value
            /// </summary>
            public override string Get_OVP_Value { get { return "VOLTage:PROTection?"; } }
            /// <summary>
            /// Set OCP protection point 
            /// </summary>
            public override string Set_OCP_Value { get { return ""; } }
            /// <summary>
            /// Query OCP protection point setting 
            /// Set_OCP_Value
            /// </summary>
            public override string Get_OCP_Value { get { return ""; } }
            /// <summary>
            /// Set OPP protection point 
            /// </summary>
            public override string Set_OPP_Value { get { return ""; } }
            /// <summary>
            /// Query OPP protection point setting 
            /// Set_OPP_Value
            /// </summary>
            public override string Get_OPP_Value { get { return ""; } }
            /// <summary>
            /// Set OVP function state 
            /// </summary>
            public override string Set_OVP_Enable { get { return ""; } }
            /// <summary>
            /// Query OVP function state
            /// Set_OVP_Enable
            /// </summary>
            public override string Get_OVP_Enable { get { return ""; } }
            /// <summary>
            /// Set OCP function state 
            /// </summary>
            public override string Set_OCP_Enable { get { return "CURRent:PROTection:STATe "; } }
            /// <summary>
            /// Query OCP function state
            /// Set_OCP_Enable
            /// </summary>
            public override string Get_OCP_Enable { get { return "CURRent:PROTection:STATe?"; } }
            /// <summary>
            /// Set OPP function state 
            /// </summary>
            public override string Set_OPP_Enable { get { return ""; } }
            /// <summary>
            /// Query OPP function state
            /// Set_OPP_Enable
            /// </summary>
            public override string Get_OPP_Enable { get { return ""; } }
            /// <summary>
            /// Set CVtoCCP function state 
            /// </summary>
            public override string Set_CVtoCCP_Enable { get { return ""; } }
            /// <summary>
            /// Function for querying CVtoCCP function state
            /// </summary>
            public override string Get_CVtoCCP_Enable { get { return ""; } }
            /// <summary>
            /// Set CCtoCVP function state
            /// </summary>
            public override string Set_CCtoCVP_Enable { get { return ""; } }
            /// <summary>
            /// Query CCtoCVP function state 
            /// </summary>
            public override string Get_CCtoCVP_Enable { get { return ""; } }
            /// <summary>
            /// Query if the OVP protection is triggered
            /// </summary>
            public override string Get_OVP_Trigger { get { return "VOLTage:PROTection:TRIPped?"; } }
            /// <summary>
            /// Query whether OCP protection has been triggered 
            /// </summary>
            public override string Get_OCP_Trigger { get { return "CURRent:PROTection:TRIPped?"; } }
            /// <summary>
            /// Query whether OPP protection has been triggered
            /// </summary>
            public override string Get_OPP_Trigger { get { return ""; } }
            /// <summary>
            /// Query whether CCtoCVP protection has been triggered
            /// </summary>
            public override string Get_CCtoCV_Trigger { get { return ""; } }
            /// <summary>
            /// Query whether CVtoCCP protection has been triggered
            /// </summary>
            public override string Get_CVtoCC_Trigger { get { return ""; } }
            /// <summary>
            /// Clear OVP status
            /// </summary>
            public override string Clr_OVP_Status { get { return "VOLTage:PROTection:CLEar"; } }
            /// <summary>
            /// Clear OCP state
            /// </summary>
            public override string Clr_OCP_Status { get { return "CURRent:PROTection:CLEar"; } }
            /// <summary>
            /// Clear OPP state
            /// </summary>
            public override string Clr_OPP_Status { get { return ""; } }
            /// <summary>
            /// Clear CCtoCV status
            /// </summary>
            public override string Clr_CCtoCV_Status { get { return ""; } }
            /// <summary>
            /// Clear CVtoCC status
            /// </summary>
            public override string Clr_CVtoCC_Status { get { return ""; } }
        }
    }
}
