/*
 * Shows a dialog for adding a gene or editing an existing one, and writes the result back into
 * Global.task. Begin and end are shown 1-based and stored 0-based. Validating handlers normalize
 * the location fields as focus leaves them, and buttonOK_Click checks everything again before
 * saving. The Global.subrecover flag links the button handlers with EditGene_FormClosing: it is
 * set on any entry error so the automatic close that follows an OK click is cancelled and the user
 * can correct the input.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace rivals
{
    public partial class EditGene : Form
    {
        /// <summary>
        /// Edit mode: fills the controls from the gene at index and enables the ones that start
        /// disabled. If the agent there is not a gene, only a message is shown and the form keeps
        /// its designer state, with creation false and index 0.
        /// </summary>
        public EditGene(int index)
        {
            try
            {
                // Setting textName.Text below also fires textName_TextChanged, which enables the
                // same controls.
                InitializeComponent();

                Gene gene = Global.task.getAgent(index) as Gene;

                if (gene != null && gene.Type == AgentTypes.TypeGene)
                {
                    this.textName.Text = gene.Name;
                    this.textName.Enabled = false;  // Not editable

                    this.groupStrand.Enabled = true;

                    // Changing the strand radios fires radioMainStrand_CheckedChanged, which
                    // replaces the button color with a strand default. That is why the gene's own
                    // color is applied after this.
                    this.radioMainStrand.Checked = gene.Strand;
                    this.radioCompStrand.Checked = !gene.Strand;

                    this.groupLocation.Enabled = true;

                    // Stored positions are 0-based and shown 1-based, so Begin 0 is shown as "1".
                    this.textBegin.Text = String.Format(@"{0}", gene.Begin + 1);
                    this.textEnd.Text = String.Format(@"{0}", gene.End + 1);

                    this.textComment.Text = gene.Comment;

                    this.buttonColor.Enabled = true;
                    this.buttonColor.BackColor = Color.FromArgb(gene.Color);

                    this.checkEnabled.Enabled = true;
                    this.checkEnabled.Checked = gene.Enabled;

                    this.checkDisplay.Enabled = true;
                    this.checkDisplay.Checked = gene.Display;

                    this.buttonOK.Enabled = true;

                    this.buttonDelete.Visible = true;

                    this.creation = false;

                    this.index = index;
                }
                else
                {
                    MessageBox.Show(@"EditGene error - invalid gene");
                }

            }
            catch
            {
                // Releases the partly built form before passing the exception on to the caller.
                this.Dispose();
                throw;
            }
        }

        /// <summary>
        /// Creation mode: index -1 marks that there is no existing agent.
        /// </summary>
        public EditGene()
        {
            try
            {
                InitializeComponent();

                // The same value radioMainStrand_CheckedChanged uses for the main strand, which is
                // checked by default.
                this.buttonColor.BackColor = Color.FromArgb(unchecked((int)0xff30c860));

                creation = true;
                index = -1;

            }
            catch
            {
                this.Dispose();
                throw;
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // A false flag lets EditGene_FormClosing allow the close.
            Global.subrecover = false;

            Close();
        }

        /// <summary>
        /// buttonOK has DialogResult.OK, so the form tries to close after this handler returns.
        /// Each error path sets Global.subrecover so that close is cancelled.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            Global.subrecover = false;

            int begin, end;

            try
            {
                begin = int.Parse(this.textBegin.Text) - 1;

                end = int.Parse(this.textEnd.Text) - 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, @"Rivals: Gene data entry error");
                Global.subrecover = true;
                return;
            }

            // For example, with a sequence of length 10, inputs "1" and "10" give 0 and 9 and
            // pass, while "11" gives 10 and fails. Only a non-circular task rejects begin greater
            // than end. The begin upper bound is checked in textBegin_Validating.
            if (begin < 0 || end < 0 || Global.task.Circular == 0 && begin > end || end >= Global.task.Sequence.Length)
            {
                MessageBox.Show(@"Invalid begin/end of the gene.", @"Rivals: Data entry error");
                Global.subrecover = true;
                return;
            }

            Gene gene = new Gene();

            // In edit mode the name box is disabled and keeps the existing name, so only creation
            // needs this check.
            if (creation && this.textName.Text.Length == 0)
            {
                MessageBox.Show(@"You must specify a name of the gene.", @"Rivals: Data entry error");
                Global.subrecover = true;
                return;
            }

            gene.Name = this.textName.Text;

            gene.Strand = this.radioMainStrand.Checked;

            gene.Begin = begin;
            gene.End = end;

            // An empty comment box leaves the Gene's default Comment unset.
            if (this.textComment.Text.Length != 0)
            {
                gene.Comment = this.textComment.Text;
            }

            gene.Color = this.buttonColor.BackColor.ToArgb();

            gene.Enabled = this.checkEnabled.Checked;
            gene.Display = this.checkDisplay.Checked;

            // Only creation adds the gene. setAgent below still runs in both modes, with index -1
            // in creation mode.
            if (creation && !Global.task.addAgent(gene))
            {
                MessageBox.Show(@"Cannot add the gene.", @"Rivals: Data entry error");
                Global.subrecover = true;
                return;
            }

            Global.task.setAgent(gene, this.index);

            Close();

            Global.taskchanged = true;
        }

        /// <summary>
        /// buttonDelete has DialogResult None, so answering No leaves the dialog open.
        /// </summary>
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            Global.subrecover = false;

            String msg;

            msg = "Are you sure you want to delete the gene '" +
                this.textName.Text + "' ?";

            DialogResult dr = MessageBox.Show(msg, @"Rivals: Deleting a gene",
                MessageBoxButtons.YesNo);

            if (dr != DialogResult.Yes)
                return;

            // The agent is looked up by the name in the text box, not by index.
            Agent agent = Global.task.findAgent(this.textName.Text);

            if (agent != null)
            {
                Global.task.removeAgent(agent);
            }
            else
                MessageBox.Show(@"Nothing to delete.", @"Rivals: Deleting a gene");

            // Abort lets the caller tell a deletion apart from OK or Cancel. Global.taskchanged is
            // set even when nothing was found.
            DialogResult = DialogResult.Abort;
            Close();

            Global.taskchanged = true;
        }

        /// <summary>
        /// Accepts either a single begin or a "begin-end" pair. For example, "100-250" stores 100
        /// here and writes 250 into textEnd. Only the first two parts are used. Setting e.Cancel
        /// keeps the focus in the box until the input is fixed.
        /// </summary>
        private void textBegin_Validating(object sender, CancelEventArgs e)
        {
            this.textBegin.Text = this.textBegin.Text.Trim();

            // An empty box passes here. buttonOK_Click rejects it when parsing.
            if (this.textBegin.Text.Length == 0)
                return;

            char[] delims = new char[] { '.', ',', '-', ':', ' ', ';', '|', '/', '\\' };

            // Because '-' is a delimiter, a leading minus sign is split off and never reaches
            // Parse.
            String[] vals = this.textBegin.Text.Split(
                delims, 3, StringSplitOptions.RemoveEmptyEntries);

            int begin = 0;
            try
            {
                begin = Int32.Parse(vals[0]) - 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Rivals: Gene data entry error");
                e.Cancel = true;
                this.textBegin.Select(0, this.textBegin.Text.Length);
                return;
            }

            if (begin < 0 || begin >= Global.task.Sequence.Length)
            {
                MessageBox.Show(@"Gene begin is out of range.", @"Rivals: Data entry error");
                e.Cancel = true;
                this.textBegin.Select(0, this.textBegin.Text.Length);
                return;
            }

            this.textBegin.Text = String.Format("{0}", begin+1);

            if (vals.Length <= 1)
                return;

            int end = 0;
            try
            {
                end = Int32.Parse(vals[1]) - 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Rivals: Gene data entry error");
                e.Cancel = true;
                return;
            }

            // textEnd is written before the range check, so a rejected end stays visible and
            // selected for correction.
            this.textEnd.Text = String.Format("{0}", end+1);

            if (Global.task.Circular == 0 && begin > end ||
                end >= Global.task.Sequence.Length)
            {
                MessageBox.Show(@"Gene end is out of range.", @"Rivals: Data entry error");
                e.Cancel = true;
                this.textEnd.Select(0, this.textEnd.Text.Length);
                return;
            }
        }

        /// <summary>
        /// Parses a 1-based end, requires it to be between 1 and the sequence length, and rewrites
        /// it in canonical form, so " 007 " becomes "7".
        /// </summary>
        private void textEnd_Validating(object sender, CancelEventArgs e)
        {
            this.textEnd.Text = this.textEnd.Text.Trim();

            if (this.textEnd.Text.Length == 0)
                return;

            int end = 0;
            try
            {
                end = Int32.Parse(this.textEnd.Text) - 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Rivals: Gene data entry error");
                e.Cancel = true;
                this.textEnd.Select(0, this.textEnd.Text.Length);
                return;
            }

            if (end < 0 || end >= Global.task.Sequence.Length)
            {
                MessageBox.Show(@"Gene end is out of range.", @"Rivals: Data entry error");
                e.Cancel = true;
                this.textEnd.Select(0, this.textEnd.Text.Length);
                return;
            }

            this.textEnd.Text = String.Format("{0}", end+1);
        }

        /// <summary>
        /// Only the main radio is wired. Because the two radios share a group, switching either one
        /// fires this handler. Any color the user picked is replaced by the strand default.
        /// </summary>
        private void radioMainStrand_CheckedChanged(object sender, EventArgs e)
        {
            Color color;

            if (this.radioMainStrand.Checked)
                color = Color.FromArgb(unchecked((int)0xff30c860));
            else
                color = Color.FromArgb(unchecked((int)0xff10e0e0));

            this.buttonColor.BackColor = color;
        }

        /// <summary>
        /// The custom colors come from Global.CustomColors so they are shared across dialogs. The
        /// result of ShowDialog is ignored: on cancel the dialog's Color is still the preset value,
        /// so the button keeps its color.
        /// </summary>
        private void buttonColor_Click(object sender, EventArgs e)
        {
            ColorDialog colorDialog = new ColorDialog();

            colorDialog.AnyColor = true;

            colorDialog.Color = this.buttonColor.BackColor;

            colorDialog.CustomColors = Global.CustomColors;

            colorDialog.ShowDialog(this);

            this.buttonColor.BackColor = colorDialog.Color;

            // Saves any custom colors edited in the dialog back into the shared array.
            Array.Copy(colorDialog.CustomColors, Global.CustomColors, colorDialog.CustomColors.Length);
            colorDialog.Dispose();
        }

        /// <summary>
        /// Any edit, including clearing the box, enables the rest of the form. buttonOK_Click
        /// rejects an empty name in creation mode.
        /// </summary>
        private void textName_TextChanged(object sender, EventArgs e)
        {
            this.groupStrand.Enabled = true;
            this.groupLocation.Enabled = true;
            this.buttonColor.Enabled = true;
            this.checkEnabled.Enabled = true;
            this.checkDisplay.Enabled = true;
            this.buttonOK.Enabled = true;
        }

        // Keeps the dialog open after a data entry error.
        private void EditGene_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (Global.subrecover)
            {
                // The flag is reset so only this one close is blocked, and the next Cancel or OK
                // can close the form.
                Global.subrecover = false;
                e.Cancel = true; // Ignore the Close.
            }
        }

    }
}
