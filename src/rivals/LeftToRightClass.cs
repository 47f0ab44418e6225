/*
 * Orders agents along the sequence for Array.Sort. Spans with Begin no greater than End sort
 * before those with Begin greater than End. Within a group, disjoint spans go by position and
 * identical spans by Name. Pairs with no Gene, Repr or Term go by Tcenter, and the remaining
 * overlaps go by start and nesting.
 */
using System;
using System.Collections;

namespace rivals
{
	public class LeftToRightClass: IComparer
	{
		int IComparer.Compare(object x, object y)
		{
			Agent first = (Agent)x;
			Agent second = (Agent)y;
			// A span with Begin no greater than End always precedes one with Begin greater than
			// End, whatever their positions.
			if (first.Begin <= first.End && second.Begin > second.End)
			{
				return -1;
			}
			if (first.Begin > first.End && second.Begin <= second.End)
			{
				return 1;
			}
			if (first.Begin <= first.End && second.Begin <= second.End)
			{
				// Disjoint spans: first ends strictly before second begins, so first comes first;
				// sharing one position counts as overlap.
				if (first.End < second.Begin)
				{
					return -1;
				}
				if (first.Begin > second.End)
				{
					return 1;
				}
				if (first.Begin == second.Begin && first.End == second.End)
				{
					return String.Compare(first.Name, second.Name);
				}
				if (first.Type != AgentTypes.TypeGene && second.Type != AgentTypes.TypeGene && first.Type != AgentTypes.TypeRepr && second.Type != AgentTypes.TypeRepr && first.Type != AgentTypes.TypeTerm && second.Type != AgentTypes.TypeTerm)
				{
					// Types other than PEP, NEP, EKor and ERpo keep -1, so they sort before any
					// centre at 0 or above; equal centres return 1, never 0.
					int firstCenter = -1;
					if (first.Type == AgentTypes.TypePEP)
					{
						firstCenter = ((PepAgent)first).Tcenter;
					}
					else if (first.Type == AgentTypes.TypeNEP)
					{
						firstCenter = ((NepAgent)first).Tcenter;
					}
					else if (first.Type == AgentTypes.TypeEKor)
					{
						firstCenter = ((EnhancedKorAgent)first).Tcenter;
					}
					else if (first.Type == AgentTypes.TypeERpo)
					{
						firstCenter = ((EnhancedRepoAgent)first).Tcenter;
					}
					int secondCenter = -1;
					if (second.Type == AgentTypes.TypePEP)
					{
						secondCenter = ((PepAgent)second).Tcenter;
					}
					else if (second.Type == AgentTypes.TypeNEP)
					{
						secondCenter = ((NepAgent)second).Tcenter;
					}
					else if (second.Type == AgentTypes.TypeEKor)
					{
						secondCenter = ((EnhancedKorAgent)second).Tcenter;
					}
					else if (second.Type == AgentTypes.TypeERpo)
					{
						secondCenter = ((EnhancedRepoAgent)second).Tcenter;
					}
					if (firstCenter < secondCenter)
					{
						return -1;
					}
					return 1;
				}
				// First starts earlier and ends at or before the second's end, so first precedes.
				if (first.Begin < second.Begin && first.End <= second.End)
				{
					return -1;
				}
				if (first.Begin < second.Begin && first.End > second.End)
				{
					// One span contains the other: the one whose centre lies further left comes
					// first, the inner one when the centres meet. Example: 0..10 against 2..6
					// compares 2 with 4 and returns 1.
					if (second.Begin - first.Begin > first.End - second.End)
					{
						return -1;
					}
					return 1;
				}
				else if (first.Begin > second.Begin && first.End >= second.End)
				{
					return 1;
				}
				else if (first.Begin > second.Begin && first.End < second.End)
				{
					// Mirror of the containment case above, with first inside second; a tie in
					// distance puts the inner one first. Example: 2..6 against 0..10 compares 2
					// with 4 and returns -1.
					if (first.Begin - second.Begin <= second.End - first.End)
					{
						return -1;
					}
					return 1;
				}
				else
				{
					// Same Begin with different End: the shorter span comes first, so 3..5 comes
					// before 3..9.
					if (first.Begin == second.Begin)
					{
						if (first.End < second.End)
						{
							return -1;
						}
						return 1;
					}
					
				}
			}
			else
			{
				// Reached only when both spans have Begin greater than End, since the mixed cases
				// returned above.
				if (first.Begin == second.Begin && first.End == second.End)
				{
					return String.Compare(first.Name, second.Name);
				}
				if (first.Type != AgentTypes.TypeGene && first.Type != AgentTypes.TypeRepr && first.Type != AgentTypes.TypeTerm && second.Type != AgentTypes.TypeGene && second.Type != AgentTypes.TypeRepr && second.Type != AgentTypes.TypeTerm)
				{
					int firstCenter = -1;
					if (first.Type == AgentTypes.TypePEP)
					{
						firstCenter = ((PepAgent)first).Tcenter;
					}
					else if (first.Type == AgentTypes.TypeNEP)
					{
						firstCenter = ((NepAgent)first).Tcenter;
					}
					else if (first.Type == AgentTypes.TypeEKor)
					{
						firstCenter = ((EnhancedKorAgent)first).Tcenter;
					}
					else if (first.Type == AgentTypes.TypeERpo)
					{
						firstCenter = ((EnhancedRepoAgent)first).Tcenter;
					}
					int secondCenter = -1;
					if (second.Type == AgentTypes.TypePEP)
					{
						secondCenter = ((PepAgent)second).Tcenter;
					}
					else if (second.Type == AgentTypes.TypeNEP)
					{
						secondCenter = ((NepAgent)second).Tcenter;
					}
					else if (second.Type == AgentTypes.TypeEKor)
					{
						secondCenter = ((EnhancedKorAgent)second).Tcenter;
					}
					else if (second.Type == AgentTypes.TypeERpo)
					{
						secondCenter = ((EnhancedRepoAgent)second).Tcenter;
					}
					// Direction here depends on where each centre lies relative to its Begin. If
					// both lie above or both below, the order is ascending by centre; otherwise it
					// is descending, and a centre equal to its Begin counts as the mixed case.
					// Example: centre 5 with Begin 8 and centre 12 with Begin 10 lie on opposite
					// sides, so 5 < 12 returns 1.
					if (firstCenter > first.Begin && secondCenter > second.Begin || firstCenter < first.Begin && secondCenter < second.Begin)
					{
						if (firstCenter < secondCenter)
						{
							return -1;
						}
						return 1;
					}
					else
					{
						if (firstCenter < secondCenter)
						{
							return 1;
						}
						return -1;
					}
				}
				// The rest repeats the overlap and nesting rules of the first group.
				if (first.Begin < second.Begin && first.End <= second.End)
				{
					return -1;
				}
				if (first.Begin < second.Begin && first.End > second.End)
				{
					if (second.Begin - first.Begin > first.End - second.End)
					{
						return -1;
					}
					return 1;
				}
				else if (first.Begin > second.Begin && first.End >= second.End)
				{
					return 1;
				}
				else if (first.Begin > second.Begin && first.End < second.End)
				{
					if (first.Begin - second.Begin <= second.End - first.End)
					{
						return -1;
					}
					return 1;
				}
				else
				{
					if (first.Begin == second.Begin)
					{
						if (first.End < second.End)
						{
							return -1;
						}
						return 1;
					}
				}
			}
			return 0;
		}
	}
}
