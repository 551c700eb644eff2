/*
 * Counts how often each distinct value of one variable occurs across all observations of a
 * container. GetFrequenciesTable walks observations in order and looks each value up in the
 * table's hashtable, keyed by string or by double. It increments an existing entry or adds a new
 * one with count 1. When a new value appears after 100 are already stored, it stops with an
 * emptied table flagged TooManyItems. Otherwise proportions are set from the total N, and the
 * items are sorted by value through the FreqEntry and ValueEntry comparisons.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DSContainer.Browser.Managers;
using DSContainer.Core;
using DSContainer.Core.Variables;
using DSContainer.Formats;
using VelnoTro;

namespace tabulate
{
    public class VarTabulator
    {
        
        public FreqTable GetFrequenciesTable(string filename, string varname)
        {
            // Loads the container with the configured label code page before counting.
            Container dta = ContainerManager.GetContainer(filename, VelnoTro.Config.Configuration.LabelCodePage, null);
            FreqTable t = GetFrequenciesTable(dta, varname);
            return t;
        }

        public FreqTable GetFrequenciesTable(Container container, string varname)
        {
            if (container == null)             
                throw new Exception("Non-empty container required");            

            int varIndex = container.GetVarIndex(varname);
            if (varIndex < 0)
            {
                // An unknown variable returns an empty table whose VariableMissing stays true,
                // because nothing is ever added.
                return new FreqTable(false);
            }

            VariableType varType = container.GetVarType(varname);
            string format = container.GetVarFormat(varname);
            FormatInfo finfo = FormatTranslator.ParseStataFormat(format);
            
            // Labels are flagged only for numeric variables whose value-label set name is
            // non-empty.
            FreqTable t = new FreqTable(varType != VariableType.String && container.GetValueLabelsName(varname) != "");
            t.VariableName = varname;
            // ei is a holder that is replaced only when the lookup misses, and it is used only in
            // that case below.
            FreqEntry ei = new FreqEntry();

            for (int o = 0; o < container.Count; ++o)
            {                
                FreqEntry freq;
                
                if (varType == VariableType.String)
                {
                    string val = (string)container[varname, o];
                    freq = t.HT[val] as FreqEntry;
                    if (freq == null)
                        ei = new FreqEntry()
                        {
                            Entry = new ValueEntry()
                            {
                                IsString = true,
                                StringValue = val
                            }
                        };
                }
                else
                {
                    double dval = container.GetValueAsNumeric(varname, o);
                    // The value is boxed as a double key, so equal numbers share one entry; double
                    // equality also treats NaN as equal to NaN, so NaN values group together.
                    freq = t.HT[dval] as FreqEntry;
                    if (freq == null)
                    {
                        bool missing;
                        ei = new FreqEntry()
                        {
                            Entry = new ValueEntry()
                            {
                                IsString = false,
                                NumericValue = dval,
                                NumericValueFormatted = finfo.Format(dval),
                                NumericValueLabel = container.GetValueAsString(varname, o, finfo, true, out missing)
                            }
                        };
                    }
                }

                if (freq == null)
                {
                    // Example: the 101st distinct value empties Items and returns at once. N then
                    // counts only the rows seen so far, proportions are never set, and HT keeps
                    // its entries.
                    if (!t.CanAddMoreItems())
                    {
                        t.TooManyItems = true;
                        t.Items.Clear();
                        return t;
                    }

                    ei.Freq = 1;
                    t.AddItem(ei);
                }
                else
                {
                    freq.Freq += 1;
                }
                
                t.N += 1;
            }

            // N equals the number of observations counted, so the proportions sum to 1. An empty
            // container adds no items, so no division happens.
            t.NormalizeProportions();
            t.Items.Sort();

            return t;
        }
    }

    public class FreqTable
    {
        public List<FreqEntry> Items;
        public Hashtable HT;
        
        public string FileLabel { get; set; }
        public string VariableName { get; internal set; }
        public double N;
        public bool TooManyItems { get; internal set; }
        public bool VariableMissing { get; internal set; }
        public bool HasLabels { get; private set; }

        public FreqTable(bool hasLabels)
        {
            Items = new List<FreqEntry>();
            HT = new Hashtable();
            HasLabels = hasLabels;

            // This starts true and is cleared by the first AddItem, so a table that receives no
            // values still reads as missing.
            VariableMissing = true;
        }

        public bool CanAddMoreItems()
        {
            // The table holds at most 100 distinct values.
            return Items.Count < 100;
        }

        public void AddItem(FreqEntry item)
        {
            VariableMissing = false;

            Items.Add(item);
            if (item.Entry.IsString)
                HT.Add(item.Entry.StringValue, item);
            else
                HT.Add(item.Entry.NumericValue, item);
        }

        public void NormalizeProportions()
        {
            foreach (FreqEntry item in Items)            
            {
                // Example: Freq 3 with N 12 gives 0.25.
                item.Prop = item.Freq / N;
            }
        }
    }

    public class FreqEntry : IComparable
    {
        public double Freq {get; set;}
        public double Prop {get; set;}
        public ValueEntry Entry { get; set; }

        public FreqEntry()
        {
            Entry = new ValueEntry()
            {
                IsString = false,
                StringValue = null,
                NumericValue = 0
            };

            Freq = 0;
            Prop = 0;
        }        

        public int CompareTo(object obj)
        {
            FreqEntry item = obj as FreqEntry;
            // A null or non-FreqEntry argument counts as smaller, so this entry sorts after it.
            if (item == null) return 1;

            if (item.Entry.IsString != this.Entry.IsString)
                throw new Exception("Can't compare frequency table entries of different variable types");

            return this.Entry.CompareTo(item.Entry);
        }

        /// <summary>
        /// This hides object.ToString rather than overriding it, so only calls made through a
        /// FreqEntry-typed reference reach it.
        /// </summary>
        public new string ToString()
        {
            return Entry.ToString();
        }    
    }

    public class ValueEntry : IComparable
    {
        public bool IsString { get; set; }
        public string StringValue { get; set; }
        public double NumericValue { get; set; }
        public string NumericValueLabel { get; set; }
        public string NumericValueFormatted { get; set; }

        public int CompareTo(object obj)
        {
            ValueEntry item = obj as ValueEntry;
            if (item == null) return 1;

            if (item.IsString != this.IsString) 
                throw new Exception("Can't compare frequency table entries of different variable types");
            
            // Numbers compare by value, with NaN ordered before every other number by
            // double.CompareTo; strings use the culture-sensitive string.CompareTo.
            if (!IsString)
                return this.NumericValue.CompareTo(item.NumericValue);
            else
                return this.StringValue.CompareTo(item.StringValue);
        }

        /// <summary>
        /// This hides rather than overrides the base method; numeric entries return the formatted
        /// text, not the raw value.
        /// </summary>
        public new string ToString()
        {
            if (IsString)                            
                return StringValue;
            else
                return NumericValueFormatted;                
        }
    }
}
