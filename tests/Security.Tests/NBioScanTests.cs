/*
 * Exercises the NBioScan wrapper through its return codes: each call returns an Error value, and
 * results come back in out parameters. xUnit makes a new class instance for each test, so each
 * test gets a new NBioScan from the field. Tests that capture open the device with DEVICE_ID.AUTO
 * first, because capturing on a closed device returns DEVICE_NOT_OPENED. The Capture and Process
 * helpers assert success and unwrap the result, so a failure there stops the test at the helper.
 */
using System;
using NITGEN.SDK.NBioScan;
using Xunit;
using Error = NITGEN.SDK.NBioScan.NBioScan.Error;
using T = NITGEN.SDK.NBioScan.NBioScan.Type;

namespace Security.Tests
{
    /// <summary>The NBioScan wrapper on the stand-in scanner library.</summary>
    public class NBioScanTests
    {
        readonly NBioScan scan = new NBioScan();

        /// <summary>
        /// FLAT_SINGLE by default; FLAT_SLAP_2 gives an image holding two fingers.
        /// </summary>
        T.CAPTURED_IMAGE Capture(T.CF_TYPE type = T.CF_TYPE.FLAT_SINGLE)
        {
            T.CAPTURED_IMAGE image;
            Assert.Equal(Error.NONE, scan.Capture(out image, new T.CAPTURE_OPTION { CFType = type }));
            return image;
        }

        T.TEMPLATE_DATA Process(T.CAPTURED_IMAGE image)
        {
            T.PROCESS_OPTION option = new T.PROCESS_OPTION { TemplateType = T.TEMPLATE_TYPE.ANSI };
            // Only slot 0 of FingerID is set, so one template is requested, and the helper returns
            // that one.
            option.FingerID[0] = T.FINGER_ID.LEFT_THUMB;
            T.TEMPLATES_DATA templates;
            Assert.Equal(Error.NONE, scan.Process(option, image, out templates));
            return templates.TemplateData[0];
        }

        [Fact]
        public void VersionAndInitInfo()
        {
            // The constructor stores its own result in m_dwResult, which is checked before any
            // other call.
            Assert.Equal(Error.NONE, scan.m_dwResult);
            T.VERSION version;
            Assert.Equal(Error.NONE, scan.GetVersion(out version));
            Assert.Equal(1u, version.Major);
            T.INIT_INFO_0 info;
            // A read-modify-write, so only DefaultTimeout changes and the other init values are
            // sent back as they were read.
            scan.GetInitInfo(out info);
            info.DefaultTimeout = 5000;
            Assert.Equal(Error.NONE, scan.SetInitInfo(info));
            scan.GetInitInfo(out info);
            Assert.Equal(5000u, info.DefaultTimeout);
            // A quality of 101 is rejected with its own code.
            info.CaptureImageQuality = 101;
            Assert.Equal(Error.INVALID_CAPTURE_QUALITY, scan.SetInitInfo(info));
        }

        [Fact]
        public void EnumerateInBothForms()
        {
            uint count;
            short[] ids, idsEx;
            T.DEVICE_INFO_EX[] infos;
            Assert.Equal(Error.NONE, scan.EnumerateDevice(out count, out ids));
            // The two EnumerateDevice overloads must return the same ids.
            Assert.Equal(Error.NONE, scan.EnumerateDevice(out count, out idsEx, out infos));
            Assert.Equal(1u, count);
            Assert.Equal(ids, idsEx);
            Assert.Equal("Virtual Scanner", infos[0].Name);
            Assert.Equal("libNBioScan.so", infos[0].Dll);
            // A device id packs NameID in the low byte and Instance shifted left by 8. Because <<
            // binds tighter than |, NameID 1 with Instance 0 gives 1 | 0 = 1.
            Assert.Equal(ids[0], (short)(infos[0].NameID | infos[0].Instance << 8));
        }

        [Fact]
        public void OpenedDeviceKeepsItsStateUntilClosed()
        {
            // 7 is not a valid id at all and returns INVALID_DEVICE_ID. A second AUTO open is
            // refused while the device is open.
            Assert.Equal(Error.INVALID_DEVICE_ID, scan.OpenDevice(7));
            Assert.Equal(Error.NONE, scan.OpenDevice(T.DEVICE_ID.AUTO));
            Assert.Equal(Error.DEVICE_ALREADY_OPENED, scan.OpenDevice(T.DEVICE_ID.AUTO));
            short id = scan.GetOpenedDeviceID();
            Assert.Equal(1, id);

            T.DEVICE_INFO_0 info;
            // 2 is not the opened device, so this returns WRONG_DEVICE_ID, not INVALID_DEVICE_ID.
            Assert.Equal(Error.WRONG_DEVICE_ID, scan.GetDeviceInfo(2, out info));
            scan.GetDeviceInfo(id, out info);
            Assert.Equal(400u, info.ImageFlatWidth);
            info.Brightness = 70;
            Assert.Equal(Error.NONE, scan.SetDeviceInfo(id, info));
            info.Contrast = 101;
            // Contrast 101 is rejected, but the brightness of 70 set in the call before has
            // already been stored.
            Assert.Equal(Error.DEVICE_CONTRAST, scan.SetDeviceInfo(id, info));
            // The adjust callback sees the brightness and may change it.
            uint seen = 0;
            T.ADJUST_OPTION adjust = new T.ADJUST_OPTION { CallBackFunction = (ref uint brightness, IntPtr image, IntPtr user) => { seen = brightness; brightness = 60; return 0; } };
            Assert.Equal(Error.NONE, scan.AdjustDevice(adjust));
            scan.GetDeviceInfo(id, out info);
            // seen is 70 because of the earlier SetDeviceInfo call. The 60 that the callback
            // writes back then becomes the device brightness.
            Assert.Equal(70u, seen);
            Assert.Equal(60u, info.Brightness);

            byte data;
            // The write result is not checked. The read at the same address 3 proves the write
            // landed.
            scan.WriteDataToDevice(3, 42);
            Assert.Equal(Error.NONE, scan.ReadDataFromDevice(3, out data));
            Assert.Equal(42, data);
            byte[] answer;
            // Control code 9 echoes the input bytes back.
            Assert.Equal(Error.NONE, scan.DeviceIoControl(9, new byte[] { 1, 2, 3 }, out answer));
            Assert.Equal(new byte[] { 1, 2, 3 }, answer);
            bool finger;
            scan.CheckFinger(out finger);
            Assert.True(finger);

            // Closing resets the opened id to 0. After that, close and read report
            // DEVICE_NOT_OPENED.
            Assert.Equal(Error.NONE, scan.CloseDevice(id));
            Assert.Equal(0, scan.GetOpenedDeviceID());
            Assert.Equal(Error.DEVICE_NOT_OPENED, scan.CloseDevice(id));
            Assert.Equal(Error.DEVICE_NOT_OPENED, scan.ReadDataFromDevice(3, out data));
        }

        [Fact]
        public void CapturesOfOneFingerMatchAndAChangedImageDoesNot()
        {
            scan.OpenDevice(T.DEVICE_ID.AUTO);
            T.CAPTURED_IMAGE first = Capture(), second = Capture();
            // 400 * 500 = 200000 bytes, one byte per pixel.
            Assert.Equal(400 * 500, first.Image.Length);
            int score, hits;
            Assert.Equal(Error.NONE, scan.CompareTwo(T.TEMPLATE_TYPE.ANSI, Process(first), T.TEMPLATE_TYPE.ANSI, Process(second), T.SECURITY_LEVEL.NORMAL, out score, out hits));
            Assert.Equal(100, score);
            // Template types must agree: an ISO template against an ANSI one is refused.
            Assert.Equal(Error.INVALID_TEMPLATE_TYPE, scan.CompareTwo(T.TEMPLATE_TYPE.ISO, Process(first), T.TEMPLATE_TYPE.ANSI, Process(second), T.SECURITY_LEVEL.NORMAL, out score, out hits));

            // Each pixel becomes 255 minus itself, for example 10 becomes 245. The image no longer
            // matches at NORMAL level, and the score falls below 75.
            for (int i = 0; i < second.Image.Length; i++)
                second.Image[i] = (byte)(255 - second.Image[i]);
            Assert.Equal(Error.VERIFICATION_FAIL, scan.CompareTwo(T.TEMPLATE_TYPE.ANSI, Process(first), T.TEMPLATE_TYPE.ANSI, Process(second), T.SECURITY_LEVEL.NORMAL, out score, out hits));
            Assert.True(score < 75);

            // Two requested fingers give two templates; stored templates are taken as well.
            T.PROCESS_OPTION option = new T.PROCESS_OPTION { TemplateType = T.TEMPLATE_TYPE.MAX400 };
            option.FingerID[0] = T.FINGER_ID.RIGHT_INDEX;
            option.FingerID[1] = T.FINGER_ID.RIGHT_MIDDLE;
            T.TEMPLATES_DATA stored, processed;
            T.CAPTURED_IMAGE slap = Capture(T.CF_TYPE.FLAT_SLAP_2);
            // This first pass produces the templates that the second call gets as its extra
            // argument.
            scan.Process(option, slap, out stored);
            Assert.Equal(Error.NONE, scan.Process(option, slap, out processed, stored));
            Assert.Equal(2, processed.TemplateCount);
            Assert.Equal(T.FINGER_ID.RIGHT_MIDDLE, processed.TemplateData[1].FingerID);
        }

        [Fact]
        public void SegmentAndQualityFindTheFingers()
        {
            scan.OpenDevice(T.DEVICE_ID.AUTO);
            T.CAPTURED_IMAGE slap = Capture(T.CF_TYPE.FLAT_SLAP_2);
            T.SEGMENT_IMAGES segments;
            // Each segment is cut to 150 by 300, so it holds 150 * 300 = 45000 bytes. Segments
            // come in left-to-right order by TopLeft[0].
            Assert.Equal(Error.NONE, scan.SegmentImage(slap, 150, 300, out segments));
            Assert.Equal(2, segments.ImageCount);
            Assert.Equal(150 * 300, segments.SegmentImages[1].Image.Length);
            Assert.True(segments.SegmentImages[0].EdgePoint.TopLeft[0] < segments.SegmentImages[1].EdgePoint.TopLeft[0]);
            T.QUALITY_INFO_0 quality;
            Assert.Equal(Error.NONE, scan.GetQualityInfo(slap, out quality));
            Assert.Equal(2, quality.FingerCount);
            Assert.InRange(quality.Quality[1], 1, 100);

            // An all-white image holds no finger, so segmentation fails and leaves SegmentImages
            // null.
            for (int i = 0; i < slap.Image.Length; i++)
                slap.Image[i] = 255;
            Assert.Equal(Error.SEGMENT_NO_FINGER, scan.SegmentImage(slap, 150, 300, out segments));
            Assert.Null(segments.SegmentImages);
        }

        [Fact]
        public void MissingArgumentsAndClosedDeviceAreReported()
        {
            T.CAPTURED_IMAGE image;
            // The device is never opened in this test. A missing argument still gives
            // INVALID_PARAM, so argument checks come before the open-device check. A failed
            // capture leaves image null.
            Assert.Equal(Error.DEVICE_NOT_OPENED, scan.Capture(out image, new T.CAPTURE_OPTION()));
            Assert.Null(image);
            Assert.Equal(Error.INVALID_PARAM, scan.Capture(out image, null));
            T.TEMPLATES_DATA templates;
            Assert.Equal(Error.INVALID_PARAM, scan.Process(new T.PROCESS_OPTION(), null, out templates));
            T.QUALITY_INFO_0 quality;
            Assert.Equal(Error.INVALID_PARAM, scan.GetQualityInfo(null, out quality));
            int score, hits;
            Assert.Equal(Error.INVALID_PARAM, scan.CompareTwo(T.TEMPLATE_TYPE.ANSI, null, T.TEMPLATE_TYPE.ANSI, null, T.SECURITY_LEVEL.LOW, out score, out hits));
            Assert.Equal("ERROR_DEVICE_NOT_OPENED", Error.GetErrorDescription(Error.DEVICE_NOT_OPENED));
            // A code with no description maps to "ERROR_UNKNOWN".
            Assert.Equal("ERROR_UNKNOWN", Error.GetErrorDescription(0x7777));
        }
    }
}
