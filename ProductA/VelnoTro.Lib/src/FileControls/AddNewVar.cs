/*
 * A dialog that builds a new variable from an expression and an optional label, then hands the
 * generation to the delegate passed in by the caller. Generate is enabled only while VarGenerator
 * accepts the expression for the current dataset. Generate locks the inputs, shows the progress
 * bar and passes container_Progress to the delegate as its progress callback. Escape or closing
 * the form sets _stopFlag, and that callback turns the flag into a one-time stop signal. The form
 * ends with DialogResult.OK only when the delegate reports success.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VelnoTro.Config;
using VelnoTro.Core.Interfaces;
using VelnoTro.Lib.Data;
using VelnoTro.Utils;
using DSContainer.Browser;
using DSContainer.Browser.Managers;
using DSContainer.Calculators;
using DSContainer.Core;
using VelnoTro.Local;

namespace VelnoTro.Lib.FileControls
{
  public partial class AddNewVar : Form, IDialogOwner
  {
    private IVelnotroFile[] AllDatasets { get; set; }
    /// <summary>
    /// Index into AllDatasets of the dataset the dialog works on; UpdateGenerateControls and
    /// Generate read AllDatasets[CurrentIndex], so it must be in range.
    /// </summary>
    private int CurrentIndex { get; set; }
    private readonly string UserDatasetLabel;
    public string GeneratedVar { get; private set; }
    public string GenerateExpression { get; private set; }
    public string GeneratedVarLabel { get; private set; }
    /// <summary>
    /// Read live from the checkbox, so callers see its state at the moment they ask.
    /// </summary>
    public bool GenerateInAllFiles { get { return applyToAllDatasets.Checked; } }

    private readonly IDialogOwner DialogOwner;
    private PerformGenerationDelegate _performGeneration;
    private HotkeyManager _formKeys;
    private HotkeyManager _textboxesKeys;
    /// <summary>
    /// Set by Escape during progress or by closing with a Cancel result; cleared by
    /// container_Progress when it reports the stop.
    /// </summary>
    private bool _stopFlag;

    public AddNewVar(IDialogOwner owner, String userDatasetLabel, IEnumerable<IVelnotroFile> allDatasets, int currentIndex, PerformGenerationDelegate performGeneration)
    {
      UserDatasetLabel = userDatasetLabel;
      AllDatasets = new List<IVelnotroFile>(allDatasets).ToArray();
      CurrentIndex = currentIndex;
      DialogOwner = owner;
      _performGeneration = performGeneration;
      // RightToLeft settings are copied from the owner before InitializeComponent, so the controls
      // are created with the owner's layout direction.
      if (owner != null)
      {
        RightToLeft = owner.RightToLeft;
        RightToLeftLayout = owner.RightToLeftLayout;
      }
      InitializeComponent();
      // The "apply to all" option is shown only when there is more than one dataset;
      // UpdateGenerateControls then decides whether it is enabled.
      applyToAllDatasets.Visible = AllDatasets != null && AllDatasets.Length > 1;
      UpdateGenerateControls();
      LocalizeControls();
      SetTitle();
      InitKeyManagers();
      this.HelpRequested += new HelpEventHandler(AddNewVar_HelpRequested); 
      StartPosition = FormStartPosition.CenterParent;
    }

    private static void AddNewVar_HelpRequested(object sender, HelpEventArgs hlpevent)
    {
      HelpHelper.ShowHelpFile(null, "740");
    }

    private void LocalizeControls()
    {
      generate.Text = GetLabel("Generate");
      cancel.Text = GetLabel("Cancel");
      expressionLabel.Text = GetLabel("Expression");
      applyToAllDatasets.Text = GetLabel("ApplyToAllDatasets");
      varLabelLabel.Text = GetLabel("Label");
      CueProvider.SetCue(expression, GetLabel("ExpressionCue"));
      CueProvider.SetCue(varLabelValue, GetLabel("LabelCue"));
      exampleLabel.Text = GetLabel("ExpressionExample");
    }

    private void SetTitle()
    {
      string label = GetLabel("Title");
      // Works out how many characters of the dataset label fit in the title, then fills the title
      // format's placeholder with the label truncated to that length.
      int maxUserdataLength = BrowserUtils.GetMaxSpringInTitleLength(this, label);
      Text = String.Format(label, BrowserUtils.TruncateLabel(UserDatasetLabel, maxUserdataLength));
    }

    private static string GetLabel(string key)
    {
      // Replaces literal backslash-n sequences in the localized text with real newlines, which
      // lets multi-line texts such as the expression examples be stored on one line.
      return TEXT.GetValue("Interface", "AddNewVar", key).Replace(@"\n", "\n");
    }
    #region Hotkeys

    private void InitKeyManagers()
    {
      _formKeys = new HotkeyManager
        {
          {Keys.Escape, () =>
            {
              // While a generation runs, Escape asks it to stop instead of closing the form.
              if (progress.Visible)
                _stopFlag = true;
              else 
                Close();
            }
          },
          {Keys.L | Keys.Alt, () => varLabelValue.Focus()},
          {Keys.E | Keys.Alt, () => expression.Focus()},
          { Keys.Y | Keys.Alt, () =>
            {
              if (applyToAllDatasets.Enabled) applyToAllDatasets.Checked = !applyToAllDatasets.Checked;
            }
          },
        };

      _textboxesKeys = new HotkeyManager
        {
          {Keys.Return, () =>
            {
              if (generate.Enabled) Generate();
            }
          },
          {Keys.A | Keys.Control, (object sender) => (sender as TextBox).SelectAll()},
        };
    }

    private void form_KeyDown(object sender, KeyEventArgs e)
    {
      _formKeys.ProcessEvent(sender, e);
    }

    private void textBoxes_KeyDown(object sender, KeyEventArgs e)
    {
      _textboxesKeys.ProcessEvent(sender, e);
    }
    #endregion

    private void form_Shown(object sender, EventArgs e)
    {
      expression.Focus();
    }

    private void generate_Click(object sender, EventArgs e)
    {
      Generate();
    }

    private void cancel_Click(object sender, EventArgs e)
    {
      Close();
    }

    private void form_RightToLeftChanged(object sender, EventArgs e)
    {
      RightToLeftLayout = RightToLeft == RightToLeft.Yes;
      progress.RightToLeftLayout = RightToLeftLayout;
    }

    private void Generate()
    {
      Dictionary<String, bool> stateStorage = new Dictionary<string, bool>();
      try
      {
        // The same stateStorage is filled here and read back in the finally block, so the controls
        // return to their earlier states even if generation throws.
        DisableDuringProgress(true, stateStorage);
        progress.Visible = true;
        progress.Value = 0;
        GenerateExpression = expression.Text.Trim();
        GeneratedVarLabel = varLabelValue.Text.Trim();
        // The variable name is the text before the first '='; for example, "z = foreign if mpg =
        // 19" gives "z". An expression without '=' is used whole.
        GeneratedVar = GenerateExpression.Split('=')[0].Trim();
        
        List<IVelnotroFile> files = new List<IVelnotroFile>();
        // Enabled is also checked, so a box left ticked but disabled falls back to the current
        // dataset alone.
        if (applyToAllDatasets.Checked && applyToAllDatasets.Enabled)
        {
          //Дополнительно посчитать, если во всех датасетах
          for (int i = 0; i < AllDatasets.Length; i++)
          {
            files.Add(AllDatasets[i]);
          }
        }
        else
        {
          files.Add(AllDatasets[CurrentIndex]);
        }
        using (ProgressStep progressStep = new ProgressStep(container_Progress))
        {
          bool computed = _performGeneration(files.ToArray(), progressStep, GeneratedVar, GenerateExpression, GeneratedVarLabel);
          if (computed)
            DisplaySuccessfullMessage(GeneratedVar);
          // On a form shown modally, setting DialogResult also closes it.
          DialogResult = computed ? DialogResult.OK : DialogResult.Cancel;
        }
      }
      finally
      {
        DisableDuringProgress(false, stateStorage);
        progress.Visible = false;
      }
    }

    private void DisplaySuccessfullMessage(string varName)
    {
      MessageBoxEx.Show(this, string.Format(GetLabel("VarIsGenerated"), varName), GetLabel("Information"));
    }

    private bool container_Progress(Container container, int percentCompleted)
    {
      BrowserUtils.SetProgressValue(progress, percentCompleted);
      // Pumping messages here lets Escape and the Cancel close reach the form while the delegate
      // is running, so they can set _stopFlag.
      Application.DoEvents();
      if (_stopFlag)
      {
        // The flag is cleared as it is reported, so the next run does not stop at once.
        _stopFlag = false;
        return false;
      }
      return true;
    }

    private void form_FormClosing(object sender, FormClosingEventArgs e)
    {
      // The Cancel button and the window's close both give a Cancel result, which also asks a
      // running generation to stop.
      if (DialogResult.Cancel == DialogResult)
        _stopFlag = true;
    }

    private void DisableDuringProgress(bool disableNotRestore, Dictionary<String, bool> stateStorage)
    {
      if (disableNotRestore)
      {
        stateStorage["expression.Enabled"] = expression.Enabled;
        stateStorage["generate.Enabled"] = generate.Enabled;
        stateStorage["cancel.Enabled"] = cancel.Enabled;
        stateStorage["varLabelValue.Enabled"] = varLabelValue.Enabled;
        expression.Enabled = false;
        generate.Enabled = false;
        cancel.Enabled = false;
        varLabelValue.Enabled = false;
      }
      else
      {
        // Restoring reads keys written by the earlier disabling call; calling it without that call
        // would throw KeyNotFoundException.
        expression.Enabled = stateStorage["expression.Enabled"];
        generate.Enabled = stateStorage["generate.Enabled"];
        cancel.Enabled = stateStorage["cancel.Enabled"];
        varLabelValue.Enabled = stateStorage["varLabelValue.Enabled"];
      }
    }

    private void expression_TextChanged(object sender, EventArgs e)
    {
      UpdateGenerateControls();
    }

    private void UpdateGenerateControls()
    {
      // Generate checks the expression against the current dataset. "Apply to all" needs more than
      // one dataset and uses the overload that takes the whole array.
      generate.Enabled = VarGenerator.IsExpressionApplicable(expression.Text, AllDatasets[CurrentIndex]);
      applyToAllDatasets.Enabled = AllDatasets != null && AllDatasets.Length > 1 && VarGenerator.IsExpressionApplicable(expression.Text, AllDatasets);
    }
  }
}
