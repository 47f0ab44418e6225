/*
 * Creates or edits one external Rpo source agent. The parameterless constructor fills a blank form
 * with defaults from the first enabled Rpo type in Global.config. The index constructor loads an
 * existing EnhancedRepoAgent and turns its stored positions into the form's relative fields. The
 * transcription start appears both as a one-based position in textTrPoint and as a gene in
 * comboBoxGene plus a signed offset in numTrPoint; Position2Offset and Offset2Position convert
 * between the two, and upstream chooses which gene end the offset counts from. The shared init
 * flag makes value-change handlers ignore updates made from code, and controls unlock in stages:
 * name, then location, then a positive intensity, then OK.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace rivals
{
    public partial class EditERpo : Form
    {
        /// <summary>
        /// True for a new source and false when editing; both EditSite.Fill and EditSite.Commit
        /// receive it.
        /// </summary>
        private bool creation;
        /// <summary>
        /// Index of the agent being edited, or -1 when creating; it goes to EditSite.Commit.
        /// </summary>
        private int index;
        /// <summary>
        /// Last nonzero offset that gave a valid position. Its sign tells numTrPoint_ValueChanged
        /// which way the user was stepping on reaching zero; 0 means no valid offset yet.
        /// </summary>
        private int lastoffset;
        /// <summary>
        /// Last accepted values of numLeft and numRight. They restore a value that would put left
        /// above right, and their sign picks the direction in which zero is skipped.
        /// </summary>
        private int left;
        private int right;
        /// <summary>
        /// While true, handlers ignore changes made from code. It is set around programmatic
        /// updates and cleared once a location resolves.
        /// </summary>
        private bool init;
        /// <summary>
        /// Chooses which gene end offsets count from, and the range SetLabel gives numTrPoint.
        /// </summary>
        private bool upstream;

        /// <summary>
        /// If the agent is not an ERpo, no gene exists, or its start cannot be placed relative to a
        /// gene, a message is shown and the form stays partly filled with OK disabled.
        /// </summary>
        public EditERpo(int index)
        {
            try
            {
                InitializeComponent();
                // Set before any control changes, so handlers fired by the assignments below
                // return early.
                init = true;

                // The as cast yields null for any other agent class, so the check covers both a
                // wrong class and a wrong Type.
                EnhancedRepoAgent erpo = Global.task.getAgent(index) as EnhancedRepoAgent;
                if (erpo != null && erpo.Type == AgentTypes.TypeERpo)
                {
                    textName.Text = erpo.Name;
                    textName.Enabled = false;
                    groupStrand.Enabled = true;
                    // Changing the radios can fire radioMainStrand_CheckedChanged, which under
                    // init only repaints the colour button.
                    radioMainStrand.Checked = erpo.Strand;
                    radioCompStrand.Checked = !erpo.Strand;
                    groupLocation.Enabled = true;
                    // Selection of gene as the source of Erpo
                    comboBoxGene.Items.Clear();
                    int NumOfAgentsLib = Global.task.NumAgents;
                    for (int jj = 0; jj < NumOfAgentsLib; jj++)
                    {
                        Agent agent = Global.task.getAgent(jj);
                        if (agent.Type == AgentTypes.TypeGene) comboBoxGene.Items.Add(agent.Name);
                    }
                    // A location can only be shown relative to a gene, so without one the form
                    // stops here.
                    if (comboBoxGene.Items.Count == 0)
                    {
                        MessageBox.Show("Please add at least one gene.", "Rivals: Data entry error");
                        return;
                    }
                    // Start of transcription
                    if (!Position2Offset(erpo.Tcenter))
                    {
                        MessageBox.Show("Invalid start of transcription.", "Rivals: Data entry error");
                        return;
                    }
                    // Position2Offset has already chosen the gene and offset for the stored
                    // zero-based start, and on success it clears init. The assignments below
                    // therefore run their ValueChanged handlers.
                    SetLabel();
                    // Seeds the zero-skip logic with the loaded offset.
                    lastoffset = (int)numTrPoint.Value;
                    // Tcenter is zero-based and the text is one-based: Tcenter 99 shows "100".
                    textTrPoint.Text = String.Format("{0}", erpo.Tcenter + 1);
                    buttonColor.Enabled = true;
                    // Applied after the strand radios so the stored colour replaces whatever their
                    // handler set.
                    buttonColor.BackColor = System.Drawing.Color.FromArgb(erpo.Color);
                    checkEnabled.Enabled = true;
                    checkEnabled.Checked = erpo.Enabled;
                    checkDisplay.Enabled = true;
                    checkDisplay.Checked = erpo.Display;
                    numLambda.Enabled = true;
                    numLambda.Value = (decimal)erpo.Lambda;
                    numRate.Enabled = true;
                    numRate.Value = (decimal)erpo.Rate;
                    numLeft.Enabled = true;
                    numRight.Enabled = true;
                    // Left and right relative to the position of transcription start
                    int circular = Global.task.Circular;
                    int begin = erpo.Begin;
                    int end = erpo.End;
                    int tcenter = erpo.Tcenter;
                    // On a circular sequence, an end before the begin means the span crosses the
                    // origin, so one turn is added to make the arithmetic linear; the start is
                    // taken on the turn nearest the begin.
                    if (circular != 0 && begin > end) end = end + circular;
                    tcenter = EditSite.NearestTurn(tcenter, begin, circular);
                    // Bounds become offsets from the start with no zero. On the main strand, start
                    // 100 with begin 60 and end 140 gives left 60-100 = -40 and right 140-100+1 =
                    // 41. A begin of 100 gives 0, which becomes 1.
                    if (erpo.Strand)
                    {
                        left = begin - tcenter;
                        if (left >= 0) left++;
                        right = end - tcenter + 1;
                        if (right <= 0) right--;
                    }
                    else
                    {
                        // The complementary strand counts the other way. Start 100 with begin 60
                        // and end 140 gives left 100-140 = -40 and right 100-60+1 = 41.
                        left = tcenter - end;
                        if (left >= 0) left++;
                        right = tcenter - begin + 1;
                        if (right <= 0) right--;
                    }
                    numLeft.Value = left;
                    numRight.Value = right;
                    textComment.Text = erpo.Comment;
                    buttonOK.Enabled = true;
                    buttonDelete.Visible = true;
                    // The creation is false in case of editing a source
                    creation = false;
                    this.index = index;
                    init = false;
                }
                else
                {
                    MessageBox.Show("EditERpo error - invalid external Rpo source.");
                    return;
                }
            }
            catch
            {
                // Any exception, such as a loaded value outside a NumericUpDown range, disposes
                // the form before rethrowing.
                this.Dispose();
                throw;
            }
        }

        public EditERpo()
        {
            try
            {
                InitializeComponent();
                init = true;
                // A new source starts in upstream mode, and SetLabel sets the matching numTrPoint
                // range.
                upstream = true;
                SetLabel();
                lastoffset = 0;
                // A zero offset means no location has been chosen yet.
                numTrPoint.Value = 0;
                // Selection of gene as the source of Erpo
                comboBoxGene.Items.Clear();
                int NumOfAgentsLib = Global.task.NumAgents;
                for (int jj = 0; jj < NumOfAgentsLib; jj++)
                {
                    Agent agent = Global.task.getAgent(jj);
                    if (agent.Type == AgentTypes.TypeGene) comboBoxGene.Items.Add(agent.Name);
                }
                // Take the first enabled Rpo type for defaults
                int index;
                // Stops at the lowest index where get_NEPRpo is true; if there is none, index ends
                // at RpoCount.
                for (index = 0; index < Global.config.RpoCount; index++)
                {
                    if (!Global.config.get_NEPRpo(index)) continue;
                    break;
                }
                if (index >= Global.config.RpoCount)
                {
                    MessageBox.Show("You must enable at least one Rpo type.");
                    // Returning here leaves the defaults unset and the form still in init.
                    return;
                }
                // An intensity of 0 keeps OK disabled until numLambda_ValueChanged sees a positive
                // value.
                numLambda.Value = 0;
                // Rate, left and right defaults come from the chosen Rpo type's entries in
                // Global.config.
                numRate.Value = (decimal)Global.config[index];
                left = Global.config.get_LeftRpo(index);
                numLeft.Value = left;
                right = Global.config.get_RightRpo(index);
                numRight.Value = right;
                buttonColor.BackColor = System.Drawing.Color.Yellow;
                // init is not cleared here. Handlers stay quiet until a location resolves through
                // Position2Offset, comboBoxGene_SelectedIndexChanged or numTrPoint_ValueChanged.
                creation = true;
                this.index = -1;
            }
            catch
            {
                this.Dispose();
                throw;
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Cleared first, so only a value set during this click makes EditERpo_FormClosing
            // cancel the close that buttonOK's DialogResult.OK triggers.
            Global.subrecover = false;
            EnhancedRepoAgent erpo = new EnhancedRepoAgent();
            // The && short-circuits: Site runs only if Fill succeeds, and Commit only if both do.
            // The agent is always a new object, even when editing.
            if (EditSite.Fill(erpo, creation, textName, radioMainStrand, textComment, buttonColor, checkEnabled, checkDisplay)
                && EditSite.Site(erpo, textTrPoint, numLeft, numRight, numLambda, numRate))
                EditSite.Commit(this, erpo, creation, index);
        }

        private void textTrPoint_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Passes Position2Offset as the callback that turns a typed position into a gene and
            // offset.
            EditSite.TypedStart(textTrPoint, e, Position2Offset);
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Cleared so EditERpo_FormClosing does not keep the dialog open.
            Global.subrecover = false;
            Close();
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            // buttonDelete has DialogResult.None, so answering No leaves the form open.
            Agent agent = null;
            string message;
            DialogResult result;

            Global.subrecover = false;
            message = "Are you sure you want to delete " +
                "the ERpo '" + textName.Text + "' ?";

            result = MessageBox.Show(message, "Rivals: Deleting an external source",
                MessageBoxButtons.YesNo);
            if (result == DialogResult.Yes)
            {
                // Looks the agent up by its displayed name, not by the stored index.
                agent = Global.task.findAgent(textName.Text);
                if (agent != null) Global.task.removeAgent(agent);
                else MessageBox.Show("Nothing to delete.", "Rivals: Deleting an external source");
                // Abort is returned and taskchanged is set whether or not an agent was found.
                DialogResult = DialogResult.Abort;
                Close();
                Global.taskchanged = true;
            }
        }
        // Strand changed, reset transcription start and set color accordingly
        private void radioMainStrand_CheckedChanged(object sender, EventArgs e)
        {
            // Only radioMainStrand is wired, but switching to either radio changes its Checked
            // state, so every strand switch arrives here.
            Color color;
            if (radioMainStrand.Checked) color = System.Drawing.Color.Yellow;
            else color = System.Drawing.Color.Yellow;
            buttonColor.BackColor = color;
            // Under init (while loading), only the colour changes.
            if (init) return;
            // A strand switch otherwise voids the location. Position, offset and gene are cleared
            // under init, and the direction returns to upstream.
            init = true;
            lastoffset = 0;
            textTrPoint.Clear();
            numTrPoint.Value = 0;
            comboBoxGene.SelectedIndex = -1;
            upstream = true;
            SetLabel();
        }

        private void buttonColor_Click(object sender, EventArgs e)
        {
            ColorDialog colorDlg = null;
            colorDlg = new ColorDialog();
            colorDlg.AnyColor = true;
            // Opens on the current button colour and the shared custom colours.
            colorDlg.Color = buttonColor.BackColor;
            // Just to save time time to open a custom dialogue
            colorDlg.CustomColors = Global.CustomColors;
            // Open a color dialogue
            colorDlg.ShowDialog(this);
            buttonColor.BackColor = colorDlg.Color;
            // Copies the custom colours back so the next colour dialog opens with them.
            Array.Copy(colorDlg.CustomColors, Global.CustomColors, colorDlg.CustomColors.Length);
        }

        private void comboBoxGene_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Under init, with neither an offset nor a typed position, a gene choice has nothing
            // to place.
            if (init && numTrPoint.Value == 0 && textTrPoint.Text.Trim().Length == 0) return;
            if (comboBoxGene.SelectedIndex != -1)
            {
                init = true;
                // Recomputes the position from the new gene and the current offset and direction.
                // Only an in-range result updates the text, lastoffset and intensity.
                int pos = Offset2Position();
                if (pos >= 0 && pos < Global.task.Sequence.Length)
                {
                    textTrPoint.Text = String.Format("{0}", pos + 1);
                    lastoffset = (int)numTrPoint.Value;
                    numLambda.Enabled = true;
                    init = false;
                }
            }
        }

        private void numTrPoint_ValueChanged(object sender, EventArgs e)
        {
            // Under init, ignores a zero offset and also any change made while neither a gene nor
            // a typed position exists.
            if (init && ((numTrPoint.Value == 0) ||
                (comboBoxGene.SelectedIndex == -1 && textTrPoint.Text.Trim().Length == 0))) return;
            // Zero is skipped in the direction of travel. With lastoffset 1, stepping down to 0
            // lands on -1; with lastoffset -1, stepping up lands on 1. With lastoffset 0 there is
            // no valid offset to step from.
            if (numTrPoint.Value == 0)
            {
                if (lastoffset == 0) return;
                int sign;
                if (lastoffset > 0) sign = -1;
                else sign = 1;
                // Setting the value re-enters this handler; init is held around it so the nested
                // call follows the checks at the top.
                init = true;
                numTrPoint.Value = sign;
                init = false;
            }
            int pos = Offset2Position();
            // An out-of-range position leaves the text and lastoffset unchanged.
            if (pos >= 0 && pos < Global.task.Sequence.Length)
            {
                textTrPoint.Text = String.Format("{0}", pos + 1);
                lastoffset = (int)numTrPoint.Value;
                numLambda.Enabled = true;
                init = false;
            }
        }

        private void numLeft_ValueChanged(object sender, EventArgs e)
        {
            if (init) return;
            // Zero is skipped away from the previous value: from a negative left, stepping up
            // lands on 1; otherwise it lands on -1.
            if (numLeft.Value == 0)
            {
                int sign;
                if (left < 0) sign = 1;
                else sign = -1;
                left = sign;
                numLeft.Value = left;
            }
            // Keeps left at or below right by restoring the last accepted left. Setting Value
            // re-enters this handler with that value.
            if (numLeft.Value > numRight.Value)
            {
                numLeft.Value = left;
            }
            else left = (int)numLeft.Value;
        }

        private void numRight_ValueChanged(object sender, EventArgs e)
        {
            if (init) return;
            // Mirrors numLeft_ValueChanged: zero is skipped away from the previous right, and a
            // value below numLeft reverts to the stored right.
            if (numRight.Value == 0)
            {
                int sign;
                if (right < 0) sign = 1;
                else sign = -1;
                right = sign;
                numRight.Value = right;
            }
            if (numLeft.Value > numRight.Value)
            {
                numRight.Value = right;
            }
            else right = (int)numRight.Value;
        }

        /// <summary>
        /// Turns a zero-based position into a gene and signed offset. Each gene is tried as an
        /// upstream candidate (genec, minleft) and a downstream candidate (genei, minright), and
        /// each side keeps the smallest absolute offset. Returns false when pos is out of range or
        /// no gene qualifies.
        /// </summary>
        private bool Position2Offset(int pos)
        {
            int num;
            Agent agent;
            int minleft;
            int minright;
            int distance;

            Agent genec;
            Agent genei;

            int circular = Global.task.Circular;
            if (pos < 0 || pos >= Global.task.Sequence.Length) return false;

            int NumOfAgentsLib = Global.task.NumAgents;
            // Starting at the sequence length means any real candidate is nearer. Ties keep the
            // first gene found because the comparison is strict.
            minleft = Global.task.Sequence.Length;
            minright = Global.task.Sequence.Length;
            // Limits how far past the first base (upstream) or before the last base (downstream)
            // an offset may reach. HalfOverlap 5 gives distance 4, so pos may reach Begin+4, an
            // offset of 5, which matches SetLabel's Maximum.
            int HalfOverlap = Global.config.NEPover;

            genec = null;
            genei = null;

            for (int jj = 0; jj < NumOfAgentsLib; jj++)
            {
                agent = Global.task.getAgent(jj);
                if (agent.Type != AgentTypes.TypeGene) continue;

                // Main strand: upstream counts from Begin and downstream from End.
                if (agent.Strand)
                {
                    // In case there is no overlap define it to be 0
                    if (HalfOverlap < 0)
                        distance = HalfOverlap - 0;
                    else
                        distance = HalfOverlap - 1;

                    // In one gene
                    if (pos <= agent.Begin + distance)
                    {
                        // With Begin 50, pos 50 gives 1 and pos 49 gives -1.
                        num = pos - agent.Begin;
                        if (num >= 0) num = (num + 1);
                        if (Math.Abs(num) < Math.Abs(minleft))
                        {
                            genec = agent;
                            minleft = num;
                        }
                    }
                    // In two genes (circular)
                    else if (circular != 0)
                    {
                        // In case there is no overlap define it to be 0
                        if (HalfOverlap < 0)
                            distance = HalfOverlap - 0;
                        else
                            distance = HalfOverlap - 1;

                        // Only when the plain test fails, the gene is tried one turn later. With
                        // circular 1000, Begin 5 and pos 990: 990 ≤ 1009, so num = 990-1005 = -15.
                        if (pos <= agent.Begin + circular + distance)
                        {
                            num = pos - (agent.Begin + circular);
                            if (num >= 0) num = (num + 1);
                            if (Math.Abs(num) < Math.Abs(minleft))
                            {
                                genec = agent;
                                minleft = num;
                            }
                        }
                    }

                    // In case there is no overlap define it to be 0
                    if (HalfOverlap < 0)
                        distance = HalfOverlap - 0;
                    else
                        distance = HalfOverlap - 1;

                    // In one gene
                    if (pos >= agent.End - distance)
                    {
                        // With End 200, pos 200 gives -1 and pos 201 gives 1.
                        num = pos - agent.End;
                        if (num <= 0) num = (num - 1);
                        if (Math.Abs(num) < Math.Abs(minright))
                        {
                            genei = agent;
                            minright = num;
                        }
                    }

                    // In two genes (circular)
                    else if (circular != 0)
                    {
                        // In case there is no overlap define it to be 0
                        if (HalfOverlap < 0)
                            distance = HalfOverlap - 0;
                        else
                            distance = HalfOverlap - 1;

                        // Tried one turn earlier. With End 995, pos 3 and circular 1000: num =
                        // 3-995+1000 = 8.
                        if (pos >= agent.End - circular - distance)
                        {
                            num = pos - agent.End + circular;
                            if (num <= 0) num = (num - 1);
                            if (Math.Abs(num) < Math.Abs(minright))
                            {
                                genei = agent;
                                minright = num;
                            }
                        }
                    }
                }
                else
                {
                    // In case there is no overlap define it to be 0
                    if (HalfOverlap < 0)
                        distance = HalfOverlap - 0;
                    else
                        distance = HalfOverlap - 1;

                    // In one gene
                    if (pos >= agent.End - distance)
                    {
                        // Complementary strand counts toward lower positions: pos End gives 1 and
                        // End+1 gives -1.
                        num = agent.End - pos;
                        if (num >= 0) num = (num + 1);
                        if (Math.Abs(num) < Math.Abs(minleft))
                        {
                            genec = agent;
                            minleft = num;
                        }
                    }
                    // In two genes (circular)
                    else if (circular != 0)
                    {
                        // In case there is no overlap define it to be 0
                        if (HalfOverlap < 0)
                            distance = HalfOverlap - 0;
                        else
                            distance = HalfOverlap - 1;

                        if (pos >= agent.End - circular - distance)
                        {
                            // Same count against End one turn earlier.
                            num = agent.End - circular - pos;
                            if (num >= 0) num = (num + 1);
                            if (Math.Abs(num) < Math.Abs(minleft))
                            {
                                genec = agent;
                                minleft = num;
                            }
                        }
                    }

                    // In case there is no overlap define it to be 0
                    if (HalfOverlap < 0)
                        distance = HalfOverlap - 0;
                    else
                        distance = HalfOverlap - 1;

                    // In one gene
                    if (pos <= agent.Begin + distance)
                    {
                        // With Begin 50, pos 50 gives -1 and pos 49 gives 1.
                        num = agent.Begin - pos;
                        if (num <= 0) num = (num - 1);
                        if (Math.Abs(num) < Math.Abs(minright))
                        {
                            genei = agent;
                            minright = num;
                        }
                    }
                    // In two genes (circular)
                    else if (circular != 0)
                    {
                        // In case there is no overlap define it to be 0
                        if (HalfOverlap < 0)
                            distance = HalfOverlap - 0;
                        else
                            distance = HalfOverlap - 1;

                        if (pos <= agent.Begin + circular + distance)
                        {
                            // Same count against Begin one turn later.
                            num = (agent.Begin + circular) - pos;
                            if (num <= 0) num = (num - 1);
                            if (Math.Abs(num) < Math.Abs(minright))
                            {
                                genei = agent;
                                minright = num;
                            }
                        }
                    }
                }
            }

            if (genec != null && genei != null)
            {
                // Only under init does the nearer side win, with ties going upstream; otherwise
                // the user's current direction is kept.
                if (init)
                {
                    upstream = Math.Abs(minleft) <= Math.Abs(minright);
                    SetLabel();
                }
                // The gene is selected before the offset, so the numTrPoint handler, finding a
                // gene, can fill in the position.
                init = true;
                string str;
                if (upstream) str = genec.Name;
                else str = genei.Name;
                comboBoxGene.SelectedItem = str;
                decimal offset;
                if (upstream) offset = minleft;
                else offset = minright;
                numTrPoint.Value = offset;
                init = false;
                return true;
            }
            else if (genec != null)
            {
                // Only an upstream candidate exists, so the direction is forced to upstream.
                init = true;
                upstream = true;
                SetLabel();
                comboBoxGene.SelectedItem = genec.Name;
                numTrPoint.Value = minleft;
                init = false;
                return true;
            }
            else if (genei != null)
            {
                init = true;
                upstream = false;
                SetLabel();
                comboBoxGene.SelectedItem = genei.Name;
                numTrPoint.Value = minright;
                init = false;
                return true;
            }
            // Returning false leaves the controls unchanged.
            return false;
        }

        /// <summary>
        /// Inverse of Position2Offset. Returns -1 when no gene is selected, the name is not found,
        /// or the offset is zero, and on a linear sequence also when the result falls outside it.
        /// </summary>
        private int Offset2Position()
        {
            int result;

            Agent gene = null;

            if (comboBoxGene.SelectedIndex < 0)
            {
                result = -1;
            }
            else
            {
                string name = comboBoxGene.SelectedItem.ToString();
                gene = Global.task.findAgent(name);

                if (gene == null)
                {
                    result = -1;
                }
                else
                {
                    int offset = (int)numTrPoint.Value;
                    if (offset == 0)
                    {
                        result = -1;
                    }
                    else
                    {
                        int pos;
                        if (upstream)
                        {
                            if (gene.Strand)
                            {
                                // With Begin 50, offset 1 gives 50 and offset -1 gives 49.
                                if (offset > 0)
                                    pos = gene.Begin + offset - 1;
                                else
                                    pos = gene.Begin + offset;
                            }
                            else
                            {
                                // With End 200, offset 1 gives 200 and offset -1 gives 201.
                                if (offset > 0)
                                    pos = gene.End - (offset - 1);
                                else
                                    pos = gene.End - offset;
                            }
                        }
                        else
                        {
                            if (gene.Strand)
                            {
                                // With End 200, offset 1 gives 201 and offset -1 gives 200.
                                if (offset > 0)
                                    pos = gene.End + offset;
                                else
                                    pos = gene.End + offset + 1;
                            }
                            else
                            {
                                // With Begin 50, offset 1 gives 49 and offset -1 gives 50.
                                if (offset > 0)
                                    pos = gene.Begin - offset;
                                else
                                    pos = gene.Begin - offset - 1;
                            }
                        }
                        int circular = Global.task.Circular;
                        if (circular == 0)
                        {
                            if (pos < 0 || pos >= Global.task.Sequence.Length)
                            {
                                result = -1;
                                return result;
                            }
                        }
                        // Wraps by one turn: with circular 1000, -15 becomes 985 and 1008 becomes
                        // 8. With circular 0, an in-range pos loses nothing.
                        if (pos < 0) pos += circular;
                        else if (pos >= circular) pos -= circular;
                        result = pos;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Shows the direction word and bounds numTrPoint by NEPover on one side only. Upstream
        /// allows [-10000000, NEPover] and downstream [-NEPover, 10000000]; with NEPover 20,
        /// upstream offsets stop at 20.
        /// </summary>
        private void SetLabel()
        {
            string label;
            decimal min, max;
            if (upstream) label = "upstream";
            else label = "downstream";
            labelOffset.Text = label;
            // Sets the appropriate interval for the upper bound
            int edge;
            if (upstream) edge = Global.config.NEPover;
            else edge = 10000000;
            max = edge;
            numTrPoint.Maximum = max;
            // Sets the appropriate interval for the lower bound
            if (upstream) edge = 10000000;
            else edge = Global.config.NEPover;
            min = -edge;
            numTrPoint.Minimum = min;
            return;
        }

        private void textName_TextChanged(object sender, EventArgs e)
        {
            // Any text change, even to empty, unlocks the next controls. The edit constructor sets
            // the name before disabling textName.
            groupStrand.Enabled = true;
            groupLocation.Enabled = true;
            buttonColor.Enabled = true;
            checkEnabled.Enabled = true;
            checkDisplay.Enabled = true;
            return;
        }

        private void numLambda_ValueChanged(object sender, EventArgs e)
        {
            if (init) return;
            // Only a rise above zero unlocks these; a later return to zero leaves them enabled.
            if (numLambda.Value > 0)
            {
                numRate.Enabled = true;
                numLeft.Enabled = true;
                numRight.Enabled = true;
                buttonOK.Enabled = true;
            }
        }

        private void EditERpo_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancels one close while Global.subrecover is set, then clears it so the next close
            // proceeds.
            if (Global.subrecover)
            {
                Global.subrecover = false;
                e.Cancel = true;
            }
            return;
        }

        private void labelOffset_DoubleClick(object sender, EventArgs e)
        {
            int sign;
            // Wired to both Click and DoubleClick. Upstream gives sign 0 and so becomes
            // downstream; downstream becomes upstream.
            if (upstream) sign = 0;
            else sign = 1;
            upstream = (sign != 0);
            SetLabel();
            // Outside init, the location is cleared under init, and init stays set. A gene choice
            // alone then places nothing until a nonzero offset is entered.
            if (!init)
            {
                init = true;
                lastoffset = 0;
                textTrPoint.Clear();
                numTrPoint.Value = 0;
                comboBoxGene.SelectedIndex = -1;
            }
        }

        private void labelOffset_MouseEnter(object sender, EventArgs e)
        {
            // Adds underline to the current style while the pointer is over the label.
            labelOffset.Font = new Font(labelOffset.Font, labelOffset.Font.Style | FontStyle.Underline);
        }

        private void labelOffset_MouseLeave(object sender, EventArgs e)
        {
            // Removes only the underline bit, keeping the rest of the style.
            labelOffset.Font = new Font(labelOffset.Font, labelOffset.Font.Style & ~FontStyle.Underline);
        }
    }
}
