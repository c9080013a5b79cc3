#pragma warning disable CS1591

namespace NBioBSPCOMLib
{
    /// <summary>
    /// Dual plus OLE-automation flags let the COM object be reached both through IDispatch, by
    /// DispId, and through the vtable. For a ComImport interface the runtime maps members to vtable
    /// slots in declaration order, so reordering, inserting or removing members here calls the
    /// wrong native slot even though every DispId still matches. Calls are dispatched by the
    /// runtime through COM because of MethodImpl InternalCall. A failing HRESULT surfaces as a
    /// COMException, since no member uses PreserveSig.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FOleAutomation | System.Runtime.InteropServices.TypeLibTypeFlags.FDual)]
    [System.Runtime.InteropServices.Guid("48CBE6EB-D40F-4CF8-9BFD-E368225E8E0E")]
    [System.Runtime.InteropServices.ComImport()]
    public interface IFPImage
    {
        /// <summary>
        /// The DispId sits on both the property and its getter so that late-bound and early-bound
        /// callers resolve to the same dispatch member. IFPImage numbers its members 1 through 39
        /// in declaration order.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1)]
        int ErrorCode
        {
            [System.Runtime.InteropServices.DispId(1)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispId(2)]
        string ErrorDescription
        {
            [System.Runtime.InteropServices.DispId(2)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// A two-argument indexer that C# callers use as image[finger, sample]. IndexerName makes
        /// its metadata name QualityInfo instead of the default Item, so late-bound COM callers and
        /// reflection see it under that name.
        /// </summary>
        [System.Runtime.InteropServices.DispId(3)]
        [System.Runtime.CompilerServices.IndexerName("QualityInfo")]
        int this[int nFingerID, int nSampleNum]
        {
            [System.Runtime.InteropServices.DispId(3)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispId(4)]
        int ConvertImageHeight
        {
            [System.Runtime.InteropServices.DispId(4)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispId(5)]
        int ConvertImageWidth
        {
            [System.Runtime.InteropServices.DispId(5)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// The same data is exposed in three forms: a BSTR text form here, its length under DispId
        /// 7 and the raw VARIANT under DispId 8. Use the length property rather than assuming the
        /// size of the VARIANT payload.
        /// </summary>
        [System.Runtime.InteropServices.DispId(6)]
        string TextEncodeAuditData
        {
            [System.Runtime.InteropServices.DispId(6)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }

        [System.Runtime.InteropServices.DispId(7)]
        int AuditDataLength
        {
            [System.Runtime.InteropServices.DispId(7)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispId(8)]
        object AuditData
        {
            [System.Runtime.InteropServices.DispId(8)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
        }

        [System.Runtime.InteropServices.DispId(9)]
        int TotalFingerCount
        {
            [System.Runtime.InteropServices.DispId(9)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispId(10)]
        int SampleNumber
        {
            [System.Runtime.InteropServices.DispId(10)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// COM describes this as a property that takes an index. C# cannot declare named indexed
        /// properties, so it appears as a get_ method and is called as get_FingerID(index).
        /// </summary>
        [System.Runtime.InteropServices.DispId(11)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        int get_FingerID(int nIndex);
        [System.Runtime.InteropServices.DispId(12)]
        int ImageWidth
        {
            [System.Runtime.InteropServices.DispId(12)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispId(13)]
        int ImageHeight
        {
            [System.Runtime.InteropServices.DispId(13)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// The second argument is flagged Optional for COM, while the DispId 15 accessor below
        /// takes both arguments as required. The returned VARIANT must be cast by the caller.
        /// </summary>
        [System.Runtime.InteropServices.DispId(14)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_RawData(int nFingerID, [System.Runtime.InteropServices.In()][System.Runtime.InteropServices.Optional()] int nSampleNumber);
        [System.Runtime.InteropServices.DispId(15)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_FeatJpegData(int nFingerID, int nSampleNumber);
        /// <summary>
        /// RawsetCount is read-only, and DispIds 17 through 20 are four index-taking accessors,
        /// each a get_ method with one int argument.
        /// </summary>
        [System.Runtime.InteropServices.DispId(16)]
        int RawsetCount
        {
            [System.Runtime.InteropServices.DispId(16)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispId(17)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        int get_RawsetFingerID(int nIndex);
        [System.Runtime.InteropServices.DispId(18)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        int get_RawsetImgWidth(int nIndex);
        [System.Runtime.InteropServices.DispId(19)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        int get_RawsetImgHeight(int nIndex);
        [System.Runtime.InteropServices.DispId(20)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object get_RawsetRawData(int nIndex);
        /// <summary>
        /// Both exports return void. Their outcome is read afterwards from ErrorCode, or they raise
        /// an exception if the HRESULT fails. ExportEx takes a FIR wrapped in a VARIANT.
        /// </summary>
        [System.Runtime.InteropServices.DispId(21)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Export();
        [System.Runtime.InteropServices.DispId(22)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ExportEx([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object capturedFIR);
        /// <summary>
        /// Image type and finger id are plain ints, and the path is marshaled as a BSTR. As with
        /// get_RawData, the trailing sample number is flagged Optional for COM callers.
        /// </summary>
        [System.Runtime.InteropServices.DispId(23)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Save([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bszImgFilePath, int nImageType, int nFingerID, [System.Runtime.InteropServices.In()][System.Runtime.InteropServices.Optional()] int nSampleNumber);
        [System.Runtime.InteropServices.DispId(24)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void CheckNFIQ();
        /// <summary>
        /// The raw image arrives as a VARIANT with its width and height passed as separate ints,
        /// because the VARIANT parameter carries no dimensions of its own. The result comes back as
        /// a plain int.
        /// </summary>
        [System.Runtime.InteropServices.DispId(25)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int GetNFIQInfoFromRaw([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object RawImage, int ImageWidth, int ImageHeight);
        /// <summary>
        /// bIsRollDevice is typed int, not bool, so no boolean marshaling conversion applies and an
        /// integer is passed as is. The encoded record comes back as a VARIANT.
        /// </summary>
        [System.Runtime.InteropServices.DispId(26)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object ExportToISO(int bIsRollDevice, int nCompressMode);
        [System.Runtime.InteropServices.DispId(27)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object ExportToANSI(int bIsRollDevice, int nCompressMode);
        /// <summary>
        /// Both imports return void, so nothing about the imported data comes back from the call
        /// itself. The ANSI variant's parameter also bears the name ISOBuf.
        /// </summary>
        [System.Runtime.InteropServices.DispId(28)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ImportISOToRawset([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object ISOBuf);
        [System.Runtime.InteropServices.DispId(29)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ImportANSIToRawset([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object ISOBuf);
        /// <summary>
        /// The byte count travels beside the buffer instead of being read from it. Caller and
        /// component therefore rely on the two arguments agreeing. The BMP and JPG decoders at
        /// DispIds 32 and 34 follow the same length-plus-buffer shape.
        /// </summary>
        [System.Runtime.InteropServices.DispId(30)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object ConvertWsqToRaw([System.Runtime.InteropServices.In()] int WsqLen, [System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object WsqImage);
        /// <summary>
        /// Quality is a float here, but it is an int in ConvertRawToJpg, so passing the wrong
        /// numeric type changes which overload binding applies on a late-bound call.
        /// </summary>
        [System.Runtime.InteropServices.DispId(31)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object ConvertRawToWsq([System.Runtime.InteropServices.In()] int ImageWidth, [System.Runtime.InteropServices.In()] int ImageHeight, [System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object RawImage, [System.Runtime.InteropServices.In()] float fQuality);
        [System.Runtime.InteropServices.DispId(32)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object ConvertBmpToRaw([System.Runtime.InteropServices.In()] int BmpLen, [System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object BmpImage);
        [System.Runtime.InteropServices.DispId(33)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object ConvertRawToBmp([System.Runtime.InteropServices.In()] int ImageWidth, [System.Runtime.InteropServices.In()] int ImageHeight, [System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object RawImage);
        [System.Runtime.InteropServices.DispId(34)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object ConvertJpgToRaw([System.Runtime.InteropServices.In()] int JpgLen, [System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object JpgImage);
        /// <summary>
        /// Encoders take width, height and the raw VARIANT in that order; only the WSQ and JPG
        /// encoders add a quality argument.
        /// </summary>
        [System.Runtime.InteropServices.DispId(35)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object ConvertRawToJpg([System.Runtime.InteropServices.In()] int ImageWidth, [System.Runtime.InteropServices.In()] int ImageHeight, [System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object RawImage, [System.Runtime.InteropServices.In()] int nQuality);
        /// <summary>
        /// The finger id comes first, then the same width, height and raw image trio, followed by
        /// the roll flag and compress mode in the order ExportToISO uses.
        /// </summary>
        [System.Runtime.InteropServices.DispId(36)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object ConvertRawToISO(int nFingerID, int ImageWidth, int ImageHeight, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object RawImage, int bIsRollDevice, int nCompressMode);
        [System.Runtime.InteropServices.DispId(37)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object ConvertRawToANSI(int nFingerID, int ImageWidth, int ImageHeight, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object RawImage, int bIsRollDevice, int nCompressMode);
        /// <summary>
        /// The Base64 variants return a BSTR string rather than a VARIANT, which is convenient for
        /// text transport. On a by-value int, the missing In attribute on ImageHeight has no
        /// effect, because by-value parameters are In by default.
        /// </summary>
        [System.Runtime.InteropServices.DispId(38)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string ConvertRawToWsqBase64([System.Runtime.InteropServices.In()] int ImageWidth, int ImageHeight, [System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object RawImage, [System.Runtime.InteropServices.In()] float fQuality);
        [System.Runtime.InteropServices.DispId(39)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string ConvertRawToBmpBase64([System.Runtime.InteropServices.In()] int ImageWidth, [System.Runtime.InteropServices.In()] int ImageHeight, [System.Runtime.InteropServices.In()][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object RawImage);
    }

    /// <summary>
    /// A dual COM interface that also derives from IEnumerable, so managed code can foreach over
    /// it. Declaration order again fixes vtable slots: the default member and the enumerator come
    /// first, before the DispId 1 to 17 members.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FOleAutomation | System.Runtime.InteropServices.TypeLibTypeFlags.FDual)]
    [System.Runtime.InteropServices.Guid("3E4D5091-3C8E-4F1C-977B-2B90EF1F9A18")]
    [System.Runtime.InteropServices.ComImport()]
    public interface IIndexSearch : System.Collections.IEnumerable
    {
        /// <summary>
        /// DispId 0 is DISPID_VALUE, the COM default member, so script-style callers can index the
        /// object directly. The VARIANT result must be cast by the caller.
        /// </summary>
        [System.Runtime.InteropServices.DispId(0)]
        object this[int index]
        {
            [System.Runtime.InteropServices.DispId(0)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
            get;
        }

        /// <summary>
        /// DispId -4 is DISPID_NEWENUM. The custom marshaler wraps the COM IEnumVARIANT as a
        /// managed IEnumerator. The new modifier makes this declaration, not the inherited
        /// IEnumerable one, occupy the COM slot.
        /// </summary>
        [System.Runtime.InteropServices.DispId(-4)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        new System.Collections.IEnumerator GetEnumerator();
        [System.Runtime.InteropServices.DispId(1)]
        int ErrorCode
        {
            [System.Runtime.InteropServices.DispId(1)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispId(2)]
        string ErrorDescription
        {
            [System.Runtime.InteropServices.DispId(2)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// This is one of only two settable members on the interface, the other being
        /// MaxSearchTime. The getter is declared before the setter, matching the get-then-put slot
        /// order of the COM property.
        /// </summary>
        [System.Runtime.InteropServices.DispId(3)]
        int PresearchRate
        {
            [System.Runtime.InteropServices.DispId(3)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispId(3)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }

        [System.Runtime.InteropServices.DispId(4)]
        int GetDataCountFromDB
        {
            [System.Runtime.InteropServices.DispId(4)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Three ints select the entry, and the int result is returned directly instead of through
        /// ErrorCode.
        /// </summary>
        [System.Runtime.InteropServices.DispId(5)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        int get_CheckDataExistFromDB(int nUserID, int nFingerID, int nSampleNumber);
        [System.Runtime.InteropServices.DispId(6)]
        int UserID
        {
            [System.Runtime.InteropServices.DispId(6)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispId(7)]
        int FingerID
        {
            [System.Runtime.InteropServices.DispId(7)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispId(8)]
        int SampleNumber
        {
            [System.Runtime.InteropServices.DispId(8)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        [System.Runtime.InteropServices.DispId(9)]
        int Count
        {
            [System.Runtime.InteropServices.DispId(9)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// The FIR travels as a VARIANT together with the user id it is stored under. Removal works
        /// either per finger and sample through RemoveData or for a whole user through RemoveUser.
        /// </summary>
        [System.Runtime.InteropServices.DispId(10)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void AddFIR([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object FIR, int nUserID);
        [System.Runtime.InteropServices.DispId(11)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void RemoveData(int nUserID, int nFingerID, int nSampleNumber);
        [System.Runtime.InteropServices.DispId(12)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void RemoveUser(int nUserID);
        /// <summary>
        /// The method returns void, so nothing is returned by the call. The caller reads the
        /// separate UserID, FingerID and SampleNumber properties and ErrorCode afterwards.
        /// </summary>
        [System.Runtime.InteropServices.DispId(13)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void IdentifyUser([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object storedFIR, int nSecuLevel);
        [System.Runtime.InteropServices.DispId(14)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ClearDB();
        /// <summary>
        /// Both methods take a path marshaled as a BSTR and return void, so success is known only
        /// from ErrorCode or from the absence of an exception.
        /// </summary>
        [System.Runtime.InteropServices.DispId(15)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SaveDBToFile([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bszFilePath);
        [System.Runtime.InteropServices.DispId(16)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void LoadDBFromFile([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bszFilePath);
        /// <summary>
        /// Read-write like PresearchRate, with the getter declared first for the same slot-order
        /// reason.
        /// </summary>
        [System.Runtime.InteropServices.DispId(17)]
        int MaxSearchTime
        {
            [System.Runtime.InteropServices.DispId(17)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispId(17)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
    }

    /// <summary>
    /// The reader: enumeration, open and close. ErrorCode and ErrorDescription tell the outcome
    /// of the last call.
    /// </summary>
    public interface IDevice
    {
        /// <summary>
        /// These members carry no ComImport, Guid or DispId, so this is an ordinary managed
        /// interface and its members are bound by .NET, not by a COM vtable.
        /// </summary>
        int ErrorCode { get; }
        string ErrorDescription { get; }
        int EnumCount { get; }
        int OpenedDeviceID { get; }
        void Enumerate();
        /// <summary>
        /// The get_ names and SpecialName keep the shape of indexed COM properties, but callers
        /// invoke them as normal methods with an int index.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        string get_EnumDeviceName(int nIndex);
        [System.Runtime.CompilerServices.SpecialName]
        int get_EnumDeviceNameID(int nIndex);
        [System.Runtime.CompilerServices.SpecialName]
        int get_EnumDeviceInstance(int nIndex);
        /// <summary>
        /// Takes the name id and instance returned by the two enumeration accessors above. The id
        /// it returns is the kind that Open and Close take.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        int get_MakeDeviceID(int nNameID, int nInstance);
        /// <summary>
        /// Both methods return void. Open's outcome, along with OpenedDeviceID, is read back
        /// through the properties afterwards.
        /// </summary>
        void Open(int nDeviceID);
        void Close(int nDeviceID);
    }

    /// <summary>
    /// Capture from the opened reader; FIR holds the captured fingerprint as a byte array.
    /// </summary>
    public interface IExtraction
    {
        int ErrorCode { get; }
        string ErrorDescription { get; }
        /// <summary>
        /// WindowStyle is the only settable member of IExtraction, so it must be set before Capture
        /// for it to affect that call.
        /// </summary>
        int WindowStyle { get; set; }
        object FIR { get; }
        /// <summary>
        /// The method returns void. After it, FIR holds the result and ErrorCode tells whether the
        /// capture succeeded.
        /// </summary>
        void Capture(int nPurpose);
    }

    /// <summary>
    /// One-to-one verification of two FIRs; MatchingResult is 1 when they match.
    /// </summary>
    public interface IMatching
    {
        int ErrorCode { get; }
        string ErrorDescription { get; }
        int MatchingResult { get; }
        /// <summary>
        /// ExistPayload is an int, not a bool, and TextEncodePayload gives the payload as a string.
        /// </summary>
        int ExistPayload { get; }
        string TextEncodePayload { get; }
        /// <summary>
        /// Both FIRs are passed as object. MatchingResult and ErrorCode hold the outcome after the
        /// call returns.
        /// </summary>
        void VerifyMatch(object capturedFIR, object storedFIR);
    }

    /// <summary>
    /// Builds a FIR from a raw image whose width and height are given beside it.
    /// </summary>
    public interface IFPData
    {
        int ErrorCode { get; }
        string ErrorDescription { get; }
        object FIR { get; }
        /// <summary>
        /// The dimensions come first and the image last. The built FIR is then read from the FIR
        /// property, and failure from ErrorCode.
        /// </summary>
        void ImportImage(int nImageWidth, int nImageHeight, object RawImage);
    }
}
