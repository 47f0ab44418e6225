/*
 * Runs a dialog that creates or edits an EnhancedKorAgent (an external Kor source) in Global.task.
 * The start of transcription can be typed as a sequence position in textTrPoint, or chosen as a
 * signed offset upstream or downstream of a gene picked in comboBoxGene. Position2Offset and
 * Offset2Position convert between the two forms and keep both controls in step. The init flag
 * makes the change handlers return early while code itself is setting control values. Controls
 * unlock in stages: a name, then a resolved position, then a positive lambda; OK passes everything
 * to EditSite.Fill, Site and Commit.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace rivals {
	public partial class EditEKor : System.Windows.Forms.Form
	{
		/// <summary>
		/// Edit mode: loads the agent at index into the controls. If the agent is not an EKor, or
		/// no gene or gene offset can be found, the constructor returns early with OK still
		/// disabled.
		/// </summary>
		public EditEKor(int index)
		{
			InitializeComponent();
			// Set before any control is touched, so that radioMainStrand_CheckedChanged and the
			// numeric handlers do not reset the fields being loaded.
			this.init = true;
			// this is an existing EKor
			EnhancedKorAgent k = Global.task.getAgent(index) as EnhancedKorAgent;
			if (k != null && k.Type == AgentTypes.TypeEKor) {
				// it should be an EKor anyway
				this.textName.Text = k.Name;
				this.textName.Enabled = false;
				this.groupStrand.Enabled = true;
				// strand
				this.radioMainStrand.Checked = k.Strand;
				this.radioCompStrand.Checked = !k.Strand;
				// position
				this.groupLocation.Enabled = true;
				this.comboBoxGene.Items.Clear();
				int ints = Global.task.NumAgents;
				for (int s = 0; s < ints; s++) {
					Agent o = Global.task.getAgent(s);
					if (o.Type == AgentTypes.TypeGene) comboBoxGene.Items.Add(o.Name);
				}
				if (comboBoxGene.Items.Count == 0) {
					MessageBox.Show("Please add at least one gene.", "Rivals: Data entry error");
					return;
				}
				// Position2Offset picks the gene and offset for the stored start and, on success,
				// clears init. The handlers of the controls set below therefore do run.
				if (!Position2Offset(k.Tcenter)) {
					MessageBox.Show("Invalid start of transcription.", "Rivals: Data entry error");
					return;
				}
				SetLabel();
				// Recorded so that numTrPoint_ValueChanged knows which side of zero the offset
				// came from.
				this.lastoffset = (int)this.numTrPoint.Value;
				// Tcenter is 0-based and the text box shows 1-based positions.
				this.textTrPoint.Text = String.Format("{0}", k.Tcenter + 1);
				// color
				this.buttonColor.Enabled = true;
				this.buttonColor.BackColor = Color.FromArgb(k.Color);
				// enabled
				this.checkEnabled.Enabled = true;
				this.checkEnabled.Checked = k.Enabled;
				// display
				this.checkDisplay.Enabled = true;
				this.checkDisplay.Checked = k.Display;
				// lambda
				this.numLambda.Enabled = true;
				this.numLambda.Value = (decimal)k.Lambda;
				// rate
				this.numRate.Enabled = true;
				this.numRate.Value = (decimal)k.Rate;
				// direction
				this.numLeft.Enabled = true;
				this.numRight.Enabled = true;
				int circ = Global.task.Circular;
				int b = k.Begin;
				int e = k.End;
				int t = k.Tcenter;
				// Unwrap a circular range so that Begin <= End, and take Tcenter on the turn nearest
				// Begin, before subtracting. Otherwise a range crossing the origin gives negative
				// spans.
				if (circ != 0) {
					if (b >  e) e += circ;
					t = EditSite.NearestTurn(t, b, circ);
				}
				// Offsets from the start skip zero: the start itself is +1 and the base before it
				// is -1. Example on the main strand with b=100, e=110, t=105: left = -5 and right
				// = 6. With b=t, left becomes 1; with e=t-1, right becomes -1. On the
				// complementary strand the distances are measured the other way.
				if (k.Strand) {
					left = b - t;
					if (left >= 0) left += 1;
					right = e - t + 1;
					if (right <= 0) right -= 1;
				} else {
					left = t - e;
					if (left >= 0) left += 1;
					right = t - b + 1;
					if (right <= 0) right -= 1;
				}
				this.numLeft.Value = left;
				this.numRight.Value = right;
				// comment
				this.textComment.Text = k.Comment;
				this.buttonOK.Enabled = true;
				this.buttonDelete.Visible = true;
				creation = false;
				this.index = index;
				this.init = false;
			} else {
				MessageBox.Show("EditEKor error - invalid external Kor source.");
				return;
			}
		}
		/// <summary>
		/// Create mode: index -1 and creation true. Rate and range come from Global.config, the
		/// offset is upstream and zero, and init stays raised until a gene offset resolves.
		/// </summary>
		public EditEKor() {
			InitializeComponent();
			this.init = true;
			this.upstream = true;
			this.SetLabel();
			this.lastoffset = 0;
			this.numTrPoint.Value = 0;

			comboBoxGene.Items.Clear();
			int ints = Global.task.NumAgents;
			for (int s = 0; s < ints; s++) {
				Agent k = Global.task.getAgent(s);
				if (k.Type == AgentTypes.TypeGene) comboBoxGene.Items.Add(k.Name);
			}
			this.numLambda.Value = 0;
			this.numRate.Value = (decimal)Global.config.KorRate;
			this.left = Global.config.KorLeft;
			this.numLeft.Value = left;
			this.right = Global.config.KorRight;
			this.numRight.Value = right;
			// The same fixed colour that radioMainStrand_CheckedChanged applies.
			this.buttonColor.BackColor = Color.FromArgb(unchecked((int)0xff8000ff));
			this.creation = true;
			this.index = -1;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

	private System.Windows.Forms.Label  label1;
	private System.Windows.Forms.TextBox  textName;
	private System.Windows.Forms.RadioButton  radioMainStrand;
	private System.Windows.Forms.RadioButton  radioCompStrand;
	private System.Windows.Forms.GroupBox  groupStrand;
	private System.Windows.Forms.GroupBox  groupLocation;
	private System.Windows.Forms.Label  label2;
	private System.Windows.Forms.Label  labelOffset;
	private System.Windows.Forms.TextBox  textTrPoint;
	private System.Windows.Forms.TextBox  textComment;
	private System.Windows.Forms.Button  buttonOK;
	private System.Windows.Forms.Button  buttonCancel;
	private System.Windows.Forms.Button  buttonDelete;
	private System.Windows.Forms.Label  label3;
	private System.Windows.Forms.Button  buttonColor;
	private System.Windows.Forms.CheckBox  checkEnabled;
	private System.Windows.Forms.CheckBox  checkDisplay;
	private System.Windows.Forms.NumericUpDown  numTrPoint;
	private System.Windows.Forms.NumericUpDown  numLambda;
	private System.Windows.Forms.Label  label6;
	private System.Windows.Forms.Label  label7;
	private System.Windows.Forms.NumericUpDown  numLeft;
	private System.Windows.Forms.NumericUpDown  numRight;
	private System.Windows.Forms.Label  label8;
	private System.Windows.Forms.NumericUpDown  numRate;
	private System.Windows.Forms.Label  label4;
	private System.Windows.Forms.ComboBox  comboBoxGene;
	/// <summary>
	/// Last accepted range bounds, restored when an edit would make left exceed right.
	/// </summary>
	private int left;
	private int right;
	/// <summary>
	/// Last accepted nonzero gene offset. Its sign decides which way a step onto zero jumps.
	/// </summary>
	private int lastoffset;
	/// <summary>
	/// True for a new agent. It is passed to EditSite.Fill and EditSite.Commit.
	/// </summary>
	private bool creation;
	/// <summary>
	/// Re-entrancy guard: while true, most value-changed handlers return early or do less.
	/// </summary>
	private bool init;
	/// <summary>
	/// True when numTrPoint counts from the gene's start (upstream) and false when it counts from
	/// the gene's end (downstream).
	/// </summary>
	private bool upstream;
	/// <summary>
	/// Index of the agent being edited, or -1 when creating one.
	/// </summary>
	private int index;
	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.Container components;

#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.textName = (new System.Windows.Forms.TextBox());
			this.label1 = (new System.Windows.Forms.Label());
			this.radioMainStrand = (new System.Windows.Forms.RadioButton());
			this.radioCompStrand = (new System.Windows.Forms.RadioButton());
			this.groupStrand = (new System.Windows.Forms.GroupBox());
			this.groupLocation = (new System.Windows.Forms.GroupBox());
			this.comboBoxGene = (new System.Windows.Forms.ComboBox());
			this.labelOffset = (new System.Windows.Forms.Label());
			this.numTrPoint = (new System.Windows.Forms.NumericUpDown());
			this.label2 = (new System.Windows.Forms.Label());
			this.textTrPoint = (new System.Windows.Forms.TextBox());
			this.textComment = (new System.Windows.Forms.TextBox());
			this.buttonOK = (new System.Windows.Forms.Button());
			this.buttonCancel = (new System.Windows.Forms.Button());
			this.buttonDelete = (new System.Windows.Forms.Button());
			this.label3 = (new System.Windows.Forms.Label());
			this.buttonColor = (new System.Windows.Forms.Button());
			this.checkEnabled = (new System.Windows.Forms.CheckBox());
			this.checkDisplay = (new System.Windows.Forms.CheckBox());
			this.numLambda = (new System.Windows.Forms.NumericUpDown());
			this.label6 = (new System.Windows.Forms.Label());
			this.label7 = (new System.Windows.Forms.Label());
			this.numLeft = (new System.Windows.Forms.NumericUpDown());
			this.numRight = (new System.Windows.Forms.NumericUpDown());
			this.label8 = (new System.Windows.Forms.Label());
			this.numRate = (new System.Windows.Forms.NumericUpDown());
			this.label4 = (new System.Windows.Forms.Label());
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
			this.label1.Size = new System.Drawing.Size(180, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Name of external Kor enzyme source";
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
			this.groupLocation.Size = new System.Drawing.Size(225, 76);
			this.groupLocation.TabIndex = 4;
			this.groupLocation.TabStop = false;
			this.groupLocation.Text = "Start of transcription";
			// 
			// comboBoxGene
			// 
			this.comboBoxGene.FormattingEnabled = true;
			this.comboBoxGene.Location = new System.Drawing.Point(132, 45);
			this.comboBoxGene.MaxDropDownItems = 20;
			this.comboBoxGene.Name = "comboBoxGene";
			this.comboBoxGene.Size = new System.Drawing.Size(86, 21);
			this.comboBoxGene.TabIndex = 5;
			this.comboBoxGene.Text = " Gene name";
			this.comboBoxGene.SelectedIndexChanged += new System.EventHandler(this.comboBoxGene_SelectedIndexChanged);
			// 
			// labelOffset
			// 
			this.labelOffset.Font = (new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
				((byte)(204))));
			this.labelOffset.Location = new System.Drawing.Point(69, 48);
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
			this.numTrPoint.Maximum = new decimal(new int[] {10000000, 0, 0, 0});
			this.numTrPoint.Minimum = new decimal(new int[] {200, 0, 0, System.Int32.MinValue});
			this.numTrPoint.Name = "numTrPoint";
			this.numTrPoint.Size = new System.Drawing.Size(60, 20);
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
			this.checkEnabled.Location = new System.Drawing.Point(236, 96);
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
			this.checkDisplay.Location = new System.Drawing.Point(236, 119);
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
			this.numLambda.Increment = new decimal(new int[] {1, 0, 0, 131072});
			this.numLambda.Location = new System.Drawing.Point(57, 169);
			this.numLambda.Maximum = new decimal(new int[] {1000, 0, 0, 0});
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
			this.numLeft.Maximum = new decimal(new int[] {1000, 0, 0, 0});
			this.numLeft.Minimum = new decimal(new int[] {1000, 0, 0, System.Int32.MinValue});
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
			this.numRight.Maximum = new decimal(new int[] {1000, 0, 0, 0});
			this.numRight.Minimum = new decimal(new int[] {1000, 0, 0, System.Int32.MinValue});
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
			this.numRate.Maximum = new decimal(new int[] {10000, 0, 0, 0});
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
			// EditEKor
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
			this.Name = "EditEKor";
			this.Text = "External Kor";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EditEKor_FormClosing);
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

	// convert nucleotide position to its offset from a shortest neighboring gene
	private bool Position2Offset(int pos)
			 {
				 // Scans every gene for the smallest signed offset of pos before a gene start (mi
				 // and x) and after a gene end (mu and y). A position may lie up to PEPover bases
				 // inside the gene (when PEPover < 0 its value is used instead). On a circular
				 // sequence each test is retried with the gene moved by one turn. Zero is skipped
				 // as in the constructor. Returns false when pos is outside the sequence or no
				 // gene qualifies.
				 Agent x, y;
				 int n;
				 // four possibilities
				 // (main strand) (agent)---(agent can be both up and down)--->
				 // (main strand) <---(upstream agent)---(agent in the boundary)
				 // (comp strand) <---(agent)---(agent can be both up and down)-
				 // (comp strand) -(down stream agent)--(agent in the boundary)--->
				 int circ = Global.task.Circular;
				 if (pos < 0 || pos >= Global.task.Sequence.Length) return (false);
				 int ints = Global.task.NumAgents;
				 // Starting at the sequence length, so any real offset is smaller.
				 int mi = Global.task.Sequence.Length;
				 int mu = Global.task.Sequence.Length;
				 int over = Global.config.PEPover;
				
				 x = null;
				 y = null;
				 for (int s = 0; s < ints; s++) {
					 Agent k = Global.task.getAgent(s);
					 if (k.Type != AgentTypes.TypeGene) continue;
					 if (k.Strand) {
						 // main strand
						 if (pos <= k.Begin + ((over < 0)?over:(over - 1))) {
							 n = pos - k.Begin;
							 if (n >= 0) n += 1;
							 if (Math.Abs(n) < Math.Abs(mi)) {
								 x = k; mi = n;
							 }
						 } else if (circ != 0 && pos <= (k.Begin + circ) + ((over < 0)?over:(over - 1))) {
							 n = pos - (k.Begin + circ);
							 if (n >= 0) n += 1;
							 if (Math.Abs(n) < Math.Abs(mi)) {
								 x = k; mi = n;
							 }
						 }
						 // Example: pos=End+3 gives n=3, and pos=End gives -1, one base inside the
						 // gene's end.
						 if (pos >= k.End - ((over < 0)?over:(over - 1))) {
							 // downstream
							 n = pos - k.End;
							 if (n <= 0) n -= 1;
							 if (Math.Abs(n) < Math.Abs(mu)) {
								 y = k; mu = n;
							 }
						 } else if (circ != 0 && pos >= k.End - circ - ((over < 0)?over:(over - 1))) {
							 n = pos - k.End + circ;
							 if (n <= 0) n -= 1;
							 if (Math.Abs(n) < Math.Abs(mu)) {
								 y = k; mu = n;
							 }
						 }
					 } else {
						 // complimentary strand
						 // upstream regarding to the main strand
						 if (pos >= k.End - ((over < 0)?over:(over - 1))) {
							 // On the complementary strand, upstream lies at higher main-strand
							 // positions, so the subtraction is reversed.
							 n = k.End - pos;
							 if (n >= 0) n += 1;
							 if (Math.Abs(n) < Math.Abs(mi)) {
								 x = k; mi = n;
							 }
						 } else if (circ != 0 && pos >= k.End - circ - ((over < 0)?over:(over - 1))) {
							 n = k.End - circ - pos;
							 if (n >= 0) n += 1;
							 if (Math.Abs(n) < Math.Abs(mi)) {
								 x = k; mi = n;
							 }
						 }
						 // downstream regarding to the main strand
						 if (pos <= k.Begin + ((over < 0)?over:(over - 1))) {
							 n = k.Begin - pos;
							 if (n <= 0) n -= 1;
							 if (Math.Abs(n) < Math.Abs(mu)) {
								 y = k; mu = n;
							 }
						 } else if (circ != 0 && pos <= k.Begin + circ + ((over < 0)?over:(over - 1))) {
							 n = (k.Begin + circ) - pos;
							 if (n <= 0) n -= 1;
							 if (Math.Abs(n) < Math.Abs(mu)) {
								 y = k; mu = n;
							 }
						 }
					 }
				 }
				 // When both sides qualify, the nearer one is chosen only on the first load (init
				 // true). Otherwise the direction the user already chose is kept.
				 if (x != null && y != null) {
					 if (this.init) {
						 upstream = (Math.Abs(mi) <= Math.Abs(mu))?true:false;
						 SetLabel();
					 }
					 // Raised while the combo box and spinner are set, then cleared. This leaves
					 // init false for the caller.
					 this.init = true;
					 comboBoxGene.SelectedItem = (upstream)?x.Name:y.Name;
					 numTrPoint.Value = (upstream)?mi:mu;
					 this.init = false;
					 return (true);
				 } else if (x != null) {
					 this.init = true;
					 upstream = true;
					 SetLabel();
					 comboBoxGene.SelectedItem = x.Name;
					 numTrPoint.Value = mi;
					 this.init = false;
					 return (true);
				 } else if (y != null) {
					 this.init = true;
					 upstream = false;
					 SetLabel();
					 comboBoxGene.SelectedItem = y.Name;
					 numTrPoint.Value = mu;
					 this.init = false;
					 return (true);
				 }
				 return (false);
			 }
			/// convert an offset from a gene end to the position in the sequence
	private int Offset2Position()
			 {
				 /* the (off)th nucleotide upstream or downstream of the gene */
				 int o;
				 // Inverse of Position2Offset. Upstream on the main strand, off=1 gives Begin and
				 // off=-5 gives Begin-5. Downstream, off=3 gives End+3 and off=-1 gives End.
				 // Returns -1 when there is no selected or known gene, when the offset is zero, or
				 // when the result falls outside a linear sequence.
				 Agent k;
				 
				 if (comboBoxGene.SelectedIndex < 0) return (-1);
				 String s = comboBoxGene.SelectedItem.ToString();
				 k = Global.task.findAgent(s);
				 if (k == null) return (-1);
				 int off = (int)numTrPoint.Value;
				 // Zero is never an offset in this numbering.
				 if (off == 0) return (-1);
				 if (upstream) {
					 if (k.Strand) o = k.Begin + ((off > 0)?(off - 1):off);
					 else o = k.End - ((off > 0)?(off - 1):off);
				 } else {
					 if (k.Strand) o = k.End + ((off > 0)?off:(off + 1));
					 else o = k.Begin - ((off > 0)?off:(off + 1));
				 }
				 // check if inside the sequence
				 int circ = Global.task.Circular;
				 // Circular sequences wrap by one turn instead of being rejected.
				 if (circ == 0) {
					 if (o < 0 || o >= Global.task.Sequence.Length) return (-1);
				 }
				 // put it cirular if it is
				 if (o < 0) o += circ;
				 else if (o >= circ) o -= circ;
				 return (o);
			 }
	private void SetLabel()
			 {
				 this.labelOffset.Text = (upstream)?"upstream":"downstream";
				 // Upstream offsets may reach at most PEPover bases into the gene; downstream
				 // offsets may reach at most PEPover bases back into it.
				 numTrPoint.Maximum = (upstream)?Global.config.PEPover:10000000;
				 numTrPoint.Minimum = - ((upstream)?10000000:Global.config.PEPover);
			 }
	/// <summary>
	/// First unlocking stage. In edit mode the name box is disabled, so this does not fire from
	/// user input there.
	/// </summary>
	private void textName_TextChanged(object sender, System.EventArgs e) {
				 this.groupStrand.Enabled = true;
				 this.groupLocation.Enabled = true;
				 this.buttonColor.Enabled = true;
				 this.checkEnabled.Enabled = true;
				 this.checkDisplay.Enabled = true;
			 }
	/// <summary>
	/// A positive lambda unlocks rate, range and OK. An initial zero keeps them locked.
	/// </summary>
	private void numLambda_ValueChanged(object sender, System.EventArgs e) {
				 if (this.init) return;
				 if (this.numLambda.Value <= 0) return;
				 this.numRate.Enabled = true;
				 this.numLeft.Enabled = true;
				 this.numRight.Enabled = true;
				 this.buttonOK.Enabled = true;
			 }
	/// <summary>
	/// While Global.subrecover is set, one close is cancelled and the flag is cleared. The buttons
	/// clear it before closing.
	/// </summary>
	private void EditEKor_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e) {
				 if (Global.subrecover) {
					 Global.subrecover = false;
					 e.Cancel = true;
				 }
			 }
	/// <summary>
	/// Also wired to a single click. Flipping direction invalidates the current offset, so the
	/// entry is cleared and init is left raised, as in a fresh form.
	/// </summary>
	private void labelOffset_DoubleClick(object sender, System.EventArgs e) {
				 upstream = !upstream;
				 SetLabel();
				 if (this.init) return;
				 this.init = true;
				 this.lastoffset = 0;
				 this.textTrPoint.Clear();
				 this.numTrPoint.Value = 0;
				 this.comboBoxGene.SelectedIndex = -1;
			 }

	private void labelOffset_MouseEnter(object sender, System.EventArgs e) {
				 // The replaced font is disposed once the new one is assigned.
				 Font old = this.labelOffset.Font;
				 this.labelOffset.Font = new Font(old, old.Style | FontStyle.Underline);
				 old.Dispose();
			 }
	private void labelOffset_MouseLeave(object sender, System.EventArgs e) {
				 Font old = this.labelOffset.Font;
				 this.labelOffset.Font = new Font(old, old.Style & ~FontStyle.Underline);
				 old.Dispose();
			 }
	private void buttonOK_Click(object sender, System.EventArgs e) {
				 Global.subrecover = false;
				 EnhancedKorAgent k = new EnhancedKorAgent();
				 // Commit runs only when both Fill and Site accept the input.
				 if (EditSite.Fill(k, creation, textName, radioMainStrand, textComment, buttonColor, checkEnabled, checkDisplay)
					 && EditSite.Site(k, textTrPoint, numLeft, numRight, numLambda, numRate))
					 EditSite.Commit(this, k, creation, index);
			 }
	private void textTrPoint_Validating(object sender, CancelEventArgs e) {
				 // EditSite.TypedStart receives the text box, the Cancel argument and
				 // Position2Offset as the converter.
				 EditSite.TypedStart(textTrPoint, e, Position2Offset);
			 }

	private void buttonCancel_Click(object sender, System.EventArgs e) {
				 Global.subrecover = false;
				 Close();
			 }
	private void buttonDelete_Click(object sender, System.EventArgs e) {
				 String msg;
				 Agent s = null;
				 Global.subrecover = false;
				 msg = "Are you sure you want to delete the EKor '" + this.textName.Text + "' ?";
				 // Deletion looks the agent up by name. Abort tells the caller that the dialog
				 // ended in a delete rather than OK or Cancel.
				 System.Windows.Forms.DialogResult dlgr = MessageBox.Show(msg, "Rivals: Deleting an external source", MessageBoxButtons.YesNo);
				 if (dlgr == System.Windows.Forms.DialogResult.Yes) {
					 s = Global.task.findAgent(this.textName.Text);
					 if (s != null) Global.task.removeAgent(s);
					 else MessageBox.Show("Nothing to delete.", "Rivals: Deleting an external source");
					 DialogResult = DialogResult.Abort;
					 Close();
					 Global.taskchanged = true;
				 }
			 }
	private void radioMainStrand_CheckedChanged(object sender, System.EventArgs e)
			 {
				 // Offsets depend on gene orientation, so changing strand clears the location
				 // entry and returns to upstream mode.
				 this.buttonColor.BackColor = (radioMainStrand.Checked)?Color.FromArgb(unchecked((int)0xff8000ff)):Color.FromArgb(unchecked((int)0xff8000ff));
				 if (this.init) return;
				 this.init = true;
				 lastoffset = 0;
				 textTrPoint.Clear();
				 numTrPoint.Value = 0;
				 comboBoxGene.SelectedIndex = -1;
				 upstream = true;
				 SetLabel();
			 }
	private void buttonColor_Click(object sender, System.EventArgs e) {
				 ColorDialog dlg = new ColorDialog();
				 dlg.AnyColor = true;
				 dlg.Color = this.buttonColor.BackColor;
				 dlg.CustomColors = Global.CustomColors;
				 dlg.ShowDialog(this);
				 this.buttonColor.BackColor = dlg.Color;
				 // Custom colours are copied back so they persist in Global.CustomColors for the
				 // next dialog.
				 Array.Copy(dlg.CustomColors, Global.CustomColors, dlg.CustomColors.Length);
			 }
	private void comboBoxGene_SelectedIndexChanged(object sender, System.EventArgs e) {
				 // Nothing is computed while the form is still empty. Otherwise the chosen gene
				 // and offset refresh the typed position and unlock lambda.
				 if (this.init && this.numTrPoint.Value == 0 && this.textTrPoint.Text.Trim().Length == 0) return;
				 if (this.comboBoxGene.SelectedIndex == -1) return;
				 this.init = true;
				 int pos = Offset2Position();
				 if (pos < 0 || pos >= Global.task.Sequence.Length) return;
				 textTrPoint.Text = String.Format("{0}", (pos + 1));
				 this.lastoffset = (int)this.numTrPoint.Value;
				 numLambda.Enabled = true;
				 this.init = false;
			 }
	private void numTrPoint_ValueChanged(object sender, System.EventArgs e) {
				 // When the spinner lands on zero it jumps past it. With lastoffset=1, stepping
				 // down gives -1; with lastoffset=-1, stepping up gives 1.
				 if (this.init && ((this.numTrPoint.Value == 0) || (this.comboBoxGene.SelectedIndex == -1 && this.textTrPoint.Text.Trim().Length == 0))) return;
				 if (this.numTrPoint.Value == 0) {
					 if (this.lastoffset == 0) return;
					 this.init = true;
					 this.numTrPoint.Value = (this.lastoffset > 0)?-1:1;
					 this.init = false;
				 }
				 int pos = Offset2Position();
				 if (pos < 0 || pos >= Global.task.Sequence.Length) return;
				 this.textTrPoint.Text = String.Format("{0}", (pos + 1));
				 this.lastoffset = (int)this.numTrPoint.Value;
				 this.numLambda.Enabled = true;
				 this.init = false;
			 }
	private void numLeft_ValueChanged(object sender, System.EventArgs e) {
				 if (this.init) return;
				 // Skips zero in the same way: coming up from -1 gives 1. If left would exceed
				 // right, the last accepted left is restored.
				 if (this.numLeft.Value == 0) this.numLeft.Value = left = (this.left < 0)?1:-1;
				 if (this.numLeft.Value > this.numRight.Value) this.numLeft.Value = this.left;
				 else left = (int)this.numLeft.Value;
			 }
	private void numRight_ValueChanged(object sender, System.EventArgs e) {
				 if (this.init) return;
				 // Mirrors numLeft_ValueChanged: zero is skipped, and a right smaller than left is
				 // undone by restoring the last accepted value.
				 if (this.numRight.Value == 0) this.numRight.Value = right = (this.right < 0)?1:-1;
				 if (this.numLeft.Value > this.numRight.Value) this.numRight.Value = this.right;
				 else right = (int)this.numRight.Value;
			 }
	}
}
