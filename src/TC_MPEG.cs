/*
 * Defines the audio choices for the MPEG types built with this class: six fixed formats, stereo
 * and mono at three sample rates, plus an automatic choice. Unlike the four-entry classes,
 * SelectFormat here keys on channel mode and sample rate and ignores the encoding standard, while
 * SetFormat always writes the automatic encoding standard.
 */
using System;

namespace WelleRia
{
    /// <summary>
    /// Mpeg形式を表すクラスです。
    /// </summary>
    [Serializable]
    public sealed class TC_MPEG : TC_FileType
    {
        /// <summary>
        /// Shared by every instance of this class; selection i is described by entry i - 1, so odd
        /// selections are stereo and even ones mono at 48000, 44100 and 32000.
        /// </summary>
        private static string[] _formats = new string[] {
            "48.000KHz, 16 Bit, Stereo MPEG", 
			"48.000KHz, 16 Bit, Mono MPEG", 
			"44.100KHz, 16 Bit, Stereo MPEG",
            "44.100KHz, 16 Bit, Mono MPEG",
			"32.000KHz, 16 Bit, Stereo MPEG", 
			"32.000KHz, 16 Bit, Mono MPEG"
        };

		#region constructor
        /// <summary>
        /// Internal, so instances come from inside the assembly, here TC_FileType.Initialize, which
        /// uses this class for encodings 1, 2 and 6.
        /// </summary>
        internal TC_MPEG(string alias, int encoding, string extension,
            bool sizeRestrictionEnabled, bool supportBitrate)
            : base(alias, encoding, extension, sizeRestrictionEnabled,
            supportBitrate, _formats)
        {
        }
		#endregion

        public override int SelectFormat(int audioChannelMode, int audioSampleRate,
            int audioEncodingStd)
        {
            // Only 48000, 44100 and 32000 match; any other rate, such as 22050 in stereo, falls
            // through to 0, as does any channel mode other than stereo or mono.
            if (audioChannelMode == AUDIO_CHANNEL_MODE_STEREO)
            {
                if (audioSampleRate == 48000)
                {
                    return 1;
                }
                else if (audioSampleRate == 44100)
                {
                    return 3;
                }
                else if (audioSampleRate == 32000)
                {
                    return 5;
                }
            }
            else if (audioChannelMode == AUDIO_CHANNEL_MODE_MONO)
            {
                if (audioSampleRate == 48000)
                {
                    return 2;
                }
                else if (audioSampleRate == 44100)
                {
                    return 4;
                }
                else if (audioSampleRate == 32000)
                {
                    return 6;
                }
            }
            // The encoding standard argument is never read, so an LPCM setting selects the same
            // entry as MPEG.
            return 0;
        }

        public override void SetFormat(int curSel, ref int audioChannelMode, ref int audioSampleRate,
            ref int audioEncodingStd)
        {
            switch (curSel)
            {
                // Case 0 writes automatic channel and encoding but leaves the sample rate
                // untouched; numbers outside 0 to 6 change nothing.
                case 0:
                    audioChannelMode = AUDIO_CHANNEL_MODE_AUTO;
                    audioEncodingStd = (int)TC_AudioEncoding.AUDIO_ENCODING_AUTO;
                    break;
                case 1:
                    audioChannelMode = AUDIO_CHANNEL_MODE_STEREO;
                    audioEncodingStd = (int)TC_AudioEncoding.AUDIO_ENCODING_AUTO;
                    audioSampleRate = 48000;
                    break;
                case 2:
                    audioChannelMode = AUDIO_CHANNEL_MODE_MONO;
                    audioEncodingStd = (int)TC_AudioEncoding.AUDIO_ENCODING_AUTO;
                    audioSampleRate = 48000;
                    break;
                // Round-trip example: SetFormat(3) writes stereo at 44100, and SelectFormat maps
                // that back to 3.
                case 3:
                    audioChannelMode = AUDIO_CHANNEL_MODE_STEREO;
                    audioEncodingStd = (int)TC_AudioEncoding.AUDIO_ENCODING_AUTO;
                    audioSampleRate = 44100;
                    break;
                case 4:
                    audioChannelMode = AUDIO_CHANNEL_MODE_MONO;
                    audioEncodingStd = (int)TC_AudioEncoding.AUDIO_ENCODING_AUTO;
                    audioSampleRate = 44100;
                    break;
                case 5:
                    audioChannelMode = AUDIO_CHANNEL_MODE_STEREO;
                    audioEncodingStd = (int)TC_AudioEncoding.AUDIO_ENCODING_AUTO;
                    audioSampleRate = 32000;
                    break;
                case 6:
                    audioChannelMode = AUDIO_CHANNEL_MODE_MONO;
                    audioEncodingStd = (int)TC_AudioEncoding.AUDIO_ENCODING_AUTO;
                    audioSampleRate = 32000;
                    break;
            }
        }
    }
}
