/*
 * Tests the job-file runner against one task: a 400-base sequence with promoter p1 and gene g1.
 * Each test calls Global.CountJob and Global.LoadRunJob directly, or starts a Form1 that runs the
 * job file by itself. The tests show LoadRunJob returning 0 when it loads the next line starting
 * with '+', a positive value on a bad line with Global.jobline set to that line, and a negative
 * value once no such line is left. Each test calls Fresh first because all state is static.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using rivals;
using Xunit;
using static rivals.tests.Helpers;

namespace rivals.tests
{
	public class JobTests
	{
		static string WriteJob(string text)
		{
			// A job's Vary and Fields names must match p1 and g1, and TASK in the job text becomes
			// this task's full path.
			string task = WriteTask("task.tsk", 400, false, Pep("p1", true, 51, 91, 81, 0.1), Gene("g1", true, 121, 300));
			string job = Path.Combine(Dir, "job.rjb");
			File.WriteAllText(job, text.Replace("TASK", task));
			return job;
		}

		[Fact]
		public void DoneJobsCountZeroAndLeaveNothingToLoad()
		{
			Fresh();
			// Lines marked with '*' count as done, so nothing is left to count or load; a job file
			// that does not exist also counts 0.
			string job = WriteJob("Task=TASK\nVary=p1.L\n*0.1\n* 0.2\n");
			Assert.Equal(0, Global.CountJob(job));
			Assert.True(Global.LoadRunJob(job) < 0);
			Assert.Null(Global.JobFileStream);
			Assert.Equal(0, Global.CountJob(Path.Combine(Dir, "none.rjb")));
		}

		[Fact]
		public void BadLinesStopAtTheirLine()
		{
			Fresh();
			string job = WriteJob("; scan\nTask=TASK\nVary=p1.L,nothere.R\n+0.1 2\n");
			Assert.True(Global.LoadRunJob(job) > 0);
			Assert.Equal(4, Global.jobline);
			Assert.Null(Global.JobFileStream);

			Fresh();
			// Two Vary names but only one value on the '+' line.
			Assert.True(Global.LoadRunJob(WriteJob("Task=TASK\nVary=p1.L,p1.R\n+0.1\n")) > 0);
			Fresh();
			Assert.True(Global.LoadRunJob(WriteJob("Vary=p1.L\n+0.1\n")) > 0);
			Fresh();
			// A field that names g1 with no parameter after a dot, unlike g1.t in the next test.
			Assert.True(Global.LoadRunJob(WriteJob("Task=TASK\nFields=#,g1\n+\n")) > 0);
			Fresh();
			// An unknown key fails at the key's own line, 2.
			Assert.True(Global.LoadRunJob(WriteJob("Task=TASK\nColour=1\n+\n")) > 0);
			Assert.Equal(2, Global.jobline);
		}

		[Fact]
		public void WithoutMarkingTheFileStaysAsItWas()
		{
			Fresh();
			Global.markjob = false;
			string job = WriteJob("Task=TASK\nVary=p1.L\nFields=#,g1.t\n+0.1\n+0.2\n");
			string before = File.ReadAllText(job);
			// '#' gives a null field agent and g1.t gives g1 with parameter 'T'. With markjob off
			// the '+' lines are never rewritten, yet each load still moves on to the next line.
			Assert.Equal(0, Global.LoadRunJob(job));
			Assert.True(Global.customcsv);
			Assert.Equal(new Agent[] { null, Global.task.findAgent("g1") }, Global.fldagent.Take(Global.fldcount));
			Assert.Equal('T', Global.fldparam[1]);
			Assert.Equal(0, Global.LoadRunJob(job));
			Assert.Equal(0.2, Agent<PepAgent>("p1").Lambda);
			Assert.True(Global.LoadRunJob(job) < 0);
			Assert.Equal(before, File.ReadAllText(job));
		}

		[Fact]
		public void DynamicLineChangesTheParameterAtItsTime()
		{
			int[] offered = new int[2];
			for (int k = 0; k < 2; k++)
			{
				Fresh();
				// Only pass k=0 has the Dynamic line, which leaves p1.L at 0 after a 600-unit run.
				string job = WriteJob("Task=TASK\nSeed=5\n" + (k == 0 ? "Dynamic=p1.L Set 300:0\n" : "") + "+\n");
				Assert.Equal(0, Global.LoadRunJob(job));
				Run(600);
				offered[k] = Agent<PepAgent>("p1").Offered;
				Assert.Equal(k == 0 ? 0.0 : 0.1, Agent<PepAgent>("p1").Lambda);
				Assert.True(Global.LoadRunJob(job) < 0);
			}
			// The pass with the Dynamic line offers fewer, but still more than zero, which shows
			// the change took effect part way through the run.
			Assert.True(offered[0] < offered[1] && offered[0] > 0, string.Join(" ", offered));
		}
	
		/// <summary>
		/// The job file given as -R gives it: Form1 runs every job and the program closes.
		/// </summary>
		static string[] RunJobFile(string job)
		{
			// Form1 picks up runfilename when it is built. The wait ends once the job stream is
			// closed after the last job and the worker is idle.
			Global.runfilename = job;
			Global.config.PhysicalTime = 300;
			Form1 form = new Form1();
			BackgroundWorker worker = Control<BackgroundWorker>(form, "backgroundModel");
			Until(() => Global.JobFileStream == null && !worker.IsBusy);
			// Cleared so that a later Form1 in the same process does not run the job again.
			Global.runfilename = null;
			form.Dispose();
			return File.ReadAllLines(job);
		}

		[Fact]
		public void JobFileRunsEachJobWritesItsValuesAndMarksIt()
		{
			Fresh();
			string[] lines = RunJobFile(WriteJob("; scan\nTask=TASK\nRuns=2\nSeed=3\nVary=p1.L,p1.R\n+0.1 42\n+0.2,42\n\n+ 0.3 21\n"));
			// Each job that ran has its '+' replaced by '*', and the rest of the line is kept as
			// written; the blank line is skipped.
			Assert.Equal(new[] { "*0.1 42", "*0.2,42", "* 0.3 21" }, lines.Where(line => line.StartsWith("*")));
			string[] csv = File.ReadAllLines(Path.Combine(Dir, "task.csv")).Where(line => line.Length != 0).ToArray();
			Assert.Equal("\"p1.L\",\"p1.R\",\"#\",\"p1\",\"g1\",", csv[0]);
			// The header lists the Vary names, then '#', then the agents. Each row starts with the
			// job's values and then the run number, which is 1 and 2 for Runs=2.
			Assert.Equal(new[] { "0.1,42,1", "0.1,42,2", "0.2,42,1", "0.2,42,2", "0.3,21,1", "0.3,21,2" },
				csv.Skip(1).Select(row => string.Join(",", row.Split(',').Take(3))));
		}

		[Fact]
		public void DegenerateJobsAreSetApart()
		{
			Fresh();
			// With Decide=1 and Minratio=2, both jobs' rows go to task_rejected.csv and task.csv
			// keeps only its header, yet both jobs are still marked.
			string[] lines = RunJobFile(WriteJob("Task=TASK\nRuns=2\nDecide=1\nMinratio=2\nVary=p1.L\n+0.1\n+0.2\n"));
			Assert.Equal(2, lines.Count(line => line.StartsWith("*")));
			string[] rejected = File.ReadAllLines(Path.Combine(Dir, "task_rejected.csv")).Where(line => line.Length != 0).ToArray();
			Assert.Equal(new[] { "0.1", "0.2" }, rejected.Skip(1).Select(row => row.Split(',')[0]));
			Assert.Single(File.ReadAllLines(Path.Combine(Dir, "task.csv")));
		}
	}
}
