/*
 * Maps between the two VCD audio choices and the channel mode, sample rate and encoding settings
 * held as ints. SelectFormat reads only the channel mode, while SetFormat writes 44.1 kHz with the
 * matching channel for selections 1 and 2 and leaves the rate alone for 0.
 */
using System;

namespace WelleRia
{
    /// <summary>
    /// Avid Open Media v1.0 support VCD
    /// </summary>	
    [Serializable]
    public sealed class TC_VCD : TC_FileType
    {
        private static string[] _formats = new string[]{
                                                           "44.100KHz, 16 Bit, Stereo MPEG",//default for VCD
                                                           "44.100KHz, 16 Bit, Mono MPEG",
                                                       };
        internal TC_VCD(string alias, int encoding, string extension, bool sizeRestrictionEnabled, bool supportBitrate) : base(alias, encoding, extension, sizeRestrictionEnabled, supportBitrate, _formats)
        {          
        }

        /// <summary>
        /// Sample rate and encoding play no part, so stereo at 48000 still gives 1; a later
        /// SetFormat(1) then rewrites the rate to 44100.
        /// </summary>
        public override int SelectFormat(int audioChannelMode, int audioSampleRate, int audioEncodingStd)
        {
            if (audioChannelMode == (int)TC_AudioChannel.AUDIO_CHANNEL_MODE_STEREO)
                return 1;
            else if (audioChannelMode == (int)TC_AudioChannel.AUDIO_CHANNEL_MODE_MONO)
                return 2;
            // Automatic channel mode, or any value outside the enum, gives 0.
            return 0;
        }

        public override void SetFormat(int curSel, ref int audioChannelMode, ref int audioSampleRate, ref int audioEncodingStd)
        {
            // Selections other than 0, 1 and 2 fall to default and leave all three values
            // unchanged.
            switch (curSel)
            {
                case 0:
                    audioChannelMode = (int)TC_AudioChannel.AUDIO_CHANNEL_MODE_AUTO;
                    audioEncodingStd = (int)TC_AudioEncoding.AUDIO_ENCODING_AUTO;
                    break;
                case 1:
                    audioChannelMode = (int)TC_AudioChannel.AUDIO_CHANNEL_MODE_STEREO;
                    audioEncodingStd = (int)TC_AudioEncoding.AUDIO_ENCODING_AUTO;
                    audioSampleRate = 44100;						
                    break;		
                case 2:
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
