/*
 * Holds the state of one tables module: its name, message store, control state, current node, last
 * stats, FREQ and SE flags and busy flag, plus the table list and hierarchy as public fields.
 */
using System;
using System.Collections.Generic;
using VelnoTro.Core;
using VelnoTro.Core.Interfaces;
using VelnoTro.Core.Tables;
using VelnoTro.Lib;
using VelnoTro.Library.TablesRelated;

namespace VelnoTro.Modules
{
    public class TablesModel
    {
        #region Public Properties

        public String ModuleName { get; set; }

        public MessagesStoreExt Messages { get; set; }

        public VelnoTro_TablesControl_States State { get; set; }

        public ILogicalNode CurrentNode { get; set; }

        public TableTreeStats LastStats { get; set; }

        public bool FREQ { get; set; }

        public bool SE { get; set; }

        public bool ModuleIsBusy { get; set; }

        #endregion

        #region Public Fields

        public List<IVelnotroTable> Tables;

        public ILogicalNode TablesHierarchy;

        #endregion

        #region Constructor

        /// <summary>
        /// The module tag is read once here, and the message store is built from it, so reassigning
        /// ModuleName later does not rebuild Messages. TablesHierarchy and CurrentNode stay null
        /// until a caller sets them.
        /// </summary>
        public TablesModel()
        {
            Tables = new List<IVelnotroTable>();
            LastStats = new TableTreeStats();

            ModuleName = VariablesDispatcher.ActiveModuleTag;

            Messages = new MessagesStoreExt(ModuleName);
        }

        #endregion
    }
}
