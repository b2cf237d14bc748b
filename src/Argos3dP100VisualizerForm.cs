/*
 * Displays live distance and amplitude images read through a PmdSdk connection and lets the user
 * read and write camera registers. A receiver thread pulls raw source data into sourceDataQueue. A
 * source handler thread turns each entry into a two-channel FrameReceivedArgs, feeds the per-pixel
 * statistics and queues the frame in frameQueue. A frame handler thread colours both channels into
 * bitmaps and hands them to publish on the GUI thread. Each queue pairs with a semaphore released
 * once per enqueue. Connecting and disconnecting run through a one-shot timer on the GUI thread,
 * and closing the form stops the handler threads, the connection and the receiver in that order.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace Argos_3D_P100_Visualizer
{
    public partial class Argos3dP100VisualizerForm : Form
    {
        /// <summary>
        /// Per-pixel statistics for the two channels, fed by sourceDataHandler and reset by mouse
        /// moves. The constructor's call to txtStatsFrameCount_TextChanged replaces the initial
        /// size of 1 with the stored frame count.
        /// </summary>
        Statistics statistics_ch1 = new Statistics(1);
        Statistics statistics_ch2 = new Statistics(1);

        /// <summary>
        /// Running totals raised by the worker threads. On each tick, timerFrameRate_Tick subtracts
        /// the matching Temp copy to get frames per interval, then stores the total as the new
        /// Temp.
        /// </summary>
        int framesReceivedCounter = 0;
        int framesReceivedCounterTemp = 0;
        int framesDrawnCounter = 0;
        int framesDrawnCounterTemp = 0;
        /// <summary>
        /// Counts frames that sourceDataHandler decoded but skipped because frameQueue already held
        /// more than five.
        /// </summary>
        int framesNotDrawnCounter = 0;
        /// <summary>
        /// Pixel under the cursor in image coordinates, or -1 for none. The mouse handlers write it
        /// on the GUI thread; both handler threads and publish read it.
        /// </summary>
        int mouse_pos_x = -1;
        int mouse_pos_y = -1;
        const ushort REG_INTEGRATION_TIME = 5;
        const ushort REG_FRAME_RATE = 10;
        /// <summary>
        /// LED temperature limits in the units of FrameReceivedArgs.ledTemp. At or above the first,
        /// the display turns orange; at or above the second, it turns red and a one-time warning
        /// appears.
        /// </summary>
        const int LED_TEMP_THRESH_1 = 60;
        const int LED_TEMP_THRESH_2 = 80;
        /// <summary>
        /// Latches so the warning dialog appears once per excursion. publish clears it only when
        /// the temperature falls into the orange band below LED_TEMP_THRESH_2 - 1.
        /// </summary>
        Boolean temperature_exceeded = false;

        /// <summary>
        /// Colour mapping parameters: a pixel value is shifted down by the offset and divided by
        /// the scale, so the scale is the width of the range (max minus min). The defaults match
        /// the designer's initial range text boxes.
        /// </summary>
        int offsetDist = 0;
        int scaleDist = 3500;
        int offsetAmp = 0;
        int scaleAmp = 2500;

        /// <summary>
        /// Null while disconnected; connectionTogglePmdSdk uses this to choose between connecting
        /// and disconnecting.
        /// </summary>
        PmdSdk pmd_sdk;
        /// <summary>
        /// Reused frame after frame by frameHandler. It is created at the first frame's resolution
        /// and dropped to null after any failure in the copy-to-bitmap step.
        /// </summary>
        System.Drawing.Bitmap imgDist;
        System.Drawing.Bitmap imgAmp;

        /// <summary>
        /// One decoded frame, as passed from sourceDataHandler to frameHandler.
        /// </summary>
        public struct FrameReceivedArgs
        {
            /// <summary>
            /// One list per channel, each holding xRes * yRes values in row-major order, so pixel
            /// (x, y) is at x + y * xRes. Frames reach the queue only with exactly two channels.
            /// </summary>
            public System.Collections.Generic.List<System.Collections.Generic.List<double>> data;
            public UInt16 xRes;
            public UInt16 yRes;
            /// <summary>
            /// Always 0 as built by sourceDataHandler. Every test of the form (dataFormat &amp;
            /// 0xfff8) == 0 therefore passes, and both channels are processed.
            /// </summary>
            public UInt16 dataFormat;
            public UInt32 timeStamp;
            public UInt16 frameCounter;
            public double mainTemp;
            public double ledTemp;
        }

        System.Threading.Thread streamReceiverThread;
        System.Threading.Thread sourceDataHandlerThread;
        System.Threading.Thread frameHandlerThread;

        /// <summary>
        /// Released once per frame enqueued. frameHandler waits once and then drains everything
        /// queued, so extra counts only cause empty passes through its loop; Int32.MaxValue as the
        /// maximum keeps Release from throwing as counts pile up.
        /// </summary>
        Semaphore frameQueueSem = new Semaphore(0, Int32.MaxValue);
        Queue<FrameReceivedArgs> frameQueue = new Queue<FrameReceivedArgs>();

        /// <summary>
        /// Same pairing for raw source data between streamReceiver and sourceDataHandler.
        /// FormClosing also releases it once to wake the handler for shutdown.
        /// </summary>
        Semaphore sourceDataQueueSem = new Semaphore(0, Int32.MaxValue);
        Queue<PmdSdk.SourceDataSTRUCT> sourceDataQueue = new Queue<PmdSdk.SourceDataSTRUCT>();

        /// <summary>
        /// Order matters here: settings are upgraded before any box is filled from them, and the
        /// connection is only scheduled via a timer so it runs after the form can paint. The
        /// handler threads start before any data can arrive.
        /// </summary>
        public Argos3dP100VisualizerForm()
        {
            // - upgrade settings if required
            Assembly assem = System.Reflection.Assembly.GetExecutingAssembly();
            // When the assembly version differs from the stored one, Upgrade pulls user settings
            // from a previous version's store. The new version is then recorded, so this runs once
            // per version.
            if (Properties.Settings.Default.ApplicationVersion != assem.GetName().Version.ToString())
            {
                Properties.Settings.Default.Upgrade();
                Properties.Settings.Default.ApplicationVersion = assem.GetName().Version.ToString();
            }

            // - initialize form
            InitializeComponent();
            // Each maximum is restored before its minimum: the minimum's handler re-runs the
            // maximum's, which saves whatever the maximum box holds at that moment.
            tbChannel1RangeMax.Text = Properties.Settings.Default.range_max_ch1;
            tbChannel1RangeMin.Text = Properties.Settings.Default.range_min_ch1;
            tbChannel2RangeMax.Text = Properties.Settings.Default.range_max_ch2;
            tbChannel2RangeMin.Text = Properties.Settings.Default.range_min_ch2;
            txtStatsFrameCount.Text = Properties.Settings.Default.buffer_length_stat;
            this.tbCustomRegAddr.Text = Properties.Settings.Default.reg_addr;
            this.txtSrcProcCmd.Text = Properties.Settings.Default.src_proc_cmd;
            // Makes the whole link text one clickable link; linkLabel1_LinkClicked does not read
            // the link data.
            this.linkLabel1.Links.Add(0, this.linkLabel1.Text.Length, "dummy");
            this.lbSrcProcCmdResult.Text = "";

            // - start connection to visualization service and data interface
            pmd_sdk = null;
            // Setting Text to the value it already holds raises no TextChanged. The handler is
            // therefore called directly, so the stored statistics length is applied in every case.
            txtStatsFrameCount_TextChanged(null, null);
            // The timer fires once after 200 ms on the GUI thread and its tick disables it, giving
            // one connection attempt once the form is up.
            timerConnectionTogglePmdSdk.Interval = 200;
            timerConnectionTogglePmdSdk.Enabled = true;


            // - call form's resize event in order to adjust to display settings
            Argos3dP100VisualizerForm_Resize(null, null);

            // - start thread that reads source data and creates data frames
            sourceDataHandlerThread = new System.Threading.Thread(sourceDataHandler);
            // Threads are foreground by default, so FormClosing must make both leave their loops
            // or the process keeps running.
            sourceDataHandlerThread.Name = "SourceDataHandler";
            sourceDataHandlerThread.Start();

            // - start thread that handles received data frames
            frameHandlerThread = new System.Threading.Thread(frameHandler);
            frameHandlerThread.Name = "FrameHandler";
            frameHandlerThread.Start();

            // - show version in title bar
            this.Text += " V" + Assembly.GetExecutingAssembly().GetName().Version.ToString(3);

            // - start timer that counts the receive frame rate
            timerFrameRate.Enabled = true;
        }


        /// <summary>
        /// Thread that continuously reads out captured images from the image data interface
        /// Newly arrived image data is placed in an event queue and the frameReceived event is raised
        /// </summary>
        private bool abortStreamReceiverThread = false;
        /// <summary>
        /// Runs only while connected. connectionTogglePmdSdk starts it after creating pmd_sdk and
        /// stops it via abortStreamReceiverThread before closing. Each pass fetches one update and
        /// its raw data, and counts it as received whether or not it is queued.
        /// </summary>
        private void streamReceiver()
        {
            // Cleared on entry, so a flag left set by the previous disconnect does not stop the
            // new receiver.
            abortStreamReceiverThread = false;

            while (abortStreamReceiverThread == false)
            {
                try
                {
                    PmdSdk.SourceDataSTRUCT tmpSource = new PmdSdk.SourceDataSTRUCT();

                    // The descriptor from Update supplies the resolution later
                    // (descr.img.numColumns and numRows); getSourceData returns the raw data that
                    // goes with it.
                    tmpSource.descr = pmd_sdk.Update();
                    tmpSource.sourceData = pmd_sdk.getSourceData();

                    framesReceivedCounter++;

                    // - skip adding this image to the queue if there are already
                    // - too many images waiting to be interpreted and drawn on screen
                    lock (sourceDataQueue)
                    {
                        // Keeps at most six entries waiting. With 0 to 5 queued, the new data is
                        // added; otherwise it is dropped and never reaches the screen, so the
                        // newest data is lost while the backlog drains.
                        if (sourceDataQueue.Count <= 5)
                        {
                            sourceDataQueue.Enqueue(tmpSource);
                            // Released inside the lock, one count per enqueue, matching
                            // sourceDataHandler's WaitOne.
                            sourceDataQueueSem.Release();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Invoke blocks until the GUI thread shows the message. The 100 ms sleep then
                    // keeps a persistent failure from spinning the loop.
                    this.Invoke((MethodInvoker)(() =>
                    {
                        lbConnectionState.Text = ex.Message;
                    }));
                    System.Threading.Thread.Sleep(100);
                }
            }
        }

        /// <summary>
        /// Thread that processes the source data
        /// </summary>
        private bool abortHandlerThreads = false;
        /// <summary>
        /// Converts queued source data into two-channel frames for frameHandler. When a pixel is
        /// selected, it feeds both channels into the statistics and shows their average and
        /// standard deviation once a full batch is collected. It stops only after
        /// abortHandlerThreads is set and the semaphore is released.
        /// </summary>
        private void sourceDataHandler()
        {
            while (abortHandlerThreads == false)
            {
                sourceDataQueueSem.WaitOne();
                // Drains everything queued per wake-up. The count is rechecked inside the lock
                // because a disconnect may have cleared the queue in between.
                while (sourceDataQueue.Count > 0)
                {
                    PmdSdk.SourceDataSTRUCT source;
                    List<PmdSdk.ContainerSTRUCT> data;

                    // A disconnect drops the queued frames under this lock before it closes
                    // pmd_sdk, so a frame is turned into data only while its connection is open.
                    lock (sourceDataQueue)
                    {
                        if (sourceDataQueue.Count == 0)
                            break;
                        source = sourceDataQueue.Dequeue();
                        data = pmd_sdk.getData(source, true);
                    }

                    // If frameQueue already holds six or more frames, this one is counted as not
                    // drawn and skipped, including its statistics.
                    if (frameQueue.Count <= 5)
                    {
                        FrameReceivedArgs tmpFrame = new FrameReceivedArgs();

                        // Header values are taken from the first container only; a missing key
                        // leaves the field at 0.
                        if (data[0].header != null)
                        {
                            if (data[0].header.ContainsKey(PmdSdk.ContainerHeaderENUM.TimeStamp))
                            {
                                tmpFrame.timeStamp = 1000 * data[0].header[PmdSdk.ContainerHeaderENUM.TimeStamp];
                            }
                            if (data[0].header.ContainsKey(PmdSdk.ContainerHeaderENUM.FrameCounter))
                            {
                                tmpFrame.frameCounter = (ushort)(data[0].header[PmdSdk.ContainerHeaderENUM.FrameCounter]);
                            }
                            if (data[0].header.ContainsKey(PmdSdk.ContainerHeaderENUM.TemperatureIllumination))
                            {
                                // Divided by 16 and rounded to two decimals. For example, a header
                                // value of 1000 gives 62.5, which publish shows in the orange
                                // band.
                                tmpFrame.ledTemp = Math.Round((double)(data[0].header[PmdSdk.ContainerHeaderENUM.TemperatureIllumination]) / 16, 2);
                            }
                        }

                        tmpFrame.data = new List<List<double>>();
                        // Resolution comes from the update descriptor, not from the containers,
                        // and is truncated to 16 bits.
                        tmpFrame.xRes = (ushort)source.descr.img.numColumns;
                        tmpFrame.yRes = (ushort)source.descr.img.numRows;
                        tmpFrame.dataFormat = 0;

                        // Containers without data are skipped, so channel indices count only the
                        // containers that carry data.
                        foreach (PmdSdk.ContainerSTRUCT container in data)
                        {
                            if (container.data != null)
                            {
                                tmpFrame.data.Add(container.data);
                            }
                        }

                        // Frames without exactly two data channels are not displayed.
                        if (tmpFrame.data.Count == 2)
                        {
                            lock (frameQueue)
                            {
                                frameQueue.Enqueue(tmpFrame);
                            }
                            // Released outside the lock, after the frame is already available to
                            // Dequeue.
                            frameQueueSem.Release();
                        }

                        // With no pixel selected (-1, -1), this is -1 - xRes, below zero, so no
                        // statistics are gathered.
                        int pixel_index = mouse_pos_x + mouse_pos_y * tmpFrame.xRes;

                        if (pixel_index >= 0 && pixel_index < tmpFrame.xRes * tmpFrame.yRes)
                        {
                            // Masking with 0xfff8 ignores the low three bits of the format.
                            // Channel 1 statistics accept 0, 24, 32 and 48 in the upper bits;
                            // channel 2 accepts only 0, 32 and 48.
                            if ((tmpFrame.dataFormat & 0xfff8) == 0 ||
                                (tmpFrame.dataFormat & 0xfff8) == 24 ||
                                (tmpFrame.dataFormat & 0xfff8) == 32 ||
                                (tmpFrame.dataFormat & 0xfff8) == 48)
                            {
                                // Each frame's whole channel is added. Only when the batch reaches
                                // MaxSize are the results read for the selected pixel and the
                                // batch restarted with Reset, so the labels update once per
                                // MaxSize frames.
                                this.statistics_ch1.AddElement(tmpFrame.data[0], tmpFrame.xRes, tmpFrame.yRes);
                                if(this.statistics_ch1.FillSize == this.statistics_ch1.MaxSize)
                                {
                                    List<double> avgs = this.statistics_ch1.GetAverage();
                                    // Guards against a result list shorter than the selected
                                    // index. In that case nothing is shown and the batch is not
                                    // reset.
                                    if(avgs.Count > pixel_index)
                                    {
                                        this.Invoke((MethodInvoker)(() =>
                                        {
                                            lbAvgCh1.Text = avgs[pixel_index].ToString("F1");
                                        }));
                                        // The averages just computed are passed in so they are not
                                        // recomputed.
                                        List<double> devs = this.statistics_ch1.GetStdDeviation(avgs);
                                        if (devs.Count > pixel_index)
                                        {
                                            this.Invoke((MethodInvoker)(() =>
                                            {
                                                lbStddevCh1.Text = devs[pixel_index].ToString("F1");
                                            }));
                                        }
                                        this.statistics_ch1.Reset();
                                    }
                                }
                            }
                            if ((tmpFrame.dataFormat & 0xfff8) == 0 ||
                                (tmpFrame.dataFormat & 0xfff8) == 32 ||
                                (tmpFrame.dataFormat & 0xfff8) == 48)
                            {
                                int ch2_index = 1;
                                // Same batch handling as channel 1, on the second data list.
                                this.statistics_ch2.AddElement(tmpFrame.data[ch2_index], tmpFrame.xRes, tmpFrame.yRes);
                                if (this.statistics_ch2.FillSize == this.statistics_ch2.MaxSize)
                                {
                                    List<double> avgs = this.statistics_ch2.GetAverage();
                                    if (avgs.Count > pixel_index)
                                    {
                                        this.Invoke((MethodInvoker)(() =>
                                        {
                                            lbAvgCh2.Text = avgs[pixel_index].ToString("F1");
                                        }));
                                        List<double> devs = this.statistics_ch2.GetStdDeviation(avgs);
                                        if (devs.Count > pixel_index)
                                        {
                                            this.Invoke((MethodInvoker)(() =>
                                            {
                                                lbStddevCh2.Text = devs[pixel_index].ToString("F1");
                                            }));
                                        }
                                        this.statistics_ch2.Reset();
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        framesNotDrawnCounter++;
                    }
                }
            }
        }

        /// <summary>
        /// Thread that processes the received images, and draws them to the screen
        /// </summary>
        private void frameHandler()
        {
            // Waits for frames, maps channel 1 to a colour ramp and channel 2 to grey, copies both
            // into the shared bitmaps and publishes them through Invoke. Because Invoke is
            // synchronous, this thread waits for the GUI thread on every frame.
            while (abortHandlerThreads == false)
            {
                frameQueueSem.WaitOne();
                while (frameQueue.Count > 0)
                {
                    // Defaults shown when the cursor is outside the image, with the statistics
                    // batch size appended.
                    string msg_curr_val_ch1 = "n.a. 0/" + this.statistics_ch1.MaxSize;
                    string msg_curr_val_ch2 = "n.a. 0/" + this.statistics_ch2.MaxSize;
                    FrameReceivedArgs frame;
                    lock (frameQueue)
                    {
                        frame = frameQueue.Dequeue();
                    }

                    // Frames with zero width or height are skipped before any bitmap is made.
                    if (frame.xRes <= 0 || frame.yRes <= 0)
                    {
                        continue;
                    }

                    // Bitmaps are made once, from the first usable frame's resolution, and reused
                    // afterwards.
                    if (imgDist == null)
                    {
                        imgDist = new Bitmap(frame.xRes, frame.yRes, PixelFormat.Format24bppRgb);
                    }
                    if (imgAmp == null)
                    {
                        imgAmp = new Bitmap(frame.xRes, frame.yRes, PixelFormat.Format24bppRgb);
                    }
                    // Pixel bytes are collected in row order, three per pixel, and copied in one
                    // block into the locked bitmap.
                    List<byte> dataCh1 = new List<byte>();
                    List<byte> dataCh2 = new List<byte>();

                    int i = 0;



                    if ((frame.dataFormat & 0xfff8) == 0 ||
                        (frame.dataFormat & 0xfff8) == 24 ||
                        (frame.dataFormat & 0xfff8) == 32 ||
                        (frame.dataFormat & 0xfff8) == 48)
                    {
                        // The current value under the cursor is read from the raw channel data,
                        // with one decimal for channel 1.
                        if (this.mouse_pos_x > 0 && this.mouse_pos_y > 0 && this.mouse_pos_x < frame.xRes && this.mouse_pos_y < frame.yRes)
                        {
                            msg_curr_val_ch1 = frame.data[0][this.mouse_pos_x + this.mouse_pos_y * frame.xRes].ToString("F1");
                        }
                        i = 0;
                        for (int y = 0; y < frame.yRes; y++)
                        {
                            for (int x = 0; x < frame.xRes; x++)
                            {
                                byte r;
                                byte g;
                                byte b;
                                // Raw 0 and raw 65535 both draw black, regardless of the range.
                                if (frame.data[0][i] == 0)
                                {
                                    r = 0;
                                    g = 0;
                                    b = 0;
                                }
                                else if (frame.data[0][i] == 65535)
                                {
                                    r = 0;
                                    g = 0;
                                    b = 0;
                                }
                                else
                                {
                                    // Scales into 0..65535, clamps, then walks four bands of
                                    // 16383: red rising to yellow, yellow to green, green to cyan,
                                    // cyan to blue. Example with range 0..3500: 1750 gives
                                    // 32767.5, which Convert.ToInt64 rounds to the even 32768.
                                    // After two subtractions 2 remains, so r=0, g=255, b=0: pure
                                    // green.
                                    Int64 val = Convert.ToInt64((frame.data[0][i] - offsetDist) * 65535.0 / scaleDist);
                                    // Values outside the range saturate: below min draws red,
                                    // above max draws blue.
                                    if (val < 0) { val = 0; } else if (val > 65535) { val = 65535; }
                                    if (val <= 16383)
                                    {
                                        r = 255;
                                        g = (byte)((val) * 255 / 16383);
                                        b = 0;
                                    }
                                    else
                                    {
                                        val = val - 16383;
                                        if (val <= 16383)
                                        {
                                            r = (byte)(255 - ((val) * 255 / 16383));
                                            g = 255;
                                            b = 0;
                                        }
                                        else
                                        {
                                            val = val - 16383;
                                            if (val <= 16383)
                                            {
                                                r = 0;
                                                g = 255;
                                                b = (byte)((val) * 255 / 16383);
                                            }
                                            else
                                            {
                                                // In this last band val is at most 65535 - 3 * 16383
                                                // = 16386, which still yields g = 0 at the top of
                                                // the range.
                                                val = val - 16383;
                                                r = 0;
                                                g = (byte)(255 - ((val) * 255 / 16383));
                                                b = 255;
                                            }
                                        }
                                    }
                                }
                                // Stored as blue, green, red because a 24bpp RGB bitmap keeps that
                                // byte order in memory.
                                dataCh1.Add(b);
                                dataCh1.Add(g);
                                dataCh1.Add(r);
                                i++;
                            }
                        }
                    }

                    // - extract amplitudes
                    if ((frame.dataFormat & 0xfff8) == 0 ||
                        (frame.dataFormat & 0xfff8) == 32 ||
                        (frame.dataFormat & 0xfff8) == 48)
                    {
                        int ch2_idx = 1;

                        if (this.mouse_pos_x > 0 && this.mouse_pos_y > 0 && this.mouse_pos_x < frame.xRes && this.mouse_pos_y < frame.yRes)
                        {
                            msg_curr_val_ch2 = frame.data[ch2_idx][this.mouse_pos_x + this.mouse_pos_y * frame.xRes].ToString();
                        }
                        i = 0;
                        for (int y = 0; y < frame.yRes; y++)
                        {
                            for (int x = 0; x < frame.xRes; x++)
                            {
                                // Amplitude maps to grey: it is scaled into 0..65535, clamped, and
                                // the high byte is taken. Example with range 0..2500: 1250 gives
                                // 32768, shifted right by 8 to 128, mid grey.
                                Int64 val_ch2 = Convert.ToInt64((frame.data[ch2_idx][i] - offsetAmp) * 65535.0 / scaleAmp);
                                byte val;
                                if (val_ch2 >= 65535) { val = 255; }
                                else if (val_ch2 <= 0) { val = 0; }
                                else
                                { val = (byte)((val_ch2 >> 8)); }
                                dataCh2.Add(val);
                                dataCh2.Add(val);
                                dataCh2.Add(val);
                                i++;
                            }
                        }
                    }

                    // - convert buffer to image
                    try
                    {
                        // Locks the whole bitmap in its own pixel format and copies the collected
                        // bytes to its start.
                        var lockedBitmap = imgDist.LockBits(new Rectangle(0, 0, imgDist.Width, imgDist.Height), ImageLockMode.ReadWrite, imgDist.PixelFormat);
                        Marshal.Copy(dataCh1.ToArray(), 0, lockedBitmap.Scan0, dataCh1.Count);
                        imgDist.UnlockBits(lockedBitmap);

                        lockedBitmap = imgAmp.LockBits(new Rectangle(0, 0, imgAmp.Width, imgAmp.Height), ImageLockMode.ReadWrite, imgAmp.PixelFormat);
                        Marshal.Copy(dataCh2.ToArray(), 0, lockedBitmap.Scan0, dataCh2.Count);
                        imgAmp.UnlockBits(lockedBitmap);

                        // - update GUI
                        framesDrawnCounter++;
                        // publish receives the reusable bitmaps. Invoke does not return until
                        // publish has copied them, so the next frame cannot overwrite pixels still
                        // being read.
                        this.Invoke(new publishDelegate(publish), imgDist, imgAmp, frame.dataFormat, frame.timeStamp, frame.frameCounter, frame.mainTemp, frame.ledTemp, msg_curr_val_ch1, msg_curr_val_ch2);
                    }
                    catch (System.Exception)
                    {
                        // Any failure drops both bitmaps, so the next frame allocates new ones at
                        // its own resolution; this frame is not shown.
                        imgDist = null;
                        imgAmp = null;
                        continue;
                    }
                }
            }
        }

        /// <summary>
        /// Signature matches publish so frameHandler can marshal the call with Invoke.
        /// </summary>
        private delegate void publishDelegate(System.Drawing.Bitmap leftImage, System.Drawing.Bitmap rightImage, UInt16 dataFormat, UInt32 timestamp, UInt16 frameCounter, double mainTemp, double ledTemp, String msg_curr_val_ch1, String msg_curr_val_ch2);

        /// <summary>
        /// Called on the GUI thread context in order to update GUI
        /// </summary>
        /// <param name="leftImage"></param>
        /// <param name="rightImage"></param>
        /// <param name="timestamp"></param>
        private void publish(System.Drawing.Bitmap leftImage, System.Drawing.Bitmap rightImage, UInt16 dataFormat, UInt32 timestamp, UInt16 frameCounter, double mainTemp, double ledTemp, String msg_curr_val_ch1, String msg_curr_val_ch2)
        {
            // The copy gives each PictureBox its own bitmap, separate from the bitmaps this
            // handler keeps writing into. The copies shown before are disposed once replaced.
            using (Image shownDist = pbChannel1Image.Image, shownAmp = pbChannel2Image.Image)
            {
                pbChannel1Image.Image = new Bitmap(leftImage);
                pbChannel2Image.Image = new Bitmap(rightImage);
            }

            // Shifting right by 3 tests the same upper bits as the 0xfff8 mask used by the handler
            // threads.
            if ((dataFormat >> 3) == 0)
            {
                lbChannel1Name.Text = "Dist [mm]";
                lbChannel2Name.Text = "Amp";

                lbCurrValCh1Label.Text = "Dist [mm]:";
                lbCurrValCh2Label.Text = "Amp:";
            }
            else
            {
                lbChannel1Name.Text = "N.a.";
                lbChannel2Name.Text = "N.a.";
            }

            lblFrameCounter.Text = frameCounter.ToString();
            // Celsius and Fahrenheit; for example, 62.5 shows as "62.5 / 144.5".
            lblTemperature.Text = ledTemp.ToString("F1") + " / " + (ledTemp * 1.8 + 32).ToString("F1");
            // Three bands: at or above 80 red, from 60 to below 80 orange, below 60 normal.
            // Example: 81 warns once; 79.5 stays orange with the latch held; 78.9 clears it, so
            // the next rise to 80 warns again. Below 60 the latch is not touched.
            if(ledTemp >= LED_TEMP_THRESH_2)
            {
                lblTemperature.ForeColor = Color.Red;
                // A new Font is built on every published frame.
                lblTemperature.Font = new Font(lblTemperature.Font, FontStyle.Bold);
                label10.ForeColor = Color.Red;
                if(temperature_exceeded == false)
                {
                    temperature_exceeded = true;
                    String warning_text = ("The temperature is dangerously high." + Environment.NewLine);
                    warning_text += ("Automatically setting the integration time to a save value.");
                    // The modal dialog is shown inside publish, so frameHandler's Invoke stays
                    // blocked and the display halts until the user answers. Cancel leaves the
                    // integration time unchanged.
                    if (MessageBox.Show(warning_text, "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.OK)
                    {
                        try
                        {
                            // Writes 100 to the integration time register.
                            pmd_sdk.setRegister(PmdSdk.AddressRegistersPmdSdk.Sequence0IntTime, 100);
                        }
                        catch (Exception e)
                        {
                            MessageBox.Show("Failed to set integration time." + Environment.NewLine + e.Message);
                        }
                    }
                }
            }
            else if (ledTemp >= LED_TEMP_THRESH_1)
            {
                if (ledTemp < LED_TEMP_THRESH_2 - 1)
                {
                    temperature_exceeded = false;
                }
                lblTemperature.ForeColor = Color.Orange;
                lblTemperature.Font = new Font(lblTemperature.Font, FontStyle.Bold);
                label10.ForeColor = Color.Orange;
            }
            else
            {
                lblTemperature.ForeColor = SystemColors.ControlText;
                lblTemperature.Font = new Font(lblTemperature.Font, FontStyle.Regular);
                label10.ForeColor = SystemColors.ControlText;
            }
            // Uses the channel 1 bitmap's size for the position shown for both channels.
            if (this.mouse_pos_x > 0 && this.mouse_pos_y > 0 && this.mouse_pos_x < leftImage.Width && this.mouse_pos_y < leftImage.Height)
            {
                lbStatisticsPos.Text = "(x, y): (" + this.mouse_pos_x + ", " + this.mouse_pos_y + ")";
            }
            else
            {
                lbStatisticsPos.Text = "(x, y): n.a.";
            }

            lbCurrValCh1.Text = msg_curr_val_ch1;
            lbCurrValCh2.Text = msg_curr_val_ch2;
            // Shows how far channel 1's current batch has filled.
            lblStatisticsQueueCount.Text = this.statistics_ch1.FillSize + "/" + this.statistics_ch1.MaxSize;
        }

        /// <summary>
        /// write tintime on the board
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bttnTintSet_Click(object sender, EventArgs e)
        {
            long val;
            try
            {
                // Convert.ToUInt16 limits input to 0..65535. Anything else, including empty text,
                // ends here with a message.
                val = Convert.ToUInt16(tbTint.Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Enter a valid integration time, please");
                return;
            }

            try
            {
                // A nonzero frame time must be at least the integration time plus 1500. With a
                // frame time of 6250, the largest accepted integration time is 4750; a frame time
                // of 0 skips the check.
                int frame_time = (int)pmd_sdk.getRegister(PmdSdk.AddressRegistersPmdSdk.Sequence0FrameTime);
                if (frame_time != 0 && frame_time < (val + 1500))
                {
                    MessageBox.Show("Maximum integration time for a phase time of " + frame_time + "µs is " + (frame_time - 1500).ToString() + "µs", "Conflict", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                pmd_sdk.setRegister(PmdSdk.AddressRegistersPmdSdk.Sequence0IntTime, val);
                // Green or red marks the outcome, and the timer restart below clears it after one
                // second.
                tbTint.BackColor = Color.Green;
            }
            catch (Exception ex)
            {
                tbTint.BackColor = Color.Red;
            }

            // Disabling first restarts the countdown, so repeated clicks each get a full second of
            // colour.
            timerTintColor.Enabled = false;
            timerTintColor.Interval = 1000;
            timerTintColor.Enabled = true;
        }

        /// <summary>
        /// read tintime from the board
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bttnTintGet_Click(object sender, EventArgs e)
        {
            try
            {
                long val = pmd_sdk.getRegister(PmdSdk.AddressRegistersPmdSdk.Sequence0IntTime);

                tbTint.BackColor = Color.Green;
                // The text is replaced only on success; on failure the old text stays, with a red
                // background.
                tbTint.Text = Convert.ToString(val);
            }
            catch (Exception ex)
            {
                tbTint.BackColor = Color.Red;
            }

            timerTintColor.Enabled = false;
            timerTintColor.Interval = 1000;
            timerTintColor.Enabled = true;
        }

        /// <summary>
        /// write frame time on the board
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bttnFrameRateSet_Click(object sender, EventArgs e)
        {
            long val;
            try
            {
                // Converts the rate to a register value as ceil(1e6 / rate / 4); for 40 Hz that is
                // 6250. A rate of 0 gives infinity, which Convert.ToInt64 rejects, so it lands in
                // the message below.
                val = Convert.ToInt64(Math.Ceiling(1e+6 / Convert.ToUInt16(tbFrameRate.Text) / 4));
            }
            catch (Exception ex)
            {
                MessageBox.Show("Enter a valid frame rate, please");
                return;
            }

            try
            {
                int int_time = (int)pmd_sdk.getRegister(PmdSdk.AddressRegistersPmdSdk.Sequence0IntTime);
                // Example: an integration time of 1000 needs at least 2500. Rates above 1000000 /
                // (4 * 2500) = 100 Hz are therefore refused.
                if (val < int_time + 1500)
                {
                    MessageBox.Show("Maximum frame rate for an integration time of " + int_time + "µs is " + (1000000 / (4 *(int_time+1500))).ToString() + "Hz", "Conflict", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                pmd_sdk.setRegister(PmdSdk.AddressRegistersPmdSdk.Sequence0FrameTime, val);
                tbFrameRate.BackColor = Color.Green;
            }
            catch (Exception ex)
            {
                tbFrameRate.BackColor = Color.Red;
            }

            timerFrameRateColor.Enabled = false;
            timerFrameRateColor.Interval = 1000;
            timerFrameRateColor.Enabled = true;
        }

        /// <summary>
        /// write phase time on the board
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bttnPhaseTimeSet_Click(object sender, EventArgs e)
        {
            long val;
            try
            {
                // Phase time goes into the same Sequence0FrameTime register as the frame rate, but
                // as typed, without conversion.
                val = Convert.ToUInt16(tbPhaseTime.Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Enter a valid frame time, please");
                return;
            }

            try
            {
                int int_time = (int)pmd_sdk.getRegister(PmdSdk.AddressRegistersPmdSdk.Sequence0IntTime);
                // 0 passes this check; any other value must be at least the integration time plus
                // 1500.
                if (val < (int_time + 1500) && val != 0)
                {
                    MessageBox.Show("Minimum Phase time for an integration time of " + int_time + "µs is " + (int_time + 1500).ToString() + "µs (or 0µs)", "Conflict", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                pmd_sdk.setRegister(PmdSdk.AddressRegistersPmdSdk.Sequence0FrameTime, val);
                tbPhaseTime.BackColor = Color.Green;
            }
            catch (Exception ex)
            {
                tbPhaseTime.BackColor = Color.Red;
            }

            timerFrameRateColor.Enabled = false;
            timerFrameRateColor.Interval = 1000;
            timerFrameRateColor.Enabled = true;
        }

        /// <summary>
        /// read back frame time from the board
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bttnFrameRateGet_Click(object sender, EventArgs e)
        {
            try
            {
                // Reads the frame time register and fills both the frame rate box and the phase
                // time box from it.
                long val = pmd_sdk.getRegister(PmdSdk.AddressRegistersPmdSdk.Sequence0FrameTime);

                tbFrameRate.BackColor = Color.Green;
                if (val != 0)
                {
                    // Inverse of bttnFrameRateSet_Click: 6250 gives 1000000 / 25000 = 40.
                    tbFrameRate.Text = Convert.ToString(1000000 / (val * 4));
                }
                else
                {
                    // With a frame time of 0, the rate is derived from the integration time. For
                    // an integration time of 1000 this gives 250000 / 2500 = 100, the same figure
                    // bttnFrameRateSet_Click reports as the maximum.
                    int int_time = (int)pmd_sdk.getRegister(PmdSdk.AddressRegistersPmdSdk.Sequence0IntTime);
                    tbFrameRate.Text = (250000 / (int_time + 1500)).ToString();
                }
                tbPhaseTime.BackColor = Color.Green;
                // The raw register value goes into the phase time box.
                tbPhaseTime.Text = Convert.ToString(val);
            }
            catch (Exception ex)
            {
                tbFrameRate.BackColor = Color.Red;
                tbPhaseTime.BackColor = Color.Red;
            }

            timerFrameRateColor.Enabled = false;
            timerFrameRateColor.Interval = 1000;
            timerFrameRateColor.Enabled = true;
        }

        /// <summary>
        /// write value to custom register
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bttnCustomRegSet_Click(object sender, EventArgs e)
        {
            long addr;
            try
            {
                // The address is parsed as hexadecimal and the value below as decimal, both within
                // 0..65535.
                addr = Convert.ToUInt16(tbCustomRegAddr.Text, 16);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Enter a valid register address, please");
                return;
            }

            long val;
            try
            {
                val = Convert.ToUInt16(tbCustomRegValue.Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Enter a valid register value, please");
                return;
            }

            try
            {
                // Any parsed address is cast to the register enum, so registers without a named
                // member can be written too.
                pmd_sdk.setRegister((PmdSdk.AddressRegistersPmdSdk)addr, val);
                tbCustomRegValue.BackColor = Color.Green;
            }
            catch (Exception ex)
            {
                tbCustomRegValue.BackColor = Color.Red;
            }

            timerCustomRegColor.Enabled = false;
            timerCustomRegColor.Interval = 1000;
            timerCustomRegColor.Enabled = true;
        }

        /// <summary>
        /// read value of custom register
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bttnCustomRegGet_Click(object sender, EventArgs e)
        {
            long addr;
            try
            {
                addr = Convert.ToUInt16(tbCustomRegAddr.Text, 16);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Enter a valid register address, please");
                return;
            }

            try
            {
                long val = pmd_sdk.getRegister((PmdSdk.AddressRegistersPmdSdk)addr);

                tbCustomRegValue.BackColor = Color.Green;
                tbCustomRegValue.Text = Convert.ToString(val);
            }
            catch (Exception ex)
            {
                tbCustomRegValue.BackColor = Color.Red;
            }

            timerCustomRegColor.Enabled = false;
            timerCustomRegColor.Interval = 1000;
            timerCustomRegColor.Enabled = true;
        }
        /// <summary>
        /// Start or stop connection to visualization service and data streaming thread
        /// </summary>
        private void bttnConnectionToggle_Click(object sender, EventArgs e)
        {
            // Goes through the one-shot timer rather than calling connectionTogglePmdSdk directly;
            // the toggle runs on the next tick.
            timerConnectionTogglePmdSdk.Interval = 200;
            timerConnectionTogglePmdSdk.Enabled = true;
        }

        private delegate void connectionTogglePmdSdkDelegate();
        /// <summary>
        /// Runs on the GUI thread, from the timer tick or from FormClosing, and connects or
        /// disconnects depending on whether pmd_sdk is null.
        /// </summary>
        private void connectionTogglePmdSdk()
        {
            // - start connection
            if (pmd_sdk == null)
            {
                // - connect to PmdSdk            
                try
                {
                    lbConnectionState.Text = "Connecting...";
                    // Repaints the group at once, so the status text shows before the blocking
                    // constructor call.
                    this.groupDataInterface.Refresh();
                    // If this throws, pmd_sdk stays null and no receiver thread starts, so the
                    // next click retries.
                    pmd_sdk = new PmdSdk("digicam", "", "digicamproc", "");

                    // - start thread that reads image data from data interface
                    streamReceiverThread = new System.Threading.Thread(streamReceiver);
                    streamReceiverThread.Name = "StreamReceiver";
                    streamReceiverThread.Start();

                    // - update GUI
                    bttnConnectionToggle.Text = "Disconnect";
                    lbConnectionState.Text = "Connected: " + pmd_sdk.getDevicePonSn();
                }
                catch (Exception ex)
                {
                    // - update GUI
                    bttnConnectionToggle.Text = "Connect";
                    lbConnectionState.Text = "Could not connect: " + ex.Message;
                }
            }

            // - shutdown connection
            else
            {
                // - stop thread
                lbConnectionState.Text = "Disconnecting...";
                this.groupDataInterface.Refresh();
                // Shutdown order: stop the receiver, clear queued source data, close the
                // connection, then set pmd_sdk to null.
                abortStreamReceiverThread = true;
                // This waits on the GUI thread until streamReceiver sees the abort flag and leaves
                // its loop. Events are pumped meanwhile, so that its Invoke of an error can finish.
                do
                {
                    Application.DoEvents();
                } while (streamReceiverThread.IsAlive);
                streamReceiverThread = null;

                // - drop the frames still queued, once sourceDataHandler is out of pmd_sdk.getData
                lock (sourceDataQueue)
                {
                    sourceDataQueue.Clear();
                }

                // - disconnect from PmdSdk
                try
                {
                    pmd_sdk.Close();

                    // - update GUI
                    lbConnectionState.Text = "Disconnected";
                }
                catch (Exception ex)
                {
                    // - update GUI
                    lbConnectionState.Text = "Connection disrupted: " + ex.Message;
                }
                // Cleared even when Close fails, so the next toggle connects afresh.
                pmd_sdk = null;
                bttnConnectionToggle.Text = "Connect";
            }
        }

        /// <summary>
        /// Toggles between zoom/cut off mode for 1:1 image display
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbImageZoom_CheckedChanged(object sender, EventArgs e)
        {
            // Checked means original size (Normal), which also changes how
            // pbChannel1Image_MouseMove maps the cursor.
            if (cbImageZoom.Checked)
            {
                pbChannel1Image.SizeMode = PictureBoxSizeMode.Normal;
                pbChannel2Image.SizeMode = PictureBoxSizeMode.Normal;
            }
            else
            {
                pbChannel1Image.SizeMode = PictureBoxSizeMode.Zoom;
                pbChannel2Image.SizeMode = PictureBoxSizeMode.Zoom;
            }
        }

        private void bttnSrcCmd_Click(object sender, EventArgs e)
        {
            // A fixed phrase answers with a message box and sends nothing.
            if (this.txtSrcProcCmd.Text == "this is awesome")
            {
                MessageBox.Show("Thank you! You're very smart.");
                return;
            }
            try
            {
                // Without a connection this call throws and the message is shown; the status line
                // is then left unchanged.
                pmd_sdk.execSourceCmd(this.txtSrcProcCmd.Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            if (pmd_sdk != null)
            {
                this.lbSrcProcCmdResult.Text = pmd_sdk.getStatusMsg();
            }
        }

        private void bttnProcCmd_Click(object sender, EventArgs e)
        {
            if (this.txtSrcProcCmd.Text == "this is awesome")
            {
                MessageBox.Show("Thank you! You're very smart.");
                return;
            }
            try
            {
                // Same flow as bttnSrcCmd_Click, but through execProcessingCmd.
                pmd_sdk.execProcessingCmd(this.txtSrcProcCmd.Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            if (pmd_sdk != null)
            {
                this.lbSrcProcCmdResult.Text = pmd_sdk.getStatusMsg();
            }
        }

        private void Argos3dP100VisualizerForm_Resize(object sender, EventArgs e)
        {
            // Each picture box takes just under half the form width, with a 4:3 height. For
            // example, a width of 1020 gives boxes 495 wide and 371 high, with the second starting
            // at 505.
            pbChannel1Image.Width = (this.Size.Width / 2) - 15;
            pbChannel1Image.Height = pbChannel1Image.Width * 3 / 4;
            pbChannel1Image.Left = 5;

            pbChannel2Image.Width = (this.Size.Width / 2) - 15;
            pbChannel2Image.Height = pbChannel2Image.Width * 3 / 4;
            pbChannel2Image.Left = (this.Size.Width / 2) - 5;
        }

        private void Argos3dP100VisualizerForm_FormClosing(object sender, FormClosingEventArgs e)
        {

            // The source handler is stopped before disconnecting, so it no longer calls
            // pmd_sdk.getData while the connection is closed and set to null. The handler threads
            // are asked to leave their loops instead of being aborted, which can crash Mono, and
            // events are pumped meanwhile so that an Invoke of theirs can finish.
            abortHandlerThreads = true;
            // The release wakes sourceDataHandler from WaitOne so it can see the flag; without it
            // the thread would keep waiting when no data arrives.
            sourceDataQueueSem.Release();
            while (sourceDataHandlerThread.IsAlive)
            {
                Application.DoEvents();
            }

            // - stop connection to visualization service and data streaming thread
            if (pmd_sdk != null)
            {
                // Disconnects while frameHandler still runs, using the same path as the button.
                connectionTogglePmdSdk();
            }

            // frameHandler is woken only now, so frames queued before the disconnect may still be
            // drawn while it drains.
            frameQueueSem.Release();
            while (frameHandlerThread.IsAlive)
            {
                Application.DoEvents();
            }

            // - wait until streamReceiverThread finished
            if (streamReceiverThread != null)
            {
                // Unlike the waits above, this loop pumps no events.
                abortStreamReceiverThread = true;
                do
                {
                } while (streamReceiverThread.IsAlive);
            }
            
        }

        /// <summary>
        /// Restores the normal colour after the one-second flash and stops the timer, so it fires
        /// once.
        /// </summary>
        private void timerTintColor_Tick(object sender, EventArgs e)
        {
            tbTint.BackColor = Color.White;

            timerTintColor.Enabled = false;
        }

        /// <summary>
        /// Runs every 1000 ms from the constructor on. On a first start, the first tick shows the
        /// about box and clears the flag, so it is shown only once.
        /// </summary>
        private void timerFrameRate_Tick(object sender, EventArgs e)
        {
            if (Properties.Settings.Default.first_start)
            {
                Properties.Settings.Default.first_start = false;
                Properties.Settings.Default.Save();
                this.pictureBox1_Click(null, null);
            }

            // Counts since the previous tick; for example, totals of 1200 and then 1240 give 40
            // frames in the last second.
            int frameRateDrawn = this.framesDrawnCounter - framesDrawnCounterTemp;
            framesDrawnCounterTemp = this.framesDrawnCounter;
            int frameRateReceived = this.framesReceivedCounter - framesReceivedCounterTemp;
            framesReceivedCounterTemp = this.framesReceivedCounter;
            // Tick handlers run on the GUI thread, so Invoke here executes the update directly.
            this.Invoke((MethodInvoker)(() => {
                lblFramerateDrawn.Text = frameRateDrawn.ToString();
                lblFramerateRecv.Text = frameRateReceived.ToString();
            }));
        }

        private void timerFrameRateColor_Tick(object sender, EventArgs e)
        {
            tbFrameRate.BackColor = Color.White;
            tbPhaseTime.BackColor = Color.White;

            timerFrameRateColor.Enabled = false;
        }

        private void timerCustomRegColor_Tick(object sender, EventArgs e)
        {
            tbCustomRegValue.BackColor = Color.White;

            timerCustomRegColor.Enabled = false;
        }

        /// <summary>
        /// Runs the toggle once; disabling afterwards makes each enable a single request.
        /// </summary>
        private void timerConnectionTogglePmdSdk_Tick(object sender, EventArgs e)
        {
            connectionTogglePmdSdk();

            timerConnectionTogglePmdSdk.Enabled = false;
        }

        /// <summary>
        /// When mouse is on picture box, its position is shown on the image statistics
        /// </summary>
        private void pbChannel1Image_MouseLeave(object sender, EventArgs e)
        {
            // Shared by both picture boxes. Leaving either one deselects the pixel, which stops
            // statistics gathering in sourceDataHandler.
            this.mouse_pos_x = -1;
            this.mouse_pos_y = -1;
        }

        /// <summary>
        /// Converts the cursor position on either picture box into image pixel coordinates, and
        /// restarts the statistics whenever the selected pixel changes.
        /// </summary>
        private void pbChannel1Image_MouseMove(object sender, MouseEventArgs e)
        {
            int old_mouse_pos_x = this.mouse_pos_x;
            int old_mouse_pos_y = this.mouse_pos_y;
            try
            {
                PictureBox sender_pb = (PictureBox)sender;
                if(sender_pb.Image == null)
                {
                    return;
                }
                if (cbImageZoom.Checked)
                {
                    // In original-size mode the image sits at the top-left, so control and image
                    // coordinates match. Outside the image, the pixel is cleared.
                    this.mouse_pos_x = e.X;
                    this.mouse_pos_y = e.Y;
                    if(this.mouse_pos_x < 0
                        || this.mouse_pos_x >= sender_pb.Image.Width
                        || this.mouse_pos_y < 0
                        || this.mouse_pos_y >= sender_pb.Image.Height)
                    {
                        this.mouse_pos_x = -1;
                        this.mouse_pos_y = -1;
                    }
                    return;
                }

                // In zoom mode the image is fitted with its aspect ratio and centred. Example: box
                // 500x300, image 160x120, ratio 1.333. Since 300 * 1.333 = 400 is not above 500,
                // the shown image is 400x300 with 50 px margins left and right.
                double pic_ratio = (double)sender_pb.Image.Width / (double)sender_pb.Image.Height;

                int new_width = 0;
                int new_height = 0;
                if (sender_pb.Height * pic_ratio > sender_pb.Width)
                {
                    new_width = sender_pb.Width;
                    new_height = (int)(sender_pb.Width / pic_ratio);
                }
                else
                {
                    new_height = sender_pb.Height;
                    new_width = (int)(sender_pb.Height * pic_ratio);
                }
                double new_e_x = e.X - (double)(sender_pb.Width - new_width) / 2;
                double new_e_y = e.Y - (double)(sender_pb.Height - new_height) / 2;

                // Control-to-image scale, continuing the example: 160 / 400 = 0.4. A cursor at
                // (250, 150) becomes (200, 150) after removing the margin and maps to (81, 61),
                // including the +1.
                pic_ratio = (double)sender_pb.Image.Width / (double)new_width;
                this.mouse_pos_x = (int)(new_e_x * pic_ratio) + 1;
                this.mouse_pos_y = (int)(new_e_y * pic_ratio) + 1;
            }
            catch
            {
                // Any failure, such as a sender that is not a PictureBox, deselects the pixel.
                this.mouse_pos_x = -1;
                this.mouse_pos_y = -1;
            }

            // - in case the mouse moved to a different position, we have to clear the statistics
            if(this.mouse_pos_x != old_mouse_pos_x || this.mouse_pos_y != old_mouse_pos_y)
            {
                // Resetting keeps values from different pixels out of one batch.
                this.statistics_ch1.Reset();
                this.statistics_ch2.Reset();
                this.Invoke((MethodInvoker)(() => {
                    lbAvgCh1.Text = "n.a.";
                    lbStddevCh1.Text = "n.a.";
                    lbAvgCh2.Text = "n.a.";
                    lbStddevCh2.Text = "n.a.";
                }));
            }
        }

        /// <summary>
        /// Saves the text as typed, even if invalid, then applies it. Unparsable input keeps 1 and
        /// values below 1 become 1, both marking the box orange; for example, "0" gives a batch
        /// size of 1.
        /// </summary>
        private void txtStatsFrameCount_TextChanged(object sender, EventArgs e)
        {
            // - store this value to settings
            Properties.Settings.Default.buffer_length_stat = txtStatsFrameCount.Text;
            Properties.Settings.Default.Save();

            // - set statistics count for frames
            int buffer_length_stat = 1;
            try
            {
                buffer_length_stat = Convert.ToInt32(txtStatsFrameCount.Text);
                txtStatsFrameCount.BackColor = Color.White;
            }
            catch
            {
                txtStatsFrameCount.BackColor = Color.Orange;
            }
            if(buffer_length_stat < 1)
            {
                buffer_length_stat = 1;
                txtStatsFrameCount.BackColor = Color.Orange;
            }
            this.statistics_ch1.MaxSize = buffer_length_stat;
            this.statistics_ch2.MaxSize = buffer_length_stat;
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string url = "https://support.vendor.example/wiki/PMDSDK_/_PMDMDK_User_Manual";
            // Mono does not open an address through the shell, so on Linux it is handed to
            // xdg-open.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                System.Diagnostics.Process.Start("xdg-open", url);
            else
                System.Diagnostics.Process.Start(url);
        }

        /// <summary>
        /// Builds the about text and shows it in an information dialog; timerFrameRate_Tick also
        /// calls it on first start.
        /// </summary>
        private void pictureBox1_Click(object sender, EventArgs e)
        {
            string info = "";

            // Version.ToString(3) shows major, minor and build; the next line shows the full
            // four-part version.
            info += "Argos3D - P100 Visualizer V" + Assembly.GetExecutingAssembly().GetName().Version.ToString(3) + Environment.NewLine;
            info += "Build: " + Assembly.GetExecutingAssembly().GetName().Version.ToString() + Environment.NewLine;
            info += Environment.NewLine;
            info += "© Copyright Velbeza GmbH 2013" + Environment.NewLine;
            info += Environment.NewLine;
            info += "No warranty" + Environment.NewLine;
            info += "This program is distributed as it is, without warranty of any kind, either expressed or implied, including, ";
            info += "but not limited to, the implied warranties of merchantability and fitness for a particular purpose." + Environment.NewLine;
            info += Environment.NewLine;
            info += "www.vendor.example" + Environment.NewLine;
            info += Environment.NewLine;
            info += "Click on the Velbeza logo in order to see this information again.";
            MessageBox.Show(info,
                                "About this software",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Information,
                                MessageBoxDefaultButton.Button1,
                                (MessageBoxOptions)0,
                                "http://vendor.example");
        }

        /// <summary>
        /// Saved on every change and restored by the constructor.
        /// </summary>
        private void txtSrcProcCmd_TextChanged(object sender, EventArgs e)
        {
            // - store this value to settings
            Properties.Settings.Default.src_proc_cmd = this.txtSrcProcCmd.Text;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Parses the minimum into the offset, falling back to 0 when it is unparsable or negative.
        /// It then re-runs the maximum handler, because the scale depends on the offset.
        /// </summary>
        private void tbChannel1RangeMin_TextChanged(object sender, EventArgs e)
        {
            // - store this value to settings
            Properties.Settings.Default.range_min_ch1 = tbChannel1RangeMin.Text;
            Properties.Settings.Default.Save();

            try
            {
                this.offsetDist = Convert.ToInt32(tbChannel1RangeMin.Text);
                tbChannel1RangeMin.BackColor = Color.White;
            }
            catch
            {
                this.offsetDist = 0;
                tbChannel1RangeMin.BackColor = Color.Orange;
            }
            if (this.offsetDist < 0)
            {
                this.offsetDist = 0;
                tbChannel1RangeMin.BackColor = Color.Orange;
            }
            this.tbChannel1RangeMax_TextChanged(null, null);
        }

        private void tbChannel1RangeMax_TextChanged(object sender, EventArgs e)
        {
            // - store this value to settings
            Properties.Settings.Default.range_max_ch1 = tbChannel1RangeMax.Text;
            Properties.Settings.Default.Save();

            try
            {
                // The scale is max minus min, so 500..3500 gives 3000. When max does not exceed
                // min, e.g. 4000..3500, the scale falls back to 3500 and the box turns orange.
                this.scaleDist = Convert.ToInt32(tbChannel1RangeMax.Text) - this.offsetDist;
                tbChannel1RangeMax.BackColor = Color.White;
            }
            catch
            {
                this.scaleDist = 3500;
                tbChannel1RangeMax.BackColor = Color.Orange;
            }
            if (this.scaleDist <= 0)
            {
                this.scaleDist = 3500;
                tbChannel1RangeMax.BackColor = Color.Orange;
            }
        }

        /// <summary>
        /// Same as channel 1, for offsetAmp and scaleAmp, with a fallback scale of 2500.
        /// </summary>
        private void tbChannel2RangeMin_TextChanged(object sender, EventArgs e)
        {
            // - store this value to settings
            Properties.Settings.Default.range_min_ch2 = tbChannel2RangeMin.Text;
            Properties.Settings.Default.Save();

            try
            {
                this.offsetAmp = Convert.ToInt32(tbChannel2RangeMin.Text);
                tbChannel2RangeMin.BackColor = Color.White;
            }
            catch
            {
                this.offsetAmp = 0;
                tbChannel2RangeMin.BackColor = Color.Orange;
            }
            if (this.offsetAmp < 0)
            {
                this.offsetAmp = 0;
                tbChannel2RangeMin.BackColor = Color.Orange;
            }
            this.tbChannel2RangeMax_TextChanged(null, null);
        }

        private void tbChannel2RangeMax_TextChanged(object sender, EventArgs e)
        {
            // - store this value to settings
            Properties.Settings.Default.range_max_ch2 = tbChannel2RangeMax.Text;
            Properties.Settings.Default.Save();

            try
            {
                this.scaleAmp = Convert.ToInt32(tbChannel2RangeMax.Text) - this.offsetAmp;
                tbChannel2RangeMax.BackColor = Color.White;
            }
            catch
            {
                this.scaleAmp = 2500;
                tbChannel2RangeMax.BackColor = Color.Orange;
            }
            if (this.scaleAmp <= 0)
            {
                this.scaleAmp = 2500;
                tbChannel2RangeMax.BackColor = Color.Orange;
            }
        }

        /// <summary>
        /// Saved on every change so the constructor restores it.
        /// </summary>
        private void tbCustomRegAddr_TextChanged(object sender, EventArgs e)
        {
            // - store this value to settings
            Properties.Settings.Default.reg_addr = tbCustomRegAddr.Text;
            Properties.Settings.Default.Save();
        }
    }
}
