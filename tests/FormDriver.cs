using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Argos_3D_P100_Visualizer.Properties;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Argos_3D_P100_Visualizer.Tests
{
    /// <summary>
    /// Runs the real main window on the test's thread, with its events pumped while a test
    /// waits, and reaches its private controls and handlers as a click or a typed value would.
    /// </summary>
    internal sealed class FormDriver : IDisposable
    {
        public readonly Argos3dP100VisualizerForm Form;

        public FormDriver(bool firstStart = false)
        {
            Settings.Default.first_start = firstStart;
            Settings.Default.Save();
            Form = new Argos3dP100VisualizerForm();
            Form.Show();
        }

        public T Get<T>(string name)
        {
            return (T)typeof(Argos3dP100VisualizerForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
        }

        public string Text(string control)
        {
            return Get<Control>(control).Text;
        }

        public void Type(string textBox, string text)
        {
            Get<TextBox>(textBox).Text = text;
        }

        public void Click(string button)
        {
            Get<Button>(button).PerformClick();
        }

        public void Call(string handler, params object[] args)
        {
            typeof(Argos3dP100VisualizerForm).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Form, args);
        }

        public void WaitConnected()
        {
            WaitFor(() => Text("lbConnectionState").StartsWith("Connected"), "the connection");
        }

        /// <summary>
        /// Waits for a frame drawn after this call.
        /// </summary>
        public void WaitFrame()
        {
            int drawn = Get<int>("framesDrawnCounter");
            WaitFor(() => Get<int>("framesDrawnCounter") > drawn + 1, "a new frame");
        }

        public static void WaitFor(Func<bool> condition, string what)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.ElapsedMilliseconds < 15000, "Timed out waiting for " + what);
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Runs the action, answers the message box it opens and gives the box's caption and text.
        /// whileShown runs while the box is still open.
        /// </summary>
        public static string AnswerMessageBox(Action action, DialogResult answer, Action whileShown = null)
        {
            string shown = null;
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer())
            {
                timer.Interval = 50;
                timer.Tick += (s, e) =>
                {
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                    if (box != null && shown == null)
                    {
                        shown = box.Text + ": " + box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                        whileShown?.Invoke();
                        box.DialogResult = answer;
                    }
                };
                timer.Start();
                action();
                WaitFor(() => shown != null, "a message box");
            }
            return shown;
        }

        public void Dispose()
        {
            Form.Close();
        }
    }
}
