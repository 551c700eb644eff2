/*
 * Adapts an RHS_Alternative control to the IRHSView and IRHSControl interfaces by handing out its
 * generate button, check boxes, tree, output grid, description box and progress indicator. The
 * constructor wires the two check boxes so their CheckedChanged events are re-raised as
 * FreqChanged and SEChanged, carrying the new checked state. The page-switching and preview
 * methods do nothing, and Localize passes straight through to the wrapped control.
 */
using System.Windows.Forms;
using VelnoTro.Core;
using VelnoTro.Core.Interfaces;

// ReSharper disable RedundantNameQualifier
// ReSharper disable RedundantOverridingMember
// ReSharper disable ConvertPropertyToExpressionBody
namespace VelnoTro.Modules
{

    internal class RHS_Alt2View : IRHSView, IRHSControl
    {
        private readonly TablesStatsDisplay _statsDisplay;
        private readonly RHS_Alternative _rhs;

        public RHS_Alt2View(RHS_Alternative rhs)
        {
            _rhs = rhs;
            // The stats display draws into the tree panel's TreeBox, so DF_Tree must be non-null
            // here. The casts below throw InvalidCastException unless FpCheckFREQ and FpCheckSE
            // are CheckBox instances.
            _statsDisplay = new TablesStatsDisplay { DisplayControl = _rhs.DF_Tree.TreeBox };
            ((CheckBox)CB_Freq).CheckedChanged += RHSAlt2ViewCheckedChangedFreq;
            ((CheckBox)CB_SE).CheckedChanged += RHSAlt2ViewCheckedChangedSE;
        }

        private void RHSAlt2ViewCheckedChangedFreq(object sender, System.EventArgs e)
        {
            // Copying the delegate to a local before the null check keeps a handler removed in
            // between from causing a null call.
            var f = FreqChanged;
            if (f != null) { f(((CheckBox)CB_Freq).Checked); }
        }

        private void RHSAlt2ViewCheckedChangedSE(object sender, System.EventArgs e)
        {
            var f = SEChanged;
            if (f != null) { f(((CheckBox)CB_SE).Checked); }
        }

        public Button GenerateTablesBtn
        {
            get { return _rhs.FpGenerateButton; }
        }

        public Control CB_SE
        {
            get { return _rhs.FpCheckSE; }
        }

        public Control CB_Freq
        {
            get { return _rhs.FpCheckFREQ; }
        }

        public event BoolDel SEChanged;
        public event BoolDel FreqChanged;

        public event System.EventHandler Resize;

        public event System.EventHandler ShowHint;

        public event System.EventHandler ClearHint;


        public void SwitchToMessages()
        {
        }

        public void SwitchToDescription()
        {
        }

        public void Localize()
        {
            _rhs.Localize();
        }

        public void SwitchToCustomTablePreviewPage()
        {
        }

        public void HideCustomTablePreviewPage()
        {
        }

        public void ShowCustomTablePreviewPage()
        {
        }

        public MessagesGrid.IMessagesStoreVisualizer AMessagesGrid
        {
            // A dock panel may be absent, in which case these accessors return null instead of
            // throwing.
            get { return _rhs.DF_Output == null ? null : _rhs.DF_Output.MessagesGrid1; }
        }

        public IConditionEditor AConditionEditor
        {
            get { return _rhs.FpConditionEditor; }
        }

        public ITreeDisplayingComponent ATree
        {
            get { return _rhs.DF_Tree == null ? null : _rhs.DF_Tree.ExtendedTree1; }
        }

        public IDescriptionListener AListener
        {
            get { return _rhs.DF_Description == null ? null : _rhs.DF_Description.TextBox1; }
        }

        public ITablesStatsDisplay AStatsDisplay
        {
            // Returns null without the tree panel, because _statsDisplay draws into that panel's
            // tree box.
            get { return _rhs.DF_Tree == null ? null : _statsDisplay; }
        }

        public IProgressIndicator AProgressIndicator
        {
            get { return _rhs.FpSquareProgress; }
        }
    }
}
