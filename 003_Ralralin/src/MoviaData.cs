/*
 * Builds averaged reference values from parameter records, and stores subject categories keyed by
 * name. The averaging has to run in order: BeginUpdate empties Parameters, resets Count and
 * creates the count table; AddRecord sums every present value per column and data slot and counts
 * it; EndUpdate divides each sum by its count and sorts by column. AddRecord only works after
 * BeginUpdate, because valueCounts starts out null.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO.Compression;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Xml.Serialization;
using System.Windows.Forms;

using System.Linq;
using System.Runtime.CompilerServices;

namespace Ralralin
{
  namespace DB
  {
  
public class SpatioTempParamRef
{
  public    ICollection<RealData4> Parameters { get; set; }
  [MethodImpl(MethodImplOptions.NoInlining)]
  public void OrderParameters() { OrderingParameters(); }
	[MethodImpl(MethodImplOptions.NoInlining)]
	void OrderingParameters()
	{
		// ToList takes a copy before Clear, since the deferred query would otherwise enumerate the
		// collection being emptied.
		var ordered = Parameters.OrderBy(p => p.Column).ToList();
		Parameters.Clear();
		foreach (var p in ordered)
			Parameters.Add(p);
	}
	
  /// <summary>
  /// How many values each parameter column's data holds, while records are added.
  /// </summary>
  [NotMapped]
  Dictionary<int, int[]> valueCounts;

  /// <summary>
  /// The parameters become the means of those of the records added until EndUpdate.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  public void BeginUpdate() { Parameters.Clear(); Count = 0; valueCounts = new Dictionary<int, int[]>(); }
  
  /// <param name="stp"></param>
  [MethodImpl(MethodImplOptions.NoInlining)]
  public void AddRecord(Ralralin.DB.SpatioTempParam stp)
  {
    Count++;
    // Keeps the first non-null record name; later names are ignored.
    Name = Name ?? stp.Name;
    foreach (RealData4 p in stp.Parameters)
    {
      // Finds this column's running sum by a linear search over the parameters built so far.
      RealData4 mean = Parameters.FirstOrDefault(r => r.Column == p.Column);
      if (mean == null)
      {
        // The new entry takes this reference's Side, not the record's.
        mean = new RealData4 { Column = p.Column, ParameterName = p.ParameterName, Side = Side };
        Parameters.Add(mean);
        // One counter per data slot, so slots that some records leave empty are averaged over only
        // the records that filled them.
        valueCounts[p.Column] = new int[RealData4.MaxDataCount];
      }
      for (int i = 0; i < RealData4.MaxDataCount; i++)
        if (p.GetDataValue(i) is decimal value)
        {
          // A slot with no sum yet counts as 0. For example, records with 2 and 4 in slot 0 give a
          // sum of 6 and a count of 2.
          mean.SetDataValue(i, (mean.GetDataValue(i) ?? 0) + value);
          valueCounts[p.Column][i]++;
        }
    }
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void EndUpdate()
  {
    // Slots whose count is 0 are never set, so they keep whatever they held; continuing the
    // example, slot 0 becomes 6 / 2 = 3.
    foreach (RealData4 mean in Parameters)
      for (int i = 0; i < RealData4.MaxDataCount; i++)
        if (valueCounts[mean.Column][i] > 0)
          mean.SetDataValue(i, mean.GetDataValue(i) / valueCounts[mean.Column][i]);
    // Sorting comes last, after the averaging has added any new columns.
    OrderParameters();
  }

	[MethodImpl(MethodImplOptions.NoInlining)]
	void OrderingParameters2() { }
	[Key, Required]
	public int SpatioTempParamRefId { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
	[Required]
	public Side Side { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
	public string Name  { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
	[Required]
	public int Count { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
	/// <summary>
	/// Names the reference row in messages: side, name and count.
	/// </summary>
	[NotMapped]
	public string SpatioTempParamRefUE => $"{Side} {Name} ({Count})";
  /// <summary>
  /// Starts Parameters as an empty HashSet, so that AddRecord can add entries straight away.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  protected SpatioTempParamRef() { Parameters = new HashSet<RealData4>(); }

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static SpatioTempParamRef CreateSpatioTempParamRefUnsafe() { return new SpatioTempParamRef(); }

  /// <summary>
  /// Adds itself to the reference's SpatioTempParamRefs, but only when both the reference and that
  /// collection are non-null.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  public SpatioTempParamRef(Side side, int count, GaitReference _gaitreference0) : this() { Side = side; Count = count; _gaitreference0?.SpatioTempParamRefs?.Add(this); }
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static SpatioTempParamRef Create(Side side, int count, GaitReference _gaitreference0) { return new SpatioTempParamRef(side, count, _gaitreference0); }
}
public class SubjectCategory
{
  /// <param name="categoryName"></param>
  /// <param name="group"></param>
  /// <param name="subGroup"></param>
  /// <param name="description"></param>
  [MethodImpl(MethodImplOptions.NoInlining)]
  public SubjectCategory(string categoryName, string group = null, string subGroup = null, string description = null)
  {
    CategoryName = categoryName;
    Group = group;
    SubGroup = subGroup;
    Description = description;
  }
  
  /// <param name="category"></param>
  [MethodImpl(MethodImplOptions.NoInlining)]
  public void Copy(SubjectCategory category)
  {
    // Also overwrites the key CategoryName, which outside the class can only be set through this
    // method or the constructor.
    CategoryName = category.CategoryName;
    Group = category.Group;
    SubGroup = category.SubGroup;
    Description = category.Description;
  }
  
  [MethodImpl(MethodImplOptions.NoInlining)]
  public SubjectCategory() { }

	[Required, Key]
	public string CategoryName { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
	public string Group  { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
	public string SubGroup  { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
	public string Description  { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

	/// <summary>
	/// Archived entries stay for old records; default entries are offered first.
	/// </summary>
	public bool? IsArchive { get; set; }
	public bool? IsDefault { get; set; }
}
  }
}
