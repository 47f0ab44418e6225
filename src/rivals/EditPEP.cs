/*
 * A Windows Forms dialog that creates or edits one PEP promoter agent in Global.task. The start of
 * transcription can be typed as a 1-based sequence position in textTrPoint or as a signed offset
 * from a gene on the same strand in numTrPoint. Position2Offset and Offset2Position convert
 * between the two and keep both controls in step. The init flag is raised while code writes
 * controls, so that most change handlers ignore the events this causes. Choosing a sigma type
 * loads binding-site defaults from Global.config; numLeft, numRight and numSigLength then keep the
 * site edges and the sigma length consistent, using offsets that skip zero.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace rivals {
	public partial class EditPEP : System.Windows.Forms.Form
	{
		/// <summary>
		/// Loads an existing PEP at the given agent index into the controls and unlocks them. It
		/// returns early with a message if no gene on that strand exists, no sigma type is enabled,
		/// or the stored start cannot be tied to a gene. In those cases OK stays disabled.
		/// </summary>
		public EditPEP(int index)
		{
			InitializeComponent();
			// Keeps the change handlers inert while the stored values are copied in.
			init = true;
			// The as-cast yields null for agents of other classes, which falls through to the
			// error message at the end.
			PepAgent agent = Global.task.getAgent(index) as PepAgent;
			Agent gene;
			if (agent != null && agent.Type == AgentTypes.TypePEP) {
				textName.Text = agent.Name;
				textName.Enabled = false;
				groupStrand.Enabled = true;
				radioMainStrand.Checked = agent.Strand;
				radioCompStrand.Checked = !agent.Strand;
				groupLocation.Enabled = true;
				comboBoxGene.Items.Clear();
				int num = Global.task.NumAgents;
				for (int i = 0; i < num; i++) { 
					gene = Global.task.getAgent(i);
					if (gene.Type == AgentTypes.TypeGene && 
						gene.Strand == agent.Strand) comboBoxGene.Items.Add(gene.Name);
				}
				if (comboBoxGene.Items.Count == 0) {
					MessageBox.Show("Please add at least one gene on this strand.", 
						"Rivals: Data entry error");
					return; }
				comboBoxSigma.Enabled = true;
				comboBoxSigma.Items.Clear();
				for (int i = 0; i < 6; i++) {
					if (Global.config.get_PEPSig(i)) comboBoxSigma.Items.Add(String.Format("Sig{0}",
						i+1)); }
				if (comboBoxSigma.Items.Count == 0) {
					MessageBox.Show("You must enable at least one Sigma type.", 
						"Rivals: Data entry error");
					return; }
				// The offset may reach at most PEPover positions into the gene, while the upstream
				// side is practically unbounded.
				numTrPoint.Maximum = Global.config.PEPover;
				numTrPoint.Minimum = -10000000;
				// On success this selects the nearest gene and its offset, and it clears init when
				// done.
				if (!Position2Offset(agent.Tcenter, agent.Strand)) {
					MessageBox.Show("Invalid start of transcription.", 
						"Rivals: Data entry error");
					return; }
				// Raised again because Position2Offset lowered it.
				init = true;
				// The accepted offset is remembered so numTrPoint_ValueChanged can tell which way
				// to step over zero.
				oldoffset = Decimal.ToInt32(numTrPoint.Value);
				textTrPoint.Text = String.Format("{0}", agent.Tcenter+1);
				buttonColor.Enabled = true;
				buttonColor.BackColor = Color.FromArgb(agent.Color);
				checkEnabled.Enabled = true;
				checkEnabled.Checked = agent.Enabled;
				checkDisplay.Enabled = true;
				checkDisplay.Checked = agent.Display;
				numLambda.Enabled = true;
				numLambda.Value = (decimal)agent.Lambda;
				numRate.Enabled = true;
				numRate.Value = (decimal)agent.Rate;
				numLeft.Enabled = true;
				numRight.Enabled = true;
				// With init raised, comboBoxSigma_SelectedIndexChanged returns at once, so the
				// stored site values are not replaced by the config defaults.
				comboBoxSigma.SelectedItem = String.Format("Sig{0}", agent.Sigma+1);
				// On a circular sequence a wrapped span is unrolled so that Begin <= End, and
				// Tcenter is taken on the turn nearest Begin, before the edges are turned into
				// signed offsets from the start of transcription.
				int circular = Global.task.Circular;
				int begin = agent.Begin;
				int end = agent.End;
				int tcenter = agent.Tcenter;
				if (circular != 0 && begin > end) end+=circular;
				tcenter = EditSite.NearestTurn(tcenter, begin, circular);
				// The edges become offsets that skip zero: Tcenter itself is +1 and the base
				// before it is -1. For example, Begin 95, End 110 and Tcenter 100 give oldleft -5
				// and oldright 11.
				if (agent.Strand) {	
					oldleft = begin - tcenter;
					if (oldleft >= 0) oldleft++;
					oldright = end - tcenter + 1;
					if (oldright <= 0) oldright--; }
				else {							
					// On the complementary strand, offsets grow downward from Tcenter, so End
					// gives the left edge. Tcenter 100, Begin 90 and End 105 give oldleft -5 and
					// oldright 11.
					oldleft = tcenter - end;
					if (oldleft >= 0) oldleft++;
					oldright = tcenter - begin + 1;
					if (oldright <= 0) oldright--; }
				numLeft.Value = oldleft;
				numRight.Value = oldright;
				numAborting.Enabled = true;
				numAborting.Value = (decimal) agent.Aborting;
				numRange.Enabled = true;
				numRange.Value = agent.AbortRange;
				oldsiglen = agent.SigLength;
				numSigLength.Enabled = true;
				numSigLength.Value = oldsiglen;	
				textComment.Text = agent.Comment;
				buttonOK.Enabled = true;
				buttonDelete.Visible = true;
				// When creation is false, OK commits over the agent at index rather than adding a
				// new one.
				creation = false; 
				this.index=index;
				init = false; 
				return; }
			// Reached only when the index does not hold a PEP agent.
			MessageBox.Show("EditPEP error - invalid promoter");
		}
		/// <summary>
		/// Prepares an empty dialog for a new PEP on the main strand. init is left raised here, so
		/// the sigma and site handlers stay inert until a location entry lowers it through
		/// numTrPoint, comboBoxGene or Position2Offset.
		/// </summary>
		public EditPEP()
		{
			InitializeComponent();
			init = true;
			oldoffset = 0;
			oldleft = 0;
			oldright = 0;
			oldsiglen = 0;
			Agent agent;
			numTrPoint.Value = Decimal.Zero;
			numTrPoint.Maximum = Global.config.PEPover;
			numTrPoint.Minimum = -10000000;
			comboBoxGene.Items.Clear();
			int num = Global.task.NumAgents;
			for (int i = 0; i < num; i++) { 
				agent = Global.task.getAgent(i);
				// Only main-strand genes are listed, matching radioMainStrand's default checked
				// state.
				if (agent.Type == AgentTypes.TypeGene && 
					agent.Strand) comboBoxGene.Items.Add(agent.Name);
				}
			if (comboBoxGene.Items.Count == 0) {
				MessageBox.Show("You must add at least one gene on this strand.", 
					"Rivals: Data entry error");
				return; }
			comboBoxSigma.Items.Clear();
			for (int i = 0; i < 6; ++i) {
				if (Global.config.get_PEPSig(i)) comboBoxSigma.Items.Add(String.Format("Sig{0}",
					i+1)); }
			if (comboBoxSigma.Items.Count == 0) {
				MessageBox.Show("You must enable at least one Sigma type.", 
					"Rivals: Data entry error");
				return; }
			// No sigma type is preselected. OK is enabled only once one is chosen.
			comboBoxSigma.SelectedIndex = -1;
			numLambda.Value = Decimal.Zero;
			// Uses the same main-strand colour that radioMainStrand_CheckedChanged sets.
			buttonColor.BackColor = Color.FromArgb(unchecked((int)0xFFFF6030));
			creation = true;
			index=-1;
		}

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
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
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
		private System.Windows.Forms.ComboBox comboBoxSigma;
		private System.Windows.Forms.NumericUpDown numLambda;
		private System.Windows.Forms.NumericUpDown numLeft;
		private System.Windows.Forms.NumericUpDown numRight;
		private System.Windows.Forms.NumericUpDown numAborting;
		private System.Windows.Forms.NumericUpDown numRange;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.NumericUpDown numRate;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.NumericUpDown numSigLength;

		/// <summary>
		/// True when OK adds a new agent, false when it replaces the agent at index.
		/// </summary>
		private bool creation;
		private int index;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;
		/// <summary>
		/// Last accepted nonzero offset of the start from the selected gene; it is 0 when none
		/// exists yet.
		/// </summary>
		private int oldoffset;
		/// <summary>
		/// oldleft, oldright and oldsiglen hold the last accepted site edges and sigma length. The
		/// handlers use them to compute deltas and to roll back rejected values.
		/// </summary>
		private int oldleft;
		private int oldright;
		private int oldsiglen;
		/// <summary>
		/// Raised while code itself sets control values, so the handlers that test it skip the
		/// resulting events.
		/// </summary>
		private bool init;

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
			this.comboBoxSigma = new System.Windows.Forms.ComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.numLambda = new System.Windows.Forms.NumericUpDown();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.numLeft = new System.Windows.Forms.NumericUpDown();
			this.numRight = new System.Windows.Forms.NumericUpDown();
			this.label8 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.numAborting = new System.Windows.Forms.NumericUpDown();
			this.label10 = new System.Windows.Forms.Label();
			this.numRange = new System.Windows.Forms.NumericUpDown();
			this.label11 = new System.Windows.Forms.Label();
			this.numRate = new System.Windows.Forms.NumericUpDown();
			this.label12 = new System.Windows.Forms.Label();
			this.numSigLength = new System.Windows.Forms.NumericUpDown();
			this.groupStrand.SuspendLayout();
			this.groupLocation.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numTrPoint)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numLambda)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numLeft)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numRight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numAborting)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numRange)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numRate)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numSigLength)).BeginInit();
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
			this.label1.Size = new System.Drawing.Size(57, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "PEP name";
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
			this.comboBoxGene.Location = new System.Drawing.Point(122, 45);
			this.comboBoxGene.MaxDropDownItems = 20;
			this.comboBoxGene.Name = "comboBoxGene";
			this.comboBoxGene.Size = new System.Drawing.Size(90, 21);
			this.comboBoxGene.Sorted = true;
			this.comboBoxGene.TabIndex = 5;
			this.comboBoxGene.Text = " Gene name";
			this.comboBoxGene.SelectedIndexChanged += new System.EventHandler(this.comboBoxGene_SelectedIndexChanged);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(70, 48);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(50, 13);
			this.label4.TabIndex = 5;
			this.label4.Text = "upstream";
			// 
			// numTrPoint
			// 
			this.numTrPoint.Location = new System.Drawing.Point(7, 46);
			this.numTrPoint.Maximum = new decimal(new int[] { 200, 0, 0, 0 });
			this.numTrPoint.Minimum = new decimal(new int[] { 100000, 0, 0, -2147483648 });
			this.numTrPoint.Name = "numTrPoint";
			this.numTrPoint.Size = new System.Drawing.Size(61, 20);
			this.numTrPoint.TabIndex = 6;
			this.numTrPoint.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numTrPoint.Value = new decimal(new int[] { 1, 0, 0, -2147483648 });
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
			this.textTrPoint.Location = new System.Drawing.Point(7, 19);
			this.textTrPoint.Name = "textTrPoint";
			this.textTrPoint.Size = new System.Drawing.Size(74, 20);
			this.textTrPoint.TabIndex = 4;
			this.textTrPoint.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.textTrPoint.Validating += new System.ComponentModel.CancelEventHandler(this.textTrPoint_Validating);
			// 
			// textComment
			// 
			this.textComment.Location = new System.Drawing.Point(8, 276);
			this.textComment.Multiline = true;
			this.textComment.Name = "textComment";
			this.textComment.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textComment.Size = new System.Drawing.Size(289, 35);
			this.textComment.TabIndex = 17;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Enabled = false;
			this.buttonOK.Location = new System.Drawing.Point(8, 326);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(68, 26);
			this.buttonOK.TabIndex = 18;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(118, 326);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(68, 26);
			this.buttonCancel.TabIndex = 19;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonDelete
			// 
			this.buttonDelete.DialogResult = System.Windows.Forms.DialogResult.None;
			this.buttonDelete.Location = new System.Drawing.Point(229, 326);
			this.buttonDelete.Name = "buttonDelete";
			this.buttonDelete.Size = new System.Drawing.Size(68, 26);
			this.buttonDelete.TabIndex = 20;
			this.buttonDelete.Text = "Delete";
			this.buttonDelete.UseVisualStyleBackColor = true;
			this.buttonDelete.Visible = false;
			this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(5, 259);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(51, 13);
			this.label3.TabIndex = 17;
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
			// comboBoxSigma
			// 
			this.comboBoxSigma.Enabled = false;
			this.comboBoxSigma.FormattingEnabled = true;
			this.comboBoxSigma.Location = new System.Drawing.Point(97, 169);
			this.comboBoxSigma.Name = "comboBoxSigma";
			this.comboBoxSigma.Size = new System.Drawing.Size(69, 21);
			this.comboBoxSigma.TabIndex = 9;
			this.comboBoxSigma.SelectedIndexChanged += new System.EventHandler(this.comboBoxSigma_SelectedIndexChanged);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(5, 172);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(88, 13);
			this.label5.TabIndex = 9;
			this.label5.Text = "Holoenzyme type";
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
			this.numLambda.TabIndex = 11;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(5, 202);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(42, 13);
			this.label6.TabIndex = 11;
			this.label6.Text = "Binding";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(122, 201);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(48, 13);
			this.label7.TabIndex = 12;
			this.label7.Text = "Location";
			// 
			// numLeft
			// 
			this.numLeft.Enabled = false;
			this.numLeft.Location = new System.Drawing.Point(176, 199);
			this.numLeft.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
			this.numLeft.Minimum = new decimal(new int[] { 1000, 0, 0, -2147483648 });
			this.numLeft.Name = "numLeft";
			this.numLeft.Size = new System.Drawing.Size(50, 20);
			this.numLeft.TabIndex = 12;
			this.numLeft.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numLeft.ValueChanged += new System.EventHandler(this.numLeft_ValueChanged);
			// 
			// numRight
			// 
			this.numRight.Enabled = false;
			this.numRight.Location = new System.Drawing.Point(247, 199);
			this.numRight.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
			this.numRight.Minimum = new decimal(new int[] { 1000, 0, 0, -2147483648 });
			this.numRight.Name = "numRight";
			this.numRight.Size = new System.Drawing.Size(50, 20);
			this.numRight.TabIndex = 13;
			this.numRight.ValueChanged += new System.EventHandler(this.numRight_ValueChanged);
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(229, 201);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(16, 13);
			this.label8.TabIndex = 13;
			this.label8.Text = "...";
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(5, 233);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(46, 13);
			this.label9.TabIndex = 14;
			this.label9.Text = "Aborting";
			// 
			// numAborting
			// 
			this.numAborting.DecimalPlaces = 3;
			this.numAborting.Enabled = false;
			this.numAborting.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
			this.numAborting.Location = new System.Drawing.Point(52, 230);
			this.numAborting.Name = "numAborting";
			this.numAborting.Size = new System.Drawing.Size(64, 20);
			this.numAborting.TabIndex = 14;
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(122, 233);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(39, 13);
			this.label10.TabIndex = 15;
			this.label10.Text = "Range";
			// 
			// numRange
			// 
			this.numRange.Enabled = false;
			this.numRange.Location = new System.Drawing.Point(162, 230);
			this.numRange.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
			this.numRange.Name = "numRange";
			this.numRange.Size = new System.Drawing.Size(42, 20);
			this.numRange.TabIndex = 15;
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(210, 233);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(30, 13);
			this.label11.TabIndex = 16;
			this.label11.Text = "Rate";
			// 
			// numRate
			// 
			this.numRate.DecimalPlaces = 1;
			this.numRate.Enabled = false;
			this.numRate.Location = new System.Drawing.Point(241, 231);
			this.numRate.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
			this.numRate.Name = "numRate";
			this.numRate.Size = new System.Drawing.Size(55, 20);
			this.numRate.TabIndex = 16;
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(177, 172);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(68, 13);
			this.label12.TabIndex = 10;
			this.label12.Text = "Sigma length";
			// 
			// numSigLength
			// 
			this.numSigLength.Enabled = false;
			this.numSigLength.Location = new System.Drawing.Point(247, 170);
			this.numSigLength.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
			this.numSigLength.Name = "numSigLength";
			this.numSigLength.Size = new System.Drawing.Size(50, 20);
			this.numSigLength.TabIndex = 10;
			this.numSigLength.ValueChanged += new System.EventHandler(this.numSigLength_ValueChanged);
			// 
			// EditPEP
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(304, 361);
			this.Controls.Add(this.numSigLength);
			this.Controls.Add(this.numRange);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.numRight);
			this.Controls.Add(this.numLeft);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.numRate);
			this.Controls.Add(this.numAborting);
			this.Controls.Add(this.numLambda);
			this.Controls.Add(this.label11);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.label12);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.comboBoxSigma);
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
			this.Name = "EditPEP";
			this.Text = "PEP promoter";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EditPEP_FormClosing);
			this.groupStrand.ResumeLayout(false);
			this.groupStrand.PerformLayout();
			this.groupLocation.ResumeLayout(false);
			this.groupLocation.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numTrPoint)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numLambda)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numLeft)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numRight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numAborting)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numRange)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numRate)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numSigLength)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
#endregion
		/// <summary>
		/// Each step returns early when its check fails, which leaves the agent uncommitted.
		/// subrecover is cleared first, so EditPEP_FormClosing cancels the close only if something
		/// later in this handler sets it.
		/// </summary>
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			Global.subrecover = false;
			PepAgent agent = new PepAgent();
			if (!EditSite.Fill(agent, creation, textName, radioMainStrand, textComment, buttonColor, checkEnabled, checkDisplay)) return;
			if (comboBoxSigma.SelectedIndex < 0) {
				EditSite.Fault("You must choose the sigma type.");
				return; }
			if (!EditSite.Site(agent, textTrPoint, numLeft, numRight, numLambda, numRate)) return;
			// "SigN" is sigma N-1
			agent.Sigma = int.Parse(comboBoxSigma.SelectedItem.ToString().Substring(3)) - 1;
			agent.SigLength = Decimal.ToInt32(numSigLength.Value);
			agent.Aborting = (double)numAborting.Value;
			agent.AbortRange = Decimal.ToInt32(numRange.Value);
			EditSite.Commit(this, agent, creation, index); }

		private void textTrPoint_Validating(object sender, CancelEventArgs e)
		{
			// The typed position is converted with the strand that is currently selected;
			// Position2Offset updates the gene and offset controls.
			EditSite.TypedStart(textTrPoint, e, pos => Position2Offset(pos, radioMainStrand.Checked)); }

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			// Cleared so that EditPEP_FormClosing does not cancel this close.
			Global.subrecover = false;
			Close();
		}

		private void buttonDelete_Click(object sender, System.EventArgs e)
		{
			Global.subrecover = false;
			String mess = "Are you sure you want to delete the PEP '"
				+ textName.Text + "' ?";
			DialogResult answer = MessageBox.Show(mess, "Rivals: Deleting a promoter",
				MessageBoxButtons.YesNo);
			if (answer == DialogResult.Yes) {
				// The agent is looked up by the name shown in textName.
				Agent agent = Global.task.findAgent(textName.Text);
				if (agent != null) Global.task.removeAgent(agent);
				else
					MessageBox.Show("Nothing to delete.", "Rivals: Deleting a promoter");
				// Abort tells the caller the promoter was deleted rather than edited or cancelled.
				DialogResult = DialogResult.Abort;
				Close();
				Global.taskchanged = true; } }

		private void radioMainStrand_CheckedChanged(object sender, System.EventArgs e)
		{
			// Sets the strand colour, clears the location and refills the gene list for the new
			// strand. init is saved and restored around the resets so they do not trigger
			// recomputation.
			if (radioMainStrand.Checked) buttonColor.BackColor = 
				 Color.FromArgb(unchecked((int)0xFFFF6030));
			else buttonColor.BackColor = Color.FromArgb(unchecked((int)0xFFFF60FF));
			bool old = init;
			init = true;
			oldoffset = 0;
			textTrPoint.Clear();
			numTrPoint.Value = Decimal.Zero;
			comboBoxGene.SelectedIndex = -1;
			init = old;
			comboBoxGene.Items.Clear();
			int num = Global.task.NumAgents;
			for (int i = 0; i < num; ++i) { 
				Agent agent = Global.task.getAgent(i);
				if (agent.Type == AgentTypes.TypeGene 
					&& agent.Strand == radioMainStrand.Checked) 
					comboBoxGene.Items.Add(agent.Name); }
			if (comboBoxGene.Items.Count == 0) MessageBox.Show(
				"Please add at least one gene on this strand.", "Rivals: Data entry error"); }

		private void buttonColor_Click(object sender, System.EventArgs e)
		{
			// Custom colours are shared through Global.CustomColors and copied back afterwards, so
			// edits carry over to later colour dialogs.
			ColorDialog cd = new ColorDialog();
			cd.AnyColor = true;
			cd.Color = buttonColor.BackColor;
			cd.CustomColors = Global.CustomColors;
			cd.ShowDialog(this);
			buttonColor.BackColor = cd.Color;
			Array.Copy(cd.CustomColors, Global.CustomColors, 
				cd.CustomColors.Length); }

		private void comboBoxGene_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The check is skipped while loading when no location exists yet. A gene chosen
			// without an offset only waits for one.
			if (init && numTrPoint.Value == Decimal.Zero 
				&& textTrPoint.Text.Trim().Length == 0) return;
			if (comboBoxGene.SelectedIndex == -1) return;
			init = true;
			int pos = Offset2Position();
			// When the resulting position is off the sequence, textTrPoint is left unchanged.
			if (pos < 0 || pos >= Global.task.Sequence.Length) { init = false; return; }
			textTrPoint.Text = String.Format("{0}", pos+1);
			comboBoxSigma.Enabled = true;
			oldoffset = Decimal.ToInt32(numTrPoint.Value);
			numLambda.Enabled = true;
			init = false; }

		private void numTrPoint_ValueChanged(object sender, System.EventArgs e)
		{
			// Offsets skip zero. When the up-down lands on 0, it jumps to the far side of the
			// previous value: from oldoffset 1 stepping down gives -1, and from -1 stepping up
			// gives 1. If no offset was accepted before, 0 is simply ignored.
			if (init && (numTrPoint.Value == Decimal.Zero ||	comboBoxGene.SelectedIndex == -1 
						  && textTrPoint.Text.Trim().Length == 0)) return;
			if (numTrPoint.Value == Decimal.Zero) {
				if (oldoffset == 0) return;
				init = true;
				numTrPoint.Value = (oldoffset > 0) ? -1 : 1;
				init = false; }
			int pos = Offset2Position();
			if (pos < 0 || pos >= Global.task.Sequence.Length) return;
			textTrPoint.Text = String.Format("{0}", pos+1);
			oldoffset = (int)numTrPoint.Value;
			comboBoxSigma.Enabled = true;
			init = false; }

		private void comboBoxSigma_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (init) return;
			// If the parse throws, for example with no selected item, index stays 0 and Sig1
			// defaults are loaded after the message.
			int index = 0;
			try { index = int.Parse(comboBoxSigma.SelectedItem.ToString().
					Substring(3)) - 1; }
			catch (Exception ex) {
				MessageBox.Show(ex.Message, "Rivals: Sigma subunit selection for the PEP"); }
			oldsiglen = Global.config.get_LengthSig(index);
			// Worked case: KorLeft 10 and a sigma length of 35 give 10 - 35 = -25, then -26
			// because KorLeft is positive.
			oldleft = Global.config.KorLeft - oldsiglen;
			if (Global.config.KorLeft > 0) oldleft--;
			oldright = Global.config.KorRight;
			// Raised before writing so the numLeft and numSigLength handlers do not recompute.
			// numRight_ValueChanged has no init check, so it does run here and checks against the
			// length and left edge already written.
			init = true;
			numSigLength.Enabled = true;
			numSigLength.Value = oldsiglen;
			numLambda.Enabled = true;
			numLambda.Value = (decimal) Global.config.get_BindSig(index);
			numLeft.Enabled = true;
			numLeft.Value = oldleft;
			numRight.Enabled = true;
			numRight.Value = oldright;
			numAborting.Enabled = true;
			numAborting.Value = (decimal) Global.config.get_AbortSig(index);
			numRange.Enabled = true;
			numRange.Value = Global.config.AbortRange;
			numRate.Enabled = true;
			numRate.Value = (decimal) Global.config.KorRate;
			buttonOK.Enabled = true;
			init = false; }

		/// <summary>
		/// Finds the gene on the given strand whose start lies nearest pos, counting only genes
		/// where pos is at most PEPover positions into the gene. On a circular sequence it also
		/// tries the gene one turn later. The local variable length is reused as the best offset so
		/// far and starts at the sequence length. For example, with Begin 1000 and PEPover 200, pos
		/// 950 gives -50 and pos 1000 gives +1. It returns false when no gene qualifies.
		/// </summary>
		private bool Position2Offset(int pos, bool strand) 
		{
			Agent agent, associated = null;
			int offset;
			if (pos < 0 || pos >= Global.task.Sequence.Length) return false;
			int circular = Global.task.Circular;
			int length = Global.task.Sequence.Length;
			int	over = Global.config.PEPover;
			associated = null;
			int num = Global.task.NumAgents;
			for (int i = 0; i < num; ++i) {
				agent = Global.task.getAgent(i);
				if (agent.Type != AgentTypes.TypeGene || agent.Strand != strand) continue;
				if (agent.Strand) {
					if (over >= 0) {
						if (pos <= agent.Begin + over - 1) {
							offset = pos - agent.Begin;
							if (offset >= 0) offset++;
							if (Math.Abs(offset) < Math.Abs(length)) { associated = agent; length = offset; }
							continue; }
						else if (circular != 0) {
							if (pos <= agent.Begin + circular + over - 1) {
								offset = pos - agent.Begin - circular;
								if (offset >= 0) offset++;
								if (Math.Abs(offset) < Math.Abs(length)) { associated = agent; length = offset; } 
								continue; } } } 
					else {
						if (pos <= agent.Begin + over) {
							offset = pos - agent.Begin;
							if (offset >= 0) offset++;
							if (Math.Abs(offset) < Math.Abs(length)) { associated = agent; length = offset; } 
							continue; }
						else if (circular != 0) {
							if (pos <= agent.Begin + circular + over) {
								offset = pos - agent.Begin - circular;
								if (offset >= 0) offset++;
								if (Math.Abs(offset) < Math.Abs(length)) { associated = agent; length = offset; }
								continue; } } } }
				else {
					if (over >= 0) {
						// On the complementary strand the gene starts at End and offsets grow
						// downward, so the limit and the offset are mirrored.
						if (pos >= agent.End - over + 1) {
							offset = agent.End - pos;
							if (offset >= 0) offset++;
							if (Math.Abs(offset) < Math.Abs(length)) { associated = agent; length = offset; }
							continue; }
						else if (circular != 0) {
							if (pos >= agent.End - circular - over + 1) {
								offset = agent.End - circular - pos;
								if (offset >= 0) offset++;
								if (Math.Abs(offset) < Math.Abs(length)) { associated = agent; length = offset; } 
								continue; } } } 
					else {
						if (pos >= agent.End - over) {
							offset = agent.End - pos;
							if (offset >= 0) offset++;
							if (Math.Abs(offset) < Math.Abs(length)) { associated = agent; length = offset; } 	
							continue; }
						else if (circular != 0) {
							if (pos >= agent.End - circular - over) {
								offset = agent.End - circular - pos;
								if (offset >= 0) offset++;
								if (Math.Abs(offset) < Math.Abs(length)) { associated = agent; length = offset; } 
								continue; } } } } }
			if (associated != null) {
				init = true;
				comboBoxGene.SelectedItem = associated.Name;
				numTrPoint.Value = length;
				init = false;
				return true; }
			return false; }
		
		/// <summary>
		/// Inverse of Position2Offset. It returns -1 when no gene is selected, the offset is 0, or
		/// a linear sequence is overrun. With Begin 1000, offset -50 gives 950 and offset 1 gives
		/// 1000. On the complementary strand, End 1000 with offset -50 gives 1050.
		/// </summary>
		private int Offset2Position()
		{
			if (comboBoxGene.SelectedIndex < 0) return -1;
			String name = comboBoxGene.SelectedItem.ToString();
			Agent agent = Global.task.findAgent(name);
			if (agent == null) return -1;
			int offset = Decimal.ToInt32(numTrPoint.Value);
			if (offset == 0) return -1; 
			int pos;
			if (agent.Strand) 
				pos = agent.Begin + ((offset > 0) ? offset-1: offset);
			else              
				pos = agent.End - ((offset > 0) ? offset-1: offset);
			int circular = Global.task.Circular;
			if (circular == 0) {
				if (pos < 0 || pos >= Global.task.Sequence.Length) return -1; }
			// Circular positions are wrapped once by the circumference.
			if (pos < 0) pos += circular;
			else if (pos >= circular) pos -= circular;
			return pos; }

		private void textName_TextChanged(object sender, System.EventArgs e)
		{
			// Typing a name unlocks the strand, location, colour and flag controls.
			groupStrand.Enabled = true;
			groupLocation.Enabled = true;
			buttonColor.Enabled = true;
			checkEnabled.Enabled = true;
			checkDisplay.Enabled = true; }

		/// <summary>
		/// Moving the left edge changes the sigma length by the opposite amount. With oldleft -26
		/// and oldsiglen 35, a left edge of -30 gives 39. Crossing zero adds one because offset 0
		/// does not exist. A negative length, or a left edge beyond the right edge, restores
		/// oldleft.
		/// </summary>
		private void numLeft_ValueChanged(object sender, System.EventArgs e)
		{
			if (init) return;
			init = true;
			int left = (int)numLeft.Value;
			int newlength = oldsiglen - (left - oldleft);
			if (left*oldleft < 0) newlength++;
			if (newlength < 0) {
				numLeft.Value = oldleft;
				init = false;
				return; } 
			if (left == 0) 
				numLeft.Value = (oldleft < 0) ? 1 : -1;
			if (numLeft.Value > numRight.Value) {
				numLeft.Value = oldleft;
				init = false;
				return; }
			numSigLength.Value = newlength;
			oldsiglen = newlength;
			oldleft = (int)numLeft.Value;
			init = false; }

		/// <summary>
		/// newlength is the count of positions in the span with zero skipped. Left -26 and right 10
		/// give 36, while left -26 and right -5 give 21 + 1 = 22. A span shorter than the sigma
		/// length restores oldright.
		/// </summary>
		private void numRight_ValueChanged(object sender, System.EventArgs e)
		{
			if (numRight.Value == 0)
				numRight.Value = (oldright < 0) ? 1 : -1;
			int newlength = Decimal.ToInt32(numRight.Value - numLeft.Value);
			if (numRight.Value < 0 && numLeft.Value < 0 ||
				numRight.Value > 0 && numLeft.Value > 0) newlength++;
			if (newlength < Decimal.ToInt32(numSigLength.Value)) {
				numRight.Value = oldright; }
			else oldright = Decimal.ToInt32(numRight.Value);
		}

		private void EditPEP_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Cancels a single close request while Global.subrecover is set, clearing the flag as
			// it does so.
			if (Global.subrecover) { 
				Global.subrecover = false;
				e.Cancel = true; } }

		/// <summary>
		/// Keeps oldleft + oldsiglen fixed by moving the left edge. With oldleft -26 and oldsiglen
		/// 35, a length of 40 gives left -31. A result of 0 jumps to ±1, and a left edge that
		/// passes the right edge restores the old length.
		/// </summary>
		private void numSigLength_ValueChanged(object sender, System.EventArgs e)
		{
			if (init) return;
			init = true;
			int newlength = Decimal.ToInt32(numSigLength.Value);
			int left = oldleft + oldsiglen - newlength;
			if (left == 0) left = (oldleft < 0) ? 1 : -1;
			if (left > numRight.Value) {
				numSigLength.Value = oldsiglen;
				init = false; return; }
			oldsiglen = newlength;
			numLeft.Value = left;
			oldleft = left;
			init = false; } 
	}

}
