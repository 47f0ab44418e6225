/*
 * Sets up the program's main window and decides whether it opens on a run file or on a task. The
 * constructor creates the controls and shows the version. If no run file name is set but a task
 * file name is, it loads that task. It then sets up colours, menus and plus buttons, and either
 * hands control to the run file or redraws the loaded task. If any step throws, a finally block
 * disposes the half-built form, guided by a local flag. DisposeResources releases the component
 * container and the agent panel collection.
 */
#region Using directives

using System;
using System.CodeDom;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.ObjectModel;
using System.Security.Permissions;

#endregion

namespace rivals
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Form construction can leave the window in one of three states: driven by a run file,
		/// showing a loaded task, or empty when no task is loaded.
		/// </summary>
		public Form1()
		{
			// Stays false only when an exception leaves the try block before a path sets it. Every
			// normal exit, including the early return, sets it to true first.
			bool ok = false;
			
			try
			{
				// Must come first, since statusVersion and plusToolStripMenuItem used just below
				// are created by this call.
				InitializeComponent();
				statusVersion.Text = "Version " + Global.GetVersion();

				// The task file is loaded only when no run file name is set, so a run file takes
				// precedence. A null or empty task file name skips loading.
				if( Global.runfilename == null && Global.tskfilename != null && Global.tskfilename.Length > 0 ) 
					Global.LoadTask( Global.tskfilename );

				InitCustomColors();
				SwitchMenuByTask();
				// Passes the checked state the plus menu item received in InitializeComponent, so
				// the plus buttons start in step with that menu item.
				setPlusButtons(this.plusToolStripMenuItem.Checked);

				// The agent panel collection starts empty here. Before this line the field is
				// null, which DisposeResources allows for.
				this.panelAgent = new Collection<Panel>();

				// An empty run file name counts as no run file and falls through to the task
				// branch.
				if( Global.runfilename != null && Global.runfilename.Length > 0 ) 
				{
					useRunFile();
					ok = true;
				} 
				else 
				{
					// we have a loaded a task and we have not started up a test - we need to reset the view to the edit view
					if( !Global.taskloaded ) {ok = true; return;};

					// Reached only when Global.taskloaded is true. With no task loaded, the return
					// above leaves the form as InitializeComponent built it, and the finally block
					// still runs with ok set to true.
					RedrawTask();
					ok = true;
				}
			} 
			finally
			{
				// There is no catch, so after this disposal the exception still propagates and the
				// caller never receives the form.
				if( !ok ) 
				{
					// Calls the base class Dispose(bool) directly, so any override of
					// Dispose(bool) in this class is not invoked on this path.
					base.Dispose(true);
				}
			}
		}

		// clean up any resources being used.
 		private void DisposeResources()
		{
			// Null when nothing was added to the designer container; in that case there is nothing
			// to release.
			if (components != null) 
			{
				components.Dispose();
			}

			if( panelAgent != null )
			{
				// Disposes the collection object only when its runtime type implements
				// IDisposable. Otherwise the cast yields null and this step does nothing.
				IDisposable disposableAgents = panelAgent as IDisposable;

				if( disposableAgents != null )
				{
					disposableAgents.Dispose();
				}
			}
		}

		private System.Windows.Forms.MenuStrip menuStrip;

		private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem newTaskToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem loadTaskToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem saveTaskToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem saveAsTaskToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem closeTaskToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem commandToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem importDNASequenceToolStripMenuItem;

		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem addToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem addGeneToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem addPEPToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem addNEPToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem addReprToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem addEKorMenuItem;
		private System.Windows.Forms.ToolStripMenuItem objectToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem runToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem pauseToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem stopToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem resetToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
		private System.Windows.Forms.ToolStrip toolStrip;
		private System.Windows.Forms.ToolStripButton toolNewTask;
		private System.Windows.Forms.ToolStripButton toolLoadTask;
		private System.Windows.Forms.ToolStripButton toolSaveTask;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripButton toolGene;
		private System.Windows.Forms.ToolStripButton toolPEP;
		private System.Windows.Forms.ToolStripButton toolNEP;
		private System.Windows.Forms.ToolStripButton toolKor;
		private System.Windows.Forms.ToolStripButton toolRpo;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripButton toolStart;
		private System.Windows.Forms.ToolStripButton toolPause;
		private System.Windows.Forms.ToolStripButton toolStop;
		private System.Windows.Forms.ToolStripButton toolReset;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
		private System.Windows.Forms.ToolStripButton toolRepr;

		private System.Windows.Forms.ToolStripMenuItem addERpoMenuItem;

		private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
		private System.Windows.Forms.ToolStripButton toolDNA;
		private System.Windows.Forms.ToolStripMenuItem getFromClipboardToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem editGeneToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem editPEPToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem editNEPToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem editReprToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem editEKorToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem editERpoToolStripMenuItem;

		/// <summary>
		/// Designer-managed container for non-visual components; released in DisposeResources.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.StatusStrip statusStrip;
		private System.Windows.Forms.ToolStripStatusLabel statusPhysicalTimeLabel;
		private System.Windows.Forms.ToolStripStatusLabel statusPhysicalTime;
		private System.Windows.Forms.ToolStripStatusLabel statusElapsedTimeLabel;
		private System.Windows.Forms.ToolStripStatusLabel statusElapsedTime;
		private System.Windows.Forms.ToolStripProgressBar progressPhysical;
		private System.Windows.Forms.ToolStripProgressBar progressElapsed;
		/// <summary>
		/// Filled in by the constructor with the text returned by Global.GetVersion.
		/// </summary>
		private System.Windows.Forms.ToolStripStatusLabel statusVersion;
		private System.Windows.Forms.Panel panelTask;
		private System.Windows.Forms.ToolStripStatusLabel statusTest;
		private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItem;
		private System.Windows.Forms.ToolStripButton toolRefresh;
		private System.Windows.Forms.ToolStripButton toolOptions;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparatorPlus;
		private System.Windows.Forms.ToolStripMenuItem normalToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem compactToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
		private System.Windows.Forms.ContextMenuStrip contextEditMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem disableToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem hideToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
		private System.Windows.Forms.ToolStripMenuItem propertiesToolStripMenuItem;
		private System.Windows.Forms.ContextMenuStrip contextRunMenuStrip;
		/// <summary>
		/// Windows Forms timer, so its Tick events run on the UI thread.
		/// </summary>
		private System.Windows.Forms.Timer timerElapsed;
		private System.Windows.Forms.ToolStripMenuItem runContextMenuItem;
		private System.Windows.Forms.ToolStripMenuItem pauseContextMenuItem;
		private System.Windows.Forms.ToolStripMenuItem stopContextMenuItem;
		private System.Windows.Forms.ToolStripMenuItem resetContextMenuItem;
		private System.Windows.Forms.ToolStripMenuItem renameToolStripMenuItem;
		/// <summary>
		/// BackgroundWorker runs its DoWork handler on a thread-pool thread, so any control updates
		/// from that work have to go through progress or completion events or be marshalled to the
		/// UI thread.
		/// </summary>
		private System.ComponentModel.BackgroundWorker backgroundModel;
		private System.Windows.Forms.TrackBar trackBar;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ToolStripStatusLabel statusEx;
		private System.Windows.Forms.ToolStripMenuItem cmdLineArgumentsToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
		private System.Windows.Forms.ToolStripMenuItem runJobToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem outputToFileToolStripMenuItem;
		/// <summary>
		/// Text box hosted inside the tool strip; its contents are whatever the user typed there.
		/// </summary>
		private System.Windows.Forms.ToolStripTextBox toolStripOutFilename;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
		private System.Windows.Forms.ToolStripMenuItem editTermToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem addTermToolStripMenuItem;
		private System.Windows.Forms.Panel panelTrackBar;
		private System.Windows.Forms.ToolStripButton toolTerm;
		/// <summary>
		/// Its Checked state is read once in the constructor to configure the plus buttons.
		/// </summary>
		private System.Windows.Forms.ToolStripMenuItem plusToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem runJobToolStripMenuItem1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
		private System.Windows.Forms.ToolStripMenuItem jointToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem circularToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem locationsToolStripMenuItem;
		private System.Windows.Forms.ToolStripButton toolCircle;
		private System.Windows.Forms.ToolStripButton toolLocation;
		/// <summary>
		/// Holds panels added after construction. It is assigned only after InitializeComponent and
		/// the menu and colour setup, so code that runs during those steps sees it as null.
		/// </summary>
		private Collection<Panel> panelAgent;			

	}
}
