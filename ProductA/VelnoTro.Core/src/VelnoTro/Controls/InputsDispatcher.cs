/*
 * Keeps one process-wide registry of input controls and lets callers act on the controls of one
 * module at a time. A module is made active with SetActiveModule, and each control that registers
 * afterwards is bound to that module, so the active module must be set before its controls
 * register. Almost every public operation walks the shared list in registration order and filters
 * it with InputBelongsToModule. That filter matches the bound module's name to the given tag,
 * ignoring case. The matching controls are then found by tag to read values, set errors or
 * highlight, or are saved to or loaded from an INI file.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using VelnoTro.Config;
using VelnoTro.Core;
using VelnoTro.Core.Interfaces;
using VelnoTro.Utils;

namespace VelnoTro.Controls
{
	public class InputsDispatcher
	{
		/// <summary>
		/// Registered controls in registration order, cast to IInputControl by every reader; it is
		/// created together with the singleton, so it is never null.
		/// </summary>
		private ArrayList _subscribers;

		/// <summary>
		/// The lazily created singleton behind all static members.
		/// </summary>
		private static InputsDispatcher _i;

		/// <summary>
		/// Called when a control's value changes. Grid controls keep their error state here, while
		/// other controls have theirs cleared; the owning module, if any, then drops its error for
		/// this tag and runs its generic field handler.
		/// </summary>
		public static void InputsChanged(IInputControl c)
		{
			if (!(c is IInputGridControl))
			{
				c.ClearErrorCondition();
			}
			IModule m = c.AssignedParentModule;
			if (m != null)
			{
				m.CancelErrorForInput(c.TagVelnotro);
				m.FieldEventGeneric(c.TagVelnotro);
			}
		}

		public static void SetActiveModule(IModule m)
		{
			GetInputsDispatcher().ActiveModule = m;
		}

		public static string GetActiveModuleTag()
		{
			// Reads the tag from VariablesDispatcher rather than from ActiveModule, and falls back
			// to a fixed tag when it is null or empty.
			string result = VariablesDispatcher.ActiveModuleTag;
			if (string.IsNullOrEmpty(result))
			{
				result = @"poverty";
			}
			return result;
		}

		static void CheckUnique()
		{
			//здесь проверяется, что у всех input-объектов теги различные (уникальные).
			for (int i = 0; i < AllSubscribers.Count; i++)
			{
				for (int j = i+1; j < AllSubscribers.Count; j++)
				{
					IInputControl ic = (IInputControl)AllSubscribers[i];
					IInputControl ic2 = (IInputControl)AllSubscribers[j];
					if (ic.TagVelnotro == ic2.TagVelnotro && !(string.IsNullOrEmpty(ic.TagVelnotro)))
					{
						Trace.WriteLine(@"Tags collision: " + i + @" " + ic.TagVelnotro + @" " + j + @" " + ic2.TagVelnotro);
						Trace.WriteLine(AllSubscribersList());
					}
				}
			}
		}

		private static string AllSubscribersList()
		{
			StringBuilder sb = new StringBuilder();
			foreach (object o in AllSubscribers)
			{
				sb.Append(((IInputControl) o).TagVelnotro);
				sb.Append(@", ");
			}
			return sb.ToString();
		}

		public static void RegisterInputAsSubscriber(IInputControl c)
		{
			// The control keeps whatever module is active at this moment; a null active module
			// leaves it matching no module tag.
			IModule m = GetInputsDispatcher().ActiveModule;

			c.SetParentModule(m);
			AllSubscribers.Add(c);
		}

		public static void DebugShowAllSubscribers()
		{
			string s = string.Empty;
			foreach (IInputControl ic in AllSubscribers)
			{
				s = s + ic.AssignedParentModule.ModuleInfo.ModuleName + @"." + ic.Name + @" ";
			}
			MessageBox.Show(s.Trim());
		}

		/// <summary>
		/// Only controls whose tag is non-empty and does not start with "NS_" are written. A null
		/// tag shows the control's name in a message box instead, and an empty tag is skipped
		/// silently.
		/// </summary>
		public static void SaveModuleInputsToFile(string moduleTag, cIni iniFile)
		{
			foreach (IInputControl ic in AllSubscribers)
			{
				if (InputBelongsToModule(moduleTag, ic))
				{
					if (ic.TagVelnotro != null)
					{
						if (!string.IsNullOrEmpty(ic.TagVelnotro) && !ic.TagVelnotro.StartsWith(@"NS_"))
						{
							ic.SaveToFile(iniFile);
						}
					}
					else
					{
						MessageBox.Show(ic.Name);
					}
				}
			}
		}

		/// <summary>
		/// Unlike saving, every control of the module loads, whatever its tag.
		/// </summary>
		public static void LoadModuleInputsFromFile(string moduleTag, cIni iniFile)
		{
			foreach (IInputControl ic in AllSubscribers)
			{
				if (InputBelongsToModule(moduleTag, ic))
				{
					ic.LoadFromFile(iniFile);
				}
			}
		}

		public static void AssignTextsToInputs(string moduleTag)
		{
			foreach (IInputControl ic in AllSubscribers)
			{
				if (InputBelongsToModule(moduleTag, ic))
				{
					ic.AssignProperTexts();
				}
			}
		}

		/// <summary>
		/// Joins the ProduceTags of each tagged control with single spaces. For tags "A" then "B"
		/// the result goes from "" to "A" to "A B", and Trim removes the leading space of the first
		/// step.
		/// </summary>
		public static string AvailableTags(string moduleTag)
		{
			string result = string.Empty;
			ArrayList allInputs = GetInputsOfModule(moduleTag);
			foreach (IInputControl inp in allInputs)
			{
				if (UsableInputOfModule(moduleTag, inp))
				{
					result = (result + @" " + inp.ProduceTags).Trim();
				}
			}
			return result;

		}

		/// <summary>
		/// For each key of the inputs section that belongs to a multi-select combo of the module,
		/// writes its value back as numbered keys. Example: key "X" with value " a  b c " is
		/// trimmed, its double spaces are collapsed to "a b c", and it is written as Xi1=a, Xi2=b,
		/// Xi3=c. Keys with blank values or no matching control are left alone, and a missing
		/// section returns early.
		/// </summary>
		public static void CreateLists(cIni iniFile, string moduleTag)
		{
			string s1 = Configuration.Const_File_Inputs_Section;

			string[] as1 = iniFile.ReadKeys(s1);

			if (as1 == null)
			{
				return;
			}

			foreach (string key in as1)
			{
				if (IsMultiVarField(moduleTag, key))
				{
					string s3 = iniFile.ReadValue(s1, key, string.Empty);
					s3 = s3.Trim();
					if (s3 == string.Empty)
					{
						continue;
					}

					// Repeats until no double space remains, since one Replace pass turns three
					// spaces into two.
					while (s3 != s3.Replace(@"  ", @" ")) //убрали двойные пробелы
					{
						s3 = s3.Replace(@"  ", @" ");

					}

					string[] as2 = s3.Split();

					for (int j = 0; j < as2.Length; j++)
					{
						iniFile.WriteValue(s1, key + @"i" + (j + 1), as2[j]);
					}
				} // if meetMulti
			}
		}



		public static void ClearAllErrors(string moduleTag)
		{
			foreach (IInputControl inp in AllSubscribers)
			{
				if (InputBelongsToModule(moduleTag, inp))
				{
					inp.ClearErrorCondition();
				}
			}
		}

		public static void SetAllErrors(string moduleTag)
		{
			foreach (IInputControl inp in AllSubscribers)
			{
				if (InputBelongsToModule(moduleTag, inp))
				{
					inp.SetErrorCondition();
				}
			}
		}

		/// <summary>
		/// A dotted tag addresses an item inside a grid control: "g.a.b" gives owner "g" and item
		/// "a.b". The owner tag must resolve to an IInputGridControl, otherwise the cast throws
		/// InvalidCastException; an unknown owner or an unknown plain tag is ignored.
		/// </summary>
		public static void SetInputErrorByTag(string moduleTag, string inputTag, string msg)
		{
			if (inputTag.Contains(@"."))
			{
				string inputOwnerTag = inputTag.Split('.')[0];
				string inputErrorTag = inputTag.Remove(0, inputOwnerTag.Length + 1);

				IInputGridControl igc = (IInputGridControl)GetControlByTag(moduleTag, inputOwnerTag);
				if (igc != null)
				{
					igc.SetErrorExtended(inputErrorTag, msg);
				}
			}
			else
			{
				IInputControl iputCtrl = GetControlByTag(moduleTag, inputTag);
				if (iputCtrl != null)
				{
					iputCtrl.SetErrorCondition(msg);
				}
			}
		}


		public static void HighlightControl(string moduleTag, string inputTag, bool value)
		{
			IInputControl ctrl = GetControlByTag(moduleTag, inputTag);
			if (ctrl != null)
			{
				ctrl.SetHilite(value);
			}
		}

		public static void DisableAllInputs(string moduleTag)
		{
			foreach (IInputControl inp in AllSubscribers)
			{
				if (InputBelongsToModule(moduleTag, inp))
				{
					inp.Enabled = false;
				}
			}
		}

		/// <summary>
		/// Returns the first match in registration order, using ordinal string equality. Controls
		/// with empty tags are skipped, so an empty or null tag returns null.
		/// </summary>
		public static IInputControl GetControlByTag(string moduleTag, string optionTag)
		{
			foreach (IInputControl i in AllSubscribers)
			{
				if (InputBelongsToModule(moduleTag, i) && TagIsNotEmpty(i))
				{
					if (i.TagVelnotro == optionTag)
					{
						return i;
					}
				}
			}
			return null;
		}


		/// <summary>
		/// An unknown tag yields an empty string rather than null.
		/// </summary>
		public static string GetControlValueByTag(string moduleTag, string optionTag)
		{
			IInputControl ctrl = GetControlByTag(moduleTag, optionTag);
			if (ctrl == null)
			{
				return string.Empty;
			}
			else
			{
				return ctrl.StringValue;
			}
		}

		/// <summary>
		/// True only for a registered control that implements IInputVarComboMarkup and has
		/// AllowMultiVarSelect set.
		/// </summary>
		private static bool IsMultiVarField(string moduleTag, string fieldTag)
		{
			IInputControl ic = GetControlByTag(moduleTag, fieldTag);
			if (ic == null)
			{
				return false;
			}
			if (!(ic is IInputVarComboMarkup))
			{
				return false;
			}
			return (((IInputVarComboMarkup)ic).AllowMultiVarSelect);
		}

		private static InputsDispatcher GetInputsDispatcher()
		{
			// Creates the instance and its list in one step, so AllSubscribers always returns a
			// list.
			return _i ?? (_i = new InputsDispatcher {_subscribers = new ArrayList()});
		}

		private static ArrayList AllSubscribers
		{
			get
			{
				return GetInputsDispatcher()._subscribers;
			}
		}

		private static ArrayList GetInputsOfModule(string moduleTag)
		{
			ArrayList al = new ArrayList();

			foreach (IInputControl inp in AllSubscribers)
			{
				if (InputBelongsToModule(moduleTag, inp))
				{
					al.Add(inp);
				}
			}

			return al;
		}


		/// <summary>
		/// Set only through SetActiveModule and read only when a control registers.
		/// </summary>
		public IModule ActiveModule { get; private set; }

		private static bool UsableInputOfModule(string moduleTag, IInputControl c)
		{
			return TagIsNotEmpty(c) && InputBelongsToModule(moduleTag, c);
		}

		private static bool TagIsNotEmpty(ITaggedInput c)
		{
			return c != null && TagIsNotEmpty(c.TagVelnotro);
		}

		/// <summary>
		/// False for null and for any value whose ToString is empty.
		/// </summary>
		public static bool TagIsNotEmpty(object T)
		{
			return T != null && (T.ToString() != string.Empty);
		}

		/// <summary>
		/// Controls with no module never match. The module tag must not be null, since ToLower is
		/// called on it.
		/// </summary>
		private static bool InputBelongsToModule(string moduleTag, IInputControl c)
		{
			IModule m = c.AssignedParentModule;
			if (m == null)
			{
				return false;
			}
			string modName = m.ModuleInfo.ModuleName.ToLower();
			return (modName == moduleTag.ToLower());
		}

		//мониторинг всех параметров
		private static void ShowInputsList(IInputControl currentlyActiveInput)
		{
			if (AllSubscribers == null)
			{
				return;
			}

			bool createForm = false;

			if (_inpListForm == null)
			{
				createForm = true;
			}

			if (_inpListForm != null)
			{
				createForm = _inpListForm.IsDisposed;
			}

			if (createForm)
			{
				_inpListForm = new Form
				{
					Width = 500,
					Height = 400,
					Text = @"INPUTS MONITOR",
					TopMost = true
				};
				_inpListBox = new ListBox();
				_inpListForm.Controls.Add(_inpListBox);
				_inpListBox.Dock = DockStyle.Fill;
				_inpListBox.ScrollAlwaysVisible = true;
				_inpListForm.Show();
				_inpListForm.Location = new Point(2000, 200);
				_inpListForm.ShowIcon = false;
				_inpListForm.ShowInTaskbar = false;
			}

			if (!(_inpListForm.Visible))
			{
				_inpListForm.Show();
			}
			_inpListBox.Items.Clear();

			foreach (IInputControl c in AllSubscribers)
			{
				string s2 = ((object)c == (object)currentlyActiveInput) ? @"===>" : @"";

				string s1 = (c.TagVelnotro != null) ? s2 + c.TagVelnotro : s2 + @"NO TAG<===";
				_inpListBox.Items.Add(s1);
			}
		}

		private static Form _inpListForm;
		private static ListBox _inpListBox;

		/// <summary>
		/// Sets each control whose runtime type name contains "InputVarCombo" to show its own tag
		/// as its value.
		/// </summary>
		public static void DebugSetTags()
		{
			foreach (object o in AllSubscribers)
			{
				if (o.GetType().Name.Contains(@"InputVarCombo"))
				{
					IInputControl c = o as IInputControl;
					if (c != null)
					{
                        c.SetStringValue(c.TagVelnotro);
					}
				}
			}
		}

	} //end InputsDispatcher
}
