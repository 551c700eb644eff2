/*
 * Plain data holder for a condition's text and its group and feasibility flags.
 */
namespace VelnoTro.Core.BasicControls
{
    ////Basic controls
    public class ConditionInfo : Interfaces.IConditionInfo
    {
        public bool IsGroup { get; set; }
        public string ConditionText { get; set; }
        public bool IsFeasible { get; set; }
    }
}
