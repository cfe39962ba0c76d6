// Stand-in for the sound card (NAudio.WinMM needs Windows' winmm.dll): a device is a WAV file in the
// "devices" folder beside the program, devices/in/*.wav the microphones and devices/out/*.wav the outputs.
using System;
using System.IO;
using System.Linq;

namespace NAudio.Wave
{
    public class DeviceCapabilities
    {
        public string ProductName { get; internal set; }
    }

    internal static class SoundDevices
    {
        // The device files of one kind ("in" or "out"), sorted by name; a device number is an index into them.
        public static string[] Files(string kind)
        {
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "devices", kind);
            return Directory.Exists(folder)
                ? Directory.GetFiles(folder, "*.wav").OrderBy(f => f, StringComparer.Ordinal).ToArray()
                : new string[0];
        }

        public static DeviceCapabilities Capabilities(string kind, int device) =>
            new DeviceCapabilities { ProductName = Path.GetFileNameWithoutExtension(Files(kind)[device]) };
    }

    public static class WaveIn
    {
        public static int DeviceCount => SoundDevices.Files("in").Length;
        public static DeviceCapabilities GetCapabilities(int device) => SoundDevices.Capabilities("in", device);
    }

    public static class WaveOut
    {
        public static int DeviceCount => SoundDevices.Files("out").Length;
        public static DeviceCapabilities GetCapabilities(int device) => SoundDevices.Capabilities("out", device);
    }
}
