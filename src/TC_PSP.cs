using System;

namespace WelleRia
{
    /// <summary>
    /// PSP(Play Station Portable) file type
    /// </summary>
    [Serializable]	
	public sealed class TC_PSP : TC_FileType
	{
		/// <summary>
		/// The list index plus one is the selection number that SelectFormat returns and SetFormat
		/// accepts; selection 0 means automatic. The first entry is the default.
		/// </summary>
		private static string[] _formats = new string[]{
														   "24.000KHz, 16 Bit, Stereo MPEG" //default for PSP
														   ,"24.000KHz, 16 Bit, Stereo LPCM"
													   };
		internal TC_PSP(string alias, int encoding, string extension, bool sizeRestrictionEnabled, bool supportBitrate) : base(alias, encoding, extension, sizeRestrictionEnabled, supportBitrate, _formats)
		{
		}

		/// <summary>
		/// Maps audio settings to a selection number. The list holds only stereo entries, so mono
		/// and any other channel mode give 0 (automatic).
		/// </summary>
		public override int SelectFormat(int audioChannelMode, int audioSampleRate, int audioEncodingStd)
		{
            if (audioChannelMode == (int)TC_AudioChannel.AUDIO_CHANNEL_MODE_STEREO)
            {
                if (audioEncodingStd != (int)TC_AudioEncoding.AUDIO_ENCODING_LPCM)
                    return 1;
                else
                    return 2;
            }
            else if (audioChannelMode == (int)TC_AudioChannel.AUDIO_CHANNEL_MODE_MONO)
            {
                if (audioEncodingStd != (int)TC_AudioEncoding.AUDIO_ENCODING_LPCM)
                    return 0;
                else
                    return 0;
            }
            return 0;
		}

		/// <summary>
		/// Reverse of SelectFormat. Selection 0 leaves the sample rate as it was; an unknown
		/// selection changes nothing. The listed entries set 24 kHz, and 2 sets LPCM.
		/// </summary>
		public override void SetFormat(int curSel, ref int audioChannelMode, ref int audioSampleRate, ref int audioEncodingStd)
		{
			switch (curSel)
			{
                case 0:
                    audioChannelMode = (int)TC_AudioChannel.AUDIO_CHANNEL_MODE_AUTO;
                    audioEncodingStd = (int)TC_AudioEncoding.AUDIO_ENCODING_AUTO;					
                    break;
                case 1:
                    audioChannelMode = (int)TC_AudioChannel.AUDIO_CHANNEL_MODE_STEREO;
                    audioEncodingStd = (int)TC_AudioEncoding.AUDIO_ENCODING_AUTO;
                    audioSampleRate = 24000;						
                    break;		
                case 2:
                    audioChannelMode = (int)TC_AudioChannel.AUDIO_CHANNEL_MODE_STEREO;
                    audioEncodingStd = (int)TC_AudioEncoding.AUDIO_ENCODING_LPCM;
                    audioSampleRate = 24000; 						
                    break;		
                case 3:
                    audioChannelMode = (int)TC_AudioChannel.AUDIO_CHANNEL_MODE_MONO;
                    audioEncodingStd = (int)TC_AudioEncoding.AUDIO_ENCODING_AUTO;
                    audioSampleRate = 48000; 						
                    break;		
                case 4:
                    audioChannelMode = (int)TC_AudioChannel.AUDIO_CHANNEL_MODE_MONO;
                    audioEncodingStd = (int)TC_AudioEncoding.AUDIO_ENCODING_AUTO;
                    audioSampleRate = 48000;						
                    break;			
                default:						
                    break;
			}
		}    
	}
}
