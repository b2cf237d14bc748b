namespace Argos_3D_P100_Visualizer
{
    partial class Argos3dP100VisualizerForm
    {
        System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Argos3dP100VisualizerForm));
            this.pbChannel1Image = new System.Windows.Forms.PictureBox();
            this.pbChannel2Image = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tbTint = new System.Windows.Forms.TextBox();
            this.bttnTintSet = new System.Windows.Forms.Button();
            this.bttnTintGet = new System.Windows.Forms.Button();
            this.groupTint = new System.Windows.Forms.GroupBox();
            this.timerTintColor = new System.Windows.Forms.Timer(this.components);
            this.groupFrameRate = new System.Windows.Forms.GroupBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.tbPhaseTime = new System.Windows.Forms.TextBox();
            this.bttnPhaseTimeGet = new System.Windows.Forms.Button();
            this.bttnFrameRateSet = new System.Windows.Forms.Button();
            this.tbFrameRate = new System.Windows.Forms.TextBox();
            this.bttnPhaseTimeSet = new System.Windows.Forms.Button();
            this.timerFrameRateColor = new System.Windows.Forms.Timer(this.components);
            this.groupDataInterface = new System.Windows.Forms.GroupBox();
            this.lbConnectionState = new System.Windows.Forms.Label();
            this.bttnConnectionToggle = new System.Windows.Forms.Button();
            this.groupCustomReg = new System.Windows.Forms.GroupBox();
            this.label8 = new System.Windows.Forms.Label();
            this.tbCustomRegAddr = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.bttnCustomRegGet = new System.Windows.Forms.Button();
            this.tbCustomRegValue = new System.Windows.Forms.TextBox();
            this.bttnCustomRegSet = new System.Windows.Forms.Button();
            this.timerCustomRegColor = new System.Windows.Forms.Timer(this.components);
            this.lblFrameCounter = new System.Windows.Forms.Label();
            this.timerFrameRate = new System.Windows.Forms.Timer(this.components);
            this.groupImgPrefs = new System.Windows.Forms.GroupBox();
            this.label11 = new System.Windows.Forms.Label();
            this.cbImageZoom = new System.Windows.Forms.CheckBox();
            this.tbChannel2RangeMax = new System.Windows.Forms.TextBox();
            this.tbChannel2RangeMin = new System.Windows.Forms.TextBox();
            this.lbChannel2Name = new System.Windows.Forms.Label();
            this.tbChannel1RangeMax = new System.Windows.Forms.TextBox();
            this.tbChannel1RangeMin = new System.Windows.Forms.TextBox();
            this.lbChannel1Name = new System.Windows.Forms.Label();
            this.txtStatsFrameCount = new System.Windows.Forms.TextBox();
            this.lbCurrValCh2 = new System.Windows.Forms.Label();
            this.lbAvgCh2 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lbStatisticsPos = new System.Windows.Forms.Label();
            this.lbCurrValCh1Label = new System.Windows.Forms.Label();
            this.lbAvgCh1 = new System.Windows.Forms.Label();
            this.timerConnectionTogglePmdSdk = new System.Windows.Forms.Timer(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.lbSrcProcCmdResult = new System.Windows.Forms.Label();
            this.txtSrcProcCmd = new System.Windows.Forms.TextBox();
            this.bttnProcCmd = new System.Windows.Forms.Button();
            this.bttnSrcCmd = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lblStatisticsQueueCount = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.lbCurrValCh2Label = new System.Windows.Forms.Label();
            this.lbStddevCh1 = new System.Windows.Forms.Label();
            this.lbStddevCh2 = new System.Windows.Forms.Label();
            this.lbCurrValCh1 = new System.Windows.Forms.Label();
            this.lblFramerateRecv = new System.Windows.Forms.Label();
            this.lblFramerateDrawn = new System.Windows.Forms.Label();
            this.lblTemperature = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pbChannel1Image)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbChannel2Image)).BeginInit();
            this.groupTint.SuspendLayout();
            this.groupFrameRate.SuspendLayout();
            this.groupDataInterface.SuspendLayout();
            this.groupCustomReg.SuspendLayout();
            this.groupImgPrefs.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // pbChannel1Image
            // 
            this.pbChannel1Image.Location = new System.Drawing.Point(111, 5);
            this.pbChannel1Image.Margin = new System.Windows.Forms.Padding(0);
            this.pbChannel1Image.Name = "pbChannel1Image";
            this.pbChannel1Image.Size = new System.Drawing.Size(329, 173);
            this.pbChannel1Image.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbChannel1Image.TabIndex = 0;
            this.pbChannel1Image.TabStop = false;
            this.pbChannel1Image.MouseLeave += new System.EventHandler(this.pbChannel1Image_MouseLeave);
            this.pbChannel1Image.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pbChannel1Image_MouseMove);
            // 
            // pbChannel2Image
            // 
            this.pbChannel2Image.Location = new System.Drawing.Point(690, 5);
            this.pbChannel2Image.Margin = new System.Windows.Forms.Padding(0);
            this.pbChannel2Image.Name = "pbChannel2Image";
            this.pbChannel2Image.Size = new System.Drawing.Size(143, 191);
            this.pbChannel2Image.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbChannel2Image.TabIndex = 1;
            this.pbChannel2Image.TabStop = false;
            this.pbChannel2Image.MouseLeave += new System.EventHandler(this.pbChannel1Image_MouseLeave);
            this.pbChannel2Image.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pbChannel1Image_MouseMove);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 25);
            this.label1.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(136, 18);
            this.label1.TabIndex = 2;
            this.label1.Text = "Integration time [µs]";
            // 
            // tbTint
            // 
            this.tbTint.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.tbTint.Location = new System.Drawing.Point(160, 22);
            this.tbTint.Margin = new System.Windows.Forms.Padding(6, 2, 6, 2);
            this.tbTint.Name = "tbTint";
            this.tbTint.Size = new System.Drawing.Size(81, 24);
            this.tbTint.TabIndex = 3;
            this.tbTint.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // bttnTintSet
            // 
            this.bttnTintSet.Location = new System.Drawing.Point(250, 19);
            this.bttnTintSet.Margin = new System.Windows.Forms.Padding(6, 2, 6, 2);
            this.bttnTintSet.Name = "bttnTintSet";
            this.bttnTintSet.Size = new System.Drawing.Size(45, 30);
            this.bttnTintSet.TabIndex = 4;
            this.bttnTintSet.Text = "Set";
            this.bttnTintSet.UseVisualStyleBackColor = true;
            this.bttnTintSet.Click += new System.EventHandler(this.bttnTintSet_Click);
            // 
            // bttnTintGet
            // 
            this.bttnTintGet.Location = new System.Drawing.Point(301, 19);
            this.bttnTintGet.Margin = new System.Windows.Forms.Padding(6, 2, 6, 2);
            this.bttnTintGet.Name = "bttnTintGet";
            this.bttnTintGet.Size = new System.Drawing.Size(45, 30);
            this.bttnTintGet.TabIndex = 5;
            this.bttnTintGet.Text = "Get";
            this.bttnTintGet.UseVisualStyleBackColor = true;
            this.bttnTintGet.Click += new System.EventHandler(this.bttnTintGet_Click);
            // 
            // groupTint
            // 
            this.groupTint.Controls.Add(this.label1);
            this.groupTint.Controls.Add(this.bttnTintGet);
            this.groupTint.Controls.Add(this.tbTint);
            this.groupTint.Controls.Add(this.bttnTintSet);
            this.groupTint.Location = new System.Drawing.Point(645, 83);
            this.groupTint.Margin = new System.Windows.Forms.Padding(6, 2, 6, 2);
            this.groupTint.Name = "groupTint";
            this.groupTint.Padding = new System.Windows.Forms.Padding(6, 2, 6, 2);
            this.groupTint.Size = new System.Drawing.Size(354, 60);
            this.groupTint.TabIndex = 6;
            this.groupTint.TabStop = false;
            // 
            // timerTintColor
            // 
            this.timerTintColor.Interval = 1000;
            this.timerTintColor.Tick += new System.EventHandler(this.timerTintColor_Tick);
            // 
            // groupFrameRate
            // 
            this.groupFrameRate.Controls.Add(this.label12);
            this.groupFrameRate.Controls.Add(this.label4);
            this.groupFrameRate.Controls.Add(this.tbPhaseTime);
            this.groupFrameRate.Controls.Add(this.bttnPhaseTimeGet);
            this.groupFrameRate.Controls.Add(this.bttnFrameRateSet);
            this.groupFrameRate.Controls.Add(this.tbFrameRate);
            this.groupFrameRate.Controls.Add(this.bttnPhaseTimeSet);
            this.groupFrameRate.Location = new System.Drawing.Point(645, 139);
            this.groupFrameRate.Margin = new System.Windows.Forms.Padding(6, 2, 6, 2);
            this.groupFrameRate.Name = "groupFrameRate";
            this.groupFrameRate.Padding = new System.Windows.Forms.Padding(6, 2, 6, 2);
            this.groupFrameRate.Size = new System.Drawing.Size(354, 82);
            this.groupFrameRate.TabIndex = 7;
            this.groupFrameRate.TabStop = false;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(12, 19);
            this.label12.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(111, 18);
            this.label12.TabIndex = 2;
            this.label12.Text = "Frame rate [Hz]";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 53);
            this.label4.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(110, 18);
            this.label4.TabIndex = 2;
            this.label4.Text = "Phase time [µs]";
            // 
            // tbPhaseTime
            // 
            this.tbPhaseTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.tbPhaseTime.Location = new System.Drawing.Point(160, 50);
            this.tbPhaseTime.Margin = new System.Windows.Forms.Padding(6, 2, 6, 2);
            this.tbPhaseTime.Name = "tbPhaseTime";
            this.tbPhaseTime.Size = new System.Drawing.Size(81, 24);
            this.tbPhaseTime.TabIndex = 3;
            this.tbPhaseTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // bttnPhaseTimeGet
            // 
            this.bttnPhaseTimeGet.Location = new System.Drawing.Point(301, 29);
            this.bttnPhaseTimeGet.Margin = new System.Windows.Forms.Padding(6, 2, 6, 2);
            this.bttnPhaseTimeGet.Name = "bttnPhaseTimeGet";
            this.bttnPhaseTimeGet.Size = new System.Drawing.Size(45, 30);
            this.bttnPhaseTimeGet.TabIndex = 5;
            this.bttnPhaseTimeGet.Text = "Get";
            this.bttnPhaseTimeGet.UseVisualStyleBackColor = true;
            this.bttnPhaseTimeGet.Click += new System.EventHandler(this.bttnFrameRateGet_Click);
            // 
            // bttnFrameRateSet
            // 
            this.bttnFrameRateSet.Location = new System.Drawing.Point(250, 13);
            this.bttnFrameRateSet.Margin = new System.Windows.Forms.Padding(6, 2, 6, 2);
            this.bttnFrameRateSet.Name = "bttnFrameRateSet";
            this.bttnFrameRateSet.Size = new System.Drawing.Size(45, 30);
            this.bttnFrameRateSet.TabIndex = 4;
            this.bttnFrameRateSet.Text = "Set";
            this.bttnFrameRateSet.UseVisualStyleBackColor = true;
            this.bttnFrameRateSet.Click += new System.EventHandler(this.bttnFrameRateSet_Click);
            // 
            // tbFrameRate
            // 
            this.tbFrameRate.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.tbFrameRate.Location = new System.Drawing.Point(160, 17);
            this.tbFrameRate.Margin = new System.Windows.Forms.Padding(6, 2, 6, 2);
            this.tbFrameRate.Name = "tbFrameRate";
            this.tbFrameRate.Size = new System.Drawing.Size(81, 24);
            this.tbFrameRate.TabIndex = 3;
            this.tbFrameRate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // bttnPhaseTimeSet
            // 
            this.bttnPhaseTimeSet.Location = new System.Drawing.Point(250, 46);
            this.bttnPhaseTimeSet.Margin = new System.Windows.Forms.Padding(6, 2, 6, 2);
            this.bttnPhaseTimeSet.Name = "bttnPhaseTimeSet";
            this.bttnPhaseTimeSet.Size = new System.Drawing.Size(45, 30);
            this.bttnPhaseTimeSet.TabIndex = 4;
            this.bttnPhaseTimeSet.Text = "Set";
            this.bttnPhaseTimeSet.UseVisualStyleBackColor = true;
            this.bttnPhaseTimeSet.Click += new System.EventHandler(this.bttnPhaseTimeSet_Click);
            // 
            // timerFrameRateColor
            // 
            this.timerFrameRateColor.Interval = 1000;
            this.timerFrameRateColor.Tick += new System.EventHandler(this.timerFrameRateColor_Tick);
            // 
            // groupDataInterface
            // 
            this.groupDataInterface.Controls.Add(this.lbConnectionState);
            this.groupDataInterface.Controls.Add(this.bttnConnectionToggle);
            this.groupDataInterface.Location = new System.Drawing.Point(7, 9);
            this.groupDataInterface.Margin = new System.Windows.Forms.Padding(6, 2, 6, 2);
            this.groupDataInterface.Name = "groupDataInterface";
            this.groupDataInterface.Padding = new System.Windows.Forms.Padding(6, 2, 6, 2);
            this.groupDataInterface.Size = new System.Drawing.Size(630, 62);
            this.groupDataInterface.TabIndex = 8;
            this.groupDataInterface.TabStop = false;
            this.groupDataInterface.Text = "Connection";
            // 
            // lbConnectionState
            // 
            this.lbConnectionState.AutoSize = true;
            this.lbConnectionState.Location = new System.Drawing.Point(141, 29);
            this.lbConnectionState.Name = "lbConnectionState";
            this.lbConnectionState.Size = new System.Drawing.Size(135, 18);
            this.lbConnectionState.TabIndex = 5;
            this.lbConnectionState.Text = "<connection state>";
            // 
            // bttnConnectionToggle
            // 
            this.bttnConnectionToggle.Location = new System.Drawing.Point(10, 23);
            this.bttnConnectionToggle.Margin = new System.Windows.Forms.Padding(4);
            this.bttnConnectionToggle.Name = "bttnConnectionToggle";
            this.bttnConnectionToggle.Size = new System.Drawing.Size(124, 31);
            this.bttnConnectionToggle.TabIndex = 4;
            this.bttnConnectionToggle.Text = "Disconnect";
            this.bttnConnectionToggle.UseVisualStyleBackColor = true;
            this.bttnConnectionToggle.Click += new System.EventHandler(this.bttnConnectionToggle_Click);
            // 
            // groupCustomReg
            // 
            this.groupCustomReg.Controls.Add(this.label8);
            this.groupCustomReg.Controls.Add(this.tbCustomRegAddr);
            this.groupCustomReg.Controls.Add(this.label7);
            this.groupCustomReg.Controls.Add(this.bttnCustomRegGet);
            this.groupCustomReg.Controls.Add(this.tbCustomRegValue);
            this.groupCustomReg.Controls.Add(this.bttnCustomRegSet);
            this.groupCustomReg.Location = new System.Drawing.Point(645, 217);
            this.groupCustomReg.Margin = new System.Windows.Forms.Padding(6, 2, 6, 2);
            this.groupCustomReg.Name = "groupCustomReg";
            this.groupCustomReg.Padding = new System.Windows.Forms.Padding(6, 2, 6, 2);
            this.groupCustomReg.Size = new System.Drawing.Size(354, 81);
            this.groupCustomReg.TabIndex = 9;
            this.groupCustomReg.TabStop = false;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(12, 51);
            this.label8.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(82, 18);
            this.label8.TabIndex = 7;
            this.label8.Text = "Value (dec)";
            // 
            // tbCustomRegAddr
            // 
            this.tbCustomRegAddr.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.tbCustomRegAddr.Location = new System.Drawing.Point(160, 19);
            this.tbCustomRegAddr.Margin = new System.Windows.Forms.Padding(6, 2, 6, 2);
            this.tbCustomRegAddr.Name = "tbCustomRegAddr";
            this.tbCustomRegAddr.Size = new System.Drawing.Size(81, 24);
            this.tbCustomRegAddr.TabIndex = 6;
            this.tbCustomRegAddr.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbCustomRegAddr.TextChanged += new System.EventHandler(this.tbCustomRegAddr_TextChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(12, 22);
            this.label7.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(105, 18);
            this.label7.TabIndex = 2;
            this.label7.Text = "Reg addr (hex)";
            // 
            // bttnCustomRegGet
            // 
            this.bttnCustomRegGet.Location = new System.Drawing.Point(301, 29);
            this.bttnCustomRegGet.Margin = new System.Windows.Forms.Padding(6, 2, 6, 2);
            this.bttnCustomRegGet.Name = "bttnCustomRegGet";
            this.bttnCustomRegGet.Size = new System.Drawing.Size(45, 30);
            this.bttnCustomRegGet.TabIndex = 5;
            this.bttnCustomRegGet.Text = "Get";
            this.bttnCustomRegGet.UseVisualStyleBackColor = true;
            this.bttnCustomRegGet.Click += new System.EventHandler(this.bttnCustomRegGet_Click);
            // 
            // tbCustomRegValue
            // 
            this.tbCustomRegValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F);
            this.tbCustomRegValue.Location = new System.Drawing.Point(160, 48);
            this.tbCustomRegValue.Margin = new System.Windows.Forms.Padding(6, 2, 6, 2);
            this.tbCustomRegValue.Name = "tbCustomRegValue";
            this.tbCustomRegValue.Size = new System.Drawing.Size(81, 24);
            this.tbCustomRegValue.TabIndex = 3;
            this.tbCustomRegValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // bttnCustomRegSet
            // 
            this.bttnCustomRegSet.Location = new System.Drawing.Point(250, 29);
            this.bttnCustomRegSet.Margin = new System.Windows.Forms.Padding(6, 2, 6, 2);
            this.bttnCustomRegSet.Name = "bttnCustomRegSet";
            this.bttnCustomRegSet.Size = new System.Drawing.Size(45, 30);
            this.bttnCustomRegSet.TabIndex = 4;
            this.bttnCustomRegSet.Text = "Set";
            this.bttnCustomRegSet.UseVisualStyleBackColor = true;
            this.bttnCustomRegSet.Click += new System.EventHandler(this.bttnCustomRegSet_Click);
            // 
            // timerCustomRegColor
            // 
            this.timerCustomRegColor.Interval = 1000;
            this.timerCustomRegColor.Tick += new System.EventHandler(this.timerCustomRegColor_Tick);
            // 
            // lblFrameCounter
            // 
            this.lblFrameCounter.Font = new System.Drawing.Font("HelveticaNeueLT Std", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFrameCounter.Location = new System.Drawing.Point(899, 20);
            this.lblFrameCounter.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblFrameCounter.Name = "lblFrameCounter";
            this.lblFrameCounter.Size = new System.Drawing.Size(92, 18);
            this.lblFrameCounter.TabIndex = 10;
            this.lblFrameCounter.Text = "0";
            this.lblFrameCounter.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // timerFrameRate
            // 
            this.timerFrameRate.Interval = 1000;
            this.timerFrameRate.Tick += new System.EventHandler(this.timerFrameRate_Tick);
            // 
            // groupImgPrefs
            // 
            this.groupImgPrefs.Controls.Add(this.label11);
            this.groupImgPrefs.Controls.Add(this.cbImageZoom);
            this.groupImgPrefs.Controls.Add(this.tbChannel2RangeMax);
            this.groupImgPrefs.Controls.Add(this.tbChannel2RangeMin);
            this.groupImgPrefs.Controls.Add(this.lbChannel2Name);
            this.groupImgPrefs.Controls.Add(this.tbChannel1RangeMax);
            this.groupImgPrefs.Controls.Add(this.tbChannel1RangeMin);
            this.groupImgPrefs.Controls.Add(this.lbChannel1Name);
            this.groupImgPrefs.Location = new System.Drawing.Point(7, 163);
            this.groupImgPrefs.Margin = new System.Windows.Forms.Padding(4);
            this.groupImgPrefs.Name = "groupImgPrefs";
            this.groupImgPrefs.Padding = new System.Windows.Forms.Padding(4);
            this.groupImgPrefs.Size = new System.Drawing.Size(221, 135);
            this.groupImgPrefs.TabIndex = 11;
            this.groupImgPrefs.TabStop = false;
            this.groupImgPrefs.Text = "Image display";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(10, 20);
            this.label11.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(159, 18);
            this.label11.TabIndex = 7;
            this.label11.Text = "Data range (min - max)";
            // 
            // cbImageZoom
            // 
            this.cbImageZoom.AutoSize = true;
            this.cbImageZoom.Location = new System.Drawing.Point(12, 110);
            this.cbImageZoom.Margin = new System.Windows.Forms.Padding(4);
            this.cbImageZoom.Name = "cbImageZoom";
            this.cbImageZoom.Size = new System.Drawing.Size(147, 22);
            this.cbImageZoom.TabIndex = 6;
            this.cbImageZoom.Text = "Show original size";
            this.cbImageZoom.UseVisualStyleBackColor = true;
            this.cbImageZoom.CheckedChanged += new System.EventHandler(this.cbImageZoom_CheckedChanged);
            // 
            // tbChannel2RangeMax
            // 
            this.tbChannel2RangeMax.Location = new System.Drawing.Point(163, 77);
            this.tbChannel2RangeMax.Margin = new System.Windows.Forms.Padding(4);
            this.tbChannel2RangeMax.Name = "tbChannel2RangeMax";
            this.tbChannel2RangeMax.Size = new System.Drawing.Size(53, 24);
            this.tbChannel2RangeMax.TabIndex = 5;
            this.tbChannel2RangeMax.Text = "2500";
            this.tbChannel2RangeMax.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbChannel2RangeMax.TextChanged += new System.EventHandler(this.tbChannel2RangeMax_TextChanged);
            // 
            // tbChannel2RangeMin
            // 
            this.tbChannel2RangeMin.Location = new System.Drawing.Point(109, 77);
            this.tbChannel2RangeMin.Margin = new System.Windows.Forms.Padding(4);
            this.tbChannel2RangeMin.Name = "tbChannel2RangeMin";
            this.tbChannel2RangeMin.Size = new System.Drawing.Size(50, 24);
            this.tbChannel2RangeMin.TabIndex = 4;
            this.tbChannel2RangeMin.Text = "0";
            this.tbChannel2RangeMin.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbChannel2RangeMin.TextChanged += new System.EventHandler(this.tbChannel2RangeMin_TextChanged);
            // 
            // lbChannel2Name
            // 
            this.lbChannel2Name.AutoSize = true;
            this.lbChannel2Name.Location = new System.Drawing.Point(10, 82);
            this.lbChannel2Name.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbChannel2Name.Name = "lbChannel2Name";
            this.lbChannel2Name.Size = new System.Drawing.Size(38, 18);
            this.lbChannel2Name.TabIndex = 3;
            this.lbChannel2Name.Text = "Amp";
            // 
            // tbChannel1RangeMax
            // 
            this.tbChannel1RangeMax.Location = new System.Drawing.Point(163, 46);
            this.tbChannel1RangeMax.Margin = new System.Windows.Forms.Padding(4);
            this.tbChannel1RangeMax.Name = "tbChannel1RangeMax";
            this.tbChannel1RangeMax.Size = new System.Drawing.Size(53, 24);
            this.tbChannel1RangeMax.TabIndex = 2;
            this.tbChannel1RangeMax.Text = "3500";
            this.tbChannel1RangeMax.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbChannel1RangeMax.TextChanged += new System.EventHandler(this.tbChannel1RangeMax_TextChanged);
            // 
            // tbChannel1RangeMin
            // 
            this.tbChannel1RangeMin.Location = new System.Drawing.Point(109, 46);
            this.tbChannel1RangeMin.Margin = new System.Windows.Forms.Padding(4);
            this.tbChannel1RangeMin.Name = "tbChannel1RangeMin";
            this.tbChannel1RangeMin.Size = new System.Drawing.Size(50, 24);
            this.tbChannel1RangeMin.TabIndex = 1;
            this.tbChannel1RangeMin.Text = "0";
            this.tbChannel1RangeMin.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbChannel1RangeMin.TextChanged += new System.EventHandler(this.tbChannel1RangeMin_TextChanged);
            // 
            // lbChannel1Name
            // 
            this.lbChannel1Name.AutoSize = true;
            this.lbChannel1Name.Location = new System.Drawing.Point(10, 50);
            this.lbChannel1Name.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbChannel1Name.Name = "lbChannel1Name";
            this.lbChannel1Name.Size = new System.Drawing.Size(72, 18);
            this.lbChannel1Name.TabIndex = 0;
            this.lbChannel1Name.Text = "Dist [mm]";
            // 
            // txtStatsFrameCount
            // 
            this.txtStatsFrameCount.Location = new System.Drawing.Point(47, 29);
            this.txtStatsFrameCount.Name = "txtStatsFrameCount";
            this.txtStatsFrameCount.Size = new System.Drawing.Size(39, 24);
            this.txtStatsFrameCount.TabIndex = 9;
            this.txtStatsFrameCount.Text = "10";
            this.txtStatsFrameCount.TextChanged += new System.EventHandler(this.txtStatsFrameCount_TextChanged);
            // 
            // lbCurrValCh2
            // 
            this.lbCurrValCh2.Location = new System.Drawing.Point(71, 97);
            this.lbCurrValCh2.Name = "lbCurrValCh2";
            this.lbCurrValCh2.Size = new System.Drawing.Size(83, 18);
            this.lbCurrValCh2.TabIndex = 8;
            this.lbCurrValCh2.Text = "n.a.";
            this.lbCurrValCh2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbAvgCh2
            // 
            this.lbAvgCh2.Location = new System.Drawing.Point(214, 97);
            this.lbAvgCh2.Name = "lbAvgCh2";
            this.lbAvgCh2.Size = new System.Drawing.Size(56, 18);
            this.lbAvgCh2.TabIndex = 8;
            this.lbAvgCh2.Text = "n.a.";
            this.lbAvgCh2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(92, 32);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(78, 18);
            this.label5.TabIndex = 8;
            this.label5.Text = "frames, at:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(7, 32);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(37, 18);
            this.label2.TabIndex = 8;
            this.label2.Text = "over";
            // 
            // lbStatisticsPos
            // 
            this.lbStatisticsPos.AutoSize = true;
            this.lbStatisticsPos.Location = new System.Drawing.Point(172, 32);
            this.lbStatisticsPos.Name = "lbStatisticsPos";
            this.lbStatisticsPos.Size = new System.Drawing.Size(72, 18);
            this.lbStatisticsPos.TabIndex = 8;
            this.lbStatisticsPos.Text = "(x, y): n.a.";
            // 
            // lbCurrValCh1Label
            // 
            this.lbCurrValCh1Label.AutoSize = true;
            this.lbCurrValCh1Label.Location = new System.Drawing.Point(7, 68);
            this.lbCurrValCh1Label.Name = "lbCurrValCh1Label";
            this.lbCurrValCh1Label.Size = new System.Drawing.Size(76, 18);
            this.lbCurrValCh1Label.TabIndex = 8;
            this.lbCurrValCh1Label.Text = "Dist [mm]:";
            // 
            // lbAvgCh1
            // 
            this.lbAvgCh1.Location = new System.Drawing.Point(214, 68);
            this.lbAvgCh1.Name = "lbAvgCh1";
            this.lbAvgCh1.Size = new System.Drawing.Size(56, 18);
            this.lbAvgCh1.TabIndex = 8;
            this.lbAvgCh1.Text = "n.a.";
            this.lbAvgCh1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // timerConnectionTogglePmdSdk
            // 
            this.timerConnectionTogglePmdSdk.Interval = 500;
            this.timerConnectionTogglePmdSdk.Tick += new System.EventHandler(this.timerConnectionTogglePmdSdk_Tick);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.groupBox1.Controls.Add(this.pictureBox1);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.groupDataInterface);
            this.groupBox1.Controls.Add(this.groupBox3);
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Controls.Add(this.groupImgPrefs);
            this.groupBox1.Controls.Add(this.groupTint);
            this.groupBox1.Controls.Add(this.lblFramerateRecv);
            this.groupBox1.Controls.Add(this.lblFramerateDrawn);
            this.groupBox1.Controls.Add(this.lblTemperature);
            this.groupBox1.Controls.Add(this.lblFrameCounter);
            this.groupBox1.Controls.Add(this.groupFrameRate);
            this.groupBox1.Controls.Add(this.groupCustomReg);
            this.groupBox1.Location = new System.Drawing.Point(-2, 376);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(1008, 317);
            this.groupBox1.TabIndex = 12;
            this.groupBox1.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(873, 42);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(118, 41);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 15;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(870, 19);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(67, 18);
            this.label6.TabIndex = 14;
            this.label6.Text = "Frame #:";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(646, 19);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(127, 18);
            this.label9.TabIndex = 14;
            this.label9.Text = "Fps received [Hz]:";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(646, 65);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(118, 18);
            this.label10.TabIndex = 14;
            this.label10.Text = "Temp. [°C] / [°F]:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(646, 42);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(133, 18);
            this.label3.TabIndex = 14;
            this.label3.Text = "Fps displayed [Hz]:";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.linkLabel1);
            this.groupBox3.Controls.Add(this.lbSrcProcCmdResult);
            this.groupBox3.Controls.Add(this.txtSrcProcCmd);
            this.groupBox3.Controls.Add(this.bttnProcCmd);
            this.groupBox3.Controls.Add(this.bttnSrcCmd);
            this.groupBox3.Location = new System.Drawing.Point(7, 77);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(629, 83);
            this.groupBox3.TabIndex = 13;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Command line";
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.LinkColor = System.Drawing.Color.Black;
            this.linkLabel1.Location = new System.Drawing.Point(481, -3);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(141, 18);
            this.linkLabel1.TabIndex = 17;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "command reference";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // lbSrcProcCmdResult
            // 
            this.lbSrcProcCmdResult.AutoSize = true;
            this.lbSrcProcCmdResult.Location = new System.Drawing.Point(6, 53);
            this.lbSrcProcCmdResult.Name = "lbSrcProcCmdResult";
            this.lbSrcProcCmdResult.Size = new System.Drawing.Size(95, 18);
            this.lbSrcProcCmdResult.TabIndex = 16;
            this.lbSrcProcCmdResult.Text = "<cmd result>";
            // 
            // txtSrcProcCmd
            // 
            this.txtSrcProcCmd.Location = new System.Drawing.Point(6, 24);
            this.txtSrcProcCmd.Name = "txtSrcProcCmd";
            this.txtSrcProcCmd.Size = new System.Drawing.Size(507, 24);
            this.txtSrcProcCmd.TabIndex = 14;
            this.txtSrcProcCmd.TextChanged += new System.EventHandler(this.txtSrcProcCmd_TextChanged);
            // 
            // bttnProcCmd
            // 
            this.bttnProcCmd.Location = new System.Drawing.Point(520, 51);
            this.bttnProcCmd.Name = "bttnProcCmd";
            this.bttnProcCmd.Size = new System.Drawing.Size(101, 25);
            this.bttnProcCmd.TabIndex = 15;
            this.bttnProcCmd.Text = "Proc cmd";
            this.bttnProcCmd.UseVisualStyleBackColor = true;
            this.bttnProcCmd.Click += new System.EventHandler(this.bttnProcCmd_Click);
            // 
            // bttnSrcCmd
            // 
            this.bttnSrcCmd.Location = new System.Drawing.Point(520, 23);
            this.bttnSrcCmd.Name = "bttnSrcCmd";
            this.bttnSrcCmd.Size = new System.Drawing.Size(101, 25);
            this.bttnSrcCmd.TabIndex = 15;
            this.bttnSrcCmd.Text = "Src cmd";
            this.bttnSrcCmd.UseVisualStyleBackColor = true;
            this.bttnSrcCmd.Click += new System.EventHandler(this.bttnSrcCmd_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lblStatisticsQueueCount);
            this.groupBox2.Controls.Add(this.label18);
            this.groupBox2.Controls.Add(this.label14);
            this.groupBox2.Controls.Add(this.label17);
            this.groupBox2.Controls.Add(this.label13);
            this.groupBox2.Controls.Add(this.txtStatsFrameCount);
            this.groupBox2.Controls.Add(this.lbCurrValCh1Label);
            this.groupBox2.Controls.Add(this.lbCurrValCh2Label);
            this.groupBox2.Controls.Add(this.lbCurrValCh2);
            this.groupBox2.Controls.Add(this.lbStddevCh1);
            this.groupBox2.Controls.Add(this.lbStddevCh2);
            this.groupBox2.Controls.Add(this.lbAvgCh1);
            this.groupBox2.Controls.Add(this.lbAvgCh2);
            this.groupBox2.Controls.Add(this.lbStatisticsPos);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.lbCurrValCh1);
            this.groupBox2.Location = new System.Drawing.Point(235, 164);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(401, 134);
            this.groupBox2.TabIndex = 13;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Statistics";
            // 
            // lblStatisticsQueueCount
            // 
            this.lblStatisticsQueueCount.Location = new System.Drawing.Point(303, 32);
            this.lblStatisticsQueueCount.Name = "lblStatisticsQueueCount";
            this.lblStatisticsQueueCount.Size = new System.Drawing.Size(90, 18);
            this.lblStatisticsQueueCount.TabIndex = 14;
            this.lblStatisticsQueueCount.Text = "0/10";
            this.lblStatisticsQueueCount.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(288, 97);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(57, 18);
            this.label18.TabIndex = 13;
            this.label18.Text = "Stddev:";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(176, 97);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(36, 18);
            this.label14.TabIndex = 13;
            this.label14.Text = "Avg:";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(289, 68);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(57, 18);
            this.label17.TabIndex = 13;
            this.label17.Text = "Stddev:";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(177, 68);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(36, 18);
            this.label13.TabIndex = 13;
            this.label13.Text = "Avg:";
            // 
            // lbCurrValCh2Label
            // 
            this.lbCurrValCh2Label.AutoSize = true;
            this.lbCurrValCh2Label.Location = new System.Drawing.Point(7, 97);
            this.lbCurrValCh2Label.Name = "lbCurrValCh2Label";
            this.lbCurrValCh2Label.Size = new System.Drawing.Size(42, 18);
            this.lbCurrValCh2Label.TabIndex = 8;
            this.lbCurrValCh2Label.Text = "Amp:";
            // 
            // lbStddevCh1
            // 
            this.lbStddevCh1.Location = new System.Drawing.Point(344, 68);
            this.lbStddevCh1.Name = "lbStddevCh1";
            this.lbStddevCh1.Size = new System.Drawing.Size(49, 18);
            this.lbStddevCh1.TabIndex = 8;
            this.lbStddevCh1.Text = "n.a.";
            this.lbStddevCh1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbStddevCh2
            // 
            this.lbStddevCh2.Location = new System.Drawing.Point(344, 97);
            this.lbStddevCh2.Name = "lbStddevCh2";
            this.lbStddevCh2.Size = new System.Drawing.Size(49, 18);
            this.lbStddevCh2.TabIndex = 8;
            this.lbStddevCh2.Text = "n.a.";
            this.lbStddevCh2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbCurrValCh1
            // 
            this.lbCurrValCh1.Location = new System.Drawing.Point(71, 68);
            this.lbCurrValCh1.Name = "lbCurrValCh1";
            this.lbCurrValCh1.Size = new System.Drawing.Size(83, 18);
            this.lbCurrValCh1.TabIndex = 8;
            this.lbCurrValCh1.Text = "n.a.";
            this.lbCurrValCh1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblFramerateRecv
            // 
            this.lblFramerateRecv.Font = new System.Drawing.Font("HelveticaNeueLT Std", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFramerateRecv.Location = new System.Drawing.Point(770, 20);
            this.lblFramerateRecv.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblFramerateRecv.Name = "lblFramerateRecv";
            this.lblFramerateRecv.Size = new System.Drawing.Size(89, 18);
            this.lblFramerateRecv.TabIndex = 10;
            this.lblFramerateRecv.Text = "0";
            this.lblFramerateRecv.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblFramerateDrawn
            // 
            this.lblFramerateDrawn.Font = new System.Drawing.Font("HelveticaNeueLT Std", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFramerateDrawn.Location = new System.Drawing.Point(793, 43);
            this.lblFramerateDrawn.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblFramerateDrawn.Name = "lblFramerateDrawn";
            this.lblFramerateDrawn.Size = new System.Drawing.Size(66, 18);
            this.lblFramerateDrawn.TabIndex = 10;
            this.lblFramerateDrawn.Text = "0";
            this.lblFramerateDrawn.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblTemperature
            // 
            this.lblTemperature.Font = new System.Drawing.Font("HelveticaNeueLT Std", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTemperature.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblTemperature.Location = new System.Drawing.Point(752, 66);
            this.lblTemperature.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblTemperature.Name = "lblTemperature";
            this.lblTemperature.Size = new System.Drawing.Size(107, 18);
            this.lblTemperature.TabIndex = 10;
            this.lblTemperature.Text = "0";
            this.lblTemperature.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // Argos3dP100VisualizerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1004, 676);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.pbChannel2Image);
            this.Controls.Add(this.pbChannel1Image);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(6, 2, 6, 2);
            this.MinimumSize = new System.Drawing.Size(1020, 710);
            this.Name = "Argos3dP100VisualizerForm";
            this.Text = "Argos3D - P100 Visualizer";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Argos3dP100VisualizerForm_FormClosing);
            this.Resize += new System.EventHandler(this.Argos3dP100VisualizerForm_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.pbChannel1Image)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbChannel2Image)).EndInit();
            this.groupTint.ResumeLayout(false);
            this.groupTint.PerformLayout();
            this.groupFrameRate.ResumeLayout(false);
            this.groupFrameRate.PerformLayout();
            this.groupDataInterface.ResumeLayout(false);
            this.groupDataInterface.PerformLayout();
            this.groupCustomReg.ResumeLayout(false);
            this.groupCustomReg.PerformLayout();
            this.groupImgPrefs.ResumeLayout(false);
            this.groupImgPrefs.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        // - GUI elements
        private System.Windows.Forms.PictureBox pbChannel1Image;
        private System.Windows.Forms.PictureBox pbChannel2Image;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbTint;
        private System.Windows.Forms.Button bttnTintSet;
        private System.Windows.Forms.Button bttnTintGet;
        private System.Windows.Forms.GroupBox groupTint;
        private System.Windows.Forms.Timer timerTintColor;
        private System.Windows.Forms.GroupBox groupFrameRate;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button bttnPhaseTimeGet;
        private System.Windows.Forms.TextBox tbFrameRate;
        private System.Windows.Forms.Button bttnPhaseTimeSet;
        private System.Windows.Forms.Timer timerFrameRateColor;
        private System.Windows.Forms.GroupBox groupDataInterface;
        private System.Windows.Forms.GroupBox groupCustomReg;
        private System.Windows.Forms.TextBox tbCustomRegAddr;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button bttnCustomRegGet;
        private System.Windows.Forms.TextBox tbCustomRegValue;
        private System.Windows.Forms.Button bttnCustomRegSet;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Timer timerCustomRegColor;
        private System.Windows.Forms.Label lblFrameCounter;
        private System.Windows.Forms.Timer timerFrameRate;
        private System.Windows.Forms.Button bttnConnectionToggle;
        private System.Windows.Forms.GroupBox groupImgPrefs;
        private System.Windows.Forms.Label lbChannel1Name;
        private System.Windows.Forms.TextBox tbChannel2RangeMax;
        private System.Windows.Forms.TextBox tbChannel2RangeMin;
        private System.Windows.Forms.Label lbChannel2Name;
        private System.Windows.Forms.TextBox tbChannel1RangeMax;
        private System.Windows.Forms.TextBox tbChannel1RangeMin;
        private System.Windows.Forms.CheckBox cbImageZoom;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label lbConnectionState;
        private System.Windows.Forms.Timer timerConnectionTogglePmdSdk;
        private System.Windows.Forms.Label lbAvgCh2;
        private System.Windows.Forms.Label lbAvgCh1;
        private System.Windows.Forms.Label lbStatisticsPos;
        private System.Windows.Forms.TextBox txtStatsFrameCount;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lbCurrValCh2;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lbCurrValCh1Label;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label lblFramerateDrawn;
        private System.Windows.Forms.Label lbSrcProcCmdResult;
        private System.Windows.Forms.Button bttnProcCmd;
        private System.Windows.Forms.Button bttnSrcCmd;
        private System.Windows.Forms.TextBox txtSrcProcCmd;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label lbCurrValCh1;
        private System.Windows.Forms.Label lbCurrValCh2Label;
        private System.Windows.Forms.Label lblFramerateRecv;
        private System.Windows.Forms.Label lblTemperature;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox tbPhaseTime;
        private System.Windows.Forms.Button bttnFrameRateSet;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label lbStddevCh1;
        private System.Windows.Forms.Label lbStddevCh2;
        private System.Windows.Forms.Label lblStatisticsQueueCount;
        private System.Windows.Forms.PictureBox pictureBox1;
    }
}
