/*
 * Checks a moving agent against the task's genes and terminators, and decides whether logging is
 * active. CheckGene scans the gene agents on the poly's strand in strand order and, for each
 * boundary the poly crosses at this step, calls Enter or Leave, bumps the gene's counters and
 * appends an event to the returned message. CheckTerm scans the terminators on the poly's strand
 * for one whose near edge the poly's leading edge has reached. Both set shared Global flags
 * (ingene, outgene, collision) as side results that callers read after the call. CheckLogging
 * tests the run and iteration window from the Global logging settings.
 */
using System;
using System.Windows.Forms;

namespace rivals
{
    // Gene, terminator and logging checks used while running the model.

    static partial class Module1
    {
        // Translate runtime consequences of gene enhancement

        internal static string CheckGene(Agent poly, int circle)
        {
            int pos;
            Agent agent;
            Gene gene;
            PolymeraseAgent rpoly;
            KorAgent kpoly;
            int num_agents;
            string retstring = null;

            agent = null;
            gene = null;
            kpoly = null;
            rpoly = null;
            retstring = String.Empty;
            // Both flags are cleared on every call, so after it returns they report only crossings
            // found in this scan; either becomes true when any gene is left or entered.
            Global.ingene = false;
            Global.outgene = false;
            num_agents = Global.task.NumAgents;

            // Forward-strand polys scan the agent list by rising index and reverse-strand polys by
            // falling index. The early breaks below treat every later gene as further ahead, so
            // they presume the agents are held in position order.
            if (poly.Strand)
            {
                // progenic rank orderstrand

                for (pos = 0; pos < num_agents; ++pos)
                {
                    agent = Global.task.getAgent(pos);
                    if (agent.Type != AgentTypes.TypeGene || !agent.Enabled || !agent.Strand)
                        continue;
                    gene = (Gene)agent;
                    // CountCenter picks the reference point: the poly's Tcenter when set, or else
                    // its Begin and End edges.
                    if (Global.config.CountCenter)
                    {
                        // count by centers

                        if (poly.Type == AgentTypes.TypeKor)
                        {
                            kpoly = (KorAgent)poly;

                            // poly center rank beyond or at gene end, or
                            // circular wrap-around when poly center is at sequence head

                            if (kpoly.Tcenter == gene.End + 1 ||
                                (circle != 0 && gene.End + 1 == circle && kpoly.Tcenter == 0))
                            {
                                // For gene Begin 10 and End 19, the gene is left when Tcenter
                                // reaches 20. On a circle of length 100, a gene ending at 99 has
                                // End+1 == circle, so leaving is seen when Tcenter wraps to 0.
                                gene.Leave();
                                Global.outgene = true;
                                // Kor agents count into the P counters and every other poly type
                                // in this branch counts into the N counters.
                                gene.TransP++;
                                // Each event adds its own ". Gene <name> ..." piece, so one call
                                // can report several genes, and the message starts with ". "
                                // whenever it is not empty.
                                retstring = retstring + ". Gene " +
                                            gene.Name + " transcribed #" +
                                            gene.Transcribed;

                                // With granularity 5, lastAgent is set only when the count reaches
                                // 5, 10, 15 and so on. Granularity must be nonzero, or the modulo
                                // throws DivideByZeroException.
                                if (gene.Display &&
                                    gene.Transcribed % Global.granularity == 0)
                                    Global.lastAgent = gene;
                            }

                            // poly center rank enters gene

                            if (kpoly.Tcenter == gene.Begin)
                            {
                                // Entry is detected only when the centre lands exactly on Begin,
                                // so a poly that steps over Begin without landing on it records no
                                // entry.
                                gene.Enter();
                                Global.ingene = true;
                                gene.InitP++;
                                retstring = retstring + ". Gene " +
                                            gene.Name + " entered #" +
                                            gene.Initiated;

                                if (gene.Display &&
                                    gene.Initiated % Global.granularity == 0)
                                    Global.lastAgent = gene;
                            }

                            // gene is behind riboster

                            if (kpoly.Tcenter < gene.Begin && !Global.model.GeneWrapM)
                                break;
                        }
                        else
                        {
                            // Any poly that is not a KorAgent is cast to PolymeraseAgent here to
                            // read its Tcenter.
                            rpoly = (PolymeraseAgent)poly;

                            if (rpoly.Tcenter == gene.End + 1 ||
                                (circle != 0 && gene.End + 1 == circle && rpoly.Tcenter == 0))
                            {
                                gene.Leave();
                                Global.outgene = true;
                                gene.TransN++;
                                retstring = retstring + ". Gene " +
                                            gene.Name + " transcribed #" +
                                            gene.Transcribed;

                                if (gene.Display &&
                                    gene.Transcribed % Global.granularity == 0)
                                    Global.lastAgent = gene;
                            }

                            if (rpoly.Tcenter == gene.Begin)
                            {
                                gene.Enter();
                                Global.ingene = true;
                                gene.InitN++;
                                retstring = retstring + ". Gene " +
                                            gene.Name + " entered #" +
                                            gene.Initiated;

                                if (gene.Display &&
                                    gene.Initiated % Global.granularity == 0)
                                    Global.lastAgent = gene;
                            }

                            // With GeneWrapM set, the scan goes on through every forward gene, so
                            // genes listed before the poly can still match the wrap-around case.
                            if (rpoly.Tcenter < gene.Begin && !Global.model.GeneWrapM)
                                break;
                        }
                    }
                    else    // CountCenter false : count by entire agent
                    {
                        // poly start beyond gene end, or
                        // circle wrap around and poly start at sequence head
                        if (poly.Begin == gene.End + 1 ||
                            (circle != 0 && gene.End + 1 == circle && poly.Begin == 0))
                        {
                            // The trailing edge (Begin) has just passed the gene's last position.
                            // For gene 10–19, leaving happens when poly.Begin is 20.
                            gene.Leave();
                            Global.outgene = true;
                            // Only Kor and Rpo polys change the counters. Other types still call
                            // Leave, set outgene and add to the message.
                            if (poly.Type == AgentTypes.TypeKor)
                                gene.TransP++;
                            else if (poly.Type == AgentTypes.TypeRpo)
                                gene.TransN++;
                            retstring = retstring + ". Gene " +
                                        gene.Name + " transcribed #" +
                                        gene.Transcribed;

                            if (gene.Display &&
                                gene.Transcribed % Global.granularity == 0)
                                Global.lastAgent = gene;
                        }

                        // end of poly reaches start of gene : enter gene
                        if (poly.End == gene.Begin)
                        {
                            // The leading edge (End) touching gene.Begin counts as entry, so in
                            // this mode entry happens a poly length earlier than in centre mode.
                            gene.Enter();
                            Global.ingene = true;
                            if (poly.Type == AgentTypes.TypeKor)
                                gene.InitP++;
                            else if (poly.Type == AgentTypes.TypeRpo)
                                gene.InitN++;
                            retstring = retstring + ". Gene " +
                                        gene.Name + " entered #" +
                                        gene.Initiated;

                            if (gene.Display &&
                                gene.Initiated % Global.granularity == 0)
                                Global.lastAgent = gene;
                        }

                        // current gene is behind current poly, stop searching
                        if (poly.End < gene.Begin && !Global.model.GeneWrapM)
                            break;
                    }
                }  // for(pos=0; (pos < num_agents); ++pos)
            }
            else // Reverse strand of Anti-parallel dna
            {
                // Antigenic rank orderstrand

                for (pos = num_agents - 1; pos >= 0; --pos)
                {
                    // Reverse-strand polys move toward lower positions, so entry is at gene.End
                    // and leaving is just below gene.Begin.
                    agent = Global.task.getAgent(pos);
                    if (agent.Type != AgentTypes.TypeGene || !agent.Enabled || agent.Strand)
                        continue;
                    gene = (Gene)agent;
                    if (Global.config.CountCenter)
                    {
                        // count by centers

                        if (poly.Type == AgentTypes.TypeKor)
                        {
                            kpoly = (KorAgent)poly;

                            // On a circle of 100, a gene starting at 0 is left when Tcenter wraps
                            // to 99, the position just below Begin.
                            if (kpoly.Tcenter == gene.Begin - 1 ||
                                (circle != 0 && gene.Begin == 0 && kpoly.Tcenter == circle - 1))
                            {
                                gene.Leave();
                                Global.outgene = true;
                                gene.TransP++;
                                retstring = retstring + ". Gene " +
                                            gene.Name + " transcribed #" +
                                            gene.Transcribed;
                                if (gene.Display &&
                                    gene.Transcribed % Global.granularity == 0)
                                    Global.lastAgent = gene;
                            }

                            if (kpoly.Tcenter == gene.End)
                            {
                                gene.Enter();
                                Global.ingene = true;
                                gene.InitP++;
                                retstring = retstring + ". Gene " +
                                            gene.Name + " entered #" +
                                            gene.Initiated;

                                if (gene.Display &&
                                    gene.Initiated % Global.granularity == 0)
                                    Global.lastAgent = gene;
                            }

                            // The reverse scan uses GeneWrapC, while the forward scan uses
                            // GeneWrapM.
                            if (kpoly.Tcenter > gene.End && !Global.model.GeneWrapC)
                                break;
                        }
                        else
                        {
                            rpoly = (PolymeraseAgent)poly;

                            if (rpoly.Tcenter == gene.Begin - 1 ||
                                (circle != 0 && gene.Begin == 0 && rpoly.Tcenter == circle - 1))
                            {
                                gene.Leave();
                                Global.outgene = true;
                                gene.TransN++;
                                retstring = retstring + ". Gene " +
                                            gene.Name + " transcribed #" +
                                            gene.Transcribed;

                                if (gene.Display &&
                                    gene.Transcribed % Global.granularity == 0)
                                    Global.lastAgent = gene;
                            }

                            if (rpoly.Tcenter == gene.End)
                            {
                                gene.Enter();
                                Global.ingene = true;
                                gene.InitN++;
                                retstring = retstring + ". Gene " +
                                            gene.Name + " entered #" +
                                            gene.Initiated;

                                if (gene.Display &&
                                    gene.Initiated % Global.granularity == 0)
                                    Global.lastAgent = gene;
                            }

                            if (rpoly.Tcenter > gene.End && !Global.model.GeneWrapC)
                                break;
                        }
                    }
                    else   // CountCenter false : count by entire agent
                    {
                        // On this strand End is the trailing edge, so the gene is left once End
                        // falls to gene.Begin - 1.
                        if (poly.End == gene.Begin - 1 ||
                            (circle != 0 && gene.Begin == 0 && poly.End == circle - 1))
                        {
                            gene.Leave();
                            Global.outgene = true;
                            if (poly.Type == AgentTypes.TypeKor)
                                gene.TransP++;
                            else if (poly.Type == AgentTypes.TypeRpo)
                                gene.TransN++;
                            retstring = retstring + ". Gene " +
                                        gene.Name + " transcribed #" +
                                        gene.Transcribed;

                            if (gene.Display &&
                                gene.Transcribed % Global.granularity == 0)
                                Global.lastAgent = gene;
                        }

                        // The leading edge on this strand is Begin, so entry happens when Begin
                        // reaches the gene's high end.
                        if (poly.Begin == gene.End)
                        {
                            gene.Enter();
                            Global.ingene = true;

                            if (gene.Display &&
                                gene.Initiated % Global.granularity == 0)
                                Global.lastAgent = gene;

                            if (poly.Type == AgentTypes.TypeKor)
                                gene.InitP++;
                            else if (poly.Type == AgentTypes.TypeRpo)
                                gene.InitN++;
                            retstring = retstring + ". Gene " +
                                        gene.Name + " entered #" +
                                        gene.Initiated;
                        }

                        if (poly.Begin > gene.End && !Global.model.GeneWrapC)
                            break;
                    }
                }  // for(pos=num_agents-1; pos >= 0; --pos)
            }

            // Callers can test for an empty string to see whether any gene was entered or left.
            return retstring; // empty string = no gene activity
        }


        // Do Terminator Attachment
        // - find closest one that matches current strand and discern state (yes or no)

        internal static Agent CheckTerm(Agent poly, int circle)
        {
            int i;
            Agent agent = null;
            Term term = null;
             
            // Don't search if no Terminators in model

            if (!Global.model.HasTerm)
                return null;

            // The reset comes after the HasTerm check, so a model without terminators returns null
            // and leaves collision as the previous call set it.
            Global.collision = false;
            int nagents = Global.task.NumAgents;
            if (poly.Strand)
            {
                for (i = 0; (i < nagents); ++i)
                {
                    agent = Global.task.getAgent(i);
                    if (agent.Type != AgentTypes.TypeTerm || !agent.Enabled || !agent.Strand)
                    {
                        continue;
                    }

                    term = (Term)agent;

                    // A terminator is passed over unless it is active and senses this poly's type
                    // (SenseKor for Kor, SenseRpo for Rpo).
                    if (!term.Active || (poly.Type == AgentTypes.TypeKor && !term.SenseKor) || (poly.Type == AgentTypes.TypeRpo && !term.SenseRpo))
                    {
                        continue;
                    }
                    // The first terminator in scan order whose Begin equals the poly's leading End
                    // is returned, and collision marks the hit.
                    if (poly.End == term.Begin)
                    {
                        Global.collision = true;
                        return term;
                    }
                    // On a linear sequence (circle 0), a terminator beyond the leading edge ends
                    // the scan. On a circle the scan goes on through every terminator.
                    if (poly.End < term.Begin && circle == 0)
                            break;
                }
            }
            else
            {
                for (i = nagents - 1; (i >= 0); --i)
                {
                    agent = Global.task.getAgent(i);
                    if (agent.Type != AgentTypes.TypeTerm || !agent.Enabled ||
                        agent.Strand)
                    {
                        continue;
                    }
                    term = (Term)agent;

                    if (!term.Active || (poly.Type == AgentTypes.TypeKor && !term.SenseKor) || (poly.Type == AgentTypes.TypeRpo && !term.SenseRpo))
                    {
                        continue;
                    }
                    // On the reverse strand the leading edge is Begin, and it must equal the
                    // terminator's End.
                    if (poly.Begin == term.End)
                    {
                        Global.collision = true;
                        return term;
                    }
                    if (poly.Begin > term.End && circle == 0)
                        break;
                }
            }
   
            // Null means no terminator was met this step, and collision stays false.
            return null;
        }

        /// <summary>
        /// Logging is on only when Logstart and Logmode are nonzero, the one-based current run
        /// (RunsDone + 1) is at least Logrun, and the iteration lies between Logstart and Logstop
        /// inclusive. A Logstop of 0 means no upper bound. For example, with Logrun 2 and Logstart
        /// 50, nothing is logged in the first run, and the second run logs from iteration 50 on.
        /// </summary>
        internal static bool CheckLogging()
        {
            if (Global.Logstart == 0 || Global.Logmode == 0)
                return false;

            if (Global.RunsDone + 1 < Global.Logrun)
                return false;

            if (Global.model.Iteration >= Global.Logstart && (Global.Logstop == 0 || Global.model.Iteration <= Global.Logstop))
                return true;

            return false;
        }
    }
}
