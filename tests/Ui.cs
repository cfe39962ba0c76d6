using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NAudio.Wave;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace boostmic7.tests
{
    // Drives Form1 as a user would: its handlers called by name, the message loop pumped in between.
    static class Ui
    {
        const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        // Started as the newer program by the upgrade test: leaves a mark that it ran.
        static void Main() => File.WriteAllText("upgrade-started", "");

        public static string Devices(string kind, string name) =>
            Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "devices", kind, name + ".wav");

        // Form1 shown, its Load run to the end (the ad loaded or an error logged).
        public static Form1 Open()
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            var form = new Form1();
            form.Show();
            Pump(() => Loaded(form));
            return form;
        }

        public static bool Loaded(Form1 form) => form.adpictureBox1.Image != null || Text(form).Contains("error");

        public static T Get<T>(object target, string name) => (T)target.GetType().GetField(name, Members).GetValue(target);

        public static string Text(Form1 form) => Get<RichTextBox>(form, "errortxt").Text;

        public static void Click(object target, string handler, EventArgs e = null) =>
            target.GetType().GetMethod(handler, Members).Invoke(target, new object[] { null, e ?? EventArgs.Empty });

        public static MouseEventArgs At(int x) => new MouseEventArgs(MouseButtons.Left, 1, x, 5, 0);

        public static void Pump(Func<bool> done, int milliseconds = 15000)
        {
            var clock = Stopwatch.StartNew();
            while (!done() && clock.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public static void Wait(int milliseconds) => Pump(() => false, milliseconds);

        // Runs the action; the message box it opens is closed, and its text returned.
        public static string CloseMessageBox(Action action)
        {
            string text = null;
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    text = (string)box.GetType().GetField("msgbox_text", Members).GetValue(box);
                    box.Close();
                }
            };
            timer.Start();
            action();
            timer.Dispose();
            return text;
        }

        // The loudest sample of a WAV file, read while it may still be written.
        public static float Peak(string wav)
        {
            using (var stream = new FileStream(wav, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = new WaveFileReader(stream))
            {
                var samples = reader.ToSampleProvider();
                var buffer = new float[4096];
                float peak = 0;
                for (int read; (read = samples.Read(buffer, 0, buffer.Length)) > 0;)
                    peak = Math.Max(peak, buffer.Take(read).Max(Math.Abs));
                return peak;
            }
        }
    }
}
