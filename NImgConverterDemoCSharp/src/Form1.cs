/*
 * A Windows Forms demo that drives a fingerprint library through one form. It opens a device,
 * captures a fingerprint as a FIR, exports its raw image, and converts that raw image to and from
 * BMP, JPEG and WSQ, writing each result to a file. Form1_Load creates the library object and its
 * five interfaces, and every handler shares them along with the byte-array fields. Steps must run
 * in order: Capture sets m_biFIR, FIR to Raw sets m_rawData, and each "to Raw" button needs the
 * matching "Raw to" conversion from the same session. After each library call the handler checks
 * that interface's ErrorCode, and any nonzero value is shown in the status bar with its
 * description.
 */
namespace NImgConverterDemoCSharp
{
    using NBioBSPCOMLib;
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Each button gates on the fields filled by earlier steps, so a button pressed out of order
    /// only sets a status message and calls nothing in the library.
    /// </summary>
    public class Form1 : Form
    {
        /// <summary>
        /// FIR bytes from the last successful capture; null until then, and every conversion button
        /// but Raw to FIR refuses to run while it is null.
        /// </summary>
        private byte[] m_biFIR;
        /// <summary>
        /// Current raw image; set by FIR to Raw or by any successful "to Raw" conversion, and the
        /// only input to the "Raw to" conversions.
        /// </summary>
        private byte[] m_rawData;
        /// <summary>
        /// Encoded outputs of the last "Raw to" conversion for each format, each fed back by its
        /// matching "to Raw" button.
        /// </summary>
        private byte[] m_bmpData;
        private byte[] m_jpgData;
        private byte[] m_wsqData;
        /// <summary>
        /// The library object and its interfaces, all created in Form1_Load; they are null until
        /// Load runs.
        /// </summary>
        public NBioBSP objNBioBSP;
        public IDevice objDevice;
        public IExtraction objExtraction;
        public IMatching objMatching;
        public IFPData objFPData;
        public IFPImage objFPImage;
        private GroupBox groupBox1;
        private Button buttonOpen;
        private ComboBox comboDevice;
        private Label label1;
        private StatusBar StatusBar;
        private StatusBarPanel labStatus;
        private GroupBox groupBox2;
        private Button buttonCapture;
        private Button buttonFIRtoRaw;
        private Button buttonRawToBmp;
        private Button buttonBmpToRaw;
        private Button buttonRawToJpg;
        private Button buttonJpgToRaw;
        private Button buttonRawToWsq;
        private Button buttonWsqToRaw;
        private GroupBox groupBox3;
        private Label label2;
        private TrackBar trackBarJpgQuality;
        private Label labelJpgQuality;
        private Label labelWsqQuality;
        private Label label4;
        private TrackBar trackBarWsqQuality;
        private Button buttonRawToFIR;
        private System.ComponentModel.IContainer components = null;

        public Form1()
        {
            this.InitializeComponent();
        }

        private void buttonCapture_Click(object sender, EventArgs e)
        {
            // On success the captured FIR replaces m_biFIR; on failure the previous m_biFIR is
            // kept.
            this.objExtraction.WindowStyle = 1;
            this.objExtraction.Capture(1);
            if (this.objExtraction.ErrorCode != 0)
            {
                this.labStatus.Text = "Capture Failed! - " + this.objExtraction.ErrorDescription + " [" + this.objExtraction.ErrorCode + "]";
            }
            else
            {
                this.m_biFIR = (byte[])this.objExtraction.FIR;
                this.labStatus.Text = "Capture Function Success!";
            }
        }

        private void buttonFIRtoRaw_Click(object sender, EventArgs e)
        {
            if (this.m_biFIR == null)
            {
                this.labStatus.Text = "Fingerprint image is not captured";
            }
            else
            {
                // m_biFIR only gates this step and is not passed in, so what Export produces
                // depends on objFPImage's own state.
                this.objFPImage.Export();
                if (this.objFPImage.ErrorCode != 0)
                {
                    this.labStatus.Text = "Image Export Failed! - " + this.objFPImage.ErrorDescription + " [" + this.objFPImage.ErrorCode + "]";
                }
                else
                {
                    // No status text is set on success here; only the saved RawData.raw file shows
                    // the result.
                    this.m_rawData = (byte[])this.objFPImage.get_RawData(0, 0);
                    this.SaveImageFile("RawData.raw", this.m_rawData);
                }
            }
        }

        /// <summary>
        /// Turns m_rawData into a FIR, loads a second raw image from a user-chosen file into
        /// another FIR, and verifies the two against each other, reporting the match in a message
        /// box and the status bar.
        /// </summary>
        private void buttonRawToFIR_Click(object sender, EventArgs e)
        {
            if (this.m_rawData == null)
            {
                this.labStatus.Text = "Raw data is null";
            }
            else
            {
                byte[] capturedBIR = null;
                byte[] loadedBIR = null;
                // Both imports use objFPImage's current width and height, so the file chosen later
                // must hold an image of the same dimensions as m_rawData.
                this.objFPData.ImportImage(this.objFPImage.ImageWidth, this.objFPImage.ImageHeight, this.m_rawData);
                if (this.objFPData.ErrorCode != 0)
                {
                    this.labStatus.Text = "Image Export Failed! - " + this.objFPData.ErrorDescription + " [" + this.objFPData.ErrorCode + "]";
                }
                else
                {
                    // The FIR must be read out before the second ImportImage call on the same
                    // objFPData.
                    capturedBIR = (byte[])this.objFPData.FIR;
                    byte[] imageDataFromFile = this.GetImageDataFromFile();
                    // A cancelled dialog or an empty file name also takes this branch.
                    if (imageDataFromFile == null)
                    {
                        this.labStatus.Text = "file load Failed! - " + this.objFPImage.ErrorDescription + " [" + this.objFPImage.ErrorCode + "]";
                    }
                    else
                    {
                        this.objFPData.ImportImage(this.objFPImage.ImageWidth, this.objFPImage.ImageHeight, imageDataFromFile);
                        if (this.objFPData.ErrorCode != 0)
                        {
                            this.labStatus.Text = "Image Export Failed! - " + this.objFPData.ErrorDescription + " [" + this.objFPData.ErrorCode + "]";
                        }
                        else
                        {
                            loadedBIR = (byte[])this.objFPData.FIR;
                            this.objMatching.VerifyMatch(capturedBIR, loadedBIR);
                            if (this.objMatching.ErrorCode != 0)
                            {
                                this.labStatus.Text = "Verify Function Failed! - " + this.objMatching.ErrorDescription + " [" + this.objMatching.ErrorCode + "]";
                            }
                            else if (this.objMatching.MatchingResult == 1)
                            {
                                if (this.objMatching.ExistPayload == 1)
                                {
                                    MessageBox.Show("Verify Success! [" + this.objMatching.TextEncodePayload + "]", "BSP Test", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                }
                                else
                                {
                                    MessageBox.Show("Verify Success!", "BSP Test", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                }
                                this.labStatus.Text = "Verify Success!";
                            }
                            else
                            {
                                MessageBox.Show("Verify Failed!", "BSP Test", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                this.labStatus.Text = "Verify Failed!";
                            }
                        }
                    }
                }
            }
        }

        private void buttonRawToBmp_Click(object sender, EventArgs e)
        {
            if (this.m_biFIR == null)
            {
                this.labStatus.Text = "Fingerprint image is not captured";
            }
            else if (this.m_rawData == null)
            {
                this.labStatus.Text = "Raw is NULL!!";
            }
            else
            {
                // The old BMP is not kept: m_bmpData takes whatever the conversion returns, even
                // when ErrorCode is then nonzero.
                if (this.m_bmpData != null)
                {
                    this.m_bmpData = null;
                }
                this.m_bmpData = (byte[])this.objFPImage.ConvertRawToBmp(this.objFPImage.ImageWidth, this.objFPImage.ImageHeight, this.m_rawData);
                if (this.objFPImage.ErrorCode != 0)
                {
                    this.labStatus.Text = "ConvertRawToBmp Failed! - " + this.objFPImage.ErrorDescription + " [" + this.objFPImage.ErrorCode + "]";
                }
                else
                {
                    this.SaveImageFile("RawToBmpData.bmp", this.m_bmpData);
                    this.labStatus.Text = "Success to convert image : Raw to Bmp";
                }
            }
        }

        private void buttonRawToJpg_Click(object sender, EventArgs e)
        {
            if (this.m_biFIR == null)
            {
                this.labStatus.Text = "Fingerprint image is not captured";
            }
            else if (this.m_rawData == null)
            {
                this.labStatus.Text = "Raw is NULL!!";
            }
            else
            {
                if (this.m_jpgData != null)
                {
                    this.m_jpgData = null;
                }
                // The quality comes from the label text, which trackBarJpgQuality_Scroll keeps
                // equal to the trackbar value (1 to 100, or 70 after Load).
                int jpegQuality = Convert.ToInt32(this.labelJpgQuality.Text);
                this.m_jpgData = (byte[])this.objFPImage.ConvertRawToJpg(this.objFPImage.ImageWidth, this.objFPImage.ImageHeight, this.m_rawData, jpegQuality);
                if (this.objFPImage.ErrorCode != 0)
                {
                    this.labStatus.Text = "ConvertRawToJpg Failed! - " + this.objFPImage.ErrorDescription + " [" + this.objFPImage.ErrorCode + "]";
                }
                else
                {
                    this.SaveImageFile("RawToJpgData.Jpg", this.m_jpgData);
                    this.labStatus.Text = "Success to convert image : Raw To Jpg";
                }
            }
        }

        private void buttonRawToWsq_Click(object sender, EventArgs e)
        {
            if (this.m_biFIR == null)
            {
                this.labStatus.Text = "Fingerprint image is not captured";
            }
            else if (this.m_rawData == null)
            {
                this.labStatus.Text = "Raw is NULL!!";
            }
            else
            {
                if (this.m_wsqData != null)
                {
                    this.m_wsqData = null;
                }
                // The bit rate is parsed from the label, which holds the trackbar value divided by
                // 100, so 0.1 to 7.0. Both ToString and ToSingle use the current culture, so the
                // text parses back to the same number.
                float bitRate = Convert.ToSingle(this.labelWsqQuality.Text);
                this.m_wsqData = (byte[])this.objFPImage.ConvertRawToWsq(this.objFPImage.ImageWidth, this.objFPImage.ImageHeight, this.m_rawData, bitRate);
                if (this.objFPImage.ErrorCode != 0)
                {
                    this.labStatus.Text = "ConvertRawToWsq Failed! - " + this.objFPImage.ErrorDescription + " [" + this.objFPImage.ErrorCode + "]";
                }
                else
                {
                    this.SaveImageFile("RawToWsqData.wsq", this.m_wsqData);
                    this.labStatus.Text = "Success to convert image : Raw To Wsq";
                }
            }
        }

        private void buttonWsqToRaw_Click(object sender, EventArgs e)
        {
            if (this.m_biFIR == null)
            {
                this.labStatus.Text = "Fingerprint image is not captured";
            }
            else if (this.m_wsqData == null)
            {
                this.labStatus.Text = "Wsq is NULL!!";
            }
            else
            {
                // The previous raw image is kept so that a failed decode can restore it, leaving
                // m_rawData usable for later conversions.
                byte[] lastRawData = this.m_rawData;
                if (this.m_rawData != null)
                {
                    this.m_rawData = null;
                }
                // The encoded length is passed with the buffer; the decoded raw replaces m_rawData
                // and sets the basis for every later "Raw to" conversion.
                this.m_rawData = (byte[])this.objFPImage.ConvertWsqToRaw(this.m_wsqData.Length, this.m_wsqData);
                if (this.objFPImage.ErrorCode != 0)
                {
                    this.m_rawData = lastRawData;
                    this.labStatus.Text = "ConvertWsqToRaw Failed! - " + this.objFPImage.ErrorDescription + " [" + this.objFPImage.ErrorCode + "]";
                }
                else
                {
                    this.SaveImageFile("WsqToRawData.raw", this.m_rawData);
                    this.labStatus.Text = "Success to convert image : Wsq to Raw";
                }
            }
        }

        private void buttonBmpToRaw_Click(object sender, EventArgs e)
        {
            if (this.m_biFIR == null)
            {
                this.labStatus.Text = "Fingerprint image is not captured";
            }
            else if (this.m_bmpData == null)
            {
                this.labStatus.Text = "Bmp is NULL!!";
            }
            else
            {
                byte[] lastRawData = this.m_rawData;
                if (this.m_rawData != null)
                {
                    this.m_rawData = null;
                }
                // Same save-and-restore pattern as the WSQ decode: m_rawData only changes when
                // ConvertBmpToRaw reports ErrorCode 0.
                this.m_rawData = (byte[])this.objFPImage.ConvertBmpToRaw(this.m_bmpData.Length, this.m_bmpData);
                if (this.objFPImage.ErrorCode != 0)
                {
                    this.m_rawData = lastRawData;
                    this.labStatus.Text = "ConvertBmpToRaw Failed! - " + this.objFPImage.ErrorDescription + " [" + this.objFPImage.ErrorCode + "]";
                }
                else
                {
                    this.SaveImageFile("BmpToRawData.raw", this.m_rawData);
                    this.labStatus.Text = "Success to convert image : Bmp to Raw ";
                }
            }
        }

        private void buttonJpgToRaw_Click(object sender, EventArgs e)
        {
            if (this.m_biFIR == null)
            {
                this.labStatus.Text = "Fingerprint image is not captured";
            }
            else if (this.m_jpgData == null)
            {
                this.labStatus.Text = "Jpg is NULL!!";
            }
            else
            {
                byte[] lastRawData = this.m_rawData;
                if (this.m_rawData != null)
                {
                    this.m_rawData = null;
                }
                // Same pattern for JPEG, so a failed decode leaves the earlier raw image in place.
                this.m_rawData = (byte[])this.objFPImage.ConvertJpgToRaw(this.m_jpgData.Length, this.m_jpgData);
                if (this.objFPImage.ErrorCode != 0)
                {
                    this.m_rawData = lastRawData;
                    this.labStatus.Text = "ConvertJpgToRaw Failed! - " + this.objFPImage.ErrorDescription + " [" + this.objFPImage.ErrorCode + "]";
                }
                else
                {
                    this.SaveImageFile("JpgToRawData.raw", this.m_rawData);
                    this.labStatus.Text = "Success to convert image : Jpg to Raw";
                }
            }
        }

        /// <summary>
        /// Returns the whole chosen file as bytes, or null when the dialog is cancelled or the name
        /// is empty. For example, a 92,160-byte file gives a 92,160-byte buffer.
        /// </summary>
        private byte[] GetImageDataFromFile()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "RAW files (*.raw)|*.raw|All files (*.*)|*.*";
            if (openFileDialog.ShowDialog(this) != DialogResult.OK)
            {
                return null;
            }
            string fileName = openFileDialog.FileName;
            if (fileName == "")
            {
                return null;
            }
            System.IO.FileStream stream = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            System.IO.BinaryReader reader = new System.IO.BinaryReader(stream);
            // The length is cast to int, so the whole file is read in one buffer with no header
            // parsing.
            int imageSize = (int)stream.Length;
            byte[] buffer = new byte[imageSize];
            reader.Read(buffer, 0, imageSize);
            reader.Close();
            stream.Close();
            return buffer;
        }

        private void buttonOpen_Click(object sender, EventArgs e)
        {
            // 0xff is the ID used for the "Auto_Detect" entry at index 0.
            int deviceID = 0xff;
            if (this.comboDevice.SelectedIndex > 0)
            {
                // Combo indices are shifted by one because of the "Auto_Detect" item, so
                // SelectedIndex 2 maps to enumeration entry 1, whose name ID and instance are
                // combined into a device ID.
                deviceID = this.objDevice.get_MakeDeviceID(this.objDevice.get_EnumDeviceNameID(this.comboDevice.SelectedIndex - 1), this.objDevice.get_EnumDeviceInstance(this.comboDevice.SelectedIndex - 1));
            }
            else
            {
                deviceID = 0xff;
            }
            // Closing the opened device first lets Open be pressed again to switch to another
            // device.
            this.objDevice.Close(this.objDevice.OpenedDeviceID);
            this.objDevice.Open(deviceID);
            if (this.objDevice.ErrorCode == 0)
            {
                this.labStatus.Text = "Device Open Success!";
            }
            else
            {
                this.labStatus.Text = "Device Open Failed! - " + this.objDevice.ErrorDescription + " [" + this.objDevice.ErrorCode + "]";
            }
        }

        /// <summary>
        /// Must run before any button handler, since it creates every library interface the
        /// handlers use.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            this.objNBioBSP = new NBioBSP();
            this.objDevice = (IDevice)this.objNBioBSP.Device;
            this.objExtraction = (IExtraction)this.objNBioBSP.Extraction;
            this.objMatching = (IMatching)this.objNBioBSP.Matching;
            this.objFPData = (IFPData)this.objNBioBSP.FPData;
            this.objFPImage = (IFPImage)this.objNBioBSP.FPImage;
            this.objDevice.Enumerate();
            // The status bar shows the enumeration result whether or not it succeeded.
            this.labStatus.Text = this.objDevice.ErrorDescription + " [" + this.objDevice.ErrorCode + "] ";
            this.comboDevice.Items.Add("Auto_Detect");
            for (int index = 0; index < this.objDevice.EnumCount; index++)
            {
                // Each entry shows the device name and a two-digit instance, e.g. instance 3
                // becomes "(ID:03)", in enumeration order to match the offset used in
                // buttonOpen_Click.
                this.comboDevice.Items.Add(this.objDevice.get_EnumDeviceName(index) + " (ID:" + this.objDevice.get_EnumDeviceInstance(index).ToString("D2") + ")");
            }
            this.comboDevice.SelectedIndex = 0;
            // These defaults replace the trackbar values and label texts set in
            // InitializeComponent.
            this.trackBarJpgQuality.Value = 70;
            this.labelJpgQuality.Text = "70";
            float fWsqRate = 0.75f;
            // 0.75 × 100 gives trackbar value 75, so the label and trackbar agree until the first
            // scroll.
            this.trackBarWsqQuality.Value = (int)(fWsqRate * 100f);
            this.labelWsqQuality.Text = fWsqRate.ToString();
        }

        /// <summary>
        /// Writes the bytes to a path relative to the current working directory; FileMode.Create
        /// overwrites any earlier file of the same name on each run.
        /// </summary>
        private void SaveImageFile(string strFilePath, byte[] ImageData)
        {
            System.IO.FileStream stream = new System.IO.FileStream(strFilePath, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite);
            stream.Seek(0L, System.IO.SeekOrigin.Begin);
            stream.Write(ImageData, 0, ImageData.Length);
            stream.Close();
        }

        private void trackBarWsqQuality_Scroll(object sender, EventArgs e)
        {
            // Maps the integer trackbar range 10 to 700 onto a bit rate from 0.1 to 7.0, e.g. 250
            // becomes 2.5.
            float fWsqRate = this.trackBarWsqQuality.Value / 100f;
            this.labelWsqQuality.Text = fWsqRate.ToString();
        }

        private void trackBarJpgQuality_Scroll(object sender, EventArgs e)
        {
            // The label text is the only link between the trackbar and buttonRawToJpg_Click, which
            // parses it back.
            this.labelJpgQuality.Text = this.trackBarJpgQuality.Value.ToString();
        }

        /// <summary>
        /// Releases designer components; the library objects are not disposed here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the three group boxes and the status bar, and wires every Click, Scroll and
        /// Load handler; the label texts and trackbar values set here are overwritten by
        /// Form1_Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new GroupBox();
            this.buttonOpen = new Button();
            this.comboDevice = new ComboBox();
            this.label1 = new Label();
            this.StatusBar = new StatusBar();
            this.labStatus = new StatusBarPanel();
            this.groupBox2 = new GroupBox();
            this.buttonRawToFIR = new Button();
            this.buttonWsqToRaw = new Button();
            this.buttonRawToWsq = new Button();
            this.buttonJpgToRaw = new Button();
            this.buttonRawToJpg = new Button();
            this.buttonBmpToRaw = new Button();
            this.buttonRawToBmp = new Button();
            this.buttonFIRtoRaw = new Button();
            this.buttonCapture = new Button();
            this.groupBox3 = new GroupBox();
            this.labelWsqQuality = new Label();
            this.label4 = new Label();
            this.trackBarWsqQuality = new TrackBar();
            this.labelJpgQuality = new Label();
            this.label2 = new Label();
            this.trackBarJpgQuality = new TrackBar();
            this.groupBox1.SuspendLayout();
            this.labStatus.BeginInit();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.trackBarWsqQuality.BeginInit();
            this.trackBarJpgQuality.BeginInit();
            this.SuspendLayout();
            this.groupBox1.Controls.Add(this.buttonOpen);
            this.groupBox1.Controls.Add(this.comboDevice);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(10, 13);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(325, 83);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Initialize";
            this.buttonOpen.Location = new System.Drawing.Point(244, 36);
            this.buttonOpen.Name = "buttonOpen";
            this.buttonOpen.Size = new System.Drawing.Size(64, 25);
            this.buttonOpen.TabIndex = 2;
            this.buttonOpen.Text = "&Open";
            this.buttonOpen.UseVisualStyleBackColor = true;
            this.buttonOpen.Click += new EventHandler(this.buttonOpen_Click);
            this.comboDevice.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboDevice.FormattingEnabled = true;
            this.comboDevice.Location = new System.Drawing.Point(67, 38);
            this.comboDevice.Name = "comboDevice";
            this.comboDevice.Size = new System.Drawing.Size(173, 21);
            this.comboDevice.TabIndex = 1;
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(25, 38);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Device";
            this.StatusBar.Location = new System.Drawing.Point(0, 487);
            this.StatusBar.Name = "StatusBar";
            this.StatusBar.Panels.AddRange(new StatusBarPanel[] { this.labStatus });
            this.StatusBar.ShowPanels = true;
            this.StatusBar.Size = new System.Drawing.Size(346, 28);
            this.StatusBar.TabIndex = 1;
            this.labStatus.AutoSize = StatusBarPanelAutoSize.Spring;
            this.labStatus.Name = "labStatus";
            this.labStatus.Width = 329;
            this.groupBox2.Controls.Add(this.buttonRawToFIR);
            this.groupBox2.Controls.Add(this.buttonWsqToRaw);
            this.groupBox2.Controls.Add(this.buttonRawToWsq);
            this.groupBox2.Controls.Add(this.buttonJpgToRaw);
            this.groupBox2.Controls.Add(this.buttonRawToJpg);
            this.groupBox2.Controls.Add(this.buttonBmpToRaw);
            this.groupBox2.Controls.Add(this.buttonRawToBmp);
            this.groupBox2.Controls.Add(this.buttonFIRtoRaw);
            this.groupBox2.Controls.Add(this.buttonCapture);
            this.groupBox2.Location = new System.Drawing.Point(10, 115);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(325, 170);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Image Convert";
            this.buttonRawToFIR.Location = new System.Drawing.Point(211, 41);
            this.buttonRawToFIR.Name = "buttonRawToFIR";
            this.buttonRawToFIR.Size = new System.Drawing.Size(75, 23);
            this.buttonRawToFIR.TabIndex = 8;
            this.buttonRawToFIR.Text = "Raw to FIR";
            this.buttonRawToFIR.UseVisualStyleBackColor = true;
            this.buttonRawToFIR.Click += new EventHandler(this.buttonRawToFIR_Click);
            this.buttonWsqToRaw.Location = new System.Drawing.Point(211, 129);
            this.buttonWsqToRaw.Name = "buttonWsqToRaw";
            this.buttonWsqToRaw.Size = new System.Drawing.Size(75, 23);
            this.buttonWsqToRaw.TabIndex = 7;
            this.buttonWsqToRaw.Text = "Wsq to Raw ";
            this.buttonWsqToRaw.UseVisualStyleBackColor = true;
            this.buttonWsqToRaw.Click += new EventHandler(this.buttonWsqToRaw_Click);
            this.buttonRawToWsq.Location = new System.Drawing.Point(109, 129);
            this.buttonRawToWsq.Name = "buttonRawToWsq";
            this.buttonRawToWsq.Size = new System.Drawing.Size(75, 23);
            this.buttonRawToWsq.TabIndex = 6;
            this.buttonRawToWsq.Text = "Raw to Wsq";
            this.buttonRawToWsq.UseVisualStyleBackColor = true;
            this.buttonRawToWsq.Click += new EventHandler(this.buttonRawToWsq_Click);
            this.buttonJpgToRaw.Location = new System.Drawing.Point(211, 100);
            this.buttonJpgToRaw.Name = "buttonJpgToRaw";
            this.buttonJpgToRaw.Size = new System.Drawing.Size(75, 23);
            this.buttonJpgToRaw.TabIndex = 5;
            this.buttonJpgToRaw.Text = "Jpg to Raw ";
            this.buttonJpgToRaw.UseVisualStyleBackColor = true;
            this.buttonJpgToRaw.Click += new EventHandler(this.buttonJpgToRaw_Click);
            this.buttonRawToJpg.Location = new System.Drawing.Point(109, 100);
            this.buttonRawToJpg.Name = "buttonRawToJpg";
            this.buttonRawToJpg.Size = new System.Drawing.Size(75, 23);
            this.buttonRawToJpg.TabIndex = 4;
            this.buttonRawToJpg.Text = "Raw to Jpg";
            this.buttonRawToJpg.UseVisualStyleBackColor = true;
            this.buttonRawToJpg.Click += new EventHandler(this.buttonRawToJpg_Click);
            this.buttonBmpToRaw.Location = new System.Drawing.Point(211, 70);
            this.buttonBmpToRaw.Name = "buttonBmpToRaw";
            this.buttonBmpToRaw.Size = new System.Drawing.Size(75, 23);
            this.buttonBmpToRaw.TabIndex = 3;
            this.buttonBmpToRaw.Text = "Bmp to Raw ";
            this.buttonBmpToRaw.UseVisualStyleBackColor = true;
            this.buttonBmpToRaw.Click += new EventHandler(this.buttonBmpToRaw_Click);
            this.buttonRawToBmp.Location = new System.Drawing.Point(109, 70);
            this.buttonRawToBmp.Name = "buttonRawToBmp";
            this.buttonRawToBmp.Size = new System.Drawing.Size(75, 23);
            this.buttonRawToBmp.TabIndex = 2;
            this.buttonRawToBmp.Text = "Raw to Bmp";
            this.buttonRawToBmp.UseVisualStyleBackColor = true;
            this.buttonRawToBmp.Click += new EventHandler(this.buttonRawToBmp_Click);
            this.buttonFIRtoRaw.Location = new System.Drawing.Point(109, 41);
            this.buttonFIRtoRaw.Name = "buttonFIRtoRaw";
            this.buttonFIRtoRaw.Size = new System.Drawing.Size(75, 23);
            this.buttonFIRtoRaw.TabIndex = 1;
            this.buttonFIRtoRaw.Text = "FIR to Raw";
            this.buttonFIRtoRaw.UseVisualStyleBackColor = true;
            this.buttonFIRtoRaw.Click += new EventHandler(this.buttonFIRtoRaw_Click);
            this.buttonCapture.Location = new System.Drawing.Point(21, 41);
            this.buttonCapture.Name = "buttonCapture";
            this.buttonCapture.Size = new System.Drawing.Size(71, 23);
            this.buttonCapture.TabIndex = 0;
            this.buttonCapture.Text = "Capture";
            this.buttonCapture.UseVisualStyleBackColor = true;
            this.buttonCapture.Click += new EventHandler(this.buttonCapture_Click);
            this.groupBox3.Controls.Add(this.labelWsqQuality);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.trackBarWsqQuality);
            this.groupBox3.Controls.Add(this.labelJpgQuality);
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Controls.Add(this.trackBarJpgQuality);
            this.groupBox3.Location = new System.Drawing.Point(10, 291);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(325, 155);
            this.groupBox3.TabIndex = 8;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Image Quality";
            this.labelWsqQuality.AutoSize = true;
            this.labelWsqQuality.Location = new System.Drawing.Point(284, 73);
            this.labelWsqQuality.Name = "labelWsqQuality";
            this.labelWsqQuality.Size = new System.Drawing.Size(22, 13);
            this.labelWsqQuality.TabIndex = 5;
            this.labelWsqQuality.Text = "7.0";
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(18, 74);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(35, 13);
            this.label4.TabIndex = 4;
            this.label4.Text = "Wsq :";
            this.trackBarWsqQuality.Location = new System.Drawing.Point(57, 68);
            this.trackBarWsqQuality.Maximum = 700;
            this.trackBarWsqQuality.Minimum = 10;
            this.trackBarWsqQuality.Name = "trackBarWsqQuality";
            this.trackBarWsqQuality.Size = new System.Drawing.Size(219, 45);
            this.trackBarWsqQuality.TabIndex = 3;
            this.trackBarWsqQuality.TickStyle = TickStyle.None;
            this.trackBarWsqQuality.Value = 10;
            this.trackBarWsqQuality.Scroll += new EventHandler(this.trackBarWsqQuality_Scroll);
            this.labelJpgQuality.AutoSize = true;
            this.labelJpgQuality.Location = new System.Drawing.Point(284, 40);
            this.labelJpgQuality.Name = "labelJpgQuality";
            this.labelJpgQuality.Size = new System.Drawing.Size(25, 13);
            this.labelJpgQuality.TabIndex = 2;
            this.labelJpgQuality.Text = "100";
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(18, 41);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(36, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Jpeg :";
            this.trackBarJpgQuality.Location = new System.Drawing.Point(57, 36);
            this.trackBarJpgQuality.Maximum = 100;
            this.trackBarJpgQuality.Minimum = 1;
            this.trackBarJpgQuality.Name = "trackBarJpgQuality";
            this.trackBarJpgQuality.Size = new System.Drawing.Size(219, 45);
            this.trackBarJpgQuality.TabIndex = 0;
            this.trackBarJpgQuality.TickStyle = TickStyle.None;
            this.trackBarJpgQuality.Value = 1;
            this.trackBarJpgQuality.Scroll += new EventHandler(this.trackBarJpgQuality_Scroll);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(346, 515);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.StatusBar);
            this.Controls.Add(this.groupBox1);
            this.Name = "Form1";
            this.Text = "NImgConverterDemo";
            this.Load += new EventHandler(this.Form1_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.labStatus.EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.trackBarWsqQuality.EndInit();
            this.trackBarJpgQuality.EndInit();
            this.ResumeLayout(false);
        }
    }
}
