/*
 * Reads back the files SaveConfiguration and SaveTask write, and runs one model. LoadConfiguration
 * gathers KEY=VALUE lines into a dictionary and copies each key it finds into Global.config, so
 * keys that are absent keep their current values. LoadTask builds a new Task from its sections,
 * keys and sequence lines, and replaces Global.task only when the whole file parses and every
 * object is accepted. ModelLoop tells the first run of a job from a later one by whether
 * CsvVariableWriter is null. It then steps the model up to the given time, watching for
 * cancellation, pause or stop, the startup clear and regular output.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace rivals {
	// Loading what SaveConfiguration and SaveTask write, and the run of one model.
	public partial class Global {

		// Read back what SaveConfiguration writes; a missing file keeps the defaults
		public static int LoadConfiguration(string filename) {
			// An empty name returns 1, but a file that does not exist returns 0 and leaves config
			// as it is. Options treats any nonzero result as failure.
			if (filename.Length == 0)
				return 1;
			if (!File.Exists(filename))
				return 0;

			try {
				// Lines with no '=', or with '=' first, are skipped, as are lines starting with
				// ';'. A later duplicate key overwrites an earlier one.
				Dictionary<string, string> ini = new Dictionary<string, string>();
				foreach (string line in File.ReadAllLines(filename)) {
					int eq = line.IndexOf('=');
					if (eq > 0 && !line.StartsWith(";"))
						ini[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
				}
				// Returns null for an absent key, so the setter is skipped. A value that does not
				// convert, such as "abc" for an int, throws and ends the whole load with -1. Keys
				// read before it keep their new values, which is why Options puts the previous
				// config back.
				Func<string, Type, object> value = (key, type) => {
					string v;
					return ini.TryGetValue(key, out v) ? Convert.ChangeType(v, type, CultureInfo.InvariantCulture) : null;
				};
				object o;
				if ((o = value("PhysicalTime", typeof(int))) != null) config.PhysicalTime = (int) o;
				if ((o = value("StartupTime", typeof(int))) != null) config.StartupTime = (int) o;
				if ((o = value("ElapsedTime", typeof(int))) != null) config.ElapsedTime = (int) o;
				if ((o = value("CountCenter", typeof(bool))) != null) config.CountCenter = (bool) o;
				if ((o = value("CSV", typeof(bool))) != null) config.CSV = (bool) o;
				if ((o = value("Both", typeof(bool))) != null) config.Both = (bool) o;
				// The delimiter is written as its character code
				if ((o = value("Delimiter", typeof(int))) != null) config.Delimiter = (char) (int) o;

				// The 3x3 tables are nine 0/1 digits row by row, the vectors three digits
				Action<string, Action<int, int, bool>> table = (key, set) => {
					string v;
					if (ini.TryGetValue(key, out v))
						for (int k = 0; k != 9; ++k) set(k / 3, k % 3, v[k] == '1');
				};
				Action<string, Action<int, bool>> vector = (key, set) => {
					string v;
					if (ini.TryGetValue(key, out v))
						for (int k = 0; k != 3; ++k) set(k, v[k] == '1');
				};
				table("SAP", config.set_SAP); table("DAP", config.set_DAP); table("DPP", config.set_DPP);
				table("SAC", config.set_SAC); table("DAC", config.set_DAC); table("DPC", config.set_DPC);
				vector("SAR", config.set_SAR); vector("DAR", config.set_DAR); vector("DPR", config.set_DPR);
				vector("SAT", config.set_SAT); vector("DAT", config.set_DAT); vector("DPT", config.set_DPT);

				// The keys are numbered 1 to 6, and the setters take indexes 0 to 5.
				for (int i = 0; i != 6; ++i) {
					if ((o = value("PEPSig" + (i + 1), typeof(bool))) != null) config.set_PEPSig(i, (bool) o);
					if ((o = value("BindSig" + (i + 1), typeof(double))) != null) config.set_BindSig(i, (double) o);
					if ((o = value("LengthSig" + (i + 1), typeof(int))) != null) config.set_LengthSig(i, (int) o);
					if ((o = value("AbortSig" + (i + 1), typeof(double))) != null) config.set_AbortSig(i, (double) o);
				}

				if ((o = value("KorLeft", typeof(int))) != null) config.KorLeft = (int) o;
				if ((o = value("KorRight", typeof(int))) != null) config.KorRight = (int) o;
				if ((o = value("AbortRange", typeof(int))) != null) config.AbortRange = (int) o;
				if ((o = value("KorRate", typeof(double))) != null) config.KorRate = (double) o;

				// The polymerase keys are suffixed with the name from get_Rpo
				for (int i = 0; i != 5; ++i) {
					// The suffix comes from the config being filled, so key names follow whatever
					// get_Rpo returns for index i.
					string rpo = config.get_Rpo(i);
					if ((o = value("NEP" + rpo, typeof(bool))) != null) config.set_NEPRpo(i, (bool) o);
					if ((o = value("Bind" + rpo, typeof(double))) != null) config.set_BindRpo(i, (double) o);
					if ((o = value("Left" + rpo, typeof(int))) != null) config.set_LeftRpo(i, (int) o);
					if ((o = value("Right" + rpo, typeof(int))) != null) config.set_RightRpo(i, (int) o);
					// The rate is kept through the config indexer rather than a named setter.
					if ((o = value("Rate" + rpo, typeof(double))) != null) config[i] = (double) o;
				}

				if ((o = value("PEPover", typeof(int))) != null) config.PEPover = (int) o;
				if ((o = value("NEPover", typeof(int))) != null) config.NEPover = (int) o;
			} catch (Exception e1) {
				// Any parse failure ends here: a warning is shown and the result is -1.
				MessageBox.Show(e1.Message, "Rivals: Config file error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return -1;
			}

			return 0;
		}

		// Load a task written by SaveTask; the current task stays when the file is bad
		public static int LoadTask(string filename) {
			// Objects are collected in a list and added only after the whole file has parsed, so
			// an exception leaves Global.task untouched.
			Task newtask = new Task();
			List<Agent> agents = new List<Agent>();
			Agent ta = null;
			string dna = "";
			int len = -1;
			bool circular = false;

			try {
				foreach (string raw in File.ReadAllLines(filename)) {
					string line = raw.Trim();
					if (line.Length == 0 || line.StartsWith(";"))
						continue;
					// Only the text after the first four characters is kept as the source.
					if (line.StartsWith("[DNA")) {
						newtask.Source = line.Substring(4);
						continue;
					}
					if (line.StartsWith("[")) {
						// The section name is the agent type without its "Type" prefix
						string section = line.Substring(1, line.IndexOf(']') - 1);
						switch ((AgentTypes) Enum.Parse(typeof(AgentTypes), "Type" + section)) {
						case AgentTypes.TypeGene: ta = new Gene(); break;
						case AgentTypes.TypePEP: ta = new PepAgent(); break;
						case AgentTypes.TypeNEP: ta = new NepAgent(); break;
						case AgentTypes.TypeRepr: ta = new Repr(); break;
						case AgentTypes.TypeEKor: ta = new EnhancedKorAgent(); break;
						case AgentTypes.TypeERpo: ta = new EnhancedRepoAgent(); break;
						case AgentTypes.TypeTerm: ta = new Term(); break;
						default: throw new Exception("Invalid object type: " + section);
						}
						agents.Add(ta);
						continue;
					}
					int eq = line.IndexOf('=');
					// A line with no '=' is taken as sequence text wherever it appears, before or
					// inside a section.
					if (eq < 0) {
						// Numbered sequence lines; ParseDNASequence drops the numbers and blanks
						dna += line + "\n";
						continue;
					}
					string key = line.Substring(0, eq).Trim();
					string val = line.Substring(eq + 1).Trim();
					// Sigma and Polym carry a note after the value
					string num = val.Split(new string[] { "//" }, StringSplitOptions.None)[0].Trim();
					// Before the first section, only Length and Circular are read; any other key
					// there is ignored.
					if (ta == null) {
						if (key == "Length") len = int.Parse(num);
						else if (key == "Circular") circular = bool.Parse(num);
						continue;
					}
					switch (key) {
					case "Name": ta.Name = val; break;
					case "Strand": ta.Strand = bool.Parse(num); break;
					case "Display": ta.Display = bool.Parse(num); break;
					case "Enabled": ta.Enabled = bool.Parse(num); break;
					// Positions are counted from 1 in the file and from 0 in memory, so Begin=120
					// is stored as 119.
					case "Begin": ta.Begin = int.Parse(num) - 1; break;
					case "End": ta.End = int.Parse(num) - 1; break;
					case "Comment": ta.Comment = val; break;
					// A hex value with its top bit set, such as FF00FF00, becomes a negative int.
					case "Color": ta.Color = int.Parse(num, NumberStyles.HexNumber); break;
					case "Tcenter": ta.Modify(Param.Tcenter, int.Parse(num) - 1); break;
					case "SenseKor":
					case "SenseRpo":
						ta.Modify((Param) Enum.Parse(typeof(Param), key), bool.Parse(num) ? 1 : 0);
						break;
					default:
						// Any other key must name a Param; an unknown key throws and fails the
						// load.
						ta.Modify((Param) Enum.Parse(typeof(Param), key), double.Parse(num, CultureInfo.InvariantCulture));
						break;
					}
				}
				if (dna.Length != 0 && ParseDNASequence(ref dna) != 0)
					throw new Exception("Invalid DNA sequence.");
				// len stays -1 when there is no Length key, which skips this check. The check
				// compares against the sequence as cleaned by ParseDNASequence.
				if (len >= 0 && dna.Length != len)
					throw new Exception(string.Format("The sequence holds {0} bases, not {1}.", dna.Length, len));
			} catch (Exception e1) {
				MessageBox.Show(e1.Message, "Rivals: Task file error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return -1;
			}

			newtask.Sequence = dna;
			// Circular holds the sequence length for a circular task and 0 for a linear one, for
			// example 130 in the round-trip test.
			newtask.Circular = circular ? dna.Length : 0;
			// addAgent shows its own message when it refuses an object
			foreach (Agent agent in agents)
				if (!newtask.addAgent(agent))
					return -1;
			// Only here are the task replaced and taskloaded set.
			task = newtask;
			taskloaded = true;
			return 0;
		}

		// The output base name: the output or task file name without its extension
		private static string OutputBase() {
			// For example, with no output name and tskfilename "C:\d\task.tsk", the result is
			// "C:\d\task". A dot in a folder name, as in "C:\a.b\task", lies before the last
			// backslash, so the name is kept whole.
			string name = (outfilename == null || outfilename.Length == 0) ? tskfilename : outfilename;
			int extdot = name.LastIndexOf('.');
			if (extdot < 0 || extdot < name.LastIndexOf("\\"))
				extdot = name.Length;
			return name.Substring(0, extdot);
		}

		// Run the model once up to physicaltime; returns the time reached, or 0 when cancelled
		public static int ModelLoop(int physicaltime, BackgroundWorker bw, DoWorkEventArgs e) {
			int i;
			// A null CsvVariableWriter marks the first run of a job.
			if (CsvVariableWriter == null) {
				// A new job: open the output files not yet open
				string name = OutputBase();
				// The log and the CSV stay open across calls. The tests close them and set them to
				// null so the next call opens new files.
				if (wlog == null)
					wlog = new StreamWriter(name + ".log", append);
				if (config.CSV && CsvWriter == null) {
					CsvWriter = new StreamWriter(name + ".csv", append);
					WriteCsvFirst = true;
				}
				// The _current file is always overwritten, never appended.
				CsvVariableWriter = new StreamWriter(name + "_current.csv", false);
				// The rejected file is opened only when the job has Vary entries and decide is
				// nonzero.
				if (varcount != 0 && decide != 0 && CsvFieldWriter == null) {
					CsvFieldWriter = new StreamWriter(name + "_rejected.csv", append);
					wcsv1first = true;
				}
				RunsDone = 0;
				// A negative InitialSeed gives a seed from the tick count, with the sign bit
				// cleared. Run n uses LastSeed + n, so a fixed seed repeats every run's counts.
				LastSeed = InitialSeed >= 0 ? InitialSeed : Environment.TickCount & int.MaxValue;
				// Store takes the snapshot that Restore brings back before each later run.
				for (i = 0; i < task.NumAgents; i++)
					task.getAgent(i).Store();
				OutputParameters();
			} else {
				// A later run of the same job undoes the dynamic changes
				for (i = 0; i < task.NumAgents; i++)
					task.getAgent(i).Restore();
			}

			model = new Model(LastSeed + RunsDone);
			bool cleared = false;
			// For example, regular = 2 gives output at model times 120, 240, and so on. With 0,
			// there is no regular output.
			double nextregular = regular * 60.0;
			while (model.Time < physicaltime) {
				if (bw.CancellationPending) {
					e.Cancel = true;
					return 0;
				}
				// While paused, the loop sleeps 50 ms at a time until taskstop clears or RunsDone
				// reaches Runs.
				if (taskstop) {
					// Pause waits; Stop sets RunsDone to Runs and ends the run
					if (RunsDone >= Runs)
						break;
					Thread.Sleep(50);
					continue;
				}
				// Progress is reported only when Step sets lastAgent; otherwise the previous value
				// is put back.
				Agent pending = lastAgent;
				lastAgent = null;
				model.Step(physicaltime);
				if (lastAgent != null)
					bw.ReportProgress((int) model.Time);
				else
					lastAgent = pending;
				// The startup counts are cleared once, at the first step past StartupTime.
				if (!cleared && config.StartupTime > 0 && model.Time > config.StartupTime) {
					cleared = true;
					for (i = 0; i < task.NumAgents; i++)
						task.getAgent(i).StartupClear();
				}
				// A loop rather than an if, so one long step that crosses several intervals writes
				// one output for each.
				while (regular > 0 && model.Time >= nextregular) {
					OutputResult(true);
					nextregular += regular * 60.0;
				}
			}
			if (wlog != null)
				wlog.Flush();
			// A run that ends at time 0, as when stopped at once, still returns 1, so 0 always
			// means cancelled.
			return Math.Max(1, (int) model.Time);
		}
	}
}
