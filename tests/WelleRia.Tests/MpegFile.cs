using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WelleRia.Tests
{
    /// <summary>
    /// Writes the small MPEG files the tests open: one video sequence header, then padding.
    /// </summary>
    internal static class MpegFile
    {
        /// <summary>
        /// 352 x 240, aspect 4:3, 29.97 frames per second and the given bit rate in the header;
        /// size bytes in all, as clip.mpg in a new folder.
        /// </summary>
        public static string Write(int bitRate, int size)
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, "clip.mpg");

            int value = bitRate / 400;
            byte[] data = new byte[size];
            byte[] header = { 0, 0, 1, 0xB3, 0x16, 0x00, 0xF0, 0x24,
                (byte)(value >> 10), (byte)(value >> 2), (byte)(((value & 3) << 6) | 0x20) };
            header.CopyTo(data, 0);
            for (int i = header.Length; i < size; i++)
            {
                data[i] = (byte)i;
            }
            File.WriteAllBytes(path, data);
            return path;
        }
    }
}
