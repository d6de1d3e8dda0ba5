/*
 * Tests the file-type registry, the GOP sequence lookup and the bitrate conversions on
 * TC_Component. File types are found by number or alias after Initialize. Each type's audio list
 * is checked both ways: SetFormat writes a channel mode, sample rate and standard for a selection,
 * and SelectFormat must map those values back to the same selection. GOP sequences are found by id
 * or name and are listed in name order.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace WelleRia.Tests
{
    public class FileTypeTests
    {
        [Fact]
        public void RegistryFindsTypesByNumberAndAlias()
        {
            TC_FileType.Initialize();
            // A second Initialize call checks that repeating it still leaves every lookup below
            // working.
            TC_FileType.Initialize();

            Assert.Equal("MPEG1", TC_FileType.Default.Alias);
            Assert.Same(TC_FileType.Default, TC_FileType.GetInstance(1));
            Assert.Equal(19, TC_FileType.GetInstance("MPEG HD 720p").EncodingStandard);
            Assert.IsType<TC_MPEG2>(TC_FileType.GetInstance(19));
            // A number lookup that finds nothing gives null, while an unknown alias on the next
            // line throws KeyNotFoundException.
            Assert.Null(TC_FileType.GetInstance(12));
            Assert.Throws<KeyNotFoundException>(() => TC_FileType.GetInstance("MPEG3"));
        }

        [Fact]
        public void SelectFormatAndSetFormatFollowEachTypesList()
        {
            TC_FileType.Initialize();
            TC_FileType mpeg = TC_FileType.GetInstance("MPEG1");
            TC_FileType svcd = TC_FileType.GetInstance("SVCD");
            TC_FileType vcd = TC_FileType.GetInstance("VideoCD");

            // Channel mode and rate must both match; an unlisted rate is automatic.
            Assert.Equal(3, mpeg.SelectFormat(2, 44100, 1));
            Assert.Equal(6, mpeg.SelectFormat(1, 32000, 1));
            Assert.Equal(0, mpeg.SelectFormat(2, 22050, 1));
            Assert.Equal(4, svcd.SelectFormat(1, 44100, 1));
            Assert.Equal(0, svcd.SelectFormat(2, 22050, 1));
            Assert.Equal(1, vcd.SelectFormat(2, 22050, 1));
            Assert.Equal(0, vcd.SelectFormat(0, 44100, 1));

            // Each type's entries and automatic (0) come back as set, as the audio list shows them.
            int channelMode, sampleRate, standard;
            foreach (TC_FileType type in TC_FileType.GetInstances())
            {
                // The bound is inclusive because selection 0 is automatic and the listed entries
                // run from 1 to AudioFormats.Length.
                for (int selection = 0; selection <= type.AudioFormats.Length; selection++)
                {
                    // The inputs are reset before each call so no selection starts from values the
                    // previous one wrote.
                    channelMode = 2; sampleRate = 44100; standard = 1;
                    type.SetFormat(selection, ref channelMode, ref sampleRate, ref standard);
                    Assert.Equal(selection, type.SelectFormat(channelMode, sampleRate, standard));
                }
            }
            // PSP lists no mono entry; WMV's mono MPEG and both PSP entries set the rates they show.
            TC_FileType wmv = TC_FileType.GetInstance("WMV9 GENERIC");
            TC_FileType psp = TC_FileType.GetInstance("MPEG4 (PSP compatible)");
            Assert.Equal(0, psp.SelectFormat(1, 24000, 1));

            channelMode = 2; sampleRate = 44100; standard = 1;
            wmv.SetFormat(3, ref channelMode, ref sampleRate, ref standard);
            Assert.Equal(new[] { 1, 48000, 0 }, new[] { channelMode, sampleRate, standard });

            // This call reuses WMV's outputs without a reset, and the expected values show PSP
            // entry 2 replacing all three.
            psp.SetFormat(2, ref channelMode, ref sampleRate, ref standard);
            Assert.Equal(new[] { 2, 24000, 3 }, new[] { channelMode, sampleRate, standard });

            channelMode = 2; sampleRate = 44100; standard = 1;
            mpeg.SetFormat(4, ref channelMode, ref sampleRate, ref standard);
            Assert.Equal(new[] { 1, 44100, 0 }, new[] { channelMode, sampleRate, standard });

            channelMode = 2; sampleRate = 32000; standard = 1;
            // Selection 0 sets channel mode and standard to 0 but keeps the incoming 32000 rate.
            svcd.SetFormat(0, ref channelMode, ref sampleRate, ref standard);
            Assert.Equal(new[] { 0, 32000, 0 }, new[] { channelMode, sampleRate, standard });

            channelMode = 2; sampleRate = 32000; standard = 1;
            // The expected values equal the inputs, so this call leaves all three unchanged.
            vcd.SetFormat(7, ref channelMode, ref sampleRate, ref standard);
            Assert.Equal(new[] { 2, 32000, 1 }, new[] { channelMode, sampleRate, standard });
        }

        [Fact]
        public void GOPSequencesAreFoundByIdAndNameInNameOrder()
        {
            Assert.Equal("I B P", TC_GOPSequence.GetInstance(3).Name);
            Assert.Equal(4, TC_GOPSequence.GetInstance("I B B P").Id);
            Assert.Null(TC_GOPSequence.GetInstance(5));
            Assert.Null(TC_GOPSequence.GetInstance("B"));
            // The order is by name, not by Id: "I B B P" (id 4) comes before "I B P" (id 3).
            Assert.Equal(new[] { "Auto", "I", "I B B P", "I B P", "I P" },
                TC_GOPSequence.GetInstances().Select(gop => gop.Name));
        }

        [Fact]
        public void BitrateConversionsInvertEachOther()
        {
            // This pair is compared to three decimal places and its round trip to six, while the
            // MBps pair below is compared exactly.
            Assert.Equal(1.0, TC_Component.BpsToMBpm(17476), 3);
            Assert.Equal(17476, TC_Component.MBpmToBps(TC_Component.BpsToMBpm(17476)), 6);
            Assert.Equal(4.0, TC_Component.BpsToMBps(4000000));
            Assert.Equal(4000000, TC_Component.MBpsToBps(TC_Component.BpsToMBps(4000000)));
        }
    }
}
