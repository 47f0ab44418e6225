/*
 * Defines simulation agents: a base Agent holding timing, position and display state, with virtual
 * hooks that do nothing by default, and a Gene agent that counts entries and exits during a run.
 * Gene folds each run's counters into long sums on Reset, turns those sums into per-run means with
 * Average, and can snapshot and roll back its counters with Store and Restore. GetValue reads the
 * snapshot, so Store must run before it reports current numbers. Agents compare by TouchTime, with
 * later times ordering as smaller and Begin breaking ties.
 */
using System;
namespace rivals
{
  public class Agent
  {
    public AgentTypes Type { get; set; }
    public string Name { get; set; }

    public bool Strand
    {
      get
      {
        return this._Stranded;
      }
      set
      {
        this._Stranded = value;
      }
    }

    public bool Display
    {
      get
      {
        return this._Display;
      }
      set
      {
        this._Display = value;
      }
    }

    public bool Enabled
    {
      get
      {
        return this._Enabled;
      }
      set
      {
        this._Enabled = value;
      }
    }

    public bool Killed
    {
      get
      {
        return this._Killed;
      }
      set
      {
        this._Killed = value;
      }
    }
    public int Begin { get; set; }
    public int End { get; set; }
    public string Comment { get; set; }
    public int Color { get; set; }
    public int PanelIndex { get; set; }
    public int X { get; set; }
    public int Y { get; set; }
    public double TouchTime { get; set; }
    public int Rule { get; set; }
    private bool _Stranded;
    private bool _Display;
    private bool _Enabled;
    private bool _Killed;

    /// <summary>
    /// Reset is virtual, so for a subclass this call runs the subclass override before the subclass
    /// constructor body, and Agent.Reset runs only if that override calls it.
    /// </summary>
    public Agent()
    {
      this.Type = AgentTypes.TypeEmpty;
      this.Reset();
    }

    public virtual void Reset(Agent agent, int circle)
    {
    }

    public virtual void Reset()
    {
      this.Name = String.Empty;
      this.Strand = true;
      this.Display = true;
      this.Enabled = true;
      this.Killed = false;
      this.Begin = -1;
      this.End = -1;
      this.Comment = String.Empty;
      this.Color = 0;
      this.PanelIndex = -1;
      this.X = 0;
      this.Y = 0;
      this.TouchTime = 0;
      this.Rule = -1;
    }

    public virtual void Touch(Random random)
    {
    }
    public virtual void Touch()
    {
    }
    public virtual void Average(int runs)
    {
    }
    public virtual void AvgReset()
    {
    }
    public virtual void StartupClear()
    {
    }
    public virtual void Modify(Param parnum, double value)
    {
    }
    /// <summary>
    /// Base agents have no parameters, so every query yields -1; Gene.GetValue returns the same -1
    /// for parameters it does not handle.
    /// </summary>
    public virtual double GetValue(Param parnum)
    {
      return -1;
    }
    public virtual void Store()
    {
    }
    public virtual void Restore()
    {
    }

    /// <summary>
    /// Inverted ordering: this agent counts as less than rhs when its TouchTime is later, or, on
    /// equal TouchTime, when its Begin is larger. Example: TouchTime 5.0 against 3.0 gives true,
    /// and 4.0 against 4.0 with Begin 10 against 7 also gives true. The tie uses exact double
    /// equality, and when both TouchTime and Begin are equal, both this and op_GreaterThan return
    /// false.
    /// </summary>
    public bool op_LessThan(Agent rhs)
    {
      if (this.TouchTime > rhs.TouchTime)
        return true;
      else
        if (this.TouchTime == rhs.TouchTime)
          return this.Begin > rhs.Begin;
        else
          return false;
    }
    /// <summary>
    /// Mirror of op_LessThan: true when this TouchTime is earlier, or equal with a smaller Begin.
    /// </summary>
    public bool op_GreaterThan(Agent rhs)
    {
      if (this.TouchTime < rhs.TouchTime)
        return true;
      else
        if (this.TouchTime == rhs.TouchTime)
          return this.Begin < rhs.Begin;
        else
          return false;
    }

  };



  /// <summary>
  /// Counts how often the gene is entered (Initiated) and left (Transcribed) in one run. InitP,
  /// InitN, TransP and TransN change only through Modify, Restore, Average and the clearing
  /// methods.
  /// </summary>
  public class Gene : Agent
  {
    public int Initiated { get; set; }
    public int InitP { get; set; }
    public int InitN { get; set; }
    public int Transcribed { get; set; }
    public int TransP { get; set; }
    public int TransN { get; set; }
    /// <summary>
    /// Sums of counters from runs already folded in by Reset or Average; being long, they can hold
    /// totals beyond int range.
    /// </summary>
    public long AvgInitiated { get; set; }
    public long AvgInitP { get; set; }
    public long AvgInitN { get; set; }
    public long AvgTranscribed { get; set; }
    public long AvgTransP { get; set; }
    public long AvgTransN { get; set; }
    /// <summary>
    /// Snapshot written by Store and read by Restore and GetValue; it stays zero until the first
    /// Store.
    /// </summary>
    private int _Initiated;
    private int _InitP;
    private int _InitN;
    private int _Transcribed;
    private int _TransP;
    private int _TransN;



    /// <summary>
    /// The base constructor has already called this class's Reset, which added the still-zero
    /// counters into the sums. Zeroing the sums here and calling Reset again leaves every counter
    /// and sum at zero.
    /// </summary>
    public Gene()
    {
      this.Type = AgentTypes.TypeGene;

      this.AvgInitiated = 0;
      this.AvgInitP = 0;
      this.AvgInitN = 0;
      this.AvgTranscribed = 0;
      this.AvgTransP = 0;
      this.AvgTransN = 0;

      this.Reset();
    }

    public override void Reset(Agent agent, int circle)
    {
      base.Reset(agent, circle);
    }

    /// <summary>
    /// Ends a run: adds the run's counters into the Avg sums, then zeroes the counters for the next
    /// run. It does not call Agent.Reset, so Name, the flags and positions keep their values.
    /// </summary>
    public override void Reset()
    {
      this.AvgInitiated += this.Initiated;
      this.AvgInitP += this.InitP;
      this.AvgInitN += this.InitN;
      this.AvgTranscribed += this.Transcribed;
      this.AvgTransP += this.TransP;
      this.AvgTransN += this.TransN;

      this.Initiated = 0;
      this.InitP = 0;
      this.InitN = 0;
      this.Transcribed = 0;
      this.TransP = 0;
      this.TransN = 0;
    }
    /// <summary>
    /// Closes the final run and turns the sums into means. Counters not yet folded in by Reset are
    /// added first, then each sum is divided by runs using integer division. Example: Reset after
    /// runs with Initiated 4 and 5 leaves a sum of 9; Average(3) with a current count of 7 makes it
    /// 16, and 16/3 gives Initiated 5. A runs value of 0 throws DivideByZeroException. The sums are
    /// cleared afterwards for the next series.
    /// </summary>
    public override void Average(int runs)
    {
      this.AvgInitiated += this.Initiated;
      this.AvgInitP += this.InitP;
      this.AvgInitN += this.InitN;
      this.AvgTranscribed += this.Transcribed;
      this.AvgTransP += this.TransP;
      this.AvgTransN += this.TransN;

      this.Initiated = (int)(this.AvgInitiated / runs);
      this.InitP = (int)(this.AvgInitP / runs);
      this.InitN = (int)(this.AvgInitN / runs);
      this.Transcribed = (int)(this.AvgTranscribed / runs);
      this.TransP = (int)(this.AvgTransP / runs);
      this.TransN = (int)(this.AvgTransN / runs);

      this.AvgInitiated = 0;
      this.AvgInitP = 0;
      this.AvgInitN = 0;
      this.AvgTranscribed = 0;
      this.AvgTransP = 0;
      this.AvgTransN = 0;
    }
    /// <summary>
    /// Drops the accumulated sums without touching the current counters.
    /// </summary>
    public override void AvgReset()
    {
      this.AvgInitiated = 0;
      this.AvgInitP = 0;
      this.AvgInitN = 0;
      this.AvgTranscribed = 0;
      this.AvgTransP = 0;
      this.AvgTransN = 0;
    }

    /// <summary>
    /// Counts one entry; Leave counts one exit. Neither changes the P or N counters.
    /// </summary>
    public void Enter()
    {
      this.Initiated++;
    }

    public void Leave()
    {
      this.Transcribed++;
    }

    /// <summary>
    /// Zeroes the counters without adding them to the sums, unlike Reset, so counts gathered before
    /// this call never reach Average.
    /// </summary>
    public override void StartupClear()
    {
      this.Initiated = 0;
      this.InitP = 0;
      this.InitN = 0;
      this.Transcribed = 0;
      this.TransP = 0;
      this.TransN = 0;
    }
    /// <summary>
    /// The int cast truncates toward zero, so 2.9 becomes 2 and -1.5 becomes -1.
    /// </summary>
    public override void Modify(Param parnum, double value)
    {
      // Any other parameter is ignored.
      switch (parnum)
      {
        case Param.Initiated: this.Initiated = (int)value; break;
        case Param.InitP: this.InitP = (int)value; break;
        case Param.InitN: this.InitN = (int)value; break;
        case Param.Transcribed: this.Transcribed = (int)value; break;
        case Param.TransP: this.TransP = (int)value; break;
        case Param.TransN: this.TransN = (int)value; break;
      }
    }
    /// <summary>
    /// Returns the snapshot from the last Store, not the live counters, so changes made by Enter,
    /// Leave or Modify appear here only after another Store.
    /// </summary>
    public override double GetValue(Param parnum)
    {
      switch (parnum)
      {
        case Param.Initiated: return this._Initiated;
        case Param.InitP: return this._InitP;
        case Param.InitN: return this._InitN;
        case Param.Transcribed: return this._Transcribed;
        case Param.TransP: return this._TransP;
        case Param.TransN: return this._TransN;
      }
      return -1;
    }

    /// <summary>
    /// Copies the counters into the snapshot. Restore copies them back, which undoes any Enter,
    /// Leave or Modify since this call; the base versions do nothing.
    /// </summary>
    public override void Store()
    {
      base.Store();

      this._Initiated = this.Initiated;
      this._InitP = this.InitP;
      this._InitN = this.InitN;
      this._Transcribed = this.Transcribed;
      this._TransP = this.TransP;
      this._TransN = this.TransN;
    }

    public override void Restore()
    {
      base.Restore();

      this.Initiated = this._Initiated;
      this.InitP = this._InitP;
      this.InitN = this._InitN;
      this.Transcribed = this._Transcribed;
      this.TransP = this._TransP;
      this.TransN = this._TransN;
    }
  };


}
