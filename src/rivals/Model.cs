using System;
using System.Collections.Generic;

namespace rivals
{
	/// <summary>
	/// The state of one run, built from Global.task and Global.config: the site objects that fire
	/// as Poisson processes, the moving polymerases (Holo, Kor, Rpo), the bound repressors and the
	/// dynamic parameter steps. Step handles the earliest event.
	/// </summary>
	public class Model: IDisposable
	{
		public double Time;
		public int Iteration;
		public bool GeneWrapM;
		public bool GeneWrapC;
		public bool HasTerm;
		public Random Random;

		private int circle;
		private int length;
		private List<Agent> events = new List<Agent>();
		private List<Agent> moving = new List<Agent>();
		private List<Repr> boundRepr = new List<Repr>();

		public Model(int seed)
		{
			Random = new Random(seed);
			circle = Global.task.Circular;
			length = Global.task.Sequence == null ? 0 : Global.task.Sequence.Length;
			for (int i = 0; i < Global.task.NumAgents; i++)
			{
				Agent agent = Global.task.getAgent(i);
				if (!agent.Enabled)
					continue;
				if (agent.Type == AgentTypes.TypeGene)
				{
					if (agent.Begin > agent.End && agent.Strand)
						GeneWrapM = true;
					else if (agent.Begin > agent.End)
						GeneWrapC = true;
					continue;
				}
				if (agent.Type == AgentTypes.TypeTerm)
					HasTerm = true;
				agent.TouchTime = 0.0;
				agent.Touch(Random);
				events.Add(agent);
			}
			foreach (Dynparam dyn in Global.DynamicParams)
			{
				if (dyn == null || dyn.agent == null)
					continue;
				for (int step = 0; step < dyn.modtime.Length; step++)
				{
					if (dyn.modtime[step] < 0)
						continue;
					Dynam dynam = new Dynam(dyn, step);
					dynam.Touch();
					events.Add(dynam);
				}
			}
		}

		/// <summary>
		/// Handles the earliest event not later than until and returns its agent, or returns null
		/// with Time set to until when no event is left before it.
		/// </summary>
		public Agent Step(double until)
		{
			Agent next = null;
			foreach (Agent agent in events)
				if (next == null || next.op_LessThan(agent))
					next = agent;
			if (next == null || next.TouchTime > until)
			{
				Time = until;
				return null;
			}
			Time = next.TouchTime;
			Iteration++;
			switch (next.Type)
			{
			case AgentTypes.TypePEP:
				PepAgent pep = (PepAgent)next;
				Start(pep, pep.Offer, pep.Bind, () => new Holo(pep, circle), LogIter.PEPOffered, LogIter.PEPBound);
				break;
			case AgentTypes.TypeNEP:
				NepAgent nep = (NepAgent)next;
				Start(nep, nep.Offer, nep.Bind, () => new PolymeraseAgent(nep, circle), LogIter.NEPOffered, LogIter.NEPBound);
				break;
			case AgentTypes.TypeERpo:
				EnhancedRepoAgent erpo = (EnhancedRepoAgent)next;
				Start(erpo, erpo.Offer, erpo.Bind, () => new PolymeraseAgent(erpo, circle), LogIter.ERpoOffered, LogIter.ERpoBound);
				break;
			case AgentTypes.TypeEKor:
				EnhancedKorAgent ekor = (EnhancedKorAgent)next;
				Start(ekor, ekor.Offer, ekor.Bind, () => new KorAgent(ekor, circle), LogIter.EKorOffered, LogIter.EKorBound);
				break;
			case AgentTypes.TypeRepr:
				Repr repr = (Repr)next;
				repr.Offer();
				Log(LogIter.ReprOffered, repr, "offered");
				if (!boundRepr.Contains(repr) && Free(repr))
				{
					repr.Bind();
					boundRepr.Add(repr);
					Log(LogIter.ReprBound, repr, "bound");
				}
				break;
			case AgentTypes.TypeTerm:
				Term term = (Term)next;
				term.Offer();
				if (!term.Active)
				{
					term.Active = true;
					term.Bind();
					Log(0, term, "activated");
				}
				break;
			case AgentTypes.TypeDynam:
				((Dynam)next).Set();
				events.Remove(next);
				Log(0, next, "parameter set");
				return next;
			default:
				Move(next);
				return next;
			}
			next.Touch(Random);
			return next;
		}

		/// <summary>
		/// A site is offered; when its span is free it binds and starts a moving agent, made
		/// after Bind (its name uses the Bound count) and before the site's own Touch.
		/// </summary>
		private void Start(Agent site, Action offer, Action bind, Func<Agent> make, int offered, int bound)
		{
			offer();
			Log(offered, site, "offered");
			if (Free(site))
			{
				bind();
				AddMoving(make());
				Log(bound, site, "bound");
			}
		}

		private void AddMoving(Agent agent)
		{
			moving.Add(agent);
			events.Add(agent);
		}

		private void Remove(Agent agent)
		{
			moving.Remove(agent);
			events.Remove(agent);
		}

		/// <summary>
		/// True when pos lies in the span of agent; a span with Begin &gt; End wraps the origin.
		/// </summary>
		private static bool Inside(int pos, Agent agent)
		{
			if (agent.Begin <= agent.End)
				return pos >= agent.Begin && pos <= agent.End;
			return pos >= agent.Begin || pos <= agent.End;
		}

		/// <summary>
		/// No moving agent and no bound repressor covers the span of site.
		/// </summary>
		private bool Free(Agent site)
		{
			// Two spans overlap when one holds the other's Begin
			Predicate<Agent> covers = agent => Inside(agent.Begin, site) || Inside(site.Begin, agent);
			return !moving.Exists(covers) && !boundRepr.Exists(covers);
		}

		/// <summary>
		/// One event of a Holo (Rule 0), Kor (Rule 1) or Rpo (Rule 2).
		/// </summary>
		private void Move(Agent agent)
		{
			Holo holo = agent as Holo;
			if (holo != null)
			{
				if (holo.Countback == 0)
					holo.SetCount(Random);
				if (holo.Shift >= holo.AbortRange)
				{
					holo.Countback--;
					if (holo.Countback > 0)
					{
						holo.ResetKor(circle);
						Log(0, holo, "abortive initiation");
						holo.Touch();
					}
					else
					{
						Remove(holo);
						KorAgent kor = new KorAgent(holo, circle);
						AddMoving(kor);
						Log(0, kor, "promoter escaped");
					}
					return;
				}
			}
			int next = agent.Strand ? agent.End + 1 : agent.Begin - 1;
			if (circle != 0)
				next = (next + circle) % circle;
			else if (next < 0 || next >= length)
			{
				Remove(agent);
				Log(0, agent, "left the sequence");
				return;
			}
			int a = agent.Rule;
			bool stall = false, destroy = false;
			foreach (Agent other in moving.ToArray())
			{
				if (other == agent || !Inside(next, other))
					continue;
				int p = other.Rule;
				bool passive;
				if (other.Strand == agent.Strand)
				{
					stall |= Global.config.get_SAP(a, p);
					destroy |= Global.config.get_DAP(a, p);
					passive = Global.config.get_DPP(a, p);
				}
				else
				{
					stall |= Global.config.get_SAC(a, p);
					destroy |= Global.config.get_DAC(a, p);
					passive = Global.config.get_DPC(a, p);
				}
				Log(LogIter.Collision, agent, "collision with " + other.Name);
				if (passive)
				{
					other.Killed = true;
					Remove(other);
				}
			}
			foreach (Repr repr in boundRepr.ToArray())
			{
				if (!Inside(next, repr) || repr.Pass(Random, agent.Strand))
					continue;
				stall |= Global.config.get_SAR(a);
				destroy |= Global.config.get_DAR(a);
				Log(LogIter.Collision, agent, "collision with repressor " + repr.Name);
				if (Global.config.get_DPR(a))
				{
					boundRepr.Remove(repr);
					if (agent.Strand)
						repr.Mterminated++;
					else
						repr.Cterminated++;
				}
			}
			Term term = (Term)Module1.CheckTerm(agent, circle);
			if (term != null)
			{
				stall |= Global.config.get_SAT(a);
				destroy |= Global.config.get_DAT(a);
				Log(LogIter.Collision, agent, "collision with terminator " + term.Name);
				if (Global.config.get_DPT(a))
					term.Active = false;
			}
			if (destroy)
			{
				agent.Killed = true;
				Remove(agent);
				return;
			}
			if (!stall)
			{
				if (holo != null)
					holo.ShiftKor(circle);
				else
				{
					if (agent.Type == AgentTypes.TypeKor)
						((KorAgent)agent).Shift(circle);
					else
						((PolymeraseAgent)agent).Shift(circle);
					string genes = Module1.CheckGene(agent, circle);
					if (Global.ingene)
						Log(LogIter.GeneInitiated, agent, "moved" + genes);
					else if (Global.outgene)
						Log(LogIter.GeneTranscribed, agent, "moved" + genes);
				}
			}
			agent.Touch();
		}

		/// <summary>
		/// One line in Global.wlog when logging is on for this event: iteration, time, agent type
		/// and name, and what happened. A bit of 0 is logged only under LogIter.All.
		/// </summary>
		private void Log(int bit, Agent agent, string what)
		{
			if (Global.wlog == null || ((Global.Logmode & bit) == 0 && (Global.Logmode & LogIter.All) == 0) || !Module1.CheckLogging())
				return;
			Global.wlog.WriteLine("{0}\t{1:F3}\t{2} {3}: {4}", Iteration, Time, Enum.GetName(typeof(AgentTypes), agent.Type).Substring(4), agent.Name, what);
		}

		public void Dispose()
		{
			events.Clear();
			moving.Clear();
			boundRepr.Clear();
		}
	}
}
