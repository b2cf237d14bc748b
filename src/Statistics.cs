using System;
using System.Collections.Generic;

namespace Argos_3D_P100_Visualizer
{
    /// <summary>
    /// Keeps the last frames of one channel and gives each pixel's average and standard
    /// deviation over them. Frames are added from the source data thread and the buffer is reset
    /// from the GUI thread, so every member takes the lock.
    /// </summary>
    public class Statistics
    {
        private readonly Queue<List<double>> frames = new Queue<List<double>>();
        private int pixelCount = 0;
        private int maxSize;

        public Statistics(int maxSize)
        {
            this.maxSize = maxSize;
        }

        /// <summary>
        /// The number of frames held at most.
        /// </summary>
        public int MaxSize
        {
            get { lock (frames) { return maxSize; } }
            set { lock (frames) { maxSize = value; } }
        }

        /// <summary>
        /// The number of frames held now.
        /// </summary>
        public int FillSize
        {
            get { lock (frames) { return frames.Count; } }
        }

        /// <summary>
        /// Adds one frame of xRes * yRes pixel values, dropping the oldest frames so that no more
        /// than MaxSize are held. A frame of another resolution starts the buffer anew.
        /// </summary>
        public void AddElement(List<double> frame, int xRes, int yRes)
        {
            lock (frames)
            {
                if (xRes * yRes != pixelCount)
                {
                    frames.Clear();
                    pixelCount = xRes * yRes;
                }
                while (frames.Count > 0 && frames.Count >= maxSize)
                {
                    frames.Dequeue();
                }
                frames.Enqueue(frame);
            }
        }

        /// <summary>
        /// The mean of each pixel over the frames held.
        /// </summary>
        public List<double> GetAverage()
        {
            lock (frames)
            {
                List<double> averages = new List<double>();
                if (frames.Count == 0)
                    return averages;

                for (int i = 0; i < pixelCount; i++)
                {
                    double sum = 0;
                    foreach (List<double> frame in frames)
                    {
                        sum += frame[i];
                    }
                    averages.Add(sum / frames.Count);
                }
                return averages;
            }
        }

        /// <summary>
        /// The standard deviation of each pixel about the given means over the frames held.
        /// </summary>
        public List<double> GetStdDeviation(List<double> averages)
        {
            lock (frames)
            {
                List<double> deviations = new List<double>();
                if (frames.Count == 0)
                    return deviations;

                for (int i = 0; i < pixelCount && i < averages.Count; i++)
                {
                    double sum = 0;
                    foreach (List<double> frame in frames)
                    {
                        sum += (frame[i] - averages[i]) * (frame[i] - averages[i]);
                    }
                    deviations.Add(Math.Sqrt(sum / frames.Count));
                }
                return deviations;
            }
        }

        public void Reset()
        {
            lock (frames)
            {
                frames.Clear();
            }
        }
    }
}
