/*
 * Holds the sequence's agents in a growable array kept in LeftToRightClass order, with names kept
 * unique on add. Adding or replacing re-sorts the array and recomputes Begin and End from the
 * first and last agents; removing closes the gap without re-sorting. Lookups scan linearly by
 * reference or by name, and bad input shows a message box and returns false.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Runtime;

namespace rivals
{
	public class Task: IDisposable
	{
		private string source;
		private string sequence;
		private int circular;
		private int _NumAgents;
		private int _Begin;
		private int _End;
		/// <summary>
		/// Only the first NumAgents slots are live; capacity grows in steps of 32.
		/// </summary>
		private Agent[] Agents;

		public Task()
		{
			Agents = new Agent[32];
			Sequence = "";
			NumAgents = 0;
			Begin = 0;
			End = 0;
			Circular = 0;
		}

		private void ReleaseAgents()
		{
			if (Agents != null)
			{
				Agents = null;
			}
		}

		public string Source
		{
			get
			{
				return source;
			}
			set
			{
				source = value;
			}
		}

		public string Sequence
		{
			get
			{
				return sequence;
			}
			set
			{
				sequence = value;
			}
		}

		public int NumAgents
		{
			get
			{
				return _NumAgents;
			}
			private set
			{
				_NumAgents = value;
			}
		}

		public int Begin
		{
			get
			{
				return _Begin;
			}
			private set
			{
				_Begin = value;
			}
		}

		public int End
		{
			get
			{
				return _End;
			}
			private set
			{
				_End = value;
			}
		}

		public int Circular
		{
			get
			{
				return circular;
			}
			set
			{
				circular = value;
			}
		}

		/// <summary>
		/// An out-of-range index yields null rather than an exception.
		/// </summary>
		public Agent getAgent(int i)
		{
			if (i < 0 || i >= NumAgents)
			{
				return null;
			}
			return Agents[i];
		}

		
		/// <summary>
		/// Matches by reference, not by name; returns -1 when the agent is absent.
		/// </summary>
		public int getIndex(Agent agent)
		{
			int i = 0;
			while (i < NumAgents)
			{
				if (Agents[i] == agent)
				{
					break;
				}
				i++;
			}
			if (i >= NumAgents)
			{
				return -1;
			}
			return i;
		}

		/// <summary>
		/// Replaces slot i without the empty-name and duplicate-name checks that addAgent makes; an
		/// unknown type leaves the array untouched.
		/// </summary>
		public bool setAgent(Agent agent, int i)
		{
			PepAgent pep;
			NepAgent nep;
			Repr repr;
			EnhancedKorAgent ekor;
			EnhancedRepoAgent erpo;
			Term term;
			IComparer comparer;
			if (i < 0 || i >= NumAgents)
			{
				return false;
			}
			if (agent.Type == AgentTypes.TypeGene)
			{
				Gene gene = (Gene)agent;
				Agents[i] = gene;
			}
			else if (agent.Type == AgentTypes.TypePEP)
			{
				pep = (PepAgent)agent;
				Agents[i] = pep;
			}
			else if (agent.Type == AgentTypes.TypeNEP)
			{
				nep = (NepAgent)agent;
				Agents[i] = nep;
			}
			else if (agent.Type == AgentTypes.TypeRepr)
			{
				repr = (Repr)agent;
				Agents[i] = repr;
			}
			else if (agent.Type == AgentTypes.TypeEKor)
			{
				ekor = (EnhancedKorAgent)agent;
				Agents[i] = ekor;
			}
			else if (agent.Type == AgentTypes.TypeERpo)
			{
				erpo = (EnhancedRepoAgent)agent;
				Agents[i] = erpo;
			}
			else
			{
				if (agent.Type != AgentTypes.TypeTerm)
				{
					MessageBox.Show("Invalid object type.");
					return false;
				}
				term = (Term)agent;
				Agents[i] = term;
			}
			// The replacement can move within the order, so afterwards index i may hold a
			// different agent.
			comparer = new LeftToRightClass();
			Array.Sort(Agents, 0, NumAgents, comparer);
			// Begin is the first sorted agent's Begin and End is the last one's End, which need
			// not be the largest End.
			Begin = Agents[0].Begin;
			End = Agents[NumAgents - 1].End;
			return true;
		}

		public bool addAgent(Agent agent)
		{
			PepAgent pep = null;
			NepAgent nep = null;
			Repr repr = null;
			EnhancedKorAgent ekor = null;
			EnhancedRepoAgent erpo = null;
			Term term = null;
			IComparer comparer;
			if (agent.Name.Length == 0)
			{
				MessageBox.Show("Cannot add an object with empty name.");
				return false;
			}
			// The duplicate test uses String.Compare with its default culture-sensitive,
			// case-sensitive rules.
			for (int i = 0; i < NumAgents; i++)
			{
				if (String.Compare(Agents[i].Name, agent.Name) == 0)
				{
					MessageBox.Show("Cannot add an object with same name.");
					return false;
				}
			}
			// A full array grows by 32 slots, for example from 32 to 64.
			if (Agents.Length <= NumAgents)
			{
				Array.Resize<Agent>(ref Agents, Agents.Length + 32);
			}
			if (agent.Type == AgentTypes.TypeGene)
			{
				Gene gene = (Gene)agent;
				Agents[NumAgents] = gene;
			}
			else if (agent.Type == AgentTypes.TypePEP)
			{
				pep = (PepAgent)agent;
				Agents[NumAgents] = pep;
			}
			else if (agent.Type == AgentTypes.TypeNEP)
			{
				nep = (NepAgent)agent;
				Agents[NumAgents] = nep;
			}
			else if (agent.Type == AgentTypes.TypeRepr)
			{
				repr = (Repr)agent;
				Agents[NumAgents] = repr;
			}
			else if (agent.Type == AgentTypes.TypeEKor)
			{
				ekor = (EnhancedKorAgent)agent;
				Agents[NumAgents] = ekor;
			}
			else if (agent.Type == AgentTypes.TypeERpo)
			{
				erpo = (EnhancedRepoAgent)agent;
				Agents[NumAgents] = erpo;
			}
			else
			{
				if (agent.Type != AgentTypes.TypeTerm)
				{
					MessageBox.Show("Invalid object type.");
					return false;
				}
				term = (Term)agent;
				Agents[NumAgents] = term;
			}
			// The count rises before sorting so that the new slot is included.
			NumAgents++;
			comparer = new LeftToRightClass();
			Array.Sort(Agents, 0, NumAgents, comparer);
			Begin = Agents[0].Begin;
			End = Agents[NumAgents - 1].End;
			return true;
		}

		public bool removeAgentIdx(int i)
		{
			if (i < 0 || i >= NumAgents)
			{
				return false;
			}
			// Shifting each later agent down one keeps their order, so no re-sort is needed; the
			// freed last slot is cleared.
			while (i < NumAgents - 1)
			{
				Agents[i] = Agents[i + 1];
				i++;
			}
			Agents[i] = null;
			NumAgents--;
			// With no agents left, Begin and End fall back to 0.
			if (NumAgents > 0)
			{
				Begin = Agents[0].Begin;
				End = Agents[NumAgents - 1].End;
			}
			else
			{
				Begin = 0;
				End = 0;
			}
			return true;
		}

		/// <summary>
		/// Same removal as removeAgentIdx, after finding the index by reference.
		/// </summary>
		public bool removeAgent(Agent agent)
		{
			int i = 0;
			while (i < NumAgents)
			{
				if (Agents[i] == agent)
				{
					break;
				}
				i++;
			}
			if (i >= NumAgents)
			{
				return false;
			}
			while (i < NumAgents - 1)
			{
				Agents[i] = Agents[i + 1];
				i++;
			}
			Agents[i] = null;
			NumAgents--;
			if (NumAgents > 0)
			{
				Begin = Agents[0].Begin;
				End = Agents[NumAgents - 1].End;
			}
			else
			{
				Begin = 0;
				End = 0;
			}
			return true;
		}
		
		/// <summary>
		/// The first exact name match wins; findIndex below returns that match's index, or -1 when
		/// there is none.
		/// </summary>
		public Agent findAgent(string name)
		{
			int i = 0;
			while (i < NumAgents)
			{
				if (String.Compare(Agents[i].Name, name) == 0)
				{
					break;
				}
				i++;
			}
			if (i >= NumAgents)
			{
				return null;
			}
			return Agents[i];
		}
		
		public int findIndex(string name)
		{
			int i = 0;
			while (i < NumAgents)
			{
				if (String.Compare(Agents[i].Name, name) == 0)
				{
					break;
				}
				i++;
			}
			if (i >= NumAgents)
			{
				return -1;
			}
			return i;
		}

		/// <summary>
		/// Returns null, not an empty array, when there are no agents or none of that type. Matches
		/// keep the sorted order, and the result is trimmed to their count.
		/// </summary>
		public Agent[] getAgentList(AgentTypes type)
		{
			if (NumAgents == 0)
			{
				return null;
			}
			Agent[] array = new Agent[NumAgents ];
			int num = 0;
			for (int i = 0; i < NumAgents; i++)
			{
				if (Agents[i].Type == type)
				{
					array[num] = Agents[i];
					num++;
				}
			}
			if (num == 0)
			{
				return null;
			}
			Array.Resize<Agent>(ref array, num);
			return array;
		}

		private void sortAgents()
		{
			IComparer comparer;
			comparer = new LeftToRightClass();
			Array.Sort(Agents, 0, NumAgents, comparer);
			Begin = Agents[0].Begin;
			End = Agents[NumAgents - 1].End;
		}

		/// <summary>
		/// After disposal the Agents reference is null.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				ReleaseAgents();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
