/*
 * Builds and updates the per-agent display panels inside the main form's task panel.
 * InitializePanel fills one panel for an agent with a name label, a symbol area that carries a
 * tooltip, and up to four stacked value labels, then adds the panel to panelTask. RefreshTask
 * later walks the task's displayed agents, and RefreshPanel rewrites only the value label text. It
 * finds each panel by the agent's PanelIndex and each label by the name given at creation.
 * Form1_ResizeEnd keeps panelTask filling the area under the toolbar, and panelSymbol_Paint draws
 * each displayed agent's symbol shifted by the scroll position. Global.task and the
 * Global.normalview, Global.joint and Global.locations flags are shared by these methods.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace rivals {
	public partial class Form1 : System.Windows.Forms.Form
	{
	/// <summary>
	/// Refreshes the whole task display by updating the value labels of every agent whose Display
	/// flag is set. A Win32Exception is counted and written to the log instead of being thrown, so
	/// a failed refresh leaves the form running with stale labels; any other exception type still
	/// propagates to the caller.
	/// </summary>
	private void RefreshTask()
			 {
				 Agent agent;
				 int agentnum;

				 agent = null;
				 Exception baseException;

				 try{
					// Nothing is refreshed while the panel is collapsed to zero size or there is
					// no task or agent to show; RefreshPanel repeats the size check for direct
					// callers.
					if( panelTask.Width == 0 || panelTask.Height == 0 || Global.task == null || Global.task.NumAgents == 0 ){
						return;
					}

					SwitchMenuByTask();
					TaskInTitleBar();

					agentnum = Global.task.NumAgents;
					// Agents with Display cleared are skipped here; RefreshPanel also returns
					// early for them.
					for(int i=0; i < agentnum; i++){
						agent = Global.task.getAgent(i);
						if(agent.Display){
							RefreshPanel(agent);
						}
					}

				 }catch (Win32Exception w32exception){
					// The counter grows on every caught Win32Exception even when no log writer is
					// open, so each logged entry's number counts all failures so far, not just the
					// logged ones.
					Global.W32excount++;
					if(Global.wlog != null){
					 Global.wlog.WriteLine("Win32Exception #{0} raised in RefreshTask()",Global.W32excount);
					 Global.wlog.WriteLine(w32exception.Message);
					 Global.wlog.WriteLine("ErrorCode: {0}", w32exception.ErrorCode);
					 Global.wlog.WriteLine("NativeErrorCode: {0}", w32exception.NativeErrorCode);
					 Global.wlog.WriteLine(w32exception.StackTrace);
 					 Global.wlog.WriteLine(w32exception.Source);
			 		 // The innermost exception's message is logged too, because the outer message
			 		 // may only describe the failing wrapper call.
			 		 baseException = w32exception.GetBaseException();
					 if(baseException != null){
					  Global.wlog.WriteLine(baseException.Message);
					 }
					 Global.wlog.Flush();
					}
				 }

			 }
	private void Form1_ResizeEnd(object sender, System.EventArgs e)
			 {
				 System.Drawing.Size s;
				 int taskwidth,taskheight;

				 // The task panel fills the client area below the toolbar, which sits under the
				 // menu. Example: client 800x600 with the toolbar ending at 49 gives a panel at
				 // top 49 sized 800x551.
				 s = ClientSize;
				 taskwidth = s.Width;
				 taskheight = s.Height - toolStrip.Bottom;

				 panelTask.Left = 0;
				 panelTask.Top  = toolStrip.Bottom;
				 s = new System.Drawing.Size(taskwidth,taskheight);

				 panelTask.Size = s;
				 RedrawTask();
			 }
	/// <summary>
	/// Creates the child controls of one agent panel and adds the finished panel to panelTask.
	/// RefreshPanel later looks these controls up by the names "label1Value", "label2Value" and
	/// "panelSymbol" given here, so renaming any of them breaks refreshing. It also indexes
	/// panelTask.Controls by agent.PanelIndex, so the order in which panels are added here must
	/// agree with those indexes.
	/// </summary>
	private void InitializePanel(Panel panel, Agent agent)
			 {
				Label label1, label2, label2value, label1value, label0;
				Gene gene;
				EnhancedRepoAgent erpo;
				EnhancedKorAgent ekor;
				NepAgent nep;
				PepAgent pep;
				Term term;
				Panel panelsymbol;
				string tip;

				Exception baseException;
				int drawat,len;

				gene = null;
				label0 = null;
				panelsymbol = null;
				label1 = null;
				label1value = null;
				label2 = null;
				label2value = null;
				erpo = null;
				ekor = null;
				nep = null;
				pep = null;
				term = null;
				tip = null;
				baseException = null;

				try{
					label0 = new Label();
					label0.Location = new System.Drawing.Point(0,0);
					label0.Name = "label0Name";
					label0.Size = new System.Drawing.Size(80, 16);
					// drawat is the running top edge for the next control, stacked downward in
					// 80-pixel-wide rows.
					drawat = 16;
					label0.Text = agent.Name;
					label0.TextAlign = System.Drawing.ContentAlignment.TopCenter;
					panel.Controls.Add(label0);

					panelsymbol = new Panel();
					panelsymbol.Location = new System.Drawing.Point(0,drawat);
					panelsymbol.Name = "panelSymbol";
					panelsymbol.Size = new System.Drawing.Size(80, 28);
					drawat += 28;
					panelsymbol.BackColor = System.Drawing.Color.Transparent;
					panel.Controls.Add(panelsymbol);

					
					label1 = new Label();
					label1value = new Label();
					label2 = new Label();
					// label1, label1value and label2 are always created so the per-type code below
					// can reference them. They are only added to the panel in normal view, and
					// their text is only set in that view.
					if(Global.normalview){
						label1.Location = new System.Drawing.Point(0,drawat);
						label1.Name = "label1Name";
						label1.Size = new System.Drawing.Size(80, 13);
						drawat += 13;
						label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
						panel.Controls.Add(label1);

						label1value.Location = new System.Drawing.Point(0,drawat);
						label1value.Name = "label1Value";
						label1value.Size = new System.Drawing.Size(80, 13);
						drawat += 13;
						label1value.TextAlign = System.Drawing.ContentAlignment.TopCenter;
						panel.Controls.Add(label1value);

						label2.Location = new System.Drawing.Point(0,drawat);
						label2.Name = "label2Name";
						label2.Size = new System.Drawing.Size(80, 13);
						drawat += 13;
						label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
						panel.Controls.Add(label2);
					}

					// label2value is always shown. In normal view it starts at 16+28+13+13+13 =
					// 83; otherwise it sits directly under the symbol area at 44.
					label2value = new Label();
					label2value.Location = new System.Drawing.Point(0,drawat);
					label2value.Name = "label2Value";
					label2value.Size = new System.Drawing.Size(80, 13);
					label2value.TextAlign = System.Drawing.ContentAlignment.TopCenter;
					panel.Controls.Add(label2value);

					// Each agent type gets its own title font, tooltip and label text. A type not
					// listed here, such as TypeHolo, TypeKor or TypeRpo, keeps empty labels and a
					// tooltip built only from the comment appended below.
					if(agent.Type == AgentTypes.TypeGene){
						gene = (Gene)(agent);
						label0.Font =
					 		(new System.Drawing.Font("Arial", 9.75F,
							 (System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic),
							 System.Drawing.GraphicsUnit.Point,
							  ((byte)(0))));

						// Positions are stored 0-based and shown 1-based, so Begin 0 and End 99
						// appear as 1..100. Agents with Strand false are shown with a "complement
						// " prefix.
						tip = String.Format("Gene {0}: {1}{2}..{3}",
							agent.Name,(agent.Strand ? "" : "complement "),
							agent.Begin+1,agent.End+1);
						// With Global.locations set, the labels show the sequence range, length
						// and comment; otherwise they show the running counts that RefreshPanel
						// later keeps current.
						if(!Global.locations){
							if(Global.normalview){
								label1.Text = "Initiated:";
								// Global.joint chooses between one combined count and separate p
								// and n counts, such as "p3,n5".
								if(Global.joint){
									label1value.Text = String.Format("{0}",gene.Initiated);
								}else{
									label1value.Text = String.Format("p{0},n{1}",gene.InitP,gene.InitN);
								}
								label2.Text = "Transcribed:";
							}
							if(Global.joint){
								label2value.Text = String.Format("{0}",gene.Transcribed);
							}else{
								label2value.Text = String.Format("p{0},n{1}",gene.TransP,gene.TransN);
							}
						}else{
							if(Global.normalview){
								label1.Text = gene.Comment;
								label1value.Text = "";
								// A negative length means the range wraps past the end of a
								// circular sequence, so the circular length is added back. For
								// example, with Circular 1000, Begin 990 and End 9: 9-990+1 =
								// -980, and -980+1000 = 20, which is the ten positions 990..999
								// plus the ten positions 0..9.
								len = gene.End - gene.Begin + 1;
								if(len < 0 && Global.task != null){
									len += Global.task.Circular;
								}
								label2.Text = String.Format("Len={0}",len);
							}
							label2value.Text = String.Format("{0}..{1}",gene.Begin+1,gene.End+1);
						}
					}else if(agent.Type == AgentTypes.TypePEP){
						pep = (PepAgent)(agent);
						label0.Font =
					 		(new System.Drawing.Font("Arial", 9.75F,
							 (System.Drawing.FontStyle.Bold ),
							 System.Drawing.GraphicsUnit.Point,
							  ((byte)(0))));

						// Tcenter is shown 1-based as the start, ahead of the bracketed 1-based
						// range; Lambda is printed with four decimals as the intensity.
						tip = String.Format("PEP {0}: {1}Start {2} [{3},{4}]\nIntensity: {5:F4}",
							pep.Name,(pep.Strand ? "" : "complement "),
							pep.Tcenter+1,
							pep.Begin+1,pep.End+1,
							pep.Lambda);
						if(!Global.locations){
							if(Global.normalview){
								label1.Text = "Offered:";
								label1value.Text = String.Format("{0}",pep.Offered);
								label2.Text = "Bound:";
							}
							label2value.Text = String.Format("{0}",pep.Bound);
						}else{
							if(Global.normalview){
								label1.Text = pep.Comment;
								// In location mode, the start position takes the slot that
								// normally holds the offered count, while the wrap-around length
								// rule is the same as for genes.
								label1value.Text = String.Format("Start={0}",pep.Tcenter+1);
								len = pep.End - pep.Begin + 1;
								if(len < 0 && Global.task != null){
									len += Global.task.Circular;
								}
								label2.Text = String.Format("Len={0}",len);
							}
							label2value.Text = String.Format("{0}..{1}",pep.Begin+1,pep.End+1);
						}
					}else if(agent.Type == AgentTypes.TypeNEP){
						nep = (NepAgent)(agent);
						label0.Font =
					 		(new System.Drawing.Font("Arial", 9.75F,
							 (System.Drawing.FontStyle.Bold ),
							 System.Drawing.GraphicsUnit.Point,
							  ((byte)(0))));

						tip = String.Format("NEP {0}: {1}Start {2} [{3},{4}]\nIntensity: {5:F4}",
							nep.Name,(nep.Strand ? "" : "complement "),
							nep.Tcenter+1,
							nep.Begin+1,nep.End+1,
							nep.Lambda);
						if(!Global.locations){
							if(Global.normalview){
								label1.Text = "Offered:";
								label1value.Text = String.Format("{0}",nep.Offered);
								label2.Text = "Bound:";
							}
							label2value.Text = String.Format("{0}",nep.Bound);
						}else{
							if(Global.normalview){
								label1.Text = nep.Comment;
								label1value.Text = String.Format("Start={0}",nep.Tcenter+1);
								len = nep.End - nep.Begin + 1;
								if(len < 0 && Global.task != null){
									len += Global.task.Circular;
								}
								label2.Text = String.Format("Len={0}",len);
							}
							label2value.Text = String.Format("{0}..{1}",nep.Begin+1,nep.End+1);
						}
					}else if(agent.Type == AgentTypes.TypeRepr){
						Repr repr;
						repr = (Repr)(agent);
						label0.Font =
					 		(new System.Drawing.Font("Arial", 9.75F,
							 (System.Drawing.FontStyle.Bold ),
							 System.Drawing.GraphicsUnit.Point,
							  ((byte)(0))));

						// Repr has no strand prefix and no start; its tooltip adds Qm and Qc to
						// three decimals, joined by "|".
						tip = String.Format("Repr {0}: [{1},{2}]\nIntensity: {3:F4} Pass: {4:F3}|{5:F3}",
							repr.Name,
							repr.Begin+1,repr.End+1,
							repr.Lambda,repr.Qm,repr.Qc);
						if(!Global.locations){
							if(Global.normalview){
								label1.Text = "Bound/Offered:";
								label1value.Text = String.Format("{0}/{1}",repr.Bound,repr.Offered);
								label2.Text = "Terminate_m/c:";
							}
							// Both termination counts share the single always-visible label,
							// written in the form "m/c".
							label2value.Text = String.Format("{0}/{1}",repr.Mterminated,repr.Cterminated);
						}else{
							if(Global.normalview){
								label1.Text = repr.Comment;
								label1value.Text = "";
								len = repr.End - repr.Begin + 1;
								if(len < 0 && Global.task != null){
									len += Global.task.Circular;
								}
								label2.Text = String.Format("Len={0}",len);
							}
							label2value.Text = String.Format("{0}..{1}",repr.Begin+1,repr.End+1);
						}
					}else if(agent.Type == AgentTypes.TypeEKor){
						ekor = (EnhancedKorAgent)(agent);
						label0.Font =
					 		(new System.Drawing.Font("Arial", 9.75F,
							 (System.Drawing.FontStyle.Bold ),
							 System.Drawing.GraphicsUnit.Point,
							  ((byte)(0))));

						tip = String.Format("EKor {0}: {1}Start {2} [{3},{4}]\nIntensity: {5:F4}",
						ekor.Name,(ekor.Strand ? "" : "complement "),
							ekor.Tcenter+1,
							ekor.Begin+1,ekor.End+1,
							ekor.Lambda);
						if(!Global.locations){
							if(Global.normalview){
								label1.Text = "Offered:";
								label1value.Text = String.Format("{0}",ekor.Offered);
								label2.Text = "Bound:";
							}
							label2value.Text = String.Format("{0}",ekor.Bound);
						}else{
							if(Global.normalview){
								label1.Text = ekor.Comment;
								label1value.Text = String.Format("Start={0}",ekor.Tcenter+1);
								len = ekor.End - ekor.Begin + 1;
								if(len < 0 && Global.task != null){
									len += Global.task.Circular;
								}
								label2.Text = String.Format("Len={0}",len);
							}
							label2value.Text = String.Format("{0}..{1}",ekor.Begin+1,ekor.End+1);
						}
					}else if(agent.Type == AgentTypes.TypeERpo){
						erpo = (EnhancedRepoAgent)(agent);
						label0.Font =
					 		(new System.Drawing.Font("Arial", 9.75F,
							 (System.Drawing.FontStyle.Bold ),
							 System.Drawing.GraphicsUnit.Point,
							  ((byte)(0))));

						tip = String.Format("ERpo {0}: {1}Start {2} [{3},{4}]\nIntensity: {5:F4}",
							erpo.Name,(erpo.Strand ? "" : "complement "),
							erpo.Tcenter+1,
							erpo.Begin+1,erpo.End+1,
							erpo.Lambda);
						if(!Global.locations){
							if(Global.normalview){
								label1.Text = "Offered:";
								label1value.Text = String.Format("{0}",erpo.Offered);
								label2.Text = "Bound:";
							}
							label2value.Text = String.Format("{0}",erpo.Bound);
						}else{
							if(Global.normalview){
								label1.Text = erpo.Comment;
								label1value.Text = String.Format("Start={0}",erpo.Tcenter+1);
								len = erpo.End - erpo.Begin + 1;
								if(len < 0 && Global.task != null){
									len += Global.task.Circular;
								}
								label2.Text = String.Format("Len={0}",len);
							}
							label2value.Text = String.Format("{0}..{1}",erpo.Begin+1,erpo.End+1);
						}
					}else if(agent.Type == AgentTypes.TypeTerm){
						term = (Term)(agent);
						label0.Font =
					 		(new System.Drawing.Font("Arial", 9.75F,
							 (System.Drawing.FontStyle.Bold ),
							 System.Drawing.GraphicsUnit.Point,
							  ((byte)(0))));

						tip = String.Format("Term {0}: [{1},{2}]\nIntensity: {3:F4}",term.Name,
							term.Begin+1,term.End+1,term.Lambda);
						if(!Global.locations){
							if(Global.normalview){
								label1.Text = "Offered:";
								label1value.Text = String.Format("{0}",term.Offered);
								label2.Text = "Bound:";
							}
							label2value.Text = String.Format("{0}",term.Bound);
						}else{
							if(Global.normalview){
								label1.Text = term.Comment;
								// The text is built from the SenseKor and SenseRpo flags, giving
								// "PEP ", "NEP", both joined, or an empty string.
								label1value.Text = (term.SenseKor ? "PEP " : "") + 
								(term.SenseRpo ? "NEP" : "");
								len = term.End - term.Begin + 1;
								if(len < 0 && Global.task != null){
									len += Global.task.Circular;
								}
								label2.Text = String.Format("Len={0}",len);
							}
							label2value.Text = String.Format("{0}..{1}",term.Begin+1,term.End+1);
						}
					}

					// The agent's own comment is added as an extra tooltip line only when it is
					// non-empty.
					if(agent.Comment != null && agent.Comment.Length > 0){
						tip += "\n" + agent.Comment;
					}

					ToolTip tooltip;
					// A new ToolTip is created for each panel. It appears after half a second,
					// stays up for ten seconds, and ShowAlways lets it appear even when the form
					// is not the active window.
					tooltip = new System.Windows.Forms.ToolTip();
					tooltip.AutomaticDelay = 500;
					tooltip.AutoPopDelay = 10000;
					tooltip.InitialDelay = 500;
					tooltip.ReshowDelay = 500;
					tooltip.ShowAlways = true;
					tooltip.SetToolTip(panelsymbol,tip);
					// The panel joins panelTask only after all its children are in place, and
					// becomes the next entry in panelTask.Controls.
					panelTask.Controls.Add(panel);
				 }catch (Win32Exception w32exception){
					Global.W32excount++;
					if(Global.wlog != null){
					 Global.wlog.WriteLine("Win32Exception #{0} raised in InitializePanel()",Global.W32excount);
					 Global.wlog.WriteLine(w32exception.Message);
					 Global.wlog.WriteLine("ErrorCode: {0}", w32exception.ErrorCode);
					 Global.wlog.WriteLine("NativeErrorCode: {0}", w32exception.NativeErrorCode);
					 Global.wlog.WriteLine(w32exception.StackTrace);
 					 Global.wlog.WriteLine(w32exception.Source);
			 		 baseException = w32exception.GetBaseException();
					 if(baseException != null){
					  Global.wlog.WriteLine(baseException.Message);
					 }
					 Global.wlog.Flush();
					}
				 }
			 }
	/// <summary>
	/// Updates only the count labels of an agent panel built by InitializePanel, using the same
	/// text formats as that method's count display. Labels are found with Controls.Find on direct
	/// children by name and the first match is taken, so it depends on the names given at creation.
	/// Like RefreshTask, it logs a Win32Exception instead of throwing it.
	/// </summary>
	private void RefreshPanel(Agent agent)
			 {
				Panel panel;
				Label label1value, label2value;
				Gene gene;
				Repr repr;
				Term term;
				EnhancedKorAgent ekor;
				EnhancedRepoAgent erpo;
				NepAgent nep;
				PepAgent pep;
				Exception baseException;
				Panel panelsymbol;

				panel = null;
				gene = null;
				repr = null;
				term = null;
				erpo = null;
				ekor = null;
				nep = null;
				pep = null;
				label2value = null;
				label1value = null;
				panelsymbol = null;
				baseException = null;

				try{
				 // A zero-sized task panel or a hidden agent means there is nothing visible to
				 // update.
				 if(panelTask.Width == 0 || panelTask.Height == 0 || !agent.Display){
					return;
				 }
				 // The agent's PanelIndex is used directly as the position of its panel in
				 // panelTask.Controls.
				 panel = (Panel)(panelTask.Controls[agent.PanelIndex]);

				 switch(agent.Type){
				 case AgentTypes.TypeGene:
				 		gene = (Gene)(agent);
						if(Global.normalview){
						 // label1Value exists only in normal view, which is why each case looks it
						 // up only under the same flag.
						 label1value = (Label)(panel.Controls.Find("label1Value",false))[0];
						 if(Global.joint){
						  label1value.Text = String.Format("{0}",gene.Initiated);
						 }else{
						  label1value.Text = String.Format("p{0},n{1}",gene.InitP,gene.InitN);
						 }
						 // Refresh repaints the label at once rather than waiting for the next
						 // queued paint, so counts stay visible during long runs.
						 label1value.Refresh();
						}

						label2value = (Label)(panel.Controls.Find("label2Value",false))[0];
						if(Global.joint){
						 label2value.Text = String.Format("{0}",gene.Transcribed);
						}else{
						 label2value.Text = String.Format("p{0},n{1}",gene.TransP,gene.TransN);
						}
						label2value.Refresh();
						break;
				 case AgentTypes.TypePEP:
						pep = (PepAgent)(agent);
						if(Global.normalview){
						 label1value = (Label)(panel.Controls.Find("label1Value",false))[0];
						 label1value.Text = String.Format("{0}",pep.Offered);
						 label1value.Refresh();
						}

						label2value = (Label)(panel.Controls.Find("label2Value",false))[0];
						label2value.Text = String.Format("{0}",pep.Bound);
						label2value.Refresh();

						break;
				 case AgentTypes.TypeNEP:
				 		nep = (NepAgent)(agent);
						if(Global.normalview){
						 label1value = (Label)(panel.Controls.Find("label1Value",false))[0];
						 label1value.Text = String.Format("{0}",nep.Offered);
						 label1value.Refresh();
						}

						label2value = (Label)(panel.Controls.Find("label2Value",false))[0];
						label2value.Text = String.Format("{0}",nep.Bound);
						label2value.Refresh();

						break;
				 case AgentTypes.TypeRepr:
						repr = (Repr)(agent);
						if(Global.normalview){
						 label1value = (Label)(panel.Controls.Find("label1Value",false))[0];
						 label1value.Text = String.Format("{0}/{1}",repr.Bound,repr.Offered);
						 label1value.Refresh();
						}

						label2value = (Label)(panel.Controls.Find("label2Value",false))[0];
						label2value.Text = String.Format("{0}/{1}",repr.Mterminated,repr.Cterminated);
						label2value.Refresh();

						break;
				 case AgentTypes.TypeEKor:
				 		ekor = (EnhancedKorAgent)(agent);
						if(Global.normalview){
						 label1value = (Label)(panel.Controls.Find("label1Value",false))[0];
						 label1value.Text = String.Format("{0}",ekor.Offered);
						 label1value.Refresh();
						}

						label2value = (Label)(panel.Controls.Find("label2Value",false))[0];
						label2value.Text = String.Format("{0}",ekor.Bound);
						label2value.Refresh();

						break;
				 case AgentTypes.TypeERpo:
				 		erpo = (EnhancedRepoAgent)(agent);
						if(Global.normalview){
						 label1value = (Label)(panel.Controls.Find("label1Value",false))[0];
						 label1value.Text = String.Format("{0}",erpo.Offered);
						 label1value.Refresh();
						}

						label2value = (Label)(panel.Controls.Find("label2Value",false))[0];
						label2value.Text = String.Format("{0}",erpo.Bound);
						label2value.Refresh();

				 		break;
				 // These agent types have no count labels to update here.
				 case AgentTypes.TypeHolo:
						break;
				 case AgentTypes.TypeKor:
						break;
				 case AgentTypes.TypeRpo:
						break;
				 case AgentTypes.TypeTerm:
						term = (Term)(agent);
						if(Global.normalview){
						 label1value = (Label)(panel.Controls.Find("label1Value",false))[0];
						 label1value.Text = String.Format("{0}",term.Offered);
						 label1value.Refresh();
						}

						label2value = (Label)(panel.Controls.Find("label2Value",false))[0];
						label2value.Text = String.Format("{0}",term.Bound);
						label2value.Refresh();

						break;
				 }
 
 				 panelsymbol = (Panel)(panel.Controls.Find("panelSymbol",false))[0];
				}catch (Win32Exception w32exception){
					Global.W32excount++;
					if(Global.wlog != null){
					 Global.wlog.WriteLine("Win32Exception #{0} raised in RefreshPanel()",Global.W32excount);
					 Global.wlog.WriteLine(w32exception.Message);
					 Global.wlog.WriteLine("ErrorCode: {0}", w32exception.ErrorCode);
					 Global.wlog.WriteLine("NativeErrorCode: {0}", w32exception.NativeErrorCode);
					 Global.wlog.WriteLine(w32exception.StackTrace);
 					 Global.wlog.WriteLine(w32exception.Source);
			 		 baseException = w32exception.GetBaseException();
					 if(baseException != null){
					  Global.wlog.WriteLine(baseException.Message);
					 }
					 Global.wlog.Flush();
					}
				 }
			 }
	/// <summary>
	/// Paints the symbol of every displayed agent onto the Graphics passed with the event. Each
	/// agent's X and Y are treated as content coordinates of the task panel and shifted into view
	/// by its scroll position.
	/// </summary>
	private void panelSymbol_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
			 {
			  Agent agent;
			  int i;
			  System.Drawing.Graphics graph;

			  agent = null;
			  graph = e.Graphics;

			  // Without a loaded task there are no agents to draw.
			  if(Global.task == null) return;

			  for(i=0; i < Global.task.NumAgents; i++){
				agent = Global.task.getAgent(i);
				if(!agent.Display){
				 continue;
				}
				// The extra 16 is the height of the name label above the symbol area.
				// AutoScrollPosition is negative once scrolled, so an agent at Y 100 with the
				// panel scrolled down 40 is drawn at 100+16-40 = 76.
				DrawSymbol(graph,agent,agent.X+panelTask.AutoScrollPosition.X,agent.Y+16+panelTask.AutoScrollPosition.Y);
			  }
			 }
	}
}
