/*
 * Builds the input tabs for this module and keeps the enabled state of its controls in step with
 * the values the user picks. Once the parent module is attached, the code fills the program list,
 * tags the grid and listens for level changes and tag generation. After a load, and whenever the
 * welfare-type, total-consumption or welfare-aggregate inputs change, StateUpdate turns those
 * values into a form state from 1 to 6. UpdateStateOfControls then enables or disables the
 * dependent controls for that state. The poverty-line radio switches between the absolute-line and
 * relative-line controls.
 */
using System;
using System.Windows.Forms;
using VelnoTro.Core.Interfaces;
using VelnoTro.Library;
using VelnoTro.Library.Invisible;
using VelnoTro.Local;

namespace VelnoTro.Modules.SP {
  //input for SP

  public partial class InputTabs : BaseInputTabs, IInputTabs {
    readonly VarsListener _listener = new VarsListener();
    /// <summary>
    /// Shared with tabControl1; the order of images added here is what the tab ImageIndex values
    /// refer to.
    /// </summary>
    readonly ImageList _icons = new ImageList();

    public InputTabs() {
      InitializeComponent();
      SetIcons();
    }

    void SetIcons() {
      _icons.Images.Add(Properties.Resources.Home);
      _icons.Images.Add(Properties.Resources.PiggyBank);
      _icons.Images.Add(Properties.Resources.Basket);

      // Indices 0, 1 and 2 match the three Add calls above, so reordering them reassigns the tab
      // icons.
      tabControl1.ImageList = _icons;
      tab_Main.ImageIndex = 0;
      tab_Programs.ImageIndex = 1;
      tab_Consum.ImageIndex = 2;
    }

    public TabControl InputPages => tabControl1;

    public void Localize() {
      // A null module tag becomes an empty prefix, so localization still runs.
      string tPrefix = this.ParentModule.ThisModuleProto.ModuleTag ?? string.Empty;
      Local.TEXT.LocalizeControls(tPrefix,
           GB_NUMQUANT, groupBox1, GB_WELFAGGR, GB_RPLINE, GB_HHVARS, tab_Main, tab_Programs, tab_Consum);
    }

    public override void SetParentModule(IModuleExt value) {
      // The base call must come first, because the lines below read ParentModule.
      base.SetParentModule(value);
      InitializeSPPrograms();
      newGridInput1.TagVelnotro = "LBFT";
      ParentModule.LevelChanged += LevChangedHandle;
      ParentModule.GenerateTags += this.ParentModule_GenerateTags;
    }

    string ParentModule_GenerateTags(string existingTags) {
      // Pads with spaces, appends tokens, then trims. For example, existing "A" with a non-empty
      // grid gives "A MONEY INDPRG", and empty existing tags with an empty grid give "INDPRG".
      string tags = " " + existingTags + " ";
      if (newGridInput1.RowCount > 0) {
        tags += "MONEY ";
      }
      tags += "INDPRG ";
      return tags.Trim();
    }

    protected override void ParentModule_AfterLoad(object sender, EventArgs e) {
      base.ParentModule_AfterLoad(sender, e);
      // Re-applies the enabled states to match the values that were just loaded, since their
      // change handlers may not reflect them yet.
      this.SetPLines();
      this.StateUpdate();
    }

    private void InitializeSPPrograms() {
      // One ProgramSP per program tag, each constructed with its index.
      int nProg = ProgramSP.GetProgTags().Length;
      this._allPrograms = new ProgramSP[nProg];
      for (int i = 0; i < nProg; i++) {
        _allPrograms[i] = new ProgramSP(i);
      }
    }

    public void LevChangedHandle(int newLevel) {
      // Level 1 enables HEAD and disables HHSZ; any other level does the reverse. Feasibility is
      // rechecked afterwards.
      Var_HHSZ.Enabled = (newLevel != 1);
      Var_HEAD.Enabled = (newLevel == 1);
      ParentModule.UpdateFeasibility("USER");
    }

    private ProgramSP[] _allPrograms;
    void NewGridInput1GridValuesChanged(object sender, GridInput.GridValueChangedArgs e) {
    }

    void RbWatypeInputTextChanged(object sender, EventArgs e) {
      StateUpdate();
    }

    void VarTotconsInputTextChanged1(object sender, EventArgs e) {
      StateUpdate();
    }

    void VarWelaggInputTextChanged(object sender, EventArgs e) {
      StateUpdate();
    }

    void StateUpdate() {
      // Only the total is trimmed, so a whitespace-only aggregate still counts as entered.
      // Example: WATYPE other than MONWA, total "x" and aggregate "" give state 5.
      var tot = Var_TOTCONS.StringValue.Trim();
      var agg = Var_WELAGG.StringValue;

      int formState;
      if (RB_WATYPE.StringValue == "MONWA") {
        formState = (tot == String.Empty) ? 1 : 2;
      } else {
        if (tot == String.Empty) {
          formState = (agg == String.Empty) ? 3 : 4;
        } else {
          formState = (agg == String.Empty) ? 5 : 6;
        }
      }
      this.UpdateStateOfControls(formState);
    }

    void UpdateStateOfControls(int formState) {

      // A state outside 1 to 6 matches no case and leaves every control as it was.
      switch (formState) {

      case 1:
      //You must either enter an aggregate that represents welfare or put in the total consumption to be able to calculate welfare
        Var_ADEQ.Enabled = false;
        Var_WELAGG.Enabled = false;
        RG_PRETRADJ.Enabled = false;
        RG_NQUANT.Enabled = false;
        CKB_WRQUANTS.Enabled = false;
        break;

      case 2:
      //money metric welfare
        Var_ADEQ.Enabled = true;
        Var_WELAGG.Enabled = false;
        RG_PRETRADJ.Enabled = true;
        RG_NQUANT.Enabled = true;
        CKB_WRQUANTS.Enabled = true;
        break;


      case 3:
      //The welfare aggregate is inputted but there's no consumption spefied
        Var_ADEQ.Enabled = false;
        Var_WELAGG.Enabled = true;
        RG_PRETRADJ.Enabled = false;
        RG_NQUANT.Enabled = false;
        CKB_WRQUANTS.Enabled = false;
        break;

      case 4:
      //The welfare aggregate is inputted but there's no consumption spefied
        Var_ADEQ.Enabled = false;
        Var_WELAGG.Enabled = true;
        RG_PRETRADJ.Enabled = false;
        RG_NQUANT.Enabled = true;
        CKB_WRQUANTS.Enabled = false;
        break;

      case 5:
      //Both consumption and the welfare aggregate are specified.
        Var_ADEQ.Enabled = false;
        Var_WELAGG.Enabled = true;
        RG_PRETRADJ.Enabled = false;
        RG_NQUANT.Enabled = false;
        CKB_WRQUANTS.Enabled = false;
        break;

      case 6:
      //Both consumption and the welfare aggregate are specified.
        Var_ADEQ.Enabled = false;
        Var_WELAGG.Enabled = true;
        RG_PRETRADJ.Enabled = true;
        RG_NQUANT.Enabled = true;
        CKB_WRQUANTS.Enabled = false;
        break;

      }
    }

    void UnboxedRadioInput1InputTextChanged(object sender, EventArgs e) {
      this.SetPLines();
    }

    /// <summary>
    /// A value other than ABS or REL changes nothing, so the previous enabled states remain.
    /// </summary>
    private void SetPLines() {
      string pline = RG_PLINETYP.StringValue;
      if (pline == "ABS") {
        Var_PLINE.Enabled = true;
        CMBO_RPLINE.Enabled = false;
        NUM_RPLINE.Enabled = false;
      }
      if (pline == "REL") {
        Var_PLINE.Enabled = false;
        CMBO_RPLINE.Enabled = true;
        NUM_RPLINE.Enabled = true;
      }
    }
  }
}
