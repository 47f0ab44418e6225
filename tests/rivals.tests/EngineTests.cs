/*
 * Loads small tasks through LoadTask and runs them with the Run helper, which returns one CSV row.
 * The checks cover binding and transcription counts, termination, collisions, seeding, logging,
 * stop and cancel, object ordering, sequence import, and save-and-load round trips.
 */
using System;
using System.ComponentModel;
using System.IO;
using rivals;
using Xunit;
using static rivals.tests.Helpers;

namespace rivals.tests
{
	public class EngineTests
	{
		static string Nep(string name, int begin, int end, int tcenter)
		{
			// The note after "//" is stripped by LoadTask, so Polym reads as 2.
			return Site("NEP", name, true, begin, end, string.Format("Polym=2 \t// RpoTp\nLambda=0.05\nTcenter={0}\nRate=42", tcenter));
		}

		[Fact]
		public void GeneDownstreamOfPepAndNepIsTranscribedAndWritten()
		{
			Fresh();
			Assert.Equal(0, Global.LoadTask(WriteTask("task.tsk", 400, false,
				Nep("n1", 11, 41, 31), Pep("p1", true, 51, 91, 81, 0.1), Gene("g1", true, 121, 300))));
			string[] row = Run(1200);
			Gene gene = Agent<Gene>("g1");
			PepAgent pep = Agent<PepAgent>("p1");
			Assert.True(gene.TransP > 0 && gene.TransN > 0);
			Assert.True(gene.Initiated > 0 && gene.Transcribed > 0);
			Assert.True(pep.Bound > 0 && pep.Bound <= pep.Offered);
			// In the returned row, each object's column has the same index as the object in the
			// task.
			Assert.Equal(gene.Transcribed.ToString(), row[Global.task.findIndex("g1")]);
			Assert.Equal(pep.Bound.ToString(), row[Global.task.findIndex("p1")]);
		}

		[Fact]
		public void DisabledObjectLeavesNoColumnInTheRow()
		{
			Fresh();
			// The disabled terminator stays in the task but, as the assertions check, leaves no
			// column in the row.
			Assert.Equal(0, Global.LoadTask(WriteTask("task.tsk", 400, false, Pep("p1", true, 51, 91, 81, 0.1),
				Site("Term", "t1", true, 101, 110, "Lambda=1\nSenseKor=True\nSenseRpo=True").Replace("Enabled=True", "Enabled=False"),
				Gene("g1", true, 121, 300))));
			string[] row = Run(600);
			// Closing makes the file readable; setting the writer to null lets the next ModelLoop
			// open a new one.
			Global.CsvWriter.Close();
			Global.CsvWriter = null;
			string[] header = File.ReadAllLines(Path.Combine(Dir, "task.csv"))[0].Split(',');
			Assert.Equal(header.Length, row.Length);
			// Header names are written in quotes, so columns are looked up as "\"p1\"".
			Assert.Equal(Agent<PepAgent>("p1").Bound.ToString(), row[Array.IndexOf(header, "\"p1\"")]);
			Assert.Equal(Agent<Gene>("g1").Transcribed.ToString(), row[Array.IndexOf(header, "\"g1\"")]);
		}

		[Fact]
		public void ActiveTerminatorStopsKor()
		{
			Fresh();
			// With Lambda 100, the terminator between p1 and g1 stops all direct transcription, so
			// TransP stays 0.
			Assert.Equal(0, Global.LoadTask(WriteTask("task.tsk", 400, false,
				Pep("p1", true, 51, 91, 81, 0.1), Site("Term", "t1", true, 101, 110, "Lambda=100\nSenseKor=True\nSenseRpo=True"),
				Gene("g1", true, 121, 300))));
			Run(1200);
			Assert.True(Agent<PepAgent>("p1").Bound > 0);
			Assert.True(Agent<Term>("t1").Bound > 0);
			Assert.Equal(0, Agent<Gene>("g1").TransP);
		}

		[Fact]
		public void FacingPromotersLosePolymerasesHeadOn()
		{
			// Run 0 has p2 facing p1, and run 1 disables p2; the test expects the head-on run to
			// transcribe less than half as much.
			int[] transcribed = new int[2];
			for (int k = 0; k < 2; k++)
			{
				Fresh();
				string reverse = Pep("p2", false, 301, 341, 311, 0.2);
				if (k == 1) reverse = reverse.Replace("Enabled=True", "Enabled=False");
				Assert.Equal(0, Global.LoadTask(WriteTask("task.tsk", 400, false,
					Pep("p1", true, 51, 91, 81, 0.2), Gene("g1", true, 121, 280), reverse)));
				Run(1200);
				transcribed[k] = Agent<Gene>("g1").TransP;
			}
			Assert.True(transcribed[0] * 2 < transcribed[1], string.Join(" ", transcribed));
		}

		[Fact]
		public void FixedSeedRepeatsTheCounts()
		{
			string[][] rows = new string[2][];
			for (int k = 0; k < 2; k++)
			{
				Fresh();
				Assert.Equal(0, Global.LoadTask(WriteTask("task.tsk", 400, true,
					Pep("p1", true, 51, 91, 81, 0.1), Gene("g1", true, 121, 300))));
				rows[k] = Run(600);
			}
			// Fresh resets the state, and the equal rows rest on the fixed seed that ModelLoop
			// gives each run's Model.
			Assert.Equal(rows[0], rows[1]);
		}

		[Fact]
		public void LogHoldsTheEventsOfItsMode()
		{
			Fresh();
			Assert.Equal(0, Global.LoadTask(WriteTask("task.tsk", 400, false, Pep("p1", true, 51, 91, 81, 0.1), Gene("g1", true, 121, 300))));
			Global.Logstart = 1;
			Global.Logmode = LogIter.PEPBound | LogIter.GeneTranscribed;
			Run(600);
			// The log must be closed before it is read, and set to null so ModelLoop opens a new
			// one.
			Global.wlog.Close();
			Global.wlog = null;
			string log = File.ReadAllText(Path.Combine(Dir, "task.log"));
			Assert.Contains("PEP p1: bound", log);
			Assert.Contains("g1 transcribed #1", log);
			Assert.DoesNotContain("offered", log);
			Assert.DoesNotContain("entered", log);
		}

		[Fact]
		public void ResetCancelsAndStopEndsTheRun()
		{
			Fresh();
			Assert.Equal(0, Global.LoadTask(WriteTask("task.tsk", 400, false, Pep("p1", true, 51, 91, 81, 0.1))));
			BackgroundWorker bw = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
			DoWorkEventArgs e = new DoWorkEventArgs(600);
			// With cancellation already pending, the loop's first check returns 0 and sets
			// e.Cancel.
			bw.CancelAsync();
			Assert.Equal(0, Global.ModelLoop(600, bw, e));
			Assert.True(e.Cancel);

			// Stop: taskstop with RunsDone at Runs ends the run at once
			bw = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
			Global.taskstop = true;
			Global.RunsDone = Global.Runs = 1;
			// taskstop with RunsDone at Runs breaks before any step, and Math.Max turns time 0
			// into 1.
			Assert.Equal(1, Global.ModelLoop(600, bw, new DoWorkEventArgs(600)));
			// Cleared so that later tests do not sleep in the pause loop.
			Global.taskstop = false;
		}

		[Fact]
		public void NestedSpansSortAlikeWhateverTheOrderOfTheFile()
		{
			foreach (bool circular in new[] { false, true })
			{
				string[] first = new string[2];
				for (int k = 0; k < 2; k++)
				{
					Fresh();
					// The repressor lies in the middle of the gene, 40 (linear) or 30 (wrapping) from each end
					string gene = circular ? Gene("g1", true, 351, 50) : Gene("g1", true, 101, 200);
					string repr = Site("Repr", "r1", true, circular ? 381 : 141, circular ? 20 : 160, "Lambda=2\nQmain=0.25\nQcomp=1");
					Assert.Equal(0, Global.LoadTask(WriteTask("task.tsk", 400, circular, k == 0 ? gene : repr, k == 0 ? repr : gene)));
					// The first object's name shows whether the sort order is the same for both
					// file orders.
					first[k] = Global.task.getAgent(0).Name;
				}
				Assert.Equal(first[0], first[1]);
			}
		}

		[Fact]
		public void ImportedTextLeavesHeadersOutOfTheSequence()
		{
			Fresh();
			string txt = Path.Combine(Dir, "seq.txt");
			// The '>' header and the bracketed line are dropped, as are the number and the blanks,
			// leaving twelve bases.
			File.WriteAllText(txt, ">seq1 test\nacgt acgt\n[note]\n10 ggcc\n");
			Assert.Equal(0, Global.ImportDNA(txt));
			Assert.Equal("acgtacgtggcc", Global.task.Sequence);
			Assert.Equal(txt, Global.task.Source);
		}

		[Fact]
		public void SavedTaskAndConfigurationLoadBack()
		{
			Fresh();
			// A circular 130-base task with objects of each type. n1 at 120 to 10 wraps the
			// origin, and r1 has no Strand line.
			string first = WriteTask("first.tsk", 130, true,
				Pep("p1", false, 51, 91, 81, 0.1), Site("NEP", "n1", true, 120, 10, "Polym=3 \t// RpoTm\nLambda=0.5\nTcenter=5\nRate=30"),
				Site("Repr", "r1", true, 20, 30, "Lambda=2\nQmain=0.25\nQcomp=1").Replace("Strand=True\n", "").Replace("Color=00000000", "Color=FF00FF00\nComment=a note"),
				Site("EKor", "k1", false, 40, 49, "Lambda=1.5\nTcenter=45\nRate=20"),
				Site("ERpo", "e1", true, 95, 100, "Lambda=3\nTcenter=97\nRate=12"),
				Site("Term", "t1", false, 101, 110, "Lambda=4\nSenseKor=False\nSenseRpo=True"), Gene("g1", true, 60, 70));
			Assert.Equal(0, Global.LoadTask(first));
			Assert.Equal(130, Global.task.Circular);
			NepAgent nep = Agent<NepAgent>("n1");
			// The file's 120, 10 and 5 are stored counted from 0, and Polym 3 is read from "3 \t//
			// RpoTm".
			Assert.Equal(119, nep.Begin); Assert.Equal(9, nep.End); Assert.Equal(4, nep.Tcenter); Assert.Equal(3, nep.Polym);
			Assert.Equal(0.25, Agent<Repr>("r1").Qm);
			Assert.Equal(unchecked((int) 0xFF00FF00), Agent<Repr>("r1").Color);
			Assert.False(Agent<Term>("t1").SenseKor);
			string second = Path.Combine(Dir, "second.tsk"), third = Path.Combine(Dir, "third.tsk");
			Assert.Equal(0, Global.SaveTask(second));
			Assert.Equal(0, Global.LoadTask(second));
			Assert.Equal(7, Global.task.NumAgents);
			Assert.Equal(0, Global.SaveTask(third));
			// Each saved file contains its own path, which is removed before save, load and save
			// are compared.
			Assert.Equal(File.ReadAllText(second).Replace(second, ""), File.ReadAllText(third).Replace(third, ""));

			Configuration config = Global.config;
			config.PhysicalTime = 1234; config.Both = true; config.Delimiter = ';';
			config.set_SAC(2, 1, true); config.set_DPT(0, false); config.set_BindSig(5, 0.75);
			config.KorRate = 12.5; config.set_LeftRpo(4, -7); config[3] = 9.5; config.NEPover = 3;
			string ini = Path.Combine(Dir, "rivals.ini");
			Assert.Equal(0, Global.SaveConfiguration(ini));
			Global.config = new Configuration();
			Assert.Equal(0, Global.LoadConfiguration(ini));
			Assert.Equal(1234, Global.config.PhysicalTime);
			Assert.True(Global.config.Both);
			Assert.Equal(';', Global.config.Delimiter);
			Assert.True(Global.config.get_SAC(2, 1));
			// (1, 2) staying false shows that rows and columns are not swapped.
			Assert.False(Global.config.get_SAC(1, 2));
			Assert.False(Global.config.get_DPT(0));
			Assert.Equal(0.75, Global.config.get_BindSig(5));
			Assert.Equal(12.5, Global.config.KorRate);
			Assert.Equal(-7, Global.config.get_LeftRpo(4));
			Assert.Equal(9.5, Global.config[3]);
			Assert.Equal(3, Global.config.NEPover);
			// A missing file keeps the defaults
			Global.config = new Configuration();
			Assert.Equal(0, Global.LoadConfiguration(Path.Combine(Dir, "none.ini")));
			// 36000 is the PhysicalTime of a new Configuration, left as it was by a missing file.
			Assert.Equal(36000, Global.config.PhysicalTime);
		}
	}
}
