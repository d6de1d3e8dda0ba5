/*
 * Maps between the four SVCD audio choices and the channel mode, sample rate and encoding settings
 * held as ints. Selection 0 means automatic and selection n stands for _formats[n-1], so
 * SelectFormat turns channel mode and sample rate into a selection and SetFormat writes a
 * selection back through its ref parameters. Neither reads the incoming encoding, and SetFormat
 * resets it to automatic for selections 0 to 4.
 */
using System;

namespace WelleRia
{
    /// <summary>
    /// Avid Open Media v1.0 support SVCD
    /// </summary>
    [Serializable]	
    public sealed class TC_SVCD : TC_FileType
    {
        /// <summary>
        /// Order matters: stereo and mono alternate within each rate, and both methods number an
        /// entry as its position plus one, so reordering the list changes what each selection
        /// means.
        /// </summary>
        private static string[] _formats = new string[]{
                                                           "48.000KHz, 16 Bit, Stereo MPEG",//default for SVCD
                                                           "48.000KHz, 16 Bit, Mono MPEG",
                                                           "44.100KHz, 16 Bit, Stereo MPEG",
                                                           "44.100KHz, 16 Bit, Mono MPEG",
                                                       };
        /// <summary>
        /// Every instance hands the same static array to the base constructor.
        /// </summary>
        internal TC_SVCD(string alias, int encoding, string extension, bool sizeRestrictionEnabled, bool supportBitrate) : base(alias, encoding, extension, sizeRestrictionEnabled, supportBitrate, _formats)
        {
        }

        /// <summary>
        /// Example: stereo at 44100 gives 3, which is _formats[2]; stereo at 32000 matches neither
        /// rate and falls through to 0.
        /// </summary>
        public override int SelectFormat(int audioChannelMode, int audioSampleRate, int audioEncodingStd)
        {
            if (audioChannelMode == (int)TC_AudioChannel.AUDIO_CHANNEL_MODE_STEREO)
            {
                if (audioSampleRate == 48000)
                    return 1;
                else if (audioSampleRate == 44100)
                    return 3;
            }
            else if (audioChannelMode == (int)TC_AudioChannel.AUDIO_CHANNEL_MODE_MONO)
            {
                if (audioSampleRate == 48000)
                    return 2;
                else if (audioSampleRate == 44100)
                    return 4;
            }
            // Reached for automatic channel mode, any value outside the two handled modes, or a
            // rate other than 48000 or 44100.
            return 0;
        }

        /// <summary>
        /// Any selection outside 0 to 4 falls to default and leaves all three values as they were.
        /// </summary>
        public override void SetFormat(int curSel, ref int audioChannelMode, ref int audioSampleRate, ref int audioEncodingStd)
        {
            switch (curSel)
            {
                // The sample rate is not written here, so a rate set earlier, such as 44100, stays
                // in place.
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
                    audioChannelMode = (int)TC_AudioChannel.AUDIO_CHANNEL_MODE_MONO;
                    audioEncodingStd = (int)TC_AudioEncoding.AUDIO_ENCODING_AUTO;
                    audioSampleRate = 48000;						
                    break;		
                case 3:
                    audioChannelMode = (int)TC_AudioChannel.AUDIO_CHANNEL_MODE_STEREO;
                    audioEncodingStd = (int)TC_AudioEncoding.AUDIO_ENCODING_AUTO;
                    audioSampleRate = 44100;						
                    break;		
                case 4:
                    audioChannelMode = (int)TC_AudioChannel.AUDIO_CHANNEL_MODE_MONO;
                    audioEncodingStd = (int)TC_AudioEncoding.AUDIO_ENCODING_AUTO;
                    audioSampleRate = 44100;						
                    break;			
                default:						
                    break;
            }
		}
	}
}
