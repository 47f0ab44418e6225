/*
 * Models an agent spawned from a NEP or ERpo parent. Reset copies the parent's strand, span,
 * centre and rate and starts from the parent's TouchTime. Touch advances time by a fixed 1/Rate,
 * and Shift moves the span one position per call, wrapping on a circular sequence.
 */
using System;

namespace rivals
{
	public class PolymeraseAgent: Agent
	{
		private int _Tcenter;
		private double _Rate;
		private double inverseRate;

		public PolymeraseAgent(Agent parent, int circle)
		{
			Type = AgentTypes.TypeRpo;
			Reset(parent, circle);
		}

		public int Tcenter
		{
			get
			{
				return _Tcenter;
			}
			set
			{
				_Tcenter = value;
			}
		}

		public double Rate
		{
			get
			{
				return _Rate;
			}
			set
			{
				_Rate = value;
			}
		}

		
		public override void Reset(Agent agent, int circle)
		{
			EnhancedRepoAgent erpo;
			NepAgent nep;
			Strand = agent.Strand;
			Enabled = true;
			Display = false;
			Killed = false;
			// Any parent that is not a NEP is cast to EnhancedRepoAgent. The name joins R, the
			// parent's name and its Bound count: parent P1 with Bound 3 gives RP1#3.
			if (agent.Type == AgentTypes.TypeNEP)
			{
				nep = (NepAgent)agent;
				Name = string.Format("R{0}#{1}", nep.Name, nep.Bound);
				Begin = nep.Begin;
				End = nep.End;
				Tcenter = nep.Tcenter;
				Rate = nep.Rate;
				// Rate 4 gives inverseRate 0.25, so each Touch adds 0.25.
				inverseRate = 1.0 / Rate;
			}
			else
			{
				erpo = (EnhancedRepoAgent)agent;
				Name = string.Format("R{0}#{1}", erpo.Name, erpo.Bound);
				Begin = erpo.Begin;
				End = erpo.End;
				Tcenter = erpo.Tcenter;
				Rate = erpo.Rate;
				inverseRate = 1.0 / Rate;
			}
			Rule = 2;
			TouchTime = agent.TouchTime;
		}

		
		public override void Reset()
		{
		}

		public override void StartupClear()
		{
		}

		public override void Touch()
		{
			TouchTime += inverseRate;
		}

		public void Shift(int circle)
		{
			int offset;
            if (Strand)
            {
                offset = 1;
            }
            else
            {
                offset = -1;
            }
            Begin += offset;
			End += offset;
			Tcenter += offset;
			// A circle of 0 means no wrapping; otherwise a forward step from circle - 1 lands on
			// 0, and a reverse step from 0 lands on circle - 1.
			if (circle != 0)
			{
				if (Begin >= circle)
				{
					Begin = 0;
				}
				else if (Begin < 0)
				{
					Begin = circle - 1;
				}
				if (End >= circle)
				{
					End = 0;
				}
				else if (End < 0)
				{
					End = circle - 1;
				}
				if (Tcenter >= circle)
				{
					Tcenter = 0;
				}
				else if (Tcenter < 0)
				{
					Tcenter = circle - 1;
				}
			}
		}

	}
}
