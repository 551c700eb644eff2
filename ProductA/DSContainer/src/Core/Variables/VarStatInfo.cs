/*
 * Holds summary statistics and metadata for one variable: type, name, label, format, mean,
 * standard deviation, range, counts of missing, non-missing and unique values, and value labels.
 * Instances are built empty, from numeric arguments, or by parsing a comma-separated control
 * string. They are compared field by field with IsEqual, which also compares value-label
 * dictionaries by content.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace DSContainer.Core.Variables
{
  public class VarStatInfo
  {
    private VariableType varType;
    private string varName;
    private string varLabel;
    private string format;
    private double mean;
    private double standardDeviation;
    private double min;
    private double max;
    private int numberOfMissings;
    private int numberOfNonMissings;
    private int numberOfUniques;
    private string valueLabelsName;
    private Dictionary<int, string> valueLabels;

    /// <summary>
    /// Positions of each statistic in the control string. Mean, SD, min and max are required, so
    /// the minimum count is four, and the missing count at position 4 is optional. These are public
    /// instance fields, so each object has its own copy.
    /// </summary>
    public int MEAN_INDEX = 0;
    public int SD_INDEX = 1;
    public int MIN_INDEX = 2;
    public int MAX_INDEX = 3;
    public int MISSINGS_INDEX = 4;
    public int CONTROL_VALUES_MIN_COUNT = 4;
    
    public VariableType VarType
    {
      get { return varType; }
      set { varType = value; }
    }

    public string VarName
    {
      get { return varName; }
      set { varName = value; }
    }

    public string VarLabel
    {
      get { return varLabel; }
      set { varLabel = value; }
    }

    public string Format
    {
      get { return format; }
      set { format = value; }
    }

    public double Mean
    {
      get { return mean; }
      set { mean = value; }
    }

    public double StandardDeviation
    {
      get { return standardDeviation; }
      set { standardDeviation = value; }
    }

    public double Min
    {
      get { return min; }
      set { min = value; }
    }

    public double Max
    {
      get { return max; }
      set { max = value; }
    }

    public int NumberOfMissings
    {
      get { return numberOfMissings; }
      set { numberOfMissings = value; }
    }

    public int NumberOfNonMissings
    {
      get { return numberOfNonMissings; }
      set { numberOfNonMissings = value; }
    }

    public int NumberOfUniques
    {
      get { return numberOfUniques; }
      set { numberOfUniques = value; }
    }

    public string ValueLabelsName
    {
      get { return valueLabelsName; }
      set { valueLabelsName = value; }
    }

    public Dictionary<int, string> ValueLabels
    {
      get { return valueLabels; }
      set { valueLabels = value; }
    }

    public VarStatInfo()
    {    
    }

    /// <summary>
    /// NumberOfMissings is set to -1 when no count is given, the same marker the string constructor
    /// uses when the fifth part is absent.
    /// </summary>
    public VarStatInfo(double mean, double standardDeviations, double min, double max)
    {
      Mean = mean;
      StandardDeviation = standardDeviations;
      Min = min;
      Max = max;

      NumberOfMissings = -1;
    }

    public VarStatInfo(double mean, double standardDeviations, double min, double max, int numberOfMissings)
    {
      Mean = mean;
      StandardDeviation = standardDeviations;
      Min = min;
      Max = max;

      NumberOfMissings = numberOfMissings;
    }

    /// <summary>
    /// Doubles are parsed in invariant culture, so '.' is the decimal separator. For example,
    /// "1.5,0.2,0,3" gives mean 1.5, SD 0.2, min 0, max 3 and NumberOfMissings -1. A null string
    /// throws when Split is called.
    /// </summary>
    public VarStatInfo(string varName, string controlValuesString)
    {
      VarName = varName;

      string[] statValues = controlValuesString.Split(new char[]{','});

      // Fewer than four parts throws ArgumentException; any parts after the fifth are ignored.
      if (statValues.Length < CONTROL_VALUES_MIN_COUNT)
        throw new ArgumentException("Invalid string", "controlValues");

      Mean = Convert.ToDouble(statValues[MEAN_INDEX], CultureInfo.InvariantCulture);
      StandardDeviation = Convert.ToDouble(statValues[SD_INDEX], CultureInfo.InvariantCulture);
      Min = Convert.ToDouble(statValues[MIN_INDEX], CultureInfo.InvariantCulture);
      Max = Convert.ToDouble(statValues[MAX_INDEX], CultureInfo.InvariantCulture);

      // A fifth part, if present, must convert to an integer or Convert throws; for example,
      // "1.5,0.2,0,3,7" sets the missing count to 7.
      NumberOfMissings = statValues.Length > MISSINGS_INDEX ? Convert.ToInt32(statValues[MISSINGS_INDEX]) : -1;
    }

    /// <summary>
    /// Uses == on the doubles, so a NaN in either object makes the result false; passing null for
    /// info throws.
    /// </summary>
    public bool IsEqual(VarStatInfo info) 
    {
      return (info.VarType == VarType)
        && (info.VarName == VarName)
        && (info.Format == Format)
        && (info.Mean == Mean)
        && (info.StandardDeviation == StandardDeviation)
        && (info.Min == Min)
        && (info.Max == Max)
        && (info.NumberOfMissings == NumberOfMissings)
        && (info.NumberOfNonMissings == NumberOfNonMissings)
        && (info.NumberOfUniques == NumberOfUniques)
        && (info.VarLabel == VarLabel)
        && AreLabelsEqual(info);
    }

    /// <summary>
    /// Two null dictionaries match and a single null does not. Otherwise, equal counts plus every
    /// key of info mapping to the same label here means both sets hold the same pairs.
    /// </summary>
    private bool AreLabelsEqual(VarStatInfo info)
    {
      if (info.ValueLabels == null && null == ValueLabels)
        return true;

      if (info.ValueLabels == null || null == ValueLabels)
        return false;      

      if (info.ValueLabels.Count != ValueLabels.Count)
        return false;

      foreach (KeyValuePair<int, string> pair in info.ValueLabels)
      {
        string label;
        if (!ValueLabels.TryGetValue(pair.Key, out label) || label != pair.Value)
          return false;
      }
      
      return true;
    }
  }
}
