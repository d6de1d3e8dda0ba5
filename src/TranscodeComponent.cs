/*
 * Declares the managed side of a COM transcoding component, the structures exchanged with it, and
 * delegate types for reporting encode progress. The component is created through the ComImport
 * class or its coclass interface, and each call is forwarded through COM to the native object;
 * since no member keeps its HRESULT, a failing call surfaces as an exception instead of a return
 * code. Parameters, source details, destination estimates and progress travel as sequential-layout
 * structs whose field order, types and packing must match the native definitions byte for byte.
 * File paths cross the boundary as ANSI strings.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace WelleRia
{
    /// <summary>
    /// The estimate is a signed long here, while EncodeGoing carries an unsigned one, so a value
    /// moved between the two needs a cast.
    /// </summary>
    public delegate void EncodeStarted(long totalTimeEstimated);
    /// <summary>
    /// The status struct is passed by value, so a handler gets its own copy and changes to its
    /// fields do not reach the caller.
    /// </summary>
    public delegate void EncodeGoing(int percent, ulong totalTimeEstimated, _TRANSCODE_STATUS_INFO status);
    public delegate void EncodeEnded(bool byCancel);
    public delegate void EncodeCancelled();
    /// <summary>
    /// The wrapper library class of ATIXcodeComponent(ATX.dll)
    /// </summary>
    [Guid("981145A7-E08E-48F3-A1C4-52C28BCAAAF9")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComImport]
    public class ATIXCodeComponentClass : ATIXCodeComponent, IATITranscodeComp
    {
        /// <summary>
        /// These externs have no managed body; the runtime maps each one to the matching
        /// IATITranscodeComp member and calls through COM, so member order in this class does not
        /// matter, while order in the interface does.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void MyDummyMethod();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void CheckFilters(out uint uOK);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void StopTranscode();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void GetTranscodeProgress(out _TRANSCODE_STATUS_INFO lptsi);

        /// <summary>
        /// LPStr converts the path to the system ANSI code page for the call, so characters outside
        /// that code page do not arrive intact.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void GetSizeAndDuration([MarshalAs(UnmanagedType.LPStr), In] string pszSourceFile, out uint lpdwDuration, out long llSize);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void EndTranscode();

        /// <summary>
        /// Declared with no return value and no out parameter, so a failing HRESULT, shown as an
        /// exception, is the only result a caller can observe.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void IsMCE_DTVSource([MarshalAs(UnmanagedType.LPStr), In] string pszSourceFile);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void GetTranscodeErrorCode(out uint lpdwErrorCode);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void GetTranscoderParms([In, Out] ref _TRANSCODE_PARAMETERS pTranscode_parms);

        /// <summary>
        /// The parameter struct is copied to the native side and back after the call, but
        /// lpSourceInfo is out only, so whatever it held before the call is not sent.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void InitializeTranscode([MarshalAs(UnmanagedType.LPStr), In] string pszSourceFile, [MarshalAs(UnmanagedType.LPStr), In] string pszDestFile, [In, Out] ref _TRANSCODE_PARAMETERS pTranscode_parms, out _SOURCE_FILE_INFO lpSourceInfo);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void SetTranscoderParms([In, Out] ref _TRANSCODE_PARAMETERS pTranscode_parms);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void GetDefaultParms([In, Out] ref _TRANSCODE_PARAMETERS pTranscode_parms);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void Transcode();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void GetOutputInfo([In, Out] ref _TRANSCODE_PARAMETERS pTranscode_parms, out _DEST_FILE_INFO lpDestInfo);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void SetupTranscodeSource([In, Out] ref _SOURCE_FILE_INFO lpSourceInfo, [MarshalAs(UnmanagedType.LPStr), In] string pszSourceFile);

        /// <summary>
        /// Out only: the native side produces the whole struct, and the value in the caller's
        /// variable beforehand is discarded.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void GetOutputParamFromDestinationFileSize([In] long llByte, out _TRANSCODE_PARAMETERS pOutTranscode_ui_parms);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void SetTranscodeDestinationFile([MarshalAs(UnmanagedType.LPStr), In] string szFileName);
    }

    /// <summary>
    /// Coclass interface of the transcoder component: new ATIXCodeComponent() creates an
    /// ATIXCodeComponentClass.
    /// </summary>
    [Guid("B699F2FD-FE50-4804-9AF5-8B5B8282905F")]
    [CoClass(typeof(ATIXCodeComponentClass))]
    [ComImport]
    public interface ATIXCodeComponent : IATITranscodeComp
    {
    }

    /// <summary>
    /// Transcoder component interface, the main component is ATX.dll
    /// </summary>
    [Guid("B699F2FD-FE50-4804-9AF5-8B5B8282905F")]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IATITranscodeComp
    {
        /// <summary>
        /// Declaration order fixes the vtable slots after IUnknown's three, starting with this
        /// member; inserting, removing or moving a member shifts every later call onto the wrong
        /// native method.
        /// </summary>
        void MyDummyMethod();

        void CheckFilters(out uint uOK);

        void InitializeTranscode([MarshalAs(UnmanagedType.LPStr), In] string pszSourceFile, [MarshalAs(UnmanagedType.LPStr), In] string pszDestFile, [In, Out] ref _TRANSCODE_PARAMETERS pTranscode_parms, out _SOURCE_FILE_INFO lpSourceInfo);

        void SetTranscoderParms([In, Out] ref _TRANSCODE_PARAMETERS pTranscode_parms);

        void GetTranscoderParms([In, Out] ref _TRANSCODE_PARAMETERS pTranscode_parms);

        void GetDefaultParms([In, Out] ref _TRANSCODE_PARAMETERS pTranscode_parms);

        void GetOutputInfo([In, Out] ref _TRANSCODE_PARAMETERS pTranscode_parms, out _DEST_FILE_INFO lpDestInfo);

        void SetupTranscodeSource([In, Out] ref _SOURCE_FILE_INFO lpSourceInfo, [MarshalAs(UnmanagedType.LPStr), In] string pszSourceFile);

        void GetOutputParamFromDestinationFileSize([In] long llByte, out _TRANSCODE_PARAMETERS pOutTranscode_ui_parms);

        void SetTranscodeDestinationFile([MarshalAs(UnmanagedType.LPStr), In] string szFileName);

        void Transcode();

        void StopTranscode();

        /// <summary>
        /// Filled entirely by the native side; the struct's layout must match exactly or fields
        /// after a mismatch read the wrong bytes.
        /// </summary>
        void GetTranscodeProgress(out _TRANSCODE_STATUS_INFO lptsi);

        void GetSizeAndDuration([MarshalAs(UnmanagedType.LPStr), In] string pszSourceFile, out uint lpdwDuration, out long llSize);

        void EndTranscode();

        void IsMCE_DTVSource([MarshalAs(UnmanagedType.LPStr), In] string pszSourceFile);

        void GetTranscodeErrorCode(out uint lpdwErrorCode);
    }

    /// <summary>
    /// Size data structure, representing Type Library tagSIZE
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
    public struct tagSIZE
    {
        /// <summary>
        /// Two 4-byte ints, 8 bytes in all, embedded by value in _TRANSCODE_PARAMETERS at offset 8.
        /// </summary>
        public int cx;
        public int cy;
    }

	// Representing Type Library _VIDEOBITRATEINFO
	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi, Pack=4)]
	public struct _VIDEOBITRATEINFO 
	{
		/// <summary>
		/// Five uints, 20 bytes, embedded at offset 80 of _TRANSCODE_PARAMETERS.
		/// </summary>
		public uint dwStandardMin;
		public uint dwStandardMax;
		public uint dwAdvancedMin;
		public uint dwAdvancedMax;
		public uint dwAdvancedStepSize;
	}

	// Representing Type Library _AUDIOENCODINGPARMS
    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi, Pack=4)]
    public struct _AUDIOENCODINGPARMS 
    {
        /// <summary>
        /// Four uints, 16 bytes, at offset 100 of _TRANSCODE_PARAMETERS; they are unsigned while
        /// TC_AudioChannel and TC_AudioEncoding values are handled as int, so moving values between
        /// them needs a cast.
        /// </summary>
        public uint dwAudioStandard;
        public uint dwAudioBitrate;
        public uint dwAudioSampleRate;
        public uint dwAudioChannelMode;
    }

	// Representing Type Library _VIDEOSOAP
    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi, Pack=4)]
    public struct _VIDEOSOAP_PARMS 
    {
        /// <summary>
        /// Two ints, 8 bytes, at offset 72 of _TRANSCODE_PARAMETERS.
        /// </summary>
        public int nVideoSoapMode;
        public int nVideoSoapStrength;
    }

    #region display command result
    /// <summary>
    /// With Pack 8 the four leading 4-byte fields fill offsets 0 to 15, so the first 8-byte field
    /// needs no padding and the struct totals 56 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 8)]
    public struct _TRANSCODE_STATUS_INFO
    {
        public uint dwSize;
		public int nDroppedFrames;
		public int nTotalFramesTranscoded;
        public int dwTranscodeState;
        /// <summary>
        /// Starts at offset 16, followed by llFileSize at 24 and dFramesPerSec at 32.
        /// </summary>
        public ulong llTotalTimeForTranscoding;// - time in ms	
		public long llFileSize;
		public double dFramesPerSec;
		public uint dwProgressPercentage;
        /// <summary>
        /// A 4-byte int, not a .NET bool, so it is read as zero or nonzero.
        /// </summary>
        public int bEOSReceived;
		/// <summary>
		/// Starts at offset 48, which is already 8-aligned after the two 4-byte fields at 40 and
		/// 44.
		/// </summary>
		public double dAvgBitrate;// - average video file Bitrate in Bits per second	
    }

    /// <summary>
    /// Six 4-byte fields fill offsets 0 to 23, dFrameRate sits at 24, and the struct totals 32
    /// bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 8)]
    public struct _DEST_FILE_INFO
    {
        public uint dwSize;
		/// <summary>
		/// A uint, so this estimate cannot exceed 4,294,967,295 bytes, unlike the 64-bit size
		/// fields elsewhere.
		/// </summary>
		public uint dwEstimatedFileSize;
        public int lDuration;
		public int nVidBitrate;
		public int nAudBitrate;
		public int nAvgBitRate;
        public double dFrameRate;
    }
    #endregion

    // Representing Type Library _TRANSCODE_PARAMETERS
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 8)]
    public struct _TRANSCODE_PARAMETERS
    {
        public int nSize;
        public uint dwFlags;
        public tagSIZE szVideoSize;
        public uint dwEncodingStandard;
        public uint dwMaxBitrate;
        public uint dwTargetBitrate;
        public int nGOPSequence;
        public int nFramesPerGOP;
        public int nDeinterlacingMode;
		public int nInverse32PulldownMode;
		public uint dwGOPMode;
		public int nAspectRatioMode;
        public int nEncodeSpeedVsQuality;
		public int nFlipOrRotation;
        /// <summary>
        /// nFlipOrRotation ends at offset 60, so Pack 8 inserts 4 padding bytes and this field sits
        /// at 64 to 71.
        /// </summary>
        public ulong llMaxOutptFileSize;
        public _VIDEOSOAP_PARMS vidSoapParms;
        public _VIDEOBITRATEINFO vidBitrateInfo;
        public _AUDIOENCODINGPARMS audEncodingParms;
        public int nMultiSliceThreads;		
        public uint dwEncodeGPUAccelerationFlags;

        /// <summary>
        /// Stored inline as 8 uints, 32 bytes at offset 124; with alignment to 8 the whole struct
        /// comes to 160 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=8, ArraySubType=UnmanagedType.U4)] 
            public uint[] dwReserved;
    }

    // Representing Type Library _SOURCE_FILE_INFO
    [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi, Pack=8)]
    public struct _SOURCE_FILE_INFO
    {
        public uint dwSize;

        /// <summary>
        /// Held inline as 260 single bytes rather than a pointer, so the fields after it start at
        /// offset 264.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 260, ArraySubType = UnmanagedType.I1)]
        public sbyte[] szInput;
        public uint dwWidth;
        public uint dwHeight;
        public int lDuration;
        public uint dwAspectRatioX;
        public uint dwAspectRatioY;
		/// <summary>
		/// The fields before end at offset 284, so Pack 8 adds 4 padding bytes and this long sits
		/// at 288.
		/// </summary>
		public long llSizeInBytes;
        public uint dBitRate;// - file video bitrate
        /// <summary>
        /// dBitRate ends at 300, so this double is padded to 304; the struct ends at 332 and rounds
        /// up to 336 bytes.
        /// </summary>
        public double dFrameRate;
		public int m_bPALInput;
        public uint dwAudioFormat;
        public uint dwAudioNumberOfChannels;
        public uint dwAudioSampleRate;
        public uint dwAudioBitrate;
    }

	// information of supported transcoded format
	public struct FileTypeString
	{
		/// <summary>
		/// No layout attribute and no native use here, so unlike the structs above its field order
		/// is free to change.
		/// </summary>
		public string Text;         // Text of format
        public string Description;  // Description of format
    }
}
