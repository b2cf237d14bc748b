/*
 * Checks that Statistics accumulates lists of per-pixel values, returns per-index averages and
 * standard deviations, and keeps only the newest MaxSize entries until Reset.
 */
using System.Collections.Generic;
using Xunit;

namespace Argos_3D_P100_Visualizer.Tests
{
    public class StatisticsTests
    {
        [Fact]
        public void AverageAndDeviationPerPixel()
        {
            Statistics statistics = new Statistics(3);
            statistics.AddElement(new List<double> { 1, 10 }, 2, 1);
            // A single frame gives zero deviation for every pixel.
            Assert.Equal(new List<double> { 0, 0 }, statistics.GetStdDeviation(statistics.GetAverage()));
            statistics.AddElement(new List<double> { 2, 10 }, 2, 1);
            statistics.AddElement(new List<double> { 6, 10 }, 2, 1);

            List<double> averages = statistics.GetAverage();
            Assert.Equal(new List<double> { 3, 10 }, averages);
            List<double> deviations = statistics.GetStdDeviation(averages);
            // Values 1, 2 and 6 average 3; the squared differences 4, 1 and 9 sum to 14, which is
            // divided by the count 3, not 2, before the square root.
            Assert.Equal(System.Math.Sqrt(14.0 / 3), deviations[0], 10);
            Assert.Equal(0, deviations[1]);
        }

        [Fact]
        public void HoldsAtMostMaxSizeFramesUntilReset()
        {
            Statistics statistics = new Statistics(4);
            for (int i = 0; i < 4; i++)
                statistics.AddElement(new List<double> { i }, 1, 1);
            statistics.MaxSize = 2;
            statistics.AddElement(new List<double> { 10 }, 1, 1);
            Assert.Equal(2, statistics.FillSize);
            // After shrinking MaxSize from 4 to 2, adding 10 leaves only the newest frames 3 and
            // 10, whose mean is 6.5.
            Assert.Equal(new List<double> { 6.5 }, statistics.GetAverage());

            statistics.Reset();
            Assert.Equal(0, statistics.FillSize);
            // After Reset the average is an empty list rather than a list of zeros.
            Assert.Empty(statistics.GetAverage());
        }
    }
}
