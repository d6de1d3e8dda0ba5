/*
 * Wraps a COM transcoding component. InitParam reads a source file and loads the component's
 * defaults into _EncodingParam and _SourceInfo, the properties and SetFileSize then adjust
 * _EncodingParam, and Encode runs the job. Each method that talks to the component creates its own
 * instance and releases it with Marshal.ReleaseComObject in a finally block, so no COM object is
 * kept between calls and the fields of this class are the only shared state. Encode starts the
 * component's Transcode on a new thread and polls progress every 500 ms, reporting through four
 * callbacks until the stream ends, the transcoder stops, or Stop raises the cancel flag. The
 * static helpers convert bitrates and build a TC_Property from the component defaults.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace WelleRia
{
    public sealed class TC_Component
    {
		//Member
		private bool _EncodingStop; 
        private bool _generateAutoNumberedFile;
        /// <summary>
        /// Index into TC_FileSize.FileSizes last passed to SetFileSize, stored even when it is out
        /// of range; GetFileSize returns it unchanged.
        /// </summary>
        private int _IdxFileSize;

        /// <summary>
        /// Output path handed to InitializeTranscode in Encode; it is set only through
        /// EncodingDestination.
        /// </summary>
        private string _encodingDestination = string.Empty;
        
        /// <summary>
		/// Transcode Parameters
        /// </summary>
        public _TRANSCODE_PARAMETERS _EncodingParam = new _TRANSCODE_PARAMETERS();
		/// <summary>
		/// Transcode source file
		/// </summary>
		private string  _EncodingSource = string.Empty;
		/// <summary>
		/// Transcode source file info
		/// </summary>
		public _SOURCE_FILE_INFO _SourceInfo = new _SOURCE_FILE_INFO();

        /// <summary>
        /// Gives _SourceInfo a 260-element input buffer up front; Encode's out argument later
        /// replaces _SourceInfo entirely, and InitParam passes it by ref to SetupTranscodeSource.
        /// </summary>
        public TC_Component()
        {
            _SourceInfo.szInput = new sbyte[260];				
        }

		/// <summary>
		/// Convert Bps to MBpm
		/// </summary>
		/// <param name="nBps">Bps</param>
		/// <returns>MBpm</returns>
        public static double BpsToMBpm(double nBps)
        {
            // Bytes per second times 60 gives bytes per minute, which is then divided by 1024
            // twice; for example 1,048,576 gives 60. MBpmToBps reverses it.
            return (nBps * 60 / 1024 / 1024);
        }

		/// <summary>
		/// Convert Bps to MBps
		/// </summary>
		/// <param name="nbps">Bps</param>
		/// <returns>MBps</returns>
        public static double BpsToMBps(double nbps)
        {
            // Uses decimal mega, unlike the binary divisor in BpsToMBpm: 2,500,000 gives 2.5.
            // MBpsToBps reverses it.
            return (nbps / 1000000);
        }

		/// <summary>
		/// 
		/// check for ATI TComp COM object
		/// </summary>
		public bool CheckTrancodeComObject()
		{
			// Stays false unless CheckFilters reports exactly 1; any exception from creating the
			// component or from CheckFilters also leaves it false.
			bool bAvailable = false;
			IATITranscodeComp ptrATITC = null;
			
			try
			{
				//Get COM object
				ptrATITC = new ATIXCodeComponentClass();
    			
				if(null == ptrATITC)
				{
					return bAvailable;
				}

    			uint dwAvailableTranscodeFilters = 0;
                try
                {
                    ptrATITC.CheckFilters(out dwAvailableTranscodeFilters);

				    if( 1 == dwAvailableTranscodeFilters)
				    {
					    bAvailable = true;
				    }
                }
                catch (Exception)
                {
                    return bAvailable;                    
                }	
			}
			catch(Exception)
			{
				
			}
			finally
            {
                // The early returns inside the try still pass through here, so the instance is
                // released whether the check succeeded, failed or threw.
                if (ptrATITC != null)
                {
                    // Cleanup
                    Marshal.ReleaseComObject(ptrATITC);
                }
			}

    		return bAvailable;
		}

		/// <summary>
		/// Start encoding with events
		/// </summary>
		/// <param name="es_">Encode starting event</param>
		/// <param name="eg_">Encode going event</param>
		/// <param name="ec_">Encode cancelled by user event</param>
		/// <param name="ee_">Encode done event</param>
		public void Encode(EncodeStarted es_,EncodeGoing eg_,EncodeCancelled ec_, EncodeEnded ee_)
		{			
			// A source must have been set through EncodingSource or InitParam first; a null or
			// empty path throws before any COM object is created.
			if (_EncodingSource == null || _EncodingSource.Length <= 0)
			{
				throw new ApplicationException("There is no file specified to transfer");
			}

			// Created outside the try, so a failure here propagates with nothing to release.
			IATITranscodeComp pTranscodeComponent = new ATIXCodeComponentClass();
            
            try
            {

                // InitializeTranscode receives this local variable by ref, while
                // SetTranscoderParms below receives the _EncodingParam field itself; the out
                // argument replaces _SourceInfo with what the component reports for the source.
                _TRANSCODE_PARAMETERS stModifiedParams = _EncodingParam;

                //initialize transcode
                pTranscodeComponent.InitializeTranscode(_EncodingSource,
                  _encodingDestination,
                  ref stModifiedParams,
                  out _SourceInfo);

                //set transcode parameters
                pTranscodeComponent.SetTranscoderParms(ref this._EncodingParam);

                // start transcoding in a new thread
                Thread pTranscodeThread = new Thread(pTranscodeComponent.Transcode);
                // This method does not wait on the thread; it learns that the job has ended only
                // by polling GetTranscodeProgress.
                pTranscodeThread.Start();


                //make sure transcoding is going
                _TRANSCODE_STATUS_INFO pInfo;

                //get progress
                pTranscodeComponent.GetTranscodeProgress(out pInfo);

                //call event
                if (es_ != null)
                {
                    // The first progress reading supplies the total time given to the started
                    // callback, cast to long.
                    es_((long)pInfo.llTotalTimeForTranscoding);
                }

                //clear cancel flag
                _EncodingStop = false;

                //initial
                int iPercentageProgress = -1;

                //going...
                // Stop encoding when job is done or transcoder is off 
                while (0 == pInfo.bEOSReceived && 0 != pInfo.dwTranscodeState)
                {
                    //check for cancel
                    if (_EncodingStop)
                    {
                        // Cancel is checked before each progress read, so a Stop is noticed within
                        // about one 500 ms sleep. Because the flag is cleared just before the
                        // loop, a Stop made before that point does not cancel this run.
                        pTranscodeComponent.StopTranscode();

                        if (ec_ != null)
                        {
                            ec_();
                        }

                        // Leaves the loop without another progress read; the final 100 percent
                        // report and EndTranscode below still run.
                        break;
                    }

                    //get progress
                    pTranscodeComponent.GetTranscodeProgress(out pInfo);
                    if (eg_ != null)
                    {
                        //give event
                        if (iPercentageProgress < pInfo.dwProgressPercentage)
                        {
                            // Reports only when the percentage rises. Starting from -1 means the
                            // first reading is reported even when it is 0.
                            iPercentageProgress = (int)pInfo.dwProgressPercentage;

                            // Scales llTotalTimeForTranscoding up to 100 percent: a value of 30 at
                            // 25 percent gives 30 * 100 / 25 = 120. At 0 percent it reports 0
                            // instead of dividing by zero.
                            ulong duration = iPercentageProgress > 0 ?
                                 (pInfo.llTotalTimeForTranscoding * 100) / (ulong)iPercentageProgress
                                : 0;
                            eg_(iPercentageProgress, duration, pInfo);
                        }
                    }

                    // update
                    Thread.Sleep(500);
                }

                if (eg_ != null)
                {
                    // Forces a final report of 100 with duration 0 whenever the last reported
                    // value was lower, including after a cancel or when the loop never ran; with
                    // no eg_ callback nothing is sent.
                    if (iPercentageProgress < 100)
                    {
                        eg_(100, 0, pInfo);
                        iPercentageProgress = 100;
                    }
                }

                // Reached on every path out of the loop, cancelled or not, and always before the
                // ended callback.
                pTranscodeComponent.EndTranscode();


                //call event
                if (ee_ != null)
                {
                    // Passes true when the run was cancelled through Stop and false when it ran to
                    // its end.
                    ee_(_EncodingStop);
                }
            }
            finally
            {
                // An exception from the component or from a callback skips EndTranscode and the
                // ended callback, but the component is still released.
                Marshal.ReleaseComObject(pTranscodeComponent);
            }
		}

		/// <summary>
		/// 
		/// get default conifugration parameters from component object
		/// </summary>
		/// <returns></returns>
		public static TC_Property GetDefaultConfig()
		{
            // Needs no source file and no instance state: a fresh component is asked for its
            // defaults, and these are mapped onto a new TC_Property.
            TC_Property property = new TC_Property();

            _TRANSCODE_PARAMETERS paramTranscode;

            //create default transcode params
            IATITranscodeComp component = new ATIXCodeComponentClass();

            try
            {
                paramTranscode = new _TRANSCODE_PARAMETERS();


                //get default parameters
                component.GetDefaultParms(ref paramTranscode);

                // This is null when TC_FileType.Initialize has not run or when the component's
                // encoding standard is not registered, for example 12 to 18.
                property.DstType = TC_FileType.GetInstance((int)paramTranscode.dwEncodingStandard);                

                property.SizeRestriction = (long)paramTranscode.llMaxOutptFileSize;
                property.VideoBitrate = paramTranscode.dwTargetBitrate;
                property.VideoWidth = paramTranscode.szVideoSize.cx;
                property.VideoHeight = paramTranscode.szVideoSize.cy;
                property.BalanceSQ = paramTranscode.nEncodeSpeedVsQuality;
                // Set to true regardless of the component defaults.
                property.KeepAspectRatio = true;

                // A dwGOPMode of 1 counts as closed GOP and any other value gives false; the
                // deinterlacing and inverse pulldown flags below use the same 1-is-true test.
                property.ClosedGOP = (paramTranscode.dwGOPMode == 1);
                // This is null for a sequence id outside 0 to 4.
                property.GOPSequence = TC_GOPSequence.GetInstance(paramTranscode.nGOPSequence);
                property.FramesPerGOP = paramTranscode.nFramesPerGOP;

                property.AspectRatioMode = (TC_AspectRatio)paramTranscode.nAspectRatioMode;
                property.FlipRotationMode = (TC_FlipRotation)paramTranscode.nFlipOrRotation;
                property.DeinterlacingOff = (paramTranscode.nDeinterlacingMode == 1);
                property.Inverse3x2Pulldown = (paramTranscode.nInverse32PulldownMode == 1);

                property.VideoSoapMode = (TC_VideoSoap)paramTranscode.vidSoapParms.nVideoSoapMode;
                property.VideoSoapStrength = paramTranscode.vidSoapParms.nVideoSoapStrength;

                // Only the channel mode, standard and bitrate are copied; the audio sample rate is
                // not carried into AudioProperty.
                property.AudioProperty.AudioChannelMode = (TC_AudioChannel)paramTranscode.audEncodingParms.dwAudioChannelMode;
                property.AudioProperty.AudioEncodingStandard = (TC_AudioEncoding)paramTranscode.audEncodingParms.dwAudioStandard;
                property.AudioProperty.AudioBitrate = (int)paramTranscode.audEncodingParms.dwAudioBitrate;
            }
            finally
            {
                Marshal.ReleaseComObject(component);
            }

            return property;
		}

        /// <summary>
        /// Estimates the output for the current _EncodingSource and _EncodingParam, so it should
        /// follow InitParam or equivalent setup of the source and parameters.
        /// </summary>
        public void GetDestinationInfo(out long estimatedFileSize,out int estimatedDuration)
		{
			_DEST_FILE_INFO destInfo;
			IATITranscodeComp component = new ATIXCodeComponentClass();

            try
            {
                // A fresh local source info is set up here, so _SourceInfo keeps what InitParam or
                // Encode stored.
                _SOURCE_FILE_INFO sourceInfo = new _SOURCE_FILE_INFO();

                component.SetupTranscodeSource(ref sourceInfo, _EncodingSource);
                // _EncodingParam goes by ref, so the component may write back into it.
                component.GetOutputInfo(ref _EncodingParam, out destInfo);
                estimatedFileSize = destInfo.dwEstimatedFileSize;
                estimatedDuration = destInfo.lDuration;
            }
            finally
            {
                Marshal.ReleaseComObject(component);
            }
		}

		/// <summary>
		/// 
		/// Get the file size that wanted to encode
		/// </summary>
		public int GetFileSize()
		{
			return _IdxFileSize;
		}
        
		    /// <summary>
		    /// Reads _SourceInfo as last filled by InitParam or Encode; nothing is queried from the
		    /// component.
		    /// </summary>
		    public void GetSourceInfo(out long filesize,out string duration,out double bitrate,out double framerate,out int aspectratioX,out int aspectratioY,out int width,out int height)
		    {
			    filesize = _SourceInfo.llSizeInBytes;

			    // Treats lDuration as whole seconds: 3725 gives hour 1, min 62 - 60 = 2 and sec
			    // 3725 - 3600 - 120 = 5, formatted as 1:2:5 with no zero padding.
			    int hour = _SourceInfo.lDuration / 3600;
			    int min = _SourceInfo.lDuration / 60 - hour * 60;
			    int sec = _SourceInfo.lDuration - hour * 60 * 60 - min * 60;

			    duration = hour.ToString() + ":" + min.ToString() + ":" + sec.ToString();
			    // The bitrate comes back in the binary per-minute unit of BpsToMBpm.
			    bitrate = BpsToMBpm(_SourceInfo.dBitRate);
			    framerate = _SourceInfo.dFrameRate;

			    aspectratioX = (int)_SourceInfo.dwAspectRatioX;
			    aspectratioY = (int)_SourceInfo.dwAspectRatioY;

			    width = (int)_SourceInfo.dwWidth;
			    height = (int)_SourceInfo.dwHeight;
		    }

		    /// <summary>
		    /// Loads the source into _SourceInfo and the component's defaults into _EncodingParam,
		    /// overwriting every earlier property setting; later setters and SetFileSize then work
		    /// on these defaults.
		    /// </summary>
		    public void InitParam(string fileName_,TC_FileType ft_)
		    {
			    IATITranscodeComp component = new ATIXCodeComponentClass();

                try
                {			
			        component.SetupTranscodeSource(ref _SourceInfo,fileName_);
			        // Recorded only after SetupTranscodeSource returns, so a setup that throws
			        // leaves the previous source name in place.
			        _EncodingSource = fileName_;
			        component.GetDefaultParms(ref _EncodingParam);

			        // When the standard bitrate range comes back with its minimum above its
			        // maximum, the defaults are fetched once more from a new instance, and that
			        // second result is kept whatever it holds.
			        if(this._EncodingParam.vidBitrateInfo.dwStandardMin > this._EncodingParam.vidBitrateInfo.dwStandardMax )
			        {
				        // The first instance is released here and the variable is repointed, so
				        // the finally block releases only the replacement.
				        Marshal.ReleaseComObject(component);
				        component = new ATIXCodeComponentClass();
				        component.GetDefaultParms(ref _EncodingParam);
			        }
                }
                finally
                {
                    Marshal.ReleaseComObject(component);
                }
		    }

		/// <summary>
		/// Convert MBpm to Bps
		/// </summary>
		/// <param name="nMBpm">MBpm</param>
		/// <returns>Bps</returns>
        public static double MBpmToBps(double nMBpm)
        {
            // For example, 60 gives 60 * 1,048,576 / 60 = 1,048,576 bytes per second.
            return (nMBpm * 1024 * 1024 / 60);
        }

		/// <summary>
		/// Convert MBps to Bps
		/// </summary>
		/// <param name="nMBps">MBps</param>
		/// <returns>Bps</returns>
        public static double MBpsToBps(double nMBps)
        {
            return (nMBps * 1000000);
        }

		
        /// <summary>
        /// fileSizeOption is a position in TC_FileSize.FileSizes.
        /// </summary>
        public void SetFileSize(int fileSizeOption)
        { 
            IATITranscodeComp component = new ATIXCodeComponentClass();

            try
            {
                // Index 0, the automatic size, and out-of-range values leave _EncodingParam
                // untouched. For 1 or 2, the out argument replaces it with parameters the
                // component derives from that byte size, which drops earlier property settings.
                if (fileSizeOption > 0 && fileSizeOption < TC_FileSize.FileSizes.Length)
                {
                    component.GetOutputParamFromDestinationFileSize(TC_FileSize.FileSizes[fileSizeOption].Size, out _EncodingParam);
                }

                // Stored even when the lookup above was skipped.
                _IdxFileSize = fileSizeOption;
            }
            finally
            {
                Marshal.ReleaseComObject(component);
            }
		}

		/// <summary>
		/// 
		/// Stop encoding
		/// </summary>
		public void Stop()
		{
			// Only raises the flag; Encode's polling loop acts on it, and Encode clears it again
			// at its next start.
			_EncodingStop = true;
		}

		/// <summary>
		/// This property and those below read and write _EncodingParam directly, so their values
		/// are used by the next Encode or GetDestinationInfo and are overwritten by InitParam and
		/// SetFileSize.
		/// </summary>
		public int AspectRatioMode
		{
			get
			{
				return _EncodingParam.nAspectRatioMode;
			}
			set
			{
				_EncodingParam.nAspectRatioMode = value;
			}
		}
		
		/// <summary>
		/// The field is unsigned. In the default unchecked context a negative value wraps, so -1 is
		/// stored as 4294967295 and reads back as -1 through the int cast. The same holds for the
		/// other uint-backed setters.
		/// </summary>
		public int AudioBitrate
		{
			get
			{
				return (int)_EncodingParam.audEncodingParms.dwAudioBitrate;
			}
			set
			{
				_EncodingParam.audEncodingParms.dwAudioBitrate = (uint)value;
			}
		}
		public int AudioChannelMode
		{
			get
			{
				return (int)_EncodingParam.audEncodingParms.dwAudioChannelMode;
			}
			set
			{
				_EncodingParam.audEncodingParms.dwAudioChannelMode = (uint)value;
			}
		}
		public int AudioSampleRate
		{
			get
			{
				return (int)_EncodingParam.audEncodingParms.dwAudioSampleRate;
			}
			set
			{
				_EncodingParam.audEncodingParms.dwAudioSampleRate = (uint)value;
			}
		}
		public int AudioStandard
		{
			get
			{
				return (int)_EncodingParam.audEncodingParms.dwAudioStandard;
			}
			set
			{
				_EncodingParam.audEncodingParms.dwAudioStandard = (uint)value;
			}
		}
		/// <summary>
		/// Takes the same numbers that TC_FileType instances carry as EncodingStandard.
		/// </summary>
		public int EncodingStandard
		{
			get
			{
				 return (int)_EncodingParam.dwEncodingStandard;
			}
			set
			{
				_EncodingParam.dwEncodingStandard = (uint)value;
			}
		}
		public int EncodeSpeedVsQuality
		{
			get
			{
				return _EncodingParam.nEncodeSpeedVsQuality;
			}
			set
			{
				_EncodingParam.nEncodeSpeedVsQuality = value;
			}
		}
		/// <summary>
		/// True from a Stop call until the next Encode clears it, so it stays true after a
		/// cancelled run.
		/// </summary>
		public bool EncodingCancelled
		{
			get
			{
				return _EncodingStop;
			}
		}
		public string EncodingDestination
		{
			get
			{
				return _encodingDestination; 
			}
			set
			{
				_encodingDestination=value;
			}
		}
		/// <summary>
		/// Gets or replaces the whole parameter set in one step.
		/// </summary>
		public _TRANSCODE_PARAMETERS EncodingParam
		{
			get
			{
				return _EncodingParam;
			}
			set
			{
				_EncodingParam = value;
			}
		}
		public string EncodingSource
		{
			get
			{
				return _EncodingSource;
			}
			set
			{
				_EncodingSource = value;
			}
		}
		public int DeinterlacingMode
		{
			get
			{
				return _EncodingParam.nDeinterlacingMode;
			}
			set
			{
				_EncodingParam.nDeinterlacingMode = value;
			}
		}
		public int FlipOrRotation
		{
			get
			{
				return _EncodingParam.nFlipOrRotation;
			}
			set
			{
				_EncodingParam.nFlipOrRotation = value;
			}
		}
		public int FramesPerGOP
		{
			get
			{
				return _EncodingParam.nFramesPerGOP;
			}
			set
			{
				_EncodingParam.nFramesPerGOP = value;
			}
		}
		public bool GenerateAutoNumberedFile
		{
			get
			{
				return _generateAutoNumberedFile;
			}
			set
			{
				_generateAutoNumberedFile=value;
			}
		}
		public int GOPMode
		{
			get
			{
				return (int)_EncodingParam.dwGOPMode;
			}
			set
			{
				_EncodingParam.dwGOPMode = (uint)value;
			}
		}
		public int GOPSequence
		{
			get
			{
				return _EncodingParam.nGOPSequence;
			}
			set
			{
				_EncodingParam.nGOPSequence = value;
			}
		}
		/// <summary>
		/// Shares its field with the read-only VideoHeight.
		/// </summary>
		public int Height
		{
			get
			{
				return _EncodingParam.szVideoSize.cy;
			}
			set
			{
                _EncodingParam.szVideoSize.cy = value;
			}
		}
		public int Inverse3x2Pulldown
		{
			get
			{
				return _EncodingParam.nInverse32PulldownMode;
			}
			set
			{
				_EncodingParam.nInverse32PulldownMode = value;
			}
		}
		
		/// <summary>
		/// The four bitrate limits and the step size are read-only; they come from the defaults
		/// that InitParam loads.
		/// </summary>
		public int MaxAdvancedBitrate
		{
			get
			{
				return (int)_EncodingParam.vidBitrateInfo.dwAdvancedMax;
			}
		}
		public int MaxBitrate
		{
			get
			{
				return (int)_EncodingParam.vidBitrateInfo.dwStandardMax;
			}
		}
		public int MinAdvancedBitrate
		{
			get
			{
				return (int)_EncodingParam.vidBitrateInfo.dwAdvancedMin;
			}
		}
		public int MinBitrate
		{
			get
			{
				return (int)_EncodingParam.vidBitrateInfo.dwStandardMin;
			}
		}
		public int StepBitrate
		{
			get
			{
				return (int)_EncodingParam.vidBitrateInfo.dwAdvancedStepSize;
			}
		}
		/// <summary>
		/// Same field as EncodeSpeedVsQuality.
		/// </summary>
		public int SvsQ
		{
			get
			{
				return _EncodingParam.nEncodeSpeedVsQuality;
			}
			set
			{
				_EncodingParam.nEncodeSpeedVsQuality = value;
			}
		}
		public int TargetBitrate
		{
			get
			{
				return (int)_EncodingParam.dwTargetBitrate;
			}
			set
			{
				_EncodingParam.dwTargetBitrate = (uint)value;
			}
		}
		/// <summary>
		/// Read-only view of the field behind Height.
		/// </summary>
		public int VideoHeight
		{
			get
			{
				return _EncodingParam.szVideoSize.cy;
			}
		}
		public int VideoSoapMode
		{
			get
			{
				return _EncodingParam.vidSoapParms.nVideoSoapMode;
			}
			set
			{
				_EncodingParam.vidSoapParms.nVideoSoapMode=value;
			}
		}
		public int VideoSoapStrength
		{
			get
			{
				return _EncodingParam.vidSoapParms.nVideoSoapStrength;
			}
			set
			{
				_EncodingParam.vidSoapParms.nVideoSoapStrength = value;
			}
		}
		/// <summary>
		/// Read-only view of the field behind Width.
		/// </summary>
		public int VideoWidth
		{
			get
			{
				return _EncodingParam.szVideoSize.cx;
			}
		}
		/// <summary>
		/// Shares its field with the read-only VideoWidth.
		/// </summary>
		public int Width
		{
			get
			{
				return _EncodingParam.szVideoSize.cx;
			}
			set
			{
                _EncodingParam.szVideoSize.cx = value;
			}
		}
	}
}
