/*
 * Wraps three native scanner calls on the handle m_hNBioScan: listing devices, adjusting a device,
 * and turning a captured image into templates. Each method stores the native result code in
 * m_dwResult and also returns it, so callers may read either one. Managed inputs are copied into
 * native structs or unmanaged buffers before the call. Native outputs are copied into new managed
 * objects afterwards, and only when the result is Error.NONE. In Process, the templates the
 * library allocates are released with NBioScan_FreeTemplates once copied, and the buffers the
 * method allocated itself are freed at the end whether the call succeeded or not.
 */
using System;
using System.Runtime.InteropServices;

namespace NITGEN.SDK.NBioScan
{
    public partial class NBioScan
    {
        public unsafe UInt32 EnumerateDevice(out UInt32 NumDevice, out Int16[] DeviceID, out Type.DEVICE_INFO_EX[] DeviceInfoEx)
        {
            // The outputs start as zero and empty arrays, so on failure the caller gets non-null
            // arrays of length zero rather than nulls.
            this.m_dwResult = Error.NONE;
            NumDevice = 0;
            DeviceID = new Int16[0];
            DeviceInfoEx = new Type.DEVICE_INFO_EX[0];

            UInt32 mNumDevice = 0;
            Int16* tpDeviceID = null;
            _NBioScan_DEVICE_INFO_EX* tpDeviceInfoEx = null;
            // The library keeps both lists; they are copied here and not freed.
            this.m_dwResult = NBioScan_EnumerateDevice(this.m_hNBioScan, &mNumDevice, &tpDeviceID, &tpDeviceInfoEx);
            if (this.m_dwResult == Error.NONE)
            {
                NumDevice = mNumDevice;
                DeviceID = new Int16[mNumDevice];
                DeviceInfoEx = new Type.DEVICE_INFO_EX[mNumDevice];
                // Each entry is copied field by field into the managed struct, so the result no
                // longer points into library memory.
                for (int i = 0; i < mNumDevice; i++)
                {
                    DeviceID[i] = tpDeviceID[i];
                    DeviceInfoEx[i].NameID = tpDeviceInfoEx[i].NameID;
                    DeviceInfoEx[i].Instance = tpDeviceInfoEx[i].Instance;
                    // Name01 is the first byte of a fixed 64-byte run inside the native struct,
                    // and its address serves as the start of that run; Description uses a 256-byte
                    // run the same way.
                    DeviceInfoEx[i].Name = ToString(&tpDeviceInfoEx[i].Name01, 64);
                    DeviceInfoEx[i].Description = ToString(&tpDeviceInfoEx[i].Description001, 256);
                    DeviceInfoEx[i].Dll = ToString(&tpDeviceInfoEx[i].Dll01, 64);
                    DeviceInfoEx[i].Sys = ToString(&tpDeviceInfoEx[i].Sys01, 64);
                    DeviceInfoEx[i].bSupportAutoOn = tpDeviceInfoEx[i].bSupportAutoOn;
                    DeviceInfoEx[i].bSupportRoll = tpDeviceInfoEx[i].bSupportRoll;
                    DeviceInfoEx[i].Brightness = tpDeviceInfoEx[i].Brightness;
                    DeviceInfoEx[i].Contrast = tpDeviceInfoEx[i].Contrast;
                    DeviceInfoEx[i].Gain = tpDeviceInfoEx[i].Gain;
                }
            }
            return this.m_dwResult;
        }

        /// <summary>
        /// A byte run of the given length, read up to its first zero.
        /// </summary>
        private static unsafe String ToString(SByte* text, int length)
        {
            // Counts bytes up to the first zero but never past length. For the bytes 'A', 'B', 0,
            // 'C' with length 64, count ends at 2 and the result is "AB". A run of 64 bytes with
            // no zero yields all 64.
            int count = 0;
            while (count < length && text[count] != 0)
            {
                count++;
            }
            // The String(sbyte*, int, int) constructor decodes the bytes with Encoding.Default.
            return new String(text, 0, count);
        }

        public unsafe UInt32 AdjustDevice(Type.ADJUST_OPTION AdjustOption)
        {
            // The only check is for null; the option's field values go to the library unchecked.
            if (AdjustOption == null)
            {
                this.m_dwResult = Error.INVALID_PARAM;
                return this.m_dwResult;
            }

            this.m_dwResult = Error.NONE;
            // As in Capture, the managed class is marshalled to its native form and read back as
            // the internal struct; the GC.KeepAlive after the call keeps AdjustOption and its
            // delegate alive until the call returns.
            Byte* adjustOptionPtr = stackalloc Byte[Marshal.SizeOf(typeof(_NBioScan_ADJUST_OPTION))];
            // fDeleteOld is false because the fresh stack buffer holds no earlier structure whose
            // fields would need freeing.
            Marshal.StructureToPtr(AdjustOption, (IntPtr)adjustOptionPtr, false);
            _NBioScan_ADJUST_OPTION mAdjustOption = (_NBioScan_ADJUST_OPTION)Marshal.PtrToStructure((IntPtr)adjustOptionPtr, typeof(_NBioScan_ADJUST_OPTION));
            // The library receives the address of the local copy read back from the buffer. The
            // stack buffer itself needs no freeing, because it is released when the method
            // returns.
            this.m_dwResult = NBioScan_AdjustDevice(this.m_hNBioScan, &mAdjustOption);
            GC.KeepAlive(AdjustOption);
            return this.m_dwResult;
        }

        public unsafe UInt32 Process(Type.PROCESS_OPTION ProcessOption, Type.CAPTURED_IMAGE CapturedImage, out Type.TEMPLATES_DATA TemplateData, Type.TEMPLATES_DATA StoredTemplates)
        {
            // TemplateData stays null on every failure path.
            TemplateData = null;

            if (ProcessOption == null || CapturedImage == null)
            {
                this.m_dwResult = Error.INVALID_PARAM;
                return this.m_dwResult;
            }

            this.m_dwResult = Error.NONE;

            _NBioScan_PROCESS_OPTION mProcessOption = new _NBioScan_PROCESS_OPTION();
            mProcessOption.TemplateType = ProcessOption.TemplateType;
            Type.FINGER_ID* tpFingerID = &mProcessOption.FingerID01;
            // FingerID01 is the first of ten consecutive FINGER_ID fields, so indexing from its
            // address fills all ten. ProcessOption.FingerID needs at least ten entries, or the
            // loop throws.
            for (int i = 0; i < 10; i++)
            {
                tpFingerID[i] = ProcessOption.FingerID[i];
            }

            _NBioScan_CAPTURED_IMAGE* tpCapturedImage = stackalloc _NBioScan_CAPTURED_IMAGE[1];
            // One byte per pixel. For a 248 x 292 image, imageSize is 72,416, and
            // CapturedImage.Image must hold at least that many bytes, or Marshal.Copy throws.
            int imageSize = (int)(CapturedImage.Width * CapturedImage.Height);
            tpCapturedImage->CFType = CapturedImage.CFType;
            tpCapturedImage->Width = CapturedImage.Width;
            tpCapturedImage->Height = CapturedImage.Height;
            tpCapturedImage->Image = (Byte*)Marshal.AllocHGlobal(imageSize);
            Marshal.Copy(CapturedImage.Image, 0, (IntPtr)tpCapturedImage->Image, imageSize);

            // The stored templates, when given, are copied to unmanaged memory as CompareTwo does.
            _NBioScan_TEMPLATES_DATA* tpStoredTemplates = stackalloc _NBioScan_TEMPLATES_DATA[1];
            tpStoredTemplates->TemplateCount = 0;
            if (StoredTemplates != null)
            {
                tpStoredTemplates->TemplateType = StoredTemplates.TemplateType;
                tpStoredTemplates->TemplateCount = StoredTemplates.TemplateCount;
                // One native TEMPLATE_DATA is allocated per stored template, and each one gets its
                // own data buffer; both levels are freed after the native call.
                tpStoredTemplates->TemplateData = (_NBioScan_TEMPLATE_DATA*)Marshal.AllocHGlobal(sizeof(_NBioScan_TEMPLATE_DATA) * StoredTemplates.TemplateCount);
                for (int i = 0; i < StoredTemplates.TemplateCount; i++)
                {
                    Type.TEMPLATE_DATA stored = StoredTemplates.TemplateData[i];
                    tpStoredTemplates->TemplateData[i].FingerID = stored.FingerID;
                    // The length passed to the library is the actual array length, not a
                    // separately stored value.
                    tpStoredTemplates->TemplateData[i].Length = (UInt32)stored.Data.Length;
                    tpStoredTemplates->TemplateData[i].Data = (Byte*)Marshal.AllocHGlobal(stored.Data.Length);
                    Marshal.Copy(stored.Data, 0, (IntPtr)tpStoredTemplates->TemplateData[i].Data, stored.Data.Length);
                }
            }

            _NBioScan_TEMPLATES_DATA* tpTemplateData = stackalloc _NBioScan_TEMPLATES_DATA[1];
            // A null pointer, not a zero-count struct, tells the library that no stored templates
            // were given.
            this.m_dwResult = NBioScan_Process(this.m_hNBioScan, &mProcessOption, tpCapturedImage, tpTemplateData, StoredTemplates != null ? tpStoredTemplates : null);
            if (this.m_dwResult == Error.NONE)
            {
                TemplateData = new Type.TEMPLATES_DATA();
                TemplateData.TemplateType = tpTemplateData->TemplateType;
                TemplateData.TemplateCount = tpTemplateData->TemplateCount;
                TemplateData.TemplateData = new Type.TEMPLATE_DATA[tpTemplateData->TemplateCount];
                // Every template's bytes must be copied into managed arrays before
                // NBioScan_FreeTemplates runs, because the native Data pointers are invalid after
                // it.
                for (int i = 0; i < tpTemplateData->TemplateCount; i++)
                {
                    TemplateData.TemplateData[i] = new Type.TEMPLATE_DATA();
                    TemplateData.TemplateData[i].FingerID = tpTemplateData->TemplateData[i].FingerID;
                    TemplateData.TemplateData[i].Data = new Byte[tpTemplateData->TemplateData[i].Length];
                    Marshal.Copy((IntPtr)tpTemplateData->TemplateData[i].Data, TemplateData.TemplateData[i].Data, 0, (Int32)tpTemplateData->TemplateData[i].Length);
                }

                //Release Memory.
                NBioScan_FreeTemplates(this.m_hNBioScan, tpTemplateData);
            }

            //release all memories that was allocated.
            if (StoredTemplates != null)
            {
                // The inner data buffers are freed first, while the pointer array that holds their
                // addresses still exists; that array is freed last.
                for (int i = 0; i < tpStoredTemplates->TemplateCount; i++)
                {
                    Marshal.FreeHGlobal((IntPtr)tpStoredTemplates->TemplateData[i].Data);
                }
                Marshal.FreeHGlobal((IntPtr)tpStoredTemplates->TemplateData);
            }
            // The image buffer is freed on both the success and the failure path of the native
            // call.
            Marshal.FreeHGlobal((IntPtr)tpCapturedImage->Image);

            return this.m_dwResult;
        }
    }
}
