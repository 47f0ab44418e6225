/*
 * Tracks a term agent fired at random with rate Lambda, counting offers and bindings per run.
 * Reset folds each run's counts into running totals, and Average turns the totals into per-run
 * means. Store snapshots the parameters that GetValue and Restore later read.
 */
using System;

namespace rivals
{
	public class Term : Agent
	{
		private double lambda;
		private int offered;
		private int bound;
		private long avgOffered;
		private long avgBound;
		private bool active;
		private bool senseKor;
		private bool senseRpo;
		/// <summary>
		/// Snapshot fields written by Store; GetValue reads these, not the live values.
		/// </summary>
		private double _Lambda;
		private bool _SenseKor;
		private bool _SenseRpo;
		private int _Offered;
		private int _Bound;

		public Term()
		{
			Type = AgentTypes.TypeTerm;
			AvgOffered = 0L;
			AvgBound = 0L;
			// The counts are still zero here, so Reset adds nothing to the totals and only clears
			// the time and Active.
			Reset();
			Lambda = 0.0;
			SenseKor = true;
			SenseRpo = true;
		}

		public double Lambda
		{
			get
			{
				return lambda;
			}
			set
			{
				lambda = value;
			}
		}
		
		public int Offered
		{
			get
			{
				return offered;
			}
			set
			{
				offered = value;
			}
		}
		
		public int Bound
		{
			get
			{
				return bound;
			}
			set
			{
				bound = value;
			}
		}

		public long AvgOffered
		{
			get
			{
				return avgOffered;
			}
			set
			{
				avgOffered = value;
			}
		}

		public long AvgBound
		{
			get
			{
				return avgBound;
			}
			set
			{
				avgBound = value;
			}
		}

		public bool Active
		{
            get
            {
                return active;
            }
            set
            {
                active = value;
            }
		}

		public bool SenseKor
		{
			get
			{
				return senseKor;
			}
			set
			{
				senseKor = value;
			}
		}

		public bool SenseRpo
		{
			get
			{
				return senseRpo;
			}
			set
			{
				senseRpo = value;
			}
		}

		
		public override void Reset(Agent agent, int circle)
		{
		}

		
		public override void Reset()
		{
			// Totals accumulate before the counts are zeroed, so each call adds the run just
			// ended.
			AvgOffered += Offered;
			AvgBound += Bound;
			Offered = 0;
			Bound = 0;
			TouchTime = 0.0;
			Active = false;
		}

		public override void Average(int runs)
		{
			AvgOffered += Offered;
			AvgBound += Bound;
			// The last run's counts are added first, then integer division applies: totals of 10
			// over 3 runs give 3. The totals are cleared afterwards.
			Offered = (int)(AvgOffered / runs);
			Bound = (int)(AvgBound / runs);
			AvgOffered = 0;
			AvgBound = 0;
		}
		
		public override void AvgReset()
		{
			AvgOffered = 0;
			AvgBound = 0;
		}

        
		public override void Touch(Random random)
		{
            // A Lambda under 1e-8 counts as zero and pushes the next event to 1e9.
            if (Lambda < 1.0E-08)
            {
                TouchTime = 1.0E+09;
            }
            else
            {
                // -ln(U)/Lambda is an exponential waiting time with mean 1/Lambda; Lambda 2 and U
                // 0.5 add about 0.347.
                TouchTime += -Math.Log(random.NextDouble()) / Lambda;
            }
		}

		public void Offer()
		{
            Offered++;
		}

		public void Bind()
		{
			Bound++;
		}

		
		public override void StartupClear()
		{
			Offered = 0;
			Bound = 0;
		}
		
		public override void Modify(Param parnum, double value)
		{
			switch (parnum)
			{
			case Param.Lambda:
				Lambda = value;
				break;

			case Param.Offered:
				// Counts truncate toward zero, so 2.7 becomes 2; the flags below turn any non-zero
				// value into true.
				Offered = (int)value;
				break;

			case Param.Bound:
				Bound = (int)value;
				break;
			
			case Param.SenseKor:
				SenseKor = value != 0.0;
				break;
			
			case Param.SenseRpo:
				SenseRpo = value != 0.0;
				break;
			
			default:
				break;
			}
		}
        
		public override double GetValue(Param parnum)
		{
			double num;
			switch (parnum)
			{
			case Param.Lambda:
				num = _Lambda;
				break;
			
			case Param.Offered:
				num = _Offered;
				break;
			
			case Param.Bound:
				num = _Bound;
				break;
			
			case Param.SenseKor:
				// True reads back as -1.0, which Modify still treats as true; unknown parameters
				// give -1.0.
				num = _SenseKor ? -1.0 : 0.0;
				break;
			
			case Param.SenseRpo:
				num = _SenseRpo ? -1.0 : 0.0;
				break;

			default:
				num = -1.0;
				break;
			}
			return num;
		}
        
		public override void Store()
		{
			_Lambda = Lambda;
			_SenseKor = SenseKor;
			_SenseRpo = SenseRpo;
			_Offered = Offered;
			_Bound = Bound;
		}
        
		public override void Restore()
		{
			Lambda = _Lambda;
			SenseKor = _SenseKor;
			SenseRpo = _SenseRpo;
			Offered = _Offered;
			Bound = _Bound;
		}
	}
}
