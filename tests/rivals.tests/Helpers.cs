using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using rivals;
using Xunit;

// The program's state is static: tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace rivals.tests
{
	/// <summary>
	/// Task files written as SaveTask writes them, and runs made as Form1 makes them.
	/// </summary>
	static class Helpers
	{
		public static string Dir;

		/// <summary>
		/// Fresh program state with a default configuration, output in a new folder.
		/// </summary>
		public static void Fresh()
		{
			foreach (StreamWriter w in new[] { Global.wlog, Global.CsvWriter, Global.CsvVariableWriter, Global.CsvFieldWriter })
				if (w != null) w.Close();
			Global.wlog = Global.CsvWriter = Global.CsvVariableWriter = Global.CsvFieldWriter = null;
			Global.config = new Configuration();
			Global.task = new Task();
			Global.model = null;
			Global.outfilename = "";
			Global.Runs = 1; Global.RunsDone = 0; Global.InitialSeed = 7;
			Global.varcount = 0; Global.fldcount = 0; Global.customcsv = false;
			Global.decide = 0; Global.regular = 0; Global.Logstart = 0;
			Global.taskstop = false; Global.taskrun = false; Global.automation = false;
			Global.markjob = true; Global.append = false; Global.MiniLog = true;
			Global.jobcount = 0; Global.jobline = 0;
			Global.DynamicParams = new Dynparam[64];
			Global.JobFileStream = null;
			Global.granularity = 10;
			Dir = Path.Combine(Path.GetTempPath(), "rivals-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Dir);
			Global.tskfilename = Path.Combine(Dir, "task.tsk");
		}

		/// <summary>
		/// A linear sequence of the given length and the sections given, as SaveTask writes a task.
		/// </summary>
		public static string WriteTask(string name, int length, bool circular, params string[] sections)
		{
			string path = Path.Combine(Dir, name);
			string dna = string.Concat(Enumerable.Repeat("acgt", length / 4 + 1)).Substring(0, length);
			File.WriteAllText(path, string.Format("; test task\n[DNAtest\nLength={0}\nCircular={1}\n       1 {2}\n\n{3}\n; End of task file\n",
				length, circular, dna, string.Join("\n", sections)));
			return path;
		}

		public static string Pep(string name, bool strand, int begin, int end, int tcenter, double lambda)
		{
			return string.Format("[PEP]\nName={0}\nStrand={1}\nDisplay=True\nEnabled=True\nBegin={2}\nEnd={3}\nColor=00000000\nSigma=0 \t// Sig1\nSigLength=10\nLambda={5}\nTcenter={4}\nRate=42\nAborting=0\nAbortRange=6\n",
				name, strand, begin, end, tcenter, lambda);
		}

		public static string Site(string type, string name, bool strand, int begin, int end, string extra)
		{
			return string.Format("[{0}]\nName={1}\nStrand={2}\nDisplay=True\nEnabled=True\nBegin={3}\nEnd={4}\nColor=00000000\n{5}\n",
				type, name, strand, begin, end, extra);
		}

		public static string Gene(string name, bool strand, int begin, int end)
		{
			return Site("Gene", name, strand, begin, end, "");
		}

		/// <summary>
		/// One run through Global.ModelLoop as backgroundModel_DoWork calls it, then the result
		/// written as backgroundModel_RunWorkerCompleted writes it; returns that .csv row.
		/// </summary>
		public static string[] Run(int physicaltime)
		{
			BackgroundWorker bw = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
			int result = Global.ModelLoop(physicaltime, bw, new DoWorkEventArgs(physicaltime));
			Assert.True(result > 0);
			Global.OutputResult(false);
			Global.CsvVariableWriter.Close();
			Global.CsvVariableWriter = null;
			string current = Path.Combine(Dir, "task_current.csv");
			string row = File.ReadAllLines(current).Last();
			File.Delete(current);
			return row.Split(',');
		}

		public static T Agent<T>(string name) where T : Agent
		{
			return (T) Global.task.findAgent(name);
		}
	
		public static T Control<T>(object form, string name)
		{
			return (T) form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		/// <summary>
		/// Calls a handler as its control calls it.
		/// </summary>
		public static void Handler(object form, string name, EventArgs e)
		{
			form.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, e });
		}

		/// <summary>
		/// Runs the action; each modal window of the given type name that it opens is handed to
		/// answer, which closes it. Returns how many were answered.
		/// </summary>
		public static int Answering(string type, Action<Form> answer, Action action)
		{
			int answered = 0;
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
			timer.Tick += (s, e) => {
				foreach (Form form in Application.OpenForms)
					if (form.GetType().Name.Contains(type) && form.Visible) { answer(form); answered++; break; }
			};
			timer.Start();
			action();
			timer.Stop();
			return answered;
		}

		/// <summary>
		/// Presses the button of the given text on a message box.
		/// </summary>
		public static Action<Form> Pressing(string text)
		{
			return box => box.Controls.OfType<Button>().First(b => b.Text == text).PerformClick();
		}

		public static int ClosingMessages(Action action)
		{
			return Answering("MessageBox", form => form.Close(), action);
		}

		/// <summary>
		/// Handles the window's events until the condition holds.
		/// </summary>
		public static void Until(Func<bool> condition)
		{
			DateTime limit = DateTime.Now.AddSeconds(60);
			while (!condition() && DateTime.Now < limit)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(5);
			}
			Assert.True(condition());
		}
	}
}
