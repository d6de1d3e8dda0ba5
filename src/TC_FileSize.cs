/*
 * Fixed list of target output sizes in bytes: automatic as 0, a 650 MB CD, and a DVD size.
 * TC_Component.SetFileSize indexes FileSizes by position and asks the component for matching
 * parameters only for entries 1 and 2.
 */
using System;

namespace WelleRia
{
    /// <summary>
    /// 出力ファイルサイズを表すクラスです。
    /// </summary>
    [Serializable]
    public sealed class TC_FileSize
    {
        private static TC_FileSize auto = new TC_FileSize(0, "Auto");
        /// <summary>
        /// 650 * 1024 * 1024 = 681,574,400 is computed in int arithmetic and still fits before it
        /// is widened to long.
        /// </summary>
        private static TC_FileSize cd = new TC_FileSize(650 * 1024 * 1024, "CD_650MB");
        /// <summary>
        /// Too large for int or uint, so the literal is a long.
        /// </summary>
        private static TC_FileSize dvd = new TC_FileSize(4724464128, "DVD_4dot4GB");

        /// <summary>
        /// 定義されているファイルサイズの配列を取得します。
        /// </summary>
        public static readonly TC_FileSize[] FileSizes = new TC_FileSize[] { auto, cd, dvd };

        private long size;
        private string name = string.Empty;
		private TC_FileSize(long size, string name)
        {
            this.size = size;
            this.name = name;
        }

		/// <summary>
        /// Nameを取得します。
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }
        }

        /// <summary>
        /// Sizeを取得します。
        /// </summary>
        public long Size
        {
            get
            {
                return size;
            }
        }
    }
}
