using System;
using System.Windows.Forms;
using Argos_3D_P100_Visualizer.Properties;
using Xunit;

namespace Argos_3D_P100_Visualizer.Tests
{
    public class FormTests
    {
        [Fact]
        public void StartShowsSettingsVersionAndConnects()
        {
            Settings.Default.range_max_ch1 = "3000";
            using (FormDriver form = new FormDriver())
            {
                Assert.Equal("3000", form.Text("tbChannel1RangeMax"));
                Assert.EndsWith(" V1.0.0", form.Form.Text);
                form.WaitConnected();
                Assert.Equal("Connected: Argos3D - P100, S/N 160-0001-1-000291", form.Text("lbConnectionState"));
            }
        }
    }
}
