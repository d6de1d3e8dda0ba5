/*
 * Holds the audio bitrate, channel mode and encoding standard that GetDefaultConfig fills in.
 */
namespace WelleRia
{
    public sealed class TC_AudioProperty
    {
        public int AudioBitrate;
        public TC_AudioChannel AudioChannelMode;
        public TC_AudioEncoding AudioEncodingStandard;
    }
}
