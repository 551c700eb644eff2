/*
 * Holds survey-design settings as public fields. The constructor sets the three variable-name
 * arrays to empty so they can be iterated without null checks, while the string fields start as
 * null.
 */
using System;

namespace VelnoTro.Core
{
    public class StataSurveySetting
    {
         public string[] UnitsVars;
         public string[] StrataVars;
         public string[] FinpopVars;
         public string BrrVars;
         public string JkrVars;

         public Boolean FayAdjust;
         public decimal Fay;
         public int VarianceMethod = 0;
         public bool UseMse;
         public string PoststrataVar;
         public String PoststratumWeightVar;
        
        public StataSurveySetting() {
            UnitsVars = new string[0];
            StrataVars = new string[0];
            FinpopVars = new string[0];
        }
    }   
}
