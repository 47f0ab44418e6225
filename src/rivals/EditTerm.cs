/*
 * A dialog for creating or editing a terminator agent in Global.task. Its position can be entered
 * as 1-based Begin/End numbers or as a signed offset and length relative to a chosen gene,
 * upstream or downstream. SetEdges turns gene, offset and length into Begin/End, and
 * Position2Offset does the reverse by picking the nearest gene, so editing either side updates the
 * other. The init flag marks changes made by code, and the ValueChanged handlers check it so they
 * don't react to their own writes; the last* fields remember accepted values for rollback. OK
 * builds a Term through EditSite helpers, and Delete removes the agent by name.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace rivals {
public partial class EditTerm : System.Windows.Forms.Form  {
    /// <summary>
    /// Fills the dialog from the agent at index. If that agent is not a terminator, only an error
    /// message is shown and the controls stay as InitializeComponent left them.
    /// </summary>
    public EditTerm(int index) 
    {
      InitializeComponent();
      // Keeps the ValueChanged handlers quiet while fields are filled; Position2Offset clears it
      // again on success.
      init = true;

      Term term = null;
      Agent agent = null;

      term = Global.task.getAgent(index) as Term;
      if( term != null && term.Type == AgentTypes.TypeTerm) {
        textName.Text = term.Name;
        textName.Enabled = false;
        groupStrand.Enabled = true;
        // Strand is set before the colour because radioMainStrand_CheckedChanged replaces
        // buttonColor's colour and would otherwise overwrite the stored term colour set below.
        radioMainStrand.Checked = term.Strand;
        radioCompStrand.Checked = ! term.Strand;
        groupLocation.Enabled = true;
        comboBoxGene.Items.Clear();
        int wlong = Global.task.NumAgents;
        for(int ind = 0; ind < wlong; ind++) {
          agent = Global.task.getAgent(ind);
          if( agent.Type == AgentTypes.TypeGene) {
            comboBoxGene.Items.Add(agent.Name);
          }
        }
        // Without genes there is nothing to anchor an offset to, so the dialog is left with init
        // set and OK still disabled.
        if( comboBoxGene.Items.Count == 0) {
          MessageBox.Show("Please add at least one gene.", "Rivals: Data entry error");
          return;
        }
        
        // Derives gene, direction, offset and length from the stored 0-based coordinates; this
        // fails when they are out of range or no gene lies close enough.
        if( ! Position2Offset(term.Begin, term.End)) {
          MessageBox.Show("Invalid terminator.", "Rivals: Data entry error");
          return;
        }
        SetLabel();
        
        lastoffset = Decimal.ToInt32(numOffset.Value);

        buttonColor.Enabled = true;
        buttonColor.BackColor = System.Drawing.Color.FromArgb(term.Color);
        
        checkEnabled.Enabled = true;
        checkEnabled.Checked = term.Enabled;
        checkDisplay.Enabled = true;
        checkDisplay.Checked = term.Display;
        checkSenseKor.Enabled = true;
        checkSenseKor.Checked = term.SenseKor;
        checkSenseRpo.Enabled = true;
        checkSenseRpo.Checked = term.SenseRpo;
        numLambda.Enabled = true;

        // A positive lambda also enables OK through numLambda_ValueChanged.
        numLambda.Value = (decimal)term.Lambda;
        numBegin.Enabled = true; 
        numEnd.Enabled = true; 
        lastleft = term.Begin;
        // The spin boxes show 1-based positions while Term stores 0-based ones, hence the +1 here
        // and the -1 in the Begin/End handlers.
        numBegin.Value = lastleft + 1; 
        lastright = term.End;
        numEnd.Value = lastright + 1; 

        int circular = Global.task.Circular;
        // On a circular sequence a terminator crossing the origin has End below Begin; e.g. Begin
        // 990, End 9 and Circular 1000 give 9-990+1 = -980, then +1000 = 20.
        int length = term.End - term.Begin + 1;
        if( length < 0 && circular != 0) {
          length += circular;
        }
        lastlength = length;     
        numLength.Value = length;
        textComment.Text = term.Comment;
    
        buttonOK.Enabled = true;
        buttonDelete.Visible = true;
        // creation and index are what buttonOK_Click passes to EditSite.Fill and EditSite.Commit.
        creation = false;
        this.index = index;
        init = false;
        return;
      }

      MessageBox.Show("EditRepr error - invalid terminator.");
    }

    /// <summary>
    /// Prepares a blank dialog for a new terminator: direction upstream, zero offset, length and
    /// positions, and lastleft/lastright at -1 so no shown value matches them. Most inputs stay
    /// disabled until a name is typed, and OK stays disabled until lambda is positive.
    /// </summary>
    public EditTerm() 
    {
      InitializeComponent();
      init = true;
      upstream = true;
      SetLabel();
      lastoffset = 0;
      numOffset.Value = Decimal.Zero;

      comboBoxGene.Items.Clear();
      int wlong = Global.task.NumAgents;
      for(int ind = 0; ind < wlong; ind++) {
        Agent agent = Global.task.getAgent(ind);
        if( agent.Type == AgentTypes.TypeGene) {
          comboBoxGene.Items.Add(agent.Name);
        }
      }
      if( comboBoxGene.Items.Count == 0) {
        MessageBox.Show("Please add at least one gene.", "Rivals: Data entry error");
        return;
      }
      
      lastlength = 0;
      lastleft = -1;
      lastright = -1;
      numLength.Value = Decimal.Zero;
      numBegin.Value = Decimal.Zero;
      numEnd.Value = Decimal.Zero;
      // Same colour that radioMainStrand_CheckedChanged uses for the main strand, which is checked
      // by default.
      buttonColor.BackColor = System.Drawing.Color.FromArgb(unchecked((int)0xff30c860));
      numLambda.Value = Decimal.Zero;
      radioMainStrand.Checked = true;
      creation = true;
      index = -1;
    }

  /// <summary>
  /// Designer disposal: releases the components container when disposing and always calls the base
  /// implementation.
  /// </summary>
  protected override void Dispose(bool disposing)
  {
    if (disposing)
    {
      try {
      if (components != null)
      {
        components.Dispose();
      }
      } finally {
        base.Dispose(disposing);
      }
    }
    else
      base.Dispose(disposing);
  }

  /// <summary>
  /// Builds and lays out the controls. The location group, strand group, colour button, check boxes
  /// and lambda start disabled; OK starts disabled; Delete starts hidden. SetLabel later replaces
  /// numOffset's range, and labelOffset's Click and DoubleClick both go to the same toggle handler.
  /// </summary>
  private void InitializeComponent() {
			 
      this.textName = (new System.Windows.Forms.TextBox());
      this.label1 = (new System.Windows.Forms.Label());
      this.groupLocation = (new System.Windows.Forms.GroupBox());
      this.numEnd = (new System.Windows.Forms.NumericUpDown());
      this.comboBoxGene = (new System.Windows.Forms.ComboBox());
      this.numBegin = (new System.Windows.Forms.NumericUpDown());
      this.label2 = (new System.Windows.Forms.Label());
      this.label5 = (new System.Windows.Forms.Label());
      this.label4 = (new System.Windows.Forms.Label());
      this.labelOffset = (new System.Windows.Forms.Label());
      this.numLength = (new System.Windows.Forms.NumericUpDown());
      this.numOffset = (new System.Windows.Forms.NumericUpDown());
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
      this.groupStrand = (new System.Windows.Forms.GroupBox());
      this.radioCompStrand = (new System.Windows.Forms.RadioButton());
      this.radioMainStrand = (new System.Windows.Forms.RadioButton());
      this.checkSenseKor = (new System.Windows.Forms.CheckBox());
      this.checkSenseRpo = (new System.Windows.Forms.CheckBox());
      this.label7 = (new System.Windows.Forms.Label());
      this.groupLocation.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numEnd)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numBegin)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numLength)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numOffset)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numLambda)).BeginInit();
      this.groupStrand.SuspendLayout();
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
      this.label1.Size = new System.Drawing.Size(114, 13);
      this.label1.TabIndex = 0;
      this.label1.Text = "Name of the terminator";
      // 
      // groupLocation
      // 
      this.groupLocation.Controls.Add(this.numEnd);
      this.groupLocation.Controls.Add(this.comboBoxGene);
      this.groupLocation.Controls.Add(this.numBegin);
      this.groupLocation.Controls.Add(this.label2);
      this.groupLocation.Controls.Add(this.label5);
      this.groupLocation.Controls.Add(this.label4);
      this.groupLocation.Controls.Add(this.labelOffset);
      this.groupLocation.Controls.Add(this.numLength);
      this.groupLocation.Controls.Add(this.numOffset);
      this.groupLocation.Enabled = false;
      this.groupLocation.Location = new System.Drawing.Point(8, 87);
      this.groupLocation.Name = "groupLocation";
      this.groupLocation.Size = new System.Drawing.Size(248, 102);
      this.groupLocation.TabIndex = 4;
      this.groupLocation.TabStop = false;
      this.groupLocation.Text = "Position in the sequence";
      // 
      // numEnd
      // 
      this.numEnd.Location = new System.Drawing.Point(98, 71);
      this.numEnd.Maximum = new decimal(new int[] { 10000000, 0, 0, 0 });
      this.numEnd.Name = "numEnd";
      this.numEnd.Size = new System.Drawing.Size(70, 20);
      this.numEnd.TabIndex = 8;
      this.numEnd.ValueChanged += new System.EventHandler(this.numEnd_ValueChanged);
      // 
      // comboBoxGene
      // 
      this.comboBoxGene.FormattingEnabled = true;
      this.comboBoxGene.Location = new System.Drawing.Point(142, 18);
      this.comboBoxGene.MaxDropDownItems = 20;
      this.comboBoxGene.Name = "comboBoxGene";
      this.comboBoxGene.Size = new System.Drawing.Size(97, 21);
      this.comboBoxGene.TabIndex = 4;
      this.comboBoxGene.Text = " Gene name";
      this.comboBoxGene.SelectedIndexChanged += new System.EventHandler(this.comboBoxGene_SelectedIndexChanged);
      // 
      // numBegin
      // 
      this.numBegin.Location = new System.Drawing.Point(9, 71);
      this.numBegin.Maximum = new decimal(new int[] { 10000000, 0, 0, 0 });
      this.numBegin.Name = "numBegin";
      this.numBegin.Size = new System.Drawing.Size(70, 20);
      this.numBegin.TabIndex = 7;
      this.numBegin.ValueChanged += new System.EventHandler(this.numBegin_ValueChanged);
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(73, 47);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(119, 13);
      this.label2.TabIndex = 6;
      this.label2.Text = "Length of the terminator";
      // 
      // label5
      // 
      this.label5.AutoSize = true;
      this.label5.Location = new System.Drawing.Point(80, 73);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(16, 13);
      this.label5.TabIndex = 7;
      this.label5.Text = "...";
      // 
      // label4
      // 
      this.label4.AutoSize = true;
      this.label4.Location = new System.Drawing.Point(180, 73);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(62, 13);
      this.label4.TabIndex = 8;
      this.label4.Text = "Begin...End";
      // 
      // labelOffset
      // 
      this.labelOffset.AutoSize = true;
      this.labelOffset.Location = new System.Drawing.Point(75, 21);
      this.labelOffset.Name = "labelOffset";
      this.labelOffset.Size = new System.Drawing.Size(64, 13);
      this.labelOffset.TabIndex = 5;
      this.labelOffset.Text = "downstream";
      this.labelOffset.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      this.labelOffset.MouseLeave += new System.EventHandler(this.labelOffset_MouseLeave);
      this.labelOffset.DoubleClick += new System.EventHandler(this.labelOffset_DoubleClick);
      this.labelOffset.Click += new System.EventHandler(this.labelOffset_DoubleClick);
      this.labelOffset.MouseEnter += new System.EventHandler(this.labelOffset_MouseEnter);
      // 
      // numLength
      // 
      this.numLength.Location = new System.Drawing.Point(9, 45);
      this.numLength.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
      this.numLength.Name = "numLength";
      this.numLength.Size = new System.Drawing.Size(59, 20);
      this.numLength.TabIndex = 6;
      this.numLength.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.numLength.ValueChanged += new System.EventHandler(this.numLength_ValueChanged);
      // 
      // numOffset
      // 
      this.numOffset.Location = new System.Drawing.Point(9, 19);
      this.numOffset.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
      this.numOffset.Minimum = new decimal(new int[] { 1000000, 0, 0, System.Int32.MinValue });
      this.numOffset.Name = "numOffset";
      this.numOffset.Size = new System.Drawing.Size(59, 20);
      this.numOffset.TabIndex = 5;
      this.numOffset.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.numOffset.ValueChanged += new System.EventHandler(this.numOffset_ValueChanged);
      // 
      // textComment
      // 
      this.textComment.Location = new System.Drawing.Point(8, 244);
      this.textComment.Multiline = true;
      this.textComment.Name = "textComment";
      this.textComment.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      this.textComment.Size = new System.Drawing.Size(319, 35);
      this.textComment.TabIndex = 14;
      // 
      // buttonOK
      // 
      this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.buttonOK.Enabled = false;
      this.buttonOK.Location = new System.Drawing.Point(19, 294);
      this.buttonOK.Name = "buttonOK";
      this.buttonOK.Size = new System.Drawing.Size(68, 26);
      this.buttonOK.TabIndex = 15;
      this.buttonOK.Text = "OK";
      this.buttonOK.UseVisualStyleBackColor = true;
      this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
      // 
      // buttonCancel
      // 
      this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonCancel.Location = new System.Drawing.Point(135, 294);
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Size = new System.Drawing.Size(68, 26);
      this.buttonCancel.TabIndex = 16;
      this.buttonCancel.Text = "Cancel";
      this.buttonCancel.UseVisualStyleBackColor = true;
      this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
      // 
      // buttonDelete
      // 
      this.buttonDelete.DialogResult = System.Windows.Forms.DialogResult.None;
      this.buttonDelete.Location = new System.Drawing.Point(245, 294);
      this.buttonDelete.Name = "buttonDelete";
      this.buttonDelete.Size = new System.Drawing.Size(68, 26);
      this.buttonDelete.TabIndex = 17;
      this.buttonDelete.Text = "Delete";
      this.buttonDelete.UseVisualStyleBackColor = true;
      this.buttonDelete.Visible = false;
      this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.Location = new System.Drawing.Point(5, 228);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(51, 13);
      this.label3.TabIndex = 14;
      this.label3.Text = "Comment";
      // 
      // buttonColor
      // 
      this.buttonColor.Enabled = false;
      this.buttonColor.Location = new System.Drawing.Point(245, 45);
      this.buttonColor.Name = "buttonColor";
      this.buttonColor.Size = new System.Drawing.Size(82, 27);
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
      this.checkEnabled.Location = new System.Drawing.Point(267, 82);
      this.checkEnabled.Name = "checkEnabled";
      this.checkEnabled.Size = new System.Drawing.Size(65, 17);
      this.checkEnabled.TabIndex = 9;
      this.checkEnabled.Text = "Enabled";
      this.checkEnabled.UseVisualStyleBackColor = true;
      // 
      // checkDisplay
      // 
      this.checkDisplay.AutoSize = true;
      this.checkDisplay.Checked = true;
      this.checkDisplay.CheckState = System.Windows.Forms.CheckState.Checked;
      this.checkDisplay.Enabled = false;
      this.checkDisplay.Location = new System.Drawing.Point(267, 105);
      this.checkDisplay.Name = "checkDisplay";
      this.checkDisplay.Size = new System.Drawing.Size(60, 17);
      this.checkDisplay.TabIndex = 10;
      this.checkDisplay.Text = "Display";
      this.checkDisplay.UseVisualStyleBackColor = true;
      // 
      // numLambda
      // 
      this.numLambda.DecimalPlaces = 4;
      this.numLambda.Enabled = false;
      this.numLambda.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
      this.numLambda.Location = new System.Drawing.Point(144, 199);
      this.numLambda.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
      this.numLambda.Name = "numLambda";
      this.numLambda.Size = new System.Drawing.Size(73, 20);
      this.numLambda.TabIndex = 13;
      this.numLambda.ValueChanged += new System.EventHandler(this.numLambda_ValueChanged);
      // 
      // label6
      // 
      this.label6.AutoSize = true;
      this.label6.Location = new System.Drawing.Point(5, 201);
      this.label6.Name = "label6";
      this.label6.Size = new System.Drawing.Size(135, 13);
      this.label6.TabIndex = 13;
      this.label6.Text = "Terminator binding intensity";
      // 
      // groupStrand
      // 
      this.groupStrand.Controls.Add(this.radioCompStrand);
      this.groupStrand.Controls.Add(this.radioMainStrand);
      this.groupStrand.Enabled = false;
      this.groupStrand.Location = new System.Drawing.Point(8, 40);
      this.groupStrand.Name = "groupStrand";
      this.groupStrand.Size = new System.Drawing.Size(192, 40);
      this.groupStrand.TabIndex = 1;
      this.groupStrand.TabStop = false;
      this.groupStrand.Text = "DNA strand";
      // 
      // radioCompStrand
      // 
      this.radioCompStrand.AutoSize = true;
      this.radioCompStrand.Location = new System.Drawing.Point(83, 16);
      this.radioCompStrand.Name = "radioCompStrand";
      this.radioCompStrand.Size = new System.Drawing.Size(97, 17);
      this.radioCompStrand.TabIndex = 2;
      this.radioCompStrand.TabStop = true;
      this.radioCompStrand.Text = "Complementary";
      this.radioCompStrand.UseVisualStyleBackColor = true;
      // 
      // radioMainStrand
      // 
      this.radioMainStrand.AutoSize = true;
      this.radioMainStrand.Checked = true;
      this.radioMainStrand.Location = new System.Drawing.Point(11, 16);
      this.radioMainStrand.Name = "radioMainStrand";
      this.radioMainStrand.Size = new System.Drawing.Size(48, 17);
      this.radioMainStrand.TabIndex = 1;
      this.radioMainStrand.TabStop = true;
      this.radioMainStrand.Text = "Main";
      this.radioMainStrand.UseVisualStyleBackColor = true;
      this.radioMainStrand.CheckedChanged += new System.EventHandler(this.radioMainStrand_CheckedChanged);
      // 
      // checkSenseKor
      // 
      this.checkSenseKor.AutoSize = true;
      this.checkSenseKor.Checked = true;
      this.checkSenseKor.CheckState = System.Windows.Forms.CheckState.Checked;
      this.checkSenseKor.Enabled = false;
      this.checkSenseKor.Location = new System.Drawing.Point(267, 149);
      this.checkSenseKor.Name = "checkSenseKor";
      this.checkSenseKor.Size = new System.Drawing.Size(42, 17);
      this.checkSenseKor.TabIndex = 11;
      this.checkSenseKor.Text = "Kor";
      this.checkSenseKor.UseVisualStyleBackColor = true;
      // 
      // checkSenseRpo
      // 
      this.checkSenseRpo.AutoSize = true;
      this.checkSenseRpo.Checked = true;
      this.checkSenseRpo.CheckState = System.Windows.Forms.CheckState.Checked;
      this.checkSenseRpo.Enabled = false;
      this.checkSenseRpo.Location = new System.Drawing.Point(267, 172);
      this.checkSenseRpo.Name = "checkSenseRpo";
      this.checkSenseRpo.Size = new System.Drawing.Size(46, 17);
      this.checkSenseRpo.TabIndex = 12;
      this.checkSenseRpo.Text = "Rpo";
      this.checkSenseRpo.UseVisualStyleBackColor = true;
      // 
      // label7
      // 
      this.label7.AutoSize = true;
      this.label7.Location = new System.Drawing.Point(262, 132);
      this.label7.Name = "label7";
      this.label7.Size = new System.Drawing.Size(65, 13);
      this.label7.TabIndex = 11;
      this.label7.Text = "Sensitive to:";
      // 
      // EditTerm
      // 
      this.AcceptButton = this.buttonOK;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.buttonCancel;
      this.ClientSize = new System.Drawing.Size(334, 329);
      this.Controls.Add(this.groupStrand);
      this.Controls.Add(this.label6);
      this.Controls.Add(this.numLambda);
      this.Controls.Add(this.checkSenseRpo);
      this.Controls.Add(this.checkSenseKor);
      this.Controls.Add(this.checkDisplay);
      this.Controls.Add(this.checkEnabled);
      this.Controls.Add(this.buttonColor);
      this.Controls.Add(this.label3);
      this.Controls.Add(this.buttonDelete);
      this.Controls.Add(this.buttonCancel);
      this.Controls.Add(this.buttonOK);
      this.Controls.Add(this.textComment);
      this.Controls.Add(this.groupLocation);
      this.Controls.Add(this.label7);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.textName);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "EditTerm";
      this.Text = "Terminator";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EditTerm_FormClosing);
      this.groupLocation.ResumeLayout(false);
      this.groupLocation.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numEnd)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numBegin)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numLength)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numOffset)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numLambda)).EndInit();
      this.groupStrand.ResumeLayout(false);
      this.groupStrand.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }		 

/// <summary>
/// Builds a new Term from the controls. Nothing is committed if EditSite.Fill or EditSite.Range,
/// which reads numBegin/numEnd into begin and end, returns false. subrecover is cleared first
/// because EditTerm_FormClosing cancels the close while it is true, and buttonOK's DialogResult of
/// OK closes the form after this handler.
/// </summary>
private void buttonOK_Click(object sender, System.EventArgs e)  {
    int begin, end;
    Global.subrecover = false;
    Term term = new Term();
    if( ! EditSite.Fill(term, creation, textName, radioMainStrand, textComment, buttonColor, checkEnabled, checkDisplay)
        || ! EditSite.Range(numBegin, numEnd, out begin, out end)) {
      return;
    }
    term.Begin = begin;
    term.End = end;
    term.Lambda = (double) numLambda.Value;
    term.SenseKor = checkSenseKor.Checked;
    term.SenseRpo = checkSenseRpo.Checked;
    EditSite.Commit(this, term, creation, index);
}

/// <summary>
/// Clears subrecover so EditTerm_FormClosing lets this close through.
/// </summary>
private void buttonCancel_Click(object sender, System.EventArgs e)  {
    Global.subrecover = false;
    Close();
}

/// <summary>
/// Finds the agent by the name in textName, not by index. DialogResult None keeps the form open
/// until the user answers; on Yes the result becomes Abort, and taskchanged is set even when no
/// agent of that name exists.
/// </summary>
private void buttonDelete_Click(object sender, System.EventArgs e)  {
    Agent term = null;
    string message = null;
    
    Global.subrecover = false;
    message = String.Concat("Are you sure you want to delete the terminator '", textName.Text,"' ?");
    DialogResult result = MessageBox.Show(message, "Rivals: Deleting a terminator",MessageBoxButtons.YesNo);

    if( result == DialogResult.Yes) {
      term = Global.task.findAgent(textName.Text);
      if( term != null) {
        Global.task.removeAgent(term);
      }
      else {
        MessageBox.Show("Nothing to delete.", "Rivals: Deleting a terminator");
      }
      DialogResult = DialogResult.Abort;
      Close();
      Global.taskchanged = true;
    }
}


/// <summary>
/// The custom palette is shared through Global.CustomColors, passed in and copied back. The
/// ShowDialog result is not checked, so BackColor takes whatever dialog.Color holds when the dialog
/// closes.
/// </summary>
private void buttonColor_Click(object sender, System.EventArgs e) 
{
  System.Windows.Forms.ColorDialog dialog = new System.Windows.Forms.ColorDialog();
  dialog.AnyColor = true;
  dialog.Color = buttonColor.BackColor;
  dialog.CustomColors = Global.CustomColors;
  dialog.ShowDialog(this);
  buttonColor.BackColor = dialog.Color;
  Array.Copy(dialog.CustomColors, Global.CustomColors, dialog.CustomColors.Length);
}

/// <summary>
/// With init false a location is already set, so choosing another gene clears offset, length, begin
/// and end and stops there. With init true and both offset and length non-zero, the gene is applied
/// through SetEdges, and a gene that yields no valid position is deselected.
/// </summary>
private void comboBoxGene_SelectedIndexChanged(object sender, System.EventArgs e) 
{
  if( init) {
    if( numOffset.Value == Decimal.Zero || numLength.Value == Decimal.Zero) {
      return;
    }
  }
  else {
    init = true;
    lastoffset = 0;
    lastlength = 0;
    lastleft = -1;
    lastright = -1;
    numOffset.Value = Decimal.Zero;
    numLength.Value = Decimal.Zero;
    numBegin.Value = Decimal.Zero;
    numEnd.Value = Decimal.Zero;
    return;
  }
  if( comboBoxGene.SelectedIndex == -1) {
    return;
  }
  lastoffset = Decimal.ToInt32(numOffset.Value);

  // SetEdges sets init to true at its start and clears it only after writing a valid position, so
  // init is read below as its success flag.
  init = false;
  SetEdges();
  if( init != false) {
    comboBoxGene.SelectedIndex = -1;
  }
  else {
    numLambda.Enabled = true;
  }
}

/// <summary>
/// Offsets skip zero, so a step onto zero jumps across it: going down from 1 lands on -1. While
/// init is set, the value is only corrected and recorded until a gene and length exist. Otherwise
/// SetEdges runs, and if it fails the last accepted offset is written back.
/// </summary>
private void numOffset_ValueChanged(object sender, System.EventArgs e) 
{
  if( init) {
    if( numOffset.Value == Decimal.Zero) {
      if( lastoffset != 0) {
        numOffset.Value = (lastoffset > 0) ? -1 : 1;
      }
      lastoffset = Decimal.ToInt32(numOffset.Value);
    }
    if( comboBoxGene.SelectedIndex == -1 || numLength.Value == Decimal.Zero) {
      return;
    }
  }
  else if( numOffset.Value == Decimal.Zero) {
    // Writing the value raises this handler again, so init is held true around the write.
    init = true;
    numOffset.Value = (lastoffset > 0) ? -1 : 1;
    init = false;
  }
  SetEdges();
  if( !init) {
    numLambda.Enabled = true;
    lastoffset = Decimal.ToInt32(numOffset.Value);
  }
  else {
    numOffset.Value = lastoffset;
  }
}

/// <summary>
/// Records the length without recomputing while no gene or offset is set. A zero length is raised
/// to 1, and a length SetEdges rejects is replaced by lastlength.
/// </summary>
private void numLength_ValueChanged(object sender, System.EventArgs e) 
{
  
  if( init && (comboBoxGene.SelectedIndex == -1 || numOffset.Value == Decimal.Zero)) {
    lastlength = Decimal.ToInt32(numLength.Value);
    return;
  }
  
  if( numLength.Value == Decimal.Zero) {
    init = true;
    numLength.Value = Decimal.One;
    lastlength = 1;
  }
  SetEdges();
  if( !init) {
    numLambda.Enabled = true;
    lastlength = Decimal.ToInt32(numLength.Value);
  }
  else {
    numLength.Value = lastlength;
  }
}

/// <summary>
/// Clamps the typed Begin against End and numLength's maximum, writes it back, and lets
/// Position2Offset refresh gene, offset and length. During init, a value equal to lastleft+1 is one
/// the code just wrote, so it is ignored.
/// </summary>
private void numBegin_ValueChanged(object sender, System.EventArgs e) 
{
  if( init) {
    if( numEnd.Value == Decimal.Zero) {
      return;
    }
    if( numBegin.Value == lastleft + 1) {
      return;
    }
  }
  
  int left = Decimal.ToInt32(numBegin.Value) - 1;
  int right = Decimal.ToInt32(numEnd.Value) - 1;
  int seqlong = Global.task.Sequence.Length;

  // Only a user edit inside the sequence updates lastleft.
  if( !init && left >= 0 && left < seqlong) {
    lastleft = left;
  }
  int maxlength = Decimal.ToInt32(numLength.Maximum);

  int circular = Global.task.Circular;
  // Linear case example: End 1500 and Begin 100 with a maximum of 1000 give a length of 1401, so
  // left becomes 1500-1000+1 = 501.
  if( circular == 0) {
    if( left < 0) {
      left = 0;
    }
    else if( left >= seqlong) {
      left = seqlong - 1;
    }
    if( left > right) {
      left = right;
    }
    if( right - left + 1 > maxlength) {
      left = right - maxlength + 1;
    }
  }
  else {
    if( left <= right) {
      if( right - left + 1 > maxlength) {
        left = right - maxlength + 1;
      }
    }
    else {
      // Wrapped case example: seqlong 5000, left 4500 and right 600 give 600+5000-4500+1 = 1101,
      // so left becomes 600+5000-1000+1 = 4601, a length of exactly 1000.
      if( right + seqlong - left + 1 > maxlength) {
        left = right + seqlong - maxlength + 1;
      }
    }
    if( left < 0) {
      left += seqlong;
    }
    if( left >= seqlong) {
      left -= seqlong;
    }
  }
  // init is set before the write so the event it raises returns early; it stays true unless
  // Position2Offset succeeds.
  init = true;
  numBegin.Value = left + 1;
  
  if( Position2Offset(left, right)) {
    lastoffset = Decimal.ToInt32(numOffset.Value);
    lastlength = Decimal.ToInt32(numLength.Value);
  }
}

/// <summary>
/// Mirror of numBegin_ValueChanged for End: the value is clamped against Begin and the length
/// limit, written back under init, and then Position2Offset refreshes the other fields.
/// </summary>
private void numEnd_ValueChanged(object sender, System.EventArgs e) 
{
  if( init) {
    if( numBegin.Value == Decimal.Zero) {
      return;
    }
    if( numEnd.Value == lastright + 1) {
      return;
    }
  }
  
  int left = Decimal.ToInt32(numBegin.Value) - 1;
  int right = Decimal.ToInt32(numEnd.Value) - 1;
  int seqlong = Global.task.Sequence.Length;

  if( !init && right >= 0 && right < seqlong) {
    lastright = right;
  }
  int maxlength = Decimal.ToInt32(numLength.Maximum);

  int circular = Global.task.Circular;
  if( circular == 0) {
    if( right < 0) {
      right = 0;
    }
    else if( right >= seqlong) {
      right = seqlong - 1;
    }
    if( left > right) {
      right = left;
    }
    if( right - left + 1 > maxlength) {
      right = left + maxlength - 1;
    }
  }
  else {
    if( left <= right) {
      if( right - left + 1 > maxlength) {
        right = left + maxlength - 1;
      }
    }
    else {
      if( right + seqlong - left + 1 > maxlength) {
        // Example: seqlong 5000, left 4500 and right 600 give right = 4500-5000+1000-1 = 499, a
        // length of 499+5000-4500+1 = 1000.
        right = left - seqlong + maxlength - 1;
      }
    }
    if( right < 0) {
      right += seqlong;
    }
    if( right >= seqlong) {
      right -= seqlong;
    }
  }
  init = true;
  numEnd.Value = right + 1;
  
  if( Position2Offset(left, right)) {
    lastoffset = Decimal.ToInt32(numOffset.Value);
    lastlength = Decimal.ToInt32(numLength.Value);
  }
}

/// <summary>
/// Turns gene, signed offset, length and direction into 0-based left/right and shows them. On the
/// main strand upstream, offset -1 ends the terminator just before the gene's Begin and +1 ends it
/// on Begin; e.g. Begin 1000, offset -20, length 30 gives right 980, left 951. Downstream counts
/// from End, and the complementary strand mirrors both.
/// </summary>
private void SetEdges() 
{
  string name = null;
  Agent gene = null;
  
  init = true;

  int circular = Global.task.Circular;
  int seqlong = Global.task.Sequence.Length;
  int offset = Decimal.ToInt32(numOffset.Value);
  int length = Decimal.ToInt32(numLength.Value);
  if( length == 0 || offset == 0 || comboBoxGene.SelectedIndex < 0) {
    return;
  }
  name = comboBoxGene.SelectedItem.ToString();
  gene = Global.task.findAgent(name);
  if( gene == null) {
    return;
  }
  int begin = gene.Begin;
  int end = gene.End;
  // A gene crossing the origin is unrolled on a circular sequence; on a linear one it cannot be
  // used, and init stays true.
  if( begin > end) {
    if( circular != 0) {
      end += circular;
    }
    else {
      return;
    }
  }

  int left, right;
  if( gene.Strand) {
    if( upstream) {
      int offset1 = offset;
      if( offset1 > 0) {
        offset1 += -1;
      }
        right = begin + offset1;
        left = right - length + 1;
      }
    else {
      int offset1;
      if( offset < 0) {
        offset1 = offset + 1;
        }
        else {
          offset1 = offset;
        }
        left = end + offset1;
        right = left + length - 1;
      }
    }
  else {
    if( upstream) {
      int offset1;
      if( offset > 0) {
        offset1 = offset - 1;
      }
      else {
        offset1 = offset;
      }
      left = end - offset1;
      right = left + length - 1;
    }
    else {
      int offset1 = offset;
      if( offset1 < 0) {
        offset1 += 1;
        }
        right = begin - offset1;
        left = right - length + 1;
      }
    }
  // A linear sequence rejects positions outside it, while a circular one wraps them by Circular
  // below.
  if( circular == 0 && (left < 0 || left >= seqlong || right < 0 || right >= seqlong || left > right)) {
    return;
  }
  if( left < 0) {
    left += circular;
  }
  else if( left >= seqlong) {
    left -= circular;
  }
  if( right < 0) {
    right += circular;
  }
  else if( right >= seqlong) {
    right -= circular;
  }
  
  // last* are updated before each write, so the Begin/End handlers see init true and value ==
  // last+1 and return without recomputing.
  if( left != lastleft) {
    lastleft = left;
    numBegin.Value = left + 1;
  }
  if( right != lastright) {
    lastright = right;
    numEnd.Value = right + 1;
  }
  init = false;
}

/// <summary>
/// Inverse of SetEdges: scans the genes for the nearest one the 0-based range lies upstream or
/// downstream of, then writes length, gene, direction and offset. Invalid bounds return false
/// before anything is written.
/// </summary>
private bool Position2Offset(int begin, int end) 
{
  int minupoffset;
  int mindoffset;
  int seqlong;
  int circular, ind, delta;
  Agent upagent, downagent, agent = null;

  circular = Global.task.Circular;
  if( begin < 0 || ( begin > end && circular == 0) || end >= Global.task.Sequence.Length) {
    return false;
  }
  int nlong = Global.task.NumAgents;
  seqlong = Global.task.Sequence.Length;
  // Both minima start at the sequence length, so any real offset is smaller. mindoffset pairs with
  // upagent and minupoffset with downagent.
  mindoffset = seqlong;
  minupoffset = seqlong;
  upagent = null;
  downagent = null;
  // The larger overlap limit minus one is how far into a gene the terminator may reach; after the
  // zero skip this matches SetLabel's range. E.g. limit 3: end = Begin+2 gives delta 2, shifted to
  // 3.
  int over = Math.Max(Global.config.PEPover, Global.config.NEPover);
  if( over > 0) {
    over -= 1;
  }
  for(ind = 0; ind < nlong; ind++) {
    agent = Global.task.getAgent(ind);
    if( agent.Type != AgentTypes.TypeGene) {
      continue;
    }
    if( agent.Strand) {
      // Mirrors SetEdges: end 980 before Begin 1000 gives -20, and end equal to Begin gives 0,
      // shifted to +1.
      if( end <= agent.Begin + over) {
        delta = end - agent.Begin;
        if( delta >= 0) {
          delta += 1;
        }
        // The strict comparison keeps the earlier gene on a tie.
        if( Math.Abs(delta) < Math.Abs(mindoffset)) {
          upagent = agent;
          mindoffset = delta;
        }
      }
      else if( circular != 0 && end <= agent.Begin + circular + over) {
        // On a circular sequence the gene is also tried one turn further on, for terminators near
        // the end of the sequence before genes near its start.
        delta = end - agent.Begin - circular;
        if( delta >= 0) {
          delta += 1;
        }
        if( Math.Abs(delta) < Math.Abs(mindoffset)) {
          upagent = agent;
          mindoffset = delta;
        }
      }
      // Downstream counts from End, with 0 shifted to -1, so begin = End+1 gives offset 1.
      if( begin >= agent.End - over) {
        delta = begin - agent.End;
        if( delta <= 0) {
          delta -= 1;
        }
        if( Math.Abs(delta) < Math.Abs(minupoffset)) {
          downagent = agent;
          minupoffset = delta;
        }
      }
      else if( circular != 0 && begin >= agent.End - circular - over) {
        delta = begin - agent.End + circular;
        if( delta <= 0) {
          delta -= 1;
        }
        if( Math.Abs(delta) < Math.Abs(minupoffset)) {
          downagent = agent;
          minupoffset = delta;
        }
      }
    }
    else {
      // Complementary strand: upstream lies after End and downstream before Begin, with the deltas
      // mirrored.
      if( begin >= agent.End - over) {
        delta = agent.End - begin;
        if( delta >= 0) {
          delta += 1;
        }
        if( Math.Abs(delta) < Math.Abs(mindoffset)) {
          upagent = agent;
          mindoffset = delta;
        }
      }
      else if( circular != 0 && begin >= agent.End - circular - over) {
        delta = agent.End - circular - begin;
        if( delta >= 0) {
          delta += 1;
        }
        if( Math.Abs(delta) < Math.Abs(mindoffset)) {
          upagent = agent;
          mindoffset = delta;
        }
      }
      if( end <= agent.Begin + over) {
        delta = agent.Begin - end;
        if( delta <= 0) {
          delta -= 1;
        }
        if( Math.Abs(delta) < Math.Abs(minupoffset)) {
          downagent = agent;
          minupoffset = delta;
        }
      }
      else if( circular != 0 && end <= agent.Begin + circular + over) {
        delta = agent.Begin + circular - end;
        if( delta <= 0) {
          delta -= 1;
        }
        if( Math.Abs(delta) < Math.Abs(minupoffset)) {
          downagent = agent;
          minupoffset = delta;
        }
      }
    }
  }
  int l;
  l = end - begin + 1;
  if( l < 0) {
    l += circular;
  }
  // init stays true while controls are written and is cleared only on success.
  init = true;
  lastlength = l;
  numLength.Value = l;
  if( upagent != null && downagent != null) {
    // Upstream wins when both directions are equally close.
    if( Math.Abs(mindoffset) <= Math.Abs(minupoffset)) {
      upstream = true;
      SetLabel();
      comboBoxGene.SelectedItem = upagent.Name;
      numOffset.Value = mindoffset;
      lastoffset = mindoffset;
    }
    else {
      upstream = false;
      SetLabel();
      comboBoxGene.SelectedItem = downagent.Name;
      numOffset.Value = minupoffset;
      lastoffset = minupoffset;
    }
  }
  else if( upagent != null) {
    upstream = true;
    SetLabel();
    comboBoxGene.SelectedItem = upagent.Name;
    numOffset.Value = mindoffset;
    lastoffset = mindoffset;
  }
  else if( downagent != null) {
    upstream = false;
    SetLabel();
    comboBoxGene.SelectedItem = downagent.Name;
    numOffset.Value = minupoffset;
    lastoffset = minupoffset;
  }
  else {
    // No nearby gene: the length has already been written, and init stays true.
    return false;
  }
  init = false;
  return true;
}

/// <summary>
/// Sets the label and the offset range for the direction. Upstream offsets run from far negative up
/// to the overlap limit into the gene; downstream offsets are the reverse. init is held true
/// because a new range can clamp the value and raise ValueChanged, and is then restored.
/// </summary>
private void SetLabel() 
{
  int over;
  string label;
  decimal max, min;

  if( upstream) {
    label = "upstream";
  }
  else {
    label = "downstream";
  }
  labelOffset.Text = label;
  over = Math.Max(Global.config.PEPover, Global.config.NEPover);
  bool wf = init;
  init = true;
  max = (upstream) ? over : 10000000;
  numOffset.Maximum = max;
  min = -((upstream) ? 10000000 : over);
  numOffset.Minimum = min;
  init = wf;
}

/// <summary>
/// Any strand change resets the colour to that strand's default, replacing a colour picked earlier.
/// </summary>
private void radioMainStrand_CheckedChanged(object sender, System.EventArgs e) {
  System.Drawing.Color c;
  if( radioMainStrand.Checked) {
    c = System.Drawing.Color.FromArgb(unchecked((int)0xff30c860));
  }
  else {
    c = System.Drawing.Color.FromArgb(-15671072);
  }
  buttonColor.BackColor = c;
}

/// <summary>
/// The first name edit unlocks the other inputs; the edit constructor raises it too by setting the
/// name.
/// </summary>
private void textName_TextChanged(object sender, System.EventArgs e) {
  groupStrand.Enabled = true;
  groupLocation.Enabled = true;
  buttonColor.Enabled = true;
  checkEnabled.Enabled = true;
  checkDisplay.Enabled = true;
  checkSenseKor.Enabled = true;
  checkSenseRpo.Enabled = true;
}

/// <summary>
/// OK is only ever enabled here, never disabled again.
/// </summary>
private void numLambda_ValueChanged(object sender, System.EventArgs e) 
{
  if( numLambda.Value > Decimal.Zero) {
    buttonOK.Enabled = true;
  }
}

/// <summary>
/// Cancels one close while subrecover is true and clears it, so the next close succeeds.
/// </summary>
private void EditTerm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e) 
{
  if( Global.subrecover) {
    Global.subrecover = false;
    e.Cancel = true;
  }
}

/// <summary>
/// Flipping direction changes what the offset means, so a set position (init false) is cleared
/// first. The handlers stay quiet because init is true, and it remains true until a new valid
/// position is entered.
/// </summary>
private void labelOffset_DoubleClick(object sender, System.EventArgs e) 
{
  if( ! init) {
    init = true;
    lastoffset = 0;
    lastlength = 0;
    lastleft = -1;
    lastright = -1;
    numOffset.Value = Decimal.Zero;
    numLength.Value = Decimal.Zero;
    numBegin.Value = Decimal.Zero;
    numEnd.Value = Decimal.Zero;
    comboBoxGene.SelectedIndex = -1;
  }
  upstream = ! upstream;
  SetLabel();
}

/// <summary>
/// Underlines labelOffset while the pointer is over it; MouseLeave removes the underline.
/// </summary>
private void labelOffset_MouseEnter(object sender, System.EventArgs e) 
{
  labelOffset.Font = new System.Drawing.Font(labelOffset.Font, labelOffset.Font.Style | FontStyle.Underline);
}

private void labelOffset_MouseLeave(object sender, System.EventArgs e) 
{
  labelOffset.Font = new System.Drawing.Font(labelOffset.Font, labelOffset.Font.Style & ~FontStyle.Underline);
}

 private System.Windows.Forms.Label label1;

 private System.Windows.Forms.Label label2;

 private System.Windows.Forms.Label label3;

 private System.Windows.Forms.Label label4;

 private System.Windows.Forms.Label label5;

 private System.Windows.Forms.Label label6;

 private System.Windows.Forms.Label labelOffset;

 private System.Windows.Forms.TextBox textName;

 private System.Windows.Forms.NumericUpDown numLambda;


 private System.Windows.Forms.NumericUpDown numOffset;

 private System.Windows.Forms.TextBox textComment;

 private System.Windows.Forms.Button buttonOK;

 private System.Windows.Forms.Button buttonCancel;

 private System.Windows.Forms.Button buttonDelete;

 private System.Windows.Forms.Button buttonColor;

 private System.Windows.Forms.CheckBox checkEnabled;

 private System.Windows.Forms.CheckBox checkDisplay;

 private System.Windows.Forms.GroupBox groupLocation;

 private System.Windows.Forms.NumericUpDown numLength;

 private System.Windows.Forms.ComboBox comboBoxGene;

 private System.Windows.Forms.NumericUpDown numBegin;

 private System.Windows.Forms.NumericUpDown numEnd;

 private System.Windows.Forms.GroupBox groupStrand;

 private System.Windows.Forms.RadioButton radioMainStrand;

 private System.Windows.Forms.RadioButton radioCompStrand;

 private System.Windows.Forms.CheckBox checkSenseKor;

 private System.Windows.Forms.CheckBox checkSenseRpo;

 private System.Windows.Forms.Label label7;
 /// <summary>
 /// True when creating a new terminator rather than editing one.
 /// </summary>
 private bool creation;
 /// <summary>
 /// Index of the agent being edited, or -1 when creating.
 /// </summary>
 private int index;

 /// <summary>
 /// Last offset that gave a valid position; used for rollback and to tell which way a step onto
 /// zero was heading.
 /// </summary>
 private int lastoffset;

 /// <summary>
 /// Last accepted length, restored when SetEdges rejects a new one.
 /// </summary>
 private int lastlength;

 /// <summary>
 /// Last 0-based left and right shown, -1 meaning none; the Begin/End handlers ignore a value equal
 /// to these plus one.
 /// </summary>
 private int lastleft;

 private int lastright;

 /// <summary>
 /// True while code is setting controls or no valid location exists; the handlers treat changes as
 /// programmatic then.
 /// </summary>
 private bool init;

 /// <summary>
 /// Whether the offset counts upstream of the gene; it drives SetEdges, SetLabel and
 /// Position2Offset's output.
 /// </summary>
 private bool upstream;

 private System.ComponentModel.Container components;
}
}
