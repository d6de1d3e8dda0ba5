namespace WelleRia
{
    partial class Form1
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelSource = new System.Windows.Forms.Label();
            this.textBoxSource = new System.Windows.Forms.TextBox();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.labelSourceInfo = new System.Windows.Forms.Label();
            this.labelDestination = new System.Windows.Forms.Label();
            this.textBoxDestination = new System.Windows.Forms.TextBox();
            this.labelFormat = new System.Windows.Forms.Label();
            this.comboBoxFormat = new System.Windows.Forms.ComboBox();
            this.labelDescription = new System.Windows.Forms.Label();
            this.labelAudio = new System.Windows.Forms.Label();
            this.comboBoxAudio = new System.Windows.Forms.ComboBox();
            this.labelSize = new System.Windows.Forms.Label();
            this.comboBoxSize = new System.Windows.Forms.ComboBox();
            this.labelBitrate = new System.Windows.Forms.Label();
            this.numericUpDownBitrate = new System.Windows.Forms.NumericUpDown();
            this.labelGOP = new System.Windows.Forms.Label();
            this.comboBoxGOP = new System.Windows.Forms.ComboBox();
            this.propertyGridOptions = new System.Windows.Forms.PropertyGrid();
            this.buttonEstimate = new System.Windows.Forms.Button();
            this.labelEstimate = new System.Windows.Forms.Label();
            this.buttonEncode = new System.Windows.Forms.Button();
            this.buttonStop = new System.Windows.Forms.Button();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.labelStatus = new System.Windows.Forms.Label();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBitrate)).BeginInit();
            this.SuspendLayout();
            // 
            // labelSource
            // 
            this.labelSource.AutoSize = true;
            this.labelSource.Location = new System.Drawing.Point(12, 15);
            this.labelSource.Name = "labelSource";
            this.labelSource.Size = new System.Drawing.Size(44, 13);
            this.labelSource.TabIndex = 0;
            this.labelSource.Text = "Source:";
            // 
            // textBoxSource
            // 
            this.textBoxSource.Location = new System.Drawing.Point(120, 12);
            this.textBoxSource.Name = "textBoxSource";
            this.textBoxSource.ReadOnly = true;
            this.textBoxSource.Size = new System.Drawing.Size(410, 20);
            this.textBoxSource.TabIndex = 1;
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Location = new System.Drawing.Point(536, 10);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(90, 23);
            this.buttonBrowse.TabIndex = 2;
            this.buttonBrowse.Text = "Browse...";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // labelSourceInfo
            // 
            this.labelSourceInfo.Location = new System.Drawing.Point(117, 40);
            this.labelSourceInfo.Name = "labelSourceInfo";
            this.labelSourceInfo.Size = new System.Drawing.Size(509, 18);
            this.labelSourceInfo.TabIndex = 3;
            // 
            // labelDestination
            // 
            this.labelDestination.AutoSize = true;
            this.labelDestination.Location = new System.Drawing.Point(12, 68);
            this.labelDestination.Name = "labelDestination";
            this.labelDestination.Size = new System.Drawing.Size(63, 13);
            this.labelDestination.TabIndex = 4;
            this.labelDestination.Text = "Destination:";
            // 
            // textBoxDestination
            // 
            this.textBoxDestination.Location = new System.Drawing.Point(120, 65);
            this.textBoxDestination.Name = "textBoxDestination";
            this.textBoxDestination.Size = new System.Drawing.Size(506, 20);
            this.textBoxDestination.TabIndex = 5;
            // 
            // labelFormat
            // 
            this.labelFormat.AutoSize = true;
            this.labelFormat.Location = new System.Drawing.Point(12, 98);
            this.labelFormat.Name = "labelFormat";
            this.labelFormat.Size = new System.Drawing.Size(75, 13);
            this.labelFormat.TabIndex = 6;
            this.labelFormat.Text = "Output format:";
            // 
            // comboBoxFormat
            // 
            this.comboBoxFormat.DisplayMember = "Alias";
            this.comboBoxFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFormat.Location = new System.Drawing.Point(120, 95);
            this.comboBoxFormat.Name = "comboBoxFormat";
            this.comboBoxFormat.Size = new System.Drawing.Size(200, 21);
            this.comboBoxFormat.TabIndex = 7;
            this.comboBoxFormat.SelectedIndexChanged += new System.EventHandler(this.comboBoxFormat_SelectedIndexChanged);
            // 
            // labelDescription
            // 
            this.labelDescription.Location = new System.Drawing.Point(330, 98);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(296, 18);
            this.labelDescription.TabIndex = 8;
            // 
            // labelAudio
            // 
            this.labelAudio.AutoSize = true;
            this.labelAudio.Location = new System.Drawing.Point(12, 125);
            this.labelAudio.Name = "labelAudio";
            this.labelAudio.Size = new System.Drawing.Size(70, 13);
            this.labelAudio.TabIndex = 9;
            this.labelAudio.Text = "Audio format:";
            // 
            // comboBoxAudio
            // 
            this.comboBoxAudio.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAudio.Location = new System.Drawing.Point(120, 122);
            this.comboBoxAudio.Name = "comboBoxAudio";
            this.comboBoxAudio.Size = new System.Drawing.Size(250, 21);
            this.comboBoxAudio.TabIndex = 10;
            this.comboBoxAudio.SelectedIndexChanged += new System.EventHandler(this.comboBoxAudio_SelectedIndexChanged);
            // 
            // labelSize
            // 
            this.labelSize.AutoSize = true;
            this.labelSize.Location = new System.Drawing.Point(12, 152);
            this.labelSize.Name = "labelSize";
            this.labelSize.Size = new System.Drawing.Size(63, 13);
            this.labelSize.TabIndex = 11;
            this.labelSize.Text = "Output size:";
            // 
            // comboBoxSize
            // 
            this.comboBoxSize.DisplayMember = "Name";
            this.comboBoxSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSize.Location = new System.Drawing.Point(120, 149);
            this.comboBoxSize.Name = "comboBoxSize";
            this.comboBoxSize.Size = new System.Drawing.Size(150, 21);
            this.comboBoxSize.TabIndex = 12;
            this.comboBoxSize.SelectedIndexChanged += new System.EventHandler(this.comboBoxSize_SelectedIndexChanged);
            // 
            // labelBitrate
            // 
            this.labelBitrate.AutoSize = true;
            this.labelBitrate.Location = new System.Drawing.Point(12, 179);
            this.labelBitrate.Name = "labelBitrate";
            this.labelBitrate.Size = new System.Drawing.Size(78, 13);
            this.labelBitrate.TabIndex = 13;
            this.labelBitrate.Text = "Bitrate (MB/s):";
            // 
            // numericUpDownBitrate
            // 
            this.numericUpDownBitrate.DecimalPlaces = 2;
            this.numericUpDownBitrate.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numericUpDownBitrate.Location = new System.Drawing.Point(120, 176);
            this.numericUpDownBitrate.Name = "numericUpDownBitrate";
            this.numericUpDownBitrate.Size = new System.Drawing.Size(100, 20);
            this.numericUpDownBitrate.TabIndex = 14;
            this.numericUpDownBitrate.ValueChanged += new System.EventHandler(this.numericUpDownBitrate_ValueChanged);
            // 
            // labelGOP
            // 
            this.labelGOP.AutoSize = true;
            this.labelGOP.Location = new System.Drawing.Point(12, 206);
            this.labelGOP.Name = "labelGOP";
            this.labelGOP.Size = new System.Drawing.Size(78, 13);
            this.labelGOP.TabIndex = 15;
            this.labelGOP.Text = "GOP sequence:";
            // 
            // comboBoxGOP
            // 
            this.comboBoxGOP.DisplayMember = "Name";
            this.comboBoxGOP.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxGOP.Location = new System.Drawing.Point(120, 203);
            this.comboBoxGOP.Name = "comboBoxGOP";
            this.comboBoxGOP.Size = new System.Drawing.Size(150, 21);
            this.comboBoxGOP.TabIndex = 16;
            this.comboBoxGOP.SelectedIndexChanged += new System.EventHandler(this.comboBoxGOP_SelectedIndexChanged);
            // 
            // propertyGridOptions
            // 
            this.propertyGridOptions.Location = new System.Drawing.Point(12, 232);
            this.propertyGridOptions.Name = "propertyGridOptions";
            this.propertyGridOptions.Size = new System.Drawing.Size(614, 220);
            this.propertyGridOptions.TabIndex = 17;
            // 
            // buttonEstimate
            // 
            this.buttonEstimate.Location = new System.Drawing.Point(12, 460);
            this.buttonEstimate.Name = "buttonEstimate";
            this.buttonEstimate.Size = new System.Drawing.Size(90, 23);
            this.buttonEstimate.TabIndex = 18;
            this.buttonEstimate.Text = "Estimate";
            this.buttonEstimate.UseVisualStyleBackColor = true;
            this.buttonEstimate.Click += new System.EventHandler(this.buttonEstimate_Click);
            // 
            // labelEstimate
            // 
            this.labelEstimate.Location = new System.Drawing.Point(117, 465);
            this.labelEstimate.Name = "labelEstimate";
            this.labelEstimate.Size = new System.Drawing.Size(509, 18);
            this.labelEstimate.TabIndex = 19;
            // 
            // buttonEncode
            // 
            this.buttonEncode.Location = new System.Drawing.Point(12, 490);
            this.buttonEncode.Name = "buttonEncode";
            this.buttonEncode.Size = new System.Drawing.Size(90, 23);
            this.buttonEncode.TabIndex = 20;
            this.buttonEncode.Text = "Encode";
            this.buttonEncode.UseVisualStyleBackColor = true;
            this.buttonEncode.Click += new System.EventHandler(this.buttonEncode_Click);
            // 
            // buttonStop
            // 
            this.buttonStop.Enabled = false;
            this.buttonStop.Location = new System.Drawing.Point(108, 490);
            this.buttonStop.Name = "buttonStop";
            this.buttonStop.Size = new System.Drawing.Size(90, 23);
            this.buttonStop.TabIndex = 21;
            this.buttonStop.Text = "Stop";
            this.buttonStop.UseVisualStyleBackColor = true;
            this.buttonStop.Click += new System.EventHandler(this.buttonStop_Click);
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(12, 520);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(614, 23);
            this.progressBar.TabIndex = 22;
            // 
            // labelStatus
            // 
            this.labelStatus.Location = new System.Drawing.Point(12, 550);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(614, 18);
            this.labelStatus.TabIndex = 23;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(638, 578);
            this.Controls.Add(this.labelSource);
            this.Controls.Add(this.textBoxSource);
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.labelSourceInfo);
            this.Controls.Add(this.labelDestination);
            this.Controls.Add(this.textBoxDestination);
            this.Controls.Add(this.labelFormat);
            this.Controls.Add(this.comboBoxFormat);
            this.Controls.Add(this.labelDescription);
            this.Controls.Add(this.labelAudio);
            this.Controls.Add(this.comboBoxAudio);
            this.Controls.Add(this.labelSize);
            this.Controls.Add(this.comboBoxSize);
            this.Controls.Add(this.labelBitrate);
            this.Controls.Add(this.numericUpDownBitrate);
            this.Controls.Add(this.labelGOP);
            this.Controls.Add(this.comboBoxGOP);
            this.Controls.Add(this.propertyGridOptions);
            this.Controls.Add(this.buttonEstimate);
            this.Controls.Add(this.labelEstimate);
            this.Controls.Add(this.buttonEncode);
            this.Controls.Add(this.buttonStop);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.labelStatus);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.Text = "WelleRia";
            this.Load += new System.EventHandler(this.Form1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBitrate)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelSource;
        private System.Windows.Forms.TextBox textBoxSource;
        private System.Windows.Forms.Button buttonBrowse;
        private System.Windows.Forms.Label labelSourceInfo;
        private System.Windows.Forms.Label labelDestination;
        private System.Windows.Forms.TextBox textBoxDestination;
        private System.Windows.Forms.Label labelFormat;
        private System.Windows.Forms.ComboBox comboBoxFormat;
        private System.Windows.Forms.Label labelDescription;
        private System.Windows.Forms.Label labelAudio;
        private System.Windows.Forms.ComboBox comboBoxAudio;
        private System.Windows.Forms.Label labelSize;
        private System.Windows.Forms.ComboBox comboBoxSize;
        private System.Windows.Forms.Label labelBitrate;
        private System.Windows.Forms.NumericUpDown numericUpDownBitrate;
        private System.Windows.Forms.Label labelGOP;
        private System.Windows.Forms.ComboBox comboBoxGOP;
        private System.Windows.Forms.PropertyGrid propertyGridOptions;
        private System.Windows.Forms.Button buttonEstimate;
        private System.Windows.Forms.Label labelEstimate;
        private System.Windows.Forms.Button buttonEncode;
        private System.Windows.Forms.Button buttonStop;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Label labelStatus;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
    }
}
