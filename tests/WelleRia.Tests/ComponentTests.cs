/*
 * Drives TC_Component as the form does: InitParam on a generated MPEG file, the source and
 * destination queries, the size choice, and Encode with its four callbacks. Each test writes its
 * own file with MpegFile.Write, given a header bitrate and a byte size, and checks the results.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Xunit;

namespace WelleRia.Tests
{
    /// <summary>
    /// TC_Component as the program joins it, on the transcoder stand-in of stubs/.
    /// </summary>
    public class ComponentTests
    {
        /// <summary>
        /// At 1,150,000 bit/s, 1,437,500 bytes make 1,437,500 × 8 / 1,150,000 = 10 s, the duration
        /// the tests expect.
        /// </summary>
        private const int ClipSize = 1437500;

        [Fact]
        public void ComponentIsAvailable()
        {
            Assert.True(new TC_Component().CheckTrancodeComObject());
        }

        [Fact]
        public void DefaultConfigHoldsTheComponentsDefaults()
        {
            // Initialize comes first, since the default config looks up its file type and GOP
            // instances. Assert.Same checks that it returns those same objects.
            TC_FileType.Initialize();

            TC_Property property = TC_Component.GetDefaultConfig();

            Assert.Same(TC_FileType.GetInstance(1), property.DstType);
            Assert.Same(TC_GOPSequence.GetInstance("Auto"), property.GOPSequence);
            Assert.Equal(15, property.FramesPerGOP);
            Assert.Equal(TC_AudioChannel.AUDIO_CHANNEL_MODE_STEREO, property.AudioProperty.AudioChannelMode);
            Assert.Equal(TC_AudioEncoding.AUDIO_ENCODING_MPEG1_LAYER2, property.AudioProperty.AudioEncodingStandard);
            Assert.Equal(224000, property.AudioProperty.AudioBitrate);
        }

        [Fact]
        public void SourceInfoComesFromTheSequenceHeader()
        {
            string source = MpegFile.Write(1150000, ClipSize);
            TC_Component component = new TC_Component();

            component.InitParam(source, TC_FileType.Default);
            long size;
            string duration;
            double bitrate, frameRate;
            int aspectX, aspectY, width, height;
            component.GetSourceInfo(out size, out duration, out bitrate, out frameRate,
                out aspectX, out aspectY, out width, out height);

            Assert.Equal(ClipSize, size);
            // The duration comes back as unpadded hours:minutes:seconds text.
            Assert.Equal("0:0:10", duration);
            Assert.Equal(TC_Component.BpsToMBpm(1150000), bitrate, 6);
            Assert.Equal(29.97, frameRate, 2);
            Assert.Equal(new[] { 4, 3, 352, 240 }, new[] { aspectX, aspectY, width, height });

            // A failed InitParam must leave the earlier source set, as OpenSource relies on.
            Assert.ThrowsAny<Exception>(() => component.InitParam(source + ".missing", TC_FileType.Default));
            Assert.Equal(source, component.EncodingSource);
        }

        [Fact]
        public void DestinationInfoEstimatesFromTheBitrates()
        {
            TC_Component component = new TC_Component();
            component.InitParam(MpegFile.Write(1150000, ClipSize), TC_FileType.Default);

            long estimatedSize;
            int estimatedDuration;
            component.GetDestinationInfo(out estimatedSize, out estimatedDuration);

            // Bits per second are divided by 8 for bytes, with integer division, then multiplied
            // by the 10 s duration.
            Assert.Equal((component.TargetBitrate + component.AudioBitrate) / 8 * 10, estimatedSize);
            Assert.Equal(10, estimatedDuration);
        }

        [Fact]
        public void FileSizeLimitsTheEstimate()
        {
            // A bit rate of 2,800 in the header makes the clip over an hour long.
            TC_Component component = new TC_Component();
            component.InitParam(MpegFile.Write(2800, ClipSize), TC_FileType.Default);

            component.SetFileSize(1);
            long estimatedSize;
            int estimatedDuration;
            component.GetDestinationInfo(out estimatedSize, out estimatedDuration);

            // With the long clip, the estimate is capped at the limit of size choice 1 instead of
            // following the bitrate.
            Assert.Equal(681574400, estimatedSize);
            Assert.Equal(1, component.GetFileSize());

            component.SetFileSize(3);
            // SetFileSize writes the limit into the encoding parameters, and GetFileSize returns
            // the index set last.
            Assert.Equal(681574400UL, component.EncodingParam.llMaxOutptFileSize);
            Assert.Equal(3, component.GetFileSize());
        }

        [Fact]
        public void EncodeCopiesTheSourceWithRisingProgress()
        {
            string source = MpegFile.Write(1150000, ClipSize);
            TC_Component component = new TC_Component();
            // Encode before InitParam throws, even with no callbacks.
            Assert.Throws<ApplicationException>(() => component.Encode(null, null, null, null));
            component.InitParam(source, TC_FileType.Default);
            component.EncodingDestination = Path.ChangeExtension(source, "out.mpg");

            int started = 0, cancelled = 0;
            List<int> percents = new List<int>();
            List<bool> ended = new List<bool>();
            component.Encode(total => started++, (percent, total, status) => percents.Add(percent),
                () => cancelled++, byCancel => ended.Add(byCancel));

            Assert.Equal(1, started);
            Assert.Equal(0, cancelled);
            Assert.Equal(new[] { false }, ended);
            // At least three reports, strictly rising and ending at 100, as the form's progress
            // bar shows them.
            Assert.True(percents.Count > 2);
            Assert.Equal(100, percents[percents.Count - 1]);
            for (int i = 1; i < percents.Count; i++)
            {
                Assert.True(percents[i] > percents[i - 1]);
            }
            Assert.Equal(File.ReadAllBytes(source), File.ReadAllBytes(component.EncodingDestination));
        }

        [Fact]
        public void EncodeEndsWhenTheTranscoderTurnsOffBeforeTheEnd()
        {
            TC_Component component = new TC_Component();
            component.InitParam(MpegFile.Write(1150000, ClipSize), TC_FileType.Default);
            // The stand-in can't write into a missing folder, so it turns off with no end of stream.
            component.EncodingDestination = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "out.mpg");

            List<bool> ended = new List<bool>();
            // The 10 s wait makes a hung Encode fail the test instead of blocking it; the end must
            // still be reported once, as not cancelled.
            Assert.True(Task.Run(() => component.Encode(null, null, null, byCancel => ended.Add(byCancel))).Wait(10000));
            Assert.Equal(new[] { false }, ended);
        }

        [Fact]
        public void StopCancelsTheEncode()
        {
            string source = MpegFile.Write(1150000, ClipSize);
            TC_Component component = new TC_Component();
            component.InitParam(source, TC_FileType.Default);
            component.EncodingDestination = Path.ChangeExtension(source, "out.mpg");

            int cancelled = 0;
            List<bool> ended = new List<bool>();
            // Stop is called from the first progress report, so the cancel happens while Encode is
            // still running on this thread.
            component.Encode(null, (percent, total, status) => component.Stop(),
                () => cancelled++, byCancel => ended.Add(byCancel));

            Assert.Equal(1, cancelled);
            Assert.Equal(new[] { true }, ended);
            Assert.True(component.EncodingCancelled);
            // The cancelled output must be shorter than the source.
            Assert.True(new FileInfo(component.EncodingDestination).Length < ClipSize);
        }
    }
}
