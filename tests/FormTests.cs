/*
 * Drives the main window through FormDriver, one test per feature: connecting and disconnecting,
 * live drawing, timing and register controls, the command line, image scaling and layout, pixel
 * statistics, stored settings, the about box and help link, shutdown, checks between times, bad
 * range input, the colour ramp and temperature warnings. Each test builds its own window, waits on
 * labels, counters or threads instead of fixed delays, and closes the window when done so that the
 * next test can take the device. Settings.Default is shared and persists between tests, so tests
 * whose assertions depend on the range limits set those limits first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Argos_3D_P100_Visualizer.Properties;
using Xunit;
using Addr = Argos_3D_P100_Visualizer.PmdSdk.AddressRegistersPmdSdk;

namespace Argos_3D_P100_Visualizer.Tests
{
    /// <summary>
    /// One test a job of the main window, against the camera stand-in, then the form's own rules.
    /// </summary>
    public class FormTests
    {
        /// <summary>
        /// Takes the device through a second PmdSdk; while this object stays open, the window's
        /// connect fails with the already-in-use message, and callers must Close it.
        /// </summary>
        static PmdSdk HoldDevice()
        {
            return new PmdSdk("digicam", "", "digicamproc", "");
        }

        /// <summary>
        /// Reads the register from the window's own PmdSdk, so assertions see the value that
        /// reached the device rather than what a text box shows.
        /// </summary>
        static long Register(FormDriver form, Addr addr)
        {
            return form.Get<PmdSdk>("pmd_sdk").getRegister(addr);
        }

        /// <summary>
        /// Reads from the bitmap behind the picture box in image coordinates, whatever its size
        /// mode; a box with no image yet makes this throw.
        /// </summary>
        static Color Pixel(FormDriver form, string pictureBox, int x, int y)
        {
            return ((Bitmap)form.Get<PictureBox>(pictureBox).Image).GetPixel(x, y);
        }

        [Fact]
        public void StartShowsSettingsVersionAndConnects()
        {
            // Changed before the window exists, and the box must show it afterwards, so the window
            // takes its box values from the settings when it is built.
            Settings.Default.range_max_ch1 = "3000";
            using (FormDriver form = new FormDriver())
            {
                Assert.Equal("3000", form.Text("tbChannel1RangeMax"));
                Assert.EndsWith(" V1.0.0", form.Form.Text);
                form.WaitConnected();
                Assert.Equal("Connected: Argos3D - P100, S/N 160-0001-1-000291", form.Text("lbConnectionState"));
            }
        }

        [Fact]
        public void FirstStartShowsAboutBoxOnce()
        {
            using (FormDriver form = new FormDriver(firstStart: true))
            {
                // The action is empty because the window's own start opens the box; the driver's
                // timer answers it while waiting.
                string about = FormDriver.AnswerMessageBox(() => { }, DialogResult.OK);
                Assert.StartsWith("About this software: Argos3D - P100 Visualizer V1.0.0", about);
                // Showing the box clears the flag, so a later start does not show it again.
                Assert.False(Settings.Default.first_start);
            }
        }

        [Fact]
        public void ConnectionButtonToggles()
        {
            using (FormDriver form = new FormDriver())
            {
                form.WaitConnected();
                Assert.Equal("Disconnect", form.Text("bttnConnectionToggle"));
                // a backlog the source handler is still working through when the connection goes
                // is dropped, not turned into data after the close
                PmdSdk sdk = form.Get<PmdSdk>("pmd_sdk");
                // One real descriptor with its data, enqueued 10000 times under the queue's own
                // lock, forms the backlog.
                PmdSdk.SourceDataSTRUCT source = new PmdSdk.SourceDataSTRUCT { descr = sdk.Update(), sourceData = sdk.getSourceData() };
                Queue<PmdSdk.SourceDataSTRUCT> queue = form.Get<Queue<PmdSdk.SourceDataSTRUCT>>("sourceDataQueue");
                lock (queue)
                    for (int i = 0; i < 10000; i++)
                        queue.Enqueue(source);
                // One release wakes the source handler, which starts on the backlog while the
                // click below disconnects.
                form.Get<Semaphore>("sourceDataQueueSem").Release();
                form.Click("bttnConnectionToggle");
                FormDriver.WaitFor(() => form.Text("lbConnectionState") == "Disconnected", "the disconnect");
                Assert.Equal("Connect", form.Text("bttnConnectionToggle"));
                // Checked once the label reads Disconnected, so the backlog must already be gone
                // by then.
                Assert.Empty(queue);

                // While the device is held, the click fails; the label gives the reason and the
                // button still offers another connect.
                PmdSdk other = HoldDevice();
                form.Click("bttnConnectionToggle");
                FormDriver.WaitFor(() => form.Text("lbConnectionState") != "Disconnected", "the connect");
                Assert.Equal("Could not connect: PmdSdk is already in use", form.Text("lbConnectionState"));
                // Releasing the device lets the third click connect normally.
                other.Close();

                form.Click("bttnConnectionToggle");
                form.WaitConnected();
                form.WaitFrame();

                // a camera lost while streaming: the receiver is left waiting to show its error
                // when Disconnect begins, and Disconnect still finishes
                form.Get<PmdSdk>("pmd_sdk").Close();
                // Closing the window's own PmdSdk makes its next update fail, which the receiver
                // reports in the label.
                FormDriver.WaitFor(() => form.Text("lbConnectionState").StartsWith("Update failed!"), "the lost camera");
                form.Click("bttnConnectionToggle");
                // Sleeping blocks the window's thread without pumping messages, so anything the
                // receiver sends to the window stays pending while Disconnect runs.
                Thread.Sleep(300);
                FormDriver.WaitFor(() => form.Text("bttnConnectionToggle") == "Connect", "the disconnect");
                // The final label reports the failed close of a device that was already closed.
                Assert.StartsWith("Connection disrupted: PmdSdk Close failed!", form.Text("lbConnectionState"));
            }
        }

        [Fact]
        public void LiveViewDrawsFramesWithCounterRatesAndTemperature()
        {
            // Reset to the defaults because earlier tests may have stored other limits, and the
            // colour checks below depend on these.
            Settings.Default.range_min_ch1 = "0";
            Settings.Default.range_max_ch1 = "3500";
            Settings.Default.range_min_ch2 = "0";
            Settings.Default.range_max_ch2 = "2500";
            using (FormDriver form = new FormDriver())
            {
                form.WaitConnected();
                form.WaitFrame();
                int counter = int.Parse(form.Text("lblFrameCounter"));
                form.WaitFrame();
                Assert.True(int.Parse(form.Text("lblFrameCounter")) > counter);
                // Polled because the received rate takes time to build; drawing may be slower, so
                // only a nonzero drawn rate is required.
                FormDriver.WaitFor(() => int.Parse(form.Text("lblFramerateRecv")) > 50, "the received frame rate");
                Assert.True(int.Parse(form.Text("lblFramerateDrawn")) > 0);
                // The same temperature in two units: 50 × 9 / 5 + 32 = 122.
                Assert.Equal("50.0 / 122.0", form.Text("lblTemperature"));

                // the wall at 2000 mm lies in the green-to-cyan band, the box at 1000 mm in yellow-to-green
                Color wall = Pixel(form, "pbChannel1Image", 20, 20);
                // On 0 to 3500 the ramp has four bands of 875 mm; 2000 mm is 250 mm into the third
                // band, 250 / 875 × 255 ≈ 73 blue.
                Assert.Equal(0, wall.R);
                Assert.Equal(255, wall.G);
                Assert.InRange(wall.B, 60, 85);
                Color box = Pixel(form, "pbChannel1Image", 80, 60);
                // 1000 mm is 125 mm into the second band, so red falls from 255 by 125 / 875 × 255
                // ≈ 36, to about 219.
                Assert.InRange(box.R, 210, 230);
                Assert.Equal(255, box.G);
                Assert.Equal(0, box.B);
                // amplitude 396 of 2500 is grey 40
                Assert.Equal(Color.FromArgb(40, 40, 40), Pixel(form, "pbChannel2Image", 20, 20));
            }
        }

        [Fact]
        public void IntegrationTimeSetAndGet()
        {
            using (FormDriver form = new FormDriver())
            {
                form.WaitConnected();
                // 1200 is written, then read back into an emptied box, so the Get button must
                // refill it from the device.
                form.Type("tbTint", "1200");
                form.Click("bttnTintSet");
                // A green background marks a write the device accepted.
                Assert.Equal(Color.Green, form.Get<TextBox>("tbTint").BackColor);
                form.Type("tbTint", "");
                form.Click("bttnTintGet");
                Assert.Equal("1200", form.Text("tbTint"));
                // The warmer LED shows 54 °C, 54 × 1.8 + 32 = 129.2 °F.
                FormDriver.WaitFor(() => form.Text("lblTemperature") == "54.0 / 129.2", "the warmer LED");
            }
        }

        [Fact]
        public void FrameRateAndPhaseTimeSetAndGet()
        {
            using (FormDriver form = new FormDriver())
            {
                form.WaitConnected();
                form.Type("tbFrameRate", "40");
                form.Click("bttnFrameRateSet");
                Assert.Equal(Color.Green, form.Get<TextBox>("tbFrameRate").BackColor);
                // At 40 Hz a frame lasts 25000 µs, and the register holds a quarter of that, 6250.
                Assert.Equal(6250, Register(form, Addr.Sequence0FrameTime));
                form.Type("tbFrameRate", "");
                // The phase-time Get button also fills the frame-rate box from the same register.
                form.Click("bttnPhaseTimeGet");
                Assert.Equal("40", form.Text("tbFrameRate"));
                Assert.Equal("6250", form.Text("tbPhaseTime"));

                form.Type("tbPhaseTime", "0");
                form.Click("bttnPhaseTimeSet");
                form.Click("bttnPhaseTimeGet");
                // A phase time of 0 is shown as 100 Hz, not computed from the zero.
                Assert.Equal("100", form.Text("tbFrameRate"));
                Assert.Equal("0", form.Text("tbPhaseTime"));
            }
        }

        [Fact]
        public void AnyRegisterSetAndGet()
        {
            using (FormDriver form = new FormDriver())
            {
                form.WaitConnected();
                // Address and value are typed as decimal text; the value box is cleared before
                // Get, so the read must refill it.
                form.Type("tbCustomRegAddr", "86");
                form.Type("tbCustomRegValue", "25");
                form.Click("bttnCustomRegSet");
                Assert.Equal(Color.Green, form.Get<TextBox>("tbCustomRegValue").BackColor);
                form.Type("tbCustomRegValue", "");
                form.Click("bttnCustomRegGet");
                Assert.Equal("25", form.Text("tbCustomRegValue"));

                form.Type("tbCustomRegAddr", "102");
                form.Type("tbCustomRegValue", "0");
                form.Click("bttnCustomRegSet");
                // The status after writing register 102 is checked on PmdSdk itself, not through
                // the form.
                Assert.Equal("OK (SetBilateralFilter off)", form.Get<PmdSdk>("pmd_sdk").getStatusMsg());

                form.Type("tbCustomRegAddr", "10B");
                form.Click("bttnCustomRegGet");
                // An address the window refuses turns the value box red.
                Assert.Equal(Color.Red, form.Get<TextBox>("tbCustomRegValue").BackColor);
            }
        }

        [Fact]
        public void CommandLineSendsToSourceAndProcessing()
        {
            using (FormDriver form = new FormDriver())
            {
                form.WaitConnected();
                // Both command buttons use the same text box and the same result label, which
                // shows the answer followed by the command in brackets.
                form.Type("txtSrcProcCmd", "GetRegister 5");
                form.Click("bttnSrcCmd");
                Assert.Equal("160 (GetRegister 5)", form.Text("lbSrcProcCmdResult"));
                form.Type("txtSrcProcCmd", "SetBilateralFilter off");
                form.Click("bttnProcCmd");
                Assert.Equal("OK (SetBilateralFilter off)", form.Text("lbSrcProcCmdResult"));
            }
        }

        [Fact]
        public void ImageDisplayScalesZoomsAndLaysOut()
        {
            using (FormDriver form = new FormDriver())
            {
                form.WaitConnected();
                // Range boxes take effect as they are typed, with no button, so the next drawn
                // frame already uses the new limits.
                form.Type("tbChannel1RangeMin", "0");
                form.Type("tbChannel1RangeMax", "1000");
                form.Type("tbChannel2RangeMin", "0");
                form.Type("tbChannel2RangeMax", "500");
                form.WaitFrame();
                // the wall beyond the range's end is drawn in its last colour
                Assert.Equal(Color.FromArgb(0, 0, 255), Pixel(form, "pbChannel1Image", 20, 20));
                // 396 / 500 × 255 ≈ 201.96, drawn as 202.
                Assert.Equal(Color.FromArgb(202, 202, 202), Pixel(form, "pbChannel2Image", 20, 20));

                // Checking the box sets Normal mode and clearing it sets Zoom.
                form.Get<CheckBox>("cbImageZoom").Checked = true;
                Assert.Equal(PictureBoxSizeMode.Normal, form.Get<PictureBox>("pbChannel2Image").SizeMode);
                form.Get<CheckBox>("cbImageZoom").Checked = false;
                Assert.Equal(PictureBoxSizeMode.Zoom, form.Get<PictureBox>("pbChannel1Image").SizeMode);

                // At 1200 wide each picture is 585 wide, at x 5 and x 5 + 585 + 5 = 595, and 585 ×
                // 3 / 4 = 438.75 gives a height of 438.
                form.Form.Size = new Size(1200, 800);
                Assert.Equal(new Rectangle(5, form.Get<PictureBox>("pbChannel1Image").Top, 585, 438), form.Get<PictureBox>("pbChannel1Image").Bounds);
                Assert.Equal(595, form.Get<PictureBox>("pbChannel2Image").Left);
            }
        }

        [Fact]
        public void PixelStatisticsUnderThePointer()
        {
            using (FormDriver form = new FormDriver())
            {
                form.WaitConnected();
                form.WaitFrame();
                form.Type("txtStatsFrameCount", "5");
                // In Normal mode pointer position (20, 20) is image pixel (20, 20); the move
                // handler is called directly, as if the pointer had moved.
                form.Get<CheckBox>("cbImageZoom").Checked = true;
                form.Call("pbChannel1Image_MouseMove", form.Get<PictureBox>("pbChannel1Image"), new MouseEventArgs(MouseButtons.None, 0, 20, 20, 0));
                FormDriver.WaitFor(() => form.Text("lbAvgCh1") != "n.a." && form.Text("lbStddevCh2") != "n.a.", "the statistics");
                // One more frame makes sure the labels come from the buffer of 5 set above.
                form.WaitFrame();

                Assert.Equal("(x, y): (20, 20)", form.Text("lbStatisticsPos"));
                Assert.Equal("396", form.Text("lbCurrValCh2"));
                Assert.EndsWith("/5", form.Text("lblStatisticsQueueCount"));
                Assert.InRange(double.Parse(form.Text("lbAvgCh1")), 1980, 2020);
                // Channel 1 varies slightly from frame to frame, while channel 2 holds exactly
                // 396, so its mean has no spread and its deviation is 0.0.
                Assert.InRange(double.Parse(form.Text("lbStddevCh1")), 0.1, 20);
                Assert.Equal("396.0", form.Text("lbAvgCh2"));
                Assert.Equal("0.0", form.Text("lbStddevCh2"));
            }
        }

        [Fact]
        public void SettingsAreKeptBetweenRunsAndUpgraded()
        {
            using (FormDriver form = new FormDriver())
            {
                // The typed values must survive the close, the Save below and the Reload.
                form.Type("tbChannel1RangeMin", "100");
                form.Type("tbChannel1RangeMax", "3100");
                form.Type("tbChannel2RangeMin", "5");
                form.Type("tbChannel2RangeMax", "2000");
                form.Type("txtStatsFrameCount", "7");
                form.Type("tbCustomRegAddr", "81");
                form.Type("txtSrcProcCmd", "GetRegister 4");
            }
            // An older version text makes the next start handle the store as an upgrade, keeping
            // the typed values and recording the running version.
            Settings.Default.ApplicationVersion = "0.9.0.0";
            Settings.Default.Save();
            // the next start reads what was saved
            Settings.Default.Reload();
            using (FormDriver form = new FormDriver())
            {
                // Four-part version here, while the title shows three parts.
                Assert.Equal("1.0.0.0", Settings.Default.ApplicationVersion);
                Assert.Equal("100", form.Text("tbChannel1RangeMin"));
                Assert.Equal("3100", form.Text("tbChannel1RangeMax"));
                Assert.Equal("5", form.Text("tbChannel2RangeMin"));
                Assert.Equal("2000", form.Text("tbChannel2RangeMax"));
                Assert.Equal("7", form.Text("txtStatsFrameCount"));
                Assert.Equal("81", form.Text("tbCustomRegAddr"));
                Assert.Equal("GetRegister 4", form.Text("txtSrcProcCmd"));
            }
        }

        [Fact]
        public void AboutBoxAndCommandReference()
        {
            // A temporary directory placed first on PATH holds an xdg-open script that writes its
            // first argument to a file named opened beside itself, so the link's target can be
            // read back.
            string bin = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string path = Environment.GetEnvironmentVariable("PATH");
            Directory.CreateDirectory(bin);
            File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$1\" > \"$(dirname \"$0\")/opened\"\n");
            new System.Diagnostics.Process { StartInfo = { FileName = "chmod", Arguments = "+x " + Path.Combine(bin, "xdg-open"), UseShellExecute = false } }.Start();
            Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            try
            {
                using (FormDriver form = new FormDriver())
                {
                    // Clicking the picture opens the same about box as a first start.
                    string about = FormDriver.AnswerMessageBox(() => form.Call("pictureBox1_Click", form.Get<PictureBox>("pictureBox1"), EventArgs.Empty), DialogResult.OK);
                    Assert.StartsWith("About this software: Argos3D - P100 Visualizer V1.0.0", about);

                    LinkLabel link = form.Get<LinkLabel>("linkLabel1");
                    // The handler gets the label's first link, as a real click would.
                    form.Call("linkLabel1_LinkClicked", link, new LinkLabelLinkClickedEventArgs(link.Links[0]));
                    string opened = Path.Combine(bin, "opened");
                    // Polled because the script runs in its own process; the file can exist before
                    // echo fills it, hence the non-empty check.
                    FormDriver.WaitFor(() => File.Exists(opened) && File.ReadAllText(opened) != "", "the address to open");
                    Assert.Equal("https://support.vendor.example/wiki/PMDSDK_/_PMDMDK_User_Manual\n", File.ReadAllText(opened));
                }
            }
            finally
            {
                // Restored in finally, so later tests use the normal PATH even when an assertion
                // fails.
                Environment.SetEnvironmentVariable("PATH", path);
                Directory.Delete(bin, true);
            }
        }

        [Fact]
        public void CloseStopsThreadsAndReleasesTheCamera()
        {
            // No using block: the thread objects are taken before Dispose so that they can still
            // be checked afterwards.
            FormDriver form = new FormDriver();
            form.WaitConnected();
            form.WaitFrame();
            Thread receiver = form.Get<Thread>("streamReceiverThread");
            Thread sourceHandler = form.Get<Thread>("sourceDataHandlerThread");
            Thread frameHandler = form.Get<Thread>("frameHandlerThread");
            form.Dispose();

            // The receiver must already have ended when Dispose returns; the two handler threads
            // may take a moment longer.
            Assert.False(receiver.IsAlive);
            FormDriver.WaitFor(() => !sourceHandler.IsAlive && !frameHandler.IsAlive, "the handler threads to stop");
            // Taking and releasing the device again checks that the window let it go.
            HoldDevice().Close();
        }

        [Fact]
        public void TimesAreCheckedAgainstEachOther()
        {
            using (FormDriver form = new FormDriver())
            {
                form.WaitConnected();
                form.Type("tbPhaseTime", "3000");
                form.Click("bttnPhaseTimeSet");
                form.Type("tbTint", "2000");
                Assert.Equal("Conflict: Maximum integration time for a phase time of 3000µs is 1500µs",
                    FormDriver.AnswerMessageBox(() => form.Click("bttnTintSet"), DialogResult.OK));
                // The refused time leaves the register at its previous 1000; 1500 is half the 3000
                // µs phase time.
                Assert.Equal(1000, Register(form, Addr.Sequence0IntTime));

                form.Type("tbPhaseTime", "2000");
                Assert.Equal("Conflict: Minimum Phase time for an integration time of 1000µs is 2500µs (or 0µs)",
                    FormDriver.AnswerMessageBox(() => form.Click("bttnPhaseTimeSet"), DialogResult.OK));
                form.Type("tbFrameRate", "200");
                Assert.Equal("Conflict: Maximum frame rate for an integration time of 1000µs is 100Hz",
                    FormDriver.AnswerMessageBox(() => form.Click("bttnFrameRateSet"), DialogResult.OK));
                // The frame-time register still holds the 3000 µs phase time, so the two refused
                // writes changed nothing.
                Assert.Equal(3000, Register(form, Addr.Sequence0FrameTime));
            }
        }

        [Fact]
        public void RangeBoxesFallBackOnBadInput()
        {
            using (FormDriver form = new FormDriver())
            {
                form.Type("tbChannel1RangeMax", "3000");
                form.Type("tbChannel1RangeMin", "abc");
                // Unparsable text turns the box orange, and the minimum falls back to 0.
                Assert.Equal(Color.Orange, form.Get<TextBox>("tbChannel1RangeMin").BackColor);
                Assert.Equal(0, form.Get<int>("offsetDist"));
                Assert.Equal(3000, form.Get<int>("scaleDist"));

                // A minimum above the maximum is kept, and the maximum box is marked instead, its
                // value falling back to 3500.
                form.Type("tbChannel1RangeMin", "3200");
                Assert.Equal(Color.White, form.Get<TextBox>("tbChannel1RangeMin").BackColor);
                Assert.Equal(Color.Orange, form.Get<TextBox>("tbChannel1RangeMax").BackColor);
                Assert.Equal(3500, form.Get<int>("scaleDist"));

                form.Type("tbChannel2RangeMax", "x");
                // Channel 2's maximum falls back to its default 2500.
                Assert.Equal(2500, form.Get<int>("scaleAmp"));
            }
        }

        [Fact]
        public void ColourRampHasFourBandsAndBlackEnds()
        {
            // With the device held, the window never connects, so no live frame replaces the one
            // fed in below.
            PmdSdk held = HoldDevice();
            try
            {
                using (FormDriver form = new FormDriver())
                {
                    FormDriver.WaitFor(() => form.Text("lbConnectionState").StartsWith("Could not connect"), "the failed connect");
                    form.Type("tbChannel1RangeMin", "0");
                    // Over 0 to 65535, 8192 is half of the first band (255, 127, 0), and the other
                    // values are the middles of the next three bands and the end of the last one.
                    form.Type("tbChannel1RangeMax", "65535");
                    Argos3dP100VisualizerForm.FrameReceivedArgs frame = new Argos3dP100VisualizerForm.FrameReceivedArgs();
                    frame.xRes = 4;
                    frame.yRes = 2;
                    frame.data = new List<List<double>> {
                        new List<double> { 0, 8192, 24575, 40958, 57341, 65534, 65535, 1 },
                        new List<double> { 0, 0, 0, 0, 0, 0, 0, 0 } };
                    // The frame goes straight to the frame queue and its semaphore, bypassing the
                    // device; channel 2 is all zeros.
                    form.Get<Queue<Argos3dP100VisualizerForm.FrameReceivedArgs>>("frameQueue").Enqueue(frame);
                    form.Get<Semaphore>("frameQueueSem").Release();
                    FormDriver.WaitFor(() => form.Get<PictureBox>("pbChannel1Image").Image != null, "the frame");

                    Color[] expected = {
                        Color.FromArgb(0, 0, 0), Color.FromArgb(255, 127, 0), Color.FromArgb(128, 255, 0), Color.FromArgb(0, 255, 127),
                        Color.FromArgb(0, 128, 255), Color.FromArgb(0, 0, 255), Color.FromArgb(0, 0, 0), Color.FromArgb(255, 0, 0) };
                    for (int i = 0; i < expected.Length; i++)
                        Assert.Equal(expected[i], Pixel(form, "pbChannel1Image", i % 4, i / 4));
                }
            }
            finally
            {
                held.Close();
            }
        }

        [Fact]
        public void TemperatureTurnsOrangeThenRedAndOffersASafeIntegrationTime()
        {
            using (FormDriver form = new FormDriver())
            {
                form.WaitConnected();
                form.Type("tbTint", "1500");
                form.Click("bttnTintSet");
                // 1500 µs warms the LED to 60 °C, 60 × 1.8 + 32 = 140 °F, which turns the label
                // orange.
                FormDriver.WaitFor(() => form.Text("lblTemperature") == "60.0 / 140.0", "the warmer LED");
                Assert.Equal(Color.Orange, form.Get<Label>("lblTemperature").ForeColor);

                form.Type("tbTint", "2500");
                // the label is red while the warning is open; the safe time cools the LED at once
                Color shown = Color.Empty;
                string warning = FormDriver.AnswerMessageBox(() => form.Click("bttnTintSet"), DialogResult.OK, () => shown = form.Get<Label>("lblTemperature").ForeColor);
                Assert.StartsWith("Warning: The temperature is dangerously high.", warning);
                Assert.Equal(Color.Red, shown);
                // Answering the warning writes the safe time of 100 µs to the register.
                Assert.Equal(100, Register(form, Addr.Sequence0IntTime));
            }
        }
    }
}
