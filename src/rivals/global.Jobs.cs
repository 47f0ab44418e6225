using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace rivals {
	// Job automation: the job file (.rjb), one item per line. Blank lines and lines starting with
	// ';' are skipped; KEY=VALUE settings apply to the jobs after them; a job line starts with '+'
	// and holds one value per Vary entry; '*' marks a fulfilled job.
	public partial class Global {
		private static bool jobtask;
		private static string[] varnames = new string[0];
		private static string[] fldnames = new string[0];
		private static List<string> dynamics = new List<string>();

		// Count the jobs still to do
		public static int CountJob(string filename) {
			int count = 0;
			try {
				foreach (string line in File.ReadAllLines(filename))
					if (line.Trim().StartsWith("+"))
						count++;
			} catch (Exception) {
				return 0;
			}
			return count;
		}

		// Load the next job: 0 when one is ready, > 0 on a line that cannot be understood, < 0
		// when no job is left; in both last cases the job file is closed
		public static int LoadRunJob(string filename) {
			if (JobFileStream == null) {
				try {
					JobFileStream = new FileStream(filename, FileMode.Open, FileAccess.ReadWrite);
				} catch (Exception) {
					jobline = 0;
					return 1;
				}
				JobFileReader = new BinaryReader(JobFileStream);
				JobFileWriter = new BinaryWriter(JobFileStream);
				jobline = 0;
				jobcount = 0;
				jobtask = false;
				varnames = fldnames = new string[0];
				dynamics.Clear();
				JobStart0 = DateTime.Now;
			} else {
				if (markjob && position >= 0) {
					long next = JobFileStream.Position;
					JobFileStream.Seek(position, SeekOrigin.Begin);
					JobFileWriter.Write((byte) '*');
					JobFileWriter.Flush();
					JobFileStream.Seek(next, SeekOrigin.Begin);
				}
				// Undo what the last run's dynamic parameters changed
				for (int i = 0; task != null && i < task.NumAgents; i++)
					task.getAgent(i).Restore();
			}

			int result = ReadJob();
			if (result != 0)
				CloseJobFile();
			return result;
		}

		private static void CloseJobFile() {
			JobFileReader.Close();
			JobFileWriter.Close();
			JobFileStream.Close();
			JobFileReader = null;
			JobFileWriter = null;
			JobFileStream = null;
			position = -1;
		}

		// Read on from the current line, applying settings, to the next job line
		private static int ReadJob() {
			List<byte> bytes = new List<byte>();
			while (JobFileStream.Position < JobFileStream.Length) {
				long start = JobFileStream.Position;
				bytes.Clear();
				byte b;
				while (JobFileStream.Position < JobFileStream.Length && (b = JobFileReader.ReadByte()) != '\n')
					bytes.Add(b);
				jobline++;
				string raw = Encoding.UTF8.GetString(bytes.ToArray());
				string line = raw.Trim();
				if (line.Length == 0 || line[0] == ';' || line[0] == '*')
					continue;
				try {
					if (line[0] == '+') {
						if (!jobtask || !StartJob(line.Substring(1)))
							return 1;
						position = start + raw.IndexOf('+');
						return 0;
					}
					if (!JobSetting(line))
						return 1;
				} catch (Exception) {
					return 1;
				}
			}
			return -1;
		}

		// One KEY=VALUE line of the job file
		private static bool JobSetting(string line) {
			int eq = line.IndexOf('=');
			if (eq < 0)
				return false;
			string key = line.Substring(0, eq).Trim();
			string val = line.Substring(eq + 1).Trim();
			char[] list = new char[] { ',', ' ', '\t' };
			switch (key.ToLower()) {
			case "task":
				if (LoadTask(val) != 0)
					return false;
				tskfilename = val;
				jobtask = true;
				break;
			case "runs": Runs = int.Parse(val); break;
			case "seed": InitialSeed = int.Parse(val); break;
			case "decide": decide = int.Parse(val); break;
			case "minratio": minratio = double.Parse(val, CultureInfo.InvariantCulture); break;
			case "minilog": MiniLog = int.Parse(val) != 0; break;
			case "regular": regular = int.Parse(val); break;
			case "log":
				string[] log = val.Split(list, StringSplitOptions.RemoveEmptyEntries);
				Logstart = int.Parse(log[0]);
				Logstop = int.Parse(log[1]);
				Logrun = int.Parse(log[2]);
				Logmode = int.Parse(log[3]);
				break;
			case "fields": fldnames = val.Split(list, StringSplitOptions.RemoveEmptyEntries); break;
			case "vary": varnames = val.Split(list, StringSplitOptions.RemoveEmptyEntries); break;
			case "dynamic":
				if (dynamics.Count == DynamicParams.Length)
					return false;
				dynamics.Add(val);
				break;
			default:
				return false;
			}
			return true;
		}

		// The agent and parameter letter of "Name.Letter"; the letters are those of OutputResult
		private static Agent JobParameter(string item, out char letter, out Param param) {
			int dot = item.LastIndexOf('.');
			letter = dot < 0 || dot != item.Length - 2 ? '?' : char.ToUpper(item[dot + 1]);
			param = Param.None;
			Agent agent = dot < 0 ? null : task.findAgent(item.Substring(0, dot));
			int i = "LRAGMQ".IndexOf(letter);
			if (i >= 0)
				param = new Param[] { Param.Lambda, Param.Rate, Param.Aborting, Param.AbortRange, Param.Qmain, Param.Qcomp }[i];
			return agent;
		}

		// Resolve the Vary, Fields and Dynamic entries in the task and set the job's values
		private static bool StartJob(string values) {
			char letter;
			Param param;
			string[] value = values.Split(new char[] { ',', ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (value.Length != varnames.Length)
				return false;

			fldcount = 0;
			foreach (string item in fldnames) {
				fldagent[fldcount] = item == "#" ? null : JobParameter(item, out fldparam[fldcount], out param);
				if (item != "#" && (fldagent[fldcount] == null || fldparam[fldcount] == '?'))
					return false;
				fldcount++;
			}
			customcsv = fldcount != 0;

			varcount = 0;
			foreach (string item in varnames) {
				varagent[varcount] = JobParameter(item, out varparam[varcount], out param);
				if (varagent[varcount] == null || param == Param.None)
					return false;
				varagent[varcount].Modify(param, double.Parse(value[varcount], CultureInfo.InvariantCulture));
				varcount++;
			}

			// Dynamic=Name.Letter Set|Linear time:value1[:value2] ...
			DynamicParams = new Dynparam[DynamicParams.Length];
			for (int n = 0; n < dynamics.Count; n++) {
				string[] part = dynamics[n].Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				Dynparam dyn = new Dynparam();
				dyn.agent = JobParameter(part[0], out letter, out dyn.parnum);
				dyn.operation = (Dynatype) Enum.Parse(typeof(Dynatype), part[1], true);
				if (dyn.agent == null || dyn.parnum == Param.None || part.Length - 2 > dyn.modtime.Length)
					return false;
				for (int step = 0; step < dyn.modtime.Length; step++) {
					dyn.modtime[step] = -1;
					if (step + 2 >= part.Length)
						continue;
					string[] point = part[step + 2].Split(':');
					dyn.modtime[step] = int.Parse(point[0]);
					dyn.val1[step] = double.Parse(point[1], CultureInfo.InvariantCulture);
					if (point.Length > 2)
						dyn.val2[step] = double.Parse(point[2], CultureInfo.InvariantCulture);
				}
				DynamicParams[n] = dyn;
			}

			jobcount++;
			JobStart = DateTime.Now;
			return true;
		}
	}
}
