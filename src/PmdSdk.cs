/*
 * Wraps the native pmdaccess2 library for one camera per process: the constructor opens a handle
 * with pmdOpen, and a static flag blocks a second instance until Close clears it. Register reads
 * and writes become text commands sent through pmdSourceCommand. The exceptions are image mode and
 * filter config, which are kept locally, and integration time and modulation frequency, which use
 * dedicated native setters. A frame is read by calling Update, then getSourceData, then getData
 * with the description and words from the same frame; Update also records Xres and Yres, which
 * getData uses to find the amplitude header. statusMsg holds the text of the latest reply or error
 * and is read through getStatusMsg.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Runtime.InteropServices;

namespace Argos_3D_P100_Visualizer
{
    /// <summary>
    /// This class represents the Argos3D-P100 camera implementing PmdSdk C++ library.
    /// </summary>
    public class PmdSdk
    {
        /// <summary>
        /// Indexed by the upper 12 bits of the serial register in getDevicePonSn. Index 0 yields
        /// the placeholder "unused", and any index of 4 or more yields "Unknown device".
        /// </summary>
        private static string[] deviceTypes = { "unused", "150-2001-1", "160-0001-1", "160-0001-2" };

        /// <summary>
        /// Static, so it is shared by every instance. The constructor sets it, and Close or a
        /// failed open clears it; constructing while it is set throws.
        /// </summary>
        private static bool inUse = false;

        /// <summary>
        /// Values are register numbers sent as decimal text in SetRegister/GetRegister commands.
        /// Each sequence block spans ten consecutive addresses from 0x80 (0x80, 0x8A, 0x94, ...),
        /// with unassigned members counting up by one. setRegister and getRegister rely on this
        /// stride of 10 to recover the sequence index and the field. Addresses from
        /// PhysicalAddressBoundary (0x100) up are never sent as SetRegister; they are handled
        /// locally or mapped to named commands.
        /// </summary>
        public enum AddressRegistersPmdSdk : int
        {
            PmdStatus = 0,
            NoSerialCustomer = 0x01,
            NoReleaseDate = 0x02,
            NoFramebytes = 0x03,
            NoRows = 0x04,
            NoColumns = 0x05,
            SetRoi = 0x06,
            RoiColumnBegin = 0x07,
            RoiColumnEnd = 0x08,
            RoiRowBegin = 0x09,
            RoiRowEnd = 0x0A,
            SequenceLength = 0x0B,
            SequenceCombine = 0x0C,
            OutputMode = 0x0D,
            PmdAcquisitionMode = 0x0E,
            PmdCalculationMode = 0x0F,
            TemperaturePmd = 0x10,
            TemperatureIllumination = 0x11,
            TemperatureCustomer = 0x12,
            UpdateCameraData = 0x13,
            UpdateFlashData = 0x14,
            FlashMagic = 0x15,
            ChipsizeColumns = 0x16,
            ChipsizeRows = 0x17,
            TimeStampIncrement = 0x18,
            TriggerMode = 0x19,
            TemperatureCompensation = 0x1A,
            ModLedEnable = 0x30,
            Sequence0PllSelect = 0x80,
            Sequence0IntTime,
            Sequence0ModFrequency,
            Sequence0FrameTime,
            Sequence0GrayscalePhaseShift,
            Sequence0NoPhases,
            Sequence0DistanceOffset,
            Sequence0AmplitudeMin,
            Sequence0Saturation,
            Sequence0Symmetry,
            Sequence1PllSelect = 0x8A,
            Sequence1IntTime,
            Sequence1ModFrequency,
            Sequence1FrameTime,
            Sequence1GrayscalePhaseShift,
            Sequence1NoPhases,
            Sequence1DistanceOffset,
            Sequence1AmplitudeMin,
            Sequence1Saturation,
            Sequence1Symmetry,
            Sequence2PllSelect = 0x94,
            Sequence2IntTime,
            Sequence2ModFrequency,
            Sequence2FrameTime,
            Sequence2GrayscalePhaseShift,
            Sequence2NoPhases,
            Sequence2DistanceOffset,
            Sequence2AmplitudeMin,
            Sequence2Saturation,
            Sequence2Symmetry,
            Sequence3PllSelect = 0x9E,
            Sequence3IntTime,
            Sequence3ModFrequency,
            Sequence3FrameTime,
            Sequence3GrayscalePhaseShift,
            Sequence3NoPhases,
            Sequence3DistanceOffset,
            Sequence3AmplitudeMin,
            Sequence3Saturation,
            Sequence3Symmetry,
            Sequence4PllSelect = 0xA8,
            Sequence4IntTime,
            Sequence4ModFrequency,
            Sequence4FrameTime,
            Sequence4GrayscalePhaseShift,
            Sequence4NoPhases,
            Sequence4DistanceOffset,
            Sequence4AmplitudeMin,
            Sequence4Saturation,
            Sequence4Symmetry,
            Sequence5PllSelect = 0xB2,
            Sequence5IntTime,
            Sequence5ModFrequency,
            Sequence5FrameTime,
            Sequence5GrayscalePhaseShift,
            Sequence5NoPhases,
            Sequence5DistanceOffset,
            Sequence5AmplitudeMin,
            Sequence5Saturation,
            Sequence5Symmetry,
            Sequence6PllSelect = 0xBC,
            Sequence6IntTime,
            Sequence6ModFrequency,
            Sequence6FrameTime,
            Sequence6GrayscalePhaseShift,
            Sequence6NoPhases,
            Sequence6DistanceOffset,
            Sequence6AmplitudeMin,
            Sequence6Saturation,
            Sequence6Symmetry,
            Sequence7PllSelect = 0xC6,
            Sequence7IntTime,
            Sequence7ModFrequency,
            Sequence7FrameTime,
            Sequence7GrayscalePhaseShift,
            Sequence7NoPhases,
            Sequence7DistanceOffset,
            Sequence7AmplitudeMin,
            Sequence7Saturation,
            Sequence7Symmetry,
            Sequence8PllSelect = 0xD0,
            Sequence8IntTime,
            Sequence8ModFrequency,
            Sequence8FrameTime,
            Sequence8GrayscalePhaseShift,
            Sequence8NoPhases,
            Sequence8DistanceOffset,
            Sequence8AmplitudeMin,
            Sequence8Saturation,
            Sequence8Symmetry,
            Sequence9PllSelect = 0xDA,
            Sequence9IntTime,
            Sequence9ModFrequency,
            Sequence9FrameTime,
            Sequence9GrayscalePhaseShift,
            Sequence9NoPhases,
            Sequence9DistanceOffset,
            Sequence9AmplitudeMin,
            Sequence9Saturation,
            Sequence9Symmetry,
            Sequence10PllSelect = 0xE4,
            Sequence10IntTime,
            Sequence10ModFrequency,
            Sequence10FrameTime,
            Sequence10GrayscalePhaseShift,
            Sequence10NoPhases,
            Sequence10DistanceOffset,
            Sequence10AmplitudeMin,
            Sequence10Saturation,
            Sequence10Symmetry,
            Sequence11PllSelect = 0xEE,
            Sequence11IntTime,
            Sequence11ModFrequency,
            Sequence11FrameTime,
            Sequence11GrayscalePhaseShift,
            Sequence11NoPhases,
            Sequence11DistanceOffset,
            Sequence11AmplitudeMin,
            Sequence11Saturation,
            Sequence11Symmetry,
            PhysicalAddressBoundary = 0x100,
            ImageDataFormat = 0x101,
            FilterConfig = 0x102,
            WriteConfigToFlash = 0x103,
            DisablelntegrationTimeCheck = 0x104,
            LoadCalibrationData = 0x105,
            IsCalibrationDataLoaded = 0x106,
            SaveCalibrationData = 0x107,
            LoadRegisterMap = 0x108,
            WriteRegisterMap = 0x109,
            LoadFirmware = 0x10A,
            WriteFirmwareToFlash = 0x10B,
            LastElement
        }

        /// <summary>
        /// Word offsets into a 128-word header block inside the raw source data. getData reads
        /// every listed offset and byte-swaps it from network order. The sequence fields here sit
        /// at 0x60 to 0x69 instead of one block per sequence.
        /// </summary>
        public enum ContainerHeaderENUM
        {
            PMDStatus = 0x0000,
            NoSerialCustomer = 0x0001,
            NoReleaseDate = 0x0002,
            NoFramebytes = 0x0003,
            NoRows = 0x0004,
            NoColumns = 0x0005,
            SetROI = 0x0006,
            ROIColumnBegin = 0x0007,
            ROIColumnEnd = 0x0008,
            ROIRowBegin = 0x0009,
            ROIRowEnd = 0x000A,
            SequenceLength = 0x000B,
            SequenceCombine = 0x000C,
            OutputMode = 0x000D,
            PMDAcquisitionMode = 0x000E,
            PMDCalculationMode = 0x000F,
            TemperaturePMD = 0x0010,
            TemperatureIllumination = 0x0011,
            TemperatureCustomer = 0x0012,
            ChipsizeColumns = 0x0016,
            ChipsizeRows = 0x0017,
            TimeStampIncrement = 0x0018,
            TriggerMode = 0x0019,
            SequencePllSelect = 0x0060,
            SequenceIntTime = 0x0061,
            SequenceModFrequency = 0x0062,
            SequenceFrameTime = 0x0063,
            SequenceGrayscalePhaseShift = 0x0064,
            SequenceNoPhases = 0x0065,
            SequenceDistanceOffset = 0x0066,
            SequenceAmplitudeMin = 0x0067,
            SequenceSaturation = 0x0068,
            SequenceSymmetry = 0x0069,
            FrameCounter = 0x006A,
            TimeStamp = 0x006B,
            MiraTimeout = 0x006C,
            O1Distance = 0x006D
        }

        /// <summary>
        /// All values are multiples of 8, so the low three bits stay free; the ImageMode property
        /// ORs 0x06 into them.
        /// </summary>
        public enum ImageDataFormatModes
        {
            DistAmp = 0x0000,
            DistAmpConf = 0x0008,
            Raw4Phases = 0x0010,
            XYZcoordinates = 0x0018,
            XYZamp = 0x0020,
            XYZcolor = 0x0028,
            DistAmpSourceData = 0x0030,
            Phases090180270 = 0x0038,
            Phases270180900 = 0x0040,
            XYZdist = 0x0048
        }

        [StructLayout(LayoutKind.Explicit)]
        struct Union
        {
            [FieldOffset(0)]
            public PMDGenericData gen;
            [FieldOffset(0)]
            public PMDImageData std;
            [FieldOffset(0)]
            public PMDImageData img;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct PMDGenericData
        {
            public uint subType;
            public uint numElem;
            public uint sizeOfElem;
        }

        /// <summary>
        /// Sequential layout with fixed-size inline arrays, so the marshaller copies it as one flat
        /// block. numColumns and numRows become Xres and Yres in Update, and getData sizes its
        /// per-pixel buffers from them.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct PMDImageData
        {
            public uint subType;
            public uint numColumns, numRows, numSubImages;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public int[] integrationTime;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public int[] modulationFrequency;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public int[] offset;
            public int pixelAspectRatio;
            public int pixelOrigin;
            public uint timeStampHi, timeStampLo;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 24)]
            public char[] reserved;
            public uint userData0;
        }

        /// <summary>
        /// Filled by pmdGetSourceDataDescription in Update, then passed by value, together with the
        /// raw words, to each pmdCalc* call in getData.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct PMDDataDescription
        {
            public uint PID, DID;
            public uint type;
            public uint size;
            public uint subHeaderType;
            public PMDImageData img;
        }

        /// <summary>
        /// getData hands both fields to every pmdCalc* call and sizes its output from descr, so the
        /// description and the words describe one frame.
        /// </summary>
        public struct SourceDataSTRUCT
        {
            public PMDDataDescription descr;
            public uint[] sourceData;
        }

        /// <summary>
        /// header maps header fields to byte-swapped words, and data holds one value per pixel
        /// (distance in millimetres or amplitude). data stays null when the native calculation
        /// fails.
        /// </summary>
        public struct ContainerSTRUCT
        {
            public SortedList<PmdSdk.ContainerHeaderENUM, uint> header;
            public List<double> data;
        }

        /// <summary>
        /// The native validity queries pick a value relative to the request; this class always
        /// passes CloseTo.
        /// </summary>
        private enum ProximityENUM
        {
            AtLeast = 0,
            AtMost = 1,
            CloseTo = 2
        }

        private enum TriggerModeENUM
        {
            Freerun = 0,
            Hard = 1,
            Soft = 2
        }

        //******************* Kommandos *************************
        [DllImport("pmdaccess2.dll")]
        private static extern int pmdOpen(ref uint hnd, [MarshalAs(UnmanagedType.LPStr)] string rplugin, [MarshalAs(UnmanagedType.LPStr)] string rparam, [MarshalAs(UnmanagedType.LPStr)] string pplugin, [MarshalAs(UnmanagedType.LPStr)] string pparam);

        [DllImport("pmdaccess2.dll")]
        private static extern int pmdClose(uint hnd);

        [DllImport("pmdaccess2.dll")]
        private static extern int pmdUpdate(uint hnd);

        [DllImport("pmdaccess2.dll")]
        private static extern int pmdSetIntegrationTime(uint hnd, uint idx, uint t);

        [DllImport("pmdaccess2.dll")]
        private static extern int pmdGetValidIntegrationTime(uint hnd, ref uint result, uint idx, ProximityENUM w, uint t);

        [DllImport("pmdaccess2.dll")]
        private static extern int pmdSetModulationFrequency(uint hnd, uint idx, uint t);

        [DllImport("pmdaccess2.dll")]
        private static extern int pmdGetValidModulationFrequency(uint hnd, ref uint result, uint idx, ProximityENUM w, uint t);

        /// <summary>
        /// Fills dd by reference with the description of the frame fetched by the last pmdUpdate.
        /// </summary>
        [DllImport("pmdaccess2.dll")]
        private static extern int pmdGetSourceDataDescription(uint hnd, ref PMDDataDescription dd);

        [DllImport("pmdaccess2.dll")]
        private static extern int pmdGetSourceDataSize(uint hnd, ref uint size);

        [DllImport("pmdaccess2.dll")]
        private static extern int pmdGetSourceData(uint hnd, [MarshalAs(UnmanagedType.LPArray)] uint[] data, uint maxLen);

        /// <summary>
        /// Unlike pmdGetDistances, the pmdCalc* functions work on a caller-supplied description and
        /// raw data. In getData, maxLen is passed as a byte count (elements times 4).
        /// </summary>
        [DllImport("pmdaccess2.dll")]
        private static extern int pmdCalcDistances(uint hnd, [MarshalAs(UnmanagedType.LPArray)] float[] data, uint maxLen, PMDDataDescription sourceDD, uint[] sourceData);

        [DllImport("pmdaccess2.dll")]
        private static extern int pmdCalcAmplitudes(uint hnd, [MarshalAs(UnmanagedType.LPArray)] float[] data, uint maxLen, PMDDataDescription sourceDD, uint[] sourceData);

        [DllImport("pmdaccess2.dll")]
        private static extern int pmdCalcFlags(uint hnd, [MarshalAs(UnmanagedType.LPArray)] uint[] data, uint maxLen, PMDDataDescription sourceDD, uint[] sourceData);

        [DllImport("pmdaccess2.dll")]
        private static extern int pmdGetDistances(uint hnd, [MarshalAs(UnmanagedType.LPArray)] float[] data, uint maxLen);

        [DllImport("pmdaccess2.dll")]
        private static extern int pmdGetAmplitudes(uint hnd, [MarshalAs(UnmanagedType.LPArray)] float[] data, uint maxLen);

        [DllImport("pmdaccess2.dll")]
        private static extern int pmdGetFlags(uint hnd, [MarshalAs(UnmanagedType.LPArray)] uint[] data, uint maxLen);

        [DllImport("pmdaccess2.dll")]
        private static extern int pmdGet3DCoordinates(uint hnd, [MarshalAs(UnmanagedType.LPArray)] float[] data, uint maxLen);

        /// <summary>
        /// Writes a NUL-terminated ASCII text of up to maxLen bytes into answer.
        /// </summary>
        [DllImport("pmdaccess2.dll")]
        private static extern int pmdGetLastError(uint hnd, [MarshalAs(UnmanagedType.LPArray)] Byte[] answer, uint maxLen);

        [DllImport("pmdaccess2.dll")]
        private static extern int pmdProcessingCommand(uint hnd, [MarshalAs(UnmanagedType.LPArray)] Byte[] result, uint maxLen, [MarshalAs(UnmanagedType.LPStr)] string cmd);

        [DllImport("pmdaccess2.dll")]
        private static extern int pmdSourceCommand(uint hnd, [MarshalAs(UnmanagedType.LPArray)] Byte[] result, uint maxLen, [MarshalAs(UnmanagedType.LPStr)] string cmd);

        /// <summary>
        /// Per-pixel flag bits from pmdCalcFlags. getData zeroes a pixel when any of the first four
        /// bits is set; PMD_FLAG_SBI_ACTIVE is not checked.
        /// </summary>
        const uint PMD_FLAG_INVALID = 0x00000001;
        const uint PMD_FLAG_SATURATED = 0x00000002;
        const uint PMD_FLAG_INCONSISTENT = 0x00000004;
        const uint PMD_FLAG_LOW_SIGNAL = 0x00000008;
        const uint PMD_FLAG_SBI_ACTIVE = 0x00000010;

        /// <summary>
        /// Zero means no open handle; Connected tests this, and a successful Close resets it.
        /// </summary>
        private uint hndl = 0;
        /// <summary>
        /// Always stored with 0x06 ORed in by the ImageMode setter.
        /// </summary>
        private ImageDataFormatModes _imageMode;
        private int _xres;

        /// <summary>
        /// Set only by Update: the column count of the latest description, or 0 after a failed
        /// update.
        /// </summary>
        public int Xres
        {
            get { return _xres; }
            private set { _xres = value; }
        }

        private int _yres;

        public int Yres
        {
            get { return _yres; }
            private set { _yres = value; }
        }

        /// <summary>
        /// Overwritten by most operations with the latest device reply or error text; getStatusMsg
        /// returns it.
        /// </summary>
        private string statusMsg = "";

        /// <summary>
        /// Marks the driver in use before opening the source and processing plugins. On a nonzero
        /// return the flag is cleared again, so a later construction can retry; the exception
        /// carries the name or number from getErrorMsg.
        /// </summary>
        public PmdSdk(string srcPlugin, string srcParam, string procPlugin, string procParam)
        {
            lock (this)
            {
                if (inUse)
                {
                    throw new Exception("PmdSdk is already in use");
                }
                inUse = true;

                hndl = 0;
                int error = pmdOpen(ref hndl, srcPlugin, srcParam, procPlugin, procParam);
                if (error != 0)
                {
                    inUse = false;
                    statusMsg = "ERROR: open failed";
                    throw new Exception("PmdSdk Open failed! " + getErrorMsg(error) + "!\n");
                }
                statusMsg = "Successfully opened handle " + hndl;
            }
        }

        /// <summary>
        /// If pmdClose fails, hndl and inUse keep their values, so the object still counts as open
        /// and no new instance can be created.
        /// </summary>
        public void Close()
        {
            lock (this)
            {
                int error = pmdClose(hndl);
                if (error != 0)
                {
                    statusMsg = "ERROR: close failed";
                    throw new Exception("PmdSdk Close failed! " + getErrorMsg(error) + "!\n");
                }

                statusMsg = "Successfully closed handle " + hndl;
                hndl = 0;
                inUse = false;
            }
        }

        /// <summary>
        /// Returns 0 before a successful open and after Close.
        /// </summary>
        public uint getHandle()
        {
            return hndl;
        }

        /// <summary>
        /// Decodes the 128-byte reply as ASCII and keeps the text before the first NUL. When the
        /// native call itself fails, it returns a fixed placeholder instead of throwing, so it is
        /// safe to call while building another exception message.
        /// </summary>
        private string getLastError()
        {
            lock (this)
            {
                Byte[] answer = new Byte[128];

                int error = pmdGetLastError(hndl, answer, 128);
                if (error == 0)
                {
                    return (new System.Text.ASCIIEncoding().GetString(answer)).Split('\0')[0];
                }
                else
                {
                    return "[Can't read error description from PmdSdk]";
                }
            }
        }

        /// <summary>
        /// Maps four known codes to names; any other code comes back as its decimal text, for
        /// example 1025 gives "1025".
        /// </summary>
        private string getErrorMsg(int error)
        {
            const int PMD_RUNTIME_ERROR = 1024;
            const int PMD_INVALID_VALUE = 1027;
            const int PMD_TIMEOUT = 1028;
            const int PMD_NOT_IMPLEMENTED = 2050;

            switch (error)
            {
                default:
                    return error.ToString();
                case PMD_RUNTIME_ERROR:
                    return "PMD runtime error";
                case PMD_INVALID_VALUE:
                    return "PMD invalid value";
                case PMD_TIMEOUT:
                    return "PMD timeout";
                case PMD_NOT_IMPLEMENTED:
                    return "PMD not implemented";
            }
        }

        /// <summary>
        /// Sends free text to the source plugin with a 512-byte reply buffer. statusMsg is set from
        /// the reply before the error check, so a failure exception includes the device's answer
        /// followed by the command in parentheses.
        /// </summary>
        public void execSourceCmd(string cmd)
        {
            lock (this)
            {
                Byte[] result = new Byte[512];
                int error = pmdSourceCommand(hndl, result, 512, cmd);
                statusMsg = (new System.Text.ASCIIEncoding().GetString(result)).Split('\0')[0] + " (" + cmd + ")";
                if (error != 0)
                {
                    throw new Exception(cmd + " failed! " + getErrorMsg(error) + "!\n" + statusMsg);
                }
            }
        }

        /// <summary>
        /// Same as execSourceCmd, but the command goes to the processing plugin.
        /// </summary>
        public void execProcessingCmd(string cmd)
        {
            lock (this)
            {
                Byte[] result = new Byte[512];
                int error = pmdProcessingCommand(hndl, result, 512, cmd);
                statusMsg = (new System.Text.ASCIIEncoding().GetString(result)).Split('\0')[0] + " (" + cmd + ")";
                if (error != 0)
                {
                    throw new Exception(cmd + " failed! " + getErrorMsg(error) + "!\n" + statusMsg);
                }
            }
        }

        /// <summary>
        /// Set through FilenameParameter before writing a file-based address. setRegister reads it
        /// for LoadRegisterMap, WriteRegisterMap, LoadFirmware, LoadCalibrationData and
        /// SaveCalibrationData and resets it to null before sending, so it is consumed even when
        /// the command fails. If it is null, the command text ends with a trailing space and no
        /// name.
        /// </summary>
        private string _filenameParameter = null;

        /// <summary>
        /// Three addresses are handled before the lock and without any source command:
        /// ImageDataFormat sets ImageMode, FilterConfig sets the filter property, and
        /// IsCalibrationDataLoaded is rejected. Every other address becomes one command, or one
        /// native setter pair, issued while holding lock(this).
        /// </summary>
        public void setRegister(AddressRegistersPmdSdk addr, long value)
        {
            if (addr == AddressRegistersPmdSdk.ImageDataFormat)
            {
                // The value is cast without a range check; the ImageMode setter then ORs 0x06 into
                // it.
                ImageMode = (ImageDataFormatModes)value;
                return;
            }

            if (addr == AddressRegistersPmdSdk.FilterConfig)
            {
                // Convert.ToUInt32 throws OverflowException for negative values or values above
                // uint.MaxValue, before any device call.
                FilterConfig = Convert.ToUInt32(value);
                return;
            }

            if (addr == AddressRegistersPmdSdk.IsCalibrationDataLoaded)
            {
                statusMsg = "IsCalibrationDataLoaded is read only";
                throw new Exception(statusMsg);
            }

            int sequence = 0;

            string cmd = "";

            lock (this)
            {
                statusMsg = "result pending..";

                if ((addr >= AddressRegistersPmdSdk.Sequence0PllSelect) && (addr < AddressRegistersPmdSdk.PhysicalAddressBoundary))
                {
                    // Recovers the sequence index from the stride of 10. Example:
                    // Sequence1ModFrequency is 0x8C (140); (140 - 128) / 10 = 1, and 140 - 10 =
                    // 130 = Sequence0ModFrequency, so the call becomes
                    // SetModulationFrequency(value, 1).
                    sequence = ((int)addr - (int)AddressRegistersPmdSdk.Sequence0PllSelect) / 10;
                    // Integration time and modulation frequency go through the native
                    // validate-then-set pair and return early. Those methods write statusMsg
                    // themselves, and the command path below is skipped.
                    if ((int)addr - 10 * sequence == (int)AddressRegistersPmdSdk.Sequence0IntTime)
                    {
                        SetIntegrationTime(value, sequence);
                        return;
                    }
                    if ((int)addr - 10 * sequence == (int)AddressRegistersPmdSdk.Sequence0ModFrequency)
                    {
                        SetModulationFrequency(value, sequence);
                        return;
                    }
                    // Example: Sequence2DistanceOffset is 0x9A (154); (154 - 128) / 10 = 2, and
                    // 154 - 20 = 0x86 = Sequence0DistanceOffset, so the command is "SetOffset 2
                    // <value>".
                    if ((int)addr - 10 * sequence == (int)AddressRegistersPmdSdk.Sequence0DistanceOffset)
                    {
                        cmd = "SetOffset " + sequence + " " + value;
                    }
                    else
                    {
                        // The remaining sequence fields are written by raw address; for example,
                        // Sequence0FrameTime (0x83) gives "SetRegister 131 <value>".
                        cmd = "SetRegister " + ((int)addr) + " " + value;
                    }
                }
                else if (addr == AddressRegistersPmdSdk.LoadRegisterMap)
                {
                    // The file name comes from _filenameParameter and is cleared at once; the same
                    // pattern applies to the other file-based commands below.
                    cmd = "LoadRegisterMap " + _filenameParameter;
                    _filenameParameter = null;
                }
                else if (addr == AddressRegistersPmdSdk.WriteRegisterMap)
                {
                    cmd = "WriteRegisterMap " + _filenameParameter;
                    _filenameParameter = null;
                }
                else if (addr == AddressRegistersPmdSdk.LoadFirmware)
                {
                    cmd = "LoadFirmware " + _filenameParameter;
                    _filenameParameter = null;
                }
                else if (addr == AddressRegistersPmdSdk.WriteConfigToFlash)
                {
                    cmd = "WriteConfigToFlash";
                }
                else if (addr == AddressRegistersPmdSdk.WriteFirmwareToFlash)
                {
                    cmd = "WriteFirmwareToFlash";
                }
                else if (addr == AddressRegistersPmdSdk.DisablelntegrationTimeCheck)
                {
                    cmd = "DisableIntegrationTimeCheck";
                }
                else if (addr == AddressRegistersPmdSdk.LoadCalibrationData)
                {
                    cmd = "LoadCalibrationData " + _filenameParameter;
                    _filenameParameter = null;
                }
                else if (addr == AddressRegistersPmdSdk.SaveCalibrationData)
                {
                    cmd = "SaveCalibrationData " + _filenameParameter;
                    _filenameParameter = null;
                }
                else if (addr == AddressRegistersPmdSdk.NoSerialCustomer)
                {
                    // Writing the serial address issues StoreSerialNumber instead of a plain
                    // SetRegister.
                    cmd = "StoreSerialNumber " + value;
                }
                else if ((addr >= 0) && (addr < AddressRegistersPmdSdk.PhysicalAddressBoundary))
                {
                    // Covers every other address below 0x100, including those between the header
                    // registers and the sequence blocks; for example, ModLedEnable (0x30) gives
                    // "SetRegister 48 <value>".
                    cmd = "SetRegister " + ((int)addr) + " " + value;
                }
                else
                {
                    // Only PhysicalAddressBoundary and LastElement can reach this branch, because
                    // every other address from 0x100 up was matched above.
                    statusMsg = "Register " + addr + " not implemented";
                    throw new Exception(statusMsg);
                }

                
                // The 128-byte reply is decoded up to its first NUL and stored with the command
                // appended; on a nonzero return the exception repeats that text.
                Byte[] result = new Byte[128];

                int error = pmdSourceCommand(hndl, result, 128, cmd);
                statusMsg = (new System.Text.ASCIIEncoding().GetString(result)).Split('\0')[0] + " (" + cmd + ")";
                if (error != 0)
                {
                    throw new Exception(cmd + " failed! " + getErrorMsg(error) + "!\n" + statusMsg);
                }
            }
        }

        /// <summary>
        /// Cached or device-backed special addresses are resolved first. ImageDataFormat and
        /// FilterConfig return local values without a device call, the command-only addresses throw
        /// as write-only, and IsCalibrationDataLoaded queries the device through its property.
        /// </summary>
        public long getRegister(AddressRegistersPmdSdk addr)
        {
            if (addr == AddressRegistersPmdSdk.ImageDataFormat)
            {
                return (long)ImageMode;
            }

            if (addr == AddressRegistersPmdSdk.FilterConfig)
            {
                return FilterConfig;
            }

            if (addr == AddressRegistersPmdSdk.LoadRegisterMap)
            {
                statusMsg = "LoadRegisterMap is write only";
                throw new Exception(statusMsg);
            }

            if (addr == AddressRegistersPmdSdk.WriteRegisterMap)
            {
                statusMsg = "WriteRegisterMap is write only";
                throw new Exception(statusMsg);
            }

            if (addr == AddressRegistersPmdSdk.WriteConfigToFlash)
            {
                statusMsg = "WriteConfigToFlash is write only";
                throw new Exception(statusMsg);
            }

            if (addr == AddressRegistersPmdSdk.WriteFirmwareToFlash)
            {
                statusMsg = "WriteFirmwareToFlash is write only";
                throw new Exception(statusMsg);
            }

            if (addr == AddressRegistersPmdSdk.DisablelntegrationTimeCheck)
            {
                statusMsg = "DisablelntegrationTimeCheck is write only";
                throw new Exception(statusMsg);
            }

            if (addr == AddressRegistersPmdSdk.LoadCalibrationData)
            {
                statusMsg = "LoadCalibrationData is write only";
                throw new Exception(statusMsg);
            }

            if (addr == AddressRegistersPmdSdk.LoadFirmware)
            {
                statusMsg = "LoadFirmware is write only";
                throw new Exception(statusMsg);
            }

            if (addr == AddressRegistersPmdSdk.IsCalibrationDataLoaded)
            {
                return IsCalibrationDataLoaded;
            }

            if (addr == AddressRegistersPmdSdk.SaveCalibrationData)
            {
                statusMsg = "SaveCalibrationData is write only";
                throw new Exception(statusMsg);
            }

            int sequence = 0;

            string cmd = "";

            // Uses the same stride-of-10 decoding as setRegister. Only the distance offset has its
            // own command ("GetOffset n", with a trailing space); integration time and modulation
            // frequency are read back by raw address, unlike the write path.
            if ((addr >= AddressRegistersPmdSdk.Sequence0PllSelect) && (addr < AddressRegistersPmdSdk.PhysicalAddressBoundary))
            {
                sequence = ((int)addr - (int)AddressRegistersPmdSdk.Sequence0PllSelect) / 10;
                if ((int)addr - 10 * sequence == (int)AddressRegistersPmdSdk.Sequence0DistanceOffset)
                {
                    cmd = "GetOffset " + sequence + " ";
                }
                else
                {
                    cmd = "GetRegister " + ((int)addr);
                }
            }
            else if ((addr >= 0) && (addr < AddressRegistersPmdSdk.PhysicalAddressBoundary))
            {
                cmd = "GetRegister " + ((int)addr);
            }
            else
            {
                statusMsg = "Register " + addr + " not implemented";
                throw new Exception(statusMsg);
            }

            lock (this)
            {
                statusMsg = "result pending..";
                Byte[] result = new Byte[128];
                int error = pmdSourceCommand(hndl, result, 128, cmd);

                // The reply has no command appended yet, so the text parsed below is the bare
                // reply.
                statusMsg = (new System.Text.ASCIIEncoding().GetString(result)).Split('\0')[0];

                if (error != 0)
                {
                    // On failure, statusMsg is rebuilt to carry the reply, the address name and
                    // the decoded error code.
                    statusMsg = "Error " + statusMsg + " (PmdSdk " + "GetRegister " + addr + " failed! " + getErrorMsg(error) + "!)";
                    throw new Exception(statusMsg);
                }

                // The reply is parsed as decimal first and as hexadecimal only if that fails. For
                // example, "1234" gives 1234, while "1A" fails as decimal and gives 26; a reply
                // such as "10" is always read as decimal 10.
                try
                {
                    UInt32 ret = System.Convert.ToUInt32(statusMsg, 10);
                    statusMsg += " (" + cmd + ")";
                    return ret;
                }
                catch { }
                try
                {
                    UInt32 ret = System.Convert.ToUInt32(statusMsg, 16);
                    statusMsg += " (" + cmd + ")";
                    return ret;
                }
                catch { }

                // Replies that fit neither base, such as negative numbers, values above
                // uint.MaxValue or plain words, end here. The returned long therefore always lies
                // between 0 and uint.MaxValue.
                statusMsg = "Could not parse: " + statusMsg;
                throw new Exception(statusMsg);
            }
        }

        /// <summary>
        /// Fetches a new frame with pmdUpdate, then reads its description. If either call fails,
        /// Xres and Yres are set to 0 before throwing, and the message includes the text from
        /// getLastError.
        /// </summary>
        public PMDDataDescription Update()
        {
            PMDDataDescription data_description;

            lock (this)
            {
                data_description = new PMDDataDescription();
                data_description.img = new PMDImageData();

                int error = pmdUpdate(hndl);
                if (error != 0)
                {
                    Xres = 0;
                    Yres = 0;
                    throw new Exception("Update failed! " + getErrorMsg(error) + "!\n" + getLastError());
                }

                error = pmdGetSourceDataDescription(hndl, ref data_description);
                if (error != 0)
                {
                    Xres = 0;
                    Yres = 0;
                    throw new Exception("pmdGetSourceDataDescription failed! " + getErrorMsg(error) + "!\n" + getLastError());
                }

                // Convert.ToInt32 throws OverflowException if a count exceeds int.MaxValue;
                // otherwise these values become the resolution that getData later uses for the
                // amplitude header offset.
                Xres = Convert.ToInt32(data_description.img.numColumns);
                Yres = Convert.ToInt32(data_description.img.numRows);

                return data_description;
            }
        }

        /// <summary>
        /// The word count from pmdGetSourceDataSize is used both as the array length and as maxLen.
        /// Only the second call's return code decides the result: the filled array on success,
        /// otherwise an empty array.
        /// </summary>
        public uint[] getSourceData()
        {
            lock (this)
            {
                uint size = 0;
                int error;

                error = pmdGetSourceDataSize(hndl, ref size);
                uint[] sourceData = new uint[size];

                error = pmdGetSourceData(hndl, sourceData, size);
                if (error == 0)
                {
                    return sourceData;
                }
            }

            return new uint[0];
        }

        /// <summary>
        /// Returns two containers, distance first and amplitude second. If the description has zero
        /// columns or rows, it returns an empty list, because these counts are unsigned and "&lt;=
        /// 0" can only mean 0.
        /// </summary>
        public List<ContainerSTRUCT> getData(SourceDataSTRUCT sourceData, bool invalidateByFlags)
        {
            if ((sourceData.descr.img.numColumns <= 0) || (sourceData.descr.img.numRows <= 0))
                return new List<ContainerSTRUCT>();

            // parse header
            ContainerSTRUCT distHeader = new ContainerSTRUCT();
            ContainerSTRUCT ampHeader = new ContainerSTRUCT();

            // Filled only when at least 128 words are present; otherwise the header list stays
            // empty. Each enum value is a word index, and IPAddress.NetworkToHostOrder swaps the
            // word from big-endian to host order.
            distHeader.header = new SortedList<ContainerHeaderENUM, uint>();

            if (sourceData.sourceData.Length >= 128)
                foreach (ContainerHeaderENUM headerElement in System.Enum.GetValues(typeof(ContainerHeaderENUM)))
                {
                    distHeader.header[headerElement] = (uint)IPAddress.NetworkToHostOrder((int)sourceData.sourceData[(int)headerElement]);
                }

            ampHeader.header = new SortedList<ContainerHeaderENUM, uint>();

            // The amplitude header starts (Xres * Yres) / 2 + 128 words in, using the resolution
            // from the last Update rather than descr. Example: 10 x 8 gives 80 / 2 + 128 = 168,
            // and the check requires at least 296 words, enough for the largest offset 0x6D.
            if (sourceData.sourceData.Length >= (((Xres * Yres) / 2) + 128 + 128))
                foreach (ContainerHeaderENUM headerElement in System.Enum.GetValues(typeof(ContainerHeaderENUM)))
                {
                    ampHeader.header[headerElement] = (uint)IPAddress.NetworkToHostOrder((int)sourceData.sourceData[((Xres * Yres) / 2) + 128 + (int)headerElement]);
                }

            // parse distances
            float[] dist = new float[sourceData.descr.img.numColumns * sourceData.descr.img.numRows];
            // Both buffers hold one float per pixel. maxLen is passed in bytes, so 10 x 8 pixels
            // give 80 floats and a maxLen of 320.
            float[] ampl = new float[sourceData.descr.img.numColumns * sourceData.descr.img.numRows];

            // dist

            int error = pmdCalcDistances(hndl, dist, Convert.ToUInt32(dist.Length * sizeof(float)), sourceData.descr, sourceData.sourceData);

            // ampl

            int errorAmpl = pmdCalcAmplitudes(hndl, ampl, Convert.ToUInt32(ampl.Length * sizeof(float)), sourceData.descr, sourceData.sourceData);

            // If either calculation fails, both data lists stay null while the headers are still
            // returned.
            if (error == 0 && errorAmpl == 0)
            {
                distHeader.data = new List<double>();
                ampHeader.data = new List<double>();

                // when not valid, set value to 0

                if (invalidateByFlags)
                {
                    // If pmdCalcFlags fails, the data lists were already created and stay empty
                    // rather than null.
                    uint[] flags = new uint[sourceData.descr.img.numColumns *
                                            sourceData.descr.img.numRows];

                    int ret = pmdCalcFlags(hndl, flags, Convert.ToUInt32(flags.Length * sizeof(uint)), sourceData.descr, sourceData.sourceData);
                    if (ret == 0)
                    {

                        // A pixel with flags 0x10 (SBI only) keeps its values, while flags 0x03
                        // zero both distance and amplitude. Kept distances are scaled so that 1.25
                        // m becomes 1250.0.
                        for (int i = 0; i < dist.Length; i++)
                        {
                            if (invalidateByFlags && ((flags[i] & PMD_FLAG_INVALID) > 0 ||
                                (flags[i] & PMD_FLAG_SATURATED) > 0 ||
                                (flags[i] & PMD_FLAG_INCONSISTENT) > 0 ||
                                (flags[i] & PMD_FLAG_LOW_SIGNAL) != 0))
                            {
                                distHeader.data.Add(0);
                                ampHeader.data.Add(0);
                            }
                            else
                            {
                                distHeader.data.Add(Convert.ToDouble(dist[i]) * 1000);   //Convert from meter to milimeter
                                ampHeader.data.Add(Convert.ToDouble(ampl[i]));
                            }
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < dist.Length; i++)
                    {
                        distHeader.data.Add(Convert.ToDouble(dist[i]) * 1000);   //Convert from meter to milimeter
                        ampHeader.data.Add(Convert.ToDouble(ampl[i]));
                    }
                }
            }

            List<ContainerSTRUCT> dataSet = new List<ContainerSTRUCT>();

            dataSet.Add(distHeader);
            dataSet.Add(ampHeader);

            return dataSet;
        }

        /// <summary>
        /// Asks the driver for the valid integration time closest to t_int and applies that value,
        /// so the time actually set can differ from the request; statusMsg reports the applied
        /// value. A negative or too-large t_int throws OverflowException from Convert.ToUInt32. The
        /// method takes no lock itself; setRegister calls it while holding lock(this).
        /// </summary>
        public void SetIntegrationTime(long t_int, int sequence)
        {
            uint result = 0;

            int error = pmdGetValidIntegrationTime(hndl, ref result, (uint)sequence, ProximityENUM.CloseTo, Convert.ToUInt32(t_int));

            if (error != 0)
            {
                throw new Exception("PmdSdk t_int validation failed! " + getErrorMsg(error) + "!\n" + getLastError());
            }

            error = pmdSetIntegrationTime(hndl, (uint)sequence, result);
            if (error != 0)
            {
                statusMsg = "Error " + getErrorMsg(error) + ": Integration time set ERROR: " + sequence + ", " + result;
                throw new Exception(statusMsg);
            }

            statusMsg = "Integration time " + sequence + " set to " + result;
        }

        /// <summary>
        /// Works the same way as SetIntegrationTime, but for the modulation frequency of the given
        /// sequence.
        /// </summary>
        public void SetModulationFrequency(long mod_freq, int sequence)
        {
            uint result = 0;

            int error = pmdGetValidModulationFrequency(hndl, ref result, (uint)sequence, ProximityENUM.CloseTo, Convert.ToUInt32(mod_freq));

            if (error != 0)
            {
                throw new Exception("PmdSdk mod_freq validation failed! " + getErrorMsg(error) + "!\n" + getLastError());
            }

            error = pmdSetModulationFrequency(hndl, (uint)sequence, result);
            if (error != 0)
            {
                statusMsg = "Error " + getErrorMsg(error) + ": Modulation frequency set ERROR: " + sequence + ", " + result;
                throw new Exception(statusMsg);
            }

            statusMsg = "Modulation frequency " + sequence + " set to " + result;
        }


        /// <summary>
        /// Maps the reply "YES" to 1 and "NO" to 0; any other reply throws. When the command itself
        /// fails, statusMsg is replaced by the getLastError text before throwing.
        /// </summary>
        public long IsCalibrationDataLoaded
        {
            get
            {
                lock (this)
                {
                    string cmd = "IsCalibrationDataLoaded";
                    Byte[] result = new Byte[128];

                    int error = pmdSourceCommand(hndl, result, 128, cmd);
                    statusMsg = (new System.Text.ASCIIEncoding().GetString(result)).Split('\0')[0];
                    if (error != 0)
                    {
                        statusMsg = getLastError();
                        throw new Exception(cmd + " failed! " + getErrorMsg(error) + "!\n" + statusMsg);
                    }
                    if (statusMsg == "YES")
                    {
                        statusMsg += " (" + cmd + ")";
                        return 1;
                    }

                    if (statusMsg == "NO")
                    {
                        statusMsg += " (" + cmd + ")";
                        return 0;
                    }
                    throw new Exception(cmd + ": invalid answer! " + getErrorMsg(error) + "!\n" + statusMsg);
                }
            }
        }

        /// <summary>
        /// Example: a register value of 0x00300123 gives id_device 3, or "160-0001-2", and 0x123 =
        /// 291 in the low 20 bits, padded to "000291". The result is "Argos3D - P100, S/N
        /// 160-0001-2-000291". Values from 0x00400000 up give an index of 4 or more and return
        /// "Unknown device".
        /// </summary>
        public string getDevicePonSn()
        {
            uint id_enum;
            uint id_device;

            id_enum = (uint)getRegister(AddressRegistersPmdSdk.NoSerialCustomer);

            id_device = (id_enum & 0xFFF00000) >> 20;

            if (id_device >= deviceTypes.Length)
                return "Unknown device";

            return "Argos3D - P100, S/N " + deviceTypes[id_device] + "-" + (id_enum & 0x000FFFFF).ToString().PadLeft(6, '0');
        }

        /// <summary>
        /// Both accessors OR in 0x06, so the stored and returned value always has bits 1 and 2 set;
        /// setting XYZcoordinates (0x18) stores and returns 0x1E. No device command is sent here.
        /// </summary>
        public ImageDataFormatModes ImageMode
        {
            get
            {
                return _imageMode | (ImageDataFormatModes)0x06;
            }
            set
            {
                _imageMode = value | (ImageDataFormatModes)0x06;
            }
        }

        /// <summary>
        /// Starts with bit 3 set, so assigning 8 before any other change sends nothing. The setter
        /// uses only bit 3 to choose the command.
        /// </summary>
        long _filterConfig = 8;

        public long FilterConfig
        {
            get
            {
                return _filterConfig;
            }

            // Assigning the current value returns before any command. Any other value sends
            // "SetBilateralFilter on" or "off" according to bit 3, so going from 8 to 9 sends "on"
            // again.
            set
            {
                if (value == _filterConfig)
                    return;

                lock (this)
                {
                    if ((value & 8) > 0)
                    {
                        byte[] result = new Byte[128];

                        int err = pmdProcessingCommand(hndl, result, 128, "SetBilateralFilter on");

                        statusMsg = (new System.Text.ASCIIEncoding().GetString(result)).Split('\0')[0] + " (" + "SetBilateralFilter on" + ")";
                        if (err != 0)
                        {
                            statusMsg = statusMsg + " (PmdSdk " + "SetBilateralFilter" + " failed! " + getErrorMsg(err) + "!)";
                            throw new Exception(statusMsg);
                        }
                    }
                    else
                    {
                        byte[] result = new Byte[128];

                        int err = pmdProcessingCommand(hndl, result, 128, "SetBilateralFilter off");

                        statusMsg = (new System.Text.ASCIIEncoding().GetString(result)).Split('\0')[0] + " (" + "SetBilateralFilter off" + ")";
                        if (err != 0)
                        {
                            statusMsg = statusMsg + " (PmdSdk " + "SetBilateralFilter" + " failed! " + getErrorMsg(err) + "!)";
                            throw new Exception(statusMsg);
                        }
                    }

                    // The new value is stored only once its command has succeeded, so a failed
                    // command can be sent again with the same value.
                    _filterConfig = value;
                }
            }
        }


        /// <summary>
        /// Reads statusMsg without taking the lock.
        /// </summary>
        public string getStatusMsg()
        {
            return statusMsg;
        }

        /// <summary>
        /// Holds the file name consumed by the next file-based setRegister call.
        /// </summary>
        public string FilenameParameter
        {
            set
            {
                _filenameParameter = value;
            }

            get
            {
                return _filenameParameter;
            }

        }

        /// <summary>
        /// Reports only whether a handle is held; the device is not queried.
        /// </summary>
        public bool Connected
        {
            get
            {
                if (hndl == 0)
                    return false;

                return true;
            }
        }
    }
}
