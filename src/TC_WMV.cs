/*
 * Maps between the WMV audio choices and the channel mode, sample rate and encoding settings held
 * as ints. Selection 0 means automatic and selections 1 to 4 stand for _formats[0] to _formats[3];
 * SelectFormat derives a selection from the channel mode and from whether the encoding is LPCM,
 * and SetFormat writes the settings back through its ref parameters. The sample rate passed to
 * SelectFormat is not read.
 */
using System;

namespace WelleRia
{
    /// <summary>
    /// WMV (Windows Media High Definition). For HD(HDTV),
    /// Windows Media Audio 9.1/9.2 
    /// VC 1 codec
    /// </summary>
    [Serializable]	
    public sealed class TC_WMV : TC_FileType
    {
        /// <summary>
        /// Stereo entries come before mono, and within each channel group the MPEG entry comes
        /// before LPCM; the numbering in both methods depends on this order.
        /// </summary>
        private static string[] _formats = new string[]{
                                                           "48.000KHz, 16 Bit, Stereo MPEG", //default for WMV
                                                           "48.000KHz, 16 Bit, Stereo LPCM",
														   "48.000KHz, 16 Bit, Mono MPEG",
														   "48.000KHz, 16 Bit, Mono LPCM"
													   };
        /// <summary>
        /// Every instance hands the same static array to the base constructor.
        /// </summary>
        internal TC_WMV(string alias, int encoding, string extension, bool sizeRestrictionEnabled, bool supportBitrate) : base(alias, encoding, extension, sizeRestrictionEnabled, supportBitrate, _formats)
        {
        }

        /// <summary>
        /// Channel modes other than stereo or mono give 0 (automatic). The numbering here follows
        /// the list, as SetFormat's does.
        /// </summary>
        public override int SelectFormat(int audioChannelMode, int audioSampleRate, int audioEncodingStd)
        {
            // Example: stereo at 32000 with automatic encoding gives 1 because the rate is not
            // read, and SetFormat(1) would then set 48000.
            if (audioChannelMode == (int)TC_AudioChannel.AUDIO_CHANNEL_MODE_STEREO)
            {
                // Any encoding other than LPCM, including automatic or MPEG-1 Layer 3, counts as
                // the first entry of its channel group.
                if (audioEncodingStd != (int)TC_AudioEncoding.AUDIO_ENCODING_LPCM)
                    return 1;
                else
                    return 2;
            }
            else if (audioChannelMode == (int)TC_AudioChannel.AUDIO_CHANNEL_MODE_MONO)
            {
                if (audioEncodingStd != (int)TC_AudioEncoding.AUDIO_ENCODING_LPCM)
                    return 3;
                else
                    return 4;
            }
            // Reached for automatic channel mode or any value outside the two handled modes.
            return 0;
        }

        /// <summary>
        /// Accepts selections 0 to 6: 1 to 4 follow the list, and 5 and 6 give 32 kHz, which the
        /// list does not show. The LPCM entries, 2 and 4, set LPCM; the others reset the encoding
        /// to automatic.
        /// </summary>
        public override void SetFormat(int curSel, ref int audioChannelMode, ref int audioSampleRate, ref int audioEncodingStd)
        {
            switch (curSel)
            {
                // The sample rate is not written here, so whatever rate was set before is kept.
                case 0:
                    audioChannelMode = (int)TC_AudioChannel.AUDIO_CHANNEL_MODE_AUTO;
                    audioEncodingStd = (int)TC_AudioEncoding.AUDIO_ENCODING_AUTO;					
                    break;
                case 1:
                    audioChannelMode = (int)TC_AudioChannel.AUDIO_CHANNEL_MODE_STEREO;
                    audioEncodingStd = (int)TC_AudioEncoding.AUDIO_ENCODING_AUTO;
                    audioSampleRate = 48000;						
                    break;		
                case 2:
                    audioChannelMode = (int)TC_AudioChannel.AUDIO_CHANNEL_MODE_STEREO;
                    audioEncodingStd = (int)TC_AudioEncoding.AUDIO_ENCODING_LPCM;
                    audioSampleRate = 48000;						
                    break;		
                case 3:
                    audioChannelMode = (int)TC_AudioChannel.AUDIO_CHANNEL_MODE_MONO;
                    audioEncodingStd = (int)TC_AudioEncoding.AUDIO_ENCODING_AUTO;
                    audioSampleRate = 48000;						
                    break;		
                case 4:
                    audioChannelMode = (int)TC_AudioChannel.AUDIO_CHANNEL_MODE_MONO;
                    audioEncodingStd = (int)TC_AudioEncoding.AUDIO_ENCODING_LPCM;
                    audioSampleRate = 48000;						
                    break;			
                // Stereo settings at 32000 passed to SelectFormat come back as 1, not 5, since
                // that method does not look at the rate.
                case 5:
                    audioChannelMode = (int)TC_AudioChannel.AUDIO_CHANNEL_MODE_STEREO;
                    audioEncodingStd = (int)TC_AudioEncoding.AUDIO_ENCODING_AUTO;
                    audioSampleRate = 32000;						
                    break;		
                case 6:
                    audioChannelMode = (int)TC_AudioChannel.AUDIO_CHANNEL_MODE_MONO;
                    audioEncodingStd = (int)TC_AudioEncoding.AUDIO_ENCODING_AUTO;
                    audioSampleRate = 32000;						
                    break;									
                // Negative selections and those above 6 leave all three values unchanged.
                default:						
                    break;
            }
        }
    }
}
