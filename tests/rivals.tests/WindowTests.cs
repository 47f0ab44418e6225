/*
 * Drives the main window as a user would, reaching private handlers and controls through
 * reflection in Helpers. Modal windows are answered by a timer while the handler runs. Most tests
 * open a 400-base task with promoter p1, gene g1 and terminator t1, so the window builds one panel
 * per object; the others start with no task. Runs go through the window's background worker and
 * are waited for by pumping events. The tests then check the .csv, the log, the panels, the menus
 * and the title.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using rivals;
using Xunit;
using static rivals.tests.Helpers;

namespace rivals.tests
{
	/// <summary>
	/// The main window as Module1.Main builds it, given a task as -T gives it.
	/// </summary>
	public class WindowTests
	{
		static Form1 Open()
		{
			Fresh();
			// Fresh has already pointed tskfilename at task.tsk in the same folder, so this file
			// is the task Form1 loads.
			WriteTask("task.tsk", 400, false, Pep("p1", true, 51, 91, 81, 0.1), Gene("g1", true, 121, 300),
				Site("Term", "t1", false, 331, 340, "Lambda=1\nSenseKor=True\nSenseRpo=True"));
			Global.config.PhysicalTime = 600;
			return new Form1();
		}

		/// <summary>
		/// Started with no task, or with a -T file that failed to load.
		/// </summary>
		static Form1 OpenWithNoTask()
		{
			Fresh();
			Global.task = null; Global.tskfilename = "";
			return new Form1();
		}

		/// <summary>
		/// Command > Run, and the window's events handled until the run is written out.
		/// </summary>
		static void RunToEnd(Form1 form)
		{
			Handler(form, "runToolStripMenuItem_Click", EventArgs.Empty);
			BackgroundWorker worker = Control<BackgroundWorker>(form, "backgroundModel");
			// Helpers.Run closes and nulls CsvVariableWriter by hand as completion does. Waiting
			// for null as well as an idle worker therefore means the results have been written.
			Until(() => !worker.IsBusy && Global.CsvVariableWriter == null);
		}

		static Panel PanelOf(Form1 form, string name)
		{
			// Only the direct children of panelTask are searched, each named after its agent; [0]
			// throws if no panel has that name.
			return (Panel) Control<Panel>(form, "panelTask").Controls.Find(name, false)[0];
		}

		[Fact]
		public void TaskShowsItsPanelsTitleAndObjectMenus()
		{
			Form1 form = Open();
			Assert.Contains("task.tsk", form.Text);
			// One panel per object: p1, g1 and t1.
			Assert.Equal(3, Control<Panel>(form, "panelTask").Controls.Count);
			Assert.Equal("p1", Control<ToolStripMenuItem>(form, "editPEPToolStripMenuItem").DropDownItems[0].Text);
			Assert.Equal("t1", Control<ToolStripMenuItem>(form, "editTermToolStripMenuItem").DropDownItems[0].Text);


			// Compact and normal set each object's panel to 60 and 100 pixels high.
			Handler(form, "compactToolStripMenuItem_Click", EventArgs.Empty);
			Assert.Equal(60, PanelOf(form, "g1").Height);
			Handler(form, "normalToolStripMenuItem_Click", EventArgs.Empty);
			Assert.Equal(100, PanelOf(form, "g1").Height);

			// The context menu handlers act on Global.contextAgent, which is set here to t1.
			Global.contextAgent = Global.task.findAgent("t1");
			Handler(form, "disableToolStripMenuItem_Click", EventArgs.Empty);
			Assert.False(Global.contextAgent.Enabled);
			Assert.Equal(System.Drawing.Color.Gray, PanelOf(form, "t1").Controls["label0Name"].ForeColor);
			// Disabling greys the name label and marks the task changed, which shows as '*' in the
			// title.
			Assert.Contains("*", form.Text);
			form.Dispose();
		}

		[Fact]
		public void NoTaskOffersNoStart()
		{
			Form1 form = OpenWithNoTask();
			Assert.False(Control<ToolStripButton>(form, "toolStart").Enabled);
			Assert.False(Control<ToolStripMenuItem>(form, "runToolStripMenuItem").Enabled);
			form.Dispose();
		}

		[Fact]
		public void ClipboardWithNoTaskMakesANewTask()
		{
			Form1 form = OpenWithNoTask();
			// With no task open, the ten clipboard bases become a new task named noname.tsk.
			Clipboard.SetText("acgtacgtac");
			Handler(form, "getFromClipboardToolStripMenuItem_Click", EventArgs.Empty);
			Assert.Equal("noname.tsk", Global.tskfilename);
			Assert.Equal("Clipboard", Global.task.Source);
			Assert.Equal(10, Global.task.Sequence.Length);
			Assert.True(Global.taskchanged);
			form.Dispose();
		}

		[Fact]
		public void ClipboardAfterARunDiscardsTheChangedTask()
		{
			Form1 form = Open();
			RunToEnd(form);
			Assert.True(Control<ToolStripMenuItem>(form, "resetToolStripMenuItem").Enabled);
			Global.taskchanged = true;
			Clipboard.SetText("acgtacgtac");
			// Because the task is marked changed, the handler asks exactly once; pressing Yes lets
			// the clipboard sequence replace the task.
			Assert.Equal(1, Answering("MessageBox", Pressing("Yes"),
				() => Handler(form, "getFromClipboardToolStripMenuItem_Click", EventArgs.Empty)));
			Assert.Equal("noname.tsk", Global.tskfilename);
			Assert.Equal(10, Global.task.Sequence.Length);
			form.Dispose();
		}

		[Fact]
		public void CancelledSaveOfAnUnnamedTaskKeepsItChanged()
		{
			Form1 form = Open();
			// The name noname.tsk counts as unnamed, so saving first opens a window of the
			// DialogForm type. Closing that window cancels the save, and the task stays changed.
			Global.tskfilename = "noname.tsk";
			Global.taskchanged = true;
			Assert.Equal(1, Answering("DialogForm", dialog => dialog.Close(),
				() => Handler(form, "saveTaskToolStripMenuItem_Click", EventArgs.Empty)));
			Assert.True(Global.taskchanged);
			form.Dispose();
		}

		[Fact]
		public void RenameGoesThroughRenameAgent()
		{
			Form1 form = Open();
			Global.contextAgent = Global.task.findAgent("g1");
			// Typing g9 and pressing OK renames g1, which is object 1 after p1, and its panel
			// takes the new name.
			Assert.Equal(1, Answering("RenameAgent", dialog => {
				Control<TextBox>(dialog, "textName").Text = "g9";
				Handler(dialog, "buttonOK_Click", EventArgs.Empty);
			}, () => Handler(form, "renameToolStripMenuItem_Click", EventArgs.Empty)));
			Assert.Equal("g9", Global.task.getAgent(1).Name);
			Assert.Equal("g9", PanelOf(form, "g9").Controls["label0Name"].Text);
			form.Dispose();
		}

		[Fact]
		public void OptionsOKWritesTheConfiguration()
		{
			Form1 form = Open();
			Global.inifilename = Path.Combine(Dir, "rivals.ini");
			Answering("Options", dialog => {
				DataGridView grid = Control<DataGridView>(dialog, "grid");
				// Grid rows are found by the setting name in column 0, and the new value goes into
				// column 1 as text.
				grid.Rows.Cast<DataGridViewRow>().First(row => (string) row.Cells[0].Value == "PhysicalTime").Cells[1].Value = "777";
				grid.Rows.Cast<DataGridViewRow>().First(row => (string) row.Cells[0].Value == "DAT").Cells[1].Value = "100";
				Handler(dialog, "buttonOK_Click", EventArgs.Empty);
			}, () => Handler(form, "optionsToolStripMenuItem_Click", EventArgs.Empty));
			Global.config = new Configuration();
			Assert.Equal(0, Global.LoadConfiguration(Global.inifilename));
			Assert.Equal(777, Global.config.PhysicalTime);
			// The DAT text 100 reads back with flag 0 on and flag 1 off.
			Assert.True(Global.config.get_DAT(0));
			Assert.False(Global.config.get_DAT(1));
			form.Dispose();
		}

		[Fact]
		public void OutputToFileDropsTheCurrentResultsOfTheNameItLeaves()
		{
			Form1 form = Open();
			string first = Path.Combine(Dir, "first"), second = Path.Combine(Dir, "second");
			// second_current.csv exists beforehand to show that switching names deletes only the
			// file of the name being left.
			File.WriteAllText(second + "_current.csv", "kept");
			Global.outfilename = first;
			BackgroundWorker bw = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
			// After OutputResult, first_current.csv is written and CsvVariableWriter is still
			// open, as in Helpers.Run.
			Assert.True(Global.ModelLoop(600, bw, new DoWorkEventArgs(600)) > 0);
			Global.OutputResult(false);
			Control<ToolStripTextBox>(form, "toolStripOutFilename").Text = second;
			// Closing the drop-down takes the typed name, closes the writer, and deletes the old
			// name's current results.
			Handler(form, "outputToFileToolStripMenuItem_DropDownClosed", EventArgs.Empty);
			Assert.Null(Global.CsvVariableWriter);
			Assert.False(File.Exists(first + "_current.csv"));
			Assert.Equal("kept", File.ReadAllText(second + "_current.csv"));
			Assert.Equal(second, Global.outfilename);
			form.Dispose();
		}

		[Fact]
		public void RunAndCompletionFillTheCountersAndTheCsv()
		{
			Form1 form = Open();
			RunToEnd(form);
			Gene gene = Agent<Gene>("g1");
			Assert.True(gene.Transcribed > 0);
			string[] csv = File.ReadAllLines(Path.Combine(Dir, "task.csv"));
			// The header lists the objects in task order, so column 1 of the first row holds g1's
			// Transcribed count.
			Assert.Equal("\"p1\",\"g1\",\"t1\",", csv[0]);
			Assert.Equal(gene.Transcribed.ToString(), csv[1].Split(',')[1]);
			Assert.Contains(gene.Transcribed.ToString(), PanelOf(form, "g1").Controls.Cast<Control>().Select(c => c.Text));
			Assert.True(File.Exists(Path.Combine(Dir, "task.log")));
			// The _current.csv file is removed after completion, while task.log remains.
			Assert.False(File.Exists(Path.Combine(Dir, "task_current.csv")));
			form.Dispose();
		}
	}
}
