using System;
namespace WelleRia
{
    /// <summary>
    /// Values are cast to int for the native transcoder, so the order of members fixes the numbers
    /// it receives; append new members instead of inserting them.
    /// </summary>
    public enum TC_AspectRatio
    {
        /// <summary>
        /// Send original aspect information to the transcoder
        /// If no valid aspect information found, default to original.
        /// Transcoder might choose to make adjustments if needed.
        /// </summary>
        ASPECT_RATIO_AUTO = 0,
        /// <summary>
        /// Set aspect ratio to 4:3. 
        /// Video is not changed, simple change in aspect ratio in the header.
        /// </summary>
        ASPECT_RATIO_4_BY_3,
        /// <summary>
        /// 4:3 = Film ratio, If source is not 4:3, black bars is added on Top and Bottom, not changing the video, but changing the aspect ratio
        /// </summary>
        ASPECT_RATIO_4_BY_3_LETTERBOX,
        /// <summary>
        /// Source is cropped on both Top and Bottom, changing video, but preserving the original video, not adding any artificial black bars on destination.
        /// </summary>
        ASPECT_RATIO_4_BY_3_CROP,
        /// <summary>
        /// Hdtv to 4:3 15%, MPEG
        /// </summary>
        ASPECT_RATIO_4_BY_3_ANAMORPHIC_SQUEEZ,
        /// <summary>
        /// Set aspect ratio to 16:9. if source is not in 16:9, uses either letter box or pillar box and changes aspect ratio
        /// </summary>
        ASPECT_RATIO_16_BY_9,
        /// <summary>
        /// Adds black bar on the left and right side and changes the aspect ratio
        /// </summary>
        ASPECT_RATIO_16_BY_9_PILLARBOX,
        /// <summary>
        /// Source is cropped on both left and right, video is changed but aspect ratio retained.
        /// </summary>
        ASPECT_RATIO_16_BY_9_CROP,
        ASPECT_RATIO_16_BY_9_ANAMORPHIC_STRETCH,
        /// <summary>
        /// adds 15% Pillar Box and 13% Crop on Top and Bottom, will retain the Black bars if movie is coming with the black bar.
        /// </summary>
        ASPECT_RATIO_14_BY_9_CROP_AND_PILLARBOX,
        /// <summary>
        /// Adds 15% Bandit Pillarbox on either sides and changes aspect ratio.
        /// Crops 8% from top and left, retains the video. 
        /// </summary>
        ASPECT_RATIO_14_BY_9_CROP_AND_LETTERBOX,
    }
    /// <summary>
    /// Passed as an int to the soap mode of the native parameters, so keep the order of members.
    /// </summary>
    public enum TC_VideoSoap
    {
        VIDEO_SOAP_NONE,
        VIDEO_SOAP_SPATIAL,
        VIDEO_SOAP_TEMPORAL
    }
    /// <summary>
    /// Cast to int for the native rotation setting; FLIP_OR_ROTATE_NONE must stay 0.
    /// </summary>
    public enum  TC_FlipRotation
    {

        FLIP_OR_ROTATE_NONE = 0,
        FLIP_HORIZONTAL,
        FLIP_VERTICAL,
        ROTATE_90_DEGREES,
        ROTATE_180_DEGREES,
        ROTATE_270_DEGREES,
    }
    /// <summary>
    /// The audio-format classes test for AUDIO_ENCODING_LPCM by its int value, so reordering
    /// changes which list entry they pick.
    /// </summary>
    public enum TC_AudioEncoding
    {
        /// <summary>
        /// For future using
        /// </summary>
        AUDIO_ENCODING_AUTO,
        AUDIO_ENCODING_MPEG1_LAYER2,
        /// <summary>
        /// MP3
        /// </summary>
        AUDIO_ENCODING_MPEG1_LAYER3,
        AUDIO_ENCODING_LPCM,
    }
    /// <summary>
    /// The format classes compare against these as ints, and AUTO must stay 0 since SetFormat
    /// writes it for selection 0.
    /// </summary>
    public enum TC_AudioChannel
    {
        AUDIO_CHANNEL_MODE_AUTO = 0,
        AUDIO_CHANNEL_MODE_MONO,
        AUDIO_CHANNEL_MODE_STEREO,
    }
    /// <summary>
    /// Transcoding porperty class
    /// </summary>
    [Serializable]
    public sealed class TC_Property
    {
        /// <summary>
        /// -1 means no size limit has been set.
        /// </summary>
        public long SizeRestriction = -1;        // what's the size of the file destination
        /// <summary>
        /// Balance between encode speed and quality, 75 by default.
        /// </summary>
        public int BalanceSQ = 75;               // Balance Speed Quality
        public int FramesPerGOP = 15;             // the number of frames per GOP
        public string SrcFile = string.Empty;     // source file
        public string DstFile;                    // destination file
        public string DstFolder;                  // destination folder
        /// <summary>
        /// -1 means no explicit video bitrate has been set.
        /// </summary>
        public long VideoBitrate = -1;            // video bitrate

        public TC_VideoSoap VideoSoapMode;
        /// <summary>
        /// Only 1 to 31 is meant to be used.
        /// </summary>
        public int VideoSoapStrength; // 1 - 31        
        public TC_GOPSequence GOPSequence;
        public bool ClosedGOP;
        public bool Inverse3x2Pulldown;
        public bool DeinterlacingOff;
        public TC_AspectRatio AspectRatioMode;
        public int VideoWidth;
        public int VideoHeight;        
        public TC_FlipRotation FlipRotationMode;
        public bool KeepAspectRatio;
        public TC_FileType DstType;
        public TC_AudioProperty AudioProperty = new TC_AudioProperty();
    }
}
