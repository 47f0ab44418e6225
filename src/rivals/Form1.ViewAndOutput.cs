/*
 * Form handlers for output files, job automation and view options, which share state through
 * static fields of Global. Job results sit in a file named from the output base name plus
 * "_current.csv". csv0_Reject appends that file to the field CSV writer and deletes it, while
 * csv0_Delete only deletes it. File errors offer Abort, Retry or Ignore: Retry repeats the step,
 * Ignore skips it, and Abort calls Application.Exit.
 */
using System;
using System.IO;
using System.Windows.Forms;
namespace rivals
{
	public partial class Form1 : Form
	{
	/// <summary>
	/// Returns at once when the field CSV writer is not open, so no file is read or deleted.
	/// </summary>
	void csv0_Reject() {
		// Add results from csv0_current to csv1 and delete csv0_current

		if (Global.CsvFieldWriter == null)
			return;

		if ((Global.outfilename == null) || (Global.outfilename.Length == 0))
			Global.outfilename = String.Copy(Global.tskfilename);

		// The extension is cut only when the last dot comes after the last backslash: "run.out"
		// gives "run_current.csv", while "C:\a.b\run" gives "C:\a.b\run_current.csv".
		int i = Global.outfilename.LastIndexOf('.');
		if ((i < 0) || (i < Global.outfilename.LastIndexOf("\\")))
			i = Global.outfilename.Length;
		String current = Global.outfilename.Substring(0, i) + "_current.csv";

		StreamReader r = null;
		// Retry repeats the open, and Abort and Ignore return. The return after Application.Exit
		// is needed because that call does not end this method.
		do {
			try {
				r = new StreamReader(current);
			}
			catch (Exception ex) {
				DialogResult d = MessageBox.Show(
						ex.Message,
						"Append rejected job"
				        , MessageBoxButtons.AbortRetryIgnore
				        , MessageBoxIcon.Error
				        , MessageBoxDefaultButton.Button2
					);
				if (d == DialogResult.Abort) {
					Application.Exit();
					return;
				}
				else if (d == DialogResult.Ignore)
					return;
			}
		} while (r == null);

		String s;
		// The outer loop ends only once r is null, which happens after the file is copied and
		// deleted, or after Abort or Ignore. Retry keeps the open reader and carries on from its
		// position.
		while (r != null) {

			try {
				while ((r != null) && (r.Peek() >= 0)) {

					s = r.ReadLine();
					// The shared first-line flag is cleared on the first line ever sent to the
					// field writer, and that line is dropped if it is empty.
					if (Global.wcsv1first) {
						Global.wcsv1first = false;
						if ((s.Length == 0) || (s[0] == '\n'))
							continue;
					}
					Global.CsvFieldWriter.WriteLine(s);
					Global.CsvFieldWriter.Flush();
				}
				if (File.Exists(current)) {
					// close before delete
					r.Dispose();
					r = null;
					File.Delete(current);
				}
			}
			catch (Exception ex) {
				DialogResult d = MessageBox.Show(
						ex.Message,
						"Rejecting job result"
				        , MessageBoxButtons.AbortRetryIgnore
				        , MessageBoxIcon.Error
				        , MessageBoxDefaultButton.Button2
					);
				if (d == DialogResult.Abort) {
					Application.Exit();
					if (r != null)
						r.Dispose();
					r = null;
					break;
				}
				else if (d == DialogResult.Ignore) {
					if (r != null)
						r.Dispose();
					r = null;
					break;
				}
			}
		}
	}
	/// <summary>
	/// Builds the same _current.csv name as csv0_Reject and deletes that file without copying it. A
	/// missing file counts as done.
	/// </summary>
	void csv0_Delete() {

		if (Global.outfilename == null || Global.outfilename.Length == 0) {
			Global.outfilename = String.Copy(Global.tskfilename);
		}
		int l = Global.outfilename.LastIndexOf('.');
		if ((l < 0) || (l < Global.outfilename.LastIndexOf("\\")))
			l = Global.outfilename.Length;
		String current = Global.outfilename.Substring(0, l) + "_current.csv";
		while (true) {
			try {
				if (File.Exists(current))
					File.Delete(current);
				break;
			}
			catch (Exception ex) {
				DialogResult d = MessageBox.Show(
						 ex.Message
						 , "Deleting job result"
				         , MessageBoxButtons.AbortRetryIgnore
				         , MessageBoxIcon.Error
				         , MessageBoxDefaultButton.Button2
					);
				if (d == DialogResult.Abort) {
					Application.Exit();
					break;
				}
				else if (d == DialogResult.Ignore)
					break;
			}
		}
	}
	/// <summary>
	/// Notches up to 10 map directly to granularity. Above that, each notch adds 10, so 11 gives 20
	/// and 15 gives 60.
	/// </summary>
	void trackBar_ValueChanged(Object sender, EventArgs e) {

		if (trackBar.Value <= 10) {
			Global.granularity = trackBar.Value;
		}
		else {
			Global.granularity = (trackBar.Value - 9) * 10;
		}
	}
	void cmdLineArgumentsToolStripMenuItem_Click(Object sender, EventArgs e) {
		MessageBox.Show(
"Options recognized (case insensitive):\n\n" +
" -Ifile   path/file name of the configuration file (.ini)\n" +
" -Tfile   path/file name of the task file (.tsk)\n" +
" -Rfile   path/file name of the job file (.rjb)\n" +
" -Ofile   path/file name of the output files (.log,.csv)\n" +
" -A       append to output files (overwrite by default)\n" +
" -J,--J   do not mark fulfilled jobs (mark by default)\n"
		, "Help on command line arguments");
	}

	void outputToFileToolStripMenuItem_DropDownOpening(Object sender, EventArgs e) {
		toolStripOutFilename.Text = Global.outfilename;
	}
	/// <summary>
	/// Closes and clears each open writer, so later null checks, such as the one in csv0_Reject,
	/// see output as closed.
	/// </summary>
	void outputToFileToolStripMenuItem_DropDownClosed(Object sender, EventArgs e) {
		if (Global.wlog != null) {
			Global.wlog.Close();
			Global.wlog.Dispose();
			Global.wlog = null;
		}
		if (Global.CsvWriter != null) {
			Global.CsvWriter.Close();
			Global.CsvWriter.Dispose();
			Global.CsvWriter = null;
		}
		if (Global.CsvVariableWriter != null) {
			Global.CsvVariableWriter.Close();
			Global.CsvVariableWriter.Dispose();
			Global.CsvVariableWriter = null;
			csv0_Delete();
		}
		if (Global.CsvFieldWriter != null) {
			Global.CsvFieldWriter.Close();
			Global.CsvFieldWriter.Dispose();
			Global.CsvFieldWriter = null;
		}
		// The new name is taken once the previous name's _current results are discarded.
		Global.outfilename = toolStripOutFilename.Text;
		TaskInTitleBar();
	}
	void runJobToolStripMenuItem_Click(Object sender, EventArgs e) {
		OpenFileDialog odg = new OpenFileDialog();

		odg.Title = "Rivals - Automation job";
		odg.InitialDirectory = ".\\";
		odg.Filter = "Rivals jobs (*.rjb)|*.rjb|All files (*.*)|*.*";
		odg.CheckFileExists = true;
		odg.CheckPathExists = true;
		DialogResult d = odg.ShowDialog();
		if (d != DialogResult.OK) {
			odg.Dispose();
			return;
		}

		Global.runfilename = odg.FileName;
		odg.Dispose();
		useRunFile();
	}
	/// <summary>
	/// Turns CSV output on and enables automation when the job file counts at least one job, then
	/// loads the next job.
	/// </summary>
	void useRunFile() {

		Global.config.CSV = true;

		Global.jobtotal = Global.CountJob(Global.runfilename);
		if (Global.jobtotal > 0)
			Global.automation = true;

		int rjbresult = Global.LoadRunJob(Global.runfilename);
		// A positive result means an invalid line and a negative one means no remaining jobs.
		// Either way the job file and automation are dropped and no run starts.
		if (rjbresult != 0) {
			String s;
			if (rjbresult > 0)
				s = "Invalid line in the job file ignored.";
			else
				s = "No remaining jobs in the file";
			MessageBox.Show(s, "Rivals job automation");
			Global.runfilename = null;
			Global.automation = false;
			return;
		}
		statusElapsedTimeLabel.Text = "  Job in processing:";

		Global.taskchanged = false;
		Global.taskrun = false;
		Global.taskstop = false;
		RedrawTask();

		runToolStripMenuItem_Click(this, null);
	}
	void plusToolStripMenuItem_Click(Object sender, EventArgs e) {
		setPlusButtons(plusToolStripMenuItem.Checked);
	}
	/// <summary>
	/// Shows or hides the separator and seven extra tool buttons, then moves the track bar panel to
	/// the tool strip's top, at an x equal to the strip's width.
	/// </summary>
	void setPlusButtons(bool state) {

		toolStripSeparatorPlus.Visible = state;
		toolGene.Visible = state;
		toolPEP.Visible = state;
		toolNEP.Visible = state;
		toolRepr.Visible = state;
		toolKor.Visible = state;
		toolRpo.Visible = state;
		toolTerm.Visible = state;

		panelTrackBar.Left = toolStrip.Width;
		panelTrackBar.Top = toolStrip.Top;
	}
	/// <summary>
	/// Only switches the extra buttons on. The Click handler is called directly because setting
	/// Checked in code does not raise Click.
	/// </summary>
	void addToolStripMenuItem_Click(Object sender, EventArgs e) {
		if (!plusToolStripMenuItem.Checked) {
			plusToolStripMenuItem.Checked = true;
			plusToolStripMenuItem_Click(sender, e);
		}
	}
	void jointToolStripMenuItem_Click(Object sender, EventArgs e) {

		Global.joint = jointToolStripMenuItem.Checked;
		RedrawTask();
	}
	/// <summary>
	/// Task.Circular holds 0 for linear DNA and the sequence length for circular DNA. Nothing
	/// happens without a loaded task and sequence.
	/// </summary>
	void circularToolStripMenuItem_Click(Object sender, EventArgs e) {

		Agent ag;
		String warning;

		if (Global.task != null && Global.task.Sequence != null) {
			int cirint;
			if (circularToolStripMenuItem.Checked)
				cirint = 0;
			else {
				cirint = Global.task.Sequence.Length;
			}
			Global.task.Circular = cirint;

			// Before going linear, an enabled agent with Begin greater than End, such as 4900 to
			// 100 on a 5000-long sequence, would cross the origin. In that case Circular is
			// restored and the check mark is left as it was.
			if (Global.task.Circular == 0) {
				// disabled agents are not checked
				for (int i = 0; i < Global.task.NumAgents; i++) {
					ag = Global.task.getAgent(i);
					if (!ag.Enabled)
						continue;
					if (ag.Begin > ag.End) {
						warning = String.Format(
							"Object '{0}' cannot occur"
							+ " in non-circular DNA", ag.Name);
						MessageBox.Show(warning
							, "Rivals: Task option error");
						Global.task.Circular =
							Global.task.Sequence.Length;
						return;
					}
				}
			}
			circularToolStripMenuItem.Checked =
				!circularToolStripMenuItem.Checked;
			toolCircle.Checked = circularToolStripMenuItem.Checked;
			Global.taskchanged = true;
		}
	}
	/// <summary>
	/// Copies the menu item's state after the handler runs, so the button shows the outcome even
	/// when going linear was refused.
	/// </summary>
	private void toolCircle_Click(Object sender, EventArgs e) {
		circularToolStripMenuItem_Click(sender, e);
		toolCircle.Checked = circularToolStripMenuItem.Checked;
	}
	void locationsToolStripMenuItem_Click(Object sender, EventArgs e) {

		Global.locations = true;
		RedrawTask();
		Global.locations = false;
	}
	void refreshToolStripMenuItem_Click(Object sender, EventArgs e) {
		RedrawTask();
	}
	/// <summary>
	/// Calls DisposeResources only when disposing. The finally block runs base disposal even if
	/// that call throws.
	/// </summary>
	protected override void Dispose(bool disposing) {
	if (disposing) {
		try {
			this.DisposeResources();
		}
		finally {
			base.Dispose(true);
		}
	}
	else
		base.Dispose(false);
	}
	}
}
