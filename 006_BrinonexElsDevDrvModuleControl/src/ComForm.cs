/*
 * Sends commands to an instrument over a serial port and turns its replies into values for the
 * module control object g_ModuleControl. Each public command method waits until no other command
 * is flagged as running. It then builds an ASCII request of ID, command code, index and data, and
 * passes it to SendCommandAndRetry or SendCommand, which add a checksum, wrap the text in STX and
 * ETX and block on m_WaitForReplyCode. Received bytes reach serialPort_DataReceived, directly on
 * .NET or through StartMonoReceiveLoop on Mono; they are appended to m_acBuffer and parsed by
 * IsValidCommandReply or IsValidDataReply into the m_sID, m_sCMD, m_sIDX, m_sDATA and m_sCS
 * fields, and OnReplyCode then stores a reply code and wakes the waiting sender. The sender reads
 * m_cReplyCode and the parsed fields under m_Sync_cReplyCode to return true or false and fill its
 * ref parameters, and an exchange that gets no reply sets m_bCommunicationError, after which most
 * command methods return false without sending.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Ixlabex.DevDrvIF.Common;

namespace Brinonex.Els.DevDrvModuleControl
{
    /// <summary>
    /// This is the hardware dependent part of the Dev driver module of the ELS 
    /// </summary>
    public partial class ComForm : UserControl
    {
        #region Communication Related Constants
        /// <summary>
        /// Milliseconds each send waits for any reply. SendCommandAndRetry makes up to three tries,
        /// so a silent device blocks the calling thread for about six seconds before
        /// m_bCommunicationError is set.
        /// </summary>
        private const int m_ciCommunicationTimeout = 2000;
        /// <summary>
        /// Subtracted from the requested rate in SetGasFlowRate before it is encoded, and added
        /// back in GetProgrammedFlowRate, so a rate set as 1.8 is read back as 1.8.
        /// GetActualFlowRate returns the device value without it.
        /// </summary>
        private const float m_cfGasFlowOffset = 0.8f;


        // Command codes
        private const char   STX                = (char)0x02,
                             ETX                = (char)0x03;
        /// <summary>
        /// Single-byte replies. serialPort_DataReceived passes any of these three bytes found while
        /// scanning the buffer straight to OnReplyCode, and every command method returns true only
        /// when the stored code is ACK; NACK, NACK0 or any other code give false.
        /// </summary>
        private const char   ACK                = (char)0x06,
                             NACK               = (char)0x15,
                             NACK0              = (char)0x18;
        /// <summary>
        /// First two characters of every request built here. A request is ID + command code + "00"
        /// + data, where data is eight hex digits for set commands and empty for queries and buffer
        /// commands; SendCommand then adds the checksum and the STX and ETX bytes.
        /// </summary>
        private const string ID                 = "01";
        /// <summary>
        /// Two-character hex codes sent as text and compared as strings with m_sCMD in replies.
        /// Replies to codes 80, 81, 83 and 84 are variable-length data replies parsed by
        /// IsValidDataReply; replies to the other codes are parsed as fixed 18-character frames by
        /// IsValidCommandReply.
        /// </summary>
        private const string CMD_SetOperationalMode               = "00",
                             CMD_SetEvaporatorTemperature         = "01",
                             CMD_SetNebulizerTemperature          = "02",
                             CMD_SetGasFlowRate                   = "03",
                             CMD_Autozero                         = "04",
                             CMD_GetStatus                        = "05",
                             CMD_GetEvaporatorProgrammedTemperature = "06",
                             CMD_GetNebulizerProgrammedTemperature= "07",
                             CMD_GetProgrammedFlowRate            = "08",
                             CMD_GetActualEvaporatorTemperature   = "09",
                             CMD_GetActualNebulizerTemperature    = "0A",
                             CMD_GetActualFlowRate                = "0B",
                             CMD_GetAnalogVoltage                 = "0C",    // Testing
                             CMD_SetLightSourceIntensity          = "0D",
                             CMD_GetLightSourceIntensity          = "0E",
                             CMD_SetActiveMethod                  = "0F",    
                             CMD_GetActiveMethod                  = "10",
                             CMD_LockKeypad                       = "11",    
                             CMD_ClearError                       = "12",
                             CMD_GetErrorCode                     = "14",
                             CMD_GetFirmwareRevision              = "15",
                             CMD_SetPMTGain                       = "16",
                             CMD_GetPMTGain                       = "17",
                             CMD_SetSmoothWidth                   = "18",
                             CMD_GetSmoothWidth                   = "19",
                             CMD_SetDeviceIdentifier              = "1A",    
                             CMD_GetDeviceIdentifier              = "1B",
                             CMD_SetTimetableParameter            = "1C",    
                             CMD_GetSamplingRate                  = "1E",    
  
                             CMD_GetBufferedData                  = "80",
                             CMD_RepeatBufferedData               = "81",
                             CMD_ResetBuffer                      = "82",
                             CMD_GetBufferedDataLong              = "83",
                             CMD_RepeatBufferedDataLong           = "84"; 
        #endregion
        

        /// <summary>
        /// Owning module control object. It supplies localized messages through rm.res, logging
        /// through FireLogging, the configured model version and the sampling rate used to turn
        /// sample indices into times, so it must be assigned before any command method that uses it
        /// is called.
        /// </summary>
        internal DevDrvModuleControlCls g_ModuleControl;
        /// <summary>
        /// Set by SendCommandAndRetry when three tries get no reply. While it is true, every
        /// command method except GetBufferedData, RepeatBufferedData and ResetBuffer returns false
        /// at once. Of this class's methods, only GetBufferedData and RepeatBufferedData set it
        /// back to false, on any reply.
        /// </summary>
        internal bool m_bCommunicationError;

        #region Communication Related Variables

        /// <summary>
        /// Reset before each send and set by OnReplyCode on the receive thread; the sender blocks
        /// on it for up to m_ciCommunicationTimeout. As a manual-reset event it stays signalled
        /// after a reply until the next send resets it.
        /// </summary>
        System.Threading.ManualResetEvent m_WaitForReplyCode = new System.Threading.ManualResetEvent(false);
        /// <summary>
        /// Last reply code handed to OnReplyCode: ACK after a valid frame of a listed command or a
        /// bare ACK byte, or NACK or NACK0 when the device sent that byte. It keeps its value
        /// between exchanges, so it is read only after a completed wait.
        /// </summary>
        char m_cReplyCode;
        /// <summary>
        /// Lock taken by OnReplyCode while it writes m_cReplyCode, and by every command method
        /// while it reads m_cReplyCode and decodes the parsed reply fields.
        /// </summary>
        object m_Sync_cReplyCode = new object();

        /// <summary>
        /// Receive buffer holding one char per received byte, codes 0 to 255.
        /// serialPort_DataReceived appends to it and trims it, and ResetSerialDataBuffer replaces
        /// it with an empty array. It starts as an empty array so that the first append can read
        /// its Length.
        /// </summary>
        public char[] m_acBuffer;
        internal int m_iBufferSize;


        /// <summary>
        /// Absolute index of the newest sample handed out by the buffer reads, counting wraps of
        /// the 16-bit device timestamp. Each new index is compared with it to detect a wrap, and
        /// ResetBuffer sets it to 0 on ACK.
        /// </summary>
        uint m_uiTotalDataPoints;
        /// <summary>
        /// Number of times the 16-bit device timestamp has wrapped. Each wrap adds 65536 to the
        /// sample indices computed in GetBufferedData and RepeatBufferedData.
        /// </summary>
        uint m_uiTimestampOverflows;
        /// <summary>
        /// Busy flags that each command method polls every 10 ms before sending. Each command sets
        /// m_bSendCommandInProgress before its send and clears it after the wait, so a reply is
        /// matched to one outstanding request.
        /// </summary>
        bool m_bSendCommandInProgress,
             m_bReceiveCommandInProgress;
        /// <summary>
        /// True only while DoEvents is pumping the message loop.
        /// </summary>
        bool m_bDoEvents;

        /// <summary>
        /// Fields of the last frame parsed by IsValidCommandReply or IsValidDataReply, kept in
        /// received text form: two-character ID, command and index, the data (eight hex digits, or
        /// raw bytes for buffer replies) and the two-character checksum. They are written on the
        /// receive thread and read by the command methods after the wait.
        /// </summary>
        string m_sID   = "00",
               m_sCMD  = "00",
               m_sIDX  = "00",
               m_sDATA = "00000000",
               m_sCS   = "00";
        #endregion

        /// <summary>
        /// InitializeComponent creates the serial port at 19200 baud with DataReceived wired to
        /// serialPort_DataReceived. The receive buffer starts empty rather than null because the
        /// handler resizes it and reads its Length.
        /// </summary>
        public ComForm()
        {
            InitializeComponent();
            m_acBuffer = new char[0];
        }

        /// <summary>
        /// For Mono, whose SerialPort differs from .NET's (see StartMonoReceiveLoop).
        /// </summary>
        internal static readonly bool IsMono = Type.GetType("Mono.Runtime") != null;

        /// <summary>
        /// For Mono: its SerialPort raises no DataReceived, so while the port is open this loop
        /// hands received bytes to serialPort_DataReceived. Does nothing on .NET.
        /// </summary>
        internal void StartMonoReceiveLoop()
        {
            if (!IsMono) return;
            // The thread checks IsOpen before its first poll, so this must be called after the
            // port is opened; on a closed port the thread ends at once. It also ends on its own
            // once the port is closed.
            System.Threading.Thread receiver = new System.Threading.Thread(() =>
            {
                while (serialPort.IsOpen)
                {
                    // Polls every 2 ms and calls the handler with null event arguments, which the
                    // handler never reads. Any exception is swallowed and followed by the same 2
                    // ms pause, so the loop ends only when IsOpen turns false.
                    try { if (serialPort.BytesToRead > 0) serialPort_DataReceived(serialPort, null); else Wait(2); }
                    catch (Exception) { Wait(2); }
                }
            });
            // A background thread does not keep the process running after the foreground threads
            // end.
            receiver.IsBackground = true;
            receiver.Start();
        }

        #region Communication Wait and DoEvents
        /// <summary>
        /// Blocks the calling thread without pumping messages. The command methods use it to poll
        /// the busy flags in 10 ms steps, so on the UI thread the form does not repaint during that
        /// wait.
        /// </summary>
        internal void Wait(int iMilliSec)
        {
            System.Threading.Thread.Sleep(iMilliSec);
        }

        internal void DoEvents()
        {
            // The flag brackets the call, so it is true exactly while Application.DoEvents may run
            // other event handlers on this thread.
            m_bDoEvents = true;
            Application.DoEvents();
            m_bDoEvents = false;
        }
        #endregion

        /// <summary>
        /// Calculates the checksum of a command datagram
        /// </summary>
        /// <param name="sCommand">The command datagram</param>
        /// <returns>Two character checksum as string</returns>
        private string GetChecksum(string sCommand)
        {
            string sCS = "";
            int iTotal = 0,
                iHi = 0,
                iLo = 0,
                iFinal = 0;

            // Adds the character codes of the whole text, which excludes STX, ETX and the checksum
            // itself. Example: "010500" is 48+49+48+53+48+48 = 294.
            foreach (char cCommand in sCommand)
            {
                iTotal += (int)cCommand;
            }
            iHi = iTotal / 256;
            iLo = iTotal % 256;
            // The high part of the sum is added once to the full sum before the low byte is kept.
            // For "010500": iHi = 294 / 256 = 1, and (294 + 1) % 256 = 39.
            iFinal = (iTotal + iHi) % 256;

            // X2 gives two upper-case hex digits, 39 becomes "27". Replies are checked with an
            // ordinal string compare, so the device must send upper-case checksums for them to
            // match.
            sCS = String.Format("{0:X2}", iFinal);

            return sCS;
        }

        /// <summary>
        /// Checks whether the command reply refering to the beginning of the buffer is fully received and valid or not
        /// </summary>
        /// <param name="riIdx">Index of the STX in the buffer on input and index of the ETX of the reply on output</param>
        /// <returns>True if valid command reply is present otherwise false</returns>
        private bool IsValidCommandReply(ref int riIdx)
        {
            // The frame starting at the STX at riIdx holds the ID at +1..+2, the command at
            // +3..+4, the index at +5..+6, eight data characters at +7..+14, the checksum at
            // +15..+16 and ETX at +17, 18 characters in all. With fewer than 18 characters from
            // riIdx to the end, nothing is parsed and false is returned with riIdx unchanged, so
            // the caller can wait for more bytes.
            int iBufUpperBound = m_acBuffer.GetUpperBound(0);
            bool bRet = false;

            // First we need all characters until the ETX
            if (iBufUpperBound - riIdx >= 17            //(iBufUpperBound is also checked)
                && (char)ETX == m_acBuffer[riIdx+17])
            {
                // Now we can get the string values
                m_sID   = "" + m_acBuffer[riIdx+ 1] + m_acBuffer[riIdx+ 2];
                // The m_s fields are overwritten before the command code and checksum are checked,
                // so after a false result they hold the rejected frame's values.
                m_sCMD  = "" + m_acBuffer[riIdx+ 3] + m_acBuffer[riIdx+ 4];
                m_sIDX  = "" + m_acBuffer[riIdx+ 5] + m_acBuffer[riIdx+ 6];
                m_sDATA = "" + m_acBuffer[riIdx+ 7] + m_acBuffer[riIdx+ 8] + m_acBuffer[riIdx+ 9] + m_acBuffer[riIdx+10] + 
                              m_acBuffer[riIdx+11] + m_acBuffer[riIdx+12] + m_acBuffer[riIdx+13] + m_acBuffer[riIdx+14];
                m_sCS   = "" + m_acBuffer[riIdx+15] + m_acBuffer[riIdx+16];

                // Exclude the commands for reading the buffer
                switch (m_sCMD)
                {
                    // Buffer-read replies have a different layout. For these codes false is
                    // returned without moving riIdx, so serialPort_DataReceived hands the same STX
                    // to IsValidDataReply.
                    case CMD_GetBufferedData:
                    case CMD_RepeatBufferedData:
                    case CMD_GetBufferedDataLong:
                    case CMD_RepeatBufferedDataLong:
                        break;
                    default:
                        // The checksum covers the 16 characters between STX and the checksum, the
                        // same text that SendCommand checksums for a request.
                        if (m_sCS == GetChecksum(m_sID + m_sCMD + m_sIDX + m_sDATA))
                        {
                            bRet = true;
                        }
                        // riIdx moves to the ETX even when the checksum does not match. After a
                        // false result the caller therefore calls IsValidDataReply with the
                        // advanced index.
                        riIdx += 17;
                        break;
                }
            }
            return bRet;
        }

        /// <summary>
        /// Checks whether a data reply refering to the beginning of the buffer is fully received and valid or not
        /// </summary>
        /// <param name="riIdx">Index of the beginning of the data reply in the buffer on input and index of the ETX of the reply on output</param>
        /// <returns>True if valid data reply is present otherwise false</returns>
        /// <remarks>iBufferSize:=STX+ID+CMD+n+data+CS+ETX</remarks>
        private bool IsValidDataReply(ref int riIdx)
        {
            int iBufUpperBound = m_acBuffer.GetUpperBound(0);
            // The data reply starting at riIdx holds the ID at +1..+2, the command at +3..+4, the
            // data length byLen as two hex digits at +5..+6, byLen raw data characters from +7,
            // two checksum characters, and ETX at +7+byLen+2. At least ten characters are needed
            // before the header can be read; with fewer, false is returned with riIdx unchanged.
            bool bRet = false;

            // First we need all characters until the ETX
            if (iBufUpperBound - riIdx >= 9)
            {
                // First we can get the string values
                m_sID   = "" + m_acBuffer[riIdx + 1] + m_acBuffer[riIdx + 2];
                // As in IsValidCommandReply, the header fields are written before the command code
                // is known to be a buffer read.
                m_sCMD  = "" + m_acBuffer[riIdx + 3] + m_acBuffer[riIdx + 4];
                m_sIDX  = "" + m_acBuffer[riIdx + 5] + m_acBuffer[riIdx + 6];
                m_sDATA = "" ;

                // Only commands for reading the buffer are valid
                switch (m_sCMD)
                {
                    case CMD_GetBufferedData:
                    case CMD_RepeatBufferedData:
                    case CMD_GetBufferedDataLong:
                    case CMD_RepeatBufferedDataLong:
                        // Get the length of the rest of the message
                        byte byLen = System.Convert.ToByte(m_sIDX, 16);
                        // The index field gives the data length; Convert.ToByte throws
                        // FormatException if those two characters are not hex digits. 6 + byLen +
                        // 3 is the ETX offset, the same as 7 + byLen + 2. Example: byLen 5 puts
                        // the data at +7..+11, the checksum at +12..+13 and ETX at +14. If the ETX
                        // has not arrived yet, false is returned with riIdx still at the STX.
                        if (iBufUpperBound - riIdx >= 6 + byLen + 3           // Check whether ETX already is received
                            && (char)ETX == m_acBuffer[riIdx + 6 + byLen + 3])
                        {
                            string sBuf_Binary = "";

                            // Create the data string
                            m_sDATA = "";
                            int i;
                            // The data characters are raw bytes, one per character, copied
                            // unchanged into m_sDATA; GetBufferedData and RepeatBufferedData
                            // decode them from there. byLen 0 leaves m_sDATA empty.
                            for (i = 0; i < byLen; i++)
                            {
                                m_sDATA += m_acBuffer[riIdx + 7 + i];
                                sBuf_Binary += string.Format("{0:X2}", (int)(m_acBuffer[riIdx + 7 + i]));
                            }

                            // After the loop i equals byLen, so these are the two characters right
                            // after the data.
                            m_sCS = "" + m_acBuffer[riIdx + 7 + i] + m_acBuffer[riIdx + 7 + i+1];
                            // The checksum covers the ID, command, length field and raw data,
                            // computed the same way as for any other frame.
                            if (m_sCS == GetChecksum(m_sID + m_sCMD + m_sIDX + m_sDATA))
                            {
                                bRet = true;
                            }
                            // riIdx ends on the ETX whether or not the checksum matched. For byLen
                            // 5 it moves forward by 7 + 5 + 2 = 14.
                            riIdx += 7 + i + 2;
                        }
                        break;
                    default:
                        break;
                }
            }
            return bRet;
        }

        /// <summary>
        /// Resets the serial data buffer to an empty buffer
        /// </summary>
        public void ResetSerialDataBuffer()
        {
            // Drops any partly received reply. SendCommandAndRetry and the buffer reads call it
            // after a timeout, so leftover bytes are not joined with the answer to the next
            // request.
            m_acBuffer = new char[0];
        }

        /// <summary>
        /// Sends the string in the caller's argument
        /// </summary>
        /// <param name="sCommand">the command to send</param>
        private void SendCommand(string sCommand)
        {
            try
            {
                // The checksum is computed over the bare request before framing. For "010500" the
                // bytes written are STX, "010500", "27" and ETX.
                sCommand += GetChecksum(sCommand);
            	sCommand = (char)STX + sCommand + (char)ETX;
                // Any exception from Write, for example on a closed port, is swallowed; the caller
                // only sees that no reply arrives and times out.
                serialPort.Write(sCommand);
            }
            catch (Exception)
            {
            }
        }
        #region Commands

        /// <summary>
        /// Every set command follows the same order: refuse while m_bCommunicationError is set,
        /// check the argument, wait for the busy flags, send with retries, then map the reply code,
        /// where ACK gives true and everything else false. Here only modes 0 and 1 are accepted.
        /// </summary>
        public bool SetOperationalMode(int iMode)
        {
            if (m_bCommunicationError)
            {
                return false;
            }
            if (0 > iMode || 1 < iMode)
            {
                return false;
            }
            // Polls without a limit until neither flag is set; the send flag is set right after,
            // so other callers wait until this exchange ends.
            while (m_bReceiveCommandInProgress || m_bSendCommandInProgress)
            {
                Wait(10);
            }
            m_bSendCommandInProgress = true;
            string sCommand = "000000";
            switch (iMode)
            {
                case 1:
                    // Mode 1 gives data "00000001". Mode 0 appends the value of
                    // CMD_SetOperationalMode, "00", so its data is "00000000".
                    sCommand += "01";
                    break;
                default:
                    sCommand += CMD_SetOperationalMode;
                    break;
            }

            // Example for mode 1: "01" + "00" + "00" + "00000001", i.e. "010000" followed by the
            // eight data characters.
            string rsCommand = ID + CMD_SetOperationalMode + "00" + sCommand;
            // Blocks for up to three timeouts. If no reply arrives, the localized message is
            // logged and m_bCommunicationError is set.
            SendCommandAndRetry(rsCommand, g_ModuleControl.rm.res.GetString("res_Error_on_CMD_SetOperationalMode"));
            // Cleared before the reply is checked, so the next command can proceed whether or not
            // this one got an answer.
            m_bSendCommandInProgress = false;
            // m_cReplyCode is read only after a completed exchange; after a timeout it could still
            // hold an earlier command's code.
            if (false == m_bCommunicationError)
            {
                lock (m_Sync_cReplyCode)
                {
                    switch (m_cReplyCode)
                    {
                        case ACK:
                            return true;

                        case NACK:
                            return false;

                        case NACK0:
                            return false;

                        default:
                            break;
                    }
                }
            }
            return false;
        }

        public bool SetEvaporatorTemperature(int iTemp)
        {
            if (m_bCommunicationError)
            {
                return false;
            }
            // The configured model version, cast to int, selects the allowed range: 10 to 80 for
            // the version listed first, 25 to 120 for the other version and any unlisted value. A
            // temperature of 0 passes either check.
            switch ((int)g_ModuleControl.m_Config.ModelVersion.dValue)
            {
                case (int)CommonClasses.g_ModelVersion.PL_ELSD_2100_ICE:
                    if (0 != iTemp && (10 > iTemp || 80 < iTemp))
                    {
                        return false;
                    }
                    break;
                case (int)CommonClasses.g_ModelVersion.PL_ELSD_2100:
                default:
                    if (0 != iTemp && (25 > iTemp || 120 < iTemp))
                    {
                        return false;
                    }
                    break;
            }
            
            while (m_bReceiveCommandInProgress || m_bSendCommandInProgress)
            {
                Wait(10);
            }
            m_bSendCommandInProgress = true;
            string sCommand = "000000";

            // The temperature goes into the last data byte as two hex digits, so 100 becomes "64"
            // and the data "00000064". The value 0 is sent as "00" through the
            // CMD_SetOperationalMode constant.
            switch (iTemp)
            {
                case 0:
                    sCommand += CMD_SetOperationalMode;
                    break;
                default:
                    sCommand += string.Format("{0:X2}", iTemp);
                    break;
            }

            string rsCommand = ID + CMD_SetEvaporatorTemperature + "00" + sCommand;
            SendCommandAndRetry(rsCommand, g_ModuleControl.rm.res.GetString("res_Error_on_CMD_SetEvaporatorTemperature"));
            m_bSendCommandInProgress = false;
            if (false == m_bCommunicationError)
            {
                lock (m_Sync_cReplyCode)
                {
                    switch (m_cReplyCode)
                    {
                        case ACK:
                            return true;

                        case NACK:
                            return false;

                        case NACK0:
                            return false;

                        default:
                            break;
                    }
                }
            }
            return false;
        }

        public bool SetNebulizerTemperature(int iTemp)
        {
            if (m_bCommunicationError)
            {
                return false;
            }
            // Accepts 0 or 25 to 90, encoded like the evaporator temperature: 40 gives the data
            // "00000028".
            if (0 != iTemp && (25 > iTemp || 90 < iTemp))
            {
                return false;
            }
            while (m_bReceiveCommandInProgress || m_bSendCommandInProgress)
            {
                Wait(10);
            }
            m_bSendCommandInProgress = true;
            string sCommand = "000000";

            switch (iTemp)
            {
                case 0:
                    sCommand += CMD_SetOperationalMode;
                    break;
                default:
                    sCommand += string.Format("{0:X2}", iTemp);
                    break;
            }

            string rsCommand = ID + CMD_SetNebulizerTemperature + "00" + sCommand;
            SendCommandAndRetry(rsCommand, g_ModuleControl.rm.res.GetString("res_Error_on_CMD_SetNebulizerTemperature"));
            m_bSendCommandInProgress = false;
            if (false == m_bCommunicationError)
            {
                lock (m_Sync_cReplyCode)
                {
                    switch (m_cReplyCode)
                    {
                        case ACK:
                            return true;

                        case NACK:
                            return false;

                        case NACK0:
                            return false;

                        default:
                            break;
                    }
                }
            }
            return false;
        }

        public bool SetGasFlowRate(float fGasFlowRate)
        {
            if (m_bCommunicationError)
            {
                return false;
            }
            // The range check uses the rate before the offset, so after subtracting 0.8 the device
            // receives roughly 0.1 to 2.45.
            if (0.9f > fGasFlowRate || 3.25f < fGasFlowRate)
            {
                return false;
            }
            while (m_bReceiveCommandInProgress || m_bSendCommandInProgress)
            {
                Wait(10);
            }
            m_bSendCommandInProgress = true;
            string sCommand = "";
            // Because effective flow can be less than 1 L/min a hardware change was done
            // to reduce the minimum flow that still can be set. So now offset always has
            // to be substracted in the software.
            byte[] aByte = BitConverter.GetBytes(fGasFlowRate - ((float)m_cfGasFlowOffset));
            // BitConverter returns the float's bytes in machine order, least significant first on
            // little-endian machines. Writing them from aByte[3] down sends the IEEE 754 value
            // most significant byte first as eight hex digits, the order the Get methods decode.
            sCommand = string.Format("{0:X2}{1:X2}{2:X2}{3:X2}", aByte[3], aByte[2], aByte[1], aByte[0]);

            string rsCommand = ID + CMD_SetGasFlowRate + "00" + sCommand;

            SendCommandAndRetry(rsCommand, g_ModuleControl.rm.res.GetString("res_Error_on_CMD_SetGasFlowRate"));
            m_bSendCommandInProgress = false;
            if ( false == m_bCommunicationError)
            {
                lock (m_Sync_cReplyCode)
                {
                    switch (m_cReplyCode)
                    {
                        case ACK:
                            return true;

                        case NACK:
                            return false;

                        case NACK0:
                            return false;

                        default:
                            break;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Sends all-zero data and on ACK logs a success message through FireLogging; none of the
        /// other set commands log their success.
        /// </summary>
        public bool Autozero()
        {
            if (m_bCommunicationError)
            {
                return false;
            }
            while (m_bReceiveCommandInProgress || m_bSendCommandInProgress)
            {
                Wait(10);
            }
            m_bSendCommandInProgress = true;
            string sCommand = "00000000";
            string rsCommand = ID + CMD_Autozero + "00" + sCommand;
            SendCommandAndRetry(rsCommand, g_ModuleControl.rm.res.GetString("res_Error_on_CMD_Autozero"));
            m_bSendCommandInProgress = false;
            if (false == m_bCommunicationError)
            {
                lock (m_Sync_cReplyCode)
                {
                    switch (m_cReplyCode)
                    {
                        case ACK:
                            g_ModuleControl.FireLogging((int)EnumLogType.Information,
                                                     g_ModuleControl.rm.res.GetString("res_Autozero_succeeded"), 0);
                            return true;

                        case NACK:
                            return false;

                        case NACK0:
                            return false;

                        default:
                            break;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Accepts 0 to 100 as one hex byte: 75 becomes the data "0000004B".
        /// </summary>
        public bool SetLightSourceIntensity(int iIntensity)
        {
            if (m_bCommunicationError)
            {
                return false;
            }
            if (0 > iIntensity || 100 < iIntensity)
            {
                return false;
            }
            while (m_bReceiveCommandInProgress || m_bSendCommandInProgress)
            {
                Wait(10);
            }
            m_bSendCommandInProgress = true;
            string sCommand = "000000";
            sCommand += (string.Format("{0:X2}", iIntensity));

            string rsCommand = ID + CMD_SetLightSourceIntensity + "00" + sCommand;
            SendCommandAndRetry(rsCommand, g_ModuleControl.rm.res.GetString("res_Error_on_CMD_SetLightSourceIntensity"));
            m_bSendCommandInProgress = false;
            if (false == m_bCommunicationError)
            {
                lock (m_Sync_cReplyCode)
                {
                    switch (m_cReplyCode)
                    {
                        case ACK:
                            return true;

                        case NACK:
                            return false;

                        case NACK0:
                            return false;

                        default:
                            break;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Accepts method numbers 0 to 10: 10 is sent as the data "0000000A".
        /// </summary>
        public bool SetActiveMethod(int iMethod)
        {
            if (m_bCommunicationError)
            {
                return false;
            }
            if (0 > iMethod || 10 < iMethod)
            {
                return false;
            }
            while (m_bReceiveCommandInProgress || m_bSendCommandInProgress)
            {
                Wait(10);
            }
            m_bSendCommandInProgress = true;
            string sCommand = "000000";
            sCommand += (string.Format("{0:X2}", iMethod));

            string rsCommand = ID + CMD_SetActiveMethod + "00" + sCommand;
            SendCommandAndRetry(rsCommand, g_ModuleControl.rm.res.GetString("res_Error_on_CMD_SetActiveMethod"));
            m_bSendCommandInProgress = false;
            if (false == m_bCommunicationError)
            {
                lock (m_Sync_cReplyCode)
                {
                    switch (m_cReplyCode)
                    {
                        case ACK:
                            return true;

                        case NACK:
                            return false;

                        case NACK0:
                            return false;

                        default:
                            break;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Accepts 0 or 1 only, sent as the data "00000000" or "00000001".
        /// </summary>
        public bool LockKeypad(int iLock)
        {
            if (m_bCommunicationError)
            {
                return false;
            }
            if (0 > iLock || 1 < iLock)
            {
                return false;
            }
            while (m_bReceiveCommandInProgress || m_bSendCommandInProgress)
            {
                Wait(10);
            }
            m_bSendCommandInProgress = true;
            string sCommand = "000000";
            sCommand += (string.Format("{0:X2}", iLock));

            string rsCommand = ID + CMD_LockKeypad + "00" + sCommand;
            SendCommandAndRetry(rsCommand, g_ModuleControl.rm.res.GetString("res_Error_on_CMD_LockKeypad"));
            m_bSendCommandInProgress = false;
            if (false == m_bCommunicationError)
            {
                lock (m_Sync_cReplyCode)
                {
                    switch (m_cReplyCode)
                    {
                        case ACK:
                            return true;

                        case NACK:
                            return false;

                        case NACK0:
                            return false;

                        default:
                            break;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Takes no argument; the data field is all zeros.
        /// </summary>
        public bool ClearError()
        {
            if (m_bCommunicationError)
            {
                return false;
            }
            while (m_bReceiveCommandInProgress || m_bSendCommandInProgress)
            {
                Wait(10);
            }
            m_bSendCommandInProgress = true;
            string sCommand = "00000000";

            string rsCommand = ID + CMD_ClearError + "00" + sCommand;
            SendCommandAndRetry(rsCommand, g_ModuleControl.rm.res.GetString("res_Error_on_CMD_ClearError"));
            m_bSendCommandInProgress = false;
            if (false == m_bCommunicationError)
            {
                lock (m_Sync_cReplyCode)
                {
                    switch (m_cReplyCode)
                    {
                        case ACK:
                            return true;

                        case NACK:
                            return false;

                        case NACK0:
                            return false;

                        default:
                            break;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Accepts gains from 1 to 10, sent as an IEEE 754 float with the most significant byte
        /// first.
        /// </summary>
        public bool SetPMTGain(float fGain)
        {
            if (m_bCommunicationError)
            {
                return false;
            }
            if (1 > fGain || 10 < fGain)
            {
                return false;
            }
            while (m_bReceiveCommandInProgress || m_bSendCommandInProgress)
            {
                Wait(10);
            }
            m_bSendCommandInProgress = true;
            string sCommand = "";
            byte[] aByte = BitConverter.GetBytes(fGain);
            // Same byte order as SetGasFlowRate but without an offset: 2.0 has the bits 0x40000000
            // and is sent as the data "40000000".
            sCommand = string.Format("{0:X2}{1:X2}{2:X2}{3:X2}", aByte[3], aByte[2], aByte[1], aByte[0]);

            string rsCommand = ID + CMD_SetPMTGain + "00" + sCommand;

            SendCommandAndRetry(rsCommand, g_ModuleControl.rm.res.GetString("res_Error_on_CMD_SetPMTGain"));
            m_bSendCommandInProgress = false;
            if (false == m_bCommunicationError)
            {
                lock (m_Sync_cReplyCode)
                {
                    switch (m_cReplyCode)
                    {
                        case ACK:
                            return true;

                        case NACK:
                            return false;

                        case NACK0:
                            return false;

                        default:
                            break;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Accepts 1 to 50 data points as one hex byte: 20 becomes "00000014".
        /// </summary>
        public bool SetSmoothWidth(int iDataPoints)
        {
            if (m_bCommunicationError)
            {
                return false;
            }
            if (1 > iDataPoints || 50 < iDataPoints)
            {
                return false;
            }
            while (m_bReceiveCommandInProgress || m_bSendCommandInProgress)
            {
                Wait(10);
            }
            m_bSendCommandInProgress = true;
            string sCommand = "000000";
            sCommand += (string.Format("{0:X2}", iDataPoints));

            string rsCommand = ID + CMD_SetSmoothWidth + "00" + sCommand;
            SendCommandAndRetry(rsCommand, g_ModuleControl.rm.res.GetString("res_Error_on_CMD_SetSmoothWidth"));
            m_bSendCommandInProgress = false;
            if (false == m_bCommunicationError)
            {
                lock (m_Sync_cReplyCode)
                {
                    switch (m_cReplyCode)
                    {
                        case ACK:
                            return true;

                        case NACK:
                            return false;

                        case NACK0:
                            return false;

                        default:
                            break;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Accepts 1 to 255, so the value always fits the single hex byte: 255 becomes "000000FF".
        /// Requests built here still start with the fixed ID "01".
        /// </summary>
        public bool SetDeviceIdentifier(int iDeviceId)
        {
            if (m_bCommunicationError)
            {
                return false;
            }
            if (1 > iDeviceId || 255 < iDeviceId)
            {
                return false;
            }
            while (m_bReceiveCommandInProgress || m_bSendCommandInProgress)
            {
                Wait(10);
            }
            m_bSendCommandInProgress = true;
            string sCommand = "000000";
            sCommand += (string.Format("{0:X2}", iDeviceId));

            string rsCommand = ID + CMD_SetDeviceIdentifier + "00" + sCommand;
            SendCommandAndRetry(rsCommand, g_ModuleControl.rm.res.GetString("res_Error_on_CMD_SetDeviceIdentifier"));
            m_bSendCommandInProgress = false;
            if (false == m_bCommunicationError)
            {
                lock (m_Sync_cReplyCode)
                {
                    switch (m_cReplyCode)
                    {
                        case ACK:
                            return true;

                        case NACK:
                            return false;

                        case NACK0:
                            return false;

                        default:
                            break;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Queries have no data field, so the request is "010500" plus the checksum. The answer is
        /// an 18-character frame whose eight data characters are decoded after ACK.
        /// </summary>
        public bool GetStatus(ref byte rbyBitflags, ref byte rbyErrorCode)
        {
            if (m_bCommunicationError)
            {
                return false;
            }
            while (m_bReceiveCommandInProgress || m_bSendCommandInProgress)
            {
                Wait(10);
            }
            m_bSendCommandInProgress = true;
            string sCommand = "";
            string rsCommand = ID + CMD_GetStatus + "00" + sCommand;
            SendCommandAndRetry(rsCommand, g_ModuleControl.rm.res.GetString("res_Error_on_CMD_GetStatus"));
            m_bSendCommandInProgress = false;
            if (false == m_bCommunicationError)
            {
                lock (m_Sync_cReplyCode)
                {
                    switch (m_cReplyCode)
                    {
                        case ACK:
                            // The last data byte (characters 6-7) holds the bit flags and the byte
                            // before it (characters 4-5) the error code. Data "00000312" gives
                            // flags 0x12 and error code 3.
                            string[] asDATA = { m_sDATA.Substring(6, 2), m_sDATA.Substring(4, 2) };
                            byte[] abyData = { Convert.ToByte(asDATA[0], 16), Convert.ToByte(asDATA[1], 16) };
                            rbyBitflags = abyData[0];
                            rbyErrorCode = abyData[1];
                            return true;

                        case NACK:
                            return false;

                        case NACK0:
                            return false;

                        default:
                            break;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Tries to send a command 3 times by waiting for the expected answer
        /// </summary>
        /// <param name="sCommand">the command to execute</param>
        /// <remarks>When no valid answer is received this subroutine should be terminated</remarks>
        private void SendCommandAndRetry(string sCommand, string errorMessage)
        {
            bool bExecuted = false;
            int iExecutedCount = 0;

            // Each try resets the event, sends and waits up to m_ciCommunicationTimeout. Any reply
            // code, including NACK or NACK0, sets the event, so a refused command counts as
            // executed and is not sent again.
            while (!bExecuted && iExecutedCount < 3)
            {
                m_WaitForReplyCode.Reset();
                SendCommand(sCommand);

                if (m_WaitForReplyCode.WaitOne(m_ciCommunicationTimeout, false))
                {
                    bExecuted = true;
                }
                iExecutedCount++;
                if (!bExecuted)
                {
                    // A try without a reply empties the receive buffer, so fragments from it are
                    // not parsed together with the next answer.
                    ResetSerialDataBuffer();
                }
            }

            if (!bExecuted)
            {
                // The message is compared with the localized error text for the nebulizer
                // programmed temperature query; for that query nothing is logged, but
                // m_bCommunicationError is still set below.
                if (!errorMessage.Equals(g_ModuleControl.rm.res.GetString("res_Error_on_CMD_GetNebulizerProgrammedTemperature")))
                {
                        g_ModuleControl.FireLogging((int)EnumLogType.Error, errorMessage, 0);
                }
                // From here on most command methods return false without sending.
                m_bCommunicationError = true;
            }
        }

        public bool GetSamplingRate(ref int riSamplingRate)
        {
            if (m_bCommunicationError)
            {
                return false;
            }
            while (m_bReceiveCommandInProgress || m_bSendCommandInProgress)
            {
                Wait(10);
            }
            m_bSendCommandInProgress = true;
            string sCommand = "";
            string rsCommand = ID + CMD_GetSamplingRate + "00" + sCommand;
            SendCommandAndRetry(rsCommand, g_ModuleControl.rm.res.GetString("res_Error_on_CMD_GetSamplingRate"));
            m_bSendCommandInProgress = false;
            if (false == m_bCommunicationError)
            {
                lock (m_Sync_cReplyCode)
                {
                    switch (m_cReplyCode)
                    {
                        case ACK:
                            // Only the last data byte is read, so the value is 0 to 255: data
                            // "0000000A" gives 10.
                            riSamplingRate = Convert.ToInt32(m_sDATA.Substring(6, 2), 16);
                            return true;

                        case NACK:
                            return false;

                        case NACK0:
                            return false;

                        default:
                            break;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Reads the setpoint from the last data byte, the position SetEvaporatorTemperature writes
        /// it to: "00000064" gives 100.
        /// </summary>
        public bool GetEvaporatorProgrammedTemperature(ref int riTemp)
        {
            if (m_bCommunicationError)
            {
                return false;
            }
            while (m_bReceiveCommandInProgress || m_bSendCommandInProgress)
            {
                Wait(10);
            }
            m_bSendCommandInProgress = true;
            string sCommand = "";
            string rsCommand = ID + CMD_GetEvaporatorProgrammedTemperature + "00" + sCommand;
            SendCommandAndRetry(rsCommand, g_ModuleControl.rm.res.GetString("res_Error_on_CMD_GetEvaporatorProgrammedTemperature"));
            m_bSendCommandInProgress = false;
            if (false == m_bCommunicationError)
            {
                lock (m_Sync_cReplyCode)
                {
                    switch (m_cReplyCode)
                    {
                        case ACK:
                            riTemp = Convert.ToInt32(m_sDATA.Substring(6, 2), 16);
                            return true;

                        case NACK:
                            return false;

                        case NACK0:
                            return false;

                        default:
                            break;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Same decoding as the evaporator query. When this query gets no reply,
        /// SendCommandAndRetry logs nothing but still sets m_bCommunicationError.
        /// </summary>
        public bool GetNebulizerProgrammedTemperature(ref int riTemp)
        {
            if (m_bCommunicationError)
            {
                return false;
            }
            while (m_bReceiveCommandInProgress || m_bSendCommandInProgress)
            {
                Wait(10);
            }
            m_bSendCommandInProgress = true;
            string sCommand = "";
            string rsCommand = ID + CMD_GetNebulizerProgrammedTemperature + "00" + sCommand;
            SendCommandAndRetry(rsCommand, g_ModuleControl.rm.res.GetString("res_Error_on_CMD_GetNebulizerProgrammedTemperature"));
            m_bSendCommandInProgress = false;
            if (false == m_bCommunicationError)
            {
                lock (m_Sync_cReplyCode)
                {
                    switch (m_cReplyCode)
                    {
                        case ACK:
                            riTemp = Convert.ToInt32(m_sDATA.Substring(6, 2), 16);
                            return true;

                        case NACK:
                            return false;

                        case NACK0:
                            return false;

                        default:
                            break;
                    }
                }
            }
            return false;
        }

        public bool GetProgrammedFlowRate(ref float rfFlowRate)
        {
            if (m_bCommunicationError)
            {
                return false;
            }
            while (m_bReceiveCommandInProgress || m_bSendCommandInProgress)
            {
                Wait(10);
            }
            m_bSendCommandInProgress = true;
            string sCommand = "";
            string rsCommand = ID + CMD_GetProgrammedFlowRate + "00" + sCommand;
            SendCommandAndRetry(rsCommand, g_ModuleControl.rm.res.GetString("res_Error_on_CMD_GetProgrammedFlowRate"));
            m_bSendCommandInProgress = false;
            if (false == m_bCommunicationError)
            {
                lock (m_Sync_cReplyCode)
                {
                    switch (m_cReplyCode)
                    {
                        case ACK:
                            // The hex digits arrive most significant byte first and are put into
                            // abyData least significant first, the order BitConverter.ToSingle
                            // expects on little-endian machines. Data "3F800000" becomes the bytes
                            // 00, 00, 80, 3F, which is 1.0.
                            string[] asDATA = { m_sDATA.Substring(6, 2), m_sDATA.Substring(4, 2), m_sDATA.Substring(2, 2), m_sDATA.Substring(0, 2) };
                            byte[] abyData = { Convert.ToByte(asDATA[0], 16), Convert.ToByte(asDATA[1], 16), Convert.ToByte(asDATA[2], 16), Convert.ToByte(asDATA[3], 16) };
                            // With the offset added below, a device value of 1.0 is returned as a
                            // rate of 1.8.
                            rfFlowRate = BitConverter.ToSingle(abyData, 0);
                            // Because effective flow can be lessthan 1 L/min a hardware change was done
                            // to reduce the minimum flow that still can be set. So now offset always has
                            // to be added in the software.
                            rfFlowRate += m_cfGasFlowOffset;
                            return true;

                        case NACK:
                            return false;

                        case NACK0:
                            return false;

                        default:
                            break;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Decodes a four-byte float like GetProgrammedFlowRate and returns it unchanged, so
        /// fractional readings are kept.
        /// </summary>
        public bool GetActualEvaporatorTemperature(ref float rfTemp)
        {
            if (m_bCommunicationError)
            {
                return false;
            }
            while (m_bReceiveCommandInProgress || m_bSendCommandInProgress)
            {
                Wait(10);
            }
            m_bSendCommandInProgress = true;
            string sCommand = "";
            string rsCommand = ID + CMD_GetActualEvaporatorTemperature + "00" + sCommand;
            SendCommandAndRetry(rsCommand, g_ModuleControl.rm.res.GetString("res_Error_on_CMD_GetActualEvaporatorTemperature"));
            m_bSendCommandInProgress = false;
            if (false == m_bCommunicationError)
            {
                lock (m_Sync_cReplyCode)
                {
                    switch (m_cReplyCode)
                    {
                        case ACK:
                            string[] asDATA = { m_sDATA.Substring(6, 2), m_sDATA.Substring(4, 2), m_sDATA.Substring(2, 2), m_sDATA.Substring(0, 2) };
                            byte[] abyData = { Convert.ToByte(asDATA[0], 16), Convert.ToByte(asDATA[1], 16), Convert.ToByte(asDATA[2], 16), Convert.ToByte(asDATA[3], 16) };
                            rfTemp = BitConverter.ToSingle(abyData, 0);
                            return true;

                        case NACK:
                            return false;

                        case NACK0:
                            return false;

                        default:
                            break;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Same float decoding as the evaporator reading, with no adjustment.
        /// </summary>
        public bool GetActualNebulizerTemperature(ref float rfTemp)
        {
            if (m_bCommunicationError)
            {
                return false;
            }
            while (m_bReceiveCommandInProgress || m_bSendCommandInProgress)
            {
                Wait(10);
            }
            m_bSendCommandInProgress = true;
            string sCommand = "";
            string rsCommand = ID + CMD_GetActualNebulizerTemperature + "00" + sCommand;
            SendCommandAndRetry(rsCommand, g_ModuleControl.rm.res.GetString("res_Error_on_CMD_GetActualNebulizerTemperature"));
            m_bSendCommandInProgress = false;
            if (false == m_bCommunicationError)
            {
                lock (m_Sync_cReplyCode)
                {
                    switch (m_cReplyCode)
                    {
                        case ACK:
                            string[] asDATA = { m_sDATA.Substring(6, 2), m_sDATA.Substring(4, 2), m_sDATA.Substring(2, 2), m_sDATA.Substring(0, 2) };
                            byte[] abyData = { Convert.ToByte(asDATA[0], 16), Convert.ToByte(asDATA[1], 16), Convert.ToByte(asDATA[2], 16), Convert.ToByte(asDATA[3], 16) };
                            rfTemp = BitConverter.ToSingle(abyData, 0);
                            return true;

                        case NACK:
                            return false;

                        case NACK0:
                            return false;

                        default:
                            break;
                    }
                }
            }
            return false;
        }

        public bool GetActualFlowRate(ref float rfFlowRate)
        {
            if (m_bCommunicationError)
            {
                return false;
            }
            while (m_bReceiveCommandInProgress || m_bSendCommandInProgress)
            {
                Wait(10);
            }
            m_bSendCommandInProgress = true;
            string sCommand = "";
            string rsCommand = ID + CMD_GetActualFlowRate + "00" + sCommand;
            SendCommandAndRetry(rsCommand, g_ModuleControl.rm.res.GetString("res_Error_on_CMD_GetActualFlowRate"));
            m_bSendCommandInProgress = false;
            if (false == m_bCommunicationError)
            {
                lock (m_Sync_cReplyCode)
                {
                    switch (m_cReplyCode)
                    {
                        case ACK:
                            string[] asDATA = { m_sDATA.Substring(6, 2), m_sDATA.Substring(4, 2), m_sDATA.Substring(2, 2), m_sDATA.Substring(0, 2) };
                            byte[] abyData = { Convert.ToByte(asDATA[0], 16), Convert.ToByte(asDATA[1], 16), Convert.ToByte(asDATA[2], 16), Convert.ToByte(asDATA[3], 16) };
                            rfFlowRate = BitConverter.ToSingle(abyData, 0);
                            // Readings below 0.05, including negative ones, are returned as 0. No
                            // gas flow offset is added here.
                            if (0.05 > rfFlowRate) rfFlowRate = 0;
                            return true;

                        case NACK:
                            return false;

                        case NACK0:
                            return false;

                        default:
                            break;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the raw float from the device, decoded like the temperature readings.
        /// </summary>
        public bool GetAnalogVoltage(ref float rfVoltage)
        {
            if (m_bCommunicationError)
            {
                return false;
            }
            while (m_bReceiveCommandInProgress || m_bSendCommandInProgress)
            {
                Wait(10);
            }
            m_bSendCommandInProgress = true;
            string sCommand = "";
            string rsCommand = ID + CMD_GetAnalogVoltage + "00" + sCommand;
            SendCommandAndRetry(rsCommand, g_ModuleControl.rm.res.GetString("res_Error_on_CMD_GetAnalogVoltage"));
            m_bSendCommandInProgress = false;
            if (false == m_bCommunicationError)
            {
                lock (m_Sync_cReplyCode)
                {
                    switch (m_cReplyCode)
                    {
                        case ACK:
                            string[] asDATA = { m_sDATA.Substring(6, 2), m_sDATA.Substring(4, 2), m_sDATA.Substring(2, 2), m_sDATA.Substring(0, 2) };
                            byte[] abyData = { Convert.ToByte(asDATA[0], 16), Convert.ToByte(asDATA[1], 16), Convert.ToByte(asDATA[2], 16), Convert.ToByte(asDATA[3], 16) };
                            rfVoltage = BitConverter.ToSingle(abyData, 0);
                            return true;

                        case NACK:
                            return false;

                        case NACK0:
                            return false;

                        default:
                            break;
                    }
                }
            }
            return false;
        }

        public bool GetLightSourceIntensity(ref int riIntensity)
        {
            if (m_bCommunicationError)
            {
                return false;
            }
            while (m_bReceiveCommandInProgress || m_bSendCommandInProgress)
            {
                Wait(10);
            }
            m_bSendCommandInProgress = true;
            string sCommand = "";
            string rsCommand = ID + CMD_GetLightSourceIntensity + "00" + sCommand;
            SendCommandAndRetry(rsCommand, g_ModuleControl.rm.res.GetString("res_Error_on_CMD_GetLightSourceIntensity"));
            m_bSendCommandInProgress = false;
            if (false == m_bCommunicationError)
            {
                lock (m_Sync_cReplyCode)
                {
                    switch (m_cReplyCode)
                    {
                        case ACK:
                            // Counterpart of SetLightSourceIntensity: data "0000004B" gives 75.
                            riIntensity = Convert.ToInt32(m_sDATA.Substring(6, 2), 16);
                            return true;

                        case NACK:
                            return false;

                        case NACK0:
                            return false;

                        default:
                            break;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The method number is the last data byte.
        /// </summary>
        public bool GetActiveMethod(ref int riMethod)
        {
            if (m_bCommunicationError)
            {
                return false;
            }
            while (m_bReceiveCommandInProgress || m_bSendCommandInProgress)
            {
                Wait(10);
            }
            m_bSendCommandInProgress = true;
            string sCommand = "";
            string rsCommand = ID + CMD_GetActiveMethod + "00" + sCommand;
            SendCommandAndRetry(rsCommand, g_ModuleControl.rm.res.GetString("res_Error_on_CMD_GetActiveMethod"));
            m_bSendCommandInProgress = false;
            if (false == m_bCommunicationError)
            {
                lock (m_Sync_cReplyCode)
                {
                    switch (m_cReplyCode)
                    {
                        case ACK:
                            riMethod = Convert.ToInt32(m_sDATA.Substring(6, 2), 16);
                            return true;

                        case NACK:
                            return false;

                        case NACK0:
                            return false;

                        default:
                            break;
                    }
                }
            }
            return false;
        }

        public bool GetErrorCode(ref byte rbyErrorCode)
        {
            if (m_bCommunicationError)
            {
                return false;
            }
            while (m_bReceiveCommandInProgress || m_bSendCommandInProgress)
            {
                Wait(10);
            }
            m_bSendCommandInProgress = true;
            string sCommand = "";
            string rsCommand = ID + CMD_GetErrorCode + "00" + sCommand;
            SendCommandAndRetry(rsCommand, g_ModuleControl.rm.res.GetString("res_Error_on_CMD_GetErrorCode"));
            m_bSendCommandInProgress = false;
            if (false == m_bCommunicationError)
            {
                lock (m_Sync_cReplyCode)
                {
                    switch (m_cReplyCode)
                    {
                        case ACK:
                            // Only the last data byte is read, while GetStatus takes its error
                            // code from the byte before the flags.
                            rbyErrorCode = Convert.ToByte(m_sDATA.Substring(6, 2), 16);
                            return true;

                        case NACK:
                            return false;

                        case NACK0:
                            return false;

                        default:
                            break;
                    }
                }
            }
            return false;
        }

        public bool GetFirmwareRevision(ref byte rbyMajorRevision, ref byte rbyMinorRevision, ref byte rbyBuildNo)
        {
            if (m_bCommunicationError)
            {
                return false;
            }
            while (m_bReceiveCommandInProgress || m_bSendCommandInProgress)
            {
                Wait(10);
            }
            m_bSendCommandInProgress = true;
            string sCommand = "";
            string rsCommand = ID + CMD_GetFirmwareRevision + "00" + sCommand;
            SendCommandAndRetry(rsCommand, g_ModuleControl.rm.res.GetString("res_Error_on_CMD_GetFirmwareRevision"));
            m_bSendCommandInProgress = false;
            if (false == m_bCommunicationError)
            {
                lock (m_Sync_cReplyCode)
                {
                    switch (m_cReplyCode)
                    {
                        case ACK:
                            // Characters 2-3, 4-5 and 6-7 give major revision, minor revision and
                            // build, and the first byte is not read: "00010203" gives 1, 2 and 3.
                            rbyMajorRevision = Convert.ToByte(m_sDATA.Substring(2, 2), 16);
                            rbyMinorRevision = Convert.ToByte(m_sDATA.Substring(4, 2), 16);
                            rbyBuildNo = Convert.ToByte(m_sDATA.Substring(6, 2), 16);
                            return true;

                        case NACK:
                            return false;

                        case NACK0:
                            return false;

                        default:
                            break;
                    }
                }
            }
            return false;
        }

        public bool GetPMTGain(ref float rfGain)
        {
            if (m_bCommunicationError)
            {
                return false;
            }
            while (m_bReceiveCommandInProgress || m_bSendCommandInProgress)
            {
                Wait(10);
            }
            m_bSendCommandInProgress = true;
            string sCommand = "";
            string rsCommand = ID + CMD_GetPMTGain + "00" + sCommand;
            SendCommandAndRetry(rsCommand, g_ModuleControl.rm.res.GetString("res_Error_on_CMD_GetPMTGain"));
            m_bSendCommandInProgress = false;
            if (false == m_bCommunicationError)
            {
                lock (m_Sync_cReplyCode)
                {
                    switch (m_cReplyCode)
                    {
                        case ACK:
                            string[] asDATA = { m_sDATA.Substring(6, 2), m_sDATA.Substring(4, 2), m_sDATA.Substring(2, 2), m_sDATA.Substring(0, 2) };
                            byte[] abyData = { Convert.ToByte(asDATA[0], 16), Convert.ToByte(asDATA[1], 16), Convert.ToByte(asDATA[2], 16), Convert.ToByte(asDATA[3], 16) };
                            // Inverse of SetPMTGain's encoding: data "40000000" gives 2.0.
                            rfGain = BitConverter.ToSingle(abyData, 0);
                            return true;

                        case NACK:
                            return false;

                        case NACK0:
                            return false;

                        default:
                            break;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The width is the last data byte, the counterpart of SetSmoothWidth: "00000014" gives 20.
        /// </summary>
        public bool GetSmoothWidth(ref int riDataPoints)
        {
            if (m_bCommunicationError)
            {
                return false;
            }
            while (m_bReceiveCommandInProgress || m_bSendCommandInProgress)
            {
                Wait(10);
            }
            m_bSendCommandInProgress = true;
            string sCommand = "";
            string rsCommand = ID + CMD_GetSmoothWidth + "00" + sCommand;
            SendCommandAndRetry(rsCommand, g_ModuleControl.rm.res.GetString("res_Error_on_CMD_GetSmoothWidth"));
            m_bSendCommandInProgress = false;
            if (false == m_bCommunicationError)
            {
                lock (m_Sync_cReplyCode)
                {
                    switch (m_cReplyCode)
                    {
                        case ACK:
                            riDataPoints = Convert.ToInt32(m_sDATA.Substring(6, 2), 16);
                            return true;

                        case NACK:
                            return false;

                        case NACK0:
                            return false;

                        default:
                            break;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The identifier is the last data byte: "000000FF" gives 255.
        /// </summary>
        public bool GetDeviceIdentifier(ref int riDeviceId)
        {
            if (m_bCommunicationError)
            {
                return false;
            }
            while (m_bReceiveCommandInProgress || m_bSendCommandInProgress)
            {
                Wait(10);
            }
            m_bSendCommandInProgress = true;
            string sCommand = "";
            string rsCommand = ID + CMD_GetDeviceIdentifier + "00" + sCommand;
            SendCommandAndRetry(rsCommand, g_ModuleControl.rm.res.GetString("res_Error_on_CMD_GetDeviceIdentifier"));
            m_bSendCommandInProgress = false;
            if (false == m_bCommunicationError)
            {
                lock (m_Sync_cReplyCode)
                {
                    switch (m_cReplyCode)
                    {
                        case ACK:
                            riDeviceId = Convert.ToInt32(m_sDATA.Substring(6, 2), 16);
                            return true;

                        case NACK:
                            return false;

                        case NACK0:
                            return false;

                        default:
                            break;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Makes a single try and does not check m_bCommunicationError first, so it still sends
        /// after a communication error. bLong selects code 83 instead of 80; the decoding below is
        /// the same for both.
        /// </summary>
        public bool GetBufferedData(bool bLong, ref Els.CommonClasses.Sample[] raSample, ref int riReceivedDataPoints)
        {
            while (m_bReceiveCommandInProgress || m_bSendCommandInProgress)
            {
                Wait(10);
            }
            m_bSendCommandInProgress = true;
            string sCommand = "";
            string rsCommand;
            if (bLong)
            {
                rsCommand = ID + CMD_GetBufferedDataLong + "00" + sCommand;
            }
            else
            {
                rsCommand = ID + CMD_GetBufferedData + "00" + sCommand;
            }
            // On timeout the receive buffer is cleared and false returned; nothing is logged and
            // m_bCommunicationError keeps its value.
            m_WaitForReplyCode.Reset();
            SendCommand(rsCommand);

            if (!m_WaitForReplyCode.WaitOne(m_ciCommunicationTimeout, false))
            {
                ResetSerialDataBuffer();
                m_bSendCommandInProgress = false;
                return false;
            }
            else
            {
                // Any reply, even NACK, clears the error flag, so the other command methods send
                // again.
                m_bCommunicationError = false;
            }
            
            m_bSendCommandInProgress = false;
            if (false == m_bCommunicationError)
            {
                lock (m_Sync_cReplyCode)
                {
                    switch (m_cReplyCode)
                    {
                        case ACK:
                            // The length field counts the data bytes: two timestamp bytes plus
                            // three per sample, so n is byBytes / 3 with integer division. 11
                            // bytes give 3 samples, 5 bytes give 1.
                            byte byBytes = Convert.ToByte(m_sIDX, 16);  // 3*n+2
                            // A length of zero means there are no samples; raSample is left as it
                            // was.
                            if (0 == byBytes)
                            {
                                riReceivedDataPoints = 0;
                                return true;
                            }
                            // Lengths below 5 cannot hold a timestamp and a full sample, so zero
                            // samples are reported.
                            if (5 > byBytes)
                            {
                                riReceivedDataPoints = 0;
                            }
                            else riReceivedDataPoints = byBytes / 3;
                            // raSample must already hold at least n elements; if it is shorter,
                            // false is returned before anything is written.
                            if (riReceivedDataPoints > raSample.GetLength(0))
                            {
                                return false;
                            }
                            int iState = -1;
                            int iIdx = -1;
                            // The first two data bytes form the 16-bit timestamp, high byte first:
                            // the bytes 0x01 and 0x2C give 300.
                            uint uiTimestamp = (uint)(m_sDATA[0]) * 256;
                            uiTimestamp += (uint)(m_sDATA[1]);
                            int i;
                            // Every element is cleared, so entries beyond the received count read
                            // as 0.
                            for (i = 0; i < raSample.GetLength(0); i++)
                            {
                                raSample[i].iY = 0;
                                raSample[i].uiX = 0;
                            }
                            string tempString = m_sDATA.Substring(2);
                            foreach (char cTempChar in tempString)
                            {
                                // Samples are three bytes each. iState counts 2, 1, 0 as each byte
                                // is shifted by 16, 8 and 0 bits, and a negative iState starts the
                                // next sample. The bytes 0x01, 0x02, 0x03 give 66051.
                                if (0 > iState)
                                {
                                    iIdx++;
                                    iState = 2;
                                    raSample[iIdx].iY = 0;
                                    // The timestamp points just past the newest sample, so with n
                                    // samples the first gets the index timestamp - n. With no
                                    // wraps, timestamp 100 and 3 samples give the indices 97, 98
                                    // and 99.
                                    long uiIdx = m_uiTimestampOverflows * 65536L + uiTimestamp - riReceivedDataPoints + iIdx;
                                    // An index lower than the last one handed out means the 16-bit
                                    // timestamp wrapped. Example: the last index is 65534 and a
                                    // new block has timestamp 2 with 3 samples; the first sample
                                    // gives -1, so the overflow count becomes 1 and the index
                                    // 65535, and the next sample gives 65536.
                                    if (uiIdx < m_uiTotalDataPoints)
                                    {
                                        m_uiTimestampOverflows++;
                                        uiIdx += 65536;
                                    }
                                    // Updated after every sample, so it holds the newest index
                                    // handed out. In the time conversion below, index 97 at 10
                                    // samples per second gives 9700 ms; m_uiSamplingRate must not
                                    // be 0.
                                    m_uiTotalDataPoints = (uint)uiIdx;
                                    // The absolute sample index becomes milliseconds at
                                    // g_ModuleControl.m_uiSamplingRate samples per second.
                                    raSample[iIdx].uiX = (uint)(uiIdx * 1000 / g_ModuleControl.m_uiSamplingRate);
                                }
                                // cTempChar holds one received byte, so each sample stays below
                                // 2^24 and iY is never negative.
                                raSample[iIdx].iY += (int)(cTempChar << (iState * 8));
                                iState--;
                            }
                            return true;

                        case NACK:
                            return false;

                        case NACK0:
                            return false;

                        default:
                            break;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Same exchange and decoding as GetBufferedData, using codes 81 and 84; only the wrap test
        /// below differs.
        /// </summary>
        public bool RepeatBufferedData(bool bLong, ref Els.CommonClasses.Sample[] raSample, ref int riReceivedDataPoints)
        {
            while (m_bReceiveCommandInProgress || m_bSendCommandInProgress)
            {
                Wait(10);
            }
            m_bSendCommandInProgress = true;
            string sCommand = "";
            string rsCommand;
            if (bLong)
            {
                rsCommand = ID + CMD_RepeatBufferedDataLong + "00" + sCommand;
            }
            else
            {
                rsCommand = ID + CMD_RepeatBufferedData + "00" + sCommand;
            }
            // As in GetBufferedData: a single try, and any reply clears m_bCommunicationError.
            m_WaitForReplyCode.Reset();
            SendCommand(rsCommand);

            if (!m_WaitForReplyCode.WaitOne(m_ciCommunicationTimeout, false))
            {
                ResetSerialDataBuffer();
                m_bSendCommandInProgress = false;
                return false;
            }
            else
            {
                m_bCommunicationError = false;
            }
            m_bSendCommandInProgress = false;
            if (false == m_bCommunicationError)
            {
                lock (m_Sync_cReplyCode)
                {
                    switch (m_cReplyCode)
                    {
                        case ACK:
                            byte byBytes = Convert.ToByte(m_sIDX, 16);  // 3*n+2
                            if (0 == byBytes)
                            {
                                riReceivedDataPoints = 0;
                                return true;
                            }
                            if (5 > byBytes)
                            {
                                riReceivedDataPoints = 0;
                            }
                            else riReceivedDataPoints = byBytes / 3;
                            if (riReceivedDataPoints > raSample.GetLength(0))
                            {
                                return false;
                            }
                            int iState = -1;
                            int iIdx = -1;
                            uint uiTimestamp = (uint)(m_sDATA[0]) * 256;
                            uiTimestamp += (uint)(m_sDATA[1]);
                            int i;
                            for (i = 0; i < raSample.GetLength(0); i++)
                            {
                                raSample[i].iY = 0;
                                raSample[i].uiX = 0;
                            }
                            string tempString = m_sDATA.Substring(2);
                            foreach (char cTempChar in tempString)
                            {
                                if (0 > iState)
                                {
                                    iIdx++;
                                    iState = 2;
                                    raSample[iIdx].iY = 0;
                                    long uiIdx = m_uiTimestampOverflows * 65536L + uiTimestamp - riReceivedDataPoints + iIdx;
                                    // A repeat can bring back samples counted already, so only a
                                    // drop of more than half the counter range is a wrap.
                                    if (uiIdx + 32768 < m_uiTotalDataPoints)
                                    {
                                        // Example: with 1000 as the last index, a repeated first
                                        // index of 998 is not a wrap, because 998 + 32768 is not
                                        // below 1000. A drop from 65534 to -1 still counts as one
                                        // wrap.
                                        m_uiTimestampOverflows++;
                                        uiIdx += 65536;
                                    }
                                    m_uiTotalDataPoints = (uint)uiIdx;
                                    // Same conversion from sample index to milliseconds as in
                                    // GetBufferedData.
                                    raSample[iIdx].uiX = (uint)(uiIdx * 1000 / g_ModuleControl.m_uiSamplingRate);
                                }
                                raSample[iIdx].iY += (int)(cTempChar << (iState * 8));
                                iState--;
                            }
                            return true;

                        case NACK:
                            return false;

                        case NACK0:
                            return false;

                        default:
                            break;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Does not check m_bCommunicationError before sending but uses the retrying send. On ACK
        /// the wrap count and the last index start again at 0, so the next timestamps are treated
        /// as unwrapped.
        /// </summary>
        public bool ResetBuffer()
        {
            while (m_bReceiveCommandInProgress || m_bSendCommandInProgress)
            {
                Wait(10);
            }
            m_bSendCommandInProgress = true;
            string sCommand = "";
            string rsCommand = ID + CMD_ResetBuffer + "00" + sCommand;
            SendCommandAndRetry(rsCommand, g_ModuleControl.rm.res.GetString("res_Error_on_CMD_ResetBuffer"));
            m_bSendCommandInProgress = false;
            if (false == m_bCommunicationError)
            {
                lock (m_Sync_cReplyCode)
                {
                    switch (m_cReplyCode)
                    {
                        case ACK:
                            m_uiTimestampOverflows = 0;
                            m_uiTotalDataPoints = 0;
                            return true;

                        case NACK:
                            return false;

                        case NACK0:
                            return false;

                        default:
                            break;
                    }
                }
            }
            return false;
        }
        #endregion

        /// <summary>
        /// Runs on the receive thread. The code is stored under the lock before the event is set,
        /// so a sender woken by the event reads the new code.
        /// </summary>
        private void OnReplyCode(char cReplyCode)
        {
            lock (m_Sync_cReplyCode)
            {
                m_cReplyCode = cReplyCode;
            }
            m_WaitForReplyCode.Set();
        }

        /// <summary>
        /// Runs on the serial port's event thread on .NET or on the StartMonoReceiveLoop thread on
        /// Mono. It reads every available byte, appends them to m_acBuffer and scans the buffer
        /// from its start, so bytes kept from an earlier call are parsed together with the new
        /// ones.
        /// </summary>
        private void serialPort_DataReceived(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
        {
            int iIncomingBytes = serialPort.BytesToRead;
            byte[] abyBuffer = new byte[iIncomingBytes];
            char[] acReceivedBuffer = new char[iIncomingBytes];

            // If Read throws, abyBuffer still holds zeros, which are appended as characters with
            // code 0 and skipped by the scan.
            try
            {
                serialPort.Read(abyBuffer, 0, iIncomingBytes);
            }
            catch (Exception)
            {
            }

            int i;
            // Each byte becomes a char with the same code 0 to 255, so it can be compared with the
            // char constants and binary sample data passes unchanged.
            for (i = 0; i < iIncomingBytes; i++)
            {
                acReceivedBuffer[i] = (char)abyBuffer[i];
            }

            int iArrayLength = m_acBuffer.Length;
            // Array.Resize replaces the array and copies the old contents, then the new bytes are
            // copied in behind them.
            Array.Resize<char>(ref m_acBuffer, iArrayLength + acReceivedBuffer.Length);

            acReceivedBuffer.CopyTo(m_acBuffer, iArrayLength);

            string sDATA = "";
            int iIdx = -1;
            int iValidIdx = -1;
            bool bMeaningfulContent = false;

            // A parsed frame moves iIdx to its ETX, so the loop increment continues with the byte
            // after it.
            for (iIdx = m_acBuffer.GetLowerBound(0); iIdx <= m_acBuffer.GetUpperBound(0); iIdx++)
            {
                sDATA += m_acBuffer[iIdx];                              // Just for Debugging

                switch ((char)(m_acBuffer[iIdx]))
                {
                    case STX:
                        // A valid fixed frame signals ACK only when its command code is in this
                        // list; frames with other codes do not wake the sender.
                        if (IsValidCommandReply(ref iIdx))
                        {
                            switch (m_sCMD)
                            {
                                case CMD_GetStatus:
                                case CMD_GetEvaporatorProgrammedTemperature:
                                case CMD_GetNebulizerProgrammedTemperature:
                                case CMD_GetProgrammedFlowRate:
                                case CMD_GetActualEvaporatorTemperature:
                                case CMD_GetActualNebulizerTemperature:
                                case CMD_GetActualFlowRate:
                                case CMD_GetAnalogVoltage:
                                case CMD_GetLightSourceIntensity:
                                case CMD_GetActiveMethod:
                                case CMD_GetErrorCode:
                                case CMD_GetFirmwareRevision:
                                case CMD_GetPMTGain:
                                case CMD_GetSmoothWidth:
                                case CMD_GetDeviceIdentifier:
                                case CMD_GetSamplingRate:
                                case CMD_SetOperationalMode:
                                case CMD_SetEvaporatorTemperature:
                                case CMD_SetNebulizerTemperature:
                                case CMD_SetGasFlowRate:
                                case CMD_Autozero:
                                case CMD_SetLightSourceIntensity:
                                case CMD_SetActiveMethod:
                                case CMD_LockKeypad:
                                case CMD_ClearError:
                                case CMD_SetPMTGain:
                                case CMD_SetSmoothWidth:
                                case CMD_SetDeviceIdentifier:
                                    bMeaningfulContent = true;
                                    OnReplyCode((char)ACK);
                                    break;
                                default:
                                    break;
                            }
                        }
                        else if (IsValidDataReply(ref iIdx))
                        {
                            // A buffer reply is reported as ACK; its data stays in m_sDATA for
                            // GetBufferedData or RepeatBufferedData.
                            bMeaningfulContent = true;
                            OnReplyCode((char)ACK);
                            iValidIdx = iIdx;
                        }
                        else
                        {
                            // An incomplete frame ends the scan, so its bytes stay in the buffer
                            // and are parsed again when more bytes arrive.
                            iIdx = m_acBuffer.GetUpperBound(0);
                        }
                        break;
                    case NACK:
                    case NACK0:
                    case ACK:
                        // A bare reply byte wakes the sender with that code; iValidIdx records its
                        // position so only the bytes after it are kept.
                        OnReplyCode((char)m_acBuffer[iIdx]);
                        iValidIdx = iIdx;
                        break;
                    default:
                        break;
                }
            }

            // Here all packages have been processed -> the whole buffer can be deleted
            if (bMeaningfulContent)
            {
                // Once any frame has woken a sender, the whole buffer is discarded, including any
                // bytes after that frame in the same read.
                m_acBuffer = new char[0];
                iValidIdx = 0;
            }
            else
            {
                // Here we have incomplete meaningless packages, that can be deleted
                Array.Resize<char>(ref acReceivedBuffer, m_acBuffer.GetUpperBound(0) - iValidIdx);

                int i2, j;
                // Moves everything after iValidIdx to the front, using acReceivedBuffer as scratch
                // space. Example: 12 characters with no reply byte (iValidIdx -1) keep all 12;
                // with a NACK at index 3, the 8 characters after it are kept.
                for (i2 = iValidIdx + 1, j = 0; i2 <= m_acBuffer.GetUpperBound(0); i2++, j++)
                {
                    acReceivedBuffer[j] = m_acBuffer[i2];
                }

                // m_acBuffer is shrunk to the kept length and refilled from the start, so the next
                // call scans only the bytes that were left.
                Array.Resize<char>(ref m_acBuffer, acReceivedBuffer.Length);
                acReceivedBuffer.CopyTo(m_acBuffer, 0);
            }
        }
    }
}
