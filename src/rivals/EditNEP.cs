/*
 * Creates a NEP promoter agent in Global.task, or edits one. The transcription start is held two
 * ways at once: as an absolute 1-based position in textTrPoint, and as a signed offset from a gene
 * in comboBoxGene and numTrPoint. Position2Offset and Offset2Position convert between the two. The
 * init flag makes several handlers return early while code, not the user, is setting controls.
 * Choosing an Rpo loads its default window, binding and rate from Global.config, and the window
 * bounds are then tracked in oldleft and oldright. OK validates through EditSite helpers and
 * commits a fresh NepAgent, and Delete removes the agent by name.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace rivals
{
	public partial class EditNEP : System.Windows.Forms.Form
	{
		/// <summary>
		/// Opens an existing agent for editing. Every return sets back first, so the finally block
		/// disposes the form only when an exception escapes the try block.
		/// </summary>
		public EditNEP(int index)
		{
			NepAgent pprom;
			int start, stop, center;
			int i, size, parts;
			Agent agent;
			bool back = false;
			// Lower bound for numTrPoint, since upstream offsets are negative.
			int maxTrDist = 10000000;

			try
			{
				InitializeComponent();

				// Declare is under control
				init = true;

				agent = Global.task.getAgent(index);
				pprom = agent as NepAgent;
				// The as cast gives null for agents that are not NepAgent, and those fall through
				// to the invalid promoter message.
				if (pprom != null && (pprom.Type == AgentTypes.TypeNEP))
				{
					// Fill the dialog
					textName.Text = pprom.Name;
					textName.Enabled = false;
					groupStrand.Enabled = true;
					radioMainStrand.Checked = pprom.Strand;
					radioCompStrand.Checked = !pprom.Strand;
					groupLocation.Enabled = true;
					comboBoxGene.Items.Clear();
					size = Global.task.NumAgents;
					// Only genes on the promoter's own strand are listed, because Position2Offset
					// only measures offsets against genes on the given strand.
					for (i = 0; i < size; i++)
					{
						agent = Global.task.getAgent(i);
						if (agent.Type == AgentTypes.TypeGene &&
							agent.Strand == pprom.Strand)
						{
							comboBoxGene.Items.Add(agent.Name);
						}
					}
					if (comboBoxGene.Items.Count == 0)
					{
						MessageBox.Show("You must add at least one gene on this strand.",
							"Rivals: Data entry error");
						back = true;
						return;
					}
					comboBoxRpo.Enabled = true;
					comboBoxRpo.Items.Clear();
					parts = Global.config.RpoCount;
					for (i = 0; i < parts; i++)
					{
						if (Global.config.get_NEPRpo(i))
						{
							comboBoxRpo.Items.Add(Global.config.get_Rpo(i));
						}
					}

					if (comboBoxRpo.Items.Count == 0)
					{
						MessageBox.Show("You must enable at least one Rpo type.",
							"Rivals: Data entry error");
						back = true;
						return;
					}
					// The range must be set before Position2Offset writes the computed offset into
					// numTrPoint.Value, because NumericUpDown throws when Value lies outside
					// Minimum..Maximum.
					numTrPoint.Maximum = Global.config.NEPover;
					numTrPoint.Minimum = -maxTrDist;
					// On success this selects the nearest gene and sets the offset, and it leaves
					// init false on the way out.
					if (!Position2Offset(pprom.Tcenter, pprom.Strand))
					{
						MessageBox.Show("Invalid start of transcription.",
							"Rivals: Data entry error");
						back = true;
						return;
					}

					// Fill the dialog
					init = true;
					// Remembers the current offset so numTrPoint_ValueChanged knows which way to
					// step over zero.
					oldoffset = Decimal.ToInt32(numTrPoint.Value);
					textTrPoint.Text = String.Format("{0}", pprom.Tcenter + 1);
					buttonColor.Enabled = true;
					buttonColor.BackColor = Color.FromArgb(pprom.Color);
					checkEnabled.Enabled = true;
					checkEnabled.Checked = pprom.Enabled;
					checkDisplay.Enabled = true;
					checkDisplay.Checked = pprom.Display;
					numLambda.Enabled = true;
					numLambda.Value = (decimal)pprom.Lambda;
					numRate.Enabled = true;
					numRate.Value = (decimal)pprom.Rate;
					numLeft.Enabled = true;
					numRight.Enabled = true;
					// Set while init is true, so comboBoxRpo_SelectedIndexChanged returns early
					// and does not overwrite the stored window, lambda and rate with config
					// defaults.
					comboBoxRpo.SelectedItem = Global.config.get_Rpo(pprom.Polym);

					size = Global.task.Circular;
					start = pprom.Begin;
					stop = pprom.End;
					center = pprom.Tcenter;
					// On a circular sequence a promoter that spans the origin has Begin > End.
					// Unwrapping it gives a contiguous range: size 1000, Begin 990, End 9 gives
					// stop 1009.
					if (size != 0 && start > stop)
					{
						stop += size;
					}
					center = EditSite.NearestTurn(center, start, size);
					// Window bounds are measured from the transcription start with no zero. A
					// non-negative difference is shifted up by one. On the main strand, start 95,
					// stop 130 and center 100 give left -5 and right 31.
					if (pprom.Strand)
					{
						oldleft = (start - center);
						if (oldleft >= 0)
						{
							oldleft += 1;
						}
						oldright = (stop - center + 1);
						if (oldright <= 0)
						{
							oldright -= 1;
						}
					}
					else
					{
						// On the complementary strand the direction is mirrored. Center 100, start
						// 70 and stop 105 give left 100-105 = -5 and right 100-70+1 = 31.
						oldleft = (center - stop);
						if (oldleft >= 0)
						{
							oldleft += 1;
						}
						oldright = (center - start + 1);
						if (oldright <= 0)
						{
							oldright -= 1;
						}
					}
					numLeft.Value = oldleft;
					numRight.Value = oldright;
					// Number of positions covered, both ends included.
					numRpoLength.Value = stop - start + 1;
					textComment.Text = pprom.Comment;
					buttonOK.Enabled = true;
					buttonDelete.Visible = true;
					creation = false;
					this.index = index;
					// Editing is finished, so the handlers respond to the user again.
					init = false;

					back = true;
					return;
				}

				// Invalid promoter
				MessageBox.Show("EditNEP error - invalid promoter");
				back = true;
			}
			finally
			{
				if (!back)
				{
					base.Dispose(true);
				}
			}
		}

		/// <summary>
		/// Prepares an empty dialog for a new promoter. The designer preselects the main strand, so
		/// only main-strand genes are listed.
		/// </summary>
		public EditNEP()
		{
			int i, j, size;
			Agent agent;
			bool back = false;
			int maxTrDist = 10000000;

			try
			{
				// Set all properties
				InitializeComponent();
				init = true;
				oldoffset = 0;
				oldleft = 0;
				oldright = 0;
				// Zero with an empty text is the state the gene and offset handlers treat as
				// "nothing entered yet" and ignore while init is true.
				numTrPoint.Value = Decimal.Zero;
				numTrPoint.Maximum = Global.config.NEPover;
				numTrPoint.Minimum = -maxTrDist;
				comboBoxGene.Items.Clear();
				size = Global.task.NumAgents;
				for (j = 0; j < size; j++)
				{
					agent = Global.task.getAgent(j);
					if (agent.Type == AgentTypes.TypeGene &&
						agent.Strand)
					{
						comboBoxGene.Items.Add(agent.Name);
					}
				}

				if (comboBoxGene.Items.Count == 0)
				{
					MessageBox.Show("You must add at least one gene on this strand.",
						"Rivals: Data entry error");
					back = true;
					return;
				}
				comboBoxRpo.Items.Clear();
				size = Global.config.RpoCount;
				for (i = 0; i < size; i++)
				{
					if (Global.config.get_NEPRpo(i))
					{
						comboBoxRpo.Items.Add(Global.config.get_Rpo(i));
					}
				}
				if (comboBoxRpo.Items.Count == 0)
				{
					MessageBox.Show("You must enable at least one Rpo type.",
						"Rivals: Data entry error");
					back = true;
					return;
				}
				comboBoxGene.SelectedIndex = -1;
				numLambda.Value = Decimal.Zero;
				// Default color for the main strand, the same value radioMainStrand_CheckedChanged
				// uses.
				buttonColor.BackColor = Color.FromArgb(unchecked((int)0xffe00000));
				creation = true;
				// -1 marks that no existing agent is being replaced.
				index = -1;

				back = true;
			}
			finally
			{
				if (!back)
				{
					base.Dispose(true);
				}
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					if (components != null)
					{
						components.Dispose();
					}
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
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TextBox textName;
		private System.Windows.Forms.RadioButton radioMainStrand;
		private System.Windows.Forms.RadioButton radioCompStrand;
		private System.Windows.Forms.GroupBox groupStrand;
		private System.Windows.Forms.GroupBox groupLocation;
		private System.Windows.Forms.TextBox textTrPoint;
		private System.Windows.Forms.TextBox textComment;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonDelete;
		private System.Windows.Forms.Button buttonColor;
		private System.Windows.Forms.CheckBox checkEnabled;
		private System.Windows.Forms.CheckBox checkDisplay;
		private System.Windows.Forms.NumericUpDown numTrPoint;
		private System.Windows.Forms.ComboBox comboBoxGene;
		private System.Windows.Forms.ComboBox comboBoxRpo;
		private System.Windows.Forms.NumericUpDown numLambda;
		private System.Windows.Forms.NumericUpDown numLeft;
		private System.Windows.Forms.NumericUpDown numRight;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.NumericUpDown numRate;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.NumericUpDown numRpoLength;

		/// <summary>
		/// True when adding a new agent. Passed to EditSite.Fill and EditSite.Commit.
		/// </summary>
		private bool creation;
		/// <summary>
		/// Task index of the agent being edited, or -1 when creating.
		/// </summary>
		private int index;
		/// <summary>
		/// Last offset accepted in numTrPoint, used to decide which way to skip over zero.
		/// </summary>
		private int oldoffset;
		/// <summary>
		/// Last accepted window bounds, relative to the transcription start.
		/// </summary>
		private int oldleft, oldright;
		/// <summary>
		/// While true, handlers triggered by code setting controls return early or skip their work.
		/// </summary>
		private bool init;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.textName = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.radioMainStrand = new System.Windows.Forms.RadioButton();
			this.radioCompStrand = new System.Windows.Forms.RadioButton();
			this.groupStrand = new System.Windows.Forms.GroupBox();
			this.groupLocation = new System.Windows.Forms.GroupBox();
			this.comboBoxGene = new System.Windows.Forms.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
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
			this.comboBoxRpo = new System.Windows.Forms.ComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.numLambda = new System.Windows.Forms.NumericUpDown();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.numLeft = new System.Windows.Forms.NumericUpDown();
			this.numRight = new System.Windows.Forms.NumericUpDown();
			this.label8 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.numRate = new System.Windows.Forms.NumericUpDown();
			this.label12 = new System.Windows.Forms.Label();
			this.numRpoLength = new System.Windows.Forms.NumericUpDown();
			this.groupStrand.SuspendLayout();
			this.groupLocation.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numTrPoint)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numLambda)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numLeft)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numRight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numRate)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numRpoLength)).BeginInit();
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
			this.label1.Size = new System.Drawing.Size(58, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "NEP name";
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
			this.groupLocation.Controls.Add(this.label4);
			this.groupLocation.Controls.Add(this.numTrPoint);
			this.groupLocation.Controls.Add(this.label2);
			this.groupLocation.Controls.Add(this.textTrPoint);
			this.groupLocation.Enabled = false;
			this.groupLocation.Location = new System.Drawing.Point(8, 87);
			this.groupLocation.Name = "groupLocation";
			this.groupLocation.Size = new System.Drawing.Size(218, 76);
			this.groupLocation.TabIndex = 4;
			this.groupLocation.TabStop = false;
			this.groupLocation.Text = "Start of transcription";
			// 
			// comboBoxGene
			// 
			this.comboBoxGene.FormattingEnabled = true;
			this.comboBoxGene.Location = new System.Drawing.Point(121, 45);
			this.comboBoxGene.MaxDropDownItems = 20;
			this.comboBoxGene.Name = "comboBoxGene";
			this.comboBoxGene.Size = new System.Drawing.Size(90, 21);
			this.comboBoxGene.TabIndex = 5;
			this.comboBoxGene.Text = " Gene name";
			this.comboBoxGene.SelectedIndexChanged += new System.EventHandler(this.comboBoxGene_SelectedIndexChanged);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(69, 48);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(50, 13);
			this.label4.TabIndex = 5;
			this.label4.Text = "upstream";
			// 
			// numTrPoint
			// 
			this.numTrPoint.Location = new System.Drawing.Point(8, 46);
			this.numTrPoint.Maximum = new decimal(new int[] { 200, 0, 0, 0 });
			this.numTrPoint.Minimum = new decimal(new int[] { 10000000, 0, 0, int.MinValue });
			this.numTrPoint.Name = "numTrPoint";
			this.numTrPoint.Size = new System.Drawing.Size(58, 20);
			this.numTrPoint.TabIndex = 6;
			this.numTrPoint.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numTrPoint.Value = new decimal(new int[] { 1, 0, 0, int.MinValue });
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
			this.textComment.Location = new System.Drawing.Point(8, 246);
			this.textComment.Multiline = true;
			this.textComment.Name = "textComment";
			this.textComment.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textComment.Size = new System.Drawing.Size(289, 35);
			this.textComment.TabIndex = 15;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Enabled = false;
			this.buttonOK.Location = new System.Drawing.Point(8, 296);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(68, 26);
			this.buttonOK.TabIndex = 16;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(118, 296);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(68, 26);
			this.buttonCancel.TabIndex = 17;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonDelete
			// 
			this.buttonDelete.DialogResult = System.Windows.Forms.DialogResult.None;
			this.buttonDelete.Location = new System.Drawing.Point(229, 296);
			this.buttonDelete.Name = "buttonDelete";
			this.buttonDelete.Size = new System.Drawing.Size(68, 26);
			this.buttonDelete.TabIndex = 18;
			this.buttonDelete.Text = "Delete";
			this.buttonDelete.UseVisualStyleBackColor = true;
			this.buttonDelete.Visible = false;
			this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(5, 229);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(51, 13);
			this.label3.TabIndex = 15;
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
			this.checkEnabled.Location = new System.Drawing.Point(232, 96);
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
			this.checkDisplay.Location = new System.Drawing.Point(232, 119);
			this.checkDisplay.Name = "checkDisplay";
			this.checkDisplay.Size = new System.Drawing.Size(60, 17);
			this.checkDisplay.TabIndex = 8;
			this.checkDisplay.Text = "Display";
			this.checkDisplay.UseVisualStyleBackColor = true;
			// 
			// comboBoxRpo
			// 
			this.comboBoxRpo.Enabled = false;
			this.comboBoxRpo.FormattingEnabled = true;
			this.comboBoxRpo.Location = new System.Drawing.Point(38, 170);
			this.comboBoxRpo.Name = "comboBoxRpo";
			this.comboBoxRpo.Size = new System.Drawing.Size(70, 21);
			this.comboBoxRpo.TabIndex = 9;
			this.comboBoxRpo.SelectedIndexChanged += new System.EventHandler(this.comboBoxRpo_SelectedIndexChanged);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(5, 172);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(27, 13);
			this.label5.TabIndex = 9;
			this.label5.Text = "Rpo";
			// 
			// numLambda
			// 
			this.numLambda.DecimalPlaces = 4;
			this.numLambda.Enabled = false;
			this.numLambda.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
			this.numLambda.Location = new System.Drawing.Point(52, 199);
			this.numLambda.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
			this.numLambda.Name = "numLambda";
			this.numLambda.Size = new System.Drawing.Size(64, 20);
			this.numLambda.TabIndex = 12;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(5, 202);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(42, 13);
			this.label6.TabIndex = 12;
			this.label6.Text = "Binding";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(122, 201);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(48, 13);
			this.label7.TabIndex = 13;
			this.label7.Text = "Location";
			// 
			// numLeft
			// 
			this.numLeft.Enabled = false;
			this.numLeft.Location = new System.Drawing.Point(176, 199);
			this.numLeft.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
			this.numLeft.Minimum = new decimal(new int[] { 1000, 0, 0, int.MinValue });
			this.numLeft.Name = "numLeft";
			this.numLeft.Size = new System.Drawing.Size(50, 20);
			this.numLeft.TabIndex = 13;
			this.numLeft.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numLeft.ValueChanged += new System.EventHandler(this.numLeft_ValueChanged);
			// 
			// numRight
			// 
			this.numRight.Enabled = false;
			this.numRight.Location = new System.Drawing.Point(247, 199);
			this.numRight.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
			this.numRight.Minimum = new decimal(new int[] { 1000, 0, 0, int.MinValue });
			this.numRight.Name = "numRight";
			this.numRight.Size = new System.Drawing.Size(50, 20);
			this.numRight.TabIndex = 14;
			this.numRight.ValueChanged += new System.EventHandler(this.numRight_ValueChanged);
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(229, 201);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(16, 13);
			this.label8.TabIndex = 14;
			this.label8.Text = "...";
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(210, 173);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(30, 13);
			this.label11.TabIndex = 11;
			this.label11.Text = "Rate";
			// 
			// numRate
			// 
			this.numRate.DecimalPlaces = 1;
			this.numRate.Enabled = false;
			this.numRate.Location = new System.Drawing.Point(242, 171);
			this.numRate.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
			this.numRate.Name = "numRate";
			this.numRate.Size = new System.Drawing.Size(55, 20);
			this.numRate.TabIndex = 11;
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(113, 173);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(40, 13);
			this.label12.TabIndex = 10;
			this.label12.Text = "Length";
			// 
			// numRpoLength
			// 
			this.numRpoLength.Enabled = false;
			this.numRpoLength.Location = new System.Drawing.Point(154, 171);
			this.numRpoLength.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
			this.numRpoLength.Name = "numRpoLength";
			this.numRpoLength.ReadOnly = true;
			this.numRpoLength.Size = new System.Drawing.Size(50, 20);
			this.numRpoLength.TabIndex = 10;
			// 
			// EditNEP
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(304, 333);
			this.Controls.Add(this.numRpoLength);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.numRight);
			this.Controls.Add(this.numLeft);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.numRate);
			this.Controls.Add(this.numLambda);
			this.Controls.Add(this.label11);
			this.Controls.Add(this.label12);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.comboBoxRpo);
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
			this.Name = "EditNEP";
			this.Text = "NEP promoter";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EditNEP_FormClosing);
			this.groupStrand.ResumeLayout(false);
			this.groupStrand.PerformLayout();
			this.groupLocation.ResumeLayout(false);
			this.groupLocation.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numTrPoint)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numLambda)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numLeft)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numRight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numRate)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numRpoLength)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// Clears Global.subrecover first, because the OK button's DialogResult closes the form and
		/// EditNEP_FormClosing cancels that close only if the flag is set again by then. Each
		/// failed check returns without committing.
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			Global.subrecover = false;
			NepAgent agent = new NepAgent();
			if (!EditSite.Fill(agent, creation, textName, radioMainStrand, textComment, buttonColor, checkEnabled, checkDisplay))
			{
				return;
			}
			if (comboBoxRpo.SelectedIndex < 0)
			{
				EditSite.Fault("You must choose the Rpo type.");
				return;
			}
			if (!EditSite.Site(agent, textTrPoint, numLeft, numRight, numLambda, numRate))
			{
				return;
			}
			// The index of the chosen name among the Rpo types
			agent.Polym = 0;
			// Case-insensitive search for the chosen name. If nothing matches, Polym ends at
			// RpoCount.
			while (agent.Polym < Global.config.RpoCount &&
				String.Compare(comboBoxRpo.SelectedItem.ToString(), Global.config.get_Rpo(agent.Polym), true) != 0)
			{
				agent.Polym++;
			}
			EditSite.Commit(this, agent, creation, index);
		}

		private void textTrPoint_Validating(object sender, CancelEventArgs e)
		{
			// EditSite.TypedStart checks the typed position and maps it to a gene and offset on
			// the currently chosen strand.
			EditSite.TypedStart(textTrPoint, e, pos => Position2Offset(pos, radioMainStrand.Checked));
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			Global.subrecover = false;
			Close();
		}

		/// <summary>
		/// Looks the agent up by the name shown in textName. Abort and taskchanged are set even
		/// when nothing was found.
		/// </summary>
		private void buttonDelete_Click(object sender, EventArgs e)
		{
			Agent pagent;
			String s;
			System.Windows.Forms.DialogResult res;

			Global.subrecover = false;
			s = "Are you sure you want to delete the NEP '" +
				textName.Text + "' ?";
			res = MessageBox.Show(s, "Rivals: Deleting a promoter",
				MessageBoxButtons.YesNo);
			if (res == System.Windows.Forms.DialogResult.Yes)
			{
				pagent = Global.task.findAgent(textName.Text);
				if (pagent != null)
				{
					Global.task.removeAgent(pagent);
				}
				else
				{
					MessageBox.Show("Nothing to delete.",
						"Rivals: Deleting a promoter");
				}
				DialogResult = DialogResult.Abort;
				Close();
				Global.taskchanged = true;
			}
		}

		/// <summary>
		/// Switching strand resets the color to that strand's default, clears the location and
		/// relists genes for the new strand.
		/// </summary>
		private void radioMainStrand_CheckedChanged(
			object sender, EventArgs e)
		{
			int i, size;
			Agent agent;
			bool saveinit;

			if (radioMainStrand.Checked)
			{
				buttonColor.BackColor = Color.FromArgb(unchecked((int)0xffe00000));
			}
			else
			{
				buttonColor.BackColor = Color.FromArgb(-0xFFFF20);
			}
			// The previous init value is restored rather than cleared, because the edit
			// constructor fires this handler with init already true when it sets Checked.
			saveinit = init;
			init = true;
			oldoffset = 0;
			textTrPoint.Clear();
			numTrPoint.Value = Decimal.Zero;
			comboBoxGene.SelectedIndex = -1;
			init = saveinit;

			comboBoxGene.Items.Clear();
			size = Global.task.NumAgents;
			for (i = 0; i < size; i++)
			{
				agent = Global.task.getAgent(i);
				if (agent.Type == AgentTypes.TypeGene &&
					agent.Strand == radioMainStrand.Checked)
				{
					comboBoxGene.Items.Add(agent.Name);
				}
			}

			if (comboBoxGene.Items.Count == 0)
			{
				MessageBox.Show("Please add at least one gene on this strand.",
					"Rivals: Data entry error");
			}
		}

		/// <summary>
		/// Custom colors are copied back to Global.CustomColors so they carry over to later color
		/// dialogs.
		/// </summary>
		private void buttonColor_Click(object sender, EventArgs e)
		{
			ColorDialog dlg = new ColorDialog();
			Color oldcolor;

			dlg.AnyColor = true;
			oldcolor = buttonColor.BackColor;
			dlg.Color = oldcolor;
			dlg.CustomColors = Global.CustomColors;
			dlg.ShowDialog(this);
			buttonColor.BackColor = dlg.Color;
			Array.Copy(
				dlg.CustomColors,
				Global.CustomColors, dlg.CustomColors.Length);
		}

		private void comboBoxGene_SelectedIndexChanged(object sender, EventArgs e)
		{
			int pos;
			decimal point;

			// While init is true and no location has been entered, a selection made by code is
			// ignored.
			if (init && numTrPoint.Value == Decimal.Zero &&
				textTrPoint.Text.Trim().Length == 0)
			{
				return; // from creation
			}

			if (comboBoxGene.SelectedIndex == -1)
			{
				return;
			}
			init = true;
			// Recomputes the absolute position from the newly chosen gene and the existing offset.
			// Positions outside the sequence leave the text unchanged.
			pos = Offset2Position();
			if (pos < 0 || pos >= Global.task.Sequence.Length)
			{
				init = false;
				return;
			}
			// Shown 1-based.
			textTrPoint.Text = String.Format("{0}", pos + 1);
			comboBoxRpo.Enabled = true;
			point = numTrPoint.Value;
			oldoffset = Decimal.ToInt32(point);
			numLambda.Enabled = true;
			init = false;
		}

		private void numTrPoint_ValueChanged(object sender, EventArgs e)
		{
			int pos;
			decimal point;

			// Ignores values that code sets while the location is still empty, or when init is
			// true and the value is zero.
			if (init && (numTrPoint.Value == Decimal.Zero ||
				(comboBoxGene.SelectedIndex == -1 && textTrPoint.Text.Trim().Length == 0)))
			{
				return; // from creation
			}

			// Zero is not a valid offset, so stepping onto it jumps past: from -1 the up arrow
			// gives 0, which becomes 1, and from 1 the down arrow gives -1.
			if (numTrPoint.Value == Decimal.Zero)
			{
				if (oldoffset == 0)
				{
					return;
				}
				init = true;
				numTrPoint.Value = oldoffset < 0 ? 1 : -1;
				init = false;
			}
			// Out-of-range positions leave both the text and oldoffset unchanged.
			pos = Offset2Position();
			if (pos < 0 || pos >= Global.task.Sequence.Length)
			{
				return;
			}
			textTrPoint.Text = String.Format("{0}", pos + 1);
			point = numTrPoint.Value;
			oldoffset = (int)point;
			comboBoxRpo.Enabled = true;
			init = false;
		}

		/// <summary>
		/// Loads the defaults for the chosen Rpo: window bounds, binding lambda and rate.
		/// </summary>
		private void comboBoxRpo_SelectedIndexChanged(
			object sender, EventArgs e)
		{
			int i, size;
			String s;

			if (init)
			{
				return;
			}
			s = comboBoxRpo.SelectedItem.ToString();
			size = Global.config.RpoCount;
			for (i = 0; i < size; i++)
			{
				if (String.Compare(s, Global.config.get_Rpo(i), true) == 0)
				{
					break;
				}
			}
			if (i >= size)
			{
				MessageBox.Show("Invalid Rpo type selected", "Rivals: Rpo type selection for the NEP");
				return;
			}
			oldleft = Global.config.get_LeftRpo(i);
			oldright = Global.config.get_RightRpo(i);
			// Length is right minus left, plus one when both bounds have the same sign, because
			// zero is skipped. So -35..10 gives 45, 1..10 gives 10, and -5..-1 gives 5.
			numRpoLength.Value = oldright - oldleft;
			if ((oldleft < 0 && oldright < 0) || (oldleft >= 0 && oldright >= 0))
			{
				numRpoLength.Value++;
			}
			numLambda.Enabled = true;

			numLambda.Value = (decimal)Global.config.get_BindRpo(i);
			numLeft.Enabled = true;
			numLeft.Value = oldleft;
			numRight.Enabled = true;
			numRight.Value = oldright;
			numRate.Enabled = true;
			numRate.Value = (decimal)Global.config[i];
			buttonOK.Enabled = true;
		}

		/// <summary>
		/// Finds the gene on the given strand whose start is nearest to pos. For the main strand
		/// the start is Begin, and for the complementary strand it is End. Only positions no more
		/// than NEPover downstream count. The winner is written into the gene combo and numTrPoint,
		/// and false is returned when pos is out of range or no gene qualifies.
		/// </summary>
		private bool Position2Offset(int pos, bool strand)
		{
			int ofs, circ, i, sl, size, lnover, rnover,
				nover, offset;
			bool back;
			Agent agent, chosenagent;
			decimal offdisp;

			chosenagent = null;
			circ = Global.task.Circular;
			if (pos < 0 || pos >= Global.task.Sequence.Length)
			{
				back = false;
			}
			else
			{
				size = Global.task.NumAgents;
				// sl starts at the sequence length as the "no match yet" distance and then holds
				// the best offset. On a tie the first gene wins, since the comparison is strict.
				sl = Global.task.Sequence.Length;
				ofs = Global.config.NEPover;
				chosenagent = null;
				for (i = 0; i < size; i++)
				{
					agent = Global.task.getAgent(i);
					if (agent.Type != AgentTypes.TypeGene ||
						agent.Strand != strand)
					{
						continue;
					}
					if (agent.Strand)
					{
						// Positive offsets are 1-based, so a non-negative NEPover allows offsets
						// up to NEPover, which is at most NEPover-1 positions past the start.
						if (ofs < 0)
						{
							nover = ofs;
						}
						else
						{
							nover = ofs - 1;
						}
						if (pos <= (agent.Begin + nover))
						{
							offset = pos - agent.Begin;
							if (offset >= 0)
							{
								offset++;
							}
							if (Math.Abs(offset) < Math.Abs(sl))
							{
								chosenagent = agent;
								sl = offset;
							}
						}
						else if (circ != 0)
						{
							// On a circular sequence the gene is tried again one turn later, so a
							// position before the origin can be upstream of a gene just after it.
							// With circ 1000, Begin 10, NEPover 200 and pos 990, the offset is
							// 990-1010 = -20.
							if (ofs < 0)
							{
								rnover = ofs;
							}
							else
							{
								rnover = ofs - 1;
							}
							if (pos <= (agent.Begin + circ + rnover))
							{
								offset = pos - (agent.Begin + circ);
								if (offset >= 0)
								{
									offset++;
								}
								if (Math.Abs(offset) < Math.Abs(sl))
								{
									chosenagent = agent;
									sl = offset;
								}
							}
						}
					}
					else
					{
						if (ofs < 0)
						{
							lnover = ofs;
						}
						else
						{
							lnover = ofs - 1;
						}
						// On the complementary strand upstream means higher positions: End 500
						// with pos 520 gives -20, and pos 500 gives 1.
						if (pos >= agent.End - lnover)
						{
							offset = agent.End - pos;
							if (offset >= 0)
							{
								offset += 1;
							}
							if (Math.Abs(offset) < Math.Abs(sl))
							{
								chosenagent = agent;
								sl = offset;
							}
						}
						else if (circ != 0)
						{
							if (ofs < 0)
							{
								rnover = ofs;
							}
							else
							{
								rnover = ofs - 1;
							}
							if (pos >= agent.End - circ - rnover)
							{
								offset = agent.End - circ - pos;
								if (offset >= 0)
								{
									offset += 1;
								}
								if (Math.Abs(offset) < Math.Abs(sl))
								{
									chosenagent = agent;
									sl = offset;
								}
							}
						}
					}
				}
				if (chosenagent != null)
				{
					init = true;
					comboBoxGene.SelectedItem = (object)chosenagent.Name;
					offdisp = sl;
					numTrPoint.Value = offdisp;
					init = false;
					back = true;
				}
				else
				{
					back = false;
				}
			}
			return back;
		}

		/// <summary>
		/// Inverse of Position2Offset, using the selected gene and numTrPoint. It returns -1 when
		/// no gene is selected, the gene is not found, the offset is zero, or a linear sequence is
		/// overrun.
		/// </summary>
		private int Offset2Position()
		{
			int pos, offset, circ;
			Agent agent;
			String genename;

			if (comboBoxGene.SelectedIndex < 0)
			{
				return -1;
			}
			genename = comboBoxGene.SelectedItem.ToString();
			agent = Global.task.findAgent(genename);
			if (agent == null)
			{
				return -1;
			}
			offset = Decimal.ToInt32(numTrPoint.Value);
			if (offset == 0)
			{
				return -1;  // 0 stop
			}
			else if (agent.Strand)
			{
				// Offset 1 is the gene start itself, so positive offsets lose one and negative
				// ones are used as they are. Begin 100 gives 100 for offset 1 and 95 for offset
				// -5.
				pos = agent.Begin + (offset > 0 ? offset - 1 : offset);
			}
			else
			{
				pos = agent.End - (offset > 0 ? offset - 1 : offset);
			}
			circ = Global.task.Circular;
			if (circ == 0)
			{
				if (pos < 0 || pos >= Global.task.Sequence.Length)
				{
					return -1;  // -1 stop
				}
			}
			// On a circular sequence the position is wrapped by at most one turn.
			if (pos < 0)
			{
				pos += circ;
			}
			else if (pos >= circ)
			{
				pos -= circ;
			}
			return pos;
		}

		/// <summary>
		/// Typing a name enables the remaining inputs. In edit mode the name box is disabled.
		/// </summary>
		private void textName_TextChanged(object sender, EventArgs e)
		{
			groupStrand.Enabled = true;
			groupLocation.Enabled = true;
			buttonColor.Enabled = true;
			checkEnabled.Enabled = true;
			checkDisplay.Enabled = true;
		}

		/// <summary>
		/// Zero is skipped as in numTrPoint. A left bound above the right one is reverted to
		/// oldleft. Otherwise the length is recomputed by the same same-sign rule as
		/// comboBoxRpo_SelectedIndexChanged.
		/// </summary>
		private void numLeft_ValueChanged(
			object sender, EventArgs e)
		{
			decimal point;

			if (init)
			{
				return;
			}
			if (numLeft.Value == Decimal.Zero)
			{
				numLeft.Value = oldleft < 0 ? 1 : -1;
			}
			point = numRight.Value;
			if (numLeft.Value > point)
			{
				point = oldleft;
				numLeft.Value = point;
				return;
			}
			point = numLeft.Value;
			oldleft = Decimal.ToInt32(point);
			point = oldright - oldleft;
			numRpoLength.Value = point;
			if ((oldleft < 0 && oldright < 0) || (oldleft >= 0 && oldright >= 0))
			{
				numRpoLength.Value++;
			}
		}

		/// <summary>
		/// Mirror of numLeft_ValueChanged: a right bound below the left one is reverted to
		/// oldright.
		/// </summary>
		private void numRight_ValueChanged(
			object sender, EventArgs e)
		{
			decimal point;

			if (init)
			{
				return;
			}
			if (numRight.Value == Decimal.Zero)
			{
				numRight.Value = oldright < 0 ? 1 : -1;
			}
			point = numRight.Value;
			if (numLeft.Value > point)
			{
				point = oldright;
				numRight.Value = point;
				return;
			}
			point = numRight.Value;
			oldright = Decimal.ToInt32(point);
			point = oldright - oldleft;
			numRpoLength.Value = point;
			if ((oldleft < 0 && oldright < 0) || (oldleft >= 0 && oldright >= 0))
			{
				numRpoLength.Value++;
			}
		}

		/// <summary>
		/// Cancels one close attempt and clears the flag, so the dialog stays open after a failed
		/// OK.
		/// </summary>
		private void EditNEP_FormClosing(
			object sender, FormClosingEventArgs e)
		{
			if (Global.subrecover)
			{
				Global.subrecover = false;
				e.Cancel = true;
			}
		}
	}
}
