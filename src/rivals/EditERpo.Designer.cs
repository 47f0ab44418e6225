namespace rivals
{
    partial class EditERpo
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.textName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.radioMainStrand = new System.Windows.Forms.RadioButton();
            this.radioCompStrand = new System.Windows.Forms.RadioButton();
            this.groupStrand = new System.Windows.Forms.GroupBox();
            this.groupLocation = new System.Windows.Forms.GroupBox();
            this.comboBoxGene = new System.Windows.Forms.ComboBox();
            this.labelOffset = new System.Windows.Forms.Label();
            this.numTrPoint = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.textTrPoint = new System.Windows.Forms.TextBox();
            this.textComment = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.buttonColor = new System.Windows.Forms.Button();
            this.checkEnabled = new System.Windows.Forms.CheckBox();
            this.checkDisplay = new System.Windows.Forms.CheckBox();
            this.numLambda = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.numLeft = new System.Windows.Forms.NumericUpDown();
            this.numRight = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.numRate = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.groupStrand.SuspendLayout();
            this.groupLocation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numTrPoint)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLambda)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRate)).BeginInit();
            this.SuspendLayout();
            // 
            // textName
            // 
            this.textName.Location = new System.Drawing.Point(8, 8);
            this.textName.Name = "textName";
            this.textName.Size = new System.Drawing.Size(113, 20);
            this.textName.TabIndex = 0;
            this.textName.TextChanged += new System.EventHandler(this.textName_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(121, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(145, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Name of external Rpo source";
            // 
            // radioMainStrand
            // 
            this.radioMainStrand.AutoSize = true;
            this.radioMainStrand.Checked = true;
            this.radioMainStrand.Location = new System.Drawing.Point(9, 18);
            this.radioMainStrand.Name = "radioMainStrand";
            this.radioMainStrand.Size = new System.Drawing.Size(48, 17);
            this.radioMainStrand.TabIndex = 1;
            this.radioMainStrand.TabStop = true;
            this.radioMainStrand.Text = "Main";
            this.radioMainStrand.UseVisualStyleBackColor = true;
            this.radioMainStrand.CheckedChanged += new System.EventHandler(this.radioMainStrand_CheckedChanged);
            // 
            // radioCompStrand
            // 
            this.radioCompStrand.AutoSize = true;
            this.radioCompStrand.Location = new System.Drawing.Point(80, 18);
            this.radioCompStrand.Name = "radioCompStrand";
            this.radioCompStrand.Size = new System.Drawing.Size(97, 17);
            this.radioCompStrand.TabIndex = 2;
            this.radioCompStrand.Text = "Complementary";
            this.radioCompStrand.UseVisualStyleBackColor = true;
            // 
            // groupStrand
            // 
            this.groupStrand.Controls.Add(this.radioCompStrand);
            this.groupStrand.Controls.Add(this.radioMainStrand);
            this.groupStrand.Enabled = false;
            this.groupStrand.Location = new System.Drawing.Point(8, 34);
            this.groupStrand.Name = "groupStrand";
            this.groupStrand.Size = new System.Drawing.Size(183, 47);
            this.groupStrand.TabIndex = 1;
            this.groupStrand.TabStop = false;
            this.groupStrand.Text = "DNA strand";
            // 
            // groupLocation
            // 
            this.groupLocation.Controls.Add(this.comboBoxGene);
            this.groupLocation.Controls.Add(this.labelOffset);
            this.groupLocation.Controls.Add(this.numTrPoint);
            this.groupLocation.Controls.Add(this.label2);
            this.groupLocation.Controls.Add(this.textTrPoint);
            this.groupLocation.Enabled = false;
            this.groupLocation.Location = new System.Drawing.Point(8, 87);
            this.groupLocation.Name = "groupLocation";
            this.groupLocation.Size = new System.Drawing.Size(228, 76);
            this.groupLocation.TabIndex = 4;
            this.groupLocation.TabStop = false;
            this.groupLocation.Text = "Start of transcription";
            // 
            // comboBoxGene
            // 
            this.comboBoxGene.FormattingEnabled = true;
            this.comboBoxGene.Location = new System.Drawing.Point(141, 45);
            this.comboBoxGene.MaxDropDownItems = 20;
            this.comboBoxGene.Name = "comboBoxGene";
            this.comboBoxGene.Size = new System.Drawing.Size(82, 21);
            this.comboBoxGene.TabIndex = 5;
            this.comboBoxGene.Text = " Gene name";
            this.comboBoxGene.SelectedIndexChanged += new System.EventHandler(this.comboBoxGene_SelectedIndexChanged);
            // 
            // labelOffset
            // 
            this.labelOffset.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelOffset.Location = new System.Drawing.Point(76, 48);
            this.labelOffset.Name = "labelOffset";
            this.labelOffset.Size = new System.Drawing.Size(64, 13);
            this.labelOffset.TabIndex = 5;
            this.labelOffset.Text = "downstream";
            this.labelOffset.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.labelOffset.Click += new System.EventHandler(this.labelOffset_DoubleClick);
            this.labelOffset.DoubleClick += new System.EventHandler(this.labelOffset_DoubleClick);
            this.labelOffset.MouseEnter += new System.EventHandler(this.labelOffset_MouseEnter);
            this.labelOffset.MouseLeave += new System.EventHandler(this.labelOffset_MouseLeave);
            // 
            // numTrPoint
            // 
            this.numTrPoint.Location = new System.Drawing.Point(8, 46);
            this.numTrPoint.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.numTrPoint.Minimum = new decimal(new int[] {
            200,
            0,
            0,
            -2147483648});
            this.numTrPoint.Name = "numTrPoint";
            this.numTrPoint.Size = new System.Drawing.Size(67, 20);
            this.numTrPoint.TabIndex = 6;
            this.numTrPoint.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numTrPoint.ValueChanged += new System.EventHandler(this.numTrPoint_ValueChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(86, 22);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(123, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Position in the sequence";
            // 
            // textTrPoint
            // 
            this.textTrPoint.Location = new System.Drawing.Point(8, 19);
            this.textTrPoint.Name = "textTrPoint";
            this.textTrPoint.Size = new System.Drawing.Size(72, 20);
            this.textTrPoint.TabIndex = 4;
            this.textTrPoint.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textTrPoint.Validating += new System.ComponentModel.CancelEventHandler(this.textTrPoint_Validating);
            // 
            // textComment
            // 
            this.textComment.Location = new System.Drawing.Point(8, 243);
            this.textComment.Multiline = true;
            this.textComment.Name = "textComment";
            this.textComment.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textComment.Size = new System.Drawing.Size(289, 35);
            this.textComment.TabIndex = 13;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Enabled = false;
            this.buttonOK.Location = new System.Drawing.Point(8, 293);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(68, 26);
            this.buttonOK.TabIndex = 14;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(118, 293);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(68, 26);
            this.buttonCancel.TabIndex = 15;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.DialogResult = System.Windows.Forms.DialogResult.None;
            this.buttonDelete.Location = new System.Drawing.Point(229, 293);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(68, 26);
            this.buttonDelete.TabIndex = 16;
            this.buttonDelete.Text = "Delete";
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Visible = false;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(5, 227);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(51, 13);
            this.label3.TabIndex = 13;
            this.label3.Text = "Comment";
            // 
            // buttonColor
            // 
            this.buttonColor.Enabled = false;
            this.buttonColor.Location = new System.Drawing.Point(229, 47);
            this.buttonColor.Name = "buttonColor";
            this.buttonColor.Size = new System.Drawing.Size(52, 27);
            this.buttonColor.TabIndex = 3;
            this.buttonColor.Text = "Color";
            this.buttonColor.UseVisualStyleBackColor = false;
            this.buttonColor.Click += new System.EventHandler(this.buttonColor_Click);
            // 
            // checkEnabled
            // 
            this.checkEnabled.AutoSize = true;
            this.checkEnabled.Checked = true;
            this.checkEnabled.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkEnabled.Enabled = false;
            this.checkEnabled.Location = new System.Drawing.Point(242, 87);
            this.checkEnabled.Name = "checkEnabled";
            this.checkEnabled.Size = new System.Drawing.Size(65, 17);
            this.checkEnabled.TabIndex = 7;
            this.checkEnabled.Text = "Enabled";
            this.checkEnabled.UseVisualStyleBackColor = true;
            // 
            // checkDisplay
            // 
            this.checkDisplay.AutoSize = true;
            this.checkDisplay.Checked = true;
            this.checkDisplay.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkDisplay.Enabled = false;
            this.checkDisplay.Location = new System.Drawing.Point(242, 110);
            this.checkDisplay.Name = "checkDisplay";
            this.checkDisplay.Size = new System.Drawing.Size(60, 17);
            this.checkDisplay.TabIndex = 8;
            this.checkDisplay.Text = "Display";
            this.checkDisplay.UseVisualStyleBackColor = true;
            // 
            // numLambda
            // 
            this.numLambda.DecimalPlaces = 4;
            this.numLambda.Enabled = false;
            this.numLambda.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.numLambda.Location = new System.Drawing.Point(57, 169);
            this.numLambda.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numLambda.Name = "numLambda";
            this.numLambda.Size = new System.Drawing.Size(73, 20);
            this.numLambda.TabIndex = 9;
            this.numLambda.ValueChanged += new System.EventHandler(this.numLambda_ValueChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(5, 171);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(46, 13);
            this.label6.TabIndex = 9;
            this.label6.Text = "Intensity";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(5, 201);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(138, 13);
            this.label7.TabIndex = 11;
            this.label7.Text = "Location relative to the start";
            // 
            // numLeft
            // 
            this.numLeft.Enabled = false;
            this.numLeft.Location = new System.Drawing.Point(149, 199);
            this.numLeft.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numLeft.Minimum = new decimal(new int[] {
            1000,
            0,
            0,
            -2147483648});
            this.numLeft.Name = "numLeft";
            this.numLeft.Size = new System.Drawing.Size(64, 20);
            this.numLeft.TabIndex = 11;
            this.numLeft.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numLeft.ValueChanged += new System.EventHandler(this.numLeft_ValueChanged);
            // 
            // numRight
            // 
            this.numRight.Enabled = false;
            this.numRight.Location = new System.Drawing.Point(232, 199);
            this.numRight.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numRight.Minimum = new decimal(new int[] {
            1000,
            0,
            0,
            -2147483648});
            this.numRight.Name = "numRight";
            this.numRight.Size = new System.Drawing.Size(64, 20);
            this.numRight.TabIndex = 12;
            this.numRight.ValueChanged += new System.EventHandler(this.numRight_ValueChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(215, 201);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(16, 13);
            this.label8.TabIndex = 12;
            this.label8.Text = "...";
            // 
            // numRate
            // 
            this.numRate.DecimalPlaces = 1;
            this.numRate.Enabled = false;
            this.numRate.Location = new System.Drawing.Point(232, 169);
            this.numRate.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.numRate.Name = "numRate";
            this.numRate.Size = new System.Drawing.Size(64, 20);
            this.numRate.TabIndex = 10;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(196, 171);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(30, 13);
            this.label4.TabIndex = 10;
            this.label4.Text = "Rate";
            // 
            // EditERpo
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(304, 330);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.numRight);
            this.Controls.Add(this.numLeft);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.numRate);
            this.Controls.Add(this.numLambda);
            this.Controls.Add(this.checkDisplay);
            this.Controls.Add(this.checkEnabled);
            this.Controls.Add(this.buttonColor);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.textComment);
            this.Controls.Add(this.groupLocation);
            this.Controls.Add(this.groupStrand);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditERpo";
            this.Text = "External Rpo";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EditERpo_FormClosing);
            this.groupStrand.ResumeLayout(false);
            this.groupStrand.PerformLayout();
            this.groupLocation.ResumeLayout(false);
            this.groupLocation.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numTrPoint)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLambda)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRate)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox textName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton radioMainStrand;
        private System.Windows.Forms.RadioButton radioCompStrand;
        private System.Windows.Forms.GroupBox groupStrand;
        private System.Windows.Forms.GroupBox groupLocation;
        private System.Windows.Forms.TextBox textTrPoint;
        private System.Windows.Forms.TextBox textComment;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonDelete;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button buttonColor;
        private System.Windows.Forms.CheckBox checkEnabled;
        private System.Windows.Forms.CheckBox checkDisplay;
        private System.Windows.Forms.NumericUpDown numTrPoint;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboBoxGene;
        private System.Windows.Forms.NumericUpDown numLambda;
        private System.Windows.Forms.NumericUpDown numLeft;
        private System.Windows.Forms.NumericUpDown numRight;
        private System.Windows.Forms.NumericUpDown numRate;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label labelOffset;
    }
}
