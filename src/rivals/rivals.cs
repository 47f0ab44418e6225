/*
 * Defines the agents of a stochastic simulation: each agent counts events, schedules its next
 * touch time and, for the moving agents, holds a footprint (Begin, End, Tcenter) on a coordinate
 * range that wraps at a circle length when that length is non-zero. PepAgent, NepAgent, Repr,
 * EnhancedKorAgent and EnhancedRepoAgent hold rate parameters and Offered/Bound counters, which
 * Reset folds into per-run sums and Average turns into integer means. Holo is built from a
 * PepAgent and copies its parameters, and KorAgent is built from either a Holo or an
 * EnhancedKorAgent. Modify sets live parameters, Store snapshots them, GetValue reads that
 * snapshot and Restore copies it back, so values read between Modify and Store are the older ones.
 */
using System;

namespace rivals {
	//Prebound Polymerase
	public class PepAgent: Agent
	{
		//lambda - PP binding constant
		private double lambda;
		//tcenter - initiation site
		private int tcenter;
		//sigma - holoenzyme shift frequency
		private int sigma;
		//abortive initiation probability
		private double aborting;
		//number of bases occluded per initiation ( must be < sigma)
		private int abortRange;
		//number of bases occluded for free polymerase traversal
		private int sigLength;
		//shift transcription rate
		private double rate;
		//total cumulative touches
		private int offered;
		//binding events
		private int bound;
		/// <summary>
		/// Running sums of Offered and Bound over finished runs, kept as long so totals across many
		/// runs are not limited to int range; Reset adds to them and Average divides them by the
		/// run count.
		/// </summary>
		private long avgOffered;
		private long avgBound;
		//saved state
		private double _Lambda;
		private double _Aborting;
		private double _Rate;
		private int _Sigma;
		private int _Tcenter;
		private int _AbortRange;
		private int _SigLength;
		private int _Offered;
		private int _Bound;
		
		/// <summary>
		/// The sums are zeroed before Reset because Reset adds the current counts into them; the
		/// parameters are then set to their defaults, with -1 for Tcenter and Sigma.
		/// </summary>
		public PepAgent(){
			Type = AgentTypes.TypePEP;
			AvgOffered = 0;
			AvgBound = 0;
			Reset();
			Lambda = 0.0;
			Tcenter = -1;
			Sigma = -1;
			Aborting = 0.0;
			AbortRange = 0;
			SigLength = 0;
			Rate = 0.0;}
		
		public double Lambda{
			get{return lambda;}
			set{lambda = value;}}
		
		public int Tcenter{
			get{return tcenter;}
			set{tcenter = value;}}
		
		public int Sigma{
			get{return sigma;}
			set{sigma = value;}}
		
		public double Aborting{
			get{return aborting;}
			set{aborting = value;}}
		
		public int AbortRange{
			get{return abortRange;}
			set{abortRange = value;}}
		
		public int SigLength{
			get{return sigLength;}
			set{sigLength = value;}}
		
		public double Rate{
			get{return rate;}
			set{rate = value;}}
		
		public int Offered{
			get{return offered;}
			set{offered = value;}}
		
		public int Bound{
			get{return bound;}
			set{bound = value;}}
		
		public long AvgOffered{
			get{return avgOffered;}
			set{avgOffered = value;}}
		
		public long AvgBound{
			get{return avgBound;}
			set{avgBound = value;}}
		
		/// <summary>
		/// The agent-building overload is empty here; in this document only Holo and KorAgent give
		/// it a body that copies state from another agent.
		/// </summary>
		public override void Reset(Agent agent, int circle){}
		
		/// <summary>
		/// Ends a run by adding its counts to the sums, then zeroing the counters and TouchTime.
		/// For example, two runs with Offered 12 and 8 leave AvgOffered at 20.
		/// </summary>
		public override void Reset(){
			AvgOffered = (AvgOffered + Offered);
			AvgBound = (AvgBound + Bound);
			
			Offered = 0;
			Bound = 0;
			TouchTime = 0.0;}
		
		/// <summary>
		/// Adds the last run's counts, then replaces the counters with the truncated mean over runs
		/// and clears the sums. For example, AvgOffered 20 plus Offered 10 with runs 3 gives 30 / 3
		/// = 10, and a total of 31 also gives 10. Because this is long integer division, runs of 0
		/// throws DivideByZeroException.
		/// </summary>
		public override void Average(int runs){
			AvgOffered = (AvgOffered + Offered);
			AvgBound = (AvgBound + Bound);
			
			Offered = (int)(AvgOffered / runs);
			Bound = (int)(AvgBound / runs);
			
			AvgOffered = 0;
			AvgBound = 0;}
		
		public override void AvgReset(){
			AvgOffered = 0;
			AvgBound = 0;}
		
		/// <summary>
		/// Advances TouchTime by an exponential waiting time with mean 1/Lambda, drawn by inverting
		/// a uniform: with Lambda 2 and a draw of 0.5, -ln(0.5) / 2 ≈ 0.347. A Lambda below 1e-8
		/// instead sets TouchTime to the fixed value 1E+09 rather than dividing by a near-zero
		/// rate.
		/// </summary>
		public override void Touch(Random random){
			if(Lambda < 0.00000001)
				TouchTime = (1E+09);
			
			else
				TouchTime = (TouchTime + ((-Math.Log(random.NextDouble())) / Lambda));}
		
		/// <summary>
		/// Offer and Bind only increment the counters; Reset and Average turn these counts into
		/// per-run sums and means.
		/// </summary>
		public void Offer(){
			Offered++;}
		
		public void Bind(){
			Bound++;}
		
		/// <summary>
		/// Zeroes the counters without adding them to the sums, unlike Reset, so counts gathered
		/// before a startup do not reach the averages.
		/// </summary>
		public override void StartupClear(){
			Offered = 0;
			Bound = 0;}
		
		/// <summary>
		/// Writes live fields only. Integer parameters are truncated by the cast (2.9 becomes 2),
		/// and any Param not listed is ignored.
		/// </summary>
		public override void Modify(Param parnum, double value){
			switch(parnum){
				case Param.Lambda:
					Lambda = value;
					break;
				
				case Param.Sigma:
					Sigma = (int)value;
					break;
				
				case Param.Tcenter:
					Tcenter = (int)value;
					break;
				
				case Param.Aborting:
					Aborting = value;
					break;
				
				case Param.AbortRange:
					AbortRange = (int)value;
					break;
				
				case Param.SigLength:
					SigLength = (int)value;
					break;
				
				case Param.Rate:
					Rate = value;
					break;
				
				case Param.Offered:
					Offered = (int)value;
					break;
				
				case Param.Bound:
					Bound = (int)value;
					break;}}
		
		/// <summary>
		/// Returns the copy taken by the last Store, not the live field, so a Modify with no Store
		/// after it still reads the old value. Any Param not listed returns -1.
		/// </summary>
		public override double GetValue(Param parnum){
			double value;
			switch(parnum){
				case Param.Lambda:
					return _Lambda;
				
				case Param.Sigma:
					return _Sigma;
				
				case Param.Tcenter:
					return _Tcenter;
				
				case Param.Aborting:
					return _Aborting;
				
				case Param.AbortRange:
					return _AbortRange;
				
				case Param.SigLength:
					return _SigLength;
				
				case Param.Rate:
					return _Rate;
				
				case Param.Offered:
					return _Offered;
				
				case Param.Bound:
					return _Bound;
				
				default:
					value = -1;
					break;}
			return value;}
		
		/// <summary>
		/// Snapshots every parameter and counter; Restore copies the same set back, so the pair
		/// rolls the agent back to this point.
		/// </summary>
		public override void Store(){
			_Lambda = Lambda;
			_Aborting = Aborting;
			_Rate = Rate;
			_Sigma = Sigma;
			_Tcenter = Tcenter;
			_AbortRange = AbortRange;
			_SigLength = SigLength;
			_Offered = Offered;
			_Bound = Bound;}
		
		public override void Restore(){
			Lambda = _Lambda;
			Aborting = _Aborting;
			Rate = _Rate;
			Sigma = _Sigma;
			Tcenter = _Tcenter;
			AbortRange = _AbortRange;
			SigLength = _SigLength;
			Offered = _Offered;
			Bound = _Bound;}}}namespace rivals{
	//PreInitiation Complex
	public class NepAgent: Agent
	{
		//reaction constant
		private double lambda;
		//site
		private int tcenter;
		//polymerase phosphorylation control
		private int polym;
		//polymerase release control rate
		private double rate;
		//total load
		private int offered;
		//total becoming active transcribing
		private int bound;
		/// <summary>
		/// Same role as in PepAgent: sums of per-run counts used by Reset and Average.
		/// </summary>
		private long avgOffered;
		//average binding events
		private long avgBound;
		//saved state
		private double _Lambda;
		private double _Rate;
		private int _Polym;
		private int _Tcenter;
		private int _Offered;
		private int _Bound;
		
		/// <summary>
		/// Polym is not set here and keeps the field default of 0 until Modify sets it.
		/// </summary>
		public NepAgent(){
			Type = AgentTypes.TypeNEP;
			AvgOffered = 0;
			AvgBound = 0;
			Reset();
			Lambda = 0.0;
			Tcenter = -1;
			Rate = 0.0;}
		
		public double Lambda{
			get{return lambda;}
			set{lambda = value;}}
		
		public int Tcenter{
			get{return tcenter;}
			set{tcenter = value;}}
		
		public int Polym{
			get{return polym;}
			set{polym = value;}}
		
		public double Rate{
			get{return rate;}
			set{rate = value;}}
		
		public int Offered{
			get{return offered;}
			set{offered = value;}}
		
		public int Bound{
			get{return bound;}
			set{bound = value;}}
		
		public long AvgOffered{
			get{return avgOffered;}
			set{avgOffered = value;}}
		
		public long AvgBound{
			get{return avgBound;}
			set{avgBound = value;}}
		
		public override void Reset(Agent agent, int circle){}
		
		/// <summary>
		/// Folds this run's counts into the sums and zeroes the counters and TouchTime, as PepAgent
		/// does.
		/// </summary>
		public override void Reset(){
			AvgOffered = (AvgOffered + Offered);
			AvgBound = (AvgBound + Bound);
			
			Offered = 0;
			Bound = 0;
			TouchTime = 0.0;}
		
		public override void Average(int runs){
			AvgOffered = (AvgOffered + Offered);
			AvgBound = (AvgBound + Bound);
			
			Offered = (int)(AvgOffered / runs);
			Bound = (int)(AvgBound / runs);
			
			AvgOffered = 0;
			AvgBound = 0;}
		
		public override void AvgReset(){
			AvgOffered = 0;
			AvgBound = 0;}
		
		/// <summary>
		/// Same exponential scheduling as PepAgent, including the fixed 1E+09 time when Lambda is
		/// below 1e-8.
		/// </summary>
		public override void Touch(Random random){
			if(Lambda < 0.00000001)
				TouchTime = (1E+09);
			
			else
				TouchTime = (TouchTime + ((-Math.Log(random.NextDouble())) / Lambda));}
		
		public void Offer(){
			Offered++;}
		
		public void Bind(){
			Bound++;}
		
		public override void StartupClear(){
			Offered = 0;
			Bound = 0;}
		
		/// <summary>
		/// Polym is the one parameter that NepAgent has and PepAgent lacks; casts to int truncate.
		/// </summary>
		public override void Modify(Param parnum, double value){
			switch(parnum){
				case Param.Lambda:
					Lambda = value;
					break;
				
				case Param.Tcenter:
					Tcenter = (int)value;
					break;
				
				case Param.Rate:
					Rate = value;
					break;
				
				case Param.Offered:
					Offered = (int)value;
					break;
				
				case Param.Bound:
					Bound = (int)value;
					break;
				
				case Param.Polym:
					Polym = (int)value;
					break;}}
		
		/// <summary>
		/// Reads the Store snapshot, so Polym changes become visible here only after Store.
		/// </summary>
		public override double GetValue(Param parnum){
			double value;
			switch(parnum){
				case Param.Lambda:
					return _Lambda;
				
				case Param.Tcenter:
					return _Tcenter;
				
				case Param.Rate:
					return _Rate;
				
				case Param.Offered:
					return _Offered;
				
				case Param.Bound:
					return _Bound;
				
				case Param.Polym:
					return _Polym;
				
				default:
					value = -1;
					break;}
			return value;}
		
		public override void Store(){
			_Lambda = Lambda;
			_Rate = Rate;
			_Polym = Polym;
			_Tcenter = Tcenter;
			_Offered = Offered;
			_Bound = Bound;}
		
		public override void Restore(){
			Lambda = _Lambda;
			Rate = _Rate;
			Polym = _Polym;
			Tcenter = _Tcenter;
			Offered = _Offered;
			Bound = _Bound;}}}namespace rivals {
	//Repr
	public class Repr: Agent
	{
		//reaction constant
		private double lambda;
		//total load
		private int offered;
		//total binding events
		private int bound;
		private long avgOffered;
		//average binding events
		private long avgBound;
		//total terminated
		private int mterminated;
		//total terminated
		private int cterminated;
		/// <summary>
		/// Sums of Mterminated and Cterminated over runs, folded and averaged in step with the
		/// Offered and Bound sums.
		/// </summary>
		private long avgMterminated;
		private long avgCterminated;
		/// <summary>
		/// Per-strand pass probabilities read by Pass: qm when strand is true, qc when it is false.
		/// </summary>
		private double qm;
		private double qc;
		//saved state
		private double _Lambda;
		private double _Qm;
		private double _Qc;
		private int _Offered;
		private int _Bound;
		private int _Mterminated;
		private int _Cterminated;
		
		/// <summary>
		/// All four sums are zeroed before Reset adds the current counters into them.
		/// </summary>
		public Repr(){
			Type = AgentTypes.TypeRepr;
			AvgOffered = 0;
			AvgBound = 0;
			AvgMterminated = 0;
			AvgCterminated = 0;
			Reset();
			Lambda = 0.0;}
		
		public double Lambda{
			get{return lambda;}
			set{lambda = value;}}
		
		public int Offered{
			get{return offered;}
			set{offered = value;}}
		
		public int Bound{
			get{return bound;}
			set{bound = value;}}
		
		public long AvgOffered{
			get{return avgOffered;}
			set{avgOffered = value;}}
		
		public long AvgBound{
			get{return avgBound;}
			set{avgBound = value;}}
		
		public int Mterminated{
			get{return mterminated;}
			set{mterminated = value;}}
		
		public int Cterminated{
			get{return cterminated;}
			set{cterminated = value;}}
		
		public long AvgMterminated{
			get{return avgMterminated;}
			set{avgMterminated = value;}}
		
		public long AvgCterminated{
			get{return avgCterminated;}
			set{avgCterminated = value;}}
		
		public double Qm{
			get{return qm;}
			set{qm = value;}}
		
		public double Qc{
			get{return qc;}
			set{qc = value;}}
		
		public override void Reset(Agent agent, int circle){}
		
		/// <summary>
		/// Besides Offered and Bound, also folds and clears both termination counters, so all four
		/// share the same run boundaries.
		/// </summary>
		public override void Reset(){
			AvgOffered = (AvgOffered + Offered);
			AvgBound = (AvgBound + Bound);
			Offered = 0;
			Bound = 0;
			
			AvgMterminated = (AvgMterminated + Mterminated);
			AvgCterminated = (AvgCterminated + Cterminated);
			
			Mterminated = 0;
			Cterminated = 0;
			
			TouchTime = 0.0;}
		
		/// <summary>
		/// Applies the same truncating mean to the termination counters: for example, an
		/// AvgMterminated of 7 over runs 2 gives 3.
		/// </summary>
		public override void Average(int runs){
			AvgOffered = (AvgOffered + Offered);
			AvgBound = (AvgBound + Bound);
			
			Offered = (int)(AvgOffered / runs);
			Bound = (int)(AvgBound / runs);
			
			AvgOffered = 0;
			AvgBound = 0;
			
			AvgMterminated = (AvgMterminated + Mterminated);
			AvgCterminated = (AvgCterminated + Cterminated);
			
			Mterminated = (int)(AvgMterminated / runs);
			Cterminated = (int)(AvgCterminated / runs);
			
			AvgMterminated = 0;
			AvgCterminated = 0;}
		
		public override void AvgReset(){
			AvgOffered = 0;
			AvgBound = 0;
			
			AvgMterminated = 0;
			AvgCterminated = 0;}
		
		public override void Touch(Random random){
			if(Lambda < 0.00000001)
				TouchTime = (1E+09);
			
			else
				TouchTime = (TouchTime + ((-Math.Log(random.NextDouble())) / Lambda));}
		
		/// <summary>
		/// Returns true with probability Qm when strand is true and Qc when it is false. Exact
		/// values 0 and 1 decide the result without drawing, so no random number is consumed in
		/// those cases.
		/// </summary>
		public bool Pass(Random random, bool strand){
			bool pass;
			if(strand && (Qm == 1))
				pass = true;
			
			else if(!(strand) && (Qc == 1))
				pass = true;
			
			else if(strand && (Qm == 0))
				pass = false;
			
			else if(!(strand) && (Qc == 0))
				pass = false;
			
			else{
				// One uniform draw compared with the strand's probability: with Qm 0.3 on the true
				// strand, a draw of 0.25 passes and a draw of 0.4 does not.
				double state = random.NextDouble();
				if((strand && (state < Qm)) || (!(strand) && (state < Qc)))
					pass = true;
				else
					pass = false;}
			return pass;}
		
		public void Offer(){
			Offered++;}
		
		public void Bind(){
			Bound++;}
		
		/// <summary>
		/// Clears the termination counters as well, again without adding them to the sums.
		/// </summary>
		public override void StartupClear(){
			Offered = 0;
			Bound = 0;
			
			Mterminated = 0;
			Cterminated = 0;}
		
		/// <summary>
		/// Param.Qmain and Param.Qcomp map to Qm and Qc; any Param not listed is ignored.
		/// </summary>
		public override void Modify(Param parnum, double value){
			switch(parnum){
				case Param.Lambda:
					Lambda = value;
					break;
				
				case Param.Offered:
					Offered = (int)value;
					break;
				
				case Param.Bound:
					Bound = (int)value;
					break;
				
				case Param.Qmain:
					Qm = value;
					break;
				
				case Param.Qcomp:
					Qc = value;
					break;
				
				case Param.Mterminated:
					Mterminated = (int)value;
					break;
				
				case Param.Cterminated:
					Cterminated = (int)value;
					break;}}
		
		public override double GetValue(Param parnum){
			double value;
			switch(parnum){
				case Param.Lambda:
					return _Lambda;
				
				case Param.Offered:
					return _Offered;
				
				case Param.Bound:
					return _Bound;
				
				case Param.Qmain:
					return _Qm;
				
				case Param.Qcomp:
					return _Qc;
				
				case Param.Mterminated:
					return _Mterminated;
				
				case Param.Cterminated:
					return _Cterminated;
				
				default:
					value = -1;
					break;}
			return value;}
		
		public override void Store(){
			_Lambda = Lambda;
			_Qm = Qm;
			_Qc = Qc;
			_Offered = Offered;
			_Bound = Bound;
			_Mterminated = Mterminated;
			_Cterminated = Cterminated;}
		
		public override void Restore(){
			Lambda = _Lambda;
			Qm = _Qm;
			Qc = _Qc;
			Offered = _Offered;
			Bound = _Bound;
			Mterminated = _Mterminated;
			Cterminated = _Cterminated;}}}namespace rivals{
	//excise Kor
	public class EnhancedKorAgent: Agent
	{
		//reaction constant
		private double lambda;
		//site
		private int tcenter;
		//release control rate
		private double rate;
		//total load
		private int offered;
		//total binding events
		private int bound;
		private long avgOffered;
		//average binding events
		private long avgBound;
		//saved state
		private double _Lambda;
		private double _Rate;
		private int _Tcenter;
		private int _Offered;
		private int _Bound;
		
		/// <summary>
		/// The sums are zeroed first, then Reset runs, then the defaults are set, with -1 for
		/// Tcenter.
		/// </summary>
		public EnhancedKorAgent(){
			Type = AgentTypes.TypeEKor;
			AvgOffered = 0;
			AvgBound = 0;
			Reset();
			Lambda = 0.0;
			Tcenter = -1;
			Rate = 0.0;}
		
		public double Lambda{
			get{return lambda;}
			set{lambda = value;}}
		
		public int Tcenter{
			get{return tcenter;}
			set{tcenter = value;}}
		
		public double Rate{
			get{return rate;}
			set{rate = value;}}
		
		public int Offered{
			get{return offered;}
			set{offered = value;}}
		
		public int Bound{
			get{return bound;}
			set{bound = value;}}
		
		public long AvgOffered{
			get{return avgOffered;}
			set{avgOffered = value;}}
		
		public long AvgBound{
			get{return avgBound;}
			set{avgBound = value;}}
		
		public override void Reset(Agent agent, int circle){}
		
		/// <summary>
		/// Folds the run's counts into the sums and zeroes the counters and TouchTime.
		/// </summary>
		public override void Reset(){
			AvgOffered = (AvgOffered + Offered);
			AvgBound = (AvgBound + Bound);
			
			Offered = 0;
			Bound = 0;
			TouchTime = 0.0;}
		
		public override void Average(int runs){
			AvgOffered = (AvgOffered + Offered);
			AvgBound = (AvgBound + Bound);
			
			Offered = (int)(AvgOffered / runs);
			Bound = (int)(AvgBound / runs);
			
			AvgOffered = 0;
			AvgBound = 0;}
		
		public override void AvgReset(){
			AvgOffered = 0;
			AvgBound = 0;}
		
		/// <summary>
		/// Exponential scheduling with mean 1/Lambda; a Lambda below 1e-8 sets the fixed 1E+09
		/// time.
		/// </summary>
		public override void Touch(Random random){
			if(Lambda < 0.00000001)
				TouchTime = (1E+09);
			
			else
				TouchTime = (TouchTime + ((-Math.Log(random.NextDouble())) / Lambda));}
		
		public void Offer(){
			Offered++;}
		
		public void Bind(){
			Bound++;}
		
		public override void StartupClear(){
			Offered = 0;
			Bound = 0;}
		
		public override void Modify(Param parnum, double value){
			switch(parnum){
				case Param.Lambda:
					Lambda = value;
					break;
				
				case Param.Tcenter:
					Tcenter = (int)value;
					break;
				
				case Param.Rate:
					Rate = value;
					break;
				
				case Param.Offered:
					Offered = (int)value;
					break;
				
				case Param.Bound:
					Bound = (int)value;
					break;}}
		
		public override double GetValue(Param parnum){
			double value;
			switch(parnum){
				case Param.Lambda:
					return _Lambda;
				
				case Param.Tcenter:
					return _Tcenter;
				
				case Param.Rate:
					return _Rate;
				
				case Param.Offered:
					return _Offered;
				
				case Param.Bound:
					return _Bound;
				
				default:
					value = -1;
					break;}
			return value;}
		
		public override void Store(){
			_Lambda = Lambda;
			_Rate = Rate;
			_Tcenter = Tcenter;
			_Offered = Offered;
			_Bound = Bound;}
		
		public override void Restore(){
			Lambda = _Lambda;
			Rate = _Rate;
			Tcenter = _Tcenter;
			Offered = _Offered;
			Bound = _Bound;}}}namespace rivals{
	//Release PostOp
	public class EnhancedRepoAgent: Agent
	{
		//reaction constant
		private double lambda;
		//site
		private int tcenter;
		//release control rate
		private double rate;
		//total load
		private int offered;
		//total binding events
		private int bound;
		private long avgOffered;
		//average binding events
		private long avgBound;
		//saved state
		private double _Lambda;
		private double _Rate;
		private int _Tcenter;
		private int _Offered;
		private int _Bound;
		
		/// <summary>
		/// Built like EnhancedKorAgent; only the agent type differs.
		/// </summary>
		public EnhancedRepoAgent(){
			Type = AgentTypes.TypeERpo;
			AvgOffered = 0;
			AvgBound = 0;
			Reset();
			Lambda = 0.0;
			Tcenter = -1;
			Rate = 0.0;}
		
		public double Lambda{
			get{return lambda;}
			set{lambda = value;}}
		
		public int Tcenter{
			get{return tcenter;}
			set{tcenter = value;}}
		
		public double Rate{
			get{return rate;}
			set{rate = value;}}
		
		public int Offered{
			get{return offered;}
			set{offered = value;}}
		
		public int Bound{
			get{return bound;}
			set{bound = value;}}
		
		public long AvgOffered{
			get{return avgOffered;}
			set{avgOffered = value;}}
		
		public long AvgBound{
			get{return avgBound;}
			set{avgBound = value;}}
		
		public override void Reset(Agent agent, int circle){}
		
		public override void Reset(){
			AvgOffered = (AvgOffered + Offered);
			AvgBound = (AvgBound + Bound);
			
			Offered = 0;
			Bound = 0;
			TouchTime = 0.0;}
		
		/// <summary>
		/// Same truncating mean over runs as the other source agents.
		/// </summary>
		public override void Average(int runs){
			AvgOffered = (AvgOffered + Offered);
			AvgBound = (AvgBound + Bound);
			
			Offered = (int)(AvgOffered / runs);
			Bound = (int)(AvgBound / runs);
			
			AvgOffered = 0;
			AvgBound = 0;}
		
		public override void AvgReset(){
			AvgOffered = 0;
			AvgBound = 0;}
		
		/// <summary>
		/// Exponential scheduling with mean 1/Lambda; a Lambda below 1e-8 sets the fixed 1E+09
		/// time.
		/// </summary>
		public override void Touch(Random random){
			if(Lambda < 0.00000001)
				TouchTime = (1E+09);
			
			else
				TouchTime = (TouchTime + ((-Math.Log(random.NextDouble())) / Lambda));}
		
		public void Offer(){
			Offered++;}
		
		public void Bind(){
			Bound++;}
		
		public override void StartupClear(){
			Offered = 0;
			Bound = 0;}
		
		public override void Modify(Param parnum, double value){
			switch(parnum){
				case Param.Lambda:
					Lambda = value;
					break;
				
				case Param.Tcenter:
					Tcenter = (int)value;
					break;
				
				case Param.Rate:
					Rate = value;
					break;
				
				case Param.Offered:
					Offered = (int)value;
					break;
				
				case Param.Bound:
					Bound = (int)value;
					break;}}
		
		public override double GetValue(Param parnum){
			double value;
			switch(parnum){
				case Param.Lambda:
					return _Lambda;
				
				case Param.Tcenter:
					return _Tcenter;
				
				case Param.Rate:
					return _Rate;
				
				case Param.Offered:
					return _Offered;
				
				case Param.Bound:
					return _Bound;
				
				default:
					value = -1;
					break;}
			return value;}
		
		public override void Store(){
			_Lambda = Lambda;
			_Rate = Rate;
			_Tcenter = Tcenter;
			_Offered = Offered;
			_Bound = Bound;}
		
		public override void Restore(){
			Lambda = _Lambda;
			Rate = _Rate;
			Tcenter = _Tcenter;
			Offered = _Offered;
			Bound = _Bound;}}}namespace rivals{

	public class Holo: Agent
	{
		/// <summary>
		/// Static, so this cache is shared by every Holo. The starting pair 0 and 1 already agree,
		/// since exp(-0) = 1.
		/// </summary>
		public  static double oldabrate =0; //keep track of last value of aborting to minimize multiple calculations
		public  static double exponential =1;  // exp(-oldabrate)
		//holoenzyme
		private PepAgent pep;
		//tcenter - initiation site
		private int tcenter;
		//holoenzyme shift total
		private int shift;
		private double aborting;
		private int abortRange;
		//holoenzyme translocation countback
		private int countback;
		//number of bases to be occluded
		private int sigLength;
		private double rate;
		
		/// <summary>
		/// Cached 1/Rate so Touch only adds. A Rate of 0 gives positive infinity, and Touch then
		/// pushes TouchTime to infinity.
		/// </summary>
		private double inverseRate;

		/// <summary>
		/// All state comes from the PepAgent through Reset, which also schedules the first step.
		/// </summary>
		public Holo(PepAgent pep, int circle){
			Type = AgentTypes.TypeHolo;
			Reset(pep, circle); }
		
		public PepAgent Pep{
			get{return pep;}
			set{pep = value;}}
		
		public int Tcenter{
			get{return tcenter;}
			set{tcenter = value;}}

		public int Shift{
			get{return shift;}
			set{shift = value;}}

		public double Aborting{
			get{return aborting;}
			set{aborting = value;}}

		public int AbortRange{
			get{return abortRange;}
			set{abortRange = value;}}

		public int Countback{
			get{return countback;}
			set{countback = value;}}

		public int SigLength{
			get{return sigLength;}
			set{sigLength = value;}}

		public double Rate{
			get{return rate;}
			set{rate = value;}}

		public override void Reset(Agent agent, int circle){
			//Agent Overrides
			Pep = (PepAgent)agent;
			// For example, a PepAgent named P1 with Bound 3 gives H P1 #3 joined together as
			// HP1#3; KorAgent later replaces the leading H.
			Name = String.Format("H{0}#{1}",Pep.Name,Pep.Bound);
			Strand = Pep.Strand;
			Enabled = true;
			Display = false;
			Killed = false;
			Begin = Pep.Begin;
			End = Pep.End;
			// TouchTime is copied before the Touch at the end of Reset, so the first step falls
			// one inverseRate after the PepAgent's touch time.
			TouchTime = Pep.TouchTime;
			//Holo Reset
			Tcenter = Pep.Tcenter;
			Shift = 0;
			Aborting = Pep.Aborting;
			AbortRange = Pep.AbortRange;
			SigLength = Pep.SigLength;
			Rate = Pep.Rate;
			// Must follow the Rate assignment, because it reads the Rate just copied from the
			// PepAgent.
			inverseRate = 1 / Rate;
			Rule = 0;
			Touch(); }
		
		public override void Reset(){}
		
		public override void StartupClear(){}
		
		public override void Touch(){
			//triggered by a non-aborted translocation event
			TouchTime = (TouchTime + inverseRate); }
		
		/// <summary>
		/// Draws Countback as one more than a Poisson sample with mean Aborting, by multiplying
		/// uniforms until the product falls to exp(-Aborting) or below.
		/// </summary>
		public void SetCount(Random random){
			//set Countback from the aborting probability
			if((Math.Abs((Aborting - oldabrate)) >= 0.000001)){
				//recalculate the exponential only when needed
				oldabrate = Aborting;
				// The exponential is recomputed only when Aborting differs from the cached rate by
				// at least 1e-6; otherwise the shared cached value is reused.
				exponential = Math.Exp(-(oldabrate));}
			
			double probability = 1;
			Countback = 0;
			do{
				Countback = Countback + 1;
				// Countback counts the uniforms used. With Aborting 0 the threshold is 1, so the
				// first draw ends the loop and Countback is 1.
				probability = probability * random.NextDouble();} while((probability > exponential));}
		
		/// <summary>
		/// Moves the leading edge and Tcenter one base in the strand's direction and adds one to
		/// Shift. A circle of 0 means positions are never wrapped.
		/// </summary>
		public void ShiftKor(int circle){
			//abortive initiation has occured below the Tcenter 
			Shift = Shift +1;
			if(Strand){
				End = End + 1;
				Tcenter = Tcenter + 1;
				// Wraps a single step past the end: with circle 100, an End of 99 becomes 100 and
				// then 0.
				if((circle != 0) && (End >= circle)) 
					End = 0;
				if((circle != 0) && (Tcenter >= circle)) 
					Tcenter = 0;}
			else{
				Begin = Begin - 1;
				Tcenter = Tcenter -1;
				// On the other strand Begin moves down, and a value of -1 wraps to circle - 1.
				if((circle != 0) && (Begin < 0))  
					Begin = circle - 1;
				if((circle != 0) && (Tcenter < 0))  
					Tcenter = circle - 1;}}
		
		/// <summary>
		/// Moves back by AbortRange, not by the current Shift, and sets Shift to 0. With circle
		/// 100, an End of 3 and an AbortRange of 5 gives -2, which wraps to 98.
		/// </summary>
		public void ResetKor(int circle){
			//reset kor on end of abortive initiation or failed substrate binding
			Shift = 0;
			if(Strand){
				End = End - AbortRange;
				Tcenter = Tcenter - AbortRange;
				if((circle != 0) && (End < 0))  
					End = End + circle;
				if((circle != 0) && (Tcenter < 0))  
					Tcenter = Tcenter + circle;}
			else{
				Begin = Begin + AbortRange;
				Tcenter = Tcenter + AbortRange;
				// Wrapping subtracts circle once: with circle 100, a Begin of 97 plus an
				// AbortRange of 5 gives 102, which becomes 2.
				if((circle != 0) && (Begin >= circle))  
					Begin = Begin - circle;
				if((circle != 0) && (Tcenter >= circle))  
					Tcenter = Tcenter - circle;}}}}namespace rivals{
	//Kor
	public class KorAgent: Agent
	{
		//site
		private int tcenter;
		//release control rate - reciprocated for speed (1/rate)
		private double rate;
		/// <summary>
		/// Cached 1/Rate used by Touch; a Rate of 0 gives positive infinity.
		/// </summary>
		private double inverseRate;

		public KorAgent(Agent parent, int circle){
			Type = AgentTypes.TypeKor;
			Reset(parent, circle); }
		
		public int Tcenter{
			get{return tcenter;}
			set{tcenter = value;}}
		
		public double Rate{
			get{return rate;}
			set{rate = value;}}

		/// <summary>
		/// Builds the Kor from a Holo when the source's type is TypeHolo, and otherwise casts the
		/// source to EnhancedKorAgent, which throws InvalidCastException for any other class.
		/// </summary>
		public override void Reset(Agent agent, int circle){
			//agent overrides
			Holo holo = null;
			EnhancedKorAgent ekor = null;
			// Replaces the first character of the source name with K, so HP1#3 becomes KP1#3.
			Name = String.Format("K{0}",agent.Name.Substring(1));
			Strand = agent.Strand;
			Enabled = true;
			Display = false;
			Killed = false;
			if(agent.Type == AgentTypes.TypeHolo){
				holo = (Holo)agent;
				//holo specific
				if(holo.Strand){
					// Starts past the occluded bases and the shifts made so far: a Begin of 10
					// with SigLength 4 and Shift 2 gives 16, wrapping by circle if that reaches
					// the circle length.
					Begin = holo.Begin + holo.SigLength + holo.Shift;
					if((circle != 0) && (Begin >= circle))  
						Begin = Begin - circle;
					End = holo.End;
					Tcenter = holo.Tcenter;}
				else{
					Begin = holo.Begin;
					// On the other strand the End is pulled back by the same amount, and a
					// negative value wraps up by circle.
					End = holo.End - holo.SigLength - holo.Shift;
					if((circle != 0) && (End < 0))  
						End = End + circle;
					Tcenter = holo.Tcenter;}
				Rate = holo.Rate;
				inverseRate = 1 / Rate;}
			else{
				ekor = (EnhancedKorAgent)agent;
				// Appends the EnhancedKorAgent's Bound count, so each Kor built from the same
				// source gets a different name.
				Name = Name + String.Format("#{0}",ekor.Bound);
				Begin = ekor.Begin;
				End = ekor.End;
				Tcenter = ekor.Tcenter;
				Rate = ekor.Rate;
				inverseRate = 1 / Rate;}
			Rule = 1;
			// TouchTime is copied without adding a step, unlike Holo's Reset, which calls Touch.
			TouchTime = agent.TouchTime; }
		
		public override void Reset(){}
		
		public override void StartupClear(){}
		
		/// <summary>
		/// Each call advances TouchTime by a fixed step of 1/Rate.
		/// </summary>
		public override void Touch(){
			TouchTime = (TouchTime + inverseRate); }
		
		/// <summary>
		/// Moves the whole footprint (Begin, End and Tcenter) one base: forward when Strand is true
		/// and backward otherwise.
		/// </summary>
		public void Shift(int circle){
			int temp;
			if(Strand)
				temp = 1;
			else
				temp = -1;
			Begin = Begin + temp;
			End = End + temp;
			Tcenter = Tcenter + temp;
			// Wraps each coordinate on its own by at most one step, to 0 past the end or to circle
			// - 1 below 0; a circle of 0 skips all wrapping.
			if(circle != 0){
				if(Begin >= circle)
					Begin = 0;
				else if(Begin < 0)
					Begin = circle - 1;
				if(End >= circle)
					End = 0;
				else if(End < 0)
					End = circle - 1;
				if(Tcenter >= circle)
					Tcenter = 0;
				else if(Tcenter < 0)
					Tcenter = circle - 1; }}}}
