/*
 * Describes one power-supply series as identity values plus four command tables, where each table
 * property holds the SCPI text for one feature. The constructor fills Brand, Series and Max_Power
 * and creates one instance of each nested table. Display_All_Command passes those four instances
 * to Globel_Variable_SCPI.Get_Obj_All_Properties and joins the results into two parallel lists.
 * Set strings end in a space so a value can follow, and queries end in '?'. Entries with no
 * command return an empty string rather than null.
 */
using System.Collections.Generic;



namespace BK_Product_Info.DC_Power_Supply_Info
{
    /// <summary>
    /// Each public table field is assigned once in the constructor. The fields are writable, so a
    /// caller can still replace them later.
    /// </summary>
    public class MR : DC_Source
    {
        /// <summary>
        /// Uses the plain SCPI_Common type because this series declares no nested override for
        /// common commands.
        /// </summary>
        public SCPI_Common SCPI_Common;

        /// <summary>
        /// Typed as the nested subclass, so code holding an MR reaches the MR strings without a
        /// cast. Code holding it as the base SCPI_DCS gets the same strings through the overrides.
        /// </summary>
        public SCPI_DCS_MR SCPI_DCS;

        /// <summary>
        /// In this table every RS232, RS485, GPIB and TCP-port entry returns an empty string.
        /// </summary>
        public SCPI_Communucation_MR SCPI_Communucation;

        /// <summary>
        /// Beep, brand, date and time entries here are empty strings. Model and serial number go
        /// through CAL commands.
        /// </summary>
        public SCPI_System_MR SCPI_System;

        /// <summary>
        /// The DC_Source constructor runs before this body, so these assignments replace whatever
        /// the base set. A derived class constructor would run after this one and could replace
        /// them again.
        /// </summary>
        public MR()
        {
            Brand = "B&K Precision";
            Series = "MR";
            Max_Power = 5000;

            // Each MR object gets its own table instances, so two MR objects share none unless a
            // field is reassigned.
            SCPI_Common = new SCPI_Common();
            SCPI_DCS = new SCPI_DCS_MR();
            SCPI_Communucation = new SCPI_Communucation_MR();
            SCPI_System = new SCPI_System_MR();

        }

        /// <summary>
        /// Collects names and command strings from all four tables in a fixed order: DCS,
        /// communication, system, then common. Both out lists are new on every call, so lists a
        /// caller got earlier are untouched. Because appending goes group by group, names[i] pairs
        /// with sCPIs[i] only when each Get_Obj_All_Properties call returns its two lists at equal
        /// length. This method does no filtering of its own.
        /// </summary>
        public void Display_All_Command(out List<string> names, out List<string> sCPIs)
        {
            names = new List<string>();
            sCPIs = new List<string>();

            List<string> names_dcs, sCPIs_dcs;
            // Each group lands in its own temporaries so the groups can be appended afterward in a
            // chosen order. If a call hands back a null list, the matching AddRange below throws
            // ArgumentNullException.
            Globel_Variable_SCPI.Get_Obj_All_Properties(SCPI_DCS, out names_dcs, out sCPIs_dcs);

            List<string> names_commun, sCPIs_commun;
            Globel_Variable_SCPI.Get_Obj_All_Properties(SCPI_Communucation, out names_commun, out sCPIs_commun);

            List<string> names_Syst, sCPIs_Syst;
            Globel_Variable_SCPI.Get_Obj_All_Properties(SCPI_System, out names_Syst, out sCPIs_Syst);

            List<string> names_Common, sCPIs_Common;
            Globel_Variable_SCPI.Get_Obj_All_Properties(SCPI_Common, out names_Common, out sCPIs_Common);

            // This order must match the sCPIs block below. If only one block is reordered,
            // names[0] would come from the DCS group while sCPIs[0] came from another group.
            names.AddRange(names_dcs);
            names.AddRange(names_commun);
            names.AddRange(names_Syst);
            names.AddRange(names_Common);

            sCPIs.AddRange(sCPIs_dcs);
            sCPIs.AddRange(sCPIs_commun);
            sCPIs.AddRange(sCPIs_Syst);
            sCPIs.AddRange(sCPIs_Common);
        }

        /// <summary>
        /// Output, setpoint, limit, slew and protection strings for this series. Output mode,
        /// voltage sense and all six OVP/OCP/OPP enable entries return empty strings.
        /// </summary>
        public class SCPI_DCS_MR : SCPI_DCS
        {
            #region Output_Get

            /// <summary>
            /// MEAS queries read what the output is actually doing, while VOLT? and CURR? further
            /// down read back the programmed setpoints.
            /// </summary>
            public override string Get_Output_Volt
            {
                get { return "MEAS:VOLT?"; }
            }

            public override string Get_Output_Curr
            {
                get { return "MEAS:CURR?"; }
            }

            public override string Get_Output_Pow
            {
                get { return "MEAS:POW?"; }
            }

            #endregion

            #region MainSetting_Set_Get

            /// <summary>
            /// Keep the trailing space: appending "12.5" gives "VOLT 12.5", while without it the
            /// number would run into the keyword.
            /// </summary>
            public override string Set_Volt
            {
                get { return "VOLT "; }
            }


            public override string Get_Volt_Setting
            {
                get { return "VOLT?"; }
            }

            public override string Set_Curr
            {
                get { return "CURR "; }
            }


            public override string Get_Curr_Setting
            {
                get { return "CURR?"; }
            }

            /// <summary>
            /// Limits here are VOLT or CURR followed by a MAX or MIN node, unlike the CONFig:LIMit
            /// tree in the PVS table.
            /// </summary>
            public override string Set_Volt_Up_Limit
            {
                get { return "VOLT:MAX "; }
            }

            public override string Get_Volt_Up_Limit
            {
                get { return "VOLT:MAX?"; }
            }

            public override string Set_Volt_Lo_Limit
            {
                get { return "VOLT:MIN "; }
            }

            public override string Get_Volt_Lo_Limit
            {
                get { return "VOLT:MIN?"; }
            }

            public override string Set_Curr_Up_Limit
            {
                get { return "CURR:MAX "; }
            }

            public override string Get_Curr_Up_Limit
            {
                get { return "CURR:MAX?"; }
            }

            public override string Set_Curr_Lo_Limit
            {
                get { return "CURR:MIN "; }
            }

            public override string Get_Curr_Lo_Limit
            {
                get { return "CURR:MIN?"; }
            }

            public override string Set_Volt_Slew_Rate
            {
                get { return "VOLT:SLEW "; }
            }

            public override string Get_Volt_Slew_Rate
            {
                get { return "VOLT:SLEW?"; }
            }

            public override string Set_Curr_Slew_Rate
            {
                get { return "CURR:SLEW "; }
            }

            public override string Get_Curr_Slew_Rate
            {
                get { return "CURR:SLEW?"; }
            }

            /// <summary>
            /// 无,备用mr没有
            /// </summary>
            public override string Get_Output_Mode { get; } = "";


            /// <summary>
            /// Set and query share one keyword. The set form needs a state such as ON or OFF after
            /// the space.
            /// </summary>
            public override string Set_Output_Status
            {
                get { return "OUTput "; }
            }

            public override string Get_Output_Status
            {
                get { return "OUTput?"; }
            }

            /// <summary>
            ///无,备用mr没有
            /// </summary>
            public override string Set_Volt_Sense { get; } = "";


            /// <summary>
            ///无,备用mr没有
            /// </summary>
            public override string Get_Volt_Sense { get; } = "";

            #endregion

            #region Protection_Function_Set_Get

            /// <summary>
            /// On this series the bare VOLTage:PROTection and CURRent:PROTection headers carry the
            /// protection level. The PVS table uses those same headers for the enable entries and
            /// adds :LEVel for the level, so a string copied between the tables changes meaning.
            /// </summary>
            public override string Set_OVP_Value
            {
                get { return "VOLTage:PROTection "; }
            }

            public override string Get_OVP_Value
            {
                get { return "VOLTage:PROTection?"; }
            }


            public override string Set_OCP_Value
            {
                get { return "CURRent:PROTection "; }
            }

            public override string Get_OCP_Value
            {
                get { return "CURRent:PROTection?"; }
            }


            public override string Set_OPP_Value
            {
                get { return "POWer:PROTection "; }
            }

            public override string Get_OPP_Value
            {
                get { return "POWer:PROTection?"; }
            }


            #endregion

            #region Protection_Enable_Set

            /// <summary>
            /// 该机型没有对应命令
            /// </summary>
            public override string Set_OVP_Enable { get; } = "";

            /// <summary>
            /// 该机型没有对应命令
            /// </summary>
            public override string Get_OVP_Enable { get; } = "";

            /// <summary>
            /// 该机型没有对应命令
            /// </summary>
            public override string Set_OCP_Enable { get; } = "";

            /// <summary>
            /// 该机型没有对应命令
            /// </summary>
            public override string Get_OCP_Enable { get; } = "";

            /// <summary>
            /// 该机型没有对应命令
            /// </summary>
            public override string Set_OPP_Enable { get; } = "";

            /// <summary>
            /// 该机型没有对应命令
            /// </summary>
            public override string Get_OPP_Enable { get; } = "";

            /// <summary>
            /// These four CV/CC entries are the only non-empty protection enables in this table.
            /// The keyword order is CVCC:PROTection here and PROTection:CVCC on PVS.
            /// </summary>
            public override string Set_CVtoCCP_Enable
            {
                get { return "CVCC:PROTection "; }
            }

            public override string Get_CVtoCCP_Enable
            {
                get { return "CVCC:PROTection?"; }
            }

            public override string Set_CCtoCVP_Enable
            {
                get { return "CCCV:PROTection "; }
            }

            public override string Get_CCtoCVP_Enable
            {
                get { return "CCCV:PROTection?"; }
            }



            #endregion

            #region Protection_Trigger

            /// <summary>
            /// All five trigger entries return this one status-condition query, so the same command
            /// goes out whichever property is read. Telling OVP from OCP, OPP or a mode change
            /// depends on how the single reply is interpreted.
            /// </summary>
            public override string Get_OVP_Trigger
            {
                get { return "STATus:QUEStionable:CONDition?"; }
            }

            public override string Get_OCP_Trigger
            {
                get { return "STATus:QUEStionable:CONDition?"; }
            }

            public override string Get_OPP_Trigger
            {
                get { return "STATus:QUEStionable:CONDition?"; }
            }

            public override string Get_CCtoCV_Trigger
            {
                get { return "STATus:QUEStionable:CONDition?"; }
            }

            public override string Get_CVtoCC_Trigger
            {
                get { return "STATus:QUEStionable:CONDition?"; }
            }

            /// <summary>
            /// All five clear entries send the identical command, so clearing one state cannot be
            /// told apart from clearing another at the command level.
            /// </summary>
            public override string Clr_OVP_Status
            {
                get { return "OUTPut:PROTection:CLEar"; }
            }
            public override string Clr_OCP_Status
            {
                get { return "OUTPut:PROTection:CLEar"; }
            }

            public override string Clr_OPP_Status
            {
                get { return "OUTPut:PROTection:CLEar"; }
            }

            public override string Clr_CCtoCV_Status
            {
                get { return "OUTPut:PROTection:CLEar"; }
            }

            public override string Clr_CVtoCC_Status
            {
                get { return "OUTPut:PROTection:CLEar"; }
            }


            #endregion

          
        }

        /// <summary>
        /// Only LAN mode, address, gateway and mask carry commands here. The port, RS232, RS485 and
        /// GPIB entries use explicit getters returning "", which gives the same result as the
        /// initialized auto-properties in the DCS table.
        /// </summary>
        public class SCPI_Communucation_MR : SCPI_Communication
        {

            #region TCPIP_Set_Get

            /// <summary>
            /// SCPI keywords are case-insensitive, so SYSTem and SYStem here name the same keyword.
            /// They differ only when the strings are compared as text.
            /// </summary>
            public override string Set_TCPIP_Mode
            {
                get { return "SYSTem:COMMunicate:LAN:MODE "; }
            }

            public override string Get_TCPIP_Mode
            {
                get { return "SYSTem:COMMunicate:LAN:MODE?"; }
            }

            public override string Set_TCPIP_IP
            {
                get { return "SYStem:COMMunicate:LAN:ADDRess "; }
            }

            public override string Get_TCPIP_IP
            {
                get { return "SYStem:COMMunicate:LAN:ADDRess?"; }
            }

            public override string Set_TCPIP_GatWay
            {
                get { return "SYStem:COMMunicate:LAN:GATEway "; }
            }
            public override string Get_TCPIP_GatWay
            {
                get { return "SYStem:COMMunicate:LAN:GATEway?"; }
            }

            public override string Set_TCPIP_Mask
            {
                get { return "SYStem:COMMunicate:LAN:MASK "; }
            }

            public override string Get_TCPIP_Mask
            {
                get { return "SYStem:COMMunicate:LAN:MASK?"; }
            }
            /// <summary>
            /// 该机型没有
            /// </summary>
            public override string Set_TCPIP_Port
            {
                // This is an empty string, not null. Appending a value to it yields just the
                // value, so a sender would transmit a bare parameter unless it checks for empty
                // first.
                get { return ""; }
            }
            /// <summary>
            /// 该机型没有
            /// </summary>
            public override string Get_TCPIP_Port
            {
                get { return ""; }
            }
            #endregion

            #region RS232_Set_Get

            /// <summary>
            /// 该机型没有
            /// </summary>
            public override string Set_RS232_Baudrate
            {
                get { return ""; }
            }
            /// <summary>
            /// 该机型没有
            /// </summary>
            public override string Get_RS232_Baudrate
            {
                get { return ""; }
            }
            /// <summary>
            /// 该机型没有
            /// </summary>
            public override string Set_RS232_DataBit
            {
                get { return ""; }
            }
            /// <summary>
            /// 该机型没有
            /// </summary>
            public override string Get_RS232_DataBit
            {
                get { return ""; }
            }
            /// <summary>
            /// 该机型没有
            /// </summary>
            public override string Set_RS232_StopBit
            {
                get { return ""; }
            }
            /// <summary>
            /// 该机型没有
            /// </summary>
            public override string Get_RS232_StopBit
            {
                get { return ""; }
            }

            #endregion

            #region RS485_Set_Get

            /// <summary>
            /// 该机型没有
            /// </summary>
            public override string Set_RS485_Baudrate
            {
                get { return ""; }
            }
            /// <summary>
            /// 该机型没有
            /// </summary>
            public override string Get_RS485_Baudrate
            {
                get { return ""; }
            }
            /// <summary>
            /// 该机型没有
            /// </summary>
            public override string Set_RS485_DataBit
            {
                get { return ""; }
            }
            /// <summary>
            /// 该机型没有
            /// </summary>
            public override string Get_RS485_DataBit
            {
                get { return ""; }
            }
            /// <summary>
            /// 该机型没有
            /// </summary>
            public override string Set_RS485_StopBit
            {
                get { return ""; }
            }
            /// <summary>
            /// 该机型没有
            /// </summary>
            public override string Get_RS485_StopBit
            {
                get { return ""; }
            }

            #endregion

            #region GPIB_Set_Get

            /// <summary>
            /// 该机型没有
            /// </summary>
            public override string Set_GPIB_Address
            {
                get { return ""; }
            }
            /// <summary>
            /// 该机型没有
            /// </summary>
            public override string Get_GPIB_Address
            {
                get { return ""; }
            }

            #endregion
        }

        /// <summary>
        /// Error, default, version, model, serial, LXI identify, remote/local and parallel commands
        /// have text here. Beep, brand, date and time are empty.
        /// </summary>
        public class SCPI_System_MR : SCPI_System
        {
            /// <summary>
            /// 读取系统错误
            /// </summary>
            public override string Get_System_Error
            {
                get { return "SYStem:ERRor?"; }
            }

            /// <summary>
            /// 恢复默认设置
            /// </summary>
            public override string Recall_Default
            {
                // The PVS table maps this property to a RECall command, but this series maps it to
                // a SECurity command. The same property therefore sends a different kind of
                // command depending on the series.
                get { return "SYStem:SECurity:IMMediate"; }
            }

            /// <summary>
            /// 读取固件版本
            /// </summary>
            public override string Get_Version
            {
                get { return "SYStem:VERSion?"; }
            }

            /// <summary>
            /// 设置蜂鸣器开与关
            /// </summary>
            public override string Set_Beep
            {
                get { return ""; }
            }

            /// <summary>
            /// 查询蜂鸣器开与关
            /// </summary>
            public override string Get_Beep
            {
                get { return ""; }
            }

            /// <summary>
            /// This table offers no command for brand, so the Brand value set in the constructor
            /// exists only as object data.
            /// </summary>
            public override string Set_Brand
            {
                get { return ""; }
            }
            public override string Get_Brand
            {
                get { return ""; }
            }
            /// <summary>
            /// Model and serial number sit under CAL here, whereas PVS uses KAL:MOD and
            /// SYStem:SERial.
            /// </summary>
            public override string Set_Model
            {
                get { return "CAL:MODEL "; }
            }
            public override string Get_Model
            {
                get { return "CAL:MODEL?"; }
            }

            public override string Set_Date
            {
                get { return ""; }
            }
            public override string Get_Date
            {
                get { return ""; }
            }
            public override string Set_Time
            {
                get { return ""; }
            }
            public override string Get_Time
            {
                get { return ""; }
            }

            public override string Set_LXI_Subsystem
            {
                get { return "LXI:IDENtify:STATe "; }
            }
            public override string Get_LXI_Subsystem
            {
                get { return "LXI:IDENtify:STATe?"; }
            }

            public override string Set_Serial_Number
            {
                get { return "CAL:SN "; }
            }
            public override string Get_Serial_Number
            {
                get { return "CAL:SN?"; }
            }


            /// <summary>
            /// 设置远程/本地状态
            /// </summary>
            public override string Set_Remo_Loc_Status
            {
                // Remote/local and parallel commands share the SYSTem:COMMunicate tree with the
                // LAN entries of the communication table.
                get { return "SYSTem:COMMunicate:RLSTate "; }
            }
            /// <summary>
            /// 查询远程/本地状态
            /// </summary>
            public override string Get_Remo_Loc_Status
            {
                get { return "SYSTem:COMMunicate:RLSTate?"; }
            }
            /// <summary>
            /// 设置并联状态
            /// </summary>
            public override string Set_Parallel_State
            {
                get { return "SYSTem:COMMunicate:PARallel:MODE "; }
            }
            /// <summary>
            /// 读取并联状态
            /// </summary>
            public override string Get_Parallel_State
            {
                get { return "SYSTem:COMMunicate:PARallel:MODE?"; }
            }
            /// <summary>
            /// 设置并联or多机串联的地址
            /// </summary>
            public override string Set_Parallel_Address
            {
                get { return "SYSTem:COMMunicate:PARallel:ADDRess "; }
            }
            /// <summary>
            /// 查询并联or多机串联的地址
            /// </summary>
            public override string Get_Parallel_Address
            {
                get { return "SYSTem:COMMunicate:PARallel:ADDRess?"; }
            }
        }
    }
}
