/*
 * A Windows Forms dialog that creates a repression site or edits one held in Global.task, placed
 * either by an offset and length relative to a chosen gene or by explicit begin and end positions.
 * SetEdges turns gene, offset and length into begin and end; Position2Offset goes the other way by
 * searching every gene for the smallest upstream or downstream offset. All handlers share the init
 * flag, which is raised while code writes control values or while the placement is incomplete, so
 * the ValueChanged events those writes fire return early. The last* fields hold the latest
 * accepted values, so a rejected edit can be put back. OK builds a Repr from the controls and
 * passes it to EditSite to check and commit; Delete removes the agent by name.
 */
namespace rivals
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	public partial class EditRepr : System.Windows.Forms.Form
	{
		// creation mode
		public EditRepr()
		{
			int len1, i;
			Agent a;
			a = null;
			bool returnpoint = false;

			// returnpoint is set on every normal exit, including the no-genes exit, so the finally
			// block disposes the form only when an exception escapes the constructor.
			try
			{
				this.InitializeComponent();
				// In creation mode init stays raised until gene, offset and length are all nonzero
				// and SetEdges succeeds. Until then the handlers only record values.
				this.init = true;
				// A new site starts upstream, so SetLabel gives numOffset the range from -10000000
				// up to the gene-overlap buffer.
				this.upstream = true;
				this.SetLabel();

				this.lastoffset = 0;
				this.numOffset.Value = decimal.Zero;

				this.comboBoxGene.Items.Clear();
				len1 = Global.task.NumAgents;
				for(i=0; i<len1; i++)
				{
					a = Global.task.getAgent(i);
					if(a.Type == AgentTypes.TypeGene)
					{
						this.comboBoxGene.Items.Add(a.Name);
					}				
				}
				if(this.comboBoxGene.Items.Count == 0)
				{
					MessageBox.Show("Please add at least one gene.", "Rivals: Data entry error");
					returnpoint = true;
					return;
				}

				this.lastlength = 0;
				this.lastleft = -1;
				this.lastright = -1;
				this.numLength.Value = decimal.Zero;
				this.numBegin.Value = decimal.Zero;
				this.numEnd.Value = decimal.Zero;
				this.buttonColor.BackColor = Color.FromArgb(-8388608);
				this.numLambda.Value = decimal.Zero;

				this.creation = true;
				// An index of -1 marks a site with no existing agent. It is passed on to
				// EditSite.Commit with creation set to true.
				this.index = -1;
				returnpoint = true;
			}
			finally
			{
				if(!returnpoint)
				{
					base.Dispose(true);
				}
			}
			}

			// update mode
			public EditRepr(int index)
			{
				Repr r;
				int j, len2;
				Agent a;
				r = null;
				a = null;
				bool returnpoint = false;

				try
				{
					this.InitializeComponent();
					this.init = true;
					// The cast gives null for any agent that is not a Repr, and the Type check
					// must pass as well before the fields are loaded.
					r = Global.task.getAgent(index) as Repr;
					if((r != null) && (r.Type == AgentTypes.TypeRepr))
					{
						this.textName.Text = r.Name;
						this.textName.Enabled = false;
						this.groupLocation.Enabled = true;

						// Gene name
						this.comboBoxGene.Items.Clear();
						len2 = Global.task.NumAgents;
						for(j=0; j<len2; j++)
						{
							a = Global.task.getAgent(j);
							if(a.Type == AgentTypes.TypeGene)
							{
								this.comboBoxGene.Items.Add(a.Name);
							}
						}
						if(this.comboBoxGene.Items.Count == 0)
						{
							MessageBox.Show("Please add at least one gene.", "Rivals: Data entry error");
							returnpoint = true;
							return;
						}

						// Location in the sequence
						if(!this.Position2Offset(r.Begin, r.End))
						{
							MessageBox.Show("Invalid repression site.", "Rivals: Data entry error");
							returnpoint = true;
							return;
						}
						this.SetLabel();
						// SetLabel changes the offset limits, which can clamp numOffset, so
						// lastoffset is read back from the control after the call.
						this.lastoffset = decimal.ToInt32(this.numOffset.Value);

						// repression color
						this.buttonColor.Enabled = true;
						this.buttonColor.BackColor = Color.FromArgb(r.Color);

						// repression enabled/disabled
						this.checkEnabled.Enabled = true;
						this.checkEnabled.Checked = r.Enabled;

						// repression displayed/not displayed
						this.checkDisplay.Enabled = true;
						this.checkDisplay.Checked = r.Display;

						// binding intensity
						this.numLambda.Enabled = true;
						this.numLambda.Value = (decimal)r.Lambda;

						// pass probability - main
						this.numQM.Enabled = true;
						this.numQM.Value = (decimal)r.Qm;

						// pass probability - comp
						this.numQC.Enabled = true;
						this.numQC.Value = (decimal)r.Qc;

						// sites
						this.numBegin.Enabled = true;
						this.numEnd.Enabled = true;
						this.lastleft = r.Begin;
						// The controls show 1-based positions, while lastleft and lastright hold
						// 0-based indices.
						this.numBegin.Value = this.lastleft+1;
						this.lastright = r.End;
						decimal end = this.lastright+1;
						this.numEnd.Value = end;
						int circular = Global.task.Circular;
						// A site that wraps the origin has End below Begin. For example, with
						// circular 1000, Begin 990 and End 9, the length is 9-990+1 = -980, and
						// adding 1000 gives 20.
						int thislength = r.End - r.Begin + 1;
						if((thislength < 0) && (circular != 0))
						{
							thislength = thislength + circular;
						}
						this.lastlength = thislength;
						this.numLength.Value = thislength;

						// repression comment
						this.textComment.Text = r.Comment;

						// An existing site already has a binding intensity, so OK is enabled here.
						// In creation mode it waits until numLambda is above zero.
						this.buttonOK.Enabled = true;
						this.buttonDelete.Visible = true;

						this.creation = false;
						this.index = index;
						// init is cleared last, so the handlers fired by the assignments above do
						// not all take the user-edit path, and later user edits do.
						this.init = false;
						returnpoint = true;
						return;
					}
					else
					{
						MessageBox.Show("EditRepr error - invalid repression site.");
						returnpoint = true;
						return;
					}
				}
				finally
				{
					if(!returnpoint)
					{
						base.Dispose(true);
					}
				}
			}

		private void DisposeComponents()
		{
			if (this.components != null)
			{
				this.components.Dispose();
			}
		}		

		/// <summary>
		/// Creates, lays out and wires all controls. A single click and a double click on
		/// labelOffset both reach the upstream/downstream toggle. Delete starts hidden and OK
		/// disabled, and the numOffset range set here is replaced by SetLabel.
		/// </summary>
		private void InitializeComponent()
		{
			this.textName = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.groupLocation = new System.Windows.Forms.GroupBox();
			this.labelOffset = new System.Windows.Forms.Label();
			this.numEnd = new System.Windows.Forms.NumericUpDown();
			this.comboBoxGene = new System.Windows.Forms.ComboBox();
			this.numBegin = new System.Windows.Forms.NumericUpDown();
			this.label2 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.numLength = new System.Windows.Forms.NumericUpDown();
			this.numOffset = new System.Windows.Forms.NumericUpDown();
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
			this.numQM = new System.Windows.Forms.NumericUpDown();
			this.label8 = new System.Windows.Forms.Label();
			this.numQC = new System.Windows.Forms.NumericUpDown();
			this.groupLocation.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numEnd)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numBegin)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numLength)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numOffset)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numLambda)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numQM)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numQC)).BeginInit();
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
			this.label1.Size = new System.Drawing.Size(135, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Name of the repression site";
			// 
			// groupLocation
			// 
			this.groupLocation.Controls.Add(this.labelOffset);
			this.groupLocation.Controls.Add(this.numEnd);
			this.groupLocation.Controls.Add(this.comboBoxGene);
			this.groupLocation.Controls.Add(this.numBegin);
			this.groupLocation.Controls.Add(this.label2);
			this.groupLocation.Controls.Add(this.label5);
			this.groupLocation.Controls.Add(this.label4);
			this.groupLocation.Controls.Add(this.numLength);
			this.groupLocation.Controls.Add(this.numOffset);
			this.groupLocation.Enabled = false;
			this.groupLocation.Location = new System.Drawing.Point(8, 34);
			this.groupLocation.Name = "groupLocation";
			this.groupLocation.Size = new System.Drawing.Size(248, 102);
			this.groupLocation.TabIndex = 1;
			this.groupLocation.TabStop = false;
			this.groupLocation.Text = "Position in the sequence";
			// 
			// labelOffset
			// 
			this.labelOffset.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.labelOffset.Location = new System.Drawing.Point(72, 20);
			this.labelOffset.Name = "labelOffset";
			this.labelOffset.Size = new System.Drawing.Size(76, 17);
			this.labelOffset.TabIndex = 7;
			this.labelOffset.Text = "downstream";
			this.labelOffset.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.labelOffset.MouseLeave += new System.EventHandler(this.labelOffset_MouseLeave);
			this.labelOffset.DoubleClick += new System.EventHandler(this.labelOffset_DoubleClick);
			this.labelOffset.Click += new System.EventHandler(this.labelOffset_DoubleClick);
			this.labelOffset.MouseEnter += new System.EventHandler(this.labelOffset_MouseEnter);
			// 
			// numEnd
			// 
			this.numEnd.Location = new System.Drawing.Point(98, 71);
			this.numEnd.Maximum = new decimal(new int[] {
			10000000,
			0,
			0,
			0});
			this.numEnd.Name = "numEnd";
			this.numEnd.Size = new System.Drawing.Size(70, 20);
			this.numEnd.TabIndex = 6;
			this.numEnd.ValueChanged += new System.EventHandler(this.numEnd_ValueChanged);
			// 
			// comboBoxGene
			// 
			this.comboBoxGene.FormattingEnabled = true;
			this.comboBoxGene.Location = new System.Drawing.Point(146, 18);
			this.comboBoxGene.MaxDropDownItems = 20;
			this.comboBoxGene.Name = "comboBoxGene";
			this.comboBoxGene.Size = new System.Drawing.Size(96, 21);
			this.comboBoxGene.TabIndex = 3;
			this.comboBoxGene.Text = " Gene name";
			this.comboBoxGene.SelectedIndexChanged += new System.EventHandler(this.comboBoxGene_SelectedIndexChanged);
			// 
			// numBegin
			// 
			this.numBegin.Location = new System.Drawing.Point(9, 71);
			this.numBegin.Maximum = new decimal(new int[] {
			10000000,
			0,
			0,
			0});
			this.numBegin.Name = "numBegin";
			this.numBegin.Size = new System.Drawing.Size(70, 20);
			this.numBegin.TabIndex = 5;
			this.numBegin.ValueChanged += new System.EventHandler(this.numBegin_ValueChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(73, 47);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(140, 13);
			this.label2.TabIndex = 4;
			this.label2.Text = "Length of the repression site";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(80, 73);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(16, 13);
			this.label5.TabIndex = 5;
			this.label5.Text = "...";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(180, 73);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(62, 13);
			this.label4.TabIndex = 6;
			this.label4.Text = "Begin...End";
			// 
			// numLength
			// 
			this.numLength.Location = new System.Drawing.Point(9, 45);
			this.numLength.Maximum = new decimal(new int[] {
			1000,
			0,
			0,
			0});
			this.numLength.Name = "numLength";
			this.numLength.Size = new System.Drawing.Size(59, 20);
			this.numLength.TabIndex = 4;
			this.numLength.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numLength.ValueChanged += new System.EventHandler(this.numLength_ValueChanged);
			// 
			// numOffset
			// 
			this.numOffset.Location = new System.Drawing.Point(9, 18);
			this.numOffset.Maximum = new decimal(new int[] {
			10000000,
			0,
			0,
			0});
			this.numOffset.Minimum = new decimal(new int[] {
			200,
			0,
			0,
			-2147483648});
			this.numOffset.Name = "numOffset";
			this.numOffset.Size = new System.Drawing.Size(59, 20);
			this.numOffset.TabIndex = 1;
			this.numOffset.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numOffset.ValueChanged += new System.EventHandler(this.numOffset_ValueChanged);
			// 
			// textComment
			// 
			this.textComment.Location = new System.Drawing.Point(8, 191);
			this.textComment.Multiline = true;
			this.textComment.Name = "textComment";
			this.textComment.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textComment.Size = new System.Drawing.Size(319, 35);
			this.textComment.TabIndex = 11;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Enabled = false;
			this.buttonOK.Location = new System.Drawing.Point(19, 232);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(68, 26);
			this.buttonOK.TabIndex = 12;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(135, 232);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(68, 26);
			this.buttonCancel.TabIndex = 13;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonDelete
			// 
			this.buttonDelete.DialogResult = System.Windows.Forms.DialogResult.None;
			this.buttonDelete.Location = new System.Drawing.Point(245, 232);
			this.buttonDelete.Name = "buttonDelete";
			this.buttonDelete.Size = new System.Drawing.Size(68, 26);
			this.buttonDelete.TabIndex = 14;
			this.buttonDelete.Text = "Delete";
			this.buttonDelete.UseVisualStyleBackColor = true;
			this.buttonDelete.Visible = false;
			this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(5, 170);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(51, 13);
			this.label3.TabIndex = 11;
			this.label3.Text = "Comment";
			// 
			// buttonColor
			// 
			this.buttonColor.Enabled = false;
			this.buttonColor.Location = new System.Drawing.Point(275, 32);
			this.buttonColor.Name = "buttonColor";
			this.buttonColor.Size = new System.Drawing.Size(52, 27);
			this.buttonColor.TabIndex = 7;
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
			this.checkEnabled.Location = new System.Drawing.Point(267, 69);
			this.checkEnabled.Name = "checkEnabled";
			this.checkEnabled.Size = new System.Drawing.Size(65, 17);
			this.checkEnabled.TabIndex = 8;
			this.checkEnabled.Text = "Enabled";
			this.checkEnabled.UseVisualStyleBackColor = true;
			// 
			// checkDisplay
			// 
			this.checkDisplay.AutoSize = true;
			this.checkDisplay.Checked = true;
			this.checkDisplay.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkDisplay.Enabled = false;
			this.checkDisplay.Location = new System.Drawing.Point(267, 92);
			this.checkDisplay.Name = "checkDisplay";
			this.checkDisplay.Size = new System.Drawing.Size(60, 17);
			this.checkDisplay.TabIndex = 9;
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
			this.numLambda.Location = new System.Drawing.Point(91, 142);
			this.numLambda.Maximum = new decimal(new int[] {
			1000,
			0,
			0,
			0});
			this.numLambda.Name = "numLambda";
			this.numLambda.Size = new System.Drawing.Size(55, 20);
			this.numLambda.TabIndex = 10;
			this.numLambda.ValueChanged += new System.EventHandler(this.numLambda_ValueChanged);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(5, 144);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(83, 13);
			this.label6.TabIndex = 10;
			this.label6.Text = "Binding intensity";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(157, 144);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(111, 13);
			this.label7.TabIndex = 15;
			this.label7.Text = "Pass probability - main";
			// 
			// numQM
			// 
			this.numQM.DecimalPlaces = 4;
			this.numQM.Enabled = false;
			this.numQM.Increment = new decimal(new int[] {
			5,
			0,
			0,
			131072});
			this.numQM.Location = new System.Drawing.Point(272, 142);
			this.numQM.Maximum = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.numQM.Name = "numQM";
			this.numQM.Size = new System.Drawing.Size(54, 20);
			this.numQM.TabIndex = 16;
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(157, 170);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(115, 13);
			this.label8.TabIndex = 15;
			this.label8.Text = "Pass probability - comp";
			// 
			// numQC
			// 
			this.numQC.DecimalPlaces = 4;
			this.numQC.Enabled = false;
			this.numQC.Increment = new decimal(new int[] {
			5,
			0,
			0,
			131072});
			this.numQC.Location = new System.Drawing.Point(272, 166);
			this.numQC.Maximum = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.numQC.Name = "numQC";
			this.numQC.Size = new System.Drawing.Size(54, 20);
			this.numQC.TabIndex = 16;
			// 
			// EditRepr
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(334, 268);
			this.Controls.Add(this.numQC);
			this.Controls.Add(this.numQM);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.label6);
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
			this.Controls.Add(this.label1);
			this.Controls.Add(this.textName);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditRepr";
			this.Text = "Repression site";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EditRepr_FormClosing);
			this.groupLocation.ResumeLayout(false);
			this.groupLocation.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numEnd)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numBegin)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numLength)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numOffset)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numLambda)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numQM)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numQC)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		/// <summary>
		/// subrecover is cleared first. If it is set again before the form closes, the FormClosing
		/// handler cancels this OK close and keeps the dialog open.
		/// </summary>
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			int begin, end;
			Global.subrecover = false;
			Repr r = new Repr();
			// If either the shared field filling or the begin/end range check in EditSite returns
			// false, nothing is committed.
			if(!EditSite.Fill(r, this.creation, this.textName, null, this.textComment, this.buttonColor, this.checkEnabled, this.checkDisplay)
				|| !EditSite.Range(this.numBegin, this.numEnd, out begin, out end))
			{
				return;
			}
			// The stored positions come from the outputs of Range, not straight from the numeric
			// controls.
			r.Begin = begin;
			r.End = end;
			r.Lambda = (double)this.numLambda.Value;
			r.Qm = (double)this.numQM.Value;
			r.Qc = (double)this.numQC.Value;
			// creation and index tell Commit whether this is a new site or the agent at index.
			EditSite.Commit(this, r, this.creation, this.index);
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			Global.subrecover = false;
			this.Close();
		}

		/// <summary>
		/// textName is read-only in update mode, and this button is shown only in update mode, so
		/// the name lookup targets the site being edited.
		/// </summary>
		private void buttonDelete_Click(object sender, System.EventArgs e)
		{
			Agent r;
			string message;
			DialogResult dr;
			message = null;
			r = null;
			Global.subrecover = false;
			message = "Are you sure you want to delete the repression site '" + this.textName.Text + "' ?";
			dr = MessageBox.Show(message, "Rivals: Deleting a repression site", MessageBoxButtons.YesNo);
			if(dr == DialogResult.Yes)
			{
				r = Global.task.findAgent(this.textName.Text);
				if(r != null)
				{
					Global.task.removeAgent(r);
				}
				else
				{
					MessageBox.Show("Nothing to delete.", "Rivals: Deleting a repression site");
				}
				// Abort lets the caller tell a deletion apart from OK or Cancel. taskchanged is
				// set even when no agent matched the name.
				DialogResult = DialogResult.Abort;
				this.Close();
				Global.taskchanged = true;
			}
		}

		private void buttonColor_Click(object sender, System.EventArgs e)
		{
			ColorDialog colordialog = null;
			colordialog = new ColorDialog();
			colordialog.AnyColor = true;
			colordialog.Color = this.buttonColor.BackColor;
			colordialog.CustomColors = Global.CustomColors;
			colordialog.ShowDialog(this);
			this.buttonColor.BackColor = colordialog.Color;
			// The custom colours are copied element by element into the existing shared array, so
			// other dialogs using Global.CustomColors see the changes.
			Array.Copy(colordialog.CustomColors, Global.CustomColors, colordialog.CustomColors.Length);
		}

		/// <summary>
		/// While init is raised, a gene choice only takes effect once offset and length are both
		/// nonzero. Once a placement is complete (init false), picking a gene resets every position
		/// field, so offset and length must be entered again for the new gene.
		/// </summary>
		private void comboBoxGene_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(this.init)
			{
				if((this.numOffset.Value == decimal.Zero) || (this.numLength.Value == decimal.Zero))							
				{
					return;						
				}
			}
			else
			{
				this.init = true;
				this.lastoffset = 0;
				this.lastlength = 0;
				this.lastleft = -1;
				this.lastright = -1;
				this.numOffset.Value = decimal.Zero;
				this.numLength.Value = decimal.Zero;
				this.numBegin.Value = decimal.Zero;
				this.numEnd.Value = decimal.Zero;			
				return;
			}
			if(this.comboBoxGene.SelectedIndex == -1)
			{				
				return;
			}

			this.lastoffset = decimal.ToInt32(this.numOffset.Value);
			this.init = false;
			// SetEdges leaves init raised when it cannot place the site, and the selection is then
			// cleared. The call that clears it returns early because of init.
			this.SetEdges();
			if(!this.init)
			{
				this.numLambda.Enabled = true;
				this.numQM.Enabled = true;
				this.numQC.Enabled = true;
			}
			else
			{
				this.comboBoxGene.SelectedIndex = -1;
				return;
			}
		}

		/// <summary>
		/// Offset 0 is never valid: offsets count bases on either side of the gene edge with no
		/// zero. Stepping onto 0 jumps across it, so going down from 1 gives -1 and going up from
		/// -1 gives 1, using lastoffset to tell the direction.
		/// </summary>
		private void numOffset_ValueChanged(object sender, System.EventArgs e)
		{
			if(this.init)
			{
				if((int)this.numOffset.Value == 0)
				{
					// With lastoffset still 0 (nothing entered yet), the value is left at 0 and no
					// jump is made.
					if(this.lastoffset != 0)
					{
						if(this.lastoffset > 0)
						{
							this.numOffset.Value = -1;
						}
						else
						{
							this.numOffset.Value = 1;
						}
					}
					this.lastoffset = decimal.ToInt32(this.numOffset.Value);
				}

				if(((this.comboBoxGene.SelectedIndex == -1) || (this.numLength.Value == 0)))
				{
					return;
				}
			}
			else
			{
				if((int)this.numOffset.Value == 0)
				{
					// init is raised around the jump, so the nested ValueChanged fired by the
					// assignment is not treated as a user edit.
					this.init = true;
					if(this.lastoffset > 0)
					{
						this.numOffset.Value = -1;
					}
					else
					{
						this.numOffset.Value = 1;
					}
					this.init = false;
				}
			}

			this.SetEdges();
			if(!this.init)
			{
				this.numLambda.Enabled = true;
				this.numQM.Enabled = true;
				this.numQC.Enabled = true;
				this.lastoffset = decimal.ToInt32(this.numOffset.Value);
			}
			else
			{
				// SetEdges failed, so the previous offset is restored. The nested event sees init
				// raised.
				this.numOffset.Value = this.lastoffset;
				return;
			}
		}

		/// <summary>
		/// Length 0 is raised to 1. Until gene and offset are set, the length is only remembered in
		/// lastlength.
		/// </summary>
		private void numLength_ValueChanged(object sender, System.EventArgs e)
		{
			if(this.init)
			{
				if(((this.comboBoxGene.SelectedIndex == -1) || ((int)this.numOffset.Value == 0)))
				{
					this.lastlength = decimal.ToInt32(this.numLength.Value);
					return;
				}
			}
			if((int)this.numLength.Value == 0)
			{
				this.init = true;
				this.numLength.Value = 1;
				this.lastlength = 1;
			}

			this.SetEdges();
			if(!this.init)
			{
				this.numLambda.Enabled = true;
				this.numQM.Enabled = true;
				this.numQC.Enabled = true;
				this.lastlength = decimal.ToInt32(this.numLength.Value);
			}
			else
			{
				this.numLength.Value = this.lastlength;
				return;
			}
		}

		/// <summary>
		/// A direct edit of the begin position. The value is clamped, then Position2Offset
		/// recomputes gene, offset and length from it and the current end. The guard drops events
		/// fired by code writes while init is raised, since SetEdges writes lastleft+1.
		/// </summary>
		private void numBegin_ValueChanged(object sender, System.EventArgs e)
		{
			int a, b, limit, max;

			if(this.init && (((int)this.numEnd.Value == 0) || ((int)this.numBegin.Value == this.lastleft+1)))
			{
				return;
			}

			a = decimal.ToInt32(this.numBegin.Value) - 1;
			b = decimal.ToInt32(this.numEnd.Value) - 1;
			limit = Global.task.Sequence.Length;

			// lastleft records only in-range values typed by the user, not values written back
			// while init is raised.
			if(!this.init && (a >= 0) && (a < limit))				
			{
				this.lastleft = a;
			}

			max = decimal.ToInt32(this.numLength.Maximum);
			if(Global.task.Circular == 0)
			{
				// Linear sequence: begin is clamped into the sequence, not past end, and so that
				// the length is no more than numLength.Maximum. For example, with b = 1999 and max
				// 1000, a becomes 1000.
				if(a < 0) {a = 0;}
				else if(a >= limit) {a = limit-1;}
				if(a > b) {a = b;}
				if(b-a+1 > max)
				{
					a = b-max+1;
				}
			}
			else
			{
				if(a <= b)
				{
					if(b-a+1 > max)
					{
						a = b-max+1;
					}
				}
				else
				{
					// Wrapped site: the length is b+limit-a+1. For example, limit 5000, a = 4900
					// and b = 50 give 151. If that is too long, begin is moved to fit, and then
					// brought back into 0..limit-1.
					if(b+limit-a+1 > max)
					{
						a = b+limit-max+1;
					}
				}				
				if(a < 0) {a = a + limit;}
				if(a >= limit) {a = a - limit;}
			}

			// init is raised before the clamped value is written back, so the handler call this
			// may fire does not record it in lastleft.
			this.init = true;
			this.numBegin.Value = a+1;
			// On success Position2Offset clears init and sets the controls. On failure init stays
			// raised and lastoffset and lastlength keep their old values.
			if(this.Position2Offset(a, b))
			{
				this.lastoffset = decimal.ToInt32(this.numOffset.Value);
				this.lastlength = decimal.ToInt32(this.numLength.Value);
			}
		}

		private void numEnd_ValueChanged(object sender, System.EventArgs e)
		{
			int a, b, limit, max;

			if(this.init && (((int)this.numBegin.Value == 0) || ((int)this.numEnd.Value == this.lastright+1)))
			{
				return;
			}

			a = decimal.ToInt32(this.numBegin.Value) - 1;
			b = decimal.ToInt32(this.numEnd.Value) - 1;
			limit = Global.task.Sequence.Length;

			if(!this.init && (b >= 0) && (b < limit))				
			{
				this.lastright = b;
			}

			max = decimal.ToInt32(this.numLength.Maximum);
			if(Global.task.Circular == 0)
			{
				if(b < 0) {b = 0;}
				else if(b >= limit) {b = limit-1;}
				if(a > b) {b = a;}
				if(b-a+1 > max)
				{
					b = a+max-1;
				}
			}
			else
			{
				if(a <= b)
				{
					if(b-a+1 > max)
					{
						b = a+max-1;
					}
				}
				else
				{
					if(b+limit-a+1 > max)
					{
						// This is the wrapped mirror of the begin case. With limit 5000, a = 4900
						// and max 1000, b = 4900-5000+999 = -101, which becomes 4899 after the
						// adjustment below.
						b = a-limit+max-1;
					}
				}				
				if(b < 0) {b = b + limit;}
				if(b >= limit) {b = b - limit;}
			}
			this.init = true;
			this.numEnd.Value = b+1;

			if(this.Position2Offset(a, b))
			{
				this.lastoffset = decimal.ToInt32(this.numOffset.Value);
				this.lastlength = decimal.ToInt32(this.numLength.Value);
			}
		}

		/// <summary>
		/// Sets init first and clears it only after success, so callers read a still-raised init as
		/// a failed placement.
		/// </summary>
		private void SetEdges()
		{
			int circular, seqlength, offset, length;
			int mybegin, myend, thatbegin, thatend;
			string name = null;
			Agent agent = null;

			this.init = true;
			circular = Global.task.Circular;
			seqlength = Global.task.Sequence.Length;
			offset = decimal.ToInt32(this.numOffset.Value);
			length = decimal.ToInt32(this.numLength.Value);
			
			if((length == 0) || (offset == 0) || (this.comboBoxGene.SelectedIndex < 0))
			{				
				return;
			}

			name = this.comboBoxGene.SelectedItem.ToString();
			agent = Global.task.findAgent(name);
			if(agent == null)
			{
				return;
			}

			thatbegin = agent.Begin;
			thatend = agent.End;
			if(thatbegin > thatend)
			{
				// A gene with Begin above End wraps the origin. It is unrolled by adding circular,
				// and is rejected on a linear sequence.
				if(circular != 0) {thatend = thatend + circular;}
				else {return;}
			}

			// Forward strand. Upstream is measured from the gene's Begin and downstream from its
			// End. Offset 1 lands on the gene edge itself and -1 on the base just outside it. For
			// example, Begin 100, offset -10 and length 20 give end 90 and begin 71.
			if(agent.Strand)
			{
				if (this.upstream)
				{
					if(offset > 0) {myend = thatbegin + offset - 1;}
					else {myend = thatbegin + offset;}
					mybegin = myend - length + 1;
				}
				else
				{
					if(offset < 0) {mybegin = thatend + offset + 1;}
					else {mybegin = thatend + offset;}
					myend = mybegin + length - 1;
				}
			}
			else
			{
				// Reverse strand: the roles of Begin and End are swapped and offsets count the
				// other way along the sequence.
				if (this.upstream)
				{
					if(offset > 0) {mybegin = thatend - offset + 1;}
					else {mybegin = thatend - offset;}
					myend = mybegin + length - 1;
				}
				else
				{
					if(offset < 0) {myend = thatbegin - offset - 1;}
					else {myend = thatbegin - offset;}
					mybegin = myend - length + 1;
				}
			}

			// On a linear sequence, a site outside the sequence or with begin past end is
			// rejected. On a circular one it is wrapped by one turn below.
			if((circular == 0) && ((mybegin < 0) || (mybegin >= seqlength) || (myend < 0) || (myend >= seqlength) || (mybegin > myend)))
			{
				return;
			}

			if(mybegin < 0) {mybegin = mybegin + circular;}
			else if(mybegin >= seqlength) {mybegin = mybegin - circular;}
			if(myend < 0) {myend = myend + circular;}
			else if(myend >= seqlength) {myend = myend - circular;}

			// Only changed positions are written. Each write happens with init raised and lastleft
			// or lastright already updated, so the begin and end handlers return at their guards.
			if(mybegin != this.lastleft)
			{
				this.lastleft = mybegin;
				this.numBegin.Value = mybegin+1;
			}

			if(myend != this.lastright)
			{
				this.lastright = myend;
				this.numEnd.Value = myend+1;
			}
			this.init = false;
		}

		/// <summary>
		/// For every gene this computes an upstream candidate (agent1, best value kept in the
		/// reused seqlength) and a downstream candidate (agent2, offset1), and keeps whichever has
		/// the smallest absolute offset. Both start at the sequence length, which acts as the "none
		/// yet" bound.
		/// </summary>
		private bool Position2Offset(int begin, int end)
		{
			int oldoffset;
			int offset, offset1, seqlength, circular;
			Agent agent, agent1, agent2;
			bool returnpoint;
			int count, totalcount;
			int buffer;
			agent1 = null;
			agent2 = null;
			agent = null;

			circular = Global.task.Circular;
			if((begin < 0) || ((begin > end) && (circular == 0)) || (end >= Global.task.Sequence.Length))
			{
				returnpoint = false;
			}
			else
			{
				totalcount = Global.task.NumAgents;
				seqlength = Global.task.Sequence.Length;
				offset1 = Global.task.Sequence.Length;
				// buffer-1 is how far a site may reach into a gene and still count. This matches
				// the positive offset limit that SetLabel allows.
				buffer = Math.Max(Global.config.PEPover, Global.config.NEPover);
				if(buffer > 0)
				{
					buffer = buffer - 1;
				}
				agent1 = null;
				agent2 = null;
		
				for(count=0; count<totalcount; count++)				
				{
					agent = Global.task.getAgent(count);
					if(agent.Type != AgentTypes.TypeGene)
					{
						continue;
					}
					if(agent.Strand)
					{
						if(end <= agent.Begin+buffer) 
						{
							oldoffset = end - agent.Begin;
							// A zero difference means the site ends on the gene's first base,
							// which is offset 1. For example, Begin 100 and end 90 give -10, while
							// end 100 gives 1.
							if(oldoffset >= 0) {oldoffset = oldoffset+1;}
							if(Math.Abs(oldoffset) < Math.Abs(seqlength))
							{
								agent1 = agent;
								seqlength = oldoffset;
							}
						}
						else if((circular != 0) && (end <= agent.Begin+circular+buffer))
						{
							oldoffset = end - agent.Begin - circular;
							if(oldoffset >= 0) {oldoffset = oldoffset+1;}
							if(Math.Abs(oldoffset) < Math.Abs(seqlength))
							{
								agent1 = agent;
								seqlength = oldoffset;
							}
						}
						if(begin >= agent.End-buffer) 
						{
							oldoffset = begin - agent.End;
							if(oldoffset <= 0) {oldoffset = oldoffset-1;}
							if(Math.Abs(oldoffset) < Math.Abs(offset1))
							{
								agent2 = agent;
								offset1 = oldoffset;
							}
						}
						else if((circular != 0) && (begin >= agent.End-circular-buffer))
						{
							oldoffset = begin - agent.End + circular;
							if(oldoffset <= 0) {oldoffset = oldoffset-1;}
							if(Math.Abs(oldoffset) < Math.Abs(offset1))
							{
								agent2 = agent;
								offset1 = oldoffset;
							}
						}					
					}
					else
					{
						if(begin >= agent.End-buffer) 
						{
							oldoffset = agent.End - begin;
							if(oldoffset >= 0) {oldoffset = oldoffset+1;}
							if(Math.Abs(oldoffset) < Math.Abs(seqlength))
							{
								agent1 = agent;
								seqlength = oldoffset;
							}
						}
						else if((circular != 0) && (begin >= agent.End-circular-buffer))
						{
							oldoffset = agent.End-circular-begin;
							if(oldoffset >= 0) {oldoffset = oldoffset+1;}
							if(Math.Abs(oldoffset) < Math.Abs(seqlength))
							{
								agent1 = agent;
								seqlength = oldoffset;
							}
						}
						if(end <= agent.Begin+buffer) 
						{
							oldoffset = agent.Begin - end;
							if(oldoffset <= 0) {oldoffset = oldoffset-1;}
							if(Math.Abs(oldoffset) < Math.Abs(offset1))
							{
								agent2 = agent;
								offset1 = oldoffset;
							}
						}
						else if((circular != 0) && (end <= agent.Begin+circular+buffer))
						{
							oldoffset = agent.Begin+circular-end;
							if(oldoffset <= 0) {oldoffset = oldoffset-1;}
							if(Math.Abs(oldoffset) < Math.Abs(offset1))
							{
								agent2 = agent;
								offset1 = oldoffset;
							}
						}										
					}
				}
				// The length wraps the same way as in the constructor, so begin 990 and end 9 with
				// circular 1000 give 20.
				offset = end - begin + 1;
				if(offset < 0)
				{
					offset = offset + circular;
				}
				
				this.init = true;
				this.lastlength = offset;
				this.numLength.Value = offset;

				if((agent1 != null) && (agent2 != null))
				{
					// On a tie the upstream gene wins.
					if(Math.Abs(seqlength) <= Math.Abs(offset1))
					{
						this.upstream = true;
						this.SetLabel();
						this.comboBoxGene.SelectedItem = agent1.Name;
						this.numOffset.Value = seqlength;
						this.lastoffset = seqlength;
					}
					else
					{
						this.upstream = false;
						this.SetLabel();
						this.comboBoxGene.SelectedItem = agent2.Name;
						this.numOffset.Value = offset1;
						this.lastoffset = offset1;
					}
					this.init = false;
					returnpoint = true;
				}
				else if(agent1 != null)
				{
					this.upstream = true;
					this.SetLabel();
					this.comboBoxGene.SelectedItem = agent1.Name;
					this.numOffset.Value = seqlength;
					this.lastoffset = seqlength;

					this.init = false;
					returnpoint = true;
				}
				else if(agent2 != null)
				{
					this.upstream = false;
					this.SetLabel();
					this.comboBoxGene.SelectedItem = agent2.Name;
					this.numOffset.Value = offset1;
					this.lastoffset = offset1;

					this.init = false;
					returnpoint = true;
				}
				else
				{
					// No gene is in reach. init is left raised from above, so the caller's
					// handlers stay in their guarded mode.
					returnpoint = false;
				}
			}
			return(returnpoint);
		}

		/// <summary>
		/// Upstream offsets run from -10000000 up to buffer, allowing overlap into the gene.
		/// Downstream offsets run from -buffer to 10000000. init is forced up around the limit
		/// changes because they can clamp numOffset and fire its handler, and the caller's init is
		/// then restored.
		/// </summary>
		private void SetLabel()
		{
			int buffer;
			string name;
			bool saveinit;

			if(this.upstream)
			{
				name = "upstream";
			}
			else
			{
				name = "downstream";
			}
			this.labelOffset.Text = name;

			buffer = Math.Max(Global.config.PEPover, Global.config.NEPover);
			saveinit = this.init;
			this.init = true;
			this.numOffset.Maximum = this.upstream ? buffer : 10000000;
			this.numOffset.Minimum = -(this.upstream ? 10000000 : buffer);
			this.init = saveinit;
		}

		/// <summary>
		/// Any change to the name, even clearing it, enables the position, colour and flag
		/// controls.
		/// </summary>
		private void textName_TextChanged(object sender, System.EventArgs e)
		{
			this.groupLocation.Enabled = true;
			this.buttonColor.Enabled = true;
			this.checkEnabled.Enabled = true;
			this.checkDisplay.Enabled = true;
		}

		/// <summary>
		/// OK becomes available once the binding intensity is positive. It is not disabled again
		/// here.
		/// </summary>
		private void numLambda_ValueChanged(object sender, System.EventArgs e)
		{
			if(this.numLambda.Value > decimal.Zero)
			{
				this.buttonOK.Enabled = true;
			}
		}

		private void EditRepr_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// A set subrecover cancels exactly one close, and is cleared so the next close goes
			// ahead.
			if(Global.subrecover)
			{
				Global.subrecover = false;
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Switching direction changes what an offset means. A completed placement (init false) is
		/// therefore wiped and the gene deselected before the toggle.
		/// </summary>
		private void labelOffset_DoubleClick(object sender, System.EventArgs e)
		{
			if(!this.init)
			{
				this.init = true;
				this.lastoffset = 0;
				this.lastlength = 0;
				this.lastleft = -1;
				this.lastright = -1;
				this.numOffset.Value = decimal.Zero;
				this.numLength.Value = decimal.Zero;
				this.numBegin.Value = decimal.Zero;
				this.numEnd.Value = decimal.Zero;
				this.comboBoxGene.SelectedIndex = -1;
			}
			this.upstream = !this.upstream;
			this.SetLabel();
		}

		private void labelOffset_MouseEnter(object sender, System.EventArgs e)
		{
			Font old = this.labelOffset.Font;
			// The underline is a hover cue. A new Font is built from the current one and the
			// previous Font object is disposed.
			this.labelOffset.Font = new Font(old, old.Style | FontStyle.Underline);
			old.Dispose();
		}

		private void labelOffset_MouseLeave(object sender, System.EventArgs e)
		{
			Font old = this.labelOffset.Font;
			this.labelOffset.Font = new Font(old, old.Style & ~FontStyle.Underline);
			old.Dispose();
		}

		/// <summary>
		/// The components container is disposed before the base form, and the base call still runs
		/// if that throws.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					this.DisposeComponents();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				base.Dispose(false);
			}
		}

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox textName;
		private System.Windows.Forms.NumericUpDown numLambda;
		private System.Windows.Forms.TextBox textComment;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonDelete;
		private System.Windows.Forms.Button buttonColor;
		private System.Windows.Forms.CheckBox checkEnabled;
		private System.Windows.Forms.CheckBox checkDisplay;
		private System.Windows.Forms.GroupBox groupLocation;
		private System.Windows.Forms.NumericUpDown numOffset;
		private System.Windows.Forms.NumericUpDown numLength;
		private System.Windows.Forms.ComboBox comboBoxGene;
		private System.Windows.Forms.NumericUpDown numBegin;
		private System.Windows.Forms.NumericUpDown numEnd;
		private System.Windows.Forms.Label labelOffset;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.NumericUpDown numQM;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.NumericUpDown numQC;

		/// <summary>
		/// True for a new site, false when editing the agent at index.
		/// </summary>
		private bool creation;
		private int index;
		/// <summary>
		/// lastoffset, lastlength, lastleft and lastright are the last accepted values used to
		/// revert rejected edits. lastleft and lastright are 0-based, with -1 meaning unset.
		/// </summary>
		private int lastoffset;
		private int lastlength;
		private int lastleft;
		private int lastright;
		/// <summary>
		/// Raised while code is writing controls or no valid placement exists. Most ValueChanged
		/// handlers test it to decide whether to act.
		/// </summary>
		private bool init;
		/// <summary>
		/// Selects whether numOffset is measured upstream or downstream of the gene. It drives
		/// SetEdges, Position2Offset and the label text.
		/// </summary>
		private bool upstream;
		private System.ComponentModel.Container components;
	}
}
