/*
 * Builds the settings form for one transcoding job and keeps the form's choices and the
 * component's parameters in step. Loading the form fills the lists, then selects defaults; each
 * selection's handler writes its value into the shared component. Opening a source or changing the
 * size replaces the component's parameters, and ApplyChoices then pushes every choice back in.
 * Encode runs on a worker thread, which reports back through BeginInvoke. While it runs, only Stop
 * is enabled, until EndEncoding gives the buttons back.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace WelleRia
{
    /// <summary>
    /// Main window: every job reaches the transcoder through its one TC_Component.
    /// </summary>
    public partial class Form1 : Form
    {
        /// <summary>
        /// The only component the form uses; the property grid edits this same object, so each
        /// handler refreshes the grid after writing to it.
        /// </summary>
        private TC_Component _component = new TC_Component();

        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The output format chosen in the format list.
        /// </summary>
        private TC_FileType SelectedType
        {
            get
            {
                return (TC_FileType)comboBoxFormat.SelectedItem;
            }
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // The number lookup and GetDefaultConfig find no type before Initialize.
            TC_FileType.Initialize();
            comboBoxFormat.Items.AddRange(TC_FileType.GetInstances());
            comboBoxSize.Items.AddRange(TC_FileSize.FileSizes);
            comboBoxGOP.Items.AddRange(TC_GOPSequence.GetInstances());
            // Items must be in the lists before the selections below, which look them up by item
            // or index.
            propertyGridOptions.SelectedObject = _component;

            // Stays null when the component is unavailable, so the format falls back to
            // TC_FileType.Default and GOP to the first item.
            TC_Property config = null;
            if (_component.CheckTrancodeComObject())
            {
                config = TC_Component.GetDefaultConfig();
                numericUpDownBitrate.Value = (decimal)TC_Component.BpsToMBps(config.VideoBitrate);
            }
            else
            {
                buttonEncode.Enabled = false;
                MessageBox.Show(this, "The transcoder component is not available.", Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // Setting the selection raises comboBoxFormat_SelectedIndexChanged, which fills the
            // audio list and writes the format into the component.
            comboBoxFormat.SelectedItem = (config != null && config.DstType != null) ? config.DstType : TC_FileType.Default;
            // Raises comboBoxSize_SelectedIndexChanged, which returns at once because the index
            // equals GetFileSize.
            comboBoxSize.SelectedIndex = _component.GetFileSize();
            if (config != null && config.GOPSequence != null)
            {
                comboBoxGOP.SelectedItem = config.GOPSequence;
            }
            else
            {
                comboBoxGOP.SelectedIndex = 0;
            }
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                OpenSource(openFileDialog.FileName);
            }
        }

        /// <summary>
        /// Opens fileName as the source, as the Browse button does. A file that the component
        /// can't open shows its message and leaves the previous source in place.
        /// </summary>
        internal void OpenSource(string fileName)
        {
            try
            {
                _component.InitParam(fileName, SelectedType);
                // Sets the size index that is already current again, so the new parameters carry
                // the form's size choice.
                _component.SetFileSize(_component.GetFileSize());
            }
            catch (Exception ex)
            {
                ShowError(ex);
                return;
            }
            ApplyChoices();

            long size;
            string duration;
            double bitrate, frameRate;
            int aspectX, aspectY, width, height;
            _component.GetSourceInfo(out size, out duration, out bitrate, out frameRate,
                out aspectX, out aspectY, out width, out height);
            textBoxSource.Text = fileName;
            // The bitrate is shown as MB/min, the unit GetSourceInfo uses.
            labelSourceInfo.Text = string.Format("{0:N0} bytes, {1}, {2:0.00} MB/min, {3:0.###} fps, {4}:{5}, {6} x {7}",
                size, duration, bitrate, frameRate, aspectX, aspectY, width, height);
            // For example, with an extension of mpg, C:\v\clip.avi gives C:\v\clip.mpg.
            textBoxDestination.Text = Path.ChangeExtension(fileName, SelectedType.Extension);
        }

        /// <summary>
        /// InitParam and SetFileSize replace the component's whole parameter set: this writes the
        /// form's own choices back and shows the new values.
        /// </summary>
        private void ApplyChoices()
        {
            _component.EncodingStandard = SelectedType.EncodingStandard;
            // Calling the handlers directly writes the current audio, bitrate and GOP choices into
            // the fresh parameters.
            comboBoxAudio_SelectedIndexChanged(comboBoxAudio, EventArgs.Empty);
            numericUpDownBitrate_ValueChanged(numericUpDownBitrate, EventArgs.Empty);
            comboBoxGOP_SelectedIndexChanged(comboBoxGOP, EventArgs.Empty);

            // Read before the range changes, since narrowing it may move the value.
            decimal target = (decimal)TC_Component.BpsToMBps(_component.TargetBitrate);
            numericUpDownBitrate.Minimum = (decimal)TC_Component.BpsToMBps(_component.MinBitrate);
            numericUpDownBitrate.Maximum = (decimal)TC_Component.BpsToMBps(_component.MaxBitrate);
            // Clamps the value: a target of 12 with a Maximum of 9.8 shows 9.8. Any change of
            // Value raises numericUpDownBitrate_ValueChanged, which writes the clamped value back
            // to TargetBitrate.
            numericUpDownBitrate.Value = Math.Min(Math.Max(target, numericUpDownBitrate.Minimum), numericUpDownBitrate.Maximum);
            propertyGridOptions.Refresh();
        }

        private void comboBoxFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            TC_FileType type = SelectedType;
            labelDescription.Text = type.Description.Trim();
            _component.EncodingStandard = type.EncodingStandard;
            // An empty destination stays empty; only a destination that is already there gets the
            // new extension.
            if (textBoxDestination.Text.Length > 0)
            {
                textBoxDestination.Text = Path.ChangeExtension(textBoxDestination.Text, type.Extension);
            }
            comboBoxSize.Enabled = type.SizeRestrictionEnabled;
            numericUpDownBitrate.Enabled = type.SupportBitrate;

            // Item n is selection n of SelectFormat and SetFormat, 0 being automatic.
            comboBoxAudio.Items.Clear();
            // Clearing the list sets SelectedIndex to -1; the audio handler ignores that case.
            comboBoxAudio.Items.Add("Auto");
            comboBoxAudio.Items.AddRange(type.AudioFormats);
            // SelectFormat picks the item that matches the component's current audio settings.
            // Setting it raises the audio handler, which writes that choice back.
            comboBoxAudio.SelectedIndex = type.SelectFormat(_component.AudioChannelMode, _component.AudioSampleRate, _component.AudioStandard);
            propertyGridOptions.Refresh();
        }

        private void comboBoxAudio_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Skips the -1 that clearing the list produces, which has no format to apply.
            if (comboBoxAudio.SelectedIndex < 0)
            {
                return;
            }
            int channelMode = _component.AudioChannelMode;
            int sampleRate = _component.AudioSampleRate;
            int standard = _component.AudioStandard;
            // SetFormat adjusts the three values by reference from the chosen index, starting from
            // the current settings.
            SelectedType.SetFormat(comboBoxAudio.SelectedIndex, ref channelMode, ref sampleRate, ref standard);
            _component.AudioChannelMode = channelMode;
            _component.AudioSampleRate = sampleRate;
            _component.AudioStandard = standard;
            propertyGridOptions.Refresh();
        }

        private void comboBoxSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Choosing the size that is already set changes nothing.
            if (comboBoxSize.SelectedIndex == _component.GetFileSize())
            {
                return;
            }
            try
            {
                // A failure leaves the error shown and skips ApplyChoices.
                _component.SetFileSize(comboBoxSize.SelectedIndex);
            }
            catch (Exception ex)
            {
                ShowError(ex);
                return;
            }
            ApplyChoices();
        }

        private void numericUpDownBitrate_ValueChanged(object sender, EventArgs e)
        {
            // Converts MB/s to bits per second and rounds to the nearest whole number for the int
            // property.
            _component.TargetBitrate = (int)Math.Round(TC_Component.MBpsToBps((double)numericUpDownBitrate.Value));
            propertyGridOptions.Refresh();
        }

        private void comboBoxGOP_SelectedIndexChanged(object sender, EventArgs e)
        {
            _component.GOPSequence = ((TC_GOPSequence)comboBoxGOP.SelectedItem).Id;
            propertyGridOptions.Refresh();
        }

        private void buttonEstimate_Click(object sender, EventArgs e)
        {
            try
            {
                long size;
                int duration;
                _component.GetDestinationInfo(out size, out duration);
                // Bytes are shown as MB with one decimal, e.g. 14,375,000 bytes gives 13.7 MB.
                labelEstimate.Text = string.Format("{0:0.0} MB, {1} s", size / 1024.0 / 1024.0, duration);
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        private void buttonEncode_Click(object sender, EventArgs e)
        {
            _component.EncodingDestination = DestinationFileName();
            // Browse, Estimate and Encode stay disabled while the job runs, so the source and
            // parameters can't change under it; EndEncoding enables them again.
            buttonEncode.Enabled = false;
            buttonBrowse.Enabled = false;
            buttonEstimate.Enabled = false;
            buttonStop.Enabled = true;
            progressBar.Value = 0;
            labelStatus.Text = string.Empty;

            // Encode blocks until the job ends, so it runs on a worker thread; its handlers reach
            // the controls through BeginInvoke.
            Thread worker = new Thread(Encode);
            // A background thread doesn't keep the process alive when the form closes.
            worker.IsBackground = true;
            worker.Start();
        }

        /// <summary>
        /// The destination box's file. When GenerateAutoNumberedFile is on and that file exists,
        /// or when it is the source itself, the first free name_1.ext, name_2.ext, ... instead.
        /// </summary>
        private string DestinationFileName()
        {
            string destination = textBoxDestination.Text;
            // The loop runs only while the candidate exists and numbering is on or the candidate
            // is the source. Otherwise it returns the box's file unchanged, even if that file
            // exists.
            for (int number = 1; File.Exists(destination) && (_component.GenerateAutoNumberedFile
                || string.Equals(destination, _component.EncodingSource, StringComparison.OrdinalIgnoreCase)); number++)
            {
                // Each candidate is built from the box's text, not from the last candidate. So
                // clip.mpg is followed by clip_1.mpg, clip_2.mpg and so on, never clip_1_2.mpg.
                destination = Path.Combine(Path.GetDirectoryName(textBoxDestination.Text),
                    Path.GetFileNameWithoutExtension(textBoxDestination.Text) + "_" + number + Path.GetExtension(textBoxDestination.Text));
            }
            return destination;
        }

        private void Encode()
        {
            try
            {
                _component.Encode(OnEncodeStarted, OnEncodeGoing, OnEncodeCancelled, OnEncodeEnded);
            }
            catch (Exception ex)
            {
                // The exception is passed to the UI thread; EndEncoding with an empty status
                // restores the buttons.
                BeginInvoke((MethodInvoker)delegate
                {
                    ShowError(ex);
                    EndEncoding(string.Empty);
                });
            }
        }

        private void OnEncodeStarted(long totalTimeEstimated)
        {
            // BeginInvoke queues the update and returns, so the transcoder's thread doesn't wait
            // on the UI.
            BeginInvoke((MethodInvoker)delegate
            {
                labelStatus.Text = "Encoding...";
            });
        }

        private void OnEncodeGoing(int percent, ulong totalTimeEstimated, _TRANSCODE_STATUS_INFO status)
        {
            BeginInvoke((MethodInvoker)delegate
            {
                // The percent goes straight into the bar, whose default range is 0 to 100.
                progressBar.Value = percent;
                // The estimate is divided by 1000 and shown in seconds, e.g. 12500 shows 12.5 s.
                labelStatus.Text = string.Format("{0} %, about {1:0.0} s in all, {2:0.0} frames/s",
                    percent, totalTimeEstimated / 1000.0, status.dFramesPerSec);
            });
        }

        private void OnEncodeCancelled()
        {
            BeginInvoke((MethodInvoker)delegate
            {
                // Only Stop is disabled here; the other buttons return when OnEncodeEnded runs.
                buttonStop.Enabled = false;
            });
        }

        private void OnEncodeEnded(bool byCancel)
        {
            BeginInvoke((MethodInvoker)delegate
            {
                EndEncoding(byCancel ? "Cancelled" : "Done");
            });
        }

        /// <summary>
        /// Shows the final status and gives the buttons back.
        /// </summary>
        private void EndEncoding(string status)
        {
            labelStatus.Text = status;
            buttonEncode.Enabled = true;
            buttonBrowse.Enabled = true;
            buttonEstimate.Enabled = true;
            buttonStop.Enabled = false;
        }

        private void buttonStop_Click(object sender, EventArgs e)
        {
            // Runs on the UI thread while Encode blocks the worker; the end arrives through
            // OnEncodeCancelled and OnEncodeEnded.
            _component.Stop();
        }

        private void ShowError(Exception ex)
        {
            MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
