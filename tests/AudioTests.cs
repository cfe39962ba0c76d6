/*
 * Drives the main window end to end on the WAV-file sound devices. Each test opens Form1 through
 * the Ui helpers, calls its handlers by name, pumps the message loop, and then checks controls,
 * the sound-chain fields read by reflection, or the loudest sample written to an output file.
 * Started opens the window and presses the mic button once, so playback is running. Tests run one
 * at a time, and Dispose closes the window each one opened before the next begins.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using NAudio.Wave.SampleProviders;
using Xunit;
using static boostmic7.tests.Ui;

namespace boostmic7.tests
{
    // Jobs 1 to 9: the window, the devices and the sound chain, on the WAV-file sound card of stubs/audio.
    public class AudioTests : IDisposable
    {
        /// <summary>
        /// The stub lists device files sorted by name, so there is one microphone, and Headphones
        /// sorts before Speakers, giving them device numbers 0 and 1.
        /// </summary>
        static readonly string Microphone = Devices("in", "Microphone");
        static readonly string Headphones = Devices("out", "Headphones");
        static readonly string Speakers = Devices("out", "Speakers");

        Form1 form;

        void Started()
        {
            form = Open();
            Click(form, "Micvolampbtn_Click");
        }

        public void Dispose() => form?.Close(); // as the user closes it: the devices are let go

        [Fact]
        public void StartOpensTheWindowWithItsIconControlsAndUsage()
        {
            // Entry point and checks share this thread, so a Windows Forms context and a UI timer
            // let the checks run inside the program's own message loop.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            Form1 shown = null;
            string usage = null;
            int ticks = 0;
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                shown = Application.OpenForms.OfType<Form1>().FirstOrDefault();
                // Ticks are counted only once the window exists: after 150 ticks of 100 ms, about
                // 15 s, the log is read even if Load has not finished.
                if (shown == null || !Loaded(shown) && ++ticks < 150) return;
                usage = Text(shown);
                shown.Close();
            };
            timer.Start();
            // Runs the program's Main here; the tick above ends it by closing the window.
            typeof(Form1).Assembly.EntryPoint.Invoke(null, null);
            timer.Dispose();

            Assert.NotNull(shown.Icon);
            Assert.Equal("Mic Boost start", Get<Button>(shown, "Micvolampbtn").Text);
            Assert.Contains(">사용방법<", usage);
        }

        [Fact]
        public void DeviceListsNameTheMicrophonesAndOutputs()
        {
            form = Open();
            Click(form, "Micdeviceloadbtn_Click");
            // Each entry is the device number and the file name without .wav.
            Assert.Equal(new[] { "0: Microphone" }, Get<ListBox>(form, "listBox1").Items.Cast<string>());
            Assert.Equal(new[] { "0: Headphones", "1: Speakers" }, Get<ListBox>(form, "listBox2").Items.Cast<string>());
        }

        [Fact]
        public void MicBoostPlaysTheMicrophoneTimesTheGainUntilStopped()
        {
            Started();
            Assert.Equal("Stop", Get<Button>(form, "Micvolampbtn").Text);
            Wait(3500); // more than the microphone's whole file
            // Gain is the bar value over 10, compared to three places: a bar at 20 must give twice
            // the microphone's peak.
            Assert.Equal(Peak(Microphone) * form.VolprogressBar1.Value / 10, Peak(Headphones), 3);

            Click(form, "Micvolampbtn_Click");
            Assert.Equal("Start", Get<Button>(form, "Micvolampbtn").Text);
            // Once stopped, the headphones file must not grow: its length now must still hold 300
            // ms later.
            long stopped = new FileInfo(Headphones).Length;
            Wait(300);
            Assert.Equal(stopped, new FileInfo(Headphones).Length);
        }

        [Fact]
        public void MicBoostWithNoMicrophoneSelectedAsksForOne()
        {
            form = Open();
            // With nothing selected, the click opens a modal box; its text is read as it closes,
            // and the button keeps its first caption rather than "Start".
            Get<ListBox>(form, "listBox1").ClearSelected();
            string message = CloseMessageBox(() => Click(form, "Micvolampbtn_Click"));
            Assert.Equal("Please select a microphone device.", message);
            Assert.Equal("Mic Boost start", Get<Button>(form, "Micvolampbtn").Text);
        }

        [Fact]
        public void VolumeBarSetsTheGainByClickAndDragWithinItsRange()
        {
            Started();
            var bar = form.VolprogressBar1;
            // A click at the right edge gives 500, shown as 50.00 and applied as volume 50. The
            // label is compared with 50d.ToString("F2") because the decimal sign follows the
            // culture.
            Click(form, "progressBar1_Click", At(bar.Width));
            Assert.Equal(500, bar.Value);
            Assert.Equal(50d.ToString("F2"), Get<Label>(form, "label2").Text);
            Assert.Equal(50f, Get<VolumeSampleProvider>(form, "volumeProvider").Volume);
            using (var drawn = new Bitmap(bar.Width, bar.Height))
            {
                bar.DrawToBitmap(drawn, bar.ClientRectangle);
                // Black pixels anywhere show that text is drawn over the bar.
                Assert.Contains(Enumerable.Range(0, bar.Width * bar.Height), i => drawn.GetPixel(i % bar.Width, i / bar.Width).ToArgb() == Color.Black.ToArgb()); // its text
            }

            // A click past the right edge stays at the top, 500, and a move with no button pressed
            // changes nothing.
            Click(form, "progressBar1_Click", At(bar.Width + 10));
            Click(form, "progressBar1_MouseMove", At(0)); // not dragging
            Assert.Equal(500, bar.Value);

            // Pressing at the right edge and releasing at the left drags the value to 0 and mutes
            // the output.
            Click(form, "progressBar1_MouseDown", At(bar.Width));
            Click(form, "progressBar1_MouseMove", At(0));
            Click(form, "progressBar1_MouseUp", At(0));
            Assert.Equal(0, bar.Value);
            Assert.Equal(0f, Get<VolumeSampleProvider>(form, "volumeProvider").Volume);
        }

        [Fact]
        public void TurboSetsTheVolumeBarsMaximum()
        {
            form = Open();
            Get<TextBox>(form, "turbovolsertxt").Text = "3700";
            Click(form, "Turbovolsetbtn_Click");
            Assert.Equal(3700, form.VolprogressBar1.Maximum);
        }

        [Fact]
        public void PitchBarAndArrowsSetThePitchFactorWithinItsRange()
        {
            Started();
            var bar = Get<ProgressBar>(form, "progressBar2");
            var pitch = Get<SmbPitchShiftingSampleProvider>(form, "pitchShifter");
            // Pitch factor is the bar value over 100: the right edge gives 350, that is 3.5x, and
            // each arrow step moves 5, so one step down gives 3.45.
            Click(form, "progressBar2_Click", At(bar.Width));
            Assert.Equal(3.5f, pitch.PitchFactor);
            Assert.Equal($"{3.5f:F2}x(pitch)", Get<Label>(form, "label4").Text);

            Click(form, "pitchup_Click"); // 355 is past the top
            Assert.Equal(350, bar.Value);
            Click(form, "pitchdown_Click");
            Assert.Equal(3.45f, pitch.PitchFactor);
            // This label resets the factor to 1.
            Click(form, "label5_Click");
            Assert.Equal(1f, pitch.PitchFactor);
        }

        [Fact]
        public void EqualizerBeforeTheMicIsStartedDoesNothing()
        {
            form = Open();
            // Before the mic is started, checking the box makes no sliders.
            Get<CheckBox>(form, "equalizercheckBox2").Checked = true;
            Assert.Empty(form.Controls.OfType<VScrollBar>());
        }

        [Fact]
        public void EqualizerMakesItsSlidersOnceAndSwitchesTheFiltersInAndOut()
        {
            Started();
            var equalizer = Get<CheckBox>(form, "equalizercheckBox2");
            equalizer.Checked = true;
            var sliders = form.Controls.OfType<VScrollBar>().ToList();
            // Ten sliders, named after their band frequencies.
            Assert.Equal(new[] { "60", "170", "310", "600", "1k", "3k", "6k", "12k", "14k", "16k" },
                sliders.Select(s => s.Name.Replace("equalizer", "")));
            // The asserts show the mapping: slider 0, the top, gives +20 gain on every filter, and
            // 50 gives 0.
            sliders.ForEach(s => s.Value = 0);
            Assert.All(form.Filters, f => Assert.Equal(20f, f.Gain));
            Wait(3500);
            float plain = Peak(Microphone) * form.VolprogressBar1.Value / 10;
            // With every band at +20, the output must peak above twice the level that the bar's
            // gain alone gives.
            Assert.True(Peak(Headphones) > 2 * plain);

            equalizer.Checked = false;
            Wait(3500);
            // Peak reads the whole headphones file, so this passes only if the earlier, louder
            // samples are no longer in it.
            Assert.Equal(plain, Peak(Headphones), 3);

            equalizer.Checked = true;
            // Checking again reuses the same ten sliders instead of adding more.
            Assert.Equal(10, form.Controls.OfType<VScrollBar>().Count());
            Click(form, "resetequalizerbutton1_Click");
            Assert.All(sliders, s => Assert.Equal(50, s.Value));
            Assert.All(form.Filters, f => Assert.Equal(0f, f.Gain));
        }

        [Fact]
        public void WavImagizerDrawsTheRecordingOnlyWhileChecked()
        {
            Started();
            var picture = Get<PictureBox>(form, "pictureBox1");
            Wait(500);
            Assert.Null(picture.Image);
            Control.CheckForIllegalCrossThreadCalls = true; // as on Windows under a debugger
            Get<CheckBox>(form, "checkBox1").Checked = true;
            // Waits for the first picture, then for it to be replaced.
            Pump(() => picture.Image != null, 2000);
            var first = (Bitmap)picture.Image;
            Pump(() => picture.Image != first, 2000);
            // A static setting, reset so that it stays off for later tests in this process.
            Control.CheckForIllegalCrossThreadCalls = false;
            // A disposed Bitmap throws ArgumentException on Width, which shows that the replaced
            // image was freed.
            Assert.Throws<ArgumentException>(() => first.Width); // let go
            var drawn = (Bitmap)picture.Image; // scaled to the picture: the microphone is below full scale
            // Pixels left undrawn have alpha 0: none are drawn on the top row, and some are drawn
            // on the middle row.
            Assert.DoesNotContain(Enumerable.Range(0, drawn.Width), x => drawn.GetPixel(x, 0).A != 0);
            Assert.Contains(Enumerable.Range(0, drawn.Width), x => drawn.GetPixel(x, drawn.Height / 2).A != 0);
        }

        [Fact]
        public void ChoosingAnotherOutputMovesPlaybackThere()
        {
            form = Open();
            var outputs = Get<ListBox>(form, "listBox2");
            outputs.SelectedIndex = 1; // not started: nothing to move
            outputs.SelectedIndex = 0;
            Click(form, "Micvolampbtn_Click");
            // Once playback has started, choosing Speakers must stop the headphones file growing
            // and write to the speakers file.
            outputs.SelectedIndex = 1;
            long headphones = new FileInfo(Headphones).Length;
            Wait(1000);
            Assert.Equal(headphones, new FileInfo(Headphones).Length);
            Assert.True(new FileInfo(Speakers).Length > 44);
        }
    }
}
