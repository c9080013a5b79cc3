/*
 * Drives the demo form without showing it. Its handlers are private, so Press calls them by
 * reflection with a null sender, and Field reads its controls and objects. Results are read from
 * the status bar panel's text. The constructor makes a new temporary folder the current directory
 * for each test, because the handlers write and read files such as RawData.raw by relative name.
 * It then runs Form1_Load. The steps depend on order: open, capture, then FIR to Raw must come
 * before the conversions, because each conversion reads a file that an earlier step wrote.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NImgConverterDemoCSharp;
using Xunit;

namespace Security.Tests
{
    /// <summary>Form1 as the program joins it, on the NBioBSP stand-in; files land in a fresh folder.</summary>
    public class NImgConverterDemoTests
    {
        readonly Form1 form = new Form1();

        public NImgConverterDemoTests()
        {
            Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "demo-" + Guid.NewGuid())).FullName;
            Press("Form1_Load");
        }

        /// <summary>
        /// GetField returns null for an unknown name, so a misspelt field throws
        /// NullReferenceException here.
        /// </summary>
        T Field<T>(string name) => (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        /// <summary>
        /// An exception inside a handler reaches the test wrapped in TargetInvocationException.
        /// </summary>
        void Press(string handler) => typeof(Form1).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
        string Status => Field<StatusBarPanel>("labStatus").Text;

        string PressFor(string handler)
        {
            Press(handler);
            return Status;
        }

        [Fact]
        public void LoadListsTheReaderAndSetsTheBars()
        {
            Assert.Equal("No error [0] ", Status);
            ComboBox devices = Field<ComboBox>("comboDevice");
            Assert.Equal(new object[] { "Auto_Detect", "Virtual Reader (ID:00)" }, devices.Items.Cast<object>());
            Assert.Equal(70, Field<TrackBar>("trackBarJpgQuality").Value);
            Assert.Equal(75, Field<TrackBar>("trackBarWsqQuality").Value);
            // The WSQ label shows the bar value divided by 100, so 75 shows as 0.75. The expected
            // text is built with the same float ToString, so it follows the current culture.
            Assert.Equal((0.75f).ToString(), Field<Label>("labelWsqQuality").Text);
        }

        [Fact]
        public void BarsUpdateTheirLabels()
        {
            Field<TrackBar>("trackBarJpgQuality").Value = 42;
            Press("trackBarJpgQuality_Scroll");
            Field<TrackBar>("trackBarWsqQuality").Value = 150;
            Press("trackBarWsqQuality_Scroll");
            Assert.Equal("42", Field<Label>("labelJpgQuality").Text);
            Assert.Equal((1.5f).ToString(), Field<Label>("labelWsqQuality").Text);
        }

        [Fact]
        public void OpenCaptureAndConvertEveryWay()
        {
            // Index 1 is the listed reader, not Auto_Detect.
            Field<ComboBox>("comboDevice").SelectedIndex = 1;
            Assert.Equal("Device Open Success!", PressFor("buttonOpen_Click"));
            Assert.Equal("Capture Function Success!", PressFor("buttonCapture_Click"));
            Press("buttonFIRtoRaw_Click");
            byte[] raw = File.ReadAllBytes("RawData.raw");
            // The raw file holds one byte per pixel, width times height.
            Assert.Equal(form.objFPImage.ImageWidth * form.objFPImage.ImageHeight, raw.Length);

            Assert.Equal("Success to convert image : Raw to Bmp", PressFor("buttonRawToBmp_Click"));
            Assert.Equal((byte)'B', File.ReadAllBytes("RawToBmpData.bmp")[0]);
            Assert.Equal("Success to convert image : Bmp to Raw ", PressFor("buttonBmpToRaw_Click"));
            // Raw to BMP and back must give the raw bytes unchanged. The WSQ round trip below must
            // too.
            Assert.Equal(raw, File.ReadAllBytes("BmpToRawData.raw"));

            Assert.Equal("Success to convert image : Raw To Wsq", PressFor("buttonRawToWsq_Click"));
            Assert.Equal("Success to convert image : Wsq to Raw", PressFor("buttonWsqToRaw_Click"));
            Assert.Equal(raw, File.ReadAllBytes("WsqToRawData.raw"));

            Assert.Equal("Success to convert image : Raw To Jpg", PressFor("buttonRawToJpg_Click"));
            // A JPEG file starts with the bytes FF D8, so byte 1 is 0xD8.
            Assert.Equal(0xD8, File.ReadAllBytes("RawToJpgData.Jpg")[1]);
            Assert.Equal("Success to convert image : Jpg to Raw", PressFor("buttonJpgToRaw_Click"));
            byte[] jpegRaw = File.ReadAllBytes("JpgToRawData.raw");
            Assert.Equal(raw.Length, jpegRaw.Length);
            // The JPEG round trip keeps the size but changes the pixels.
            Assert.NotEqual(raw, jpegRaw);

            // What Raw to FIR does after its file dialog: the captured finger matches its JPEG copy, not another image.
            Assert.Equal(1, Verify(raw, jpegRaw));
            // Reversing the bytes gives an image of the same size that must not match.
            Array.Reverse(jpegRaw);
            Assert.Equal(0, Verify(raw, jpegRaw));
        }

        /// <summary>
        /// The first FIR is read before the second import, which replaces objFPData.FIR.
        /// MatchingResult is 1 for a match and 0 otherwise.
        /// </summary>
        int Verify(byte[] first, byte[] second)
        {
            form.objFPData.ImportImage(form.objFPImage.ImageWidth, form.objFPImage.ImageHeight, first);
            object fir = form.objFPData.FIR;
            form.objFPData.ImportImage(form.objFPImage.ImageWidth, form.objFPImage.ImageHeight, second);
            form.objMatching.VerifyMatch(fir, form.objFPData.FIR);
            return form.objMatching.MatchingResult;
        }

        [Fact]
        public void RawToFIRSaysWhenTheChosenFileIsNotARawImageOfThatSize()
        {
            Press("buttonOpen_Click");
            Press("buttonCapture_Click");
            Press("buttonFIRtoRaw_Click");
            Press("buttonRawToBmp_Click");
            // A BMP file has a header and a different length from width * height, so Raw to FIR
            // rejects it with code 2.
            Assert.Equal("Image Export Failed! - Data is not a raw image of that size [2]", RawToFIRWith("RawToBmpData.bmp"));
        }

        /// <summary>Presses Raw to FIR, picks the file in its dialog and closes any message box.</summary>
        string RawToFIRWith(string file)
        {
            // A Forms timer ticks on the UI thread while the handler's modal dialog runs its
            // message loop. Every 200 ms it scans the visible forms other than the main one. A
            // form with an editable combo box is taken to be the file dialog: it gets the full
            // path and Open is clicked. Any other form, such as a message box, is closed.
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(open => open != form && open.Visible).ToList())
                {
                    ComboBox name = Controls(dialog).OfType<ComboBox>().FirstOrDefault(box => box.DropDownStyle == ComboBoxStyle.DropDown);
                    if (name == null)
                    {
                        dialog.Close();
                        continue;
                    }
                    // GetFullPath resolves the name against the test's temporary current folder.
                    name.Text = Path.GetFullPath(file);
                    Controls(dialog).OfType<Button>().First(button => button.Text == "Open").PerformClick();
                }
            };
            timer.Start();
            string status = PressFor("buttonRawToFIR_Click");
            // The timer is stopped once the handler returns, so it cannot act on later forms.
            timer.Stop();
            return status;
        }

        /// <summary>
        /// Walks the control tree depth-first, returning each child before its descendants, so
        /// controls nested in panels are found.
        /// </summary>
        static IEnumerable<Control> Controls(Control parent) => parent.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(Controls(child)));

        [Fact]
        public void EachStepSaysWhatIsMissing()
        {
            // Each handler checks its input before acting and reports what is missing. The code in
            // brackets comes from the device library.
            Assert.Equal("Capture Failed! - Device is not opened [261]", PressFor("buttonCapture_Click"));
            Assert.Equal("Fingerprint image is not captured", PressFor("buttonFIRtoRaw_Click"));
            Assert.Equal("Fingerprint image is not captured", PressFor("buttonRawToJpg_Click"));
            Assert.Equal("Raw data is null", PressFor("buttonRawToFIR_Click"));
            Press("buttonOpen_Click");
            Press("buttonCapture_Click");
            // After capture, no raw, BMP, JPEG or WSQ file has been loaded, so each conversion
            // names its missing input.
            Assert.Equal("Raw is NULL!!", PressFor("buttonRawToBmp_Click"));
            Assert.Equal("Bmp is NULL!!", PressFor("buttonBmpToRaw_Click"));
            Assert.Equal("Jpg is NULL!!", PressFor("buttonJpgToRaw_Click"));
            Assert.Equal("Wsq is NULL!!", PressFor("buttonWsqToRaw_Click"));
        }
    }
}
