using System;
using System.Text;

namespace UdpServerDemo
{
    /// <summary>
    /// Definitions within the TelrifenScan indexed data array (Index Register with Opcode.D)
    /// Most TelrifenScan data access functions use UINT16 as index, which is prime with length of one register and of one value.
    /// Most of the indexes significant bits are resolving the address of a data array (upper part). The least half or the index with max 6 bits is the offset of the value within the array.
    /// Invidual values do not have an own index value then.
    /// </summary>
    public class RapidoscanDef
    {
        /// <summary>
        /// Autosend Settings
        /// </summary>
        [Flags]
        public enum TAutosendFlag : byte
        {
            /// <summary>
            /// Zero carries no bit, so HasFlag(eAutosendFlagsNone) is true for every value; test
            /// for it by equality instead.
            /// </summary>
            eAutosendFlagsNone = 0, ///<Nothing - no autosend
            eAutosendFlagsEnabled = 1, ///< Autosend enabled
            eAutosendFlagsServer = 2, ///< We are server
            /// <summary>
            /// The flags combine by OR: enabled, server and UDP together give 1 + 2 + 4 = 7.
            /// </summary>
            eAutosendFlagsUDP = 4, ///< UDP connection

            /// <summary>
            /// Takes the top bit of the byte, leaving 8 to 64 unassigned; combined with the three
            /// flags above it gives 135.
            /// </summary>
            eAutosendFlagFillGatingFrame = 128, ///< Fill in the basic part of gating frame
        }    

        /// <summary>
        /// 0
        /// Auto Range :(
        /// </summary>
        public const UInt16 IX_PD_AC_VALUE = 0x0000;         // 80 Values, Index goes along 4 Registers units process data on same indexes (autosend) at the time
        /// <summary>
        /// 1280
        /// </summary>
        public const UInt16 IX_PD_DC_VALUE = 0x500;         // 10 Values
        /// <summary>
        /// 2560
        /// Beamstream index (is shared with autosend)
        /// Not used for normal operation, nor LS and VL. In earlier versions used for beamstream operation.
        /// </summary>
        public const UInt16 IX_PD_BEAMSTREAM = 0xA00;         // 256 Dec, 2048 Bytes, one beam as an Analog (16 Bit value)
        /// <summary>
        /// 2816
        /// </summary>
        public const UInt16 IX_PD_CYCLE_TIME = 0xB00; // Current cycle time in us
        /// <summary>
        /// 2818
        /// </summary>
        public const UInt16 IX_PD_CYCLE_COUNTER = 0xB02; // Current value of scanner cycle counter
        /// <summary>
        /// 2831
        /// FPGA Counter 0
        /// </summary>
        public const UInt16 IX_PD_ENCODER = 0xB0F; // Encoder provided by FPGA counter 0
        /// <summary>
        /// 9217 acyclic
        /// </summary>
        public const ushort IX_DEVICE_DESCRIPTION = 0x2401;  // Special Index, Format same as IX_PD_ARR_LINE2_PARAMETERS, LINE1 without any meaning!
        /// <summary>
        /// 6
        /// </summary>
        public const ushort IX_DEVICE_DESCRIPTION_LENGTH = 0x06;  // Length of Data at Index IX_DEVICE_DESCRIPTION (IX_PD_ARR_LINE2_PARAMETERS)
        /// <summary>
        /// Marks beginning of process data mapping on RSGH
        /// This data repeats, doesnt need to be master-readable, internal use only
        ///</summary>
        public const ushort IX_PD_MAPPING        = 0xA000;
        /// <summary>
        /// 49280 - Autosend Configuration
        /// </summary>
        public const ushort IX_AUTOSEND = 0xC080;   // Autosend Mapping
        /// <summary>
        /// Counts values, not bytes: the settings sit at offsets 0 to 11, indexes 0xC080 to 0xC08B,
        /// inside the 6-bit offset range of 64.
        /// </summary>
        public const ushort IX_AUTOSEND_LENGTH = 12;  // Length of AutoSend Settings
    }
}
