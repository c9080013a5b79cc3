// Stand-in for the NBioBSP COM server and its fingerprint reader, which are not on this machine.
// One virtual reader: Capture makes the same fingerprint-like grey image each time and wraps it with
// its size in a FIR; BMP (8-bit grey) and JPEG (System.Drawing) are real encodings; WSQ has no served
// codec, so its stand-in is a plain container of the pixels; VerifyMatch compares the two images.
// Each object's ErrorCode and ErrorDescription tell the outcome of its own last call.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace NBioBSPCOMLib
{
    public class NBioBSP
    {
        public const int ERROR_NONE = 0;
        public const int ERROR_INVALID_PARAM = 0x0002;
        public const int ERROR_FUNCTION_FAIL = 0x0009;
        public const int ERROR_INVALID_DEVICE_ID = 0x0102;
        public const int ERROR_DEVICE_NOT_OPENED = 0x0105;

        internal const int ReaderNameID = 1;
        internal const int ReaderInstance = 0;
        internal const int AutoDetect = 0xff;
        internal const int Width = 248;
        internal const int Height = 292;
        static readonly byte[] WsqMagic = { (byte)'W', (byte)'S', (byte)'Q', 0 };

        internal int openedDeviceID;
        internal byte[] capturedFIR;

        public NBioBSP()
        {
            Device = new DeviceObject(this);
            Extraction = new ExtractionObject(this);
            Matching = new MatchingObject(this);
            FPData = new FPDataObject(this);
            FPImage = new FPImageObject(this);
        }

        public object Device { get; }
        public object Extraction { get; }
        public object Matching { get; }
        public object FPData { get; }
        public object FPImage { get; }

        /// <summary>A FIR here is the image's width and height (4 bytes each) and its pixels.</summary>
        internal static byte[] MakeFIR(int width, int height, byte[] pixels)
        {
            byte[] fir = new byte[8 + pixels.Length];
            BitConverter.GetBytes(width).CopyTo(fir, 0);
            BitConverter.GetBytes(height).CopyTo(fir, 4);
            pixels.CopyTo(fir, 8);
            return fir;
        }

        internal static byte[] ReadFIR(object value, out int width, out int height)
        {
            width = height = 0;
            byte[] fir = value as byte[];
            if (fir == null || fir.Length < 8)
                return null;
            width = BitConverter.ToInt32(fir, 0);
            height = BitConverter.ToInt32(fir, 4);
            if (width <= 0 || height <= 0 || (long)width * height != fir.Length - 8)
                return null;
            byte[] pixels = new byte[fir.Length - 8];
            Array.Copy(fir, 8, pixels, 0, pixels.Length);
            return pixels;
        }

        /// <summary>The finger on the virtual reader: whorl-like ridges inside an oval, on white.</summary>
        internal static byte[] FingerImage()
        {
            byte[] pixels = new byte[Width * Height];
            double cx = Width / 2.0, cy = Height / 2.2;
            for (int y = 0; y < Height; y++)
                for (int x = 0; x < Width; x++)
                {
                    double dx = (x - cx) / (Width * 0.42), dy = (y - Height / 2.0) / (Height * 0.46);
                    if (dx * dx + dy * dy > 1)
                    {
                        pixels[y * Width + x] = 255;
                        continue;
                    }
                    double r = Math.Sqrt((x - cx) * (x - cx) + 1.4 * (y - cy) * (y - cy));
                    double ridge = Math.Sin(r / 2.2 + 0.6 * Math.Atan2(y - cy, x - cx));
                    pixels[y * Width + x] = (byte)(128 + 100 * ridge);
                }
            return pixels;
        }

        internal static bool IsRaw(int width, int height, object raw)
        {
            byte[] pixels = raw as byte[];
            return width > 0 && height > 0 && pixels != null && pixels.Length == width * height;
        }

        internal static byte[] EncodeBmp(int width, int height, byte[] pixels)
        {
            int stride = (width + 3) & ~3, offset = 14 + 40 + 256 * 4;
            MemoryStream stream = new MemoryStream();
            BinaryWriter w = new BinaryWriter(stream);
            w.Write((byte)'B'); w.Write((byte)'M'); w.Write(offset + stride * height); w.Write(0); w.Write(offset);
            w.Write(40); w.Write(width); w.Write(height); w.Write((short)1); w.Write((short)8);
            w.Write(0); w.Write(stride * height); w.Write(3780); w.Write(3780); w.Write(256); w.Write(0);
            for (int i = 0; i < 256; i++)
            {
                w.Write((byte)i); w.Write((byte)i); w.Write((byte)i); w.Write((byte)0);
            }
            for (int y = height - 1; y >= 0; y--)
            {
                w.Write(pixels, y * width, width);
                w.Write(new byte[stride - width]);
            }
            return stream.ToArray();
        }

        internal static byte[] EncodeJpeg(int width, int height, byte[] pixels, int quality)
        {
            using (Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format24bppRgb))
            {
                for (int y = 0; y < height; y++)
                    for (int x = 0; x < width; x++)
                    {
                        int v = pixels[y * width + x];
                        bitmap.SetPixel(x, y, Color.FromArgb(v, v, v));
                    }
                ImageCodecInfo jpeg = Array.Find(ImageCodecInfo.GetImageEncoders(), c => c.FormatID == ImageFormat.Jpeg.Guid);
                EncoderParameters parameters = new EncoderParameters(1);
                parameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)quality);
                MemoryStream stream = new MemoryStream();
                bitmap.Save(stream, jpeg, parameters);
                return stream.ToArray();
            }
        }

        /// <summary>Decodes a BMP or JPEG to grey pixels; null when the bytes are not such an image.</summary>
        internal static byte[] Decode(int length, object data, ImageFormat format, out int width, out int height)
        {
            width = height = 0;
            byte[] bytes = data as byte[];
            if (bytes == null || length <= 0 || length > bytes.Length)
                return null;
            try
            {
                using (Bitmap bitmap = new Bitmap(new MemoryStream(bytes, 0, length)))
                {
                    if (!bitmap.RawFormat.Equals(format))
                        return null;
                    width = bitmap.Width;
                    height = bitmap.Height;
                    byte[] pixels = new byte[width * height];
                    for (int y = 0; y < height; y++)
                        for (int x = 0; x < width; x++)
                        {
                            Color c = bitmap.GetPixel(x, y);
                            pixels[y * width + x] = (byte)((c.R * 299 + c.G * 587 + c.B * 114) / 1000);
                        }
                    return pixels;
                }
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        internal static byte[] EncodeWsq(int width, int height, byte[] pixels)
        {
            byte[] wsq = new byte[12 + pixels.Length];
            WsqMagic.CopyTo(wsq, 0);
            MakeFIR(width, height, pixels).CopyTo(wsq, 4);
            return wsq;
        }

        internal static byte[] DecodeWsq(int length, object data, out int width, out int height)
        {
            width = height = 0;
            byte[] wsq = data as byte[];
            if (wsq == null || length < 12 || length > wsq.Length || wsq[0] != 'W' || wsq[1] != 'S' || wsq[2] != 'Q' || wsq[3] != 0)
                return null;
            byte[] fir = new byte[length - 4];
            Array.Copy(wsq, 4, fir, 0, fir.Length);
            return ReadFIR(fir, out width, out height);
        }
    }

    /// <summary>The reader state of one NBioBSP, and this object's own error state.</summary>
    public abstract class NBioBSPObject
    {
        internal readonly NBioBSP bsp;

        internal NBioBSPObject(NBioBSP bsp)
        {
            this.bsp = bsp;
        }

        public int ErrorCode { get; private set; }
        public string ErrorDescription { get; private set; } = "";

        internal void Fail(int code, string description)
        {
            ErrorCode = code;
            ErrorDescription = description;
        }

        internal void Succeed()
        {
            Fail(NBioBSP.ERROR_NONE, "No error");
        }
    }

    public class DeviceObject : NBioBSPObject, IDevice
    {
        int enumCount;

        internal DeviceObject(NBioBSP bsp) : base(bsp) { }

        public int EnumCount => enumCount;
        public int OpenedDeviceID => bsp.openedDeviceID;

        public void Enumerate()
        {
            // This stub always reports exactly one reader; the SDK lists the readers actually
            // attached, which may be none.
            enumCount = 1;
            Succeed();
        }

        public string get_EnumDeviceName(int nIndex) => nIndex == 0 ? "Virtual Reader" : null;
        public int get_EnumDeviceNameID(int nIndex) => nIndex == 0 ? NBioBSP.ReaderNameID : 0;
        public int get_EnumDeviceInstance(int nIndex) => nIndex == 0 ? NBioBSP.ReaderInstance : 0;
        public int get_MakeDeviceID(int nNameID, int nInstance) => (nInstance << 8) | nNameID;

        public void Open(int nDeviceID)
        {
            if (nDeviceID != NBioBSP.AutoDetect && nDeviceID != get_MakeDeviceID(NBioBSP.ReaderNameID, NBioBSP.ReaderInstance))
            {
                Fail(NBioBSP.ERROR_INVALID_DEVICE_ID, "Unknown device id");
                return;
            }
            bsp.openedDeviceID = get_MakeDeviceID(NBioBSP.ReaderNameID, NBioBSP.ReaderInstance);
            Succeed();
        }

        public void Close(int nDeviceID)
        {
            if (bsp.openedDeviceID == 0 || nDeviceID != bsp.openedDeviceID)
            {
                Fail(NBioBSP.ERROR_DEVICE_NOT_OPENED, "Device is not opened");
                return;
            }
            bsp.openedDeviceID = 0;
            Succeed();
        }
    }

    public class ExtractionObject : NBioBSPObject, IExtraction
    {
        internal ExtractionObject(NBioBSP bsp) : base(bsp) { }

        public int WindowStyle { get; set; }
        /// <summary>
        /// Here the FIR is the raw image plus its size; the SDK's FIR holds extracted fingerprint
        /// data, not the image.
        /// </summary>
        public object FIR => bsp.capturedFIR;

        /// <summary>
        /// nPurpose is ignored here, as is WindowStyle, which the SDK uses for its capture window.
        /// </summary>
        public void Capture(int nPurpose)
        {
            if (bsp.openedDeviceID == 0)
            {
                Fail(NBioBSP.ERROR_DEVICE_NOT_OPENED, "Device is not opened");
                return;
            }
            bsp.capturedFIR = NBioBSP.MakeFIR(NBioBSP.Width, NBioBSP.Height, NBioBSP.FingerImage());
            Succeed();
        }
    }

    public class MatchingObject : NBioBSPObject, IMatching
    {
        internal MatchingObject(NBioBSP bsp) : base(bsp) { }

        public int MatchingResult { get; private set; }
        /// <summary>
        /// These are fixed values, so no payload is ever reported; the SDK reports one when the
        /// stored FIR carries a payload.
        /// </summary>
        public int ExistPayload => 0;
        public string TextEncodePayload => "";

        /// <summary>
        /// The same finger gives images of one size whose pixels differ little on average, also
        /// after a lossy JPEG round trip; another image differs much more.
        /// </summary>
        public void VerifyMatch(object capturedFIR, object storedFIR)
        {
            MatchingResult = 0;
            int w1, h1, w2, h2;
            byte[] a = NBioBSP.ReadFIR(capturedFIR, out w1, out h1), b = NBioBSP.ReadFIR(storedFIR, out w2, out h2);
            if (a == null || b == null)
            {
                Fail(NBioBSP.ERROR_INVALID_PARAM, "Data is not a FIR");
                return;
            }
            if (w1 == w2 && h1 == h2)
            {
                long difference = 0;
                for (int i = 0; i < a.Length; i++)
                    difference += Math.Abs(a[i] - b[i]);
                // For the 248 x 292 image (72,416 pixels), a match needs a summed difference under
                // 1,158,656, an average under 16 per pixel. The SDK compares extracted fingerprint
                // features instead.
                MatchingResult = difference < 16L * a.Length ? 1 : 0;
            }
            Succeed();
        }
    }

    public class FPDataObject : NBioBSPObject, IFPData
    {
        internal FPDataObject(NBioBSP bsp) : base(bsp) { }

        public object FIR { get; private set; }

        public void ImportImage(int nImageWidth, int nImageHeight, object RawImage)
        {
            if (!NBioBSP.IsRaw(nImageWidth, nImageHeight, RawImage))
            {
                Fail(NBioBSP.ERROR_INVALID_PARAM, "Data is not a raw image of that size");
                return;
            }
            FIR = NBioBSP.MakeFIR(nImageWidth, nImageHeight, (byte[])RawImage);
            Succeed();
        }
    }

    public class FPImageObject : NBioBSPObject, IFPImage
    {
        byte[] rawData;

        internal FPImageObject(NBioBSP bsp) : base(bsp) { }

        public int ImageWidth { get; private set; }
        public int ImageHeight { get; private set; }

        public void Export()
        {
            int width, height;
            byte[] pixels = NBioBSP.ReadFIR(bsp.capturedFIR, out width, out height);
            if (pixels == null)
            {
                Fail(NBioBSP.ERROR_FUNCTION_FAIL, "No fingerprint has been captured");
                return;
            }
            Set(width, height, pixels);
        }

        /// <summary>
        /// nFingerID and nSampleNumber are ignored; this returns the last exported or decoded image
        /// for any finger.
        /// </summary>
        public object get_RawData(int nFingerID, int nSampleNumber) => rawData;

        public object ConvertRawToBmp(int ImageWidth, int ImageHeight, object RawImage)
        {
            return NBioBSP.IsRaw(ImageWidth, ImageHeight, RawImage) ? Done(NBioBSP.EncodeBmp(ImageWidth, ImageHeight, (byte[])RawImage)) : NotRaw();
        }

        public object ConvertRawToJpg(int ImageWidth, int ImageHeight, object RawImage, int nQuality)
        {
            if (nQuality < 1 || nQuality > 100)
            {
                Fail(NBioBSP.ERROR_INVALID_PARAM, "JPEG quality must be 1 to 100");
                return null;
            }
            return NBioBSP.IsRaw(ImageWidth, ImageHeight, RawImage) ? Done(NBioBSP.EncodeJpeg(ImageWidth, ImageHeight, (byte[])RawImage, nQuality)) : NotRaw();
        }

        /// <summary>
        /// fQuality is ignored here.
        /// </summary>
        public object ConvertRawToWsq(int ImageWidth, int ImageHeight, object RawImage, float fQuality)
        {
            return NBioBSP.IsRaw(ImageWidth, ImageHeight, RawImage) ? Done(NBioBSP.EncodeWsq(ImageWidth, ImageHeight, (byte[])RawImage)) : NotRaw();
        }

        public object ConvertBmpToRaw(int BmpLen, object BmpImage)
        {
            int width, height;
            return Decoded(NBioBSP.Decode(BmpLen, BmpImage, ImageFormat.Bmp, out width, out height), width, height, "Data is not a BMP image");
        }

        public object ConvertJpgToRaw(int JpgLen, object JpgImage)
        {
            int width, height;
            return Decoded(NBioBSP.Decode(JpgLen, JpgImage, ImageFormat.Jpeg, out width, out height), width, height, "Data is not a JPEG image");
        }

        public object ConvertWsqToRaw(int WsqLen, object WsqImage)
        {
            int width, height;
            return Decoded(NBioBSP.DecodeWsq(WsqLen, WsqImage, out width, out height), width, height, "Data is not a WSQ image");
        }

        void Set(int width, int height, byte[] pixels)
        {
            ImageWidth = width;
            ImageHeight = height;
            rawData = pixels;
            Succeed();
        }

        object Done(byte[] data)
        {
            Succeed();
            return data;
        }

        object NotRaw()
        {
            Fail(NBioBSP.ERROR_INVALID_PARAM, "Data is not a raw image of the given size");
            return null;
        }

        object Decoded(byte[] pixels, int width, int height, string failure)
        {
            if (pixels == null)
            {
                Fail(NBioBSP.ERROR_INVALID_PARAM, failure);
                return null;
            }
            Set(width, height, pixels);
            return pixels;
        }

        // The members below are not used by the demo; they answer "not supported".
        object Unsupported()
        {
            Fail(NBioBSP.ERROR_FUNCTION_FAIL, "Not supported by the stand-in reader");
            return null;
        }

        public int this[int nFingerID, int nSampleNum] => 0;
        public int ConvertImageHeight => ImageHeight;
        public int ConvertImageWidth => ImageWidth;
        public string TextEncodeAuditData => "";
        public int AuditDataLength => 0;
        public object AuditData => null;
        public int TotalFingerCount => rawData == null ? 0 : 1;
        public int SampleNumber => rawData == null ? 0 : 1;
        public int get_FingerID(int nIndex) => 0;
        public object get_FeatJpegData(int nFingerID, int nSampleNumber) => Unsupported();
        public int RawsetCount => 0;
        public int get_RawsetFingerID(int nIndex) => 0;
        public int get_RawsetImgWidth(int nIndex) => 0;
        public int get_RawsetImgHeight(int nIndex) => 0;
        public object get_RawsetRawData(int nIndex) => Unsupported();
        public void ExportEx(object capturedFIR) => Unsupported();
        public void Save(string bszImgFilePath, int nImageType, int nFingerID, int nSampleNumber) => Unsupported();
        public void CheckNFIQ() => Unsupported();
        public int GetNFIQInfoFromRaw(object RawImage, int ImageWidth, int ImageHeight)
        {
            Unsupported();
            return 0;
        }

        public object ExportToISO(int bIsRollDevice, int nCompressMode) => Unsupported();
        public object ExportToANSI(int bIsRollDevice, int nCompressMode) => Unsupported();
        public void ImportISOToRawset(object ISOBuf) => Unsupported();
        public void ImportANSIToRawset(object ISOBuf) => Unsupported();
        public object ConvertRawToISO(int nFingerID, int ImageWidth, int ImageHeight, object RawImage, int bIsRollDevice, int nCompressMode) => Unsupported();
        public object ConvertRawToANSI(int nFingerID, int ImageWidth, int ImageHeight, object RawImage, int bIsRollDevice, int nCompressMode) => Unsupported();
        public string ConvertRawToWsqBase64(int ImageWidth, int ImageHeight, object RawImage, float fQuality) => (string)Unsupported();
        public string ConvertRawToBmpBase64(int ImageWidth, int ImageHeight, object RawImage) => (string)Unsupported();
    }
}
