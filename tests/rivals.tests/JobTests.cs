using System;
using System.IO;
using rivals;
using Xunit;
using static rivals.tests.Helpers;

namespace rivals.tests
{
	public class JobTests
	{
		static string WriteJob(string text)
		{
			string task = WriteTask("task.tsk", 400, false, Pep("p1", true, 51, 91, 81, 0.1), Gene("g1", true, 121, 300));
			string job = Path.Combine(Dir, "job.rjb");
			File.WriteAllText(job, text.Replace("TASK", task));
			return job;
		}

		[Fact]
		public void DoneJobsCountZeroAndLeaveNothingToLoad()
		{
			Fresh();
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
			Assert.True(Global.LoadRunJob(WriteJob("Task=TASK\nVary=p1.L,p1.R\n+0.1\n")) > 0);
			Fresh();
			Assert.True(Global.LoadRunJob(WriteJob("Vary=p1.L\n+0.1\n")) > 0);
			Fresh();
			Assert.True(Global.LoadRunJob(WriteJob("Task=TASK\nColour=1\n+\n")) > 0);
			Assert.Equal(2, Global.jobline);
		}

		[Fact]
		public void WithoutMarkingTheFileStaysAsItWas()
		{
			Fresh();
			Global.markjob = false;
			string job = WriteJob("Task=TASK\nVary=p1.L\n+0.1\n+0.2\n");
			string before = File.ReadAllText(job);
			Assert.Equal(0, Global.LoadRunJob(job));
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
				string job = WriteJob("Task=TASK\nSeed=5\n" + (k == 0 ? "Dynamic=p1.L Set 300:0\n" : "") + "+\n");
				Assert.Equal(0, Global.LoadRunJob(job));
				Run(600);
				offered[k] = Agent<PepAgent>("p1").Offered;
				Assert.Equal(k == 0 ? 0.0 : 0.1, Agent<PepAgent>("p1").Lambda);
				Assert.True(Global.LoadRunJob(job) < 0);
			}
			Assert.True(offered[0] < offered[1] && offered[0] > 0, string.Join(" ", offered));
		}
	}
}
