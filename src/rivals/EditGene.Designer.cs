namespace rivals
{
    partial class EditGene
    {
        private System.ComponentModel.Container components = null;

        private System.Windows.Forms.TextBox textName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton radioMainStrand;
        private System.Windows.Forms.RadioButton radioCompStrand;
        private System.Windows.Forms.GroupBox groupStrand;
        private System.Windows.Forms.GroupBox groupLocation;
        private System.Windows.Forms.TextBox textEnd;
        private System.Windows.Forms.TextBox textBegin;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textComment;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonDelete;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button buttonColor;
        private System.Windows.Forms.CheckBox checkEnabled;
        private System.Windows.Forms.CheckBox checkDisplay;

        private bool creation;
        private int index;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.textName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.radioMainStrand = new System.Windows.Forms.RadioButton();
            this.radioCompStrand = new System.Windows.Forms.RadioButton();
            this.groupStrand = new System.Windows.Forms.GroupBox();
            this.groupLocation = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textEnd = new System.Windows.Forms.TextBox();
            this.textBegin = new System.Windows.Forms.TextBox();
            this.textComment = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.buttonColor = new System.Windows.Forms.Button();
            this.checkEnabled = new System.Windows.Forms.CheckBox();
            this.checkDisplay = new System.Windows.Forms.CheckBox();
            this.groupStrand.SuspendLayout();
            this.groupLocation.SuspendLayout();
            this.SuspendLayout();
            // 
            // textName
            // 
            this.textName.Location = new System.Drawing.Point(8, 8);
            this.textName.Name = "textName";
            this.textName.Size = new System.Drawing.Size(115, 20);
            this.textName.TabIndex = 0;
            this.textName.TextChanged += new System.EventHandler(this.textName_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(129, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(62, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Gene name";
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
            this.groupLocation.Controls.Add(this.label2);
            this.groupLocation.Controls.Add(this.textEnd);
            this.groupLocation.Controls.Add(this.textBegin);
            this.groupLocation.Enabled = false;
            this.groupLocation.Location = new System.Drawing.Point(8, 87);
            this.groupLocation.Name = "groupLocation";
            this.groupLocation.Size = new System.Drawing.Size(183, 47);
            this.groupLocation.TabIndex = 4;
            this.groupLocation.TabStop = false;
            this.groupLocation.Text = "Location";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(83, 22);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(16, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "...";
            // 
            // textEnd
            // 
            this.textEnd.Location = new System.Drawing.Point(105, 19);
            this.textEnd.Name = "textEnd";
            this.textEnd.Size = new System.Drawing.Size(72, 20);
            this.textEnd.TabIndex = 5;
            this.textEnd.Validating += new System.ComponentModel.CancelEventHandler(this.textEnd_Validating);
            // 
            // textBegin
            // 
            this.textBegin.Location = new System.Drawing.Point(8, 19);
            this.textBegin.Name = "textBegin";
            this.textBegin.Size = new System.Drawing.Size(72, 20);
            this.textBegin.TabIndex = 4;
            this.textBegin.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textBegin.Validating += new System.ComponentModel.CancelEventHandler(this.textBegin_Validating);
            // 
            // textComment
            // 
            this.textComment.Location = new System.Drawing.Point(8, 154);
            this.textComment.Multiline = true;
            this.textComment.Name = "textComment";
            this.textComment.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textComment.Size = new System.Drawing.Size(278, 35);
            this.textComment.TabIndex = 8;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Enabled = false;
            this.buttonOK.Location = new System.Drawing.Point(8, 204);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(68, 26);
            this.buttonOK.TabIndex = 9;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(113, 204);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(68, 26);
            this.buttonCancel.TabIndex = 10;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.DialogResult = System.Windows.Forms.DialogResult.None;
            this.buttonDelete.Location = new System.Drawing.Point(218, 204);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(68, 26);
            this.buttonDelete.TabIndex = 11;
            this.buttonDelete.Text = "Delete";
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Visible = false;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 138);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(51, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "Comment";
            // 
            // buttonColor
            // 
            this.buttonColor.Enabled = false;
            this.buttonColor.Location = new System.Drawing.Point(218, 47);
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
            this.checkEnabled.Location = new System.Drawing.Point(207, 93);
            this.checkEnabled.Name = "checkEnabled";
            this.checkEnabled.Size = new System.Drawing.Size(65, 17);
            this.checkEnabled.TabIndex = 6;
            this.checkEnabled.Text = "Enabled";
            this.checkEnabled.UseVisualStyleBackColor = true;
            // 
            // checkDisplay
            // 
            this.checkDisplay.AutoSize = true;
            this.checkDisplay.Checked = true;
            this.checkDisplay.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkDisplay.Enabled = false;
            this.checkDisplay.Location = new System.Drawing.Point(207, 116);
            this.checkDisplay.Name = "checkDisplay";
            this.checkDisplay.Size = new System.Drawing.Size(60, 17);
            this.checkDisplay.TabIndex = 7;
            this.checkDisplay.Text = "Display";
            this.checkDisplay.UseVisualStyleBackColor = true;
            // 
            // EditGene
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(295, 242);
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
            this.Name = "EditGene";
            this.Text = "Gene";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EditGene_FormClosing);
            this.groupStrand.ResumeLayout(false);
            this.groupStrand.PerformLayout();
            this.groupLocation.ResumeLayout(false);
            this.groupLocation.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
