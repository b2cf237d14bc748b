/*
 * Exercises PmdSdk through the register interface, the status messages and the frame data path,
 * using the constructor arguments in Open. Each test opens its own instance and closes it in a
 * finally block. The first test shows a second instance cannot be created while one is open, so a
 * test that skipped Close would make later Opens throw. Several assertions read getStatusMsg right
 * after a call, so they rely on the message reflecting only the most recent command.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;
using Addr = Argos_3D_P100_Visualizer.PmdSdk.AddressRegistersPmdSdk;

namespace Argos_3D_P100_Visualizer.Tests
{
    public class PmdSdkTests
    {
        /// <summary>
        /// Creates a connected instance; only one can exist until Close, so every caller must close
        /// it.
        /// </summary>
        static PmdSdk Open()
        {
            return new PmdSdk("digicam", "", "digicamproc", "");
        }

        [Fact]
        public void OnlyOneInstanceHoldsTheDeviceUntilClose()
        {
            // An unrecognised first argument makes the constructor throw, and that failed attempt
            // must not leave the device marked busy, or the Open on the next line would throw.
            Assert.Throws<Exception>(() => new PmdSdk("nocam", "", "digicamproc", ""));
            PmdSdk sdk = Open();
            Exception busy = Assert.Throws<Exception>(() => Open());
            Assert.Equal("PmdSdk is already in use", busy.Message);
            sdk.Close();
            Assert.False(sdk.Connected);
            // After Close the device can be claimed again, which a fresh open-and-close pair
            // shows.
            Open().Close();
        }

        [Fact]
        public void SequenceRegistersFoldToTheirSetters()
        {
            PmdSdk sdk = Open();
            try
            {
                // Requesting 1234 yields 1230, and the status message reports the adjusted value
                // rather than the requested one.
                sdk.setRegister(Addr.Sequence2IntTime, 1234);
                Assert.Equal("Integration time 2 set to 1230", sdk.getStatusMsg());
                Assert.Equal(1230, sdk.getRegister(Addr.Sequence2IntTime));

                sdk.setRegister(Addr.Sequence1ModFrequency, 21000000);
                // 21000000 is requested but 20000000 is read back, so the readback reflects the
                // value actually set, not the request.
                Assert.Equal(20000000, sdk.getRegister(Addr.Sequence1ModFrequency));

                sdk.setRegister(Addr.Sequence3DistanceOffset, 25);
                Assert.Equal("OK (SetOffset 3 25)", sdk.getStatusMsg());
                Assert.Equal(25, sdk.getRegister(Addr.Sequence3DistanceOffset));
                // getRegister also replaces the status message, here with the value followed by
                // the command that produced it.
                Assert.Equal("25 (GetOffset 3 )", sdk.getStatusMsg());

                sdk.setRegister(Addr.Sequence0FrameTime, 5000);
                // The status message shows this register being written through a plain SetRegister
                // command with address 131.
                Assert.Equal("OK (SetRegister 131 5000)", sdk.getStatusMsg());
                Assert.Equal(5000, sdk.getRegister(Addr.Sequence0FrameTime));
                // NoRows is read without being written first; 120 matches the image height
                // asserted in the data test.
                Assert.Equal(120, sdk.getRegister(Addr.NoRows));
            }
            finally
            {
                sdk.Close();
            }
        }

        [Fact]
        public void RepliesThatAreNoUnsignedNumberAreNotParsed()
        {
            PmdSdk sdk = Open();
            try
            {
                sdk.setRegister(Addr.Sequence0DistanceOffset, -5);
                // A stored -5 cannot be read back: the reply is not an unsigned number, so
                // getRegister throws with the raw reply in its message.
                Exception e = Assert.Throws<Exception>(() => sdk.getRegister(Addr.Sequence0DistanceOffset));
                Assert.Equal("Could not parse: -5", e.Message);
            }
            finally
            {
                sdk.Close();
            }
        }

        [Fact]
        public void FileCommandsUseTheFilenameOnce()
        {
            string map = Path.GetTempFileName();
            string calibration = Path.GetTempFileName();
            PmdSdk sdk = Open();
            try
            {
                // A fresh instance reports no calibration data loaded.
                Assert.Equal(0, sdk.IsCalibrationDataLoaded);

                sdk.setRegister(Addr.Sequence0DistanceOffset, 40);
                sdk.FilenameParameter = calibration;
                // Saving consumes FilenameParameter, which is null afterwards, so it must be set
                // again before each file command.
                sdk.setRegister(Addr.SaveCalibrationData, 0);
                Assert.Null(sdk.FilenameParameter);
                sdk.setRegister(Addr.Sequence0DistanceOffset, 0);
                sdk.FilenameParameter = calibration;
                sdk.setRegister(Addr.LoadCalibrationData, 0);
                Assert.Equal(1, sdk.IsCalibrationDataLoaded);
                // The offset was set to 0 before loading, so reading 40 shows the load restored
                // the saved value.
                Assert.Equal(40, sdk.getRegister(Addr.Sequence0DistanceOffset));

                sdk.FilenameParameter = map;
                sdk.setRegister(Addr.WriteRegisterMap, 0);
                sdk.setRegister(Addr.Sequence0AmplitudeMin, 7);
                // Because FilenameParameter was consumed by the write, the load runs with no name,
                // which leaves the double space in the message, and it throws.
                Exception unnamed = Assert.Throws<Exception>(() => sdk.setRegister(Addr.LoadRegisterMap, 0));
                Assert.StartsWith("LoadRegisterMap  failed!", unnamed.Message);
                sdk.FilenameParameter = map;
                sdk.setRegister(Addr.LoadRegisterMap, 0);
                // Loading the map replaces the 7 that was written after the map was saved.
                Assert.Equal(40, sdk.getRegister(Addr.Sequence0AmplitudeMin));
            }
            finally
            {
                // The temp files are deleted even when an assertion fails.
                sdk.Close();
                File.Delete(map);
                File.Delete(calibration);
            }
        }

        [Fact]
        public void WriteOnlyReadOnlyAndUnknownRegistersThrow()
        {
            PmdSdk sdk = Open();
            try
            {
                // Each check covers one guard: reading a write-only register, writing a read-only
                // one, and an unhandled address in both directions, reported in decimal (0x200 is
                // 512).
                Assert.Equal("LoadFirmware is write only", Assert.Throws<Exception>(() => sdk.getRegister(Addr.LoadFirmware)).Message);
                Assert.Equal("IsCalibrationDataLoaded is read only", Assert.Throws<Exception>(() => sdk.setRegister(Addr.IsCalibrationDataLoaded, 1)).Message);
                Assert.Equal("Register 512 not implemented", Assert.Throws<Exception>(() => sdk.getRegister((Addr)0x200)).Message);
                Assert.Equal("Register 512 not implemented", Assert.Throws<Exception>(() => sdk.setRegister((Addr)0x200, 1)).Message);
            }
            finally
            {
                sdk.Close();
            }
        }

        [Fact]
        public void DeviceNameComesFromTypeIndexAndSerial()
        {
            PmdSdk sdk = Open();
            try
            {
                sdk.setRegister(Addr.NoSerialCustomer, 42);
                // The value 42 written to the serial register appears zero-padded to six digits at
                // the end of the device name.
                Assert.Equal("Argos3D - P100, S/N 160-0001-1-000042", sdk.getDevicePonSn());
                // Sending a raw command that writes 4 shifted left by 20 bits (4194304) into
                // register 1 makes the name lookup fall back to Unknown device.
                sdk.execSourceCmd("SetRegister 1 " + (4 << 20));
                Assert.Equal("Unknown device", sdk.getDevicePonSn());
            }
            finally
            {
                sdk.Close();
            }
        }

        [Fact]
        public void ImageModeAndFilterConfigStayInTheObject()
        {
            PmdSdk sdk = Open();
            try
            {
                sdk.setRegister(Addr.ImageDataFormat, (long)PmdSdk.ImageDataFormatModes.DistAmpConf);
                // DistAmpConf reads back as 0x0E.
                Assert.Equal(0x0E, sdk.getRegister(Addr.ImageDataFormat));

                string opened = sdk.getStatusMsg();
                sdk.setRegister(Addr.FilterConfig, 8);
                // A FilterConfig value of 8 leaves the status message unchanged, while 0 produces
                // the message for switching the bilateral filter off.
                Assert.Equal(opened, sdk.getStatusMsg());
                sdk.setRegister(Addr.FilterConfig, 0);
                Assert.Equal("OK (SetBilateralFilter off)", sdk.getStatusMsg());
                Assert.Equal(0, sdk.getRegister(Addr.FilterConfig));
            }
            finally
            {
                sdk.Close();
            }
        }

        [Fact]
        public void DataCarriesHeaderMillimetresAndBlanksFlaggedPixels()
        {
            PmdSdk sdk = Open();
            try
            {
                PmdSdk.SourceDataSTRUCT source = new PmdSdk.SourceDataSTRUCT();
                // The descriptor from Update and the raw data from getSourceData are paired in one
                // structure before getData converts it.
                source.descr = sdk.Update();
                source.sourceData = sdk.getSourceData();
                var data = sdk.getData(source, true);

                // The header records the 160 by 120 image size and the illumination temperature,
                // expected as 50 times 16 = 800.
                Assert.Equal(160u, data[0].header[PmdSdk.ContainerHeaderENUM.NoColumns]);
                Assert.Equal(120u, data[1].header[PmdSdk.ContainerHeaderENUM.NoRows]);
                Assert.Equal(50u * 16, data[0].header[PmdSdk.ContainerHeaderENUM.TemperatureIllumination]);
                // pixel (20, 20) looks at the wall 2 m away
                Assert.InRange(data[0].data[20 * 160 + 20], 1950, 2050);
                // Pixels are indexed row by row, so 20 * 160 + 20 = 3220 selects pixel (20, 20) in
                // the second channel, expected to read 396.
                Assert.Equal(396, data[1].data[20 * 160 + 20]);

                // 10 µs gives too little light for every pixel
                sdk.setRegister(Addr.Sequence0IntTime, 10);
                source.descr = sdk.Update();
                source.sourceData = sdk.getSourceData();
                // With blanking on, every value in every channel is zero; with blanking off, the
                // second channel still has positive values, so the zeros come from the flagged
                // pixels, not from missing data.
                Assert.True(sdk.getData(source, true).All(c => c.data.All(v => v == 0)));
                Assert.True(sdk.getData(source, false)[1].data.All(v => v > 0));
            }
            finally
            {
                sdk.Close();
            }
        }
    }
}
