/*
 * Describes instrument models and their SCPI command sets as plain data. BK_Product holds identity
 * strings, and DC_Source adds numeric limits for a DC supply as public fields that a model class
 * fills in its constructor. The SCPI_ classes expose each command as a virtual read-only string
 * property. The base versions return an empty string, except the identification query, so a
 * derived class supplies command text by overriding. Get_Obj_All_Properties reads such an object
 * by reflection and returns only the non-empty commands, paired with readable names.
 */
using System;
using System.Collections.Generic;

namespace BK_Product_Info
{
    /// <summary>
    /// Identity of one instrument. All three are public fields, not properties, so
    /// Get_Obj_All_Properties, which reads properties only, never lists them.
    /// </summary>
    public class BK_Product
    {
        public string Brand;
        public string Series;
        public string Model;
    }

//----------Common Structure----------//
    public class DC_Source : BK_Product
    {
        /// <summary>
        /// Number of output channels; the shown models all set 1.
        /// </summary>
        public int Channel;
        
        //Single Mode
        public double Max_Volt, Min_Volt;
        public double Max_Curr, Min_Curr;
        public double Max_Power;

        /// <summary>
        /// Protection set-point ranges for over-voltage, over-current and over-power, kept as
        /// max/min pairs like the output ranges above.
        /// </summary>
        public double Max_OVP, Min_OVP;
        public double Max_OCP, Min_OCP;
        public double Max_OPP, Min_OPP;

        /// <summary>
        /// Slew-rate ranges for voltage and current; the matching Slew_Volt_Point and
        /// Slew_Curr_Point integers are set alongside them per model.
        /// </summary>
        public double Max_Volt_SlewRate, Min_Volt_SlewRate;
        public double Max_Curr_SlewRate, Min_Curr_SlewRate;

        public int Slew_Volt_Point;
        public int Slew_Curr_Point;

        public int Volt_Point;
        public int Curr_Point;
        public int OVP_Point;
        public int OCP_Point;

        //List Mode
        public int List_Count, Max_List_Num, Min_List_Num;
        /// <summary>
        /// These are limits only: nothing in these types compares a value against them, so range
        /// checks have to be done where values are entered.
        /// </summary>
        public int List_Max_Repeat;
        public double List_Max_Time;
    }

    /// <summary>
    /// Idn is the standard IEEE 488.2 identification query, and it is the one command given a
    /// non-empty default.
    /// </summary>
    public class SCPI_Common
    {
        public virtual string Idn { get { return "*IDN?"; } }
    }

    /// <summary>
    /// Each property is the command string for one interface setting, mostly in Set_/Get_ pairs.
    /// The base returns an empty string for every one, and Get_Obj_All_Properties drops empty
    /// strings.
    /// </summary>
    public class SCPI_Communication
    {
        public virtual string Set_TCPIP_Mode { get { return ""; } }
        public virtual string Get_TCPIP_Mode { get { return ""; } }
        
        public virtual string Set_TCPIP_IP { get { return ""; } }
        public virtual string Get_TCPIP_IP { get { return ""; } }
        
        public virtual string Set_TCPIP_GatWay { get { return ""; } }
        public virtual string Get_TCPIP_GatWay { get { return ""; } }

        public virtual string Set_TCPIP_Mask { get { return ""; } }
        public virtual string Get_TCPIP_Mask { get { return ""; } }
        
        public virtual string Set_TCPIP_Port { get { return ""; } }
        public virtual string Get_TCPIP_Port { get { return ""; } }

        //----------RS232----------//
        public virtual string Set_RS232_Baudrate { get { return ""; } }
        public virtual string Get_RS232_Baudrate { get { return ""; } }

        public virtual string Set_RS232_DataBit { get { return ""; } }
        public virtual string Get_RS232_DataBit { get { return ""; } }

        public virtual string Set_RS232_StopBit { get { return ""; } }
        public virtual string Get_RS232_StopBit { get { return ""; } }
        //----------RS485----------//
        public virtual string Set_RS485_Baudrate { get { return ""; } }
        public virtual string Get_RS485_Baudrate { get { return ""; } }

        public virtual string Set_RS485_DataBit { get { return ""; } }
        public virtual string Get_RS485_DataBit { get { return ""; } }

        public virtual string Set_RS485_StopBit { get { return ""; } }
        public virtual string Get_RS485_StopBit { get { return ""; } }

        //----------GPIB----------//
        public virtual string Set_GPIB_Address { get { return ""; } }
        public virtual string Get_GPIB_Address { get { return ""; } }
    }

    /// <summary>
    /// System-level commands, in Set_/Get_ pairs plus single actions such as Recall_Default. As in
    /// the other command classes, every base value is empty, so only overrides contribute commands.
    /// </summary>
    public class SCPI_System
    {
        public virtual string Get_System_Error { get { return ""; } }
        public virtual string Recall_Default { get { return ""; } }
        public virtual string Get_Version { get { return ""; } }
        public virtual string Set_Beep { get { return ""; } }
        public virtual string Get_Beep { get { return ""; } }

        public virtual string Set_Brand { get { return ""; } }
        public virtual string Get_Brand { get { return ""; } }
        
        public virtual string Set_Model { get { return ""; } }
        public virtual string Get_Model { get { return ""; } }

        public virtual string Set_Date { get { return ""; } }
        public virtual string Get_Date { get { return ""; } }

        public virtual string Set_Time { get { return ""; } }
        public virtual string Get_Time { get { return ""; } }

        public virtual string Set_LXI_Subsystem { get { return ""; } }
        public virtual string Get_LXI_Subsystem { get { return ""; } }

        public virtual string Set_Serial_Number { get { return ""; } }
        public virtual string Get_Serial_Number { get { return ""; } }

        public virtual string Set_Remo_Loc_Status { get { return ""; } }
        public virtual string Get_Remo_Loc_Status { get { return ""; } }
         
        public virtual string Set_Parallel_State { get { return ""; } }
        public virtual string Get_Parallel_State { get { return ""; } }

        public virtual string Set_Parallel_Address { get { return ""; } }
        public virtual string Get_Parallel_Address { get { return ""; } }
    }

    /// <summary>
    /// Output, limit and protection commands for a DC source, grouped by the section comments. This
    /// class holds command text, while DC_Source holds the numeric limits.
    /// </summary>
    public class SCPI_DCS
    {
        //----------Power Source----------//
        //Measure
        public virtual string Get_Output_Volt { get { return ""; } }
        public virtual string Get_Output_Curr { get { return ""; } }
        public virtual string Get_Output_Pow  { get { return ""; } }
        
        //Setting
        public virtual string Set_Volt { get { return ""; } }
        public virtual string Get_Volt_Setting { get { return ""; } }

        public virtual string Set_Curr { get { return ""; } }
        public virtual string Get_Curr_Setting { get { return ""; } }

        //Limit Operation
        public virtual string Set_Volt_Up_Limit { get { return ""; } }
        public virtual string Get_Volt_Up_Limit { get { return ""; } }

        public virtual string Set_Volt_Lo_Limit { get { return ""; } }
        public virtual string Get_Volt_Lo_Limit { get { return ""; } }

        public virtual string Set_Curr_Up_Limit { get { return ""; } }
        public virtual string Get_Curr_Up_Limit { get { return ""; } }

        public virtual string Set_Curr_Lo_Limit { get { return ""; } }
        public virtual string Get_Curr_Lo_Limit { get { return ""; } }

        public virtual string Set_Volt_Slew_Rate { get { return ""; } }
        public virtual string Get_Volt_Slew_Rate { get { return ""; } }

        public virtual string Set_Curr_Slew_Rate { get { return ""; } }
        public virtual string Get_Curr_Slew_Rate { get { return ""; } }

        //Output Control
        public virtual string Get_Output_Mode { get { return ""; } }
        
        public virtual string Set_Output_Status { get { return ""; } }
        public virtual string Get_Output_Status { get { return ""; } }

        public virtual string Set_Volt_Sense { get { return ""; } }
        public virtual string Get_Volt_Sense { get { return ""; } }

        public virtual string Set_OVP_Value  { get { return ""; } }
        public virtual string Get_OVP_Value  { get { return ""; } }

        public virtual string Set_OCP_Value { get { return ""; } }
        public virtual string Get_OCP_Value { get { return ""; } }

        public virtual string Set_OPP_Value { get { return ""; } }
        public virtual string Get_OPP_Value { get { return ""; } }

        public virtual string Set_OVP_Enable { get { return ""; } }
        public virtual string Get_OVP_Enable { get { return ""; } }

        public virtual string Set_OCP_Enable { get { return ""; } }
        public virtual string Get_OCP_Enable { get { return ""; } }

        public virtual string Set_OPP_Enable { get { return ""; } }
        public virtual string Get_OPP_Enable { get { return ""; } }

        public virtual string Set_CCtoCVP_Enable { get { return ""; } }
        public virtual string Get_CCtoCVP_Enable { get { return ""; } }

        public virtual string Set_CVtoCCP_Enable { get { return ""; } }
        public virtual string Get_CVtoCCP_Enable { get { return ""; } }
        
        /// <summary>
        /// Query-only and action-only entries: the Get_*_Trigger queries have no setter, and the
        /// Clr_* commands below have no query.
        /// </summary>
        public virtual string Get_OVP_Trigger { get { return ""; } }
        public virtual string Get_OCP_Trigger { get { return ""; } }
        public virtual string Get_OPP_Trigger { get { return ""; } }

        public virtual string Get_CCtoCV_Trigger { get { return ""; } }
        public virtual string Get_CVtoCC_Trigger { get { return ""; } }

        public virtual string Clr_OVP_Status { get { return ""; } }
        public virtual string Clr_OCP_Status { get { return ""; } }
        public virtual string Clr_OPP_Status { get { return ""; } }
        public virtual string Clr_CCtoCV_Status { get { return ""; } }
        public virtual string Clr_CVtoCC_Status { get { return ""; } }

    }


    /// <summary>
    /// Stateless helper; Get_Obj_All_Properties works on any object, not only the SCPI classes.
    /// </summary>
    public static class Globel_Variable_SCPI
    {
        /// <summary>
        /// Walks every public property of obj's runtime type, so overridden values are the ones
        /// read. obj must be non-null, because GetType is called outside the try. Both out lists
        /// are appended together and stay index-aligned, with names[k] describing sCPIs[k].
        /// Example: an object whose only non-empty property is Set_Volt yields one entry, named
        /// "Set Volt".
        /// </summary>
        public static void Get_Obj_All_Properties(object obj, out List<string> names, out List<string> sCPIs)
        {
            names = new List<string>();
            sCPIs = new List<string>();

            // GetProperties with no arguments returns public instance and static properties in no
            // guaranteed order, so the order of the lists should not be relied on.
            foreach (var Item in obj.GetType().GetProperties())
            {
                // Any failure reading one property skips only that property. Examples are a null
                // value whose ToString throws, or an indexed property that needs arguments.
                try
                {
                    string name = Item.Name;

                    // Non-string properties are included too, through ToString, so a numeric
                    // property would appear as its text.
                    string sCPI = Item.GetValue(obj, null).ToString();
                    
                    // An empty string is the base classes' "no command" value, so this filter
                    // keeps only commands a derived class defined, plus Idn.
                    if (sCPI != "")
                    {
                        sCPIs.Add(sCPI);
                        // Underscores become spaces for display, e.g. Get_Volt_Setting becomes
                        // "Get Volt Setting"; the raw property name is not returned.
                        names.Add(name.Replace("_", " "));
                    }
                }
                catch 
                {
                }
            }

            
        }
    }
}
