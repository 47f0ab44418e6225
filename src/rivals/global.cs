/*
 * Holds the simulator's shared state in static fields and the routines that save the configuration
 * and task as text files, import a DNA sequence, and write the run log and CSV results. ImportDNA
 * reads a file line by line, cleans each line with ParseDNASequence, and stores the joined bases
 * in the task. OutputParameters writes the log setup line and the CSV column headers. OutputResult
 * then writes one CSV row and a log summary per run, in the same column order as those headers.
 * OutputAverage finally calls Average(Runs) on each enabled agent and logs the values it leaves.
 * All three output routines read the same static writers, scan arrays and flags, so these must be
 * set before they are called.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Reflection;

namespace rivals {
	public partial class Global {
		// Shared model objects
		public static Configuration config;
		/// <summary>
		/// Supplies the sequence, its source name, the circular flag and the ordered agent list,
		/// read through NumAgents and getAgent; that order fixes both the task file layout and the
		/// CSV column order.
		/// </summary>
		public static Task task;
		/// <summary>
		/// Only its Time is read here, for the minutes column, and only when it is not null.
		/// </summary>
		public static Model model;
		public static Holo holo;
		public static KorAgent CurrentKor;
		public static PolymeraseAgent CurrentRpo;

		// File names
		public static string inifilename;
		/// <summary>
		/// tskfilename and runfilename are printed on the log's setup line; runfilename only when
		/// automation is set.
		/// </summary>
		public static string tskfilename;
		public static string runfilename;
		public static string outfilename;

		// Other state
		public static bool WriteCsvFirst;
		public static bool wcsv1first;
		public static Agent contextAgent;
		public static Agent lastAgent;
		public static bool ingene;
		public static bool outgene;
		public static bool collision;
		public static bool noholo;
		public static bool nokor;
		public static bool norpo;

		// Job and log files	
		public static bool append = false;
		public static bool markjob = true;
		public static FileStream JobFileStream = null;
		public static BinaryReader JobFileReader = null;
		public static BinaryWriter JobFileWriter = null;
		public static long position = -1;
		/// <summary>
		/// Log writer shared by all output routines; most writes test it for null, but
		/// OutputAverage writes to it whenever MiniLog is false.
		/// </summary>
		public static StreamWriter wlog = null;
		/// <summary>
		/// Receives CSV headers from OutputParameters, including the extra Repr Tm and Tc columns,
		/// which CsvFieldWriter does not get.
		/// </summary>
		public static StreamWriter CsvWriter = null;
		/// <summary>
		/// OutputResult writes both the scanned parameter values and the per-run fields to this
		/// writer, so they share one line; OutputParameters writes only a separating blank line to
		/// it.
		/// </summary>
		public static StreamWriter CsvVariableWriter = null;
		/// <summary>
		/// Gets the same header text as CsvWriter apart from the Repr Tm and Tc columns.
		/// </summary>
		public static StreamWriter CsvFieldWriter = null;
		/// <summary>
		/// A value of 0 or 1 marks the first job, the only one that writes the log setup line, and
		/// also the only one that writes CSV headers while a parameter scan runs; jobtotal is
		/// logged as the number of jobs remaining.
		/// </summary>
		public static int jobline = 0;
		public static int jobcount = 0;
		public static int jobtotal = 0;

		// Scanning variables
		public static int varcount = 0;
		public static int fldcount = 0;
		public static Agent[] varagent = new Agent[256];
		/// <summary>
		/// Each letter names the scanned parameter of the agent at the same index: L, R, A, G, M or
		/// Q, matched in upper case only.
		/// </summary>
		public static char[] varparam = new char[256];
		/// <summary>
		/// A null entry stands for a run-number column, written as "#" in the header and as
		/// RunsDone+1 in each row.
		/// </summary>
		public static Agent[] fldagent = new Agent[256];
		/// <summary>
		/// Field letters are matched in either case; for example 'b' and 'B' both select Bound.
		/// </summary>
		public static char[] fldparam = new char[256];

		// State variables
		public static bool taskloaded = false;
		public static bool taskchanged = false;
		public static bool normalview = true;
		public static bool locations = false;
		public static bool taskrun = false;
		public static bool taskstop = false;
		/// <summary>
		/// When set, the log setup line starts with the job file name and the remaining job count.
		/// </summary>
		public static bool automation = false;
		/// <summary>
		/// Selects the fldagent/fldparam column list instead of the default one-group-per-agent
		/// layout, in both headers and rows.
		/// </summary>
		public static bool customcsv = false;

		// Saved in task file
		public static int granularity = 10;
		public static int Ticks = 0;
		public static int InitialSeed = -1;
		public static int LastSeed = -1;
		/// <summary>
		/// Above 1, a "#" run-number column opens each default CSV row and the runs count is
		/// logged; OutputAverage also divides by this value.
		/// </summary>
		public static int Runs = 1;
		/// <summary>
		/// Written as RunsDone+1, so the first run is numbered 1.
		/// </summary>
		public static int RunsDone = 0;
		public static int Logstart = 0;
		public static int Logstop = 0;
		public static int Logrun = 1;
		public static int Logmode = 16382;

		// Other global values
		public static int W32excount = 0;
		public static Dynparam[] DynamicParams = new Dynparam[64];
		public static int[] CustomColors = new int[16];

		// Global log
		public static DateTime JobStart = new DateTime();
		public static DateTime JobStart0 = new DateTime();
		/// <summary>
		/// Nonzero adds a trailing "Minutes" column, filled from model.Time.
		/// </summary>
		public static int regular = 0;

		// New flags used by version 1.5.2
		public static bool MiniLog = true;
		public static int decide = 0;
		public static double minratio = 0.001;

		// Special switch for Joint model
		public static bool joint = true;
		/// <summary>
		/// True gives each gene one transcription count, Transcribed; false gives separate TransP
		/// and TransN counts, with matching PEP and NEP header columns.
		/// </summary>
		public static bool jointactive = true;

		// Special switch for subrecover
		public static bool subrecover = false;

		// Save the configuration
		public static int SaveConfiguration(string filename) {
			// Writes the configuration as INI-style text: scalar settings under [General], then
			// each switch matrix as a 0/1 string, then the PEP, Holoenzyme, Kor, NEP and Rpo
			// sections. It returns 1 for an empty name without touching the disk, -1 after a write
			// error shown in a message box, and 0 on success. The writer is created outside the
			// try, so an open failure raises an exception to the caller instead of returning -1.
			StreamWriter ftmp = null;

			if (filename.Length == 0)
				return 1;

			// The false argument truncates any existing file instead of appending to it.
			ftmp = new StreamWriter(filename, false);

			try {
				ftmp.WriteLine("; Rivals configuration file: {0}", filename);
				ftmp.WriteLine("[General]");
				ftmp.WriteLine("Version={0}", GetVersion());
				ftmp.WriteLine("PhysicalTime={0}", config.PhysicalTime);
				ftmp.WriteLine("StartupTime={0}", config.StartupTime);
				ftmp.WriteLine("ElapsedTime={0}", config.ElapsedTime);
				ftmp.WriteLine("CountCenter={0}", config.CountCenter);
				ftmp.WriteLine("CSV={0}", config.CSV);
				ftmp.WriteLine("Both={0}", config.Both);
				// The cast stores the delimiter as an integer value rather than in its own text
				// form.
				ftmp.WriteLine("Delimiter={0}", (int) config.Delimiter);
				
				ftmp.Write("SAP=");
				// Each 3x3 table is flattened row by row into nine characters, so element (i, j)
				// sits at position 3*i+j; for example (1,2) is the sixth character.
				for (int i = 0; i != 3; ++i) {
					for (int j = 0; j != 3; ++j) {
						ftmp.Write(config.get_SAP(i, j) ? '1' : '0');
					}
				}
				ftmp.WriteLine();

				ftmp.Write("DAP=");
				for (int i = 0; i != 3; ++i) {
					for (int j = 0; j != 3; ++j) {
						ftmp.Write(config.get_DAP(i, j) ? '1' : '0');
					}
				}
				ftmp.WriteLine();

				ftmp.Write("DPP=");
				for (int i = 0; i != 3; ++i) {
					for (int j = 0; j != 3; ++j) {
						ftmp.Write(config.get_DPP(i, j) ? '1' : '0');
					}
				}
				ftmp.WriteLine();

				ftmp.Write("SAC=");
				for (int i = 0; i != 3; ++i) {
					for (int j = 0; j != 3; ++j) {
						ftmp.Write(config.get_SAC(i, j) ? '1' : '0');
					}
				}
				ftmp.WriteLine();

				ftmp.Write("DAC=");
				for (int i = 0; i != 3; ++i) {
					for (int j = 0; j != 3; ++j) {
						ftmp.Write(config.get_DAC(i, j) ? '1' : '0');
					}
				}
				ftmp.WriteLine();

				ftmp.Write("DPC=");
				for (int i = 0; i != 3; ++i) {
					for (int j = 0; j != 3; ++j) {
						ftmp.Write(config.get_DPC(i, j) ? '1' : '0');
					}
				}
				ftmp.WriteLine();

				// The vector settings have three entries and are written as three characters.
				ftmp.Write("SAR=");
				for (int i = 0; i != 3; ++i) {
					ftmp.Write(config.get_SAR(i) ? '1' : '0');
				}
				ftmp.WriteLine();

				ftmp.Write("DAR=");
				for (int i = 0; i != 3; ++i) {
					ftmp.Write(config.get_DAR(i) ? '1' : '0');
				}
				ftmp.WriteLine();

				ftmp.Write("DPR=");
				for (int i = 0; i != 3; ++i) {
					ftmp.Write(config.get_DPR(i) ? '1' : '0');
				}
				ftmp.WriteLine();

				ftmp.Write("SAT=");
				for (int i = 0; i != 3; ++i) {
					ftmp.Write(config.get_SAT(i) ? '1' : '0');
				}
				ftmp.WriteLine();

				ftmp.Write("DAT=");
				for (int i = 0; i != 3; ++i) {
					ftmp.Write(config.get_DAT(i) ? '1' : '0');
				}
				ftmp.WriteLine();

				ftmp.Write("DPT=");
				for (int i = 0; i != 3; ++i) {
					ftmp.Write(config.get_DPT(i) ? '1' : '0');
				}
				ftmp.WriteLine();

				ftmp.WriteLine("[PEP]");
				// Keys count from 1, so index 0 is written as PEPSig1 and BindSig1.
				for (int i = 0; i != 6; ++i) {
					ftmp.WriteLine("PEPSig{0}={1}", i + 1, config.get_PEPSig(i));
					ftmp.WriteLine("BindSig{0}={1}", i + 1, config.get_BindSig(i));
				}

				ftmp.WriteLine("[Holoenzyme]");
				for (int i = 0; i != 6; ++i) {
					ftmp.WriteLine("LengthSig{0}={1}", i + 1, config.get_LengthSig(i));
					ftmp.WriteLine("AbortSig{0}={1}", i + 1, config.get_AbortSig(i));
				}

				ftmp.WriteLine("[Kor enzyme]");
				ftmp.WriteLine("KorLeft={0}", config.KorLeft);
				ftmp.WriteLine("KorRight={0}", config.KorRight);
				ftmp.WriteLine("AbortRange={0}", config.AbortRange);
				ftmp.WriteLine("KorRate={0}", config.KorRate);

				ftmp.WriteLine("[NEP]");
				for (int i = 0; i != 5; ++i) {
					// These keys embed the name returned by get_Rpo(i) rather than a number, so
					// renaming an Rpo changes the keys in the saved file.
					ftmp.WriteLine("NEP{0}={1}", config.get_Rpo(i), config.get_NEPRpo(i));
					ftmp.WriteLine("Bind{0}={1}", config.get_Rpo(i), config.get_BindRpo(i));
				}

				ftmp.WriteLine("[Rpo]");
				for (int i = 0; i != 5; ++i) {
					ftmp.WriteLine("Left{0}={1}", config.get_Rpo(i), config.get_LeftRpo(i));
					ftmp.WriteLine("Right{0}={1}", config.get_Rpo(i), config.get_RightRpo(i));
					// The rate comes from the configuration's indexer, not a named getter.
					ftmp.WriteLine("Rate{0}={1}", config.get_Rpo(i), config[i]);
				}

				ftmp.WriteLine("PEPover={0}", config.PEPover);
				ftmp.WriteLine("NEPover={0}", config.NEPover);

				ftmp.WriteLine("; End of configuration file");
				// Close flushes the buffered text to disk; an exception raised in any write jumps
				// to the catch, which disposes the writer there instead.
				ftmp.Close();
				if (ftmp != null) ftmp.Dispose();
			} catch (Exception e1) {
				MessageBox.Show(e1.Message, "Rivals: Config file error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				ftmp.Dispose();
				return -1;
			}

			return 0;
		}

		// Save task to a file
		public static int SaveTask(string filename) {
			// Writes the task as text: a version line, a DNA section with length, circular flag
			// and the sequence, then one section per agent holding the common keys and the keys of
			// its type. It uses the same return codes as SaveConfiguration, and the writer is
			// likewise opened outside the try.
			StreamWriter ftmp = null;
			string result = null;
			string dline = null;
			Agent ta = null;
			PepAgent apep;
			int i, j, n, len;
			NepAgent anep;
			Repr arepr;
			EnhancedKorAgent aekor;
			EnhancedRepoAgent aerpo;
			Term aterm;

			if (filename.Length == 0)
				return 1;

			ftmp = new StreamWriter(filename, false);

			try {
				ftmp.WriteLine("; Rivals task file: {0}", filename);
				ftmp.WriteLine("Version={0}", GetVersion());
				ftmp.WriteLine("[DNA{0}", task.Source);
				len = task.Sequence.Length;
				result = task.Sequence;
				ftmp.WriteLine("Length={0}", len);
				// Written as True or False from the nonzero test, not as the stored number.
				ftmp.WriteLine("Circular={0}", task.Circular != 0);

				// Sequences are laid out 60 bases per line, in groups of 10, each line prefixed by
				// its 1-based start right-aligned in 8 columns. For length 130, lines start at 1,
				// 61 and 121, and the last holds one group of 10. At i=120, 180>=130 takes the
				// final-chunk branch, and there j=0 meets 10>=10, which ends the line.
				for (i = 0; i < len; i += 60) {
					ftmp.Write("{0,8:d}", i + 1);
					// Because the test is >=, a length that is an exact multiple of 60 also sends
					// its last line through this branch, which still ends with WriteLine.
					if (i + 60 >= len) {
						dline = result.Substring(i);
						for (j = 0; j < dline.Length; j += 10)
							if (j + 10 >= dline.Length)
								ftmp.WriteLine(" " + dline.Substring(j));
							else
								ftmp.Write(" " + dline.Substring(j, 10));
					} else {
						dline = result.Substring(i, 60);
						for (j = 0; j < 60; j += 10)
							ftmp.Write(" " + dline.Substring(j, 10));
						ftmp.WriteLine();
					}
				}

				n = task.NumAgents;
				if (n != 0) {
					for (int g = 0; g < n; g++) {
						ta = task.getAgent(g);
						ftmp.WriteLine();
						// The section name is the enum member name without its first four
						// characters, so TypePEP gives [PEP].
						ftmp.WriteLine("[{0}]  ****************************************", Enum.GetName(typeof(AgentTypes), ta.Type).Substring(4));
						ftmp.WriteLine("Name={0}", ta.Name);
						// Repr sections carry no Strand key.
						if (ta.Type != AgentTypes.TypeRepr) ftmp.WriteLine("Strand={0}", ta.Strand);
						ftmp.WriteLine("Display={0}", ta.Display);
						ftmp.WriteLine("Enabled={0}", ta.Enabled);
						// Begin, End and Tcenter are held zero-based and written one-based, so
						// Begin 0 is saved as 1.
						ftmp.WriteLine("Begin={0}", ta.Begin + 1);
						ftmp.WriteLine("End={0}", ta.End + 1);
						if (ta.Comment != null && ta.Comment.Length != 0) ftmp.WriteLine("Comment={0}", ta.Comment);
						// The color is written as eight upper-case hex digits.
						ftmp.WriteLine("Color={0:X8}", ta.Color);

						if (ta.Type == AgentTypes.TypePEP) {
							apep = (PepAgent) ta;
							// The trailing text shows the one-based signal number, so Sigma=0 is
							// followed by "// Sig1".
							ftmp.WriteLine("Sigma={0} \t// Sig{1}", apep.Sigma, apep.Sigma + 1);
							ftmp.WriteLine("SigLength={0}", apep.SigLength);
							ftmp.WriteLine("Lambda={0}", apep.Lambda);
							ftmp.WriteLine("Tcenter={0}", apep.Tcenter + 1);
							ftmp.WriteLine("Rate={0}", apep.Rate);
							ftmp.WriteLine("Aborting={0}", apep.Aborting);
							ftmp.WriteLine("AbortRange={0}", apep.AbortRange);
						} else if (ta.Type == AgentTypes.TypeNEP) {
							anep = (NepAgent) ta;
							// The trailing text shows the polymerase name that config gives for
							// this index.
							ftmp.WriteLine("Polym={0} \t// {1}", anep.Polym, config.get_Rpo(anep.Polym));
							ftmp.WriteLine("Lambda={0}", anep.Lambda);
							ftmp.WriteLine("Tcenter={0}", anep.Tcenter + 1);
							ftmp.WriteLine("Rate={0}", anep.Rate);
						} else if (ta.Type == AgentTypes.TypeRepr) {
							arepr = (Repr) ta;
							ftmp.WriteLine("Lambda={0}", arepr.Lambda);
							ftmp.WriteLine("Qmain={0}", arepr.Qm);
							ftmp.WriteLine("Qcomp={0}", arepr.Qc);
						} else if (ta.Type == AgentTypes.TypeEKor) {
							aekor = (EnhancedKorAgent) ta;
							ftmp.WriteLine("Lambda={0}", aekor.Lambda);
							ftmp.WriteLine("Tcenter={0}", aekor.Tcenter + 1);
							ftmp.WriteLine("Rate={0}", aekor.Rate);
						} else if (ta.Type == AgentTypes.TypeERpo) {
							aerpo = (EnhancedRepoAgent) ta;
							ftmp.WriteLine("Lambda={0}", aerpo.Lambda);
							ftmp.WriteLine("Tcenter={0}", aerpo.Tcenter + 1);
							ftmp.WriteLine("Rate={0}", aerpo.Rate);
						} else if (ta.Type == AgentTypes.TypeTerm) {
							aterm = (Term) ta;
							ftmp.WriteLine("Lambda={0}", aterm.Lambda);
							ftmp.WriteLine("SenseKor={0}", aterm.SenseKor);
							ftmp.WriteLine("SenseRpo={0}", aterm.SenseRpo);
						}
					}
				}

				ftmp.WriteLine("; End of task file");
				ftmp.Close();
				if (ftmp != null) ftmp.Dispose();
			} catch (Exception e1) {
				MessageBox.Show(e1.Message, "Rivals: Task file error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				ftmp.Dispose();
				return -1;
			}

			return 0;
		}

		// Parse DNA sequence for loading it, referred to DNAGUI
		public static int ParseDNASequence(ref string text) {
			// Cleans a sequence in place. It splits the text at each "\n", trims each piece, and
			// skips empty pieces and those starting with a character from skip. It then drops
			// whitespace, digits and the characters in clean, and lowercases what is left. Any
			// other character outside legal, compared in lower case, raises a prompt: Cancel
			// returns -1, OK drops that character. It returns 1 and leaves text unchanged when no
			// base remains, otherwise 0 with text replaced.
			string ctext, result;
			string skip = null, legal = null, clean = null;
			int i, j;

			skip = "[>;";
			legal = "acgturymkswhbvdn?x";
			clean = "-=_*";
			result = "";

			// The loop ends when i takes j's -1 after the last piece. For "ac\ngt" the first pass
			// takes "ac\n" and sets i to 3; the second finds no newline, takes "gt" and sets i to
			// -1. A trailing newline yields one final empty piece, which is skipped.
			for (i = 0; i >= 0; ) {
				j = text.IndexOf("\n", i);
				if (j >= 0) {
					ctext = text.Substring(i, j - i + 1);
					i = j + 1;
				} else {
					ctext = text.Substring(i, text.Length - i);
					i = j;
				}

				// Trim drops all white spaces including the "\r" etc. but stops at the "\0"
				ctext = ctext.Trim();

				// Check the first character and skip comment lines
				if (ctext.Length == 0)
					continue;
				// A skipped line is dropped whole, even if bases follow its first character.
				if (skip.IndexOf(ctext[0]) >= 0)
					continue;

				for (j = 0; j < ctext.Length; j++) {
					// IsNumber removes digits, so position numbers inside a line disappear. After
					// a Remove, j is stepped back so the character that moved into slot j is
					// checked next: in "a c" the space at 1 is removed and the 'c' then sits at 1
					// and is tested.
					if (char.IsWhiteSpace(ctext, j) || char.IsNumber(ctext, j) || clean.IndexOf(ctext[j]) >= 0) {
						// Drop white spaces, and punctuations
						ctext = ctext.Remove(j, 1); j--;
					} else if (legal.IndexOf(char.ToLower(ctext[j])) < 0) {
						// The prompt shows the character and its code in hex.
						if (MessageBox.Show(string.Format("Bad character '{0}'=0x{1:X} in the sequence.", ctext[j], Convert.ToInt32(ctext[j])),
							"Rivals: DNA sequence error", MessageBoxButtons.OKCancel, MessageBoxIcon.Error) == DialogResult.Cancel)
							return -1;
						else {
							// OK drops the bad character and keeps the rest of the line.
							ctext = ctext.Remove(j, 1); j--;
						}
					}
				}
				result += ctext.ToLower();
			}

			// A result of 1 means no bases at all, for example a header-only or all-comment text.
			if (result.Length == 0) {
				return 1;
			} else {
				text = result;
				return 0;
			}
		}

		// Load a DNA sequence from file, referred to DNAGUI
		public static int ImportDNA(string filename) {
			// Loads a sequence file chosen by extension, compared case-insensitively: gbk or txt.
			// Any other extension, or a name without a dot, returns 1 before the file is opened.
			// It returns -1 on a read error or when the user cancels a bad-character prompt, and 0
			// after replacing the task's sequence and source.
			string ctext;
			int format = 0;
			string[] legal;
			StreamReader ftmp;
			string dna = null;
			int i;

			if (filename.Length == 0)
				return 1;

			legal = new string[2];
			legal[0] = "gbk";
			legal[1] = "txt";
			
			// The last dot decides, so "seq.old.txt" has the extension txt.
			i = filename.LastIndexOf(".");
			if (i < 0)
				return 1;
			// The index into legal becomes the format: 0 for gbk, 1 for txt, -1 for anything else.
			format = Array.IndexOf<string>(legal, filename.Substring(i + 1).ToLower());
			if (format < 0)
				return 1;

			ftmp = null;
			try {
				ftmp = new StreamReader(filename);
				i = 0;
				// For GenBank, every line up to and including the ORIGIN line is consumed; if
				// ORIGIN is missing, the reader ends at end of file and no bases are read.
				if (format == 0) {
					// GenBank format
					while ((ctext = ftmp.ReadLine()) != null) {
						i++;
						if (ctext.StartsWith("ORIGIN"))
							break;
					}
				}

				// Lines starting with "/" are skipped, which covers the "//" line that ends a
				// GenBank record.
				while ((ctext = ftmp.ReadLine()) != null) {
					i++;
					ctext = ctext.Trim();
					// Skip comment lines and remarks
					if (ctext.Length == 0 || ctext.StartsWith(";") || ctext.StartsWith("/"))
						continue;
					// Each line is parsed on its own. Digits are dropped there, so GenBank
					// position numbers vanish from the sequence. A header or a line with no base
					// (result 1) adds nothing.
					int parsed = ParseDNASequence(ref ctext);
					// A cancel inside the parser aborts the import with task left unchanged; the
					// finally block still disposes the reader.
					if (parsed < 0)
						return -1;
					if (parsed == 0)
						dna += ctext;
				}
			} catch (Exception ex) {
				// Open or read errors are shown and leave the task unchanged.
				MessageBox.Show(ex.Message, "Rivals: DNA file error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return -1;
			} finally {
				if (ftmp != null) ftmp.Dispose();
			}

			// dna starts as null and only successful lines are appended, so a file yielding no
			// bases stores null here.
			task.Sequence = dna;
			task.Source = filename;
			return 0;
		}

		// Get the verson of the program
		public static string GetVersion() {
			// Returns the four-part version of the loaded assembly whose simple name matches
			// "rivals" exactly, case included. If several match, the last one in the list wins.
			// The name must be found, since its result is dereferenced without a check.
			Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
			Assembly rivalsAssembly = null;

			for (int i = 0; i < assemblies.Length; i++)
				if (string.Compare(assemblies[i].GetName().Name, "rivals") == 0)
					rivalsAssembly = assemblies[i];
			return rivalsAssembly.GetName().Version.ToString(4);
		}

		// Output headers in parametric scanning and management log
		public static void OutputParameters() {
			// Writes the start-of-job output: a setup line in the log, one CSV header line in
			// CsvWriter and CsvFieldWriter, and, unless MiniLog is set, agent listings. In a
			// parametric scan (varcount > 0) the headers are written only for the first job, so
			// later jobs add rows under one header; without a scan, headers are written on every
			// call.
			StreamWriter flog, fcsv, fcsv0, fcsv1;
			Agent ta;
			Gene tg;
			int n, g, num;
			PepAgent apep;
			NepAgent anep;
			Repr arepr;
			EnhancedKorAgent aekor;
			EnhancedRepoAgent aerpo;
			Term aterm;

			flog = wlog;
			fcsv = CsvWriter;
			fcsv0 = CsvVariableWriter;
			fcsv1 = CsvFieldWriter;

			// Output program setup in log if the file is still the first one
			if (jobcount <= 1 && flog != null) {
				// Runs only for the first job, so a multi-job log has one setup line.
				if (automation)
					flog.Write("Job={0} ({1} remain) ", runfilename, jobtotal);
				flog.Write("Task={0} ", tskfilename);
				if (Runs > 1)
					flog.Write("Runs={0} ", Runs);
				// Physical time is measured in 1/60 ms
				flog.Write("Time={0} Startup={1} Seed={2} v.{3}", config.PhysicalTime / 60, config.StartupTime / 60, LastSeed, GetVersion());
				// The time values are divided by 60; for example a PhysicalTime of 36000 is logged
				// as Time=600.
				flog.WriteLine();
				flog.Flush();
			}

			// Output headers in parametric scan results
			num = task.NumAgents;
			// Scanned parameters take the first columns, named agent.letter in quotes, such as
			// "P1.L". This matches OutputResult, which writes the scanned values before the result
			// fields.
			if (varcount != 0 && jobcount <= 1) {
				// Parametric scan over parameter
				for (g = 0; g < varcount; g++) {
					ta = varagent[g];
					if (fcsv != null)
						fcsv.Write("\"{0}.{1}\"{2}", ta.Name, varparam[g], config.Delimiter);
					if (fcsv1 != null)
						fcsv1.Write("\"{0}.{1}\"{2}", ta.Name, varparam[g], config.Delimiter);
				}
			}
			// Output headers in fields list
			if (varcount == 0 || jobcount <= 1) {
				// The header layout here must match the value layout in OutputResult column for
				// column, or values shift under the wrong names.
				if (!customcsv) {
					// Number of runs in multiple runs
					if (Runs > 1) {
						// Pairs with the RunsDone+1 value that OutputResult puts first in each row
						// when Runs > 1.
						if (fcsv != null) fcsv.Write("\"#\"{0}", config.Delimiter);
						if (fcsv1 != null)  fcsv1.Write("\"#\"{0}", config.Delimiter);
					}

					// Output headers one by one
					for (n = 0; n < num; n++) {
						// Disabled agents get no columns; OutputResult skips them the same way.
						ta = task.getAgent(n);
						if (!ta.Enabled)
							continue;

						// Each enabled agent except a non-joint gene gets one column, or "ok" and
						// "try" columns when Both is set, plus "Tm" and "Tc" for a Repr. A gene
						// with jointactive false gets "PEP" and "NEP" columns, plus "try" when
						// Both is set.
						if (jointactive || ta.Type != AgentTypes.TypeGene) {
							if (config.Both) {
								if (fcsv != null) fcsv.Write("\"{0} ok\"{1}\"{0} try\"", ta.Name, config.Delimiter);
								if (fcsv1 != null) fcsv1.Write("\"{0} ok\"{1}\"{0} try\"", ta.Name, config.Delimiter);
							} else {
								if (fcsv != null) fcsv.Write("\"{0}\"", ta.Name);
								if (fcsv1 != null) fcsv1.Write("\"{0}\"", ta.Name);
							}
							if (ta.Type == AgentTypes.TypeRepr && fcsv != null)
								fcsv.Write("{0}\"{1} Tm\"{0}\"{1} Tc\"", config.Delimiter, ta.Name);
						} else if (ta.Type == AgentTypes.TypeGene) {
							if (config.Both) {
								if (fcsv != null) fcsv.Write("\"{0} PEP\"{1}\"{0} NEP\"{1}\"{0} try\"", ta.Name, config.Delimiter);
								if (fcsv1 != null) fcsv1.Write("\"{0} PEP\"{1}\"{0} NEP\"{1}\"{0} try\"", ta.Name, config.Delimiter);
							} else {
								if (fcsv != null) fcsv.Write("\"{0} PEP\"{1}\"{0} NEP\"", ta.Name, config.Delimiter);
								if (fcsv1 != null) fcsv1.Write("\"{0} PEP\"{1}\"{0} NEP\"", ta.Name, config.Delimiter);
							}
						}
						// The delimiter closes each agent's group; the delimiters inside a group
						// are written in its format string.
						if (fcsv != null) fcsv.Write(config.Delimiter);
						if (fcsv1 != null) fcsv1.Write(config.Delimiter);
					}

				} else {
					// Custom defined list
					for (n = 0; n < fldcount; n++) {
						// A null entry makes a "#" run-number column; a disabled agent makes none,
						// matching the rows.
						ta = fldagent[n];
						if (ta == null) {
							if (fcsv != null) fcsv.Write("\"#\"{0}", config.Delimiter);
							if (fcsv1 != null) fcsv1.Write("\"#\"{0}", config.Delimiter);
						} else if (ta.Enabled) {
							if (fcsv != null) fcsv.Write("\"{0}.{1}\"{2}", ta.Name, fldparam[n], config.Delimiter);
							if (fcsv1 != null) fcsv1.Write("\"{0}.{1}\"{2}", ta.Name, fldparam[n], config.Delimiter);
						}
					}
				}
				// Output time field
				if (regular != 0) {
					// Pairs with the truncated model.Time/60 value that ends each row.
					if (fcsv != null) fcsv.Write("\"Minutes\"{0}", config.Delimiter);
					if (fcsv1 != null) fcsv1.Write("\"Minutes\"{0}", config.Delimiter);
				}
			}
			// Ending new lines
			if (varcount == 0 || jobcount <= 1) {
				// Every header path ends its line here. For a later scan job with Runs > 1, only a
				// blank line goes to CsvVariableWriter, which separates that job's rows from the
				// previous set.
				if (fcsv != null) {
					fcsv.WriteLine();
					fcsv.Flush();
				}
				if (fcsv1 != null) {
					fcsv1.WriteLine();
					fcsv1.Flush();
				}
			} else if (Runs > 1 && fcsv0 != null) {
				// Skipped headers in parametric scanning but still use a new line for the next set of output
				fcsv0.WriteLine();
				fcsv0.Flush();
			}

			// Output parameters
			if (flog != null && !MiniLog) {
				// The placement list is written only when headers are; the value list below is
				// written on every call, so each scan job logs its current values.
				if (varcount == 0 || jobcount <= 1) {
					for (n = 0; n != num; ++n) {
						ta = task.getAgent(n);
						if (!ta.Enabled)
							continue;

						// A forward agent shows "->" after its type and a reverse one "<-" before
						// it. A reverse PEP named P1 with zero-based Tcenter 99, Begin 49 and End
						// 149 prints "<-PEP P1 100[50,150]".
						string dir1 = "", dir2 = "";
						dir1 = ta.Strand ? "" : "<-";
						dir2 = ta.Strand ? "->" : "";
						if (ta.Type == AgentTypes.TypeGene) {
							tg = (Gene) ta;
							if (flog != null) flog.Write("{0}Gene{1} {2} [{3},{4}]  ", dir1, dir2, tg.Name, tg.Begin + 1, tg.End + 1);
							continue;
						}
						if (ta.Type == AgentTypes.TypePEP) {
							apep = (PepAgent) ta;
							if (flog != null) flog.Write("{0}PEP{1} {2} {3}[{4},{5}]  ", dir1, dir2, apep.Name, apep.Tcenter + 1, apep.Begin + 1, apep.End + 1);
							continue;
						}
						if (ta.Type == AgentTypes.TypeNEP) {
							anep = (NepAgent) ta;
							if (flog != null) flog.Write("{0}NEP{1} {2} {3}[{4},{5}]  ", dir1, dir2, anep.Name, anep.Tcenter + 1, anep.Begin + 1, anep.End + 1);
							continue;
						}
						if (ta.Type == AgentTypes.TypeRepr) {
							arepr = (Repr) ta;
							if (flog != null) flog.Write("Repr {0} [{1},{2}]  ", arepr.Name, arepr.Begin + 1, arepr.End + 1);
							continue;
						}
						if (ta.Type == AgentTypes.TypeEKor) {
							aekor = (EnhancedKorAgent) ta;
							if (flog != null) flog.Write("{0}EKor{1} {2} {3}[{4},{5}]  ", dir1, dir2, aekor.Name, aekor.Tcenter + 1, aekor.Begin + 1, aekor.End + 1);
							continue;
						}
						if (ta.Type == AgentTypes.TypeERpo) {
							aerpo = (EnhancedRepoAgent) ta;
							if (flog != null) flog.Write("{0}ERpo{1} {2} {3}[{4},{5}]  ", dir1, dir2, aerpo.Name, aerpo.Tcenter + 1, aerpo.Begin + 1, aerpo.End + 1);
							continue;
						}
						if (ta.Type == AgentTypes.TypeTerm) {
							aterm = (Term) ta;
							if (flog != null) flog.Write("{0}Term({1}{2}){3} {4} [{5},{6}]  ", dir1, aterm.SenseKor ? "P" : "", aterm.SenseRpo ? "N" : "", dir2, aterm.Name, aterm.Begin + 1, aterm.End + 1);
							continue;
						}
						// An agent of any type not handled above stops the listing with an
						// exception that reaches the caller, so a new agent type must be added to
						// both lists.
						throw new Exception("Invalid agent type in the task.");
					}
					flog.WriteLine();
					flog.Flush();
				}

				// Genes are skipped here because they have no Lambda to log.
				for (n = 0; n != num; ++n) {
					ta = task.getAgent(n);
					if (!ta.Enabled || ta.Type == AgentTypes.TypeGene)
						continue;

					if (ta.Type == AgentTypes.TypePEP) {
						apep = (PepAgent) ta;
						flog.Write("PEP {0}: Lambda={1},Aborting={2}  ", apep.Name, apep.Lambda, apep.Aborting);
						continue;
					}
					if (ta.Type == AgentTypes.TypeNEP) {
						anep = (NepAgent) ta;
						flog.Write("NEP {0}: Lambda={1}  ", anep.Name, anep.Lambda);
						continue;
					}
					if (ta.Type == AgentTypes.TypeRepr) {
						arepr = (Repr) ta;
						flog.Write("Repr {0}: Lambda={1} Qm={2} Qc={3}  ", arepr.Name, arepr.Lambda, arepr.Qm, arepr.Qc);
						continue;
					}
					if (ta.Type == AgentTypes.TypeEKor) {
						aekor = (EnhancedKorAgent) ta;
						flog.Write("EKor {0}: Lambda={1}  ", aekor.Name, aekor.Lambda);
						continue;
					}
					if (ta.Type == AgentTypes.TypeERpo) {
						aerpo = (EnhancedRepoAgent) ta;
						flog.Write("ERpo {0}: Lambda={1}  ", aerpo.Name, aerpo.Lambda);
						continue;
					}
					if (ta.Type == AgentTypes.TypeTerm) {
						aterm = (Term) ta;
						flog.Write("Term {0}: Lambda={1}  ", aterm.Name, aterm.Lambda);
						continue;
					}
					throw new Exception("Invalid agent type in the task.");
				}

				// Ends the line of values and flushes it so the log is current before the runs
				// start.
				flog.WriteLine();
				flog.Flush();
			}
		}

		// Output result after each run in log, used by scan and expr
		public static void OutputResult(bool intermediate) {
			// Writes one result row per run to CsvVariableWriter: the scanned parameter values,
			// then the default or custom fields, then optional minutes. It also writes a Bound /
			// Offered summary to the log unless the call is intermediate or MiniLog is set.
			StreamWriter flog, fcsv;
			int n;
			Agent ta;
			Gene tg;
			StreamWriter fcsv0;
			int i, num;
			Repr arepr;
			PepAgent apep;
			Term aterm;
			EnhancedRepoAgent aerpo;
			EnhancedKorAgent aekor;
			NepAgent anep;

			fcsv0 = null;
			flog = null;
			ta = null;
			apep = null; anep = null; arepr = null; aekor = null; aerpo = null; aterm = null;
			tg = null;

			// Intermediate calls leave flog null, so only the CSV row is written.
			if (!intermediate) {
				flog = wlog;
				if (MiniLog) flog = null;
			}
			// Both names refer to the same writer, so the scan values and the fields end up on one
			// line.
			fcsv = CsvVariableWriter;
			fcsv0 = CsvVariableWriter;

			// Output only the parameter value with the accumulated results
			if (fcsv0 != null) {
				// Each scanned parameter is read through GetValue with the Param chosen by its
				// letter: PEP accepts L, R, A, G; NEP, EKor and ERpo accept L, R; Repr accepts L,
				// M, Q; Term accepts L. Another letter writes "???", which keeps the column count
				// aligned with the header.
				for (n = 0; n < varcount; n++) {
					ta = varagent[n];
					if (ta.Type == AgentTypes.TypePEP) {
						apep = (PepAgent) ta;
						if (varparam[n] == 'L') fcsv0.Write("{0}", apep.GetValue(Param.Lambda));
						else if (varparam[n] == 'R') fcsv0.Write("{0}", apep.GetValue(Param.Rate));
						else if (varparam[n] == 'A') fcsv0.Write("{0}", apep.GetValue(Param.Aborting));
						else if (varparam[n] == 'G') fcsv0.Write("{0}", apep.GetValue(Param.AbortRange));
						else fcsv0.Write("\"???\"");
					} else if (ta.Type == AgentTypes.TypeNEP) {
						anep = (NepAgent) ta;
						if (varparam[n] == 'L') fcsv0.Write("{0}", anep.GetValue(Param.Lambda));
						else if (varparam[n] == 'R') fcsv0.Write("{0}", anep.GetValue(Param.Rate));
						else fcsv0.Write("\"???\"");
					} else if (ta.Type == AgentTypes.TypeRepr) {
						arepr = (Repr) ta;
						if (varparam[n] == 'L') fcsv0.Write("{0}", arepr.GetValue(Param.Lambda));
						else if (varparam[n] == 'M') fcsv0.Write("{0}", arepr.GetValue(Param.Qmain));
						else if (varparam[n] == 'Q') fcsv0.Write("{0}", arepr.GetValue(Param.Qcomp));
						else fcsv0.Write("\"???\"");
					} else if (ta.Type == AgentTypes.TypeEKor) {
						aekor = (EnhancedKorAgent) ta;
						if (varparam[n] == 'L') fcsv0.Write("{0}", aekor.GetValue(Param.Lambda));
						else if (varparam[n] == 'R') fcsv0.Write("{0}", aekor.GetValue(Param.Rate));
						else fcsv0.Write("\"???\"");
					} else if (ta.Type == AgentTypes.TypeERpo) {
						aerpo = (EnhancedRepoAgent) ta;
						if (varparam[n] == 'L') fcsv0.Write("{0}", aerpo.GetValue(Param.Lambda));
						else if (varparam[n] == 'R') fcsv0.Write("{0}", aerpo.GetValue(Param.Rate));
						else fcsv0.Write("\"???\"");
					} else if (ta.Type == AgentTypes.TypeTerm) {
						aterm = (Term) ta;
						if (varparam[n] == 'L') fcsv0.Write("{0}", aterm.GetValue(Param.Lambda));
						else fcsv0.Write("\"???\"");
					}
					// The delimiter is written for every scan entry, so an agent type not matched
					// above still leaves an empty column.
					fcsv0.Write(config.Delimiter);
				}
			}

			// Default output or own field list
			num = task.NumAgents;
			if (fcsv != null && !customcsv) {
				// Output items in the original order
				if (Runs > 1)
					fcsv.Write("{0}{1}", RunsDone + 1, config.Delimiter);
				// Follows task order and skips disabled agents, as the header loop does.
				for (i = 0; i != num; ++i) {
					ta = task.getAgent(i);
					if (!ta.Enabled) continue;
					if (ta.Type == AgentTypes.TypeGene) {
						tg = (Gene) ta;

						// One Transcribed column when joint, or TransP and TransN when not, then
						// Initiated when Both is set; this mirrors the gene header.
						if (jointactive) {
							fcsv.Write("{0}{1}", tg.Transcribed, config.Delimiter);
						} else {
							fcsv.Write("{0}{1}{2}{1}", tg.TransP, config.Delimiter, tg.TransN);
						}
						if (config.Both) {
							fcsv.Write("{0}{1}", tg.Initiated, config.Delimiter);
						}
						continue;
					}

					if (ta.Type == AgentTypes.TypePEP) {
						apep = (PepAgent) ta;
						fcsv.Write("{0}{1}", apep.Bound, config.Delimiter);
						if (config.Both) {
							fcsv.Write("{0}{1}", apep.Offered, config.Delimiter);
						}
						continue;
					}

					if (ta.Type == AgentTypes.TypeNEP) {
						anep = (NepAgent) ta;
						fcsv.Write("{0}{1}", anep.Bound, config.Delimiter);
						if (config.Both) {
							fcsv.Write("{0}{1}", anep.Offered, config.Delimiter);
						}
						continue;
					}

					if (ta.Type == AgentTypes.TypeRepr) {
						arepr = (Repr) ta;
						fcsv.Write("{0}{1}", arepr.Bound, config.Delimiter);
						if (config.Both) {
							fcsv.Write("{0}{1}", arepr.Offered, config.Delimiter);
						}
						// The two termination counts follow Bound and Offered, filling the Tm and
						// Tc header columns.
						fcsv.Write("{0}{1}{2}{1}", arepr.Mterminated, config.Delimiter, arepr.Cterminated);
						continue;
					}

					if (ta.Type == AgentTypes.TypeEKor) {
						aekor = (EnhancedKorAgent) ta;
						fcsv.Write("{0}{1}", aekor.Bound, config.Delimiter);
						if (config.Both) {
							fcsv.Write("{0}{1}", aekor.Offered, config.Delimiter);
						}
						continue;
					}

					if (ta.Type == AgentTypes.TypeERpo) {
						aerpo = (EnhancedRepoAgent) ta;
						fcsv.Write("{0}{1}", aerpo.Bound, config.Delimiter);
						if (config.Both) {
							fcsv.Write("{0}{1}", aerpo.Offered, config.Delimiter);
						}
						continue;
					}

					if (ta.Type == AgentTypes.TypeTerm) {
						aterm = (Term) ta;
						fcsv.Write("{0}{1}", aterm.Bound, config.Delimiter);
						if (config.Both) {
							fcsv.Write("{0}{1}", aterm.Offered, config.Delimiter);
						}
						continue;
					}
				}

			} else if (fcsv != null) {
				// The custom list is written in fldagent order, and its letters are matched in
				// either case. Genes take I, N, P, T; PEP takes A, B, G, L, O, R; NEP, EKor and
				// ERpo take B, L, O, R; Repr takes B, D, K, L, M, O, Q; Term takes B, L, O. Other
				// letters give "???".
				for (int m = 0; m < fldcount; m++) {
					ta = fldagent[m];
					// A null entry writes the 1-based run number, matching its "#" header.
					if (ta == null) {
						fcsv.Write("{0}{1}", RunsDone + 1, config.Delimiter);
						continue;
					}
					if (!ta.Enabled) continue;
					if (ta.Type == AgentTypes.TypeGene) {
						tg = (Gene) ta;
						switch (fldparam[m]) {
						case 'I':
						case 'i':
							fcsv.Write("{0}", tg.Initiated);
							break;

						case 'N':
						case 'n':
							fcsv.Write("{0}", tg.TransN);
							break;

						case 'P':
						case 'p':
							fcsv.Write("{0}", tg.TransP);
							break;

						case 'T':
						case 't':
							fcsv.Write("{0}", tg.Transcribed);
							break;

						default:
							fcsv.Write("\"???\"");
							break;
						}
						fcsv.Write(config.Delimiter);
						continue;
					}
					if (ta.Type == AgentTypes.TypePEP) {
						apep = (PepAgent) ta;
						switch (fldparam[m]) {
						case 'A':
						case 'a':
							fcsv.Write("{0}", apep.Aborting);
							break;

						case 'B':
						case 'b':
							fcsv.Write("{0}", apep.Bound);
							break;

						case 'G':
						case 'g':
							fcsv.Write("{0}", apep.AbortRange);
							break;

						case 'L':
						case 'l':
							fcsv.Write("{0}", apep.Lambda);
							break;

						case 'O':
						case 'o':
							fcsv.Write("{0}", apep.Offered);
							break;

						case 'R':
						case 'r':
							fcsv.Write("{0}", apep.Rate);
							break;

						default:
							fcsv.Write("\"???\"");
							break;
						}
						fcsv.Write(config.Delimiter);
						continue;
					}
					if (ta.Type == AgentTypes.TypeNEP) {
						anep = (NepAgent) ta;
						switch (fldparam[m]) {
						case 'B':
						case 'b':
							fcsv.Write("{0}", anep.Bound);
							break;

						case 'L':
						case 'l':
							fcsv.Write("{0}", anep.Lambda);
							break;

						case 'O':
						case 'o':
							fcsv.Write("{0}", anep.Offered);
							break;

						case 'R':
						case 'r':
							fcsv.Write("{0}", anep.Rate);
							break;

						default:
							fcsv.Write("\"???\"");
							break;
						}
						fcsv.Write(config.Delimiter);
						continue;
					}
					if (ta.Type == AgentTypes.TypeRepr) {
						arepr = (Repr) ta;
						switch (fldparam[m]) {
						case 'B':
						case 'b':
							fcsv.Write("{0}", arepr.Bound);
							break;

						case 'D':
						case 'd':
							fcsv.Write("{0}", arepr.Mterminated);
							break;

						case 'K':
						case 'k':
							fcsv.Write("{0}", arepr.Cterminated);
							break;

						case 'L':
						case 'l':
							fcsv.Write("{0}", arepr.Lambda);
							break;

						case 'M':
						case 'm':
							fcsv.Write("{0}", arepr.Qm);
							break;

						case 'O':
						case 'o':
							fcsv.Write("{0}", arepr.Offered);
							break;

						case 'Q':
						case 'q':
							fcsv.Write("{0}", arepr.Qc);
							break;

						default:
							fcsv.Write("\"???\"");
							break;
						}
						fcsv.Write(config.Delimiter);
						continue;
					}
					if (ta.Type == AgentTypes.TypeEKor) {
						aekor = (EnhancedKorAgent) ta;
						switch (fldparam[m]) {
						case 'B':
						case 'b':
							fcsv.Write("{0}", aekor.Bound);
							break;

						case 'L':
						case 'l':
							fcsv.Write("{0}", aekor.Lambda);
							break;

						case 'O':
						case 'o':
							fcsv.Write("{0}", aekor.Offered);
							break;

						case 'R':
						case 'r':
							fcsv.Write("{0}", aekor.Rate);
							break;

						default:
							fcsv.Write("\"???\"");
							break;
						}
						fcsv.Write(config.Delimiter);
						continue;
					}
					if (ta.Type == AgentTypes.TypeERpo) {
						aerpo = (EnhancedRepoAgent) ta;
						switch (fldparam[m]) {
						case 'B':
						case 'b':
							fcsv.Write("{0}", aerpo.Bound);
							break;

						case 'L':
						case 'l':
							fcsv.Write("{0}", aerpo.Lambda);
							break;

						case 'O':
						case 'o':
							fcsv.Write("{0}", aerpo.Offered);
							break;

						case 'R':
						case 'r':
							fcsv.Write("{0}", aerpo.Rate);
							break;

						default:
							fcsv.Write("\"???\"");
							break;
						}
						fcsv.Write(config.Delimiter);
						continue;
					}
					if (ta.Type == AgentTypes.TypeTerm) {
						aterm = (Term) ta;
						switch (fldparam[m]) {
						case 'B':
						case 'b':
							fcsv.Write("{0}", aterm.Bound);
							break;

						case 'L':
						case 'l':
							fcsv.Write("{0}", aterm.Lambda);
							break;

						case 'O':
						case 'o':
							fcsv.Write("{0}", aterm.Offered);
							break;

						default:
							fcsv.Write("\"???\"");
							break;
						}
						fcsv.Write(config.Delimiter);
						continue;
					}
				}
			}

			// Time field added in the last
			if (fcsv != null && regular != 0 && model != null) {
				// The cast truncates toward zero, so a Time of 150 gives 150/60.0 = 2.5 and is
				// written as 2.
				fcsv.Write("{0}{1}", (int) (model.Time / 60.0), config.Delimiter);
			}

			// New line, if necessary
			if (fcsv != null) {
				// The line is ended on every call, even if no field was written.
				fcsv.WriteLine();
				fcsv.Flush();
			}

			// Sum values in log, omit if mini
			if (flog != null) {
				// Gene entries show Transcribed (or P and N) over Initiated; the other types show
				// Bound over Offered, and Repr adds its two termination counts.
				for (n = 0; n < num; n++) {
					ta = task.getAgent(n);

					if (ta.Type == AgentTypes.TypeGene) {
						tg = (Gene) ta;
						if (tg.Enabled) {
							if (jointactive)
								flog.Write("Gene {0}: {1} / {2}  ", tg.Name, tg.Transcribed, tg.Initiated);
							else
								flog.Write("Gene {0}: P={1} N={2} / {3}  ", tg.Name, tg.TransP, tg.TransN, tg.Initiated);
						}
						continue;
					}
					if (ta.Type == AgentTypes.TypePEP) {
						apep = (PepAgent) ta;
						if (apep.Enabled)
							flog.Write("PEP {0}: {1} / {2}  ", apep.Name, apep.Bound, apep.Offered);
						continue;
					}
					if (ta.Type == AgentTypes.TypeNEP) {
						anep = (NepAgent) ta;
						if (anep.Enabled)
							flog.Write("NEP {0}: {1} / {2}  ", anep.Name, anep.Bound, anep.Offered);
						continue;
					}
					if (ta.Type == AgentTypes.TypeRepr) {
						arepr = (Repr) ta;
						if (arepr.Enabled)
							flog.Write("Repr {0}: {1} / {2} m{3}/c{4}  ", arepr.Name, arepr.Bound, arepr.Offered, arepr.Mterminated, arepr.Cterminated);
						continue;
					}
					if (ta.Type == AgentTypes.TypeEKor) {
						aekor = (EnhancedKorAgent) ta;
						if (aekor.Enabled)
							flog.Write("EKor {0}: {1} / {2}  ", aekor.Name, aekor.Bound, aekor.Offered);
						continue;
					}
					if (ta.Type == AgentTypes.TypeERpo) {
						aerpo = (EnhancedRepoAgent) ta;
						if (aerpo.Enabled)
							flog.Write("ERpo {0}: {1} / {2}  ", aerpo.Name, aerpo.Bound, aerpo.Offered);
						continue;
					}
					if (ta.Type == AgentTypes.TypeTerm) {
						aterm = (Term) ta;
						if (aterm.Enabled)
							flog.Write("Term {0}: {1} / {2}  ", aterm.Name, aterm.Bound, aterm.Offered);
						continue;
					}
				}
				flog.WriteLine();
				flog.Flush();
			}
		}

		// Output total runs and average values in complex run mode
		public static void OutputAverage() {
			// Logs the averaged totals after all runs of a job. It returns at once when MiniLog is
			// set; otherwise it needs a non-null wlog. For each enabled agent it calls Average
			// with Runs, not RunsDone, and then logs the values that call leaves. Disabled agents
			// are neither averaged nor logged, and agents of unmatched types are passed over
			// without an error.
			Agent ta;
			StreamWriter flog;
			Gene tg;
			int i, nums;
			PepAgent apep;
			NepAgent anep;
			Repr arepr;
			EnhancedKorAgent aekor;
			EnhancedRepoAgent aerpo;
			Term aterm;

			if (MiniLog) return;
			flog = wlog;
			nums = Runs;
			flog.WriteLine("Average results after {0} runs:", nums);

			int n = task.NumAgents;
			for (i = 0; i < n; i++) {
				ta = task.getAgent(i);
				if (!ta.Enabled) continue;

				if (ta.Type == AgentTypes.TypeGene) {
					tg = (Gene) ta;
					// Average changes the agent's values before they are printed, so a later call
					// would work on the already averaged numbers.
					tg.Average(nums);
					if (jointactive)
						flog.Write("Gene {0}: {1} / {2}  ", tg.Name, tg.Transcribed, tg.Initiated);
					else
						flog.Write("Gene {0}: P={1} N={2} / {3}  ", tg.Name, tg.TransP, tg.TransN, tg.Initiated);
					continue;
				}
				if (ta.Type == AgentTypes.TypePEP) {
					apep = (PepAgent) ta;
					apep.Average(nums);
					flog.Write("PEP {0}: {1} / {2}  ", apep.Name, apep.Bound, apep.Offered);
					continue;
				}
				if (ta.Type == AgentTypes.TypeNEP) {
					anep = (NepAgent) ta;
					anep.Average(nums);
					flog.Write("NEP {0}: {1} / {2}  ", anep.Name, anep.Bound, anep.Offered);
					continue;
				}
				if (ta.Type == AgentTypes.TypeRepr) {
					arepr = (Repr) ta;
					arepr.Average(nums);
					// Unlike OutputResult, the Repr line here leaves out the termination counts.
					flog.Write("Repr {0}: {1} / {2}  ", arepr.Name, arepr.Bound, arepr.Offered);
					continue;
				}
				if (ta.Type == AgentTypes.TypeEKor) {
					aekor = (EnhancedKorAgent) ta;
					aekor.Average(nums);
					flog.Write("EKor {0}: {1} / {2}  ", aekor.Name, aekor.Bound, aekor.Offered);
					continue;
				}
				if (ta.Type == AgentTypes.TypeERpo) {
					aerpo = (EnhancedRepoAgent) ta;
					aerpo.Average(nums);
					flog.Write("ERpo {0}: {1} / {2}  ", aerpo.Name, aerpo.Bound, aerpo.Offered);
					continue;
				}
				if (ta.Type == AgentTypes.TypeTerm) {
					aterm = (Term) ta;
					aterm.Average(nums);
					flog.Write("Term {0}: {1} / {2}  ", aterm.Name, aterm.Bound, aterm.Offered);
					continue;
				}
			}

			flog.WriteLine();
			flog.Flush();
		}
	}
}
