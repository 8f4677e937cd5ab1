/*
 * Holds the fixed command strings for a two-output instrument, grouped as constants in one nested
 * class so that callers build messages by plain string use. The group covers identification,
 * output mode and on/off, readback, setpoints, range and averaging, and a stored step program with
 * its queries. Query strings end in "?", and setter prefixes end in a space so that a value can be
 * appended. No state or call order is kept here; any sequencing belongs to the code that sends
 * these strings.
 */
using System.Windows.Forms;
using NationalInstruments.NI4882;
using System.Security.Cryptography;
using System.Management;


namespace Program_Software
{
    /// <summary>
    /// Has only an empty constructor; its useful content is the nested Command constants, which are
    /// reached as DUTClass.Command.NAME without needing an instance.
    /// </summary>
    public class DUTClass
    {
        public DUTClass()
        {
        }

        /// <summary>
        /// All members are compile-time constants, so their text is copied into each calling site,
        /// and changing a value needs the callers rebuilt.
        /// </summary>
        public class Command
        {
            /// <summary>
            /// "*IDN?" is the IEEE 488.2 common identification query.
            /// </summary>
            public const string GET_INFO = "*IDN?";
            public const string RECALL_DEFAULT = "SYS:REC:DEF";
            public const string OUTM_SINGLE = "OUTM SINGLE";
            public const string OUTM_MULTI = "OUTM MULTI";
            public const string TRACK_OFF = "TRACK 0";
            public const string OUTPUT_OPEN1 = "OUT1 1";
            public const string OUTPUT_CLOSE1 = "OUT1 0";
            public const string OUTPUT_OPEN2 = "OUT2 1";
            public const string OUTPUT_CLOSE2 = "OUT2 0";
            public const string OUTPUT_ALL_OPEN = "OUT:ALL 1";
            public const string OUTPUT_ALL_CLOSE = "OUT:ALL 0";
            public const string GET_VOLT_OUTPUT1 = "VOUT1?";
            public const string GET_CURR_OUTPUT1 = "IOUT1?";
            /// <summary>
            /// Two queries joined by a semicolon in one string, so a single message asks for both
            /// output 1 readbacks.
            /// </summary>
            public const string GET_VOLTCURR_OUTPUT1 = "VOUT1?;IOUT1?";
            public const string GET_VOLT_OUTPUT2 = "VOUT2?";
            public const string GET_CURR_OUTPUT2 = "IOUT2?";
            public const string GET_VOLTCURR_OUTPUT2 = "VOUT2?;IOUT2?";
           
            /// <summary>
            /// Trailing space is part of the prefix, for example VOUT_SET1 + "5.000" gives "VSET1
            /// 5.000"; without it the number would run into the header.
            /// </summary>
            public const string VOUT_SET1 = "VSET1 ";
            public const string IOUT_SET1 = "ISET1 ";
            public const string VOUT_SET2 = "VSET2 ";
            public const string IOUT_SET2 = "ISET2 ";
            /// <summary>
            /// The channel 1 setpoint queries carry no "1" suffix, unlike GET_VOLT_SET2 and
            /// GET_CURR_SET2.
            /// </summary>
            public const string GET_VOLT_SET = "VOLT?";
            public const string GET_CURR_SET = "CURR?";
            public const string GET_VOLT_SET2 = "VOLT2?";
            public const string GET_CURR_SET2 = "CURR2?";

            public const string SET_CHANNEL1 = "CHANNEL 1";
            public const string SET_CHANNEL2 = "CHANNEL 2";
            public const string SET_RANG = "RANG ";
            public const string GET_RANG = "RANG?";
            public const string GET_SYS_AVE = "SYS:AVE?";
            public const string SET_SYS_AVE = "SYS:AVE ";

            /// <summary>
            /// PROG setters below with a trailing space take an appended argument, while
            /// SET_PROG_SAVE, SET_PROG_CLE_ALL and the RUN ON/OFF strings are sent as they stand.
            /// </summary>
            public const string SET_PROG_CLE_ALL = "PROG:CLE:ALL";
            public const string SET_PROG = "PROG ";
            public const string SET_PROG_REP = "PROG:REP ";
            public const string SET_PROG_TOTA = "PROG:TOTA ";
            public const string SET_PROG_STEP = "PROG:STEP ";
            public const string SET_PROG_STEP_VOLT = "PROG:STEP:VOLT ";
            public const string SET_PROG_STEP_VOLT_SR = "PROG:STEP:VOLT:SR ";
            public const string SET_PROG_STEP_CURR = "PROG:STEP:CURR ";
            public const string SET_PROG_STEP_VOLT2 = "PROG:STEP:VOLT2 ";
            public const string SET_PROG_STEP_VOLT2_SR = "PROG:STEP:VOLT2:SR ";
            public const string SET_PROG_STEP_CURR2 = "PROG:STEP:CURR2 ";
            public const string SET_PROG_STEP_ONT = "PROG:STEP:ONT ";
            public const string SET_PROG_NEXT = "PROG:NEXT ";
            public const string SET_PROG_SAVE = "PROG:SAV";
            public const string SET_PROG_RUN_ON = "PROG:RUN ON";
            public const string SET_PROG_RUN_OFF = "PROG:RUN OFF";

            /// <summary>
            /// Query counterparts of the PROG setters above, each being the setter header followed
            /// by "?".
            /// </summary>
            public const string GET_PROG_TOTA = "PROG:TOTA?";
            public const string GET_PROG_REP = "PROG:REP?";
            public const string GET_PROG_NEXT = "PROG:NEXT?";
            public const string GET_PROG_STEP_VOLT = "PROG:STEP:VOLT?";
            public const string GET_PROG_STEP_VOLT_SR = "PROG:STEP:VOLT:SR?";
            public const string GET_PROG_STEP_CURR = "PROG:STEP:CURR?";
            public const string GET_PROG_STEP_VOLT2 = "PROG:STEP:VOLT2?";
            public const string GET_PROG_STEP_VOLT2_SR = "PROG:STEP:VOLT2:SR?";
            public const string GET_PROG_STEP_CURR2 = "PROG:STEP:CURR2?";
            public const string GET_PROG_STEP_ONT = "PROG:STEP:ONT?";
            /// <summary>
            /// The name says STATE, but the text queries PROG:RUN, the counterpart of
            /// SET_PROG_RUN_ON and SET_PROG_RUN_OFF.
            /// </summary>
            public const string GET_PROG_STATE = "PROG:RUN?";
        }
    }
}
