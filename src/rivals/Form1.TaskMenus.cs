/*
 * Handles the main form's task menu commands and keeps the window in step with the task state held
 * in Global: task, tskfilename, outfilename and the taskchanged, taskrun and taskstop flags.
 * Commands that replace the task first run the reset handler when Reset is enabled, then call
 * TaskDiscardConfirmed, and stop if the user keeps the current task. After a change,
 * SwitchMenuByTask sets which menu items and tool buttons are enabled and TaskInTitleBar rebuilds
 * the caption. RedrawTask lays out one panel per displayed agent on panelTask. The per-type edit
 * submenus list agents by name, and their click handlers find each agent again by that name.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace rivals
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Cancels the close when the user keeps a changed task; a Yes, or an unchanged task, lets
        /// the form close.
        /// </summary>
        private void formClosingCheck(object sender, FormClosingEventArgs e)
        {
            if (TaskDiscardConfirmed())
                return;
            else
                e.Cancel = true;
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A Yes in TaskDiscardConfirmed leaves Global.task null, so any later call to it
            // returns true at once without asking again.
            if (!TaskDiscardConfirmed())
                return;
            Application.Exit();
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Form AboutForm = new About();
            // The About and Options dialogs are modal and owned by this form, so the handler waits
            // until they close.
            AboutForm.ShowDialog(this);

        }

        private void optionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Form OptionsForm = new Options();
            OptionsForm.ShowDialog(this);
        }

        private void newTaskToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // SwitchMenuByTask enables Reset only while a run is stopped, so a stopped run is
            // reset before the task can be replaced.
            if (resetToolStripMenuItem.Enabled)
                resetToolStripMenuItem_Click(sender, e);
            if (!TaskDiscardConfirmed())
                return;
            // The placeholder name keeps tskfilename nonempty. As a result, SwitchMenuByTask
            // enables Save As and the object tools, TaskDiscardConfirmed asks before discarding a
            // changed task, and the first Save goes through Save As.
            Global.task = new Task(); Global.tskfilename = "noname.tsk"; Global.outfilename = ""; 
            Global.taskchanged = Global.taskrun = Global.taskstop = false;
            // Clear removes the agent panels, and Refresh repaints the now empty panel at once.
            panelTask.Controls.Clear();
            panelTask.Refresh();
            if (!plusToolStripMenuItem.Checked)
            {
                // The item is checked before its Click handler is called, so the handler runs with
                // the checked state already set.
                plusToolStripMenuItem.Checked = true;
                plusToolStripMenuItem_Click(sender, e);
            }
            SwitchMenuByTask();
            TaskInTitleBar();
        }

        private void closeTaskToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (resetToolStripMenuItem.Enabled)
                resetToolStripMenuItem_Click(sender, e);
            if (!TaskDiscardConfirmed())
                return;
            // Unlike a new task, closing empties tskfilename and clears taskloaded.
            // SwitchMenuByTask then disables Save As, Close and the object tools, and
            // TaskInTitleBar shows the bare title.
            Global.tskfilename = ""; Global.outfilename = ""; if (Global.task != null) { Global.task.Dispose(); Global.task = null; } Global.taskloaded = false;
            Global.taskchanged = Global.taskrun = Global.taskstop = false;
            panelTask.Controls.Clear();
            panelTask.Refresh();
            SwitchMenuByTask();
            TaskInTitleBar();
        }

        private void loadTaskToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (resetToolStripMenuItem.Enabled)
                resetToolStripMenuItem_Click(sender, e);
            if (!TaskDiscardConfirmed())
                return;
            // The panel is cleared before the dialog opens, so a cancel or a failed load leaves it
            // empty and the menus and caption are not refreshed.
            panelTask.Controls.Clear();
            panelTask.Refresh();
            OpenFileDialog dlg = new OpenFileDialog();
            // The dialog opens in the relative start directory with the current task file
            // preselected; CheckFileExists makes it refuse names of missing files.
            dlg.InitialDirectory = ".\\";
            dlg.Filter = "Rivals tasks (*.tsk)|*.tsk|All files (*.*)|*.*";
            dlg.FileName = Global.tskfilename;
            dlg.DefaultExt = ".tsk";
            dlg.CheckFileExists = true;
            dlg.CheckPathExists = true;
            DialogResult result = dlg.ShowDialog();
            if (result != DialogResult.OK)
                return;
            // LoadTask signals failure with a nonzero result; the task name and flags then stay as
            // the discard check left them.
            if (Global.LoadTask(dlg.FileName) != 0)
                return;
            // Emptying outfilename makes TaskInTitleBar derive the output name afresh from the
            // loaded file name.
            Global.tskfilename = dlg.FileName; Global.taskchanged = Global.taskrun = Global.taskstop = false; Global.outfilename = "";
            // The Circular menu item and the toolCircle button mirror the task's Circular value;
            // SwitchMenuByTask repeats this during RedrawTask.
            if (Global.task != null && Global.task.Circular != 0)
            {
                circularToolStripMenuItem.Checked = true;
                toolCircle.Checked = true;
            }
            else
            {
                circularToolStripMenuItem.Checked = false;
                toolCircle.Checked = false;
            }
            // RedrawTask also refreshes the menus and caption before laying out the agents.
            RedrawTask();
        }

        private void saveAsTaskToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // No discard check comes first here, because the current task is written out, not
            // replaced.
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.InitialDirectory = ".\\";
            dlg.Filter = "Rivals tasks (*.tsk)|*.tsk|All files (*.*)|*.*";
            dlg.DefaultExt = ".tsk";
            dlg.FileName = Global.tskfilename;
            DialogResult result = dlg.ShowDialog();
            if (result != DialogResult.OK)
                return;
            // A nonzero result from SaveTask leaves tskfilename and taskchanged as they were, so
            // the task still counts as unsaved.
            if (Global.SaveTask(dlg.FileName) != 0)
                return;
            Global.tskfilename = dlg.FileName; Global.taskchanged = false;
            SwitchMenuByTask();
            TaskInTitleBar();
        }

        private void saveTaskToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The comparison ignores case, so an empty name and any casing of the new-task
            // placeholder both go through Save As.
            if (Global.tskfilename.Length == 0 || string.Compare(Global.tskfilename, "noname.tsk", true) == 0)
            {
                // Save As does its own bookkeeping; a cancel or a failed save leaves the flag.
                saveAsTaskToolStripMenuItem_Click(sender, e);
                return;
            }
            else
            {
                // Otherwise the task is written back to the file it came from; a nonzero result
                // keeps it marked changed.
                if (Global.SaveTask(Global.tskfilename) != 0)
                    return;
            }
            Global.taskchanged = false;
            SwitchMenuByTask();
            TaskInTitleBar();
        }

        /// <summary>
        /// Builds the caption "Rivals - name[*] (run&gt;out)" from the task file name, the changed
        /// flag, the run file name when automation is on, and the output name. Example: tskfilename
        /// C:\data\run1.tsk, changed, no automation and an empty outfilename give outfilename
        /// C:\data\run1 and the caption "Rivals - run1.tsk* (&gt;run1)". outfilename keeps its
        /// trimmed value, so later calls reuse it.
        /// </summary>
        private void TaskInTitleBar()
        {
            string shortname = null; string runprefix = null; string saveprefix = null;

            // With no file name and no changes the caption is just Rivals. An empty name with
            // changes still takes the long form, with empty names in it.
            if (Global.tskfilename != null && (Global.tskfilename.Length != 0 || Global.taskchanged))
            {
                int beg = Global.tskfilename.LastIndexOf("\\"); //find last slash
                // LastIndexOf returns -1 when there is no backslash, so Substring(0) keeps the
                // whole name.
                shortname = Global.tskfilename.Substring(beg + 1); //rightmost from slash = task filename
                if (Global.automation)
                {
                    beg = Global.runfilename.LastIndexOf("\\"); //find last slash
                    runprefix = String.Format("{0} ", Global.runfilename.Substring(beg + 1)); //prefix the run filename
                }
                else
                {
                    runprefix = "";
                }
                if (Global.outfilename == null || Global.outfilename.Length == 0)
                    Global.outfilename = String.Copy(Global.tskfilename);
                beg = Global.outfilename.LastIndexOf("\\"); //find last slash
                int extpos = Global.outfilename.LastIndexOf('.'); //find extension, if any
                // A period before the last backslash belongs to a directory, so C:\my.dir\run1
                // keeps its name whole. A second call on an already trimmed name finds no period
                // and changes nothing.
                if (extpos < 0 || extpos < beg) //i.e., or no period or period belongs to preceding directories
                    extpos = Global.outfilename.Length;
                else
                    Global.outfilename = Global.outfilename.Substring(0, extpos); //remove trailing extension
                saveprefix = String.Format("{0}", Global.outfilename.Substring(beg + 1)); //leftmost of extension = data filename

                this.Text = String.Format("Rivals - {0}{1} ({2}>{3})", shortname, Global.taskchanged ? "*" : "", runprefix, saveprefix);
            }
            else
                this.Text = "Rivals";
        }

        /// <summary>
        /// Returns true when the current task may be dropped, and frees it when it is dropped. With
        /// no task or an empty file name, it disposes any task, empties the name and returns true
        /// without asking. A changed task prompts Yes/No with No as the default: No returns false
        /// and keeps everything, while Yes disposes the task and clears the name and the flag. An
        /// unchanged named task returns true and stays loaded, so callers that replace it overwrite
        /// Global.task themselves.
        /// </summary>
        private bool TaskDiscardConfirmed()
        {
            if (Global.task == null || Global.tskfilename.Length == 0)
            {
                if (Global.task != null) { Global.task.Dispose(); Global.task = null; } Global.tskfilename = "";
                return true;
            }
            if (Global.taskchanged)
            {
                DialogResult result = MessageBox.Show("Are you sure you want to discard the current task?", "Rivals: Possible loss of data", MessageBoxButtons.YesNo, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button2);
                if (result == DialogResult.No)
                    return false;
                if (Global.task != null) { Global.task.Dispose(); Global.task = null; } Global.tskfilename = ""; Global.taskchanged = false;
            }
            return true;
            
        }

        /// <summary>
        /// Save needs unsaved changes, the file commands and object tools need a file name, and the
        /// object and run commands need at least one agent. Edit and Locations are off while a run
        /// is going. With no agents neither run-state branch runs, so the run buttons keep their
        /// previous states.
        /// </summary>
        private void SwitchMenuByTask()
        {
            // This method only ever switches runJob on; nothing here turns it off again.
            if (Global.taskloaded)
                this.runJobToolStripMenuItem.Enabled = true;
            bool enable = Global.taskchanged;
            this.saveTaskToolStripMenuItem.Enabled = this.toolSaveTask.Enabled = this.addToolStripMenuItem.Enabled = enable;
            enable = Global.tskfilename != null && Global.tskfilename.Length != 0;
            // addToolStripMenuItem is also set in the previous statement; this assignment comes
            // last, so its final state follows the file name, not taskchanged.
            this.saveAsTaskToolStripMenuItem.Enabled = this.closeTaskToolStripMenuItem.Enabled = this.addToolStripMenuItem.Enabled =
                this.importDNASequenceToolStripMenuItem.Enabled = this.getFromClipboardToolStripMenuItem.Enabled =
                this.toolDNA.Enabled = this.toolGene.Enabled = this.toolPEP.Enabled = this.toolNEP.Enabled =
                this.toolRepr.Enabled = this.toolKor.Enabled = this.toolRpo.Enabled = this.toolTerm.Enabled = enable;
            // setPlusButtons receives the current check state of the plus item.
            setPlusButtons(this.plusToolStripMenuItem.Checked);
            enable = Global.task != null && Global.task.NumAgents != 0;
            this.objectToolStripMenuItem.Enabled = enable;
            // EditObjectSubmenu reads Global.task without a null check, so this call happens only
            // when a task with agents exists.
            if (enable)
                EditObjectSubmenu();
            if (enable && !Global.taskrun)
            {
                this.commandToolStripMenuItem.Enabled = this.runToolStripMenuItem.Enabled = true;
                this.pauseToolStripMenuItem.Enabled = this.stopToolStripMenuItem.Enabled =
                    this.resetToolStripMenuItem.Enabled = false;
                this.toolStart.Enabled = true; this.toolPause.Enabled = this.toolStop.Enabled =
                    this.toolReset.Enabled = false;
            }
            else if (enable && Global.taskrun)
            {
                this.commandToolStripMenuItem.Enabled = true; this.runToolStripMenuItem.Enabled = false;
                this.pauseToolStripMenuItem.Enabled = this.stopToolStripMenuItem.Enabled = true;
                // While running, Reset is offered only after a stop, as recorded in taskstop.
                this.resetToolStripMenuItem.Enabled = Global.taskstop;
                this.toolStart.Enabled = false; this.toolPause.Enabled = this.toolStop.Enabled = true;
                this.toolReset.Enabled = Global.taskstop;
            }
            this.editToolStripMenuItem.Enabled = !Global.taskrun;
            this.locationsToolStripMenuItem.Enabled = !Global.taskrun;
            if (Global.task != null && Global.task.Circular != 0)
            {
                circularToolStripMenuItem.Checked = true;
                toolCircle.Checked = true;
            }
            else
            {
                circularToolStripMenuItem.Checked = false;
                toolCircle.Checked = false;
            }
        }


        /// <summary>
        /// Rebuilds seven edit submenus, one per agent type. Each gets an item per agent, named
        /// after the agent and checked when that agent is displayed. A type with no agents, or a
        /// null list, disables its submenu and leaves its old items in place. The item text is the
        /// only link back to the agent, since the DropDownItemClicked handlers pass it to
        /// findIndex. Global.task must not be null.
        /// </summary>
        private void EditObjectSubmenu()
        {
            Agent[] AgentImage = null; ToolStripMenuItem[] geneitem = null; ToolStripMenuItem[] pepitem = null; ToolStripMenuItem[] nepitem = null;
            ToolStripMenuItem[] reprmenuitem = null; ToolStripMenuItem[] ekoritem = null; ToolStripMenuItem[] erpoitem = null; ToolStripMenuItem[] termitem = null;
            int i;

            // append the GENE names to the Edit Gene submenu;
            AgentImage = Global.task.getAgentList(AgentTypes.TypeGene);
            if (AgentImage != null && AgentImage.Length != 0)
            {
                this.editGeneToolStripMenuItem.Enabled = true;
                geneitem = new ToolStripMenuItem[AgentImage.Length];
                for (i = 0; i < AgentImage.Length; i++)
                {
                    geneitem[i] = new ToolStripMenuItem(AgentImage[i].Name);
                    geneitem[i].Checked = AgentImage[i].Display;
                }
                // Clear before AddRange replaces the previous list, so repeated calls from
                // SwitchMenuByTask do not pile up items.
                this.editGeneToolStripMenuItem.DropDownItems.Clear();
                this.editGeneToolStripMenuItem.DropDownItems.AddRange(geneitem);
            }
            else
                this.editGeneToolStripMenuItem.Enabled = false;

            // append the PEP names to the Edit PEP submenu;
            AgentImage = Global.task.getAgentList(AgentTypes.TypePEP);
            if (AgentImage != null && AgentImage.Length != 0)
            {
                this.editPEPToolStripMenuItem.Enabled = true;
                pepitem = new ToolStripMenuItem[AgentImage.Length];
                for (i = 0; i < AgentImage.Length; i++)
                {
                    pepitem[i] = new ToolStripMenuItem(AgentImage[i].Name);
                    pepitem[i].Checked = AgentImage[i].Display;
                }
                this.editPEPToolStripMenuItem.DropDownItems.Clear();
                this.editPEPToolStripMenuItem.DropDownItems.AddRange(pepitem);
            }
            else
                this.editPEPToolStripMenuItem.Enabled = false;

            // append the NEP names to the Edit NEP submenu;
            AgentImage = Global.task.getAgentList(AgentTypes.TypeNEP);
            if (AgentImage != null && AgentImage.Length != 0)
            {
                this.editNEPToolStripMenuItem.Enabled = true;
                nepitem = new ToolStripMenuItem[AgentImage.Length];
                for (i = 0; i < AgentImage.Length; i++)
                {
                    nepitem[i] = new ToolStripMenuItem(AgentImage[i].Name);
                    nepitem[i].Checked = AgentImage[i].Display;
                }
                this.editNEPToolStripMenuItem.DropDownItems.Clear();
                this.editNEPToolStripMenuItem.DropDownItems.AddRange(nepitem);
            }
            else
                this.editNEPToolStripMenuItem.Enabled = false;

            // append the REPRESSOR names to the Edit Repressor submenu;
            AgentImage = Global.task.getAgentList(AgentTypes.TypeRepr);
            if (AgentImage != null && AgentImage.Length != 0)
            {
                this.editReprToolStripMenuItem.Enabled = true;
                reprmenuitem = new ToolStripMenuItem[AgentImage.Length];
                for (i = 0; i < AgentImage.Length; i++)
                {
                    reprmenuitem[i] = new ToolStripMenuItem(AgentImage[i].Name);
                    reprmenuitem[i].Checked = AgentImage[i].Display;
                }
                this.editReprToolStripMenuItem.DropDownItems.Clear();
                this.editReprToolStripMenuItem.DropDownItems.AddRange(reprmenuitem);
            }
            else
                this.editReprToolStripMenuItem.Enabled = false;
            
            
            // append the ACTIVATOR names to the Edit Enhanceosome submenu;
            AgentImage = Global.task.getAgentList(AgentTypes.TypeEKor);
            if (AgentImage != null && AgentImage.Length != 0)
            {
                this.editEKorToolStripMenuItem.Enabled = true;
                ekoritem = new ToolStripMenuItem[AgentImage.Length];
                for (i = 0; i < AgentImage.Length; i++)
                {
                    ekoritem[i] = new ToolStripMenuItem(AgentImage[i].Name);
                    ekoritem[i].Checked = AgentImage[i].Display;
                }
                this.editEKorToolStripMenuItem.DropDownItems.Clear();
                this.editEKorToolStripMenuItem.DropDownItems.AddRange(ekoritem);
            }
            else
                this.editEKorToolStripMenuItem.Enabled = false;

            // append the RNAP names to the Edit Initiation Complex submenu;
            AgentImage = Global.task.getAgentList(AgentTypes.TypeERpo);
            if (AgentImage != null && AgentImage.Length != 0)
            {
                this.editERpoToolStripMenuItem.Enabled = true;
                erpoitem = new ToolStripMenuItem[AgentImage.Length];
                for (i = 0; i < AgentImage.Length; i++)
                {
                    erpoitem[i] = new ToolStripMenuItem(AgentImage[i].Name);
                    erpoitem[i].Checked = AgentImage[i].Display;
                }
                this.editERpoToolStripMenuItem.DropDownItems.Clear();
                this.editERpoToolStripMenuItem.DropDownItems.AddRange(erpoitem);
            }
            else
                this.editERpoToolStripMenuItem.Enabled = false;
            
            // append the TERMINATOR names to the Edit Terminator submenu;
            AgentImage = Global.task.getAgentList(AgentTypes.TypeTerm);
            if (AgentImage != null && AgentImage.Length != 0)
            {
                this.editTermToolStripMenuItem.Enabled = true;
                termitem = new ToolStripMenuItem[AgentImage.Length];
                for (i = 0; i < AgentImage.Length; i++)
                {
                    termitem[i] = new ToolStripMenuItem(AgentImage[i].Name);
                    termitem[i].Checked = AgentImage[i].Display;
                }
                this.editTermToolStripMenuItem.DropDownItems.Clear();
                this.editTermToolStripMenuItem.DropDownItems.AddRange(termitem);
            }
            else
                this.editTermToolStripMenuItem.Enabled = false;

        }


        /// <summary>
        /// findIndex maps the clicked item's text back to the agent's index, which is passed to the
        /// editor. Only Abort and OK trigger a redraw; other results, such as Cancel, leave the
        /// panel as it is. The six handlers below follow the same pattern for their agent types.
        /// </summary>
        private void editGeneToolStripMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

            Form EditGeneForm = new EditGene(Global.task.findIndex(e.ClickedItem.Text));
            DialogResult result = EditGeneForm.ShowDialog(this);
            if (result == DialogResult.Abort || result == DialogResult.OK)
                RedrawTask();

        }

        private void editPEPToolStripMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

            Form EditPEPForm = new EditPEP(Global.task.findIndex(e.ClickedItem.Text));
            DialogResult result = EditPEPForm.ShowDialog(this);
            if (result == DialogResult.Abort || result == DialogResult.OK)
                RedrawTask();

        }

        private void editNEPToolStripMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

            Form EditNEPForm = new EditNEP(Global.task.findIndex(e.ClickedItem.Text));
            DialogResult result = EditNEPForm.ShowDialog(this);
            if (result == DialogResult.Abort || result == DialogResult.OK)
                RedrawTask();

        }

        private void editReprToolStripMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

            Form EditReprForm = new EditRepr(Global.task.findIndex(e.ClickedItem.Text));
            DialogResult result = EditReprForm.ShowDialog(this);
            if (result == DialogResult.Abort || result == DialogResult.OK)
                RedrawTask();

        }

        private void editEKorToolStripMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

            Form EditEKorForm = new EditEKor(Global.task.findIndex(e.ClickedItem.Text));
            DialogResult result = EditEKorForm.ShowDialog(this);
            if (result == DialogResult.Abort || result == DialogResult.OK)
                RedrawTask();
        }

        private void editERpoToolStripMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

            Form EditERpoForm = new EditERpo(Global.task.findIndex(e.ClickedItem.Text));
            DialogResult result = EditERpoForm.ShowDialog(this);
            if (result == DialogResult.Abort || result == DialogResult.OK)
                RedrawTask();

        }

        private void editTermToolStripMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

            Form EditTermForm = new EditTerm(Global.task.findIndex(e.ClickedItem.Text));
            DialogResult result = EditTermForm.ShowDialog(this);
            if (result == DialogResult.Abort || result == DialogResult.OK)
                RedrawTask();

        }

        /// <summary>
        /// Unlike the submenu handlers, this one builds the editor without an agent index. The
        /// panel is redrawn whatever the dialog returns, and the six handlers below do the same for
        /// their types.
        /// </summary>
        private void geneToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Form EditForm = new EditGene();
            EditForm.ShowDialog(this);
            RedrawTask();
        }

        private void pepToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Form EditForm = new EditPEP();
            EditForm.ShowDialog(this);
            RedrawTask();

        }

        private void nepToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Form EditForm = new EditNEP();
            EditForm.ShowDialog(this);
            RedrawTask();
        }

        private void reprToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Form EditForm = new EditRepr();
            EditForm.ShowDialog(this);
            RedrawTask();

        }

        private void ekorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Form EditForm = new EditEKor();
            EditForm.ShowDialog(this);
            RedrawTask();
        }

        private void erpoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Form EditForm = new EditERpo();
            EditForm.ShowDialog(this);
            RedrawTask();
        }

        private void termToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Form EditForm = new EditTerm();
            EditForm.ShowDialog(this);
            RedrawTask();
        }

        private void getFromClipboardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (resetToolStripMenuItem.Enabled)
                resetToolStripMenuItem_Click(sender, e);
            if (!TaskDiscardConfirmed())
                return;
            // The panel is emptied before the clipboard is read, so each error path below leaves
            // it empty.
            panelTask.Controls.Clear();
            panelTask.Refresh();
            IDataObject data = Clipboard.GetDataObject();
            // GetDataObject yields null when the clipboard holds nothing; nontext data is refused
            // next, and each case shows a message box.
            if (data == null)
            {
                MessageBox.Show("No data was found in the Clipboard.", "Rivals: DNA sequence error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                panelTask.Refresh();
                return;
            }
            if (!data.GetDataPresent(DataFormats.Text))
            {
                MessageBox.Show("Nontext data is in the Clipboard.", "Rivals: DNA sequence error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                panelTask.Refresh();
                return;
            }
            string seqstring = (string)data.GetData(DataFormats.Text);
            // ParseDNASequence receives the text by ref and may rewrite it; only the string left
            // after a 0 result is stored. A nonzero result returns without touching the task.
            if (Global.ParseDNASequence(ref seqstring) != 0)
                return;
            // With no task left (discarded or never loaded), the sequence goes into a new one.
            if (Global.task == null)
                newTaskToolStripMenuItem_Click(sender, e);
            // If newTaskToolStripMenuItem_Click ran just before, its own discard check passed at
            // once because Global.task was null. Setting taskchanged enables Save and adds the
            // asterisk to the caption.
            Global.task.Sequence = seqstring; Global.task.Source = "Clipboard"; Global.taskchanged = true;
            SwitchMenuByTask();
            TaskInTitleBar();
            panelTask.Refresh();
        }

        private void importDNASequenceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = null; DialogResult result;
            if (resetToolStripMenuItem.Enabled)
                resetToolStripMenuItem_Click(sender, e);
            if (!TaskDiscardConfirmed())
                return;
            panelTask.Controls.Clear();
            panelTask.Refresh();
            dlg = new OpenFileDialog();
            dlg.InitialDirectory = ".\\"; 
            dlg.Filter = "Genbank data(*.gbk)|*.gbk|Plain text (*.txt)|*.txt";
            dlg.FileName = "";
            dlg.DefaultExt = ".gbk";
            dlg.CheckFileExists = true;
            dlg.CheckPathExists = true;
            // AddExtension together with DefaultExt lets a name typed without an extension be
            // completed.
            dlg.AddExtension = true;
            result = dlg.ShowDialog();
            if (result != DialogResult.OK)
                return;
            // ImportDNA writes the sequence into Global.task, a new one when none is left. On a 0
            // result the form marks the task changed and refreshes.
            if (Global.task == null)
                newTaskToolStripMenuItem_Click(sender, e);
            // The new task is created before the import, so a nonzero result still leaves it in
            // place with taskchanged false.
            if (Global.ImportDNA(dlg.FileName) != 0)
                return;
            Global.taskchanged = true;
            SwitchMenuByTask();
            TaskInTitleBar();
            panelTask.Refresh();
        }

        // initialize custom colors
        private void InitCustomColors()
        {
            // Fills slots 0 to 5 and 8 to 12 of Global.CustomColors with fixed integer values;
            // slots 6 and 7 and any past 12 are not written here.
            Global.CustomColors[0] = 0x60C830;
            Global.CustomColors[1] = 0x3060FF;
            Global.CustomColors[2] = 0x0000E0;
            Global.CustomColors[3] = 0xFF0080;
            Global.CustomColors[4] = 0x00FFFF;
            Global.CustomColors[5] = 0x000080;
            Global.CustomColors[8] = 0xE0E010;
            Global.CustomColors[9] = 0xFF60FF;
            Global.CustomColors[10] = 0xE00000;
            Global.CustomColors[11] = 0xFF0080;
            Global.CustomColors[12] = 0x00FFFF;
        }

        /// <summary>
        /// Lays out one panel per displayed agent in a centred grid on panelTask, recording each
        /// agent's panel index and position. Cells are 85 pixels wide (80 plus 5) and iconheight +
        /// 15 tall, where iconheight is 100 in normal view and 60 otherwise. Example: a width of
        /// 400, a height of 300, normal view and 7 displayed agents give 4 across and 2 rows
        /// needing 215 pixels, with the grid starting at (32, 42).
        /// </summary>
        private void RedrawTask()
        {
            int MaxAcross;
            int xpos, ypos, indx, displayed;
            System.Windows.Forms.Panel pan = null;
            Agent agent = null;

            try
            {
                // get the size of the panel for displaying the task;
                int width = panelTask.Width;
                int height = panelTask.Height;
                // A zero-sized panel has no room for a layout, so the method returns before
                // refreshing the menus and caption.
                if (width == 0 || height == 0)
                    return;

                // draw menu bar and title bar to reflect correct menu items & title;
                SwitchMenuByTask();
                TaskInTitleBar();

                // clear any active NameControls;
                panelTask.Controls.Clear();
                panelTask.Refresh();

                // Returning after the clear means a task without agents shows an empty panel.
                if (Global.task == null || Global.task.NumAgents == 0)
                    return;

                // count the number of non-hidden instances
                int numleft = 0;
                for (int i = 0; i < Global.task.NumAgents; i++)
                {
                    if (Global.task.getAgent(i).Display)
                        numleft++;
                }
                // nothing to display if all are hidden;
                if (numleft == 0)
                    return;

                int iconheight = Global.normalview ? 100 : 60;

                // draw new AgentImages;
                MaxAcross = (width + 5) / 85;// one is the width of each image + 5 spacing;
                // MaxAcross is capped at the icon count, so a short single row is centred as a
                // block, and it is raised to 1 for panels narrower than one icon.
                if (MaxAcross > numleft)
                    MaxAcross = numleft;
                if (MaxAcross < 1)
                    MaxAcross = 1;
                // This is ceiling division: 7 icons at 4 across give (7 + 3) / 4 = 2 rows.
                int MaxDown = (numleft +MaxAcross -1)/MaxAcross;
                if (MaxDown*(iconheight+15) - 15 <= height) //15 is spacing ^ for the NameControl 'button' below image.
                {
                    xpos = (width - MaxAcross*85 + 5) / 2; // 85 is image width + spacing;
                    ypos = (height - MaxDown*(iconheight+15) + 15) / 2; // 15 width of NameControl '+space';
                }
                else // overflow vertically, scrollbar;
                {
                    // When the rows do not fit, the form width compared with MaximumSize.Width
                    // minus 20 chooses the layout. A wide form keeps the column count, shifts the
                    // start left by 11 pixels (22 halved) and sets ypos to 0. Otherwise the
                    // columns are recounted from MaximumSize.Width less 22 and the grid starts at
                    // (0, 0). If MaximumSize.Width is 0, (0 + 5 - 22) / 85 is 0, and the clamp
                    // makes one column.
                    if (this.Width > (this.MaximumSize.Width - (2 * 10)))
                    {
                        xpos = (width - (MaxAcross*85) + 5 - 22) / 2; // added horiztonal scrollbar;
                        ypos = 0;
                    }
                    else
                    {
                        // set MaxAcross to largest index * width;
                        MaxAcross = (this.MaximumSize.Width + 5 - 22) / 85;
                        if (MaxAcross < 1)
                            MaxAcross = 1;
                        MaxDown = (numleft + MaxAcross - 1) / MaxAcross;
                        xpos = 0; ypos = 0; //no adjument;
                    }
                } // end overflow vertically;

                // panelAgent is emptied so that panelAgent[indx] is the panel added in the same
                // pass.
                if (panelAgent != null)
                    panelAgent.Clear();
                // Layout is suspended and the panel hidden while controls are added; both are
                // restored after the loop or in the catch block.
                panelTask.SuspendLayout(); panelTask.Visible = false;
                int r = 0, c = 0, tempx = xpos, tempy = ypos; indx = 0;
                displayed = 0;
                for (int j = 0; j < Global.task.NumAgents; j++)
                {
                    agent = Global.task.getAgent(j);
                    if (!Global.task.getAgent(j).Display)
                    {
                        // Hidden agents get PanelIndex -1, while displayed agents take consecutive
                        // indices 0, 1, 2 in agent order, matching their positions in panelAgent.
                        agent.PanelIndex = -1;
                        continue;
                    }
                    agent.PanelIndex = indx; //set agent index on displayPanel
                    agent.X = tempx; agent.Y = tempy;
                    panelAgent.Add(new System.Windows.Forms.Panel());
                    pan = panelAgent[indx];
                    pan.BackColor = System.Drawing.Color.Transparent;
                    pan.Location = new System.Drawing.Point(tempx, tempy);
                    pan.Name = agent.Name;
                    pan.Cursor = System.Windows.Forms.Cursors.Hand;
                    // The run or edit context menu is chosen from taskrun at the time of the
                    // layout.
                    if (Global.taskrun)
                        pan.ContextMenuStrip = contextRunMenuStrip;
                    else
                        pan.ContextMenuStrip = contextEditMenuStrip;
                    pan.Size = Global.normalview ? new System.Drawing.Size(80, 100) : new System.Drawing.Size(80, 60);
                    InitializePanel(pan, agent);
                    EnablePanel(pan, agent.Enabled);
                    indx++;
                    // After MaxAcross columns, the next icon wraps to column 0 at xpos and moves
                    // down one row of iconheight + 15 pixels.
                    c++; tempx += 85; if (c >= MaxAcross) //constant image width = 80 + 5 space;
                    {
                        c = 0; tempx = xpos; r++;
                        iconheight = Global.normalview ? 100 : 60;
                        tempy += (iconheight + 15);
                        //adjust ypos down to the appropriate start location of next row;
                    }
                    else
                        continue; // no need to adjust ypos;
                }
                panelTask.ResumeLayout(true);
                panelTask.Visible = true;
                panelTask.Refresh();
            }
            catch (System.ComponentModel.Win32Exception W32ex)
            {
                // A Win32Exception ends the redraw part way and is logged; the panel is laid out
                // and shown with the icons built so far. The counter is raised even when no log
                // is open.
                panelTask.ResumeLayout(true);
                panelTask.Visible = true;
                Global.W32excount++;
                if (Global.wlog != null)
                {
                    // Each entry records the counter value, the message, both error codes, the
                    // stack trace, the source and the base exception's message; Flush then writes
                    // them out.
                    Global.wlog.WriteLine("Win32Exception #{0} raised in RedrawTask()", Global.W32excount);
                    Global.wlog.WriteLine(W32ex.Message);
                    Global.wlog.WriteLine("ErrorCode: {0}", W32ex.ErrorCode);
                    Global.wlog.WriteLine("NativeErrorCode: {0}", W32ex.NativeErrorCode);
                    Global.wlog.WriteLine(W32ex.StackTrace);
                    Global.wlog.WriteLine(W32ex.Source);
                    Global.wlog.WriteLine(W32ex.GetBaseException().Message);
                    Global.wlog.Flush();
                }
            }
        }
    }
}
