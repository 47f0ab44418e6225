/*
 * Runs the simulation from the main form. The menu and toolbar handlers switch the controls
 * between edit and run states, and a BackgroundWorker runs Global.ModelLoop while a timer shows
 * elapsed and physical time. All of these share state through Global fields such as taskrun,
 * taskstop, model, Runs and RunsDone. When the worker finishes, the completion handler chooses
 * what happens next: repeat the run, reject a degenerate result, accept the result by appending a
 * temporary CSV, load the next job, or close the writers and exit. A repeat is always done by
 * calling the reset handler and then the run handler.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace rivals {
	public partial class Form1 : Form {

	/// <summary>
	/// Opens the editor dialog that matches the type of the agent under the context menu, passing
	/// the agent's index in the task; any other type leaves dr as None, so no dialog opens and no
	/// redraw happens.
	/// </summary>
	private void propertiesToolStripMenuItem_Click(object sender, EventArgs e) {

		Agent curAgent = Global.contextAgent;

		DialogResult dr = DialogResult.None;
		switch(curAgent.Type) {
		case AgentTypes.TypeGene :
			dr = (new EditGene(Global.task.getIndex(curAgent))).ShowDialog(this);
			break;
		case AgentTypes.TypePEP :
			dr = (new EditPEP(Global.task.getIndex(curAgent))).ShowDialog(this);
			break;
		case AgentTypes.TypeNEP :
			dr = (new EditNEP(Global.task.getIndex(curAgent))).ShowDialog(this);
			break;
		case AgentTypes.TypeRepr :
			dr = (new EditRepr(Global.task.getIndex(curAgent))).ShowDialog(this);
			break;
		case AgentTypes.TypeEKor :
			dr = (new EditEKor(Global.task.getIndex(curAgent))).ShowDialog(this);
			break;
		case AgentTypes.TypeERpo :
			dr = (new EditERpo(Global.task.getIndex(curAgent))).ShowDialog(this);
			break;
		case AgentTypes.TypeTerm :
			dr = (new EditTerm(Global.task.getIndex(curAgent))).ShowDialog(this);
			break;
		}

		// OK and Abort both redraw the task; Cancel or any other result leaves the drawing as it
		// is.
		if(dr == DialogResult.Abort || dr == DialogResult.OK) RedrawTask();
	}

	private void runToolStripMenuItem_Click(object sender, EventArgs e)
	{
		try {
			this.editToolStripMenuItem.Enabled = false;
			this.runToolStripMenuItem.Enabled = false;
			this.toolStart.Enabled = false;
			this.pauseToolStripMenuItem.Enabled = true;
			this.toolPause.Enabled = true;
			this.stopToolStripMenuItem.Enabled = true;
			this.toolStop.Enabled = true;
			this.resetToolStripMenuItem.Enabled = false;
			this.toolReset.Enabled = false;
			if(!Global.automation) {
				// Turns the elapsed-time limit in seconds into timer ticks: ElapsedTime 60 with a
				// 500 ms interval gives 120 ticks; a zero limit falls back to 259200 ticks.
				this.progressElapsed.Maximum = Global.config.ElapsedTime * 1000 / this.timerElapsed.Interval;
				if(this.progressElapsed.Maximum == 0)
					this.progressElapsed.Maximum = 3 * 24 * 3600;
				this.progressElapsed.Value = 0;
				Global.jointactive = Global.joint;
			}
			else {
				// In automation the elapsed bar counts runs over all jobs instead of time:
				// jobtotal 5, Runs 10, jobcount 2 and RunsDone 3 give a maximum of 50 and a value
				// of 13.
				this.progressElapsed.Maximum = Global.jobtotal * Global.Runs;
				this.progressElapsed.Value = (Global.jobcount - 1) * Global.Runs + Global.RunsDone;
				this.statusElapsedTime.Text = String.Format("{0}/{1}", Global.jobcount, Global.jobtotal);
			}
			// The physical bar is measured in model seconds; a zero limit falls back to 2592000
			// (30 days).
			this.progressPhysical.Maximum = Global.config.PhysicalTime;
			if(this.progressPhysical.Maximum == 0)
				this.progressPhysical.Maximum = 30 * 24 * 3600;
			this.progressPhysical.Value = 0;
			Global.taskrun = true;
			Global.taskstop = false;
			// Must follow the change to taskrun, because the context menus are picked from it.
			this.switchContextMenu();

			Global.Ticks = 0;
			this.timerElapsed.Enabled = true;
			// With Global.model null, the tick handler skips the physical-time display until a new
			// model is set.
			if(Global.model != null) Global.model.Dispose();
			Global.model = null;

			// PhysicalTime is passed as a boxed int, and DoWork casts it back to int.
			this.backgroundModel.RunWorkerAsync(Global.config.PhysicalTime);
		}
		catch(Win32Exception ex) {
			// Win32 errors are counted and logged rather than propagated; the tick handler shows
			// the count in the status bar.
			Global.W32excount++;
			if(Global.wlog != null) {
				Global.wlog.WriteLine("Win32Exception #{0} raised in runToolStripMenuItem_Click()",Global.W32excount);
				Global.wlog.WriteLine(ex.Message);
				Global.wlog.WriteLine("ErrorCode: {0}",ex.ErrorCode);
				Global.wlog.WriteLine("NativeErrorCode: {0}",ex.NativeErrorCode);
				Global.wlog.WriteLine(ex.StackTrace);
				Global.wlog.WriteLine(ex.Source);
				Exception be = ex.GetBaseException();
				Global.wlog.WriteLine(be.Message);
				Global.wlog.Flush();
			}
		}
	}

	/// <summary>
	/// Toggles pause: the timer runs only while not paused, reset is offered only while paused, and
	/// pausing redraws the task.
	/// </summary>
	private void pauseToolStripMenuItem_Click(object sender, EventArgs e)
	{
		Global.taskstop = !Global.taskstop;
		this.timerElapsed.Enabled = !Global.taskstop;
		this.resetToolStripMenuItem.Enabled = Global.taskstop;
		this.toolReset.Enabled = Global.taskstop;
		if(Global.taskstop) RefreshTask();
	}

	/// <summary>
	/// Setting Runs and RunsDone to 1 stops a later completion from being treated as part of a
	/// multi-run sequence, because the Runs &gt; 1 branches are skipped.
	/// </summary>
	private void stopToolStripMenuItem_Click(object sender, EventArgs e)
	{
		Global.taskstop = true;
		this.timerElapsed.Enabled = false;
		this.pauseToolStripMenuItem.Enabled = false;
		this.toolPause.Enabled = false;
		this.stopToolStripMenuItem.Enabled = false;
		this.toolStop.Enabled = false;
		this.resetToolStripMenuItem.Enabled = true;
		this.toolReset.Enabled = true;
		RefreshTask();
		Global.Runs = 1;
		Global.RunsDone = 1;
	}

	private void resetToolStripMenuItem_Click(object sender, EventArgs e)
	{
		Agent agent;
		try {
			this.timerElapsed.Enabled = false;
			this.runToolStripMenuItem.Enabled = true;
			this.toolStart.Enabled = true;
			this.pauseToolStripMenuItem.Enabled = false;
			this.toolPause.Enabled = false;
			this.stopToolStripMenuItem.Enabled = false;
			this.toolStop.Enabled = false;
			this.editToolStripMenuItem.Enabled = true;

			// Null slots in the agent list are skipped; each remaining agent is reset and its
			// panel redrawn.
			for(int i=0; i<Global.task.NumAgents; i++) {
				agent = Global.task.getAgent(i);
				if(agent != null) {
					agent.Reset();
					this.RefreshPanel(agent);
				}
			}

			Global.taskrun = false;
			Global.taskstop = false;
			this.switchContextMenu();
			this.progressPhysical.Value = 0;
			this.statusPhysicalTime.Text = "00:00";
			// In automation the elapsed bar and text hold job and run progress, so they are left
			// as they are.
			if(!Global.automation) {
				this.progressElapsed.Value = 0;
				this.statusElapsedTime.Text = "00:00";
			}
			this.statusTest.Text = String.Empty;
			this.statusStrip.Refresh();
			this.resetToolStripMenuItem.Enabled = false;
			this.toolReset.Enabled = false;
			// Cancellation is only requested when the worker is still running; when reset is
			// called from the completion handler, the worker is no longer busy.
			if(this.backgroundModel != null && this.backgroundModel.IsBusy) this.backgroundModel.CancelAsync();
		}
		catch(Win32Exception ex) {
			Global.W32excount++;
			if(Global.wlog != null) {
				Global.wlog.WriteLine("Win32Exception #{0} raised in resetToolStripMenuItem_Click()",Global.W32excount);
				Global.wlog.WriteLine(ex.Message);
				Global.wlog.WriteLine("ErrorCode: {0}",ex.ErrorCode);
				Global.wlog.WriteLine("NativeErrorCode: {0}",ex.NativeErrorCode);
				Global.wlog.WriteLine(ex.StackTrace);
				Global.wlog.WriteLine(ex.Source);
				Exception be = ex.GetBaseException();
				Global.wlog.WriteLine(be.Message);
				Global.wlog.Flush();
			}
		}
	}

	private void timerElapsed_Tick(object sender, EventArgs e)
	{
		try {
			// While paused or stopped, ticks are ignored completely, so Ticks does not advance.
			if(!Global.taskstop) {
				if(!Global.automation) {
			Global.Ticks++;
			this.progressElapsed.Value = Global.Ticks;
			// Ticks count timer intervals: at 500 ms, 150 ticks give 75 s, shown as "01:15".
			int seconds = Global.Ticks * this.timerElapsed.Interval / 1000;
				    int minutes = seconds / 60;
				    seconds -= minutes * 60;
			this.statusElapsedTime.Text =
				minutes.ToString("D2") + ":" + seconds.ToString("D2");
			this.statusStrip.Refresh();
			// Reaching the tick limit stops the run the same way as the Stop menu.
			if(Global.Ticks >= this.progressElapsed.Maximum)
				this.stopToolStripMenuItem_Click(sender, e);
				}
			if(Global.model != null) {
				this.progressPhysical.Value = (int) Global.model.Time;
				// Model time in seconds is shown as hh:mm: 7380 s is 123 minutes, shown as
				// "02:03".
				int minutes = (int) (Global.model.Time / 60.0);
				int hours = minutes / 60;
				minutes -= hours * 60;
				this.statusPhysicalTime.Text =
					hours.ToString("D2") + ":" + minutes.ToString("D2");
				if(Global.W32excount != 0)
					this.statusEx.Text = String.Format("Ex.{0} ",Global.W32excount);
				// RunsDone + 1 is the one-based number of the current run, shown before the
				// model's iteration count when several runs are made.
				if(Global.Runs == 1)
					this.statusTest.Text = String.Format("{0}", Global.model.Iteration);
				else
					this.statusTest.Text = String.Format("#{0}/{1} {2}", Global.RunsDone + 1, Global.Runs, Global.model.Iteration);
				this.statusStrip.Refresh();
			}
			}
		}
		catch(Win32Exception ex) {
			Global.W32excount++;
			if(Global.wlog != null) {
				Global.wlog.WriteLine("Win32Exception #{0} raised in timerElapsed_Tick()",Global.W32excount);
				Global.wlog.WriteLine(ex.Message);
				Global.wlog.WriteLine("ErrorCode: {0}",ex.ErrorCode);
				Global.wlog.WriteLine("NativeErrorCode: {0}",ex.NativeErrorCode);
				Global.wlog.WriteLine(ex.StackTrace);
				Global.wlog.WriteLine(ex.Source);
				Exception be = ex.GetBaseException();
				Global.wlog.WriteLine(be.Message);
				Global.wlog.Flush();
			}
		}
	}

	/// <summary>
	/// Gives every control on the task panel the run menu or the edit menu according to
	/// Global.taskrun, so it has to be called after each change to that flag.
	/// </summary>
	private void switchContextMenu()
	{
		Control ctl;
		for(int i=0; i < this.panelTask.Controls.Count; i++) {
			ctl = this.panelTask.Controls[i];
			ctl.ContextMenuStrip = Global.taskrun ? this.contextRunMenuStrip : this.contextEditMenuStrip;
		}
	}

	private void renameToolStripMenuItem_Click(object sender, EventArgs e)
	{
		Agent curAgent = Global.contextAgent;

		Control[] control;
		Panel p;
		// The agent's panel is found by matching its control Name to the agent's Name, which is
		// why that name is copied to the panel after a rename.
		if((control = this.panelTask.Controls.Find(curAgent.Name,false)) != null && control[0] != null && control[0].GetType() == typeof(Panel)) {
			p = (Panel) control[0];
		}
		else return;

		Form f = new RenameAgent();
		DialogResult dr = f.ShowDialog(this);

		// The agent's name is read back after the dialog and written to both the label and the
		// panel Name, so later name lookups still find the panel.
		if(dr == DialogResult.OK) {
			if((control = p.Controls.Find("label0Name",false)) != null && control[0] != null) {
				control[0].Text = curAgent.Name;
				p.Name = curAgent.Name;
			}
			p.Refresh();
			// Marks the task as changed and updates the menus and the title bar to show it.
			Global.taskchanged = true;
			this.SwitchMenuByTask();
			this.TaskInTitleBar();
		}
	}

	private void backgroundModel_DoWork(object sender, DoWorkEventArgs e) {
		try {
			BackgroundWorker bw = sender as BackgroundWorker;
			// Runs on the worker thread; whatever ModelLoop returns becomes e.Result, and the
			// completion handler parses it as an int.
			e.Result = Global.ModelLoop((int) e.Argument, bw, e);
		}
		catch(Win32Exception ex) {
			Global.W32excount++;
			if(Global.wlog != null) {
				Global.wlog.WriteLine("Win32Exception #{0} raised in backgroundModel_DoWork()",Global.W32excount);
				Global.wlog.WriteLine(ex.Message);
				Global.wlog.WriteLine("ErrorCode: {0}",ex.ErrorCode);
				Global.wlog.WriteLine("NativeErrorCode: {0}",ex.NativeErrorCode);
				Global.wlog.WriteLine(ex.StackTrace);
				Global.wlog.WriteLine(ex.Source);
				Exception be = ex.GetBaseException();
				Global.wlog.WriteLine(be.Message);
				Global.wlog.Flush();
			}
			// The run has no result: the completion handler gets the error and shows it.
			throw;
		}
	}

	private void backgroundModel_ProgressChanged(object sender, ProgressChangedEventArgs e)
	{
		try {
			// ProgressPercentage carries model seconds, not a percent, and is used directly
			// against the PhysicalTime maximum.
			this.progressPhysical.Value = e.ProgressPercentage;
			int minutes = (int) (e.ProgressPercentage / 60.0);
			int hours = minutes / 60;
			minutes -= hours * 60;
			this.statusPhysicalTime.Text =
				hours.ToString("D2") + ":" + minutes.ToString("D2");
			// Only the agent last stored in Global.lastAgent is redrawn, and it is cleared so the
			// same agent is not redrawn on the next report.
			Agent agent = Global.lastAgent;
			if(agent != null) {
				this.RefreshPanel(agent);
				Global.lastAgent = null;
			}
		}
		catch(Win32Exception ex) {
			Global.W32excount++;
			if(Global.wlog != null) {
				Global.wlog.WriteLine("Win32Exception #{0} raised in backgroundModel_ProgressChanged()",Global.W32excount);
				Global.wlog.WriteLine(ex.Message);
				Global.wlog.WriteLine("ErrorCode: {0}",ex.ErrorCode);
				Global.wlog.WriteLine("NativeErrorCode: {0}",ex.NativeErrorCode);
				Global.wlog.WriteLine(ex.StackTrace);
				Global.wlog.WriteLine(ex.Source);
				Exception be = ex.GetBaseException();
				Global.wlog.WriteLine(be.Message);
				Global.wlog.Flush();
			}
		}
	}

	private void backgroundModel_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
	{
		try {
			// On a worker error only the message is shown; the controls stay in their run state.
			if(e.Error != null) {
				MessageBox.Show(e.Error.Message);
			} else {
				Global.taskstop = true;
				this.timerElapsed.Enabled = false;
				this.pauseToolStripMenuItem.Enabled = false;
				this.toolPause.Enabled = false;
				this.stopToolStripMenuItem.Enabled = false;
				this.toolStop.Enabled = false;
				this.resetToolStripMenuItem.Enabled = true;
				this.toolReset.Enabled = true;
			// A positive result is the model time reached; only then is the result written out and
			// the run counted, so a zero result leaves RunsDone unchanged and the same run comes
			// up again.
			int result = Int32.Parse(e.Result.ToString());
			if(result > 0) {
				int minutes = (int) (result / 60.0);
				int hours = minutes / 60;
				minutes -= hours * 60;
				this.statusPhysicalTime.Text =
					hours.ToString("D2") + ":" + minutes.ToString("D2");
				Global.OutputResult(false);
				Global.RunsDone++;
			}
			// Degenerate run results, if this is the case
			if(Global.Runs > 1 && Global.RunsDone < Global.Runs) { // Multiple run job continues; not last run
				// A degenerate result is dropped: the variable writer is closed, the whole run set
				// starts over from run 0, the agents and their averages are cleared, and the next
				// job is loaded from the job file.
				if(Global.varcount != 0 && Degenerated()) {
					Global.CsvVariableWriter.Close(); Global.CsvVariableWriter.Dispose(); Global.CsvVariableWriter = null;
					csv0_Reject(); // Don't accept result
				Global.RunsDone = 0; // Reset to first run
			    for(int i=0; i<Global.task.NumAgents; i++) {
					Global.task.getAgent(i).Reset();
					Global.task.getAgent(i).AvgReset();
				}
				if(Global.wlog != null) {
				  DateTime now = DateTime.Now;
				  TimeSpan elapsed = now.Subtract(Global.JobStart0);
				  TimeSpan idle = now.Subtract(Global.JobStart);
						Global.wlog.WriteLine("{0,5:F0}m: Job{1,5} (line{2,5}) degenerated; time = {3,6:F1} min",
							elapsed.TotalMinutes,Global.jobcount,Global.jobline,idle.TotalMinutes);
						Global.wlog.Flush();
				}
				// LoadRunJob returns 0 to go on, a positive value when processing stops at
				// jobline, and a negative value when the job file is finished; either non-zero
				// case closes the log and CSV writer and exits.
				int jobState = Global.LoadRunJob(Global.runfilename);
				if(jobState != 0) { // Stop processing
						if(Global.wlog != null) {
							DateTime now = DateTime.Now;
					         TimeSpan t = now.Subtract(Global.JobStart0);
							String fmt;
							if (jobState > 0)
								fmt = "Job file processing terminated at line {0} after {1:F0} min.";
							else
								fmt = "Job file processing completed after {1:F0} min.";
							Global.wlog.WriteLine(fmt,Global.jobline,t.TotalMinutes);
							Global.wlog.Close();
							Global.wlog.Dispose();
							Global.wlog = null;
					}
						if(Global.CsvWriter != null) {
							Global.CsvWriter.Close();
							Global.CsvWriter.Dispose();
							Global.CsvWriter = null;
						}
					Application.Exit();
					return;
				}
				}
				// Run job again
				this.resetToolStripMenuItem_Click(sender, e);
				// Reset has to come before run: in the other order, taskrun would be false and the
				// timer off while the new worker runs.
				this.runToolStripMenuItem_Click(sender, e);
			} else if(Global.Runs > 1 || (Global.Runs == 1 && Global.varcount != 0)) {
				// Last run, either this was a multiple run task or only one run with variability
				if(Global.Runs > 1) Global.OutputAverage();
				Global.CsvVariableWriter.Close(); Global.CsvVariableWriter.Dispose(); Global.CsvVariableWriter = null;
				csv0_Accept(); // Accept result
				Global.RunsDone = 0; // Reset to first run
			    for(int i=0; i<Global.task.NumAgents; i++) {
					Global.task.getAgent(i).AvgReset();
				}
				// With variables the job file drives the next job; without them, the log and CSV
				// writer are closed and the form stays open.
				if(Global.varcount != 0) {
					if(Global.wlog != null) {
					  DateTime now = DateTime.Now;
					  TimeSpan elapsed = now.Subtract(Global.JobStart0);
					  TimeSpan idle = now.Subtract(Global.JobStart);
					  Global.wlog.WriteLine("{0,5:F0}m: Job{1,5} (line{2,5}) completed;   time = {3,6:F1} min",
						  elapsed.TotalMinutes,Global.jobcount,Global.jobline,idle.TotalMinutes);
					  Global.wlog.Flush();
				  } 
					int jobState = Global.LoadRunJob(Global.runfilename);
					if(jobState != 0) { // Stop processing
						if(Global.wlog != null) {
							DateTime now = DateTime.Now;
					         TimeSpan t = now.Subtract(Global.JobStart0);
							String fmt;
							if (jobState > 0)
								fmt = "Job file processing terminated at line {0} after {1:F0} min.";
							else
								fmt = "Job file processing completed after {1:F0} min.";
							Global.wlog.WriteLine(fmt,Global.jobline,t.TotalMinutes);
							Global.wlog.Close();
							Global.wlog.Dispose();
							Global.wlog = null;
						}
						if(Global.CsvWriter != null) {
							Global.CsvWriter.Close();
							Global.CsvWriter.Dispose();
							Global.CsvWriter = null;
					}
					Application.Exit();
					return;
				} else { // Run job again
					this.resetToolStripMenuItem_Click(sender, e);
					this.runToolStripMenuItem_Click(sender, e);
				}
				} else {
					if(Global.wlog != null) {
						Global.wlog.Close();
						Global.wlog.Dispose();
						Global.wlog = null;
					}
					if(Global.CsvWriter != null) {
						Global.CsvWriter.Close();
						Global.CsvWriter.Dispose();
						Global.CsvWriter = null;
					}
				}
			} else { // Single run job
				// Commit results
				Global.CsvVariableWriter.Close(); Global.CsvVariableWriter.Dispose(); Global.CsvVariableWriter = null;
				csv0_Accept(); // Accept result
				if(Global.wlog != null) {
					Global.wlog.Close();
					Global.wlog.Dispose();
					Global.wlog = null;
				}
				if(Global.CsvWriter != null) {
					Global.CsvWriter.Close();
					Global.CsvWriter.Dispose();
					Global.CsvWriter = null;
				}
			}
				// Every path that does not exit ends here, enabling reset and redrawing the task.
				this.resetToolStripMenuItem.Enabled = true;
				this.toolReset.Enabled = true;
				this.RefreshTask();
			}
		}
		catch(Win32Exception ex) {
			Global.W32excount++;
			if(Global.wlog != null) {
				Global.wlog.WriteLine("Win32Exception #{0} raised in backgroundModel_RunWorkerCompleted()",Global.W32excount);
				Global.wlog.WriteLine(ex.Message);
				Global.wlog.WriteLine("ErrorCode: {0}",ex.ErrorCode);
				Global.wlog.WriteLine("NativeErrorCode: {0}",ex.NativeErrorCode);
				Global.wlog.WriteLine(ex.StackTrace);
				Global.wlog.WriteLine(ex.Source);
				Exception be = ex.GetBaseException();
				Global.wlog.WriteLine(be.Message);
				Global.wlog.Flush();
			}
		}
	}

	/// <summary>
	/// Decides only after Global.decide runs, and a decide of 0 turns it off. Each gene's reads are
	/// its average plus its current transcription count, truncated to an int, and other agent types
	/// are ignored. With reads 2, 50 and 48, the total is 100 and the smallest share is 0.02, so a
	/// minratio of 0.05 marks the run degenerate. A total of 0, which includes a task with no
	/// genes, is always degenerate.
	/// </summary>
	private bool Degenerated()
	{
		Agent agent;
		if(Global.decide == 0 || Global.RunsDone < Global.decide) return false;
		int Total = 0, Min = int.MaxValue;
		for(int i=0; i<Global.task.NumAgents; i++) {
			agent = Global.task.getAgent(i);
			if(agent.Type == AgentTypes.TypeGene) {
				Gene gene = (Gene) agent;
				int reads = (int) (gene.AvgTranscribed + (double) gene.Transcribed);
				Total += reads;
				if(reads < Min) Min = reads;
			}
		}
		return Total == 0 || (double) Min / Total < Global.minratio;
	}

	/// <summary>
	/// Appends the run's temporary "_current.csv" file to the main CSV and then deletes it; without
	/// a main CSV writer nothing is done.
	/// </summary>
	private void csv0_Accept()
	{
		if(Global.CsvWriter == null) return;
		if(Global.outfilename == null || Global.outfilename.Length == 0) Global.outfilename = String.Copy(Global.tskfilename);
		int extdot;
		// A dot counts as an extension only after the last backslash: "C:\jobs\a.tsk" gives
		// "C:\jobs\a_current.csv", and "C:\run.v2\task" gives "C:\run.v2\task_current.csv".
		if((extdot = Global.outfilename.LastIndexOf('.')) < 0 || extdot < Global.outfilename.LastIndexOf("\\")) extdot = Global.outfilename.Length;
		String from = String.Concat(Global.outfilename.Substring(0,extdot),"_current.csv");
		StreamReader sr = null;
		// Opening is retried until it succeeds; Abort asks the application to exit and Ignore
		// gives up, and both leave sr null so the copy loop below is skipped.
		do {
		try {
		sr = new StreamReader(from);
		}
		catch (Exception ds) {
		DialogResult dr = MessageBox.Show(ds.Message,
			"Append accepted job",
			MessageBoxButtons.AbortRetryIgnore,
			MessageBoxIcon.Error,
			MessageBoxDefaultButton.Button2);
		if (dr == DialogResult.Abort) {
			Application.Exit();
			if(sr != null) sr.Dispose();
			break;
		}
		if (dr == DialogResult.Ignore) {
			if(sr != null) sr.Dispose();
			break;
		}
		}
		}
		while (sr == null);
		while (sr != null) {
		try {
		// Lines are copied and flushed one at a time; the first line copied since WriteCsvFirst
		// was last set is dropped if it is empty, and the flag is cleared either way.
		while(sr != null && sr.Peek() >= 0) {
		  String line = sr.ReadLine();
		  if(Global.WriteCsvFirst) {
				Global.WriteCsvFirst = false;
				if(line.Length == 0 || line[0] == '\n') continue;
		  }
		  Global.CsvWriter.WriteLine(line);
		  Global.CsvWriter.Flush();
		}
		// Closing the reader and setting sr to null ends the outer loop once the file has been
		// deleted.
		if(File.Exists(from)) { sr.Dispose(); sr = null; File.Delete(from); }
		} // try
		catch (Exception ds) {
		// Retry keeps the current reader and goes on copying from the point where it failed; Abort
		// and Ignore drop the reader and leave the loop.
		DialogResult dr = MessageBox.Show(ds.Message,
			"Accepting job result",
			MessageBoxButtons.AbortRetryIgnore,
			MessageBoxIcon.Error,
			MessageBoxDefaultButton.Button2);
		if (dr == DialogResult.Abort) {
			Application.Exit();
			if(sr != null) sr.Dispose();
			sr = null;
			break;
		}
		if (dr == DialogResult.Ignore) {
			if(sr != null) sr.Dispose();
			sr = null;
			break;
		}
		} // catch
		} // while(sr)
	}
	}
} // namespace rivals
