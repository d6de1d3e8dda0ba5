/*
 * Base of the output file types and a static registry of them. Initialize must run before any
 * lookup: it clears _all, refills it with fifteen subclass instances keyed by alias, and marks the
 * first one, MPEG1, as Default. Each instance carries its encoding standard number, extension,
 * whether size restriction and bitrate are offered, and its subclass's audio format strings.
 * Subclasses implement SelectFormat and SetFormat to convert between a list selection and the
 * channel mode, sample rate and encoding standard. GetInstance finds a type by encoding number or
 * by alias.
 */
using System;
using System.Collections.Generic;

namespace WelleRia
{
    /// <summary>
    /// ファイル形式を表す基底クラスです。
    /// </summary>
    [Serializable]
    public abstract class TC_FileType
    {
        /// <summary>
        /// The channel modes that SelectFormat takes and SetFormat writes; the same numbers as
        /// TC_AudioChannel.
        /// </summary>
        public const int AUDIO_CHANNEL_MODE_AUTO = 0;
        public const int AUDIO_CHANNEL_MODE_MONO = 1;
        public const int AUDIO_CHANNEL_MODE_STEREO = 2;

        private string _aliasName;
        /// <summary>
        /// This is the subclass's static array itself, so every instance of one subclass shares it.
        /// </summary>
        private string[] _audioFormats;
        private int _encodingStandard;
        private string _extensionName;
        private bool _sizeRestrictionEnabled;
        private bool _supportBitrate;

        /// <summary>
        /// 説明
        /// </summary>
        private string _description = string.Empty;

        /// <summary>
        /// Keyed by alias and empty until Initialize runs, so lookups made before then return null
        /// or throw.
        /// </summary>
        private static Dictionary<string, TC_FileType> _all = new Dictionary<string, TC_FileType>();
        /// <summary>
        /// Null until Initialize runs; after that it holds the MPEG1 instance.
        /// </summary>
        private static TC_FileType _default = null;

        /// <summary>
        /// Maps audio settings to a selection number; in the shown subclasses 0 means automatic or
        /// no match.
        /// </summary>
        public abstract int SelectFormat(int audioChannelMode, int audioSampleRate,
            int audioEncodingStd);

		/// <summary>
		/// Writes the settings for a selection number back through the ref arguments.
		/// </summary>
		public abstract void SetFormat(int curSel, ref int audioChannelMode,
            ref int audioSampleRate, ref int audioEncodingStd);

		#region constructor
        /// <summary>
        /// TC_FileType クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="alias">媒体の呼称</param>
        /// <param name="encoding">圧縮方式</param>
        /// <param name="extension">拡張子</param>
        /// <param name="sizeRestrictionEnabled">出力サイズ指定の有無</param>
        /// <param name="supportBitrate">ビットレート指定の有無</param>
        /// <param name="audioFormats">出力音声形式のリスト</param>
        protected TC_FileType(string alias, int encoding,
            string extension, bool sizeRestrictionEnabled, bool supportBitrate,
            string[] audioFormats)
        {
            _aliasName = alias;
            _encodingStandard = encoding;
            _extensionName = extension;
            _sizeRestrictionEnabled = sizeRestrictionEnabled;
            _supportBitrate = supportBitrate;
            _audioFormats = audioFormats;
        }
		#endregion

        #region Static methods
        /// <summary>
        /// エンコーディング標準の数値に対応するインスタンスを取得します。
        /// </summary>
        /// <param name="encoding">エンコーディング標準</param>
        /// <returns>エンコーディング標準が encoding であるインスタンス</returns>
        public static TC_FileType GetInstance(int encoding)
        {
            // Scans linearly; the numbers registered by Initialize are unique, so at most one can
            // match. A number never registered, such as 0 or 12 to 18, gives null.
            foreach (TC_FileType item in _all.Values)
            {
                if (item.EncodingStandard == encoding)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// 媒体の呼称が aliasName であるインスタンスを取得します。
        /// </summary>
        /// <param name="aliasName">媒体の呼称</param>
        /// <returns>媒体の呼称が aliasName であるインスタンス</returns>
        public static TC_FileType GetInstance(string aliasName)
        {
            // The Dictionary indexer throws KeyNotFoundException for an unknown alias, unlike the
            // numeric lookup, which returns null.
            return _all[aliasName];
        }

        /// <summary>
        /// 登録されているインスタンスの配列を取得します。
        /// </summary>
        /// <returns>インスタンスの配列</returns>
        public static TC_FileType[] GetInstances()
        {
            // Returns a new array, so callers can change it without touching the registry;
            // elements follow the dictionary's enumeration order.
            TC_FileType[] array = new TC_FileType[_all.Values.Count];
            _all.Values.CopyTo(array, 0);
            return array;
        }

        /// <summary>
        /// このクラスを初期化します。
        /// </summary>
        public static void Initialize()
        {
            // 呼称 エンコード方式 拡張子 サイズ指定 ビットレート指定
            _all.Clear();

            // Each call builds fresh instances, so references kept from an earlier call no longer
            // equal the registered ones. Aliases must stay unique, because Dictionary.Add throws
            // ArgumentException on a duplicate.
            TC_FileType type;
            type = new TC_MPEG("MPEG1", 1, "mpg", false, false);
            // Description has no constructor parameter, so it is set on the new instance here;
            // most of these values begin with a tab character.
            type._description = "	Movie format streamed with 1.5 MB/S";
            _all.Add(type.Alias, type);
            // Only this first entry becomes Default.
            _default = type;

            type = new TC_MPEG("MPEG2", 2, "mpg", false, true);
            type._description = "	Movie format streamed with 4-8 MB/S";
            _all.Add(type.Alias, type);
            
            type = new TC_VCD("VideoCD", 3, "mpg", false, false);
            type._description = "	Movie format for PC-Player way";
            _all.Add(type.Alias, type);

            type = new TC_SVCD("SVCD", 4, "mpg", false, true);
            type._description = "	Movie format for Set-Top-Box way";
            _all.Add(type.Alias, type);

            // Encodings 5 and 6 are the only types with size restriction enabled, and 2, 4 and 5
            // are the only ones that offer a bitrate setting.
            type = new TC_DVD("DVD Mpeg", 5, "mpg", true, true);
            type._description = "	Movie format for Set-Top-Box way";
            _all.Add(type.Alias, type);

            // Encoding 6 reuses TC_MPEG's six audio formats, with an avi extension.
            type = new TC_MPEG("Divx MPEG4", 6, "avi", true, false);
            type._description = "	AVI format streamed with MPEG4";
            _all.Add(type.Alias, type);

            type = new TC_WMV("WMV9 GENERIC", 7, "wmv", false, false);
            type._description = "	Microsoft WMV9 format WMP10";
            _all.Add(type.Alias, type);

            type = new TC_WMV("WMV9 PMC", 8, "wmv", false, false);
            type._description = "	Portable format WMP9";
            _all.Add(type.Alias, type);

            type = new TC_H264("H.264", 9, "avi", false, false);
            type._description = "	Movie format for PC Player way";
            _all.Add(type.Alias, type);

            type = new TC_PSP("MPEG4 (PSP compatible)", 10, "mp4", false, false);
            type._description = "	 Movie format only for Sony PSP device";
            _all.Add(type.Alias, type);

            type = new TC_iPod("H.264 (iPod)", 11, "mp4", false, false);
            type._description = "	 Movie format only for Apple iPod and iPhone platform";
            _all.Add(type.Alias, type);   

            // Numbers jump from 11 to 19 through 22 and are added out of order; lookups scan by
            // value, so gaps and order do not matter.
            type = new TC_H264("H.264 HD 720p", 21, "mp4", false, false);
            type._description = "H.264 HD 720p";
            _all.Add(type.Alias, type);

            type = new TC_H264("H.264 HD 1080p", 22, "mp4", false, false);
            type._description = "H.264 HD 1080p";
            _all.Add(type.Alias, type);

            type = new TC_MPEG2("MPEG HD 720p", 19, "mpg", false, false);
            type._description = "MPEG HD 720p";
            _all.Add(type.Alias, type);

            type = new TC_MPEG2("MPEG HD 1080p", 20, "mpg", false, false);
            type._description = "MPEG  HD 1080p";
            _all.Add(type.Alias, type);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Aliasを取得します。
        /// </summary>
        public string Alias
        {
            get
            {
                return _aliasName;
            }
        }

        /// <summary>
        /// AudioFormatsを取得します。
        /// </summary>
        public string[] AudioFormats
        {
            get
            {
                // Returns the shared array rather than a copy, so writing into it changes the list
                // for every instance of that subclass.
                return _audioFormats;
            }
        }

        /// <summary>
        /// Defaultを取得します。
        /// </summary>
        public static TC_FileType Default
        {
            get
            {
                return _default;
            }
        }

        /// <summary>
        /// Descriptionを取得します。
        /// </summary>
        public string Description
        {
            get
            {
                return _description;
            }
        }

        /// <summary>
        /// EncodingStandardを取得します。
        /// </summary>
        public int EncodingStandard
        {
            get
            {
                // Matches _TRANSCODE_PARAMETERS.dwEncodingStandard, which GetDefaultConfig passes
                // to GetInstance.
                return _encodingStandard;
            }
        }

        /// <summary>
        /// Extensionを取得します。
        /// </summary>
        public string Extension
        {
            get
            {
                return _extensionName;
            }
        }

        /// <summary>
        /// SizeRestrictionEnabledを取得します。
        /// </summary>
        public bool SizeRestrictionEnabled
        {
            get
            {
                return _sizeRestrictionEnabled;
            }
        }

        /// <summary>
        /// SupportBitrateを取得します。
        /// </summary>
        public bool SupportBitrate
        {
            get
            {
                return _supportBitrate;
            }
        }
        #endregion
    }
}
