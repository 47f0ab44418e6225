/*
 * Enumerations of agent types, dynamics kinds and agent parameters. Param sets Offered to 22 out
 * of order, so Polym follows Bound as 24 and no value repeats.
 */
using System;

namespace rivals {

	public enum AgentTypes {
		TypeDynam = 11, TypeTerm = 10, TypeRpo = 9, TypeKor = 8, TypeHolo = 7
		, TypeERpo = 6, TypeEKor = 5, TypeRepr = 4, TypeNEP = 3, TypePEP = 2
		, TypeGene = 1, TypeEmpty = 0
	} ;
	public enum Dynatype {Nop=0, Set, Linear} ;

	public enum Param {None = 0, Type, Name, Strand, Enabled, Begin, End
		, TouchTime, Rule, Initiated, InitP, InitN, Transcribed, TransP, TransN, Lambda
		, Sigma, Tcenter, Aborting, AbortRange, Offered = 22, SigLength = 20, Rate = 21, Bound = 23, Polym
		, SenseKor, SenseRpo, Qmain, Qcomp, Mterminated, Cterminated} ;
}
