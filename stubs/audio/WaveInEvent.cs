// Stand-in for the sound card: records from a microphone that is a WAV file (see SoundDevices.cs),
// raising DataAvailable on its own thread in 100 ms buffers at real-time pace, from the start again at its end.
using System;
using System.Diagnostics;
using System.Threading;

namespace NAudio.Wave
{
    public class WaveInEvent : IDisposable
    {
        private volatile bool recording;

        public int DeviceNumber { get; set; }
        public WaveFormat WaveFormat { get; set; } = new WaveFormat(8000, 16, 1);
        public event EventHandler<WaveInEventArgs> DataAvailable;

        public void StartRecording()
        {
            var reader = new WaveFileReader(SoundDevices.Files("in")[DeviceNumber]);
            if (!reader.WaveFormat.Equals(WaveFormat) || reader.Length == 0)
            {
                reader.Dispose();
                throw new InvalidOperationException($"The microphone does not record {WaveFormat}.");
            }
            recording = true;
            new Thread(() => Record(reader)) { IsBackground = true }.Start();
        }

        private void Record(WaveFileReader reader)
        {
            using (reader)
            {
                var buffer = new byte[WaveFormat.ConvertLatencyToByteSize(100)];
                var clock = Stopwatch.StartNew();
                long recorded = 0;
                while (recording)
                {
                    int read = reader.Read(buffer, 0, buffer.Length);
                    if (read == 0)
                    {
                        reader.Position = 0;
                        continue;
                    }
                    try
                    {
                        DataAvailable?.Invoke(this, new WaveInEventArgs(buffer, read));
                    }
                    catch (Exception) // as NAudio's recording thread: an error in a handler ends the recording
                    {
                        return;
                    }
                    recorded += read;
                    long ahead = recorded * 1000 / WaveFormat.AverageBytesPerSecond - clock.ElapsedMilliseconds;
                    if (ahead > 0) Thread.Sleep((int)ahead);
                }
            }
        }

        public void StopRecording() => recording = false;

        public void Dispose() => StopRecording();
    }
}
