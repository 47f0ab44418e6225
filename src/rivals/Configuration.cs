/*
 * Holds the settings for a run in one mutable object: time values, output format options, boolean
 * tables indexed by an active and a passive index, six-entry per-index parameter arrays, and five
 * parallel per-entry arrays named by _Rpo. The constructor fills every table with defaults.
 * Callers read and change single entries through get_/set_ method pairs and the RateRpo indexer.
 * Table sizes are fixed in the constructor, so an index outside them throws
 * IndexOutOfRangeException, and no value is checked against any other.
 */
using System.Runtime.CompilerServices;
namespace rivals
{
  public class Configuration
  {
    public int PhysicalTime { get; set; }
    public int StartupTime { get; set; }
    public int ElapsedTime { get; set; }
    public bool CSV { get; set; }
    public bool Both { get; set; }
    public bool CountCenter { get; set; }
    public char Delimiter { get; set; }

    public Configuration()
    {
      this.PhysicalTime = 36000;
      this.StartupTime = 0;
      this.ElapsedTime = 1800;
      this.CountCenter = false;
      this.CSV = true;
      this.Both = false;
      this.Delimiter = ',';

      // Two-dimensional tables are indexed [active, passive], each from 0 to 2. By default
      // get_SAC(0, 1) is true while get_SAC(1, 1) is false, and get_DAC(0, 0) is true while
      // get_DAC(0, 1) is false.
      this._SAP = new bool[3, 3] { { true, true, true }, { true, true, true }, { true, true, true } };
      this._DAP = new bool[3, 3] { { false, false, false }, { false, false, false }, { false, false, false } };
      this._DPP = new bool[3, 3] { { false, false, false }, { false, false, false }, { false, false, false } };
      this._SAC = new bool[3, 3] { { false, true, true }, { false, false, false }, { false, false, false } };
      this._DAC = new bool[3, 3] { { true, false, false }, { true, true, true }, { true, true, true } };
      this._DPC = new bool[3, 3] { { true, true, true }, { false, true, true }, { false, true, true } };
      // One-dimensional tables take only the active index, 0 to 2.
      this._SAR = new bool[3] { false, false, false };
      this._DAR = new bool[3] { false, false, false };
      this._DPR = new bool[3] { true, true, true };
      this._SAT = new bool[3] { true, false, false };
      this._DAT = new bool[3] { false, true, true };
      this._DPT = new bool[3] { true, true, true };

      // Entry i of the four Sig arrays belongs to the same index, 0 to 5; by default only indices
      // 0, 2 and 3 have PEPSig set.
      this._PEPSig = new bool[6] { true, false, true, true, false, false };
      this._BindSig = new double[6] { 0.5, 0.5, 0.5, 0.5, 0.5, 0.5 };
      this._LengthSig = new int[6] { 31, 31, 31, 31, 31, 31 };
      this._AbortSig = new double[6] { 4.0, 4.0, 4.0, 4.0, 4.0, 4.0 };

      this.KorLeft = -9;
      this.KorRight = 14;
      this.AbortRange = 6;
      this.KorRate = 42.0;

      // Index i in _NEPRpo, _BindRpo, _LeftRpo, _RightRpo and the RateRpo indexer describes the
      // entry named _Rpo[i]. For example, index 2, "RpoTp", has NEP true, bind 0.15, left -28 and
      // right 5.
      this._Rpo = new string[5] { "RpoT1", "RpoT2", "RpoTp", "RpoTm", "RpoTmp" };
      this.RpoCount = 5;
      this._NEPRpo = new bool[5] { false, false, true, true, false };
      this._BindRpo = new double[5] { 0.2, 0.2, 0.15, 0.15, 0.1 };
      this._LeftRpo = new int[5] { -25, -24, -28, -33, -22 };
      this._RightRpo = new int[5] { 8, 9, 5, 3, 9 };
      this._RateRpo = new double[5] { 42.0, 42.0, 42.0, 42.0, 42.0 };

      this.PEPover = 1;
      this.NEPover = 1;
    }

    /// <summary>
    /// Accessors index straight into the arrays, so active or passive outside 0..2 throws
    /// IndexOutOfRangeException.
    /// </summary>
    public bool get_SAP(int active, int passive)
    {
      return this._SAP[active, passive];
    }
    public void set_SAP(int active, int passive, bool value)
    {
      this._SAP[active, passive] = value;
    }
    public bool get_DAP(int active, int passive)
    {
      return this._DAP[active, passive];
    }
    public void set_DAP(int active, int passive, bool value)
    {
      this._DAP[active, passive] = value;
    }
    public bool get_DPP(int active, int passive)
    {
      return this._DPP[active, passive];
    }
    public void set_DPP(int active, int passive, bool value)
    {
      this._DPP[active, passive] = value;
    }
    public bool get_SAC(int active, int passive)
    {
      return this._SAC[active, passive];
    }
    public void set_SAC(int active, int passive, bool value)
    {
      this._SAC[active, passive] = value;
    }
    public bool get_DAC(int active, int passive)
    {
      return this._DAC[active, passive];
    }
    public void set_DAC(int active, int passive, bool value)
    {
      this._DAC[active, passive] = value;
    }
    public bool get_DPC(int active, int passive)
    {
      return this._DPC[active, passive];
    }
    public void set_DPC(int active, int passive, bool value)
    {
      this._DPC[active, passive] = value;
    }
    public bool get_SAR(int active)
    {
      return this._SAR[active];
    }
    public void set_SAR(int active, bool value)
    {
      this._SAR[active] = value;
    }
    public bool get_DAR(int active)
    {
      return this._DAR[active];
    }
    public void set_DAR(int active, bool value)
    {
      this._DAR[active] = value;
    }
    public bool get_DPR(int active)
    {
      return this._DPR[active];
    }
    public void set_DPR(int active, bool value)
    {
      this._DPR[active] = value;
    }
    public bool get_SAT(int active)
    {
      return this._SAT[active];
    }
    public void set_SAT(int active, bool value)
    {
      this._SAT[active] = value;
    }
    public bool get_DAT(int active)
    {
      return this._DAT[active];
    }
    public void set_DAT(int active, bool value)
    {
      this._DAT[active] = value;
    }
    public bool get_DPT(int active)
    {
      return this._DPT[active];
    }
    public void set_DPT(int active, bool value)
    {
      this._DPT[active] = value;
    }
    public bool get_PEPSig(int index)
    {
      return this._PEPSig[index];
    }
    public void set_PEPSig(int index, bool value)
    {
      this._PEPSig[index] = value;
    }
    public double get_BindSig(int index)
    {
      return this._BindSig[index];
    }
    public void set_BindSig(int index, double value)
    {
      this._BindSig[index] = value;
    }
    public int get_LengthSig(int index)
    {
      return this._LengthSig[index];
    }
    public void set_LengthSig(int index, int value)
    {
      this._LengthSig[index] = value;
    }
    public double get_AbortSig(int index)
    {
      return this._AbortSig[index];
    }
    public void set_AbortSig(int index, double value)
    {
      this._AbortSig[index] = value;
    }


    public int KorLeft { get; set; }
    public int KorRight { get; set; }
    public int AbortRange { get; set; }
    public double KorRate { get; set; }
    /// <summary>
    /// RpoCount is separate from the arrays, which stay at five entries whatever value is set;
    /// loops bounded by it need it to be at most 5.
    /// </summary>
    public int RpoCount { get; set; }

    public string get_Rpo(int index)
    {
      return this._Rpo[index];
    }
    /// <summary>
    /// Private, so entry names can change only inside this class; other code reads them through
    /// get_Rpo.
    /// </summary>
    private void set_Rpo(int index, string value)
    {
      this._Rpo[index] = value;
    }


    public bool get_NEPRpo(int index)
    {
      return this._NEPRpo[index];
    }
    public void set_NEPRpo(int index, bool value)
    {
      this._NEPRpo[index] = value;
    }
    public double get_BindRpo(int index)
    {
      return this._BindRpo[index];
    }
    public void set_BindRpo(int index, double value)
    {
      this._BindRpo[index] = value;
    }
    public int get_LeftRpo(int index)
    {
      return this._LeftRpo[index];
    }
    public void set_LeftRpo(int index, int value)
    {
      this._LeftRpo[index] = value;
    }
    public int get_RightRpo(int index)
    {
      return this._RightRpo[index];
    }
    public void set_RightRpo(int index, int value)
    {
      this._RightRpo[index] = value;
    }
    /// <summary>
    /// IndexerName gives this indexer the metadata name RateRpo instead of the default Item, which
    /// is why System.Runtime.CompilerServices is imported. In C# it is still used as config[i], and
    /// i addresses the same entry as the other per-entry accessors.
    /// </summary>
    [IndexerName("RateRpo")]
    public double this[int index]
    {
      get
      {
        return this._RateRpo[index];
      }
      set
      {
        this._RateRpo[index] = value;
      }
    }


    public int PEPover { get; set; }
    public int NEPover { get; set; }
    /// <summary>
    /// Each backing table is created once in the constructor and never replaced, so the sizes stay
    /// 3x3, 3, 6 and 5.
    /// </summary>
    private bool[,] _SAP;
    private bool[,] _DAP;
    private bool[,] _DPP;
    private bool[,] _SAC;
    private bool[,] _DAC;
    private bool[,] _DPC;
    private bool[] _SAR;
    private bool[] _DAR;
    private bool[] _DPR;
    private bool[] _SAT;
    private bool[] _DAT;
    private bool[] _DPT;
    private bool[] _PEPSig;
    private double[] _BindSig;
    private int[] _LengthSig;
    private double[] _AbortSig;
    private string[] _Rpo;
    private bool[] _NEPRpo;
    private double[] _BindRpo;
    private int[] _LeftRpo;
    private int[] _RightRpo;
    private double[] _RateRpo;
  };

}
