/*
 * Describes the PVS series in the same shape as the MR class: the constructor sets Brand and
 * Series and builds four command tables. Display_All_Command flattens those tables into two
 * parallel lists in DCS, communication, system, common order. Max_Power and every numeric rating
 * are left to the model subclasses, whose constructors run after this one. The PVS tables fill
 * protection enables, output mode and all RS232, RS485 and GPIB commands. Only voltage sense, TCP
 * port, date, time, LXI and remote/local entries are empty strings.
 */
using System.Collections.Generic;


namespace BK_Product_Info.DC_Power_Supply_Info
{
    /// <summary>
    /// By itself this class assigns no voltage, current, protection or power limits. A bare PVS
    /// carries only what DC_Source and this constructor set.
    /// </summary>
    public class PVS : DC_Source
    {
        public SCPI_Common SCPI_Common;

        public SCPI_DCS_PVS SCPI_DCS;

        public SCPI_Communucation_PVS SCPI_Communucation;

        public SCPI_System_PVS SCPI_System;

        /// <summary>
        /// Runs after DC_Source and before any model constructor. That is why IT6635S can overwrite
        /// the Brand written here.
        /// </summary>
        public PVS()
        {
            Brand = "B&K Precision";
            Series = "PVS";

            // None of the model constructors for PVS10005, PVS10005MR, PVS60085 or PVS60085MR
            // touch these tables. Those models and their renamed subclasses therefore send
            // identical command strings and differ only in numbers and identity values.
            SCPI_Common = new SCPI_Common();
            SCPI_DCS = new SCPI_DCS_PVS();
            SCPI_Communucation = new SCPI_Communucation_PVS();
            SCPI_System = new SCPI_System_PVS();

        }

        /// <summary>
        /// Produces the same combined listing as the MR version, built from the PVS tables.
        /// Positions in names and sCPIs line up only when each group returns equal-length lists.
        /// </summary>
        public void Display_All_Command(out List<string> names, out List<string> sCPIs)
        {
            names = new List<string>();
            sCPIs = new List<string>();

            List<string> names_dcs, sCPIs_dcs;
            // A null list from any of these calls makes the matching AddRange throw
            // ArgumentNullException, and the caller receives no lists.
            Globel_Variable_SCPI.Get_Obj_All_Properties(SCPI_DCS, out names_dcs, out sCPIs_dcs);

            List<string> names_commun, sCPIs_commun;
            Globel_Variable_SCPI.Get_Obj_All_Properties(SCPI_Communucation, out names_commun, out sCPIs_commun);

            List<string> names_Syst, sCPIs_Syst;
            Globel_Variable_SCPI.Get_Obj_All_Properties(SCPI_System, out names_Syst, out sCPIs_Syst);

            List<string> names_Common, sCPIs_Common;
            Globel_Variable_SCPI.Get_Obj_All_Properties(SCPI_Common, out names_Common, out sCPIs_Common);

            // The names blocks and the sCPIs blocks must keep the same group order, or the index
            // pairing breaks.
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
        /// Every DCS entry here has a command except the two voltage-sense entries. That includes
        /// the protection enables and output mode, which the MR table leaves empty.
        /// </summary>
        public class SCPI_DCS_PVS : SCPI_DCS
        {
            #region Output_Get

            /// <summary>
            /// Measurement queries have the same text as in the MR table.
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
            /// Limits sit under CONFig:LIMit. For example, the upper voltage limit with "600"
            /// appended reads "CONFig:LIMit:VOLTage:MAX 600".
            /// </summary>
            public override string Set_Volt_Up_Limit
            {
                get { return "CONFig:LIMit:VOLTage:MAX "; }
            }

            public override string Get_Volt_Up_Limit
            {
                get { return "CONFig:LIMit:VOLTage:MAX?"; }
            }

            public override string Set_Volt_Lo_Limit
            {
                get { return "CONFig:LIMit:VOLTage:MIN "; }
            }

            public override string Get_Volt_Lo_Limit
            {
                get { return "CONFig:LIMit:VOLTage:MIN?"; }
            }

            public override string Set_Curr_Up_Limit
            {
                get { return "CONFig:LIMit:CURRent:MAX "; }
            }

            public override string Get_Curr_Up_Limit
            {
                get { return "CONFig:LIMit:CURRent:MAX?"; }
            }

            public override string Set_Curr_Lo_Limit
            {
                get { return "CONFig:LIMit:CURRent:MIN "; }
            }

            public override string Get_Curr_Lo_Limit
            {
                get { return "CONFig:LIMit:CURRent:MIN?"; }
            }

            /// <summary>
            /// Slew rate maps to OUTput:SLOPe, not to the VOLT:SLEW form used by MR.
            /// </summary>
            public override string Set_Volt_Slew_Rate
            {
                get { return "OUTput:SLOPe:VOLTage "; }
            }

            public override string Get_Volt_Slew_Rate
            {
                get { return "OUTput:SLOPe:VOLTage?"; }
            }

            public override string Set_Curr_Slew_Rate
            {
                get { return "OUTput:SLOPe:CURRent "; }
            }

            public override string Get_Curr_Slew_Rate
            {
                get { return "OUTput:SLOPe:CURRent?"; }
            }

            /// <summary>
            ///输出模式
            /// </summary>
            public override string Get_Output_Mode
            {
                // Only a query string is given for output mode.
                get { return "OUTput:MODE?"; }
            }


            public override string Set_Output_Status
            {
                get { return "OUTput "; }
            }

            public override string Get_Output_Status
            {
                get { return "OUTput?"; }
            }

            /// <summary>
            ///该机型没有对应命令
            /// </summary>
            public override string Set_Volt_Sense { get; } = "";


            /// <summary>
            ///该机型没有对应命令
            /// </summary>
            public override string Get_Volt_Sense { get; } = "";

            #endregion

            #region Protection_Function_Set_Get

            /// <summary>
            /// Levels use the :LEVel suffix, and the bare PROTection headers just below are the
            /// enable switches. This is the reverse of how the MR table uses those headers.
            /// </summary>
            public override string Set_OVP_Value
            {
                get { return "VOLTage:PROTection:LEVel "; }
            }

            public override string Get_OVP_Value
            {
                get { return "VOLTage:PROTection:LEVel?"; }
            }


            public override string Set_OCP_Value
            {
                get { return "CURRent:PROTection:LEVel "; }
            }

            public override string Get_OCP_Value
            {
                get { return "CURRent:PROTection:LEVel?"; }
            }


            public override string Set_OPP_Value
            {
                get { return "POWer:PROTection:LEVel "; }
            }

            public override string Get_OPP_Value
            {
                get { return "POWer:PROTection:LEVel?"; }
            }


            #endregion

            #region Protection_Enable_Set

            /// <summary>
            /// Enable set strings take a state after the space, e.g. "VOLTage:PROTection ON".
            /// </summary>
            public override string Set_OVP_Enable
            {
                get { return "VOLTage:PROTection "; }
            }

            public override string Get_OVP_Enable
            {
                get { return "VOLTage:PROTection?"; }
            }

            public override string Set_OCP_Enable
            {
                get { return "CURRent:PROTection "; }
            }

            public override string Get_OCP_Enable
            {
                get { return "CURRent:PROTection?"; }
            }

            public override string Set_OPP_Enable
            {
                get { return "POWer:PROTection "; }
            }

            public override string Get_OPP_Enable
            {
                get { return "POWer:PROTection?"; }
            }

            /// <summary>
            /// PROTection comes first in the CV/CC keywords here, the reverse of the MR spelling.
            /// </summary>
            public override string Set_CVtoCCP_Enable
            {
                get { return "PROTection:CVCC "; }
            }

            public override string Get_CVtoCCP_Enable
            {
                get { return "PROTection:CVCC?"; }
            }

            public override string Set_CCtoCVP_Enable
            {
                get { return "PROTection:CCCV "; }
            }

            public override string Get_CCtoCVP_Enable
            {
                get { return "PROTection:CCCV?"; }
            }



            #endregion

            #region Protection_Trigger

             /// <summary>
             /// One shared query, PROTection?, serves all five trigger entries. Which protection
             /// tripped has to be read out of the reply.
             /// </summary>
             public override string Get_OVP_Trigger
            {
                get { return "PROTection?"; }
            }

            public override string Get_OCP_Trigger
            {
                get { return "PROTection?"; }
            }

            public override string Get_OPP_Trigger
            {
                get { return "PROTection?"; }
            }

            public override string Get_CCtoCV_Trigger
            {
                get { return "PROTection?"; }
            }

            public override string Get_CVtoCC_Trigger
            {
                get { return "PROTection?"; }
            }

            /// <summary>
            /// All five clear entries send the same PROTection:CLEar command.
            /// </summary>
            public override string Clr_OVP_Status
            {
                get { return "PROTection:CLEar"; }
            }
            public override string Clr_OCP_Status
            {
                get { return "PROTection:CLEar"; }
            }

            public override string Clr_OPP_Status
            {
                get { return "PROTection:CLEar"; }
            }

            public override string Clr_CCtoCV_Status
            {
                get { return "PROTection:CLEar"; }
            }

            public override string Clr_CVtoCC_Status
            {
                get { return "PROTection:CLEar"; }
            }


            #endregion

           
        }

        /// <summary>
        /// LAN settings sit under SYStem:IP, alongside RS232, RS485 and GPIB commands. Only the TCP
        /// port entries are empty.
        /// </summary>
        public class SCPI_Communucation_PVS : SCPI_Communication
        {

            #region TCPIP_Set_Get

            /// <summary>
            /// The LAN mode node is CONFig rather than MODE, so a mode set is "SYStem:IP:CONFig "
            /// followed by the value.
            /// </summary>
            public override string Set_TCPIP_Mode
            {
                get { return "SYStem:IP:CONFig "; }
            }

            public override string Get_TCPIP_Mode
            {
                get { return "SYStem:IP:CONFig?"; }
            }

            public override string Set_TCPIP_IP
            {
                get { return "SYStem:IP:ADDRess "; }
            }

            public override string Get_TCPIP_IP
            {
                get { return "SYStem:IP:ADDRess?"; }
            }

            public override string Set_TCPIP_GatWay
            {
                get { return "SYStem:IP:GATEway "; }
            }
            public override string Get_TCPIP_GatWay
            {
                get { return "SYStem:IP:GATEway?"; }
            }

            public override string Set_TCPIP_Mask
            {
                get { return "SYStem:IP:MASK "; }
            }

            public override string Get_TCPIP_Mask
            {
                get { return "SYStem:IP:MASK?"; }
            }
            /// <summary>
            /// 该机型没有
            /// </summary>
            public override string Set_TCPIP_Port
            {
                // Appending a value to this empty string gives only the value with no header, so
                // it must be skipped rather than sent.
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
            /// The RS232 and RS485 groups mirror each other and differ only in the bus node. Baud
            /// rate, data bits and stop bits each have a set and a query.
            /// </summary>
            public override string Set_RS232_Baudrate
            {
                get { return "SYStem:RS232:BAUDrate "; }
            }
            public override string Get_RS232_Baudrate
            {
                get { return "SYStem:RS232:BAUDrate?"; }
            }
            public override string Set_RS232_DataBit
            {
                get { return "SYStem:RS232:DATAbit "; }
            }
            public override string Get_RS232_DataBit
            {
                get { return "SYStem:RS232:DATAbit?"; }
            }
            public override string Set_RS232_StopBit
            {
                get { return "SYStem:RS232:STOPbit "; }
            }
            public override string Get_RS232_StopBit
            {
                get { return "SYStem:RS232:STOPbit?"; }
            }

            #endregion

            #region RS485_Set_Get

            public override string Set_RS485_Baudrate
            {
                get { return "SYStem:RS485:BAUDrate "; }
            }
            public override string Get_RS485_Baudrate
            {
                get { return "SYStem:RS485:BAUDrate?"; }
            }
            public override string Set_RS485_DataBit
            {
                get { return "SYStem:RS485:DATAbit "; }
            }
            public override string Get_RS485_DataBit
            {
                get { return "SYStem:RS485:DATAbit?"; }
            }
            public override string Set_RS485_StopBit
            {
                get { return "SYStem:RS485:STOPbit "; }
            }
            public override string Get_RS485_StopBit
            {
                get { return "SYStem:RS485:STOPbit?"; }
            }

            #endregion

            #region GPIB_Set_Get

            /// <summary>
            /// The address number goes after the trailing space.
            /// </summary>
            public override string Set_GPIB_Address
            {
                get { return "SYStem:GPIB:ADDRess "; }
            }
            public override string Get_GPIB_Address
            {
                get { return "SYStem:GPIB:ADDRess?"; }
            }

            #endregion
        }

        /// <summary>
        /// Beep, brand, model, version, default, serial, parallel and error entries have text here.
        /// Date, time, LXI and remote/local are empty.
        /// </summary>
        public class SCPI_System_PVS : SCPI_System
        {
            /// <summary>
            /// 设置蜂鸣器开与关
            /// 描述：可用来设置蜂鸣器是否鸣叫
            /// 实例：SYST:BEE ON/OFF
            /// 查询：SYST:BEE?
            /// 说明：在设备内部出现蜂鸣事件时，响或不响
            /// </summary>
            public override string Set_Beep
            {
                get { return "SYStem:BEEP "; }
            }

            /// <summary>
            /// 查询蜂鸣器开与关
            /// 描述：可用来设置蜂鸣器是否鸣叫
            /// 实例：SYST:BEE ON/OFF
            /// 查询：SYST:BEE?
            /// 说明：在设备内部出现蜂鸣事件时，响或不响
            /// </summary>
            public override string Get_Beep
            {
                get { return "SYStem:BEEP?"; }
            }

            /// <summary>
            /// 设置品牌名
            /// KAL:MANUF [model，string]model:品牌名（字符串，可为空）
            /// KAL:MANUF B&amp;K Precision
            /// </summary>
            public override string Set_Brand
            {
                // Brand and model writes use the KAL tree here; the MR table uses CAL for model
                // and has no brand command.
                get { return "KAL:MANUF "; }
            }

            /// <summary>
            /// 查询品牌名
            /// </summary>
            public override string Get_Brand
            {
                get { return "KAL:MANUF?"; }
            }

            /// <summary>
            /// 设置型号名
            /// KAL:MOD [series，string]series:系列（字符串，可为空）
            /// KAL:MOD PVS5065
            /// </summary>
            public override string Set_Model
            {
                get { return "KAL:MOD "; }
            }

            /// <summary>
            /// 查询型号名
            /// </summary>
            public override string Get_Model
            {
                get { return "KAL:MOD?"; }
            }

            /// <summary>
            /// 读取固件日期
            /// SYST:VERS?
            /// 例如：2017-03-23
            /// </summary>
            public override string Get_Version
            {
                get { return "SYStem:VERSion?"; }
            }

            /// <summary>
            /// 恢复默认设置
            /// </summary>
            public override string Recall_Default
            {
                // Default restore is a RECall command here, while MR maps the same property to a
                // SECurity command.
                get { return "SYStem:RECall:DEFault"; }
            }

            /// <summary>
            /// 该机型没有对应命令
            /// </summary>
            public override string Set_Date { get; } = "";

            /// <summary>
            /// 该机型没有对应命令
            /// </summary>
            public override string Get_Date { get; } = "";

            /// <summary>
            /// 该机型没有对应命令
            /// </summary>
            public override string Set_Time { get; } = "";

            /// <summary>
            /// 该机型没有对应命令
            /// </summary>
            public override string Get_Time { get; } = "";

            /// <summary>
            /// 该机型没有对应命令
            /// </summary>
            public override string Set_LXI_Subsystem { get; } = "";

            /// <summary>
            /// 该机型没有对应命令
            /// </summary>
            public override string Get_LXI_Subsystem { get; } = "";

            /// <summary>
            /// 设置序列号
            /// SYST:SERial [serial，string]serial:序列号（字符串，可为空）
            /// SYST:SERial 12345
            /// </summary>
            public override string Set_Serial_Number
            {
                get { return "SYStem:SERial "; }
            }
            /// <summary>
            /// 查询序列号
            /// </summary>
            public override string Get_Serial_Number
            {
            
                get { return "SYStem:SERial?"; }
            
            }

            /// <summary>
            /// 该机型没有对应命令
            /// </summary>
            public override string Set_Remo_Loc_Status { get; } = "";

            /// <summary>
            /// 该机型没有对应命令
            /// </summary>
            public override string Get_Remo_Loc_Status { get; } = "";
            /// <summary>
            /// 设置并联状态
            /// </summary>
            public override string Set_Parallel_State
            {
                // Parallel state uses CONFig:PARAllel:STATe. The address pair below sends
                // CONFig:PARAllel:ROLE, so on this series the address properties carry a role
                // command.
                get { return "CONFig:PARAllel:STATe "; }
            }
            /// <summary>
            /// 读取并联状态
            /// </summary>
            public override string Get_Parallel_State
            {
                get { return "CONFig:PARAllel:STATe?"; }
            }
            /// <summary>
            /// 设置并联or多机串联的地址
            /// </summary>
            public override string Set_Parallel_Address
            {
                get { return "CONFig:PARAllel:ROLE "; }
            }
            /// <summary>
            /// 查询并联or多机串联的地址
            /// </summary>
            public override string Get_Parallel_Address
            {
                get { return "CONFig:PARAllel:ROLE?"; }
            }

            /// <summary>
            /// 读取系统错误
            /// 描述：按照和人操作相似的顺序，返回都出了什么错误
            /// 实例：SYST:ERR?
            /// 说明：为了最合理的显示错误，用户应该先读出现场的当前值，挨个操作人们可以输入的项目，然后读取错误。
            /// </summary>
            public override string Get_System_Error
            {
                get { return "SYStem:ERRor?"; }
            }
        }
    }
}
