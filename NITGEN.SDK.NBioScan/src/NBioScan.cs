/*
 * Wraps a native fingerprint-scanner library through P/Invoke. The constructor calls Init and
 * keeps the returned handle in m_hNBioScan. Each wrapper passes that handle to one native entry
 * point, stores the returned status in m_dwResult and returns it, and the finalizer calls
 * Terminate. The public types under Type are the shapes callers use, while the _NBioScan_ structs
 * copy native memory layouts; the methods convert between the two, copying caller arrays into
 * unmanaged blocks on the way in and native buffers into new managed arrays on the way out.
 * Native-filled image buffers are released with the matching Free call right after copying, and
 * wrapper-allocated blocks are released with FreeHGlobal.
 */
using System;
using System.Runtime.InteropServices;

namespace NITGEN.SDK.NBioScan
{
    public partial class NBioScan
    {
        /// <summary>
        /// Holds the constants and managed data shapes that callers pass to the wrapper methods and
        /// get back from them; nothing here touches native memory directly.
        /// </summary>
        public class Type
        {
            /// <summary>
            /// These are Int32 flags in the form the native calls report them. CheckFinger maps a
            /// value to true only when it equals TRUE, so any other nonzero value reads as false.
            /// </summary>
            public const Int32 FALSE                    = 0;
            public const Int32 TRUE                     = 1;

            /// <summary>
            /// The finalizer compares the stored handle with this value and skips Terminate when
            /// they are equal.
            /// </summary>
            public const Int32 INVALID_HANDLE           = 0;
            public const Int32 MAX_DEVICE_NUM           = 254;

            /// <summary>
            /// Device ids are Int16 because OpenDevice, CloseDevice, GetDeviceInfo, SetDeviceInfo
            /// and GetOpenedDeviceID all pass or return the id as Int16.
            /// </summary>
            public class DEVICE_ID
            {
                public const Int16 NONE                 = 0;
                public const Int16 AUTO                 = 255;
            }

            public class DEVICE_NAME
            {
                public const Byte SCANF                 = 1;
                public const Byte DFDU500               = 2;
            }

            public class QUALITY
            {
                /// <summary>
                /// All 32 bits are set here, which is UInt32.MaxValue and the same bit pattern as
                /// TIMEOUT.DEFAULT.
                /// </summary>
                public const UInt32 DEFAULT             = 0xFFFFFFFF;
            }

            public class TIMEOUT
            {
                /// <summary>
                /// CAPTURE_OPTION's constructor sets TimeOut to DEFAULT, so a capture uses this
                /// value unless the caller changes it.
                /// </summary>
                public const UInt32 DEFAULT             = 0xFFFFFFFF;
                public const UInt32 NO_TIMEOUT          = 0x0000FFFF;
            }

            /// <summary>
            /// GetVersion passes the address of a local VERSION straight to native code, so these
            /// two UInt32 fields must keep their order and width.
            /// </summary>
            public struct VERSION
            {
                public UInt32 Major;
                public UInt32 Minor;
            }

            /// <summary>
            /// Sequential layout lets Marshal.StructureToPtr write this class as a flat block; its
            /// field order (window handle, callback, user value) matches _NBioScan_ADJUST_OPTION,
            /// where the delegate becomes a void* function pointer.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)] 
            public class ADJUST_OPTION
            {
                public IntPtr FingerDrawWnd;
                [MarshalAs(UnmanagedType.FunctionPtr)] public ADJUST_CALLBACK_FUNC CallBackFunction;
                public IntPtr UserParam;

                /// <summary>
                /// All three fields start empty: no window, no callback and a zero user value.
                /// </summary>
                public ADJUST_OPTION()
                {
                    this.FingerDrawWnd = IntPtr.Zero;
                    this.CallBackFunction = null;
                    this.UserParam = IntPtr.Zero;
                }
            }

            /// <summary>
            /// Brightness is passed by ref, so a callback can read the value native code supplies
            /// and write a new one back through the same reference.
            /// </summary>
            public delegate UInt32 ADJUST_CALLBACK_FUNC(ref UInt32 Brightness, IntPtr Image, IntPtr pUserParam);

            /// <summary>
            /// GetInitInfo and SetInitInfo pass this struct by address and force StructureType to 0
            /// each time, so the six UInt32 fields must stay in this order to match the native
            /// block.
            /// </summary>
            public struct INIT_INFO_0
            {
                public UInt32 StructureType;
                public UInt32 DefaultTimeout;
                public UInt32 CaptureImageQuality;
                public UInt32 RollPriviewStopQuality;
                
                public UInt32 RollComposeType;
                public UInt32 CheckSensorNoiseLevel;
            }

            /// <summary>
            /// UNKNOWN is 0 and the rest count up from it: RIGHT_THUMB is 1, RIGHT_LITTLE is 5,
            /// LEFT_THUMB is 6 and LEFT_LITTLE is 10.
            /// </summary>
            public enum FINGER_ID
            { 
                UNKNOWN                                 = 0,

                RIGHT_THUMB,
                RIGHT_INDEX,
                RIGHT_MIDDLE,
                RIGHT_RING,
                RIGHT_LITTLE,

                LEFT_THUMB,
                LEFT_INDEX,
                LEFT_MIDDLE,
                LEFT_RING,
                LEFT_LITTLE
            }

            /// <summary>
            /// The values run ANSI 0, ISO 1, MAX400 2 and MAX600 3. CompareTwo takes a separate
            /// type for the stored template and the processed template.
            /// </summary>
            public enum TEMPLATE_TYPE
            {
                ANSI                                    = 0,
                ISO,
                MAX400,
                MAX600
            }

            /// <summary>
            /// Numbering starts at 1 (LOWEST 1, NORMAL 5, HIGHEST 9), so default(SECURITY_LEVEL),
            /// which is 0, names no member.
            /// </summary>
            public enum SECURITY_LEVEL
            {
                LOWEST                                  = 1,
                LOWER,
                LOW,
                BELOW_NORMAL,
                NORMAL,
                ABOVE_NORMAL,
                HIGH,
                HIGHER,
                HIGHEST
            }

            #region Image

            /// <summary>
            /// The values are set explicitly to 0, 1 and 2 because they cross into native structs
            /// unchanged through CAPTURED_IMAGE and _NBioScan_CAPTURED_IMAGE.
            /// </summary>
            public enum CF_TYPE
            {
                ROLL_SINGLE                             = 0,
                FLAT_SINGLE                             = 1,
                FLAT_SLAP_2                             = 2,
            }

            #endregion

            #region Capture

            /// <summary>
            /// Capture writes this class with StructureToPtr and reads the bytes back as
            /// _NBioScan_CAPTURE_OPTION, so every field must line up with that struct in order and
            /// size; adding, removing or reordering a field here without changing both breaks the
            /// conversion.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)] 
            public class CAPTURE_OPTION
            {
                public IntPtr FingerDrawWnd;
                public UInt32 TimeOut;
                public UInt32 ImageQuality;
                public UInt32 RollPreviewStopQuality;
                public CF_TYPE CFType;
                [MarshalAs(UnmanagedType.FunctionPtr)] public CAPTURE_CALLBACK_FUNC CallBackFunction;
                public IntPtr UserParam;

                /// <summary>
                /// These defaults are what a capture uses when the caller only creates the option:
                /// TIMEOUT.DEFAULT, ImageQuality 40, RollPreviewStopQuality 30, a FLAT_SINGLE
                /// capture and no callback.
                /// </summary>
                public CAPTURE_OPTION()
                {
                    FingerDrawWnd               = IntPtr.Zero;
                    TimeOut                     = TIMEOUT.DEFAULT;
                    ImageQuality                = 40;
                    RollPreviewStopQuality      = 30;
                    CFType                      = CF_TYPE.FLAT_SINGLE;
                    CallBackFunction            = null;
                    UserParam                   = IntPtr.Zero;
                }
            }

            /// <summary>
            /// Native code hands this to the capture callback by reference; Image is a raw IntPtr
            /// rather than an array, so a callback that wants pixel data must copy it out itself.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)] 
            public struct CAPTURE_CALLBACK_PARAM
            {
                public UInt32 DeviceError;
                public UInt32 Quality;
                public IntPtr Image;
            }

            public delegate UInt32 CAPTURE_CALLBACK_FUNC(ref CAPTURE_CALLBACK_PARAM pParam, IntPtr pUserParam);

            public class CAPTURE_CALLBACK_MSG
            {
                public const UInt32 COMPOSE_START     = 100;
                public const UInt32 COMPOSE_ING       = 62;
            }

            /// <summary>
            /// This is a managed copy of a capture. Image holds one byte per pixel, Width*Height
            /// bytes in all. SegmentImage and GetQualityInfo copy exactly Width*Height bytes out of
            /// Image, so the array must be at least that long.
            /// </summary>
            public class CAPTURED_IMAGE
            {
                public UInt32 Width;
                public UInt32 Height;
                public CF_TYPE CFType;
                public Byte[] Image;
            }

            #endregion

            #region Device

            /// <summary>
            /// The readonly fields can only be set by the native write through a pointer or by
            /// copying a whole struct. The usual pattern is therefore GetDeviceInfo, change
            /// Brightness, Contrast or Gain, then SetDeviceInfo with the same struct; a freshly
            /// constructed struct would send zeros in the readonly fields.
            /// </summary>
            public struct DEVICE_INFO_0
            {
                public UInt32 StructureType;
                public readonly UInt32 ImageFlatWidth;
                public readonly UInt32 ImageFlatHeight;
                public readonly UInt32 ImageRollWidth;
                public readonly UInt32 ImageRollHeight;
                public readonly Int32  bSupportAutoOn;
                public readonly Int32  bSupportRoll;
                public UInt32 Brightness;
                public UInt32 Contrast;
                public UInt32 Gain;
            }

            /// <summary>
            /// This is the managed counterpart of _NBioScan_DEVICE_INFO_EX, with the fixed runs of
            /// Name, Description, Dll and Sys bytes held as String values.
            /// </summary>
            public struct DEVICE_INFO_EX
            {
                public Int16 NameID;
                public UInt16 Instance;
                public String Name;
                public String Description;
                public String Dll;
                public String Sys;
                public Int32 bSupportAutoOn;
                public Int32 bSupportRoll;
                public UInt32 Brightness;
                public UInt32 Contrast;
                public UInt32 Gain;
            }

            #endregion

            #region Process

            /// <summary>
            /// FingerID has ten slots to line up with FingerID01 through FingerID10 in
            /// _NBioScan_PROCESS_OPTION.
            /// </summary>
            public class PROCESS_OPTION
            {
                public TEMPLATE_TYPE TemplateType;
                public FINGER_ID[] FingerID = new FINGER_ID[10];
            }

            /// <summary>
            /// CompareTwo uses Data.Length as the native Length and copies Data into unmanaged
            /// memory, so Data must not be null.
            /// </summary>
            public class TEMPLATE_DATA
            {
                public FINGER_ID FingerID;
                public Byte[] Data;
            }

            /// <summary>
            /// TemplateCount is a Byte to match the native struct, so at most 255 templates can be
            /// described.
            /// </summary>
            public class TEMPLATES_DATA
            {
                public TEMPLATE_TYPE TemplateType;
                public Byte TemplateCount;
                public TEMPLATE_DATA[] TemplateData;
            }

            #endregion

            #region Quality

            /// <summary>
            /// GetQualityInfo copies all ten Quality bytes from Quality01 through Quality10
            /// whatever FingerCount holds.
            /// </summary>
            public class QUALITY_INFO_0
            {
                public Byte FingerCount;
                public Byte[] Quality = new Byte[10];
            }

            #endregion

            #region SegImage

            /// <summary>
            /// Each corner is a two-element array: index 0 is filled from the native ...01 field
            /// and index 1 from the ...02 field.
            /// </summary>
            public class SEGMENT_EDGE_PT
            {
                public Int32[] TopLeft = new Int32[2];
                public Int32[] TopRight = new Int32[2];
                public Int32[] BottomLeft  = new Int32[2];
                public Int32[] BottomRight = new Int32[2];
            }

            /// <summary>
            /// Image holds ImageWidth*ImageHeight bytes, copied out of native memory by
            /// SegmentImage.
            /// </summary>
            public class SEGMENT_IMAGE
            {
                public SEGMENT_EDGE_PT EdgePoint = new SEGMENT_EDGE_PT();

                public UInt32 ImageWidth;
                public UInt32 ImageHeight;
                public Byte[] Image;
            }

            /// <summary>
            /// ImageCount is a Byte, matching the native count and the Byte loop index in
            /// SegmentImage.
            /// </summary>
            public class SEGMENT_IMAGES
            {
                public Byte ImageCount;
                public SEGMENT_IMAGE[] SegmentImages;
            }

            #endregion
        }

        #region P/Invoke

        #region P/Invoke Structure

        /// <summary>
        /// Both pointer fields are void*, so the struct's size follows the process pointer width:
        /// 12 bytes in a 32-bit process and 24 in a 64-bit one.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct _NBioScan_ADJUST_OPTION
        {
            internal IntPtr FingerDrawWnd;
            internal unsafe void* CallBackFunction;
            internal unsafe void* UserParam;
        }

        /// <summary>
        /// The field order matches CAPTURE_OPTION exactly so Capture can reinterpret its marshaled
        /// bytes as this struct. The delegate arrives here as a void* function pointer. Without
        /// padding the struct is 28 bytes in a 32-bit process and 40 in a 64-bit one.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct _NBioScan_CAPTURE_OPTION
        {
            internal IntPtr FingerDrawWnd;
            internal UInt32 TimeOut;
            internal UInt32 ImageQuality;
            internal UInt32 RollPreviewStopQuality;
            internal Type.CF_TYPE CFType;
            internal unsafe void* CallBackFunction;
            internal unsafe void* UserParam;
        }

        /// <summary>
        /// The single-byte fields reserve fixed inline runs: 64 for Name, 256 for Description, 64
        /// for Dll and 64 for Sys, 448 bytes in all. With the two 2-byte ids that puts
        /// bSupportAutoOn at offset 452, which is already 4-aligned, and the five 4-byte fields
        /// bring the size to 472. Native arrays of this struct are walked by that size, so the
        /// field counts must not change.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct _NBioScan_DEVICE_INFO_EX
        {
            internal Int16 NameID;
            internal UInt16 Instance;
            internal SByte Name01, Name02, Name03, Name04, Name05, Name06, Name07, Name08, Name09, Name10,
                           Name11, Name12, Name13, Name14, Name15, Name16, Name17, Name18, Name19, Name20,
                           Name21, Name22, Name23, Name24, Name25, Name26, Name27, Name28, Name29, Name30,
                           Name31, Name32, Name33, Name34, Name35, Name36, Name37, Name38, Name39, Name40,
                           Name41, Name42, Name43, Name44, Name45, Name46, Name47, Name48, Name49, Name50,
                           Name51, Name52, Name53, Name54, Name55, Name56, Name57, Name58, Name59, Name60,
                           Name61, Name62, Name63, Name64,

                           Description001, Description002, Description003, Description004, Description005, 
                           Description006, Description007, Description008, Description009, Description010, 
                           Description011, Description012, Description013, Description014, Description015, 
                           Description016, Description017, Description018, Description019, Description020, 
                           Description021, Description022, Description023, Description024, Description025, 
                           Description026, Description027, Description028, Description029, Description030, 
                           Description031, Description032, Description033, Description034, Description035, 
                           Description036, Description037, Description038, Description039, Description040, 
                           Description041, Description042, Description043, Description044, Description045, 
                           Description046, Description047, Description048, Description049, Description050, 
                           Description051, Description052, Description053, Description054, Description055, 
                           Description056, Description057, Description058, Description059, Description060, 
                           Description061, Description062, Description063, Description064, Description065, 
                           Description066, Description067, Description068, Description069, Description070, 
                           Description071, Description072, Description073, Description074, Description075, 
                           Description076, Description077, Description078, Description079, Description080, 
                           Description081, Description082, Description083, Description084, Description085, 
                           Description086, Description087, Description088, Description089, Description090, 
                           Description091, Description092, Description093, Description094, Description095, 
                           Description096, Description097, Description098, Description099, Description100, 
                           Description101, Description102, Description103, Description104, Description105, 
                           Description106, Description107, Description108, Description109, Description110, 
                           Description111, Description112, Description113, Description114, Description115, 
                           Description116, Description117, Description118, Description119, Description120, 
                           Description121, Description122, Description123, Description124, Description125, 
                           Description126, Description127, Description128, Description129, Description130, 
                           Description131, Description132, Description133, Description134, Description135, 
                           Description136, Description137, Description138, Description139, Description140, 
                           Description141, Description142, Description143, Description144, Description145, 
                           Description146, Description147, Description148, Description149, Description150, 
                           Description151, Description152, Description153, Description154, Description155, 
                           Description156, Description157, Description158, Description159, Description160, 
                           Description161, Description162, Description163, Description164, Description165, 
                           Description166, Description167, Description168, Description169, Description170, 
                           Description171, Description172, Description173, Description174, Description175, 
                           Description176, Description177, Description178, Description179, Description180, 
                           Description181, Description182, Description183, Description184, Description185, 
                           Description186, Description187, Description188, Description189, Description190, 
                           Description191, Description192, Description193, Description194, Description195, 
                           Description196, Description197, Description198, Description199, Description200, 
                           Description201, Description202, Description203, Description204, Description205, 
                           Description206, Description207, Description208, Description209, Description210, 
                           Description211, Description212, Description213, Description214, Description215, 
                           Description216, Description217, Description218, Description219, Description220, 
                           Description221, Description222, Description223, Description224, Description225, 
                           Description226, Description227, Description228, Description229, Description230, 
                           Description231, Description232, Description233, Description234, Description235, 
                           Description236, Description237, Description238, Description239, Description240, 
                           Description241, Description242, Description243, Description244, Description245, 
                           Description246, Description247, Description248, Description249, Description250, 
                           Description251, Description252, Description253, Description254, Description255, 
                           Description256, 

                           Dll01, Dll02, Dll03, Dll04, Dll05, Dll06, Dll07, Dll08, Dll09, Dll10, 
                           Dll11, Dll12, Dll13, Dll14, Dll15, Dll16, Dll17, Dll18, Dll19, Dll20, 
                           Dll21, Dll22, Dll23, Dll24, Dll25, Dll26, Dll27, Dll28, Dll29, Dll30, 
                           Dll31, Dll32, Dll33, Dll34, Dll35, Dll36, Dll37, Dll38, Dll39, Dll40, 
                           Dll41, Dll42, Dll43, Dll44, Dll45, Dll46, Dll47, Dll48, Dll49, Dll50, 
                           Dll51, Dll52, Dll53, Dll54, Dll55, Dll56, Dll57, Dll58, Dll59, Dll60, 
                           Dll61, Dll62, Dll63, Dll64, 

                           Sys01, Sys02, Sys03, Sys04, Sys05, Sys06, Sys07, Sys08, Sys09, Sys10,
                           Sys11, Sys12, Sys13, Sys14, Sys15, Sys16, Sys17, Sys18, Sys19, Sys20,
                           Sys21, Sys22, Sys23, Sys24, Sys25, Sys26, Sys27, Sys28, Sys29, Sys30,
                           Sys31, Sys32, Sys33, Sys34, Sys35, Sys36, Sys37, Sys38, Sys39, Sys40,
                           Sys41, Sys42, Sys43, Sys44, Sys45, Sys46, Sys47, Sys48, Sys49, Sys50,
                           Sys51, Sys52, Sys53, Sys54, Sys55, Sys56, Sys57, Sys58, Sys59, Sys60,
                           Sys61, Sys62, Sys63, Sys64; 
                           
            internal Int32  bSupportAutoOn;
            internal Int32  bSupportRoll;
            internal UInt32 Brightness;
            internal UInt32 Contrast;
            internal UInt32 Gain;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct _NBioScan_PROCESS_OPTION
        {
            /// <summary>
            /// The enum fields are 4 bytes each: TemplateType plus ten finger ids make 44 bytes.
            /// </summary>
            internal Type.TEMPLATE_TYPE TemplateType;
            internal Type.FINGER_ID FingerID01, FingerID02, FingerID03, FingerID04, FingerID05,
                                    FingerID06, FingerID07, FingerID08, FingerID09, FingerID10;
        }

        /// <summary>
        /// Every field is a single byte: the type byte, the count byte and ten quality bytes make
        /// 12 bytes with no padding.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct _NBioScan_QUALITY_INFO_0
        {
            internal Byte StructureType;

            internal Byte FingerCount;
            internal Byte Quality01, Quality02, Quality03, Quality04, Quality05, 
                          Quality06, Quality07, Quality08, Quality09, Quality10;
        }

        #endregion

        #region P/Invoke Union

        /// <summary>
        /// Eight Int32 values, 32 bytes, in the corner order TopLeft, TopRight, BottomLeft,
        /// BottomRight; SegmentImage copies each pair into a two-element array.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct _NBioScan_SEGMENT_EDGE_PT
        {
            internal Int32 TopLeft01, TopLeft02;
            internal Int32 TopRight01, TopRight02;
            internal Int32 BottomLeft01, BottomLeft02;
            internal Int32 BottomRight01, BottomRight02;
        }

        #endregion
        
        #region P/Invoke Class

        /// <summary>
        /// This struct's size is the stride used when SegmentImage indexes SegmentImages[i]. Its
        /// Image pointer is filled by native code and released with the whole set by FreeSegImage.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
        internal struct _NBioScan_SEGMENT_IMAGE
        {
            internal _NBioScan_SEGMENT_EDGE_PT EdgePoint;
            internal UInt32 ImageWidth;
            internal UInt32 ImageHeight;
            internal unsafe Byte* Image;
        }

        /// <summary>
        /// ImageCount is a Byte, so a segment set holds at most 255 entries.
        /// </summary>
        [StructLayout(LayoutKind.Sequential,CharSet=CharSet.Unicode)]
        internal struct _NBioScan_SEGMENT_IMAGES
        {
            internal Byte ImageCount;
            internal unsafe _NBioScan_SEGMENT_IMAGE* SegmentImages;
        }

        /// <summary>
        /// Length is the byte count behind Data; CompareTwo sets it from the managed array's
        /// length.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct _NBioScan_TEMPLATE_DATA
        {
            internal Type.FINGER_ID FingerID;
            internal UInt32 Length;
            internal unsafe Byte* Data;
        }

        /// <summary>
        /// TemplateData points to TemplateCount consecutive _NBioScan_TEMPLATE_DATA entries.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct _NBioScan_TEMPLATES_DATA
        {
            internal Type.TEMPLATE_TYPE TemplateType;
            internal Byte TemplateCount;
            internal unsafe _NBioScan_TEMPLATE_DATA* TemplateData;
        }

        /// <summary>
        /// Who owns Image depends on who filled the struct: after NBioScan_Capture the buffer is
        /// released with FreeImage, while SegmentImage and GetQualityInfo allocate it with
        /// AllocHGlobal and release it with FreeHGlobal.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet= CharSet.Unicode)]
        internal struct _NBioScan_CAPTURED_IMAGE
        {
            internal UInt32 Width, Height;
            internal Type.CF_TYPE CFType;
            internal unsafe Byte* Image;
        }

        #endregion
                        
        /// <summary>
        /// Init writes the new handle through the out parameter, and every later call passes that
        /// handle by value.
        /// </summary>
        [DllImport("NBioScan.dll", CallingConvention=CallingConvention.StdCall)]
        private static extern UInt32 NBioScan_Init(out UInt32 hNBioScan);

        /// <summary>
        /// The handle is declared out, so native code receives the address of m_hNBioScan rather
        /// than its value.
        /// </summary>
        [DllImport("NBioScan.dll", CallingConvention=CallingConvention.StdCall)]
        private static extern UInt32 NBioScan_Terminate(out UInt32 hNBioScan);
        
        /// <summary>
        /// Native code writes the version through the pointer into a caller-owned struct.
        /// </summary>
        [DllImport("NBioScan.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern unsafe UInt32 NBioScan_GetVersion(UInt32 hNBioScan, Type.VERSION* pVersion);

        /// <summary>
        /// nStructureType selects the layout behind the void* pointer; the wrappers only ever pass
        /// 0 with INIT_INFO_0.
        /// </summary>
        [DllImport("NBioScan.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern unsafe UInt32 NBioScan_GetInitInfo(UInt32 hNBioScan, Byte nStructureType, void* pInitInfo);

        [DllImport("NBioScan.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern unsafe UInt32 NBioScan_SetInitInfo(UInt32 hNBioScan, Byte nStructureType, void* pInitInfo);

        /// <summary>
        /// Native code writes the device count and two array pointers through these double
        /// pointers.
        /// </summary>
        [DllImport("NBioScan.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern unsafe UInt32 NBioScan_EnumerateDevice(UInt32 hNBioScan, UInt32* pNumDevice, Int16** ppDeviceID, _NBioScan_DEVICE_INFO_EX** ppDeviceInfoEx);

        [DllImport("NBioScan.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern unsafe UInt32 NBioScan_AdjustDevice(UInt32 hNBioScan, _NBioScan_ADJUST_OPTION* pAdjustOption);

        [DllImport("NBioScan.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern UInt32 NBioScan_OpenDevice(UInt32 hNBioScan, Int16 nDeviceID);

        [DllImport("NBioScan.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern UInt32 NBioScan_CloseDevice(UInt32 hNBioScan, Int16 nDeviceID);

        [DllImport("NBioScan.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern unsafe UInt32 NBioScan_GetDeviceInfo(UInt32 hNBioScan, Int16 nDeviceID, Byte nStructureType, void* pDeviceInfo);

        [DllImport("NBioScan.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern unsafe UInt32 NBioScan_SetDeviceInfo(UInt32 hNBioScan, Int16 nDeviceID, Byte nStructureType, void* pDeviceInfo);

        /// <summary>
        /// The data calls take only the handle and an index, with no device id.
        /// </summary>
        [DllImport("NBioScan.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern UInt32 NBioScan_WriteDataToDevice(UInt32 hNBioScan, Byte nIndex, Byte nData);

        [DllImport("NBioScan.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern unsafe UInt32 NBioScan_ReadDataFromDevice(UInt32 hNBioScan, Byte nIndex, Byte* pnData);

        /// <summary>
        /// The output buffer size and the bytes-returned pointer let native code report how much of
        /// lpOutBuffer it filled.
        /// </summary>
        [DllImport("NBioScan.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern unsafe UInt32 NBioScan_DeviceIoControl(UInt32 hNBioScan, UInt32 dwIoControlCode, void* lpInBuffer, UInt32 nInBufferSize, void* lpOutBuffer, UInt32 nOutBufferSize, UInt32* lpBytesReturned);

        /// <summary>
        /// The id comes back directly as Int16, with no status code.
        /// </summary>
        [DllImport("NBioScan.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern Int16 NBioScan_GetOpenedDeviceID(UInt32 hNBioScan);

        [DllImport("NBioScan.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern unsafe UInt32 NBioScan_CheckFinger(UInt32 hNBioScan, Int32* pbFingerExist);

        [DllImport("NBioScan.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern unsafe UInt32 NBioScan_Capture(UInt32 hNBioScan, _NBioScan_CAPTURED_IMAGE* pImage, _NBioScan_CAPTURE_OPTION* pCaptureOption);

        /// <summary>
        /// pStoredTemplates may be passed as null, which the three-argument Process does.
        /// </summary>
        [DllImport("NBioScan.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern unsafe UInt32 NBioScan_Process(UInt32 hNBioScan, _NBioScan_PROCESS_OPTION* pProcessOption, _NBioScan_CAPTURED_IMAGE* pCapturedImage, _NBioScan_TEMPLATES_DATA* pTemplateData, _NBioScan_TEMPLATES_DATA* pStoredTemplates);

        [DllImport("NBioScan.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern unsafe UInt32 NBioScan_CompareTwo(UInt32 hNBioScan, Type.TEMPLATE_TYPE nStoredType, _NBioScan_TEMPLATE_DATA* pStoredTemplate, Type.TEMPLATE_TYPE nProcessedType, _NBioScan_TEMPLATE_DATA* pProcessedTemplate, Type.SECURITY_LEVEL nSecuLevel, Int32* pnMatchScore, Int32* pnHitNumber);

        /// <summary>
        /// Native code fills pSegImage with a count and an array it owns, released with
        /// NBioScan_FreeSegImage.
        /// </summary>
        [DllImport("NBioScan.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern unsafe UInt32 NBioScan_SegmentImage(UInt32 hNBioScan, _NBioScan_CAPTURED_IMAGE* pCapturedImage, UInt32 nSegWidth, UInt32 nSegHeight, _NBioScan_SEGMENT_IMAGES* pSegImage);

        [DllImport("NBioScan.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern unsafe UInt32 NBioScan_GetQualityInfo(UInt32 hNBioScan, _NBioScan_CAPTURED_IMAGE* pCapturedImage, Byte nStructureType, void* pQualityInfo);

        /// <summary>
        /// The Free calls take the same struct the native call filled and release the buffers it
        /// points to; the struct itself stays with the caller.
        /// </summary>
        [DllImport("NBioScan.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern unsafe UInt32 NBioScan_FreeImage(UInt32 hNBioScan, _NBioScan_CAPTURED_IMAGE* pImage);

        [DllImport("NBioScan.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern unsafe UInt32 NBioScan_FreeTemplates(UInt32 hNBioScan, _NBioScan_TEMPLATES_DATA* pTemplatesData);

        [DllImport("NBioScan.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern unsafe UInt32 NBioScan_FreeSegImage(UInt32 hNBioScan, 
        _NBioScan_SEGMENT_IMAGES* pSegImage);

        #endregion

        /// <summary>
        /// Each wrapper except GetOpenedDeviceID stores its last status here as well as returning
        /// it, so reading it after a call gives the same code.
        /// </summary>
        public UInt32 m_dwResult;
        /// <summary>
        /// This is the native handle returned by Init; every wrapper passes it to the native side.
        /// </summary>
        internal UInt32 m_hNBioScan;

        /// <summary>
        /// The constructor does not throw on failure; the Init status lands in m_dwResult, so
        /// callers should check it right after construction.
        /// </summary>
        public NBioScan()
        {
            this.m_dwResult = NBioScan_Init(out this.m_hNBioScan);
        }

        ~NBioScan()
        {
            // The library is terminated only when Init returned a handle, so a failed init is
            // skipped.
            if (this.m_hNBioScan != Type.INVALID_HANDLE)
            {
                // This runs on the finalizer thread at a time the garbage collector chooses.
                NBioScan_Terminate(out this.m_hNBioScan);
            }
        }

        /// <summary>
        /// A local VERSION is filled through its address and then copied to the out parameter, so
        /// Version is assigned on every path, including a failing call.
        /// </summary>
        public unsafe UInt32 GetVersion(out Type.VERSION Version)
        {
            this.m_dwResult = Error.NONE;
            Type.VERSION mVersion = new Type.VERSION();
            this.m_dwResult = NBioScan_GetVersion(this.m_hNBioScan, &mVersion);
            Version = mVersion;
            return this.m_dwResult;
        }

        /// <summary>
        /// Structure type 0 is sent both inside the struct and as the nStructureType argument;
        /// INIT_INFO_0 is the only layout these wrappers use.
        /// </summary>
        public unsafe UInt32 GetInitInfo(out Type.INIT_INFO_0 InitInfo)
        {
            this.m_dwResult = Error.NONE;
            Type.INIT_INFO_0 mInitInfo = new Type.INIT_INFO_0();
            mInitInfo.StructureType = 0;
            this.m_dwResult = NBioScan_GetInitInfo(this.m_hNBioScan, 0, &mInitInfo);
            InitInfo = mInitInfo;
            return this.m_dwResult;
        }

        /// <summary>
        /// The caller's struct is copied and StructureType is overwritten with 0, so whatever
        /// StructureType the caller set is ignored.
        /// </summary>
        public unsafe UInt32 SetInitInfo(Type.INIT_INFO_0 InitInfo)
        {
            this.m_dwResult = Error.NONE;
            Type.INIT_INFO_0 mInitInfo = new Type.INIT_INFO_0();
            mInitInfo = InitInfo;
            mInitInfo.StructureType = 0;
            this.m_dwResult = NBioScan_SetInitInfo(this.m_hNBioScan, 0, &mInitInfo);
            return this.m_dwResult;
        }

        /// <summary>
        /// This overload forwards to the three-output EnumerateDevice and discards the DeviceInfoEx
        /// array.
        /// </summary>
        public UInt32 EnumerateDevice(out UInt32 NumDevice, out Int16[] DeviceID)
        {
            this.m_dwResult = Error.NONE;
            Type.DEVICE_INFO_EX[] DeviceInfoEx;
            this.m_dwResult = this.EnumerateDevice(out NumDevice, out DeviceID, out DeviceInfoEx);
            return this.m_dwResult;
        }

        public UInt32 OpenDevice(Int16 DeviceID)
        {
            this.m_dwResult = Error.NONE;
            this.m_dwResult = NBioScan_OpenDevice(this.m_hNBioScan, DeviceID);
            return this.m_dwResult;
        }

        /// <summary>
        /// The device id is forwarded as given; m_dwResult receives the native status.
        /// </summary>
        public UInt32 CloseDevice(Int16 DeviceID)
        {
            this.m_dwResult = Error.NONE;
            this.m_dwResult = NBioScan_CloseDevice(this.m_hNBioScan, DeviceID);
            return this.m_dwResult;
        }

        /// <summary>
        /// StructureType is set to 0 in the struct and passed as 0, selecting the DEVICE_INFO_0
        /// layout that native code writes into the local.
        /// </summary>
        public unsafe UInt32 GetDeviceInfo(Int16 DeviceID, out Type.DEVICE_INFO_0 DeviceInfo)
        {
            this.m_dwResult = Error.NONE;
            Type.DEVICE_INFO_0 mDeviceInfo = new Type.DEVICE_INFO_0();
            mDeviceInfo.StructureType = 0;
            this.m_dwResult = NBioScan_GetDeviceInfo(this.m_hNBioScan, DeviceID, 0, &mDeviceInfo);
            DeviceInfo = mDeviceInfo;
            return this.m_dwResult;
        }

        /// <summary>
        /// The whole struct is copied, readonly fields included, and only StructureType is forced
        /// to 0 before the native call.
        /// </summary>
        public unsafe UInt32 SetDeviceInfo(Int16 DeviceID, Type.DEVICE_INFO_0 DeviceInfo)
        {
            this.m_dwResult = Error.NONE;
            Type.DEVICE_INFO_0 mDeviceInfo = new Type.DEVICE_INFO_0();
            mDeviceInfo = DeviceInfo;
            mDeviceInfo.StructureType = 0;
            this.m_dwResult = NBioScan_SetDeviceInfo(this.m_hNBioScan, DeviceID, 0, &mDeviceInfo);
            return this.m_dwResult;
        }

        public UInt32 WriteDataToDevice(Byte nIndex, Byte nData)
        {
            this.m_dwResult = Error.NONE;
            this.m_dwResult = NBioScan_WriteDataToDevice(this.m_hNBioScan, nIndex, nData);
            return this.m_dwResult;
        }

        /// <summary>
        /// mnData starts at 0, so nData is 0 if native code writes nothing.
        /// </summary>
        public unsafe UInt32 ReadDataFromDevice(Byte nIndex, out Byte nData)
        {
            this.m_dwResult = Error.NONE;
            Byte mnData = 0;
            this.m_dwResult = NBioScan_ReadDataFromDevice(this.m_hNBioScan, nIndex, &mnData);
            nData = mnData;
            return this.m_dwResult;
        }

        /// <summary>
        /// lpInBuffer must not be null, because its Length is read before any check. The input is
        /// copied into a stack buffer of the same length, and the output is read into a fixed
        /// 1024-byte stack buffer. lpOutBuffer stays null unless native code reports more than zero
        /// bytes; when it reports 16, a 16-byte array receives those bytes.
        /// </summary>
        public unsafe UInt32 DeviceIoControl(UInt32 dwIoControlCode, Byte[] lpInBuffer, out Byte[] lpOutBuffer)
        {
            this.m_dwResult = Error.NONE;

            lpOutBuffer = null;

            Byte* ptrInput = stackalloc Byte[lpInBuffer.Length];

            Marshal.Copy(lpInBuffer, 0, (IntPtr)ptrInput, lpInBuffer.Length);

            Byte* ptrOut = stackalloc Byte[1024];
            UInt32 dwBytesReturned = 0;

            this.m_dwResult = NBioScan_DeviceIoControl(this.m_hNBioScan, dwIoControlCode, ptrInput, (UInt32)lpInBuffer.Length, ptrOut, 1024, &dwBytesReturned);
            if (dwBytesReturned > 0)
            {
                lpOutBuffer = new Byte[dwBytesReturned];
                Marshal.Copy((IntPtr)ptrOut, lpOutBuffer, 0, (Int32)dwBytesReturned);
            }
            return this.m_dwResult;
        }

        /// <summary>
        /// The native value is returned as is, and m_dwResult is left untouched.
        /// </summary>
        public Int16 GetOpenedDeviceID()
        {
            return NBioScan_GetOpenedDeviceID(this.m_hNBioScan);
        }

        /// <summary>
        /// bExistFinger is true only when native code writes exactly Type.TRUE.
        /// </summary>
        public unsafe UInt32 CheckFinger(out Boolean bExistFinger)
        {
            this.m_dwResult = Error.NONE;
            Int32 mpExistFinger = 0;
            this.m_dwResult = NBioScan_CheckFinger(this.m_hNBioScan, &mpExistFinger);
            bExistFinger = mpExistFinger == Type.TRUE;
            return this.m_dwResult;
        }

        /// <summary>
        /// A null CaptureOption returns INVALID_PARAM with CapturedImage null. Otherwise the option
        /// is converted to its native form, the capture runs, and on success the native image is
        /// copied into a new managed CAPTURED_IMAGE before FreeImage releases the native buffer. On
        /// failure CapturedImage stays null and FreeImage is not called.
        /// </summary>
        public unsafe UInt32 Capture(out Type.CAPTURED_IMAGE CapturedImage, Type.CAPTURE_OPTION CaptureOption)
        {
            CapturedImage = null;
            Type.CAPTURED_IMAGE mCapturedImage = new Type.CAPTURED_IMAGE();
            
            if (CaptureOption == null)
            {
                this.m_dwResult = Error.INVALID_PARAM;
                return this.m_dwResult;
            }

            this.m_dwResult = Error.NONE;
            _NBioScan_CAPTURE_OPTION mNBioScan_CaptureOption = new _NBioScan_CAPTURE_OPTION();

            
            // The 50-byte stack buffer receives the marshaled option, which is 28 bytes in a
            // 32-bit process and 40 in a 64-bit one.
            Byte* captureOptionPtr = stackalloc Byte[50];
            // Marshalling turns the CallBackFunction delegate into a native function pointer; the
            // GC.KeepAlive after the capture keeps CaptureOption referenced until capture returns,
            // so the delegate is not collected while native code still calls it.
            Marshal.StructureToPtr(CaptureOption, (IntPtr)captureOptionPtr, true);
            // Reading the bytes back as _NBioScan_CAPTURE_OPTION yields the same values, with the
            // callback now held as a function pointer.
            mNBioScan_CaptureOption = (_NBioScan_CAPTURE_OPTION)Marshal.PtrToStructure((IntPtr)captureOptionPtr, typeof(_NBioScan_CAPTURE_OPTION));
            // Native code writes Width, Height, CFType and an Image pointer it allocated into this
            // stack slot.
            _NBioScan_CAPTURED_IMAGE* tempCapImage = stackalloc _NBioScan_CAPTURED_IMAGE[1];
            this.m_dwResult = NBioScan_Capture(this.m_hNBioScan, tempCapImage, &mNBioScan_CaptureOption);
            GC.KeepAlive(CaptureOption);
            if (this.m_dwResult == Error.NONE)
            {
                // The image is one byte per pixel: Width 400 and Height 500 give a 200000-byte
                // copy.
                int imageSize = (int)(tempCapImage->Width * tempCapImage->Height);
                mCapturedImage.Width  = tempCapImage->Width;
                mCapturedImage.Height = tempCapImage->Height;
                mCapturedImage.CFType = tempCapImage->CFType;
                mCapturedImage.Image = new Byte[imageSize];
                Marshal.Copy((IntPtr)tempCapImage->Image, mCapturedImage.Image, 0, imageSize);
                CapturedImage = mCapturedImage;

                //Release Memory.
                NBioScan_FreeImage(this.m_hNBioScan, tempCapImage);
            }

            return this.m_dwResult;
        }
        
        /// <summary>
        /// null is passed as the stored templates argument to the four-argument Process.
        /// </summary>
        public UInt32 Process(Type.PROCESS_OPTION ProcessOption, Type.CAPTURED_IMAGE CapturedImage, out Type.TEMPLATES_DATA TemplateData)
        {
            return this.Process(ProcessOption, CapturedImage, out TemplateData, null);
        }

        /// <summary>
        /// Both templates must be non-null, otherwise INVALID_PARAM is returned with both scores 0.
        /// Each template's Data is copied into its own AllocHGlobal block, with Length set to the
        /// array length (for example 400 and 600 bytes). Both templates go to the native compare,
        /// the score and hit count are copied out, and both blocks are freed before returning,
        /// whatever the native status.
        /// </summary>
        public unsafe UInt32 CompareTwo(Type.TEMPLATE_TYPE nStoredType, Type.TEMPLATE_DATA StoredTemplate, Type.TEMPLATE_TYPE nProcessedType, Type.TEMPLATE_DATA ProcessedTemplate, Type.SECURITY_LEVEL nSecuLevel, out Int32 nMatchScore, out Int32 nHitNumber)
        {
            nMatchScore = 0;
            nHitNumber = 0;

            if (StoredTemplate == null || ProcessedTemplate == null)
            {
                this.m_dwResult = Error.INVALID_PARAM;
                return this.m_dwResult;
            }

            this.m_dwResult = Error.NONE;

            Int32 tpMatchScore = 0;
            Int32 tpHitNumber = 0;

            // Stack slots give each native template struct a fixed address for the call.
            _NBioScan_TEMPLATE_DATA* tpStoredTemplate = stackalloc _NBioScan_TEMPLATE_DATA[1];
            _NBioScan_TEMPLATE_DATA* tpProcessedTemplate = stackalloc _NBioScan_TEMPLATE_DATA[1];

            tpStoredTemplate->FingerID = StoredTemplate.FingerID;
            tpStoredTemplate->Length = (UInt32)StoredTemplate.Data.Length;
            tpStoredTemplate->Data = (Byte*)Marshal.AllocHGlobal(StoredTemplate.Data.Length);
            Marshal.Copy(StoredTemplate.Data, 0, (IntPtr)tpStoredTemplate->Data, StoredTemplate.Data.Length);

            tpProcessedTemplate->FingerID = ProcessedTemplate.FingerID;
            tpProcessedTemplate->Length = (UInt32)ProcessedTemplate.Data.Length;
            tpProcessedTemplate->Data = (Byte*)Marshal.AllocHGlobal(ProcessedTemplate.Data.Length);
            Marshal.Copy(ProcessedTemplate.Data, 0, (IntPtr)tpProcessedTemplate->Data, ProcessedTemplate.Data.Length);

            this.m_dwResult = NBioScan_CompareTwo(this.m_hNBioScan, nStoredType, tpStoredTemplate, nProcessedType, tpProcessedTemplate, nSecuLevel, &tpMatchScore, &tpHitNumber);
            nMatchScore = tpMatchScore;
            nHitNumber = tpHitNumber;

            //Release Memory.
            Marshal.FreeHGlobal((IntPtr)tpStoredTemplate->Data);
            Marshal.FreeHGlobal((IntPtr)tpProcessedTemplate->Data);

            return this.m_dwResult;
        }

        /// <summary>
        /// SegImage is created before any check, so callers always get an object; on failure its
        /// ImageCount is 0 and SegmentImages is null. The caller's pixels are copied into an
        /// AllocHGlobal block, native code segments them, and on success each segment's corners,
        /// size and pixels are copied into managed objects before FreeSegImage runs.
        /// </summary>
        public unsafe UInt32 SegmentImage(Type.CAPTURED_IMAGE CapturedImage, UInt32 nSegWidth, UInt32 nSegHeight, out Type.SEGMENT_IMAGES SegImage)
        {
            SegImage = new Type.SEGMENT_IMAGES();

            if (CapturedImage == null)
            {
                this.m_dwResult = Error.INVALID_PARAM;
                return this.m_dwResult;
            }

            this.m_dwResult = Error.NONE;
            
            _NBioScan_CAPTURED_IMAGE* tpCapturedImage = stackalloc _NBioScan_CAPTURED_IMAGE[1];
            // Width*Height bytes are copied, so CapturedImage.Image must be at least that long; a
            // 400 by 500 image needs 200000 bytes.
            int imageSize = (int)(CapturedImage.Width * CapturedImage.Height);
            tpCapturedImage->CFType = CapturedImage.CFType;
            tpCapturedImage->Width  = CapturedImage.Width;
            tpCapturedImage->Height = CapturedImage.Height;
            tpCapturedImage->Image = (Byte*)Marshal.AllocHGlobal(imageSize);
            Marshal.Copy(CapturedImage.Image, 0, (IntPtr)tpCapturedImage->Image, imageSize);

            // Native code fills this stack slot with ImageCount and a pointer to an array of that
            // many _NBioScan_SEGMENT_IMAGE entries.
            _NBioScan_SEGMENT_IMAGES* SegmentImage = stackalloc _NBioScan_SEGMENT_IMAGES[1];
            this.m_dwResult = NBioScan_SegmentImage(this.m_hNBioScan, tpCapturedImage, nSegWidth, nSegHeight, SegmentImage);
            if (this.m_dwResult == Error.NONE)
            {
                int tpImageSize = 0;

                SegImage.ImageCount = SegmentImage->ImageCount;
                SegImage.SegmentImages = new Type.SEGMENT_IMAGE[SegmentImage->ImageCount];

                // The Byte index matches the Byte count, covering 0 through ImageCount-1.
                for (Byte i = 0; i < SegmentImage->ImageCount; i++)
                {
                    SegImage.SegmentImages[i] = new Type.SEGMENT_IMAGE();
                    // Each ...01 field lands in index 0 and each ...02 field in index 1 of the
                    // corner array.
                    SegImage.SegmentImages[i].EdgePoint.TopLeft[0] = SegmentImage->SegmentImages[i].EdgePoint.TopLeft01;
                    SegImage.SegmentImages[i].EdgePoint.TopLeft[1] = SegmentImage->SegmentImages[i].EdgePoint.TopLeft02;
                    SegImage.SegmentImages[i].EdgePoint.TopRight[0] = SegmentImage->SegmentImages[i].EdgePoint.TopRight01;
                    SegImage.SegmentImages[i].EdgePoint.TopRight[1] = SegmentImage->SegmentImages[i].EdgePoint.TopRight02;
                    SegImage.SegmentImages[i].EdgePoint.BottomLeft[0] = SegmentImage->SegmentImages[i].EdgePoint.BottomLeft01;
                    SegImage.SegmentImages[i].EdgePoint.BottomLeft[1] = SegmentImage->SegmentImages[i].EdgePoint.BottomLeft02;
                    SegImage.SegmentImages[i].EdgePoint.BottomRight[0] = SegmentImage->SegmentImages[i].EdgePoint.BottomRight01;
                    SegImage.SegmentImages[i].EdgePoint.BottomRight[1] = SegmentImage->SegmentImages[i].EdgePoint.BottomRight02;
                    SegImage.SegmentImages[i].ImageWidth = SegmentImage->SegmentImages[i].ImageWidth;
                    SegImage.SegmentImages[i].ImageHeight = SegmentImage->SegmentImages[i].ImageHeight;
                    // Each segment's pixel count is its own width times height: a 200 by 250
                    // segment copies 50000 bytes.
                    tpImageSize = (int)(SegmentImage->SegmentImages[i].ImageWidth * SegmentImage->SegmentImages[i].ImageHeight);
                    SegImage.SegmentImages[i].Image = new Byte[tpImageSize];
                    Marshal.Copy((IntPtr)SegmentImage->SegmentImages[i].Image, SegImage.SegmentImages[i].Image, 0, tpImageSize);
                }

                //Release Memory.
                NBioScan_FreeSegImage(this.m_hNBioScan, SegmentImage);
            }

            //release all memories that was allocated.
            Marshal.FreeHGlobal((IntPtr)tpCapturedImage->Image);

            return this.m_dwResult;
        }

        /// <summary>
        /// QualityInfo is created before any check, so on failure it holds FingerCount 0 and ten
        /// zero quality bytes. The input image is copied into an AllocHGlobal block, native code
        /// writes the quality struct into a stack slot, the ten bytes are copied on success, and
        /// the block is freed on every path past the null check.
        /// </summary>
        public unsafe UInt32 GetQualityInfo(Type.CAPTURED_IMAGE CapturedImage, out Type.QUALITY_INFO_0 QualityInfo)
        {
            QualityInfo = new Type.QUALITY_INFO_0();

            if (CapturedImage == null)
            {
                this.m_dwResult = Error.INVALID_PARAM;
                return this.m_dwResult;
            }

            this.m_dwResult = Error.NONE;

            _NBioScan_CAPTURED_IMAGE* tpCapturedImage = stackalloc _NBioScan_CAPTURED_IMAGE[1];
            int imageSize = (int)(CapturedImage.Width * CapturedImage.Height);
            tpCapturedImage->CFType = CapturedImage.CFType;
            tpCapturedImage->Width = CapturedImage.Width;
            tpCapturedImage->Height = CapturedImage.Height;
            tpCapturedImage->Image = (Byte*)Marshal.AllocHGlobal(imageSize);
            Marshal.Copy(CapturedImage.Image, 0, (IntPtr)tpCapturedImage->Image, imageSize);

            _NBioScan_QUALITY_INFO_0* tpQualityInfo = stackalloc _NBioScan_QUALITY_INFO_0[1];
            // Structure type 0 is set in the struct and passed as the argument, selecting the
            // QUALITY_INFO_0 layout.
            tpQualityInfo->StructureType = 0;
            this.m_dwResult = NBioScan_GetQualityInfo(this.m_hNBioScan, tpCapturedImage, 0, tpQualityInfo);
            if (this.m_dwResult == Error.NONE)
            {
                QualityInfo.FingerCount = tpQualityInfo->FingerCount;
                QualityInfo.Quality[0] = tpQualityInfo->Quality01;
                QualityInfo.Quality[1] = tpQualityInfo->Quality02;
                QualityInfo.Quality[2] = tpQualityInfo->Quality03;
                QualityInfo.Quality[3] = tpQualityInfo->Quality04;
                QualityInfo.Quality[4] = tpQualityInfo->Quality05;
                QualityInfo.Quality[5] = tpQualityInfo->Quality06;
                QualityInfo.Quality[6] = tpQualityInfo->Quality07;
                QualityInfo.Quality[7] = tpQualityInfo->Quality08;
                QualityInfo.Quality[8] = tpQualityInfo->Quality09;
                QualityInfo.Quality[9] = tpQualityInfo->Quality10;
            }

            //Release Memory.
            Marshal.FreeHGlobal((IntPtr)tpCapturedImage->Image);
            
            return this.m_dwResult;
        }

        /// <summary>
        /// The status codes fall into bands: general errors 0x01 to 0x09 plus 0x1A and 0x1B, device
        /// and capture errors from 0x100, and extraction, verification and segmentation errors from
        /// 0x200.
        /// </summary>
        public class Error
        {
            public const UInt32	NONE                           = 0x00000000;

            public const UInt32	INVALID_HANDLE                 = 0x00000001;
            public const UInt32	INVALID_PARAM                  = 0x00000002;
            public const UInt32	OUT_OF_MEMORY                  = 0x00000003;
            public const UInt32	INVALID_LICENSE                = 0x00000004;
            public const UInt32	EXPIRED_LICENSE                = 0x00000005;
            public const UInt32	INVALID_STRUCT_TYPE			   = 0x00000006;
            public const UInt32	INVALID_DEFAULT_TIMEOUT		   = 0x00000007;
            public const UInt32	INVALID_CAPTURE_QUALITY		   = 0x00000008;
            public const UInt32	FUNCTION_FAIL				   = 0x00000009;

            public const UInt32	INVALID_TEMPLATE_TYPE          = 0x0000001A;
            public const UInt32	INVALID_CPATURE_OPTION		   = 0x0000001B;
			
            public const UInt32	DEVICE_OPEN_FAIL               = 0x00000100;
            public const UInt32	DEVICE_ALREADY_OPENED          = 0x00000101;
            public const UInt32	INVALID_DEVICE_ID              = 0x00000102;
            public const UInt32	WRONG_DEVICE_ID                = 0x00000103;
            public const UInt32	DEVICE_INIT_FAIL               = 0x00000104;
            public const UInt32	DEVICE_NOT_OPENED              = 0x00000105;
            public const UInt32	GET_DEVICE_INFO                = 0x00000106;
            public const UInt32	DEVICE_BRIGHTNESS              = 0x00000107;
            public const UInt32	DEVICE_CONTRAST                = 0x00000108;
            public const UInt32	NOT_SUPPORT_DEVICEIOCONTROL    = 0x00000109;
            public const UInt32 NOT_SUPPORT_AUTOON             = 0x0000010A;
            public const UInt32 SET_CALLBACK                   = 0x0000010B;
            public const UInt32	CAPTURE_TIMEOUT                = 0x0000010C;
            public const UInt32	LOST_DEVICE                    = 0x0000010D;
            public const UInt32	CAPTURE_FAIL                   = 0x0000010E;
            public const UInt32	CAPTURE_REMOVE_FINGER          = 0x0000010F;
            public const UInt32	CAPTURE_DIRTY_SENSOR           = 0x00000110;
			
            public const UInt32	EXTRACTION_FAIL                = 0x00000200;
            public const UInt32	VERIFICATION_FAIL              = 0x00000201;
            public const UInt32	SEGMENT_NO_FINGER              = 0x00000202;
            public const UInt32	SEGMENT_MANY_FINGER            = 0x00000203;
            public const UInt32	SEGMENT_ONE_FINGER             = 0x00000204;
            public const UInt32	SEGMENT_TWO_FINGER             = 0x00000205;

            /// <summary>
            /// Each known code maps to its constant name prefixed with ERROR_, with the spelling
            /// taken exactly from the constant name; for example 0x10C gives ERROR_CAPTURE_TIMEOUT.
            /// Any code not listed, such as 0x0A, gives ERROR_UNKNOWN.
            /// </summary>
            public static String GetErrorDescription(UInt32 nRet)
            {
                String strDescription;

                switch (nRet)
                {
                    case Error.NONE:                       strDescription = "ERROR_NONE"; break;

                    case Error.INVALID_HANDLE:             strDescription = "ERROR_INVALID_HANDLE"; break;
                    case Error.INVALID_PARAM:              strDescription = "ERROR_INVALID_PARAM"; break;
                    case Error.OUT_OF_MEMORY:              strDescription = "ERROR_OUT_OF_MEMORY"; break;
                    case Error.INVALID_LICENSE:            strDescription = "ERROR_INVALID_LICENSE"; break;
                    case Error.EXPIRED_LICENSE:            strDescription = "ERROR_EXPIRED_LICENSE"; break;
                    case Error.INVALID_STRUCT_TYPE:        strDescription = "ERROR_INVALID_STRUCT_TYPE"; break;
                    case Error.INVALID_DEFAULT_TIMEOUT:    strDescription = "ERROR_INVALID_DEFAULT_TIMEOUT"; break;
                    case Error.INVALID_CAPTURE_QUALITY:    strDescription = "ERROR_INVALID_CAPTURE_QUALITY"; break;
                    case Error.FUNCTION_FAIL:              strDescription = "ERROR_FUNCTION_FAIL"; break;

                    case Error.INVALID_TEMPLATE_TYPE:      strDescription = "ERROR_INVALID_TEMPLATE_TYPE"; break;
                    case Error.INVALID_CPATURE_OPTION:	   strDescription = "ERROR_INVALID_CPATURE_OPTION"; break;

                    case Error.DEVICE_OPEN_FAIL:           strDescription = "ERROR_DEVICE_OPEN_FAIL"; break;
                    case Error.DEVICE_ALREADY_OPENED:      strDescription = "ERROR_DEVICE_ALREADY_OPENED"; break;
                    case Error.INVALID_DEVICE_ID:          strDescription = "ERROR_INVALID_DEVICE_ID"; break;
                    case Error.WRONG_DEVICE_ID:            strDescription = "ERROR_WRONG_DEVICE_ID"; break;
                    case Error.DEVICE_INIT_FAIL:           strDescription = "ERROR_DEVICE_INIT_FAIL"; break;
                    case Error.DEVICE_NOT_OPENED:          strDescription = "ERROR_DEVICE_NOT_OPENED"; break;
                    case Error.GET_DEVICE_INFO:            strDescription = "ERROR_GET_DEVICE_INFO"; break;
                    case Error.DEVICE_BRIGHTNESS:          strDescription = "ERROR_DEVICE_BRIGHTNESS"; break;
                    case Error.DEVICE_CONTRAST:            strDescription = "ERROR_DEVICE_CONTRAST"; break;
                    case Error.NOT_SUPPORT_DEVICEIOCONTROL:strDescription = "ERROR_NOT_SUPPORT_DEVICEIOCONTROL"; break;
                    case Error.NOT_SUPPORT_AUTOON:         strDescription = "ERROR_NOT_SUPPORT_AUTOON"; break;
                    case Error.SET_CALLBACK:               strDescription = "ERROR_SET_CALLBACK"; break;
                    case Error.CAPTURE_TIMEOUT:            strDescription = "ERROR_CAPTURE_TIMEOUT"; break;
                    case Error.LOST_DEVICE:                strDescription = "ERROR_LOST_DEVICE"; break;
                    case Error.CAPTURE_FAIL:               strDescription = "ERROR_CAPTURE_FAIL"; break;
                    case Error.CAPTURE_REMOVE_FINGER:      strDescription = "ERROR_CAPTURE_REMOVE_FINGER"; break;
                    case Error.CAPTURE_DIRTY_SENSOR:       strDescription = "ERROR_CAPTURE_DIRTY_SENSOR"; break;
                    
                    case Error.EXTRACTION_FAIL:            strDescription = "ERROR_EXTRACTION_FAIL"; break;
                    case Error.VERIFICATION_FAIL:          strDescription = "ERROR_VERIFICATION_FAIL"; break;
                    case Error.SEGMENT_NO_FINGER:          strDescription = "ERROR_SEGMENT_NO_FINGER"; break;
                    case Error.SEGMENT_MANY_FINGER:        strDescription = "ERROR_SEGMENT_MANY_FINGER"; break;
                    case Error.SEGMENT_ONE_FINGER:         strDescription = "ERROR_SEGMENT_ONE_FINGER"; break;
                    case Error.SEGMENT_TWO_FINGER:         strDescription = "ERROR_SEGMENT_TWO_FINGER"; break;

                    // New constants added to Error need a case here as well, or they will be
                    // reported as ERROR_UNKNOWN.
                    default:                               strDescription = "ERROR_UNKNOWN"; break;
                }

                return strDescription;
            }
        }
    }
}
