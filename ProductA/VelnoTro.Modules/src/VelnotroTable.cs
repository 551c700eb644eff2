using System;
using VelnoTro.Core.Tables;

namespace VelnoTro.Modules
{
    /// <summary>
    /// One table of a module's tree: its properties (name, condition, custom settings), whether
    /// it is feasible and selected, and the status and times of its last computation.
    /// </summary>
    public class VelnotroTable : IVelnotroTable
    {
        public string ModuleName { get; private set; }

        public VelnotroTable(string moduleName, string tableTag)
        {
            ModuleName = moduleName;
            TableProperties = new VelnotroTableProperties { Name = tableTag, Condition = string.Empty };
            Status = TableStatus.TabStatusUnknown;
        }

        public TableStatus Status { get; set; }

        public bool TableComputed
        {
            get { return Status == TableStatus.TabStatusSuccess; }
        }

        public bool Feasible { get; set; }

        public bool Selected { get; private set; }

        public bool HasCondition
        {
            get { return !string.IsNullOrEmpty(TableProperties.Condition); }
        }

        public VelnotroTableProperties TableProperties { get; set; }

        public double ComputationsDuration
        {
            get { return (TimeComputationsFinished - TimeComputationsStarted).TotalSeconds; }
        }

        public void SetSelectedStatus(bool value)
        {
            Selected = value;
        }

        public DateTime TimeComputationsStarted { get; set; }
        public DateTime TimeComputationsFinished { get; set; }
    }
}
