// Stand-in for the sound card: plays to an output that is a WAV file (see SoundDevices.cs). Play pulls from
// the provider at real-time pace on its own thread and writes it to the file, flushed after each buffer, until Stop.
using System;
using System.Diagnostics;
using System.Threading;

namespace NAudio.Wave
{
    public class WaveOutEvent : IWavePlayer
    {
        private IWaveProvider provider;
        private WaveFileWriter writer;
        private Thread thread;

        public int DeviceNumber { get; set; }
        /// <summary>
        /// Volume is stored but never applied to the written samples in this stub, unlike NAudio,
        /// where it sets the output's volume.
        /// </summary>
        public float Volume { get; set; } = 1f;
        public PlaybackState PlaybackState { get; private set; }
        public WaveFormat OutputWaveFormat => provider?.WaveFormat;
        public event EventHandler<StoppedEventArgs> PlaybackStopped;

        public void Init(IWaveProvider waveProvider)
        {
            Stop();
            provider = waveProvider;
        }

        public void Play()
        {
            if (PlaybackState == PlaybackState.Playing) return;
            writer = writer ?? new WaveFileWriter(SoundDevices.Files("out")[DeviceNumber], provider.WaveFormat);
            PlaybackState = PlaybackState.Playing;
            thread = new Thread(Pump) { IsBackground = true };
            thread.Start();
        }

        private void Pump()
        {
            var buffer = new byte[provider.WaveFormat.ConvertLatencyToByteSize(100)];
            var clock = Stopwatch.StartNew();
            long played = 0;
            while (PlaybackState == PlaybackState.Playing)
            {
                // A zero-byte read keeps this loop running here, unlike NAudio, which ends
                // playback and raises PlaybackStopped.
                int read = provider.Read(buffer, 0, buffer.Length);
                writer.Write(buffer, 0, read);
                writer.Flush();
                played += read;
                long ahead = played * 1000 / provider.WaveFormat.AverageBytesPerSecond - clock.ElapsedMilliseconds;
                if (ahead > 0) Thread.Sleep((int)ahead);
            }
        }

        public void Pause()
        {
            if (PlaybackState != PlaybackState.Playing) return;
            PlaybackState = PlaybackState.Paused;
            thread.Join();
        }

        public void Stop()
        {
            Pause();
            writer?.Dispose();
            writer = null;
            if (PlaybackState == PlaybackState.Stopped) return;
            PlaybackState = PlaybackState.Stopped;
            PlaybackStopped?.Invoke(this, new StoppedEventArgs());
        }

        public void Dispose() => Stop();
    }
}
