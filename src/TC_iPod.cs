/*
 * Defines the audio choices for the output type registered as encoding 11: four fixed formats plus
 * an automatic choice. SelectFormat maps channel mode and encoding standard to a selection number,
 * and SetFormat writes the matching channel mode, sample rate and encoding standard back, so the
 * two round-trip for 0 to 4.
 */
using System;

namespace WelleRia
{
    /// <summary>
    /// iPod形式を表すクラスです。
    /// </summary>
    [Serializable]
    public sealed class TC_iPod : TC_FileType
    {
        /// <summary>
        /// Shared by every instance of this class and handed to the base as AudioFormats; selection
        /// i is described by entry i - 1, and selection 0, automatic, has no entry.
        /// </summary>
        private static string[] _formats = new string[] {
            "48.000KHz, 16 Bit, Stereo MPEG", 
			"48.000KHz, 16 Bit, Stereo LPCM", 
			"160.000KHz, 16 Bit, Mono MPEG",
            "160.000KHz, 16 Bit, Mono LPCM"
        };

		#region constructor
        /// <summary>
        /// Internal, so instances come from inside the assembly, here TC_FileType.Initialize; the
        /// base receives this class's format list.
        /// </summary>
        internal TC_iPod(string alias, int encoding, string extension,
            bool sizeRestrictionEnabled, bool supportBitrate)
            : base(alias, encoding, extension, sizeRestrictionEnabled,
            supportBitrate, _formats)
        {
        }
		#endregion

		/// <summary>
		/// Stereo gives 1, or 2 for encoding standard 3. Mono gives 3, or 4 for standard 3. Any
		/// other mode, including automatic, gives 0. Sample rate is ignored.
		/// </summary>
		public override int SelectFormat(int audioChannelMode, int audioSampleRate,
            int audioEncodingStd)
        {
            // Any channel mode other than stereo or mono falls through to 0; for example, mode 0
            // with LPCM gives 0.
            if (audioChannelMode == AUDIO_CHANNEL_MODE_STEREO)
            {
                // Only LPCM counts; any other standard, automatic included, selects the MPEG
                // entry.
                if (audioEncodingStd != (int)TC_AudioEncoding.AUDIO_ENCODING_LPCM)
                {
                    return 1;
                }
                else
                {
                    return 2;
                }
            }
            else if (audioChannelMode == AUDIO_CHANNEL_MODE_MONO)
            {
                if (audioEncodingStd != (int)TC_AudioEncoding.AUDIO_ENCODING_LPCM)
                {
                    return 3;
                }
                else
                {
                    return 4;
                }
            }
            return 0;
        }

        public override void SetFormat(int curSel, ref int audioChannelMode, ref int audioSampleRate,
            ref int audioEncodingStd)
        {
            // The LPCM entries, 2 and 4, write encoding standard 3 and the others 0. Case 0 leaves
            // the sample rate alone, and values outside 0 to 4 change nothing.
            switch (curSel)
            {
                // Round-trip example: SetFormat(1) writes stereo with automatic encoding, and
                // SelectFormat maps that back to 1.
                case 0:
                    audioChannelMode = AUDIO_CHANNEL_MODE_AUTO;
                    audioEncodingStd = (int)TC_AudioEncoding.AUDIO_ENCODING_AUTO;
                    break;
                case 1:
                    audioChannelMode = AUDIO_CHANNEL_MODE_STEREO;
                    audioEncodingStd = (int)TC_AudioEncoding.AUDIO_ENCODING_AUTO;
                    // Every fixed choice writes 48000.
                    audioSampleRate = 48000;
                    break;
                case 2:
                    audioChannelMode = AUDIO_CHANNEL_MODE_STEREO;
                    audioEncodingStd = (int)TC_AudioEncoding.AUDIO_ENCODING_LPCM;
                    audioSampleRate = 48000;
                    break;
                case 3:
                    audioChannelMode = AUDIO_CHANNEL_MODE_MONO;
                    audioEncodingStd = (int)TC_AudioEncoding.AUDIO_ENCODING_AUTO;
                    audioSampleRate = 48000;
                    break;
                case 4:
                    audioChannelMode = AUDIO_CHANNEL_MODE_MONO;
                    audioEncodingStd = (int)TC_AudioEncoding.AUDIO_ENCODING_LPCM;
                    audioSampleRate = 48000;
                    break;
            }
        }
    }
}
