/*
 * Schedules a single parameter change on another agent. The constructor copies the target,
 * parameter and operation from a Dynparam, plus one step's time and two values, and records the
 * target's current value as preset. Touch sets the firing time, then Set writes val1 or val1 ×
 * preset + val2.
 */
using System;

namespace rivals
{
	public class Dynam: Agent
	{
		private Agent _agent;
		private Param _parnum;
		private Dynatype _operation;
		private int modtime;
		private double val1;
		private double val2;

		private double preset;
		
		public Dynam(Dynparam dyn, int step)
		{
			Type = AgentTypes.TypeDynam;
			Begin = dyn.agent.Begin;
			End = dyn.agent.End;
			agent = dyn.agent;
			parnum = dyn.parnum;
			operation = dyn.operation;
			modtime = dyn.modtime[step];
			val1 = dyn.val1[step];
			val2 = dyn.val2[step];
			// preset is read only once, here, and Linear uses it later: val1 2, preset 0.5 and
			// val2 0.1 give 1.1.
			preset = agent.GetValue(parnum);
		}

		public Dynam()
		{
			Type = AgentTypes.TypeDynam;
			agent = null;
			parnum = Param.None;
			operation = Dynatype.Nop;
			modtime = -1;
			val1 = 0.0;
			val2 = 0.0;
			preset = -1.0;
		}


		public override void Touch()
		{
			TouchTime = modtime;
		}

		public void Set()
		{
			if (operation == Dynatype.Set)
			{
				agent.Modify(parnum, val1);
			}
			else if (operation == Dynatype.Linear)
			{
				agent.Modify(parnum, val1 * preset + val2);
			}
		}

		public Agent agent
		{
			get
			{
				return _agent;
			}
			set
			{
				_agent = value;
			}
		}

		public Param parnum
		{
			get
			{
				return _parnum;
			}
			set
			{
				_parnum = value;
			}
		}
		
		public Dynatype operation
		{
			get
			{
				return _operation;
			}
			set
			{
				_operation = value;
			}
		}
	}
}
