/*
 * Connects a table-selection view (tree, condition editor, message grid, stats line, generate/stop
 * button, progress indicator) to a TablesModel whose tables hang as leaves of a logical tree. The
 * constructor builds that tree from configuration text: group tags expand recursively, and every
 * other tag becomes a table added to Model.Tables. SetTablesController then attaches a view, and
 * the tree is mirrored into it. Selection, condition, feasibility and status changes go through a
 * few private setters. These find the table's node by name, redecorate it, recount every ancestor
 * up to the root and refresh the stats, which enables or disables the generate button. The State
 * property drives the button face, the progress indicator and the busy flag. Custom tables live
 * under the group tagged "CUSTOM" and can be saved to and loaded from an ini file.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;

using VelnoTro.Config;
using VelnoTro.Utils;
using VelnoTro.Local;
using VelnoTro.Core.Tables;
using VelnoTro.Core.Interfaces;
using VelnoTro.Library.TablesRelated;
using VelnoTro.Core.BasicControls;

using MessagesGrid;

namespace VelnoTro.Modules
{
	/// <summary>
	/// Serves both the tree-facing interface and the table-processing interface, so the per-table
	/// helpers below take the table list as an argument and can be used on any list.
	/// </summary>
	public class TablesController : ITablesSystem, ITablesProcessor
	{
		public IRHSView View { get; private set; }

		/// <summary>
		/// Must run after construction to attach a view; a null view leaves only the model part
		/// wired. The order matters: the tree is mirrored first, then ResetControl clears
		/// conditions and selection, and only then does setting State build the generate button
		/// from the cleared selection.
		/// </summary>
		public void SetTablesController(IRHSView v, IModuleProto proto)
		{
			View = v;

			if (View != null)
			{
				View.GenerateTablesBtn.Click += GenerateTablesBtnClick;
				View.AStatsDisplay.ModuleName = Model.ModuleName;

				SetTreeDisplay(v.ATree);

				View.AListener.Text = string.Empty;

				// Passing null clears Model.CurrentNode, and the editor receives null info because
				// GetConditionInfoFromNode returns null for a null node.
				SwitchConditionEditorToNode(null);

				View.AConditionEditor.SetConditionPressed += ConditionEditorSetConditionPressed;
			
				Model.Messages.ConnectTo(v.AMessagesGrid);
				View.AMessagesGrid.MessageDblClicked += MessagesGridMessageDblClicked;

				View.AStatsDisplay.ForgetAllTables += StatsDisplayOnForgetAllTables;
				
				View.SEChanged += View_SEChanged;
				View.FreqChanged += View_FreqChanged;

				View.ShowHint += GenericHintEvent;
				View.ClearHint += ClearStatusOnMouseLeave;
				View.Resize += ThisSizeChanged;
			}

			// This private event is raised only when the selected count changes, and its handler
			// enables the generate button.
			NumberOfSelectedTablesChanged += TablesSystem1NumberOfSelectedTablesChanged;
			
			ResetControl(proto);

			if (proto == null)
			{
				MessageBox.Show("unexpected null");
			}

			// The setter runs ModelStateChanged, which stops progress, sets up the generate
			// button, resets the tree scroll and clears the busy flag.
			State = VelnoTro_TablesControl_States.AT_ReadyForGenerate;


			if (View != null)
			{
				View.SwitchToMessages();
			}

			RefreshStatus();
		}







		public event MessagesGridControl.MessageEvent MessageDoubleClicked;

		public ITreeDisplayingComponent TreeDisplay
		{
			get { return _treeDisplay; }
			private set { _treeDisplay = value; }
		}
		
		
		
		
		
		/// <summary>
		/// Holds the tables, the node hierarchy, the current node, the state, the messages and the
		/// last computed stats that the controller reads and writes.
		/// </summary>
		public TablesModel Model = new TablesModel();		


		private event NumberOfSelectedTablesChangedDelegate NumberOfSelectedTablesChanged;

		public event Gen GenerateTables;

		public event Gen Stop;
		
		private void TablesSystem1NumberOfSelectedTablesChanged(TableTreeStats stats)
		{
			// The button is enabled only while at least one table is selected; for example,
			// Selected = 0 disables it.
			bool haveTables = (stats.Selected > 0);
			View.GenerateTablesBtn.Enabled = haveTables;
		}

		

		

		private void ThisSizeChanged(object sender, EventArgs e)
		{
			RepaintStats();
		}

		

		private void View_FreqChanged(bool value)
		{
			FreqChanged(value);
		}

		private void View_SEChanged(bool value)
		{
			SeChanged(value);
		}
		
		private void GenerateTablesBtnClick(object sender, EventArgs e)
		{
			GButtonClicked();
		}
		

		private void MessagesGridMessageDblClicked(IBasicMessageDescriptor message)
		{
			// The delegate is copied to a local first, so a handler removed between the null check
			// and the call cannot cause a call on null.
			MessagesGridControl.MessageEvent mde = MessageDoubleClicked;
			if (mde != null) mde(message);
		}
		
		/// <summary>
		/// Section used for all TEXT.GetInterface lookups here (button captions, hints, preview
		/// title); CtabsSection is the ini section that holds the custom-table list.
		/// </summary>
		private const string IniSection = "TABLES_COMPONENT";
		private const string CtabsSection = "CUSTOM_TABS";

		#region ITablesSystem implementation

		#region basic logic

		/// <summary>
		/// Clears the nodes of any previous display before switching, hooks the display's
		/// callbacks, and mirrors the hierarchy only when one exists.
		/// </summary>
		private void SetTreeDisplay(ITreeDisplayingComponent td)
		{
			if (TreeDisplay != null) TreeDisplay.ClearNodes();

			TreeDisplay = td;

			TreeDisplay.AfterNodeDelete += AfterDelete;
			TreeDisplay.AfterNodeClicked += TreeDisplayAfterNodeClicked;
			TreeDisplay.AfterNodeDoubleClicked += TreeDisplayAfterNodeDoubleClicked;
			TreeDisplay.AfterNodeSelectedChanged += TreeDisplayAfterNodeSelectedChanged;
			TreeDisplay.FeasibleConfirmator += TreeDisplayFeasibleConfirmator;

			if (Model.TablesHierarchy == null) return;

			if (TreeDisplay != null)
				ReflectToTreeDisplayingComponent(Model.TablesHierarchy, TreeDisplay);
		}

		/// <summary>
		/// Lets the display refuse a checkbox change: it refuses for objects that are not logical
		/// nodes and while the module is busy (set on entering AT_Generating); otherwise the node
		/// decides.
		/// </summary>
		private bool TreeDisplayFeasibleConfirmator(object tnode)
		{
			ILogicalNode node = tnode as ILogicalNode;
			if (node == null) return false;
			if (Model.ModuleIsBusy) return false;

			return node.IsCheckable();
		}

		/// <summary>
		/// Updates the table, then syncs the tree checkbox and the counts through
		/// TableAfterSelectedChanged with the table as sender, then redecorates the node.
		/// </summary>
		private void SetSelectedStatus(IVelnotroTable table, bool status)
		{
			table.SetSelectedStatus(status);
			TableAfterSelectedChanged(table, new EventArgs());
			TryFirePropertyChanged(table);
		}

		protected void TryFirePropertyChanged(IVelnotroTable table)
		{
			ILogicalNode node = GetNodeForTable(table.TableProperties.Name);
			TablePropertyChanged(node);
		}

		/// <summary>
		/// A leaf is selected only if its table is feasible, but it is always deselected on
		/// request. A group applies the value to every child first, so its own checkbox can reflect
		/// the result.
		/// </summary>
		public void TrySelectNode(ILogicalNode node, bool value)
		{
			if (!node.IsAGroup)
			{
				IVelnotroTable table = node.Table;
				if (value) TrySelectTable(table);
				else SetSelectedStatus(table, false);
				return;
			}

			foreach (ILogicalNode c in node.ChildNodes)
			{
				TrySelectNode(c, value);
			}

			// If every child refused selection (for example, all are infeasible), the group box is
			// shown unchecked instead of checked.
			if (value && node.GetNumberOfSelectedChildren() == 0)
				value = false;

			TreeDisplay.SetNodeChecked(node, value);
		}

		/// <summary>
		/// A group passes the same condition text down to every leaf below it; only leaves store a
		/// condition.
		/// </summary>
		public void SetNodeCondition(ILogicalNode node, string conditionText)
		{
			if (node.IsAGroup)
			{
				foreach (ILogicalNode c in node.ChildNodes)
				{
					SetNodeCondition(c, conditionText);
				}
			}
			else
			{
				SetTableCondition(node.Table, conditionText);
			}

			TablePropertyChanged(node);
		}

		#endregion

		// IAmproviderOfTablesController implementation
		private IModuleProto _moduleProto;
		private ITreeDisplayingComponent _treeDisplay;

		/// <summary>
		/// Rebinds the module prototype and returns the controller to a clean model: no conditions,
		/// no selection, no messages, collapsed tree. The view-related steps follow only if a view
		/// is attached.
		/// </summary>
		public void ResetControl(IModuleProto proto)
		{
			_moduleProto = proto;

			List<IVelnotroTable> tables = Model.Tables;

			// _isResetting makes TableAfterSelectedChanged skip its walk to the root and its stats
			// refresh. With 50 tables, that avoids 50 walks and 50 stats refreshes in favour of
			// one RecountTree.
			_isResetting = true;

			ClearAllConditions(tables);

			SelectNoneTables(tables);

			_isResetting = false;
			// The bulk change is counted once, every node of the tree from its tables up.
			RecountTree(Model.TablesHierarchy);
			DisplayFreshStats();

			Model.Messages.RemoveAllMessages();

			MyCollapseAll();

			if (View == null) return;
			
			View.AListener.Text = string.Empty;

			if (_moduleProto == null) return;
            
			// The SE and FREQ checkboxes appear only when the prototype allows them.
			View.CB_Freq.Visible = _moduleProto.AllowFREQ;
			View.CB_SE.Visible = _moduleProto.AllowSE;
		}

		/// <summary>
		/// Returns without change if any input is missing. Otherwise it prepares the validator with
		/// the tags and sets each table's feasibility; SetTableFeasible deselects and resets any
		/// table found infeasible.
		/// </summary>
		public void ValidateTables(ValidationBuilder.ITablesValidator v , string ufTags)
		{
			if (Model == null) return;
			if (Model.Tables == null) return;
			if (Model.TablesHierarchy == null) return;
			if (v == null) return;

			v.SetupHash(ufTags);
			bool feasibility;
			foreach (IVelnotroTable table in Model.Tables)
			{
				// An added custom table is decided as the module's custom_table.
				feasibility = v.IsTableFeasible(table.TableProperties.CustomFlag ? "custom_table" : table.TableProperties.Name);
				SetTableFeasible(table, feasibility);
			}

			RefreshStatus();
		}


		/// <summary>
		/// The busy flag is what TreeDisplayFeasibleConfirmator checks to block checkbox changes.
		/// </summary>
		public void SetModuleBusyStatus(bool value)
		{
			Model.ModuleIsBusy = value;
		}
		


		/// <summary>
		/// Part of any ITablesController implementation.
		/// This routine is to create tree from scratch.
		/// </summary>
		private void BuildTree()
		{
			// The root tag starts with the group symbol, so InitNode treats the root as a group,
			// strips one leading character into NodeTag and expands that section from the tree
			// text.
			string tag = Configuration.Const_TreeGroupSymbol + Configuration.Const_TreeRootEntry;

			LogicalNode root = new LogicalNode { ModuleName = ModuleName };
			Model.TablesHierarchy = root;

			InitNode(root, tag);
		}
		#endregion

		/// <summary>
		/// Only the model tree exists after construction; display nodes are created later by
		/// SetTreeDisplay.
		/// </summary>
		public TablesController()
		{
			BuildTree();
		}

		#region Repaint* / RefreshStatus* / RequestFreshStats / DisplayFreshStats

		/// <summary>
		/// Pure viewsystems related.
		/// Repaint numbers,
		/// repaints 'selected tables information line', no real case.
		/// </summary>
		public void RepaintStats()
		{
			// Shows Model.LastStats as already stored; it does not recount, so RequestFreshStats
			// must run first for current numbers.
			if (View == null) return;
			if (View.AStatsDisplay == null) return;

			View.AStatsDisplay.DisplayStats(Model.LastStats);
		}

		public void RefreshStatus()
		{
			if (Model.TablesHierarchy != null)
			{
				DisplayFreshStats();
			}

			if (View != null && View.AConditionEditor != null)
			{
				SwitchConditionEditorToNode(Model.CurrentNode);
			}
		}

		/// <summary>
		/// Counts over all of Model.Tables. It notifies on the first count or when Selected
		/// differs. For example, Selected 3 before and 3 now with a changed Feasible count raises
		/// no event, but LastStats is still replaced.
		/// </summary>
		private void RequestFreshStats()
		{
			TableTreeStats stats1 = GiveStats(Model.Tables);
			bool notificationNeeded = Model.LastStats == null;
			if (Model.LastStats != null && stats1.Selected != Model.LastStats.Selected)
				notificationNeeded = true;

			Model.LastStats = stats1;

			if (notificationNeeded)
			{
				TryFireNumberOfSelectedChanged(stats1);
			}
		}

		/// <summary>
		/// Yep, you know what does it mean.
		/// TryFire + RepaintStats
		/// </summary>
		public void DisplayFreshStats()
		{
			// Each step has its own try, so a failure while counting still lets the repaint run;
			// exceptions are only written to debug output.
			try
			{
				RequestFreshStats();
			}
			catch (Exception ex1)
			{
				Debug.WriteLine("DisplayFreshStats() 1 " + ex1.Message);
			}
			try
			{
				RepaintStats();
			}
			catch (Exception ex2)
			{
				Debug.WriteLine("DisplayFreshStats() 2 " + ex2.Message);
			}
		}

		#endregion
		public string ModuleName { get { return Model.ModuleName; } }
		

		private void TryFireNumberOfSelectedChanged(TableTreeStats stats)
		{
			NumberOfSelectedTablesChangedDelegate h = NumberOfSelectedTablesChanged;
			if (h != null)
			{
				h(stats);
			}
		}

		/// <summary>
		/// Reached from tree clicks and also from status changes. The description pane is shown
		/// only in the ready state, so during generation the messages stay in front.
		/// </summary>
		public void HandleNodeClick(ILogicalNode node)
		{
			if (View == null) return;

			if (State == VelnoTro_TablesControl_States.AT_ReadyForGenerate)
			{
				View.SwitchToDescription();
			}

			if (View.AListener != null)
			{
				NodeLocalizer nl = new NodeLocalizer();
				View.AListener.Text = nl.GetLocalNodeDescription(node);
			}

			if (View.AConditionEditor != null)
				SwitchConditionEditorToNode(node);
		}

		/// <summary>
		/// The condition is applied to Model.CurrentNode, the node last shown in the editor. The
		/// editor is then refilled from what the tables now store.
		/// </summary>
		private void ConditionEditorSetConditionPressed(string conditionString)
		{
			SetNodeCondition(Model.CurrentNode, conditionString);
			IConditionInfo info = GetConditionInfoFromNode(Model.CurrentNode);
			View.AConditionEditor.SetInfo(info);
		}

		/// <summary>
		/// Visibility can only be switched off here: a visible editor is hidden when the prototype
		/// disallows conditions, and a hidden one stays hidden.
		/// </summary>
		private void SwitchConditionEditorToNode(ILogicalNode node)
		{
			Model.CurrentNode = node;

			IConditionInfo info = GetConditionInfoFromNode(node);
			View.AConditionEditor.SetInfo(info);

			if (_moduleProto != null && View.AConditionEditor != null)
				if (View.AConditionEditor.Visible)
					View.AConditionEditor.Visible = _moduleProto.AllowIfConditions;
		}

		/// <summary>
		/// A group yields only IsGroup; condition text and feasibility come from a leaf's table.
		/// </summary>
		private IConditionInfo GetConditionInfoFromNode(ILogicalNode node)
		{
			if (node == null) return null;

			var cinfo = new ConditionInfo { IsGroup = node.IsAGroup };

			if (!node.IsAGroup)
			{
				cinfo.ConditionText = node.Table.TableProperties.Condition;
				cinfo.IsFeasible = node.Table.Feasible;
			}

			return cinfo;
		}

		#region LOCALIZATION
		/// <summary>
		/// Relabels every widget, then rewrites every node's text so group counts appear in the new
		/// language.
		/// </summary>
		public void Localize()
		{
			Model.Messages.Localize();
			View.AConditionEditor.Localize();

			View.AListener.Localize();
			View.ATree.Localize();
			
			UpdateButtonName();

			LocalizeTreeRecursive(Model.TablesHierarchy);

			View.Localize();
			
			RepaintStats();
		}

		#endregion LOCALIZATION

		#region STATE AND BUTTON HANDLING


		/// <summary>
		/// When ready, it raises GenerateTables and leaves the button enabled. While generating, it
		/// disables the button so Stop is requested once, raises Stop and shows the messages.
		/// SetupGenerateButton re-enables the button by the selection rule once the state returns
		/// to ready.
		/// </summary>
		public void GButtonClicked()
		{
			if (State == VelnoTro_TablesControl_States.AT_ReadyForGenerate)
			{
				Gen g = GenerateTables;
				if (g != null) g();
				View.GenerateTablesBtn.Enabled = true;
			}
			else if (State == VelnoTro_TablesControl_States.AT_Generating)
			{
				View.GenerateTablesBtn.Enabled = false;

				string s = TEXT.GetInterface(IniSection, "word_Stopping");

				Gen g = Stop;
				if (g != null) g();
				View.SwitchToMessages();
			}
		}



		protected void SetupStopButton()
		{
			if (View == null) return;
			var b = View.GenerateTablesBtn;
			if (b == null) return;

			// GetResourceImage yields null for a missing resource, which leaves the button without
			// an image.
			b.Image = GetResourceImage("VelnoTro.Modules.Resources.StopButton.png");

			b.ForeColor = Color.Red;

			b.Enabled = true;

			UpdateButtonName();
		}


		protected void SetupGenerateButton()
		{
			if (View == null) return;
			var b = View.GenerateTablesBtn;
			if (b == null) return;
			
			b.Image = GetResourceImage("VelnoTro.Modules.Resources.GenerateButton.png");

			b.ForeColor = SystemColors.ControlText;

			// A stop request disabled the button; the selection rule enables it again.
			TablesSystem1NumberOfSelectedTablesChanged(GiveStats(Model.Tables));

			UpdateButtonName();
		}

		/// <summary>
		/// helper method, load image resource
		/// </summary>
		private static Image GetResourceImage(string imageName)
		{
			// Reads an embedded resource of this assembly by its full manifest name and returns
			// null when no such resource exists.
			Assembly a = Assembly.GetExecutingAssembly();
			Stream s = a.GetManifestResourceStream(imageName);
			if (s != null) return Image.FromStream(s);
			return null;
		}


		/// <summary>
		/// Only the two working states have a caption key.
		/// </summary>
		private void UpdateButtonName()
		{
			string itemName = string.Empty;

			switch (State)
			{
				case VelnoTro_TablesControl_States.AT_ReadyForGenerate: itemName = "word_Generate";
					break;
				case VelnoTro_TablesControl_States.AT_Generating: itemName = "word_Stop";
					break;
			}

			View.GenerateTablesBtn.Text = TEXT.GetInterface(IniSection, itemName);
		}

		/// <summary>
		/// The setter runs ModelStateChanged even when the value is unchanged, so assigning the
		/// same state re-applies the button and progress setup.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public VelnoTro_TablesControl_States State
		{
			get { return Model.State; }
			set
			{
				Model.State = value;
				ModelStateChanged();
			}
		}

		/// <summary>
		/// Entering AT_Generating shows messages, expands the tree, shows the stop button, starts
		/// progress and sets the busy flag. Entering AT_ReadyForGenerate undoes these steps. Other
		/// states change nothing.
		/// </summary>
		private void ModelStateChanged()
		{
			switch (Model.State)
			{
				case VelnoTro_TablesControl_States.AT_Generating:
					if (View != null) View.SwitchToMessages();
					MyExpandAll();
					SetupStopButton();
					StartProgress();
					SetModuleBusyStatus(true);
					break;
				case VelnoTro_TablesControl_States.AT_ReadyForGenerate:
					StopProgress();
					SetupGenerateButton();
					if (TreeDisplay != null) TreeDisplay.ResetScroll();
					SetModuleBusyStatus(false);
					break;
				default:
					break;
			}
		}

		#endregion STATE AND BUTTON HANDLING

		#region REFLECTION / MY VERSIONS OF TREE-COMPONENT INTERFACE

		/// <summary>
		/// True only during the bulk deselection inside ResetControl.
		/// </summary>
		private bool _isResetting = false;
		//
		public void TryFireGenerateTables()
		{
			Gen g0 = GenerateTables;
			if (g0 != null) g0();
		}

		/// <summary>
		/// After expanding, it scrolls back and makes the root visible, so the view starts at the
		/// top of the tree.
		/// </summary>
		public void MyExpandAll()
		{
			if (TreeDisplay == null) return;
			TreeDisplay.ExpandAll();
			TreeDisplay.ResetScroll();
			TreeDisplay.EnsureNodeIsVisible(Model.TablesHierarchy);
		}

		public void MyCollapseAll()
		{
			if (TreeDisplay != null) TreeDisplay.CollapseAll();
		}
		#endregion // REFLECTION
#region ITreeDisplayingComponent meat

		/// <summary>
		/// Part of graphical interface implementation,
		/// does not work without View.
		/// Initializes the tree
		/// </summary>
		public void ReflectToTreeDisplayingComponent(ILogicalNode treeRoot, ITreeDisplayingComponent tree)
		{
			// The display is cleared and fully rebuilt between BeginUpdate and EndUpdate. Localize
			// runs afterwards because the rebuilt nodes need their localized texts and counts, and
			// it uses View directly.
			tree.BeginUpdate();
			tree.ClearNodes();
			ReflectChildNodesToTree(treeRoot, tree);
			Localize();
			DisplayFreshStats();
			tree.EndUpdate();
		}

		/// <summary>
		/// Adds each child under its parent in the display. Each leaf gets its checkbox from its
		/// table, then ChildrenSelectionChanged walks up to the root, so counts and decorations are
		/// current as leaves are added. A group node is added before its own children.
		/// </summary>
		private void ReflectChildNodesToTree(ILogicalNode logicalRoot, ITreeDisplayingComponent tree)
		{
			var f = new Font(tree.GetDefaultFont(), FontStyle.Bold);
			//logicalRoot.IsAGroup - meaningless, but still
			if (logicalRoot.IsAGroup) TreeDisplay.SetNodeFont(logicalRoot, f);
			
			foreach (ILogicalNode c in logicalRoot.ChildNodes)
			{
				tree.AddChildNode(logicalRoot, c);
				
				RefreshNodeDecoration(c);
				
				if (!c.IsAGroup)
				{
					tree.SetNodeChecked(c, c.Table.Selected);
					ChildrenSelectionChanged(c);
				}

				if (c.IsAGroup)
				{
					ReflectChildNodesToTree(c, tree);
				}
			}
		}

		/// <summary>
		/// Colours come from NodeDecorator and are applied to the display node; nothing happens
		/// without a display or a node.
		/// </summary>
		public void RefreshNodeDecoration(ILogicalNode node)
		{
			if (TreeDisplay == null) return;
			if (node == null) return;

			
			NodeDecorator dec = new NodeDecorator();
			Color fore = dec.DetermineNodeForeColor(node);
			Color back = dec.DetermineNodeBackColor(node);

			TreeDisplay.SetNodeForeAndBackColor(node, fore, back);
		}
		
		#endregion ITreeDisplayingComponent

		/// <summary>
		/// Resets every computed table to unknown; with noisily set, it also confirms with a
		/// message box.
		/// </summary>
		public void ForgetAllTables(bool noisily)
		{
			ForgetAllTables(Model.Tables);

			if (noisily) MessageBox.Show("Cleared status of all tables");
		}

		#region CUSTOM NODES


		/// <summary>
		/// Adds the table to the model, rebuilds the whole display, and expands the custom group so
		/// the new entry is visible.
		/// </summary>
		protected void AddCustomNode(VelnotroTableProperties tabProps)
		{
			ILogicalNode groupNode1 = AddCustomNodeM(tabProps);
			ReflectToTreeDisplayingComponent(Model.TablesHierarchy, TreeDisplay);
			if (groupNode1 != null) TreeDisplay.ExpandNode(groupNode1);
		}


		/// <summary>
		/// Deals only with model, without graphical stuff
		/// </summary>
		protected ILogicalNode AddCustomNodeM(VelnotroTableProperties tabProps)
		{
			// Without a CUSTOM group, nothing is added and null is returned.
			ILogicalNode customGroup = GetCustomGroup();
			if (customGroup == null) return null;


			tabProps.CustomFlag = true;

			// A custom table without a name gets a 32-character hex GUID, so that GetNodeForTable
			// can tell it apart from the others, followed by "custom_table".
			if (string.IsNullOrEmpty(tabProps.Name))
				tabProps.Name = Guid.NewGuid().ToString("N") + "custom_table";

			string tag = tabProps.Name;
			// The parent link is set before InitNode. Because the name has no group symbol,
			// InitNode creates a table, adds it to Model.Tables, and then its properties are
			// replaced by tabProps so the custom flag, title and settings are kept.
			var child = new LogicalNode { ModuleName = ModuleName, ParentNode = customGroup };

			InitNode(child, tag);
			child.Table.TableProperties = tabProps;
			customGroup.ChildNodes.Add(child);
			return customGroup;
		}
		#endregion CUSTOM NODES




		/// <summary>
		/// Normally called only by BuildTree()
		/// </summary>
		protected void InitNode(ILogicalNode node, string argTag)
		{
			// A tag made of the group symbol and a section name becomes a group whose NodeTag is
			// that name and whose children are read from it. Any other tag becomes a new table
			// with that name.
			if (argTag.StartsWith(Configuration.Const_TreeGroupSymbol))
			{
				node.NodeTag = argTag.Substring(1);
				AddChildren(node.NodeTag, node);
			}
			else
			{
				var t = new VelnotroTable(ModuleName, argTag);
				Model.Tables.Add(t);
				node.Table = t;
			}
		}

		/// <summary>
		/// Normally called only by InitNode()
		/// </summary>
		private void AddChildren(string section, ILogicalNode root)
		{
			string module = root.ModuleName;
			// The tree text for the section is split on whitespace, and each piece is one child
			// tag.
			string[] tags = TEXT.GetTree(module + Configuration.Const_TreeSuffix, section, module).Split();

			foreach (string tag in tags)
			{
				// The "@INDONESIA" tag is added only when Configuration.IsIndonesia is true; every
				// other tag is always added.
				if (tag != "@INDONESIA" | Configuration.IsIndonesia)
				{
					var n = new LogicalNode { ModuleName = ModuleName };
					InitNode(n, tag);
					root.ChildNodes.Add(n);
					n.ParentNode = root;
				}
			}
			// Runs once after all children exist, recounting this group and its ancestors.
			ChildrenSelectionChanged(root);
		}

		/// <summary>
		/// Called when:
		/// -Childrennumberschanged
		/// -children SelectedStatus changes for any reason, while children must not be 'checked' if they are selected
		/// -Node creation, if Table property has been assigned
		/// </summary>
		/// <param name="node"></param>
		private void ChildrenSelectionChanged(ILogicalNode node)
		{
			// Recomputes this node's counts, refreshes a group's text, redecorates, then repeats
			// for the parent. One call therefore costs one pass per level up to the root.
			node.RecalculateChildrenStats();

			if (node.IsAGroup)
				RefreshVisibleText(node);

			NodeDecorator dec = new NodeDecorator();
			dec.ChildrenSelectionChanged(node, TreeDisplay);
			if (node.ParentNode != null) ChildrenSelectionChanged(node.ParentNode);
		}

		/// <summary>
		/// ChildrenSelectionChanged for each node below and at node, children first, without the
		/// walk up.
		/// </summary>
		private void RecountTree(ILogicalNode node)
		{
			// Children are recounted before their parent, so each group's recount sees already
			// updated children.
			foreach (ILogicalNode c in node.ChildNodes) RecountTree(c);
			node.RecalculateChildrenStats();
			if (node.IsAGroup) RefreshVisibleText(node);
			new NodeDecorator().ChildrenSelectionChanged(node, TreeDisplay);
		}

		public void RefreshVisibleText(ILogicalNode node)
		{
			if (TreeDisplay == null) return;

			NodeLocalizer nl = new NodeLocalizer();
			string title = nl.NodeLocalizedTitle(node);
			string text = title + AdditionalNodeText(node);
			TreeDisplay.SetNodeText(node, text);
		}

		private string AdditionalNodeText(ILogicalNode node)
		{
			if (!node.IsAGroup) return string.Empty;

			TableTreeStats stats = node.GetNodeStats();
			// Groups get their short stats in parentheses followed by trailing spaces; leaves get
			// only their localized title.
			string result = " (" + stats.ToVeryShortString() + ")                   ";
			return result;
		}

		/// <summary>
		/// Part of Load()
		/// </summary>
		public void AddCustomNode(string tableTitle, string customSettings)
		{
			// Name is left empty, so AddCustomNodeM assigns a generated name ending in
			// "custom_table".
			var tabProps = new VelnotroTableProperties
			               	{
			               		CustomFlag = true,
			               		CustomTitle = tableTitle,
			               		CustomSettings = customSettings
			               	};
			AddCustomNode(tabProps);
		}

		public void RemoveAllCustomNodes()
		{
			ILogicalNode customGroup = GetCustomGroup();
			if (customGroup == null)
				return;

			List<ILogicalNode> l = customGroup.ChildNodes;

			// Walks backwards so RemoveAt does not shift entries that have not been visited yet.
			// Only leaves flagged as custom are removed from the display, the group and
			// Model.Tables.
			for (int i = l.Count - 1; i >= 0; i--)
			{
				ILogicalNode nextNode = l[i];
				if (!nextNode.IsAGroup)
					if (nextNode.Table.TableProperties.CustomFlag)
					{
						TreeDisplay.RemoveNode(nextNode);
						l.RemoveAt(i);
						Model.Tables.Remove(nextNode.Table);
					}
			}
			ChildrenSelectionChanged(customGroup);
		}


		/// <summary>
		/// Writes the flagged custom leaves as table0, table1, and so on, with nItems equal to
		/// their count. nItems is written only when at least one was saved, and the changes are
		/// committed at the end.
		/// </summary>
		public void SaveCustomTablesList(string iniFileName)
		{
			ILogicalNode customGroup = GetCustomGroup();
			if (customGroup == null) return;


			cIni ini = new cIni(iniFileName);
			int count = 0;
			for (int i = 0; i < customGroup.ChildNodes.Count; i++)
			{
				ILogicalNode nextNode = customGroup.ChildNodes[i];

				if (!nextNode.IsAGroup)
					if (nextNode.Table.TableProperties.CustomFlag)
					{
						VelnotroTableProperties tabProps = nextNode.Table.TableProperties;
						string valToWrite = tabProps.ToString64();
						ini.WriteValue(CtabsSection, "table" + count, valToWrite);
						count++;
					}
			}

			if (count > 0)
				ini.WriteValue(CtabsSection, "nItems", count.ToString(CultureInfo.InvariantCulture));


			ini.Commit();
		}

		public void LoadCustomTablesList(string iniFileName)
		{
			// A project brings its own custom tables in place of those shown before.
			RemoveAllCustomNodes();
			cIni ini = new cIni(iniFileName);
			// A file written for another module is ignored, but the custom nodes have already been
			// removed by then.
			string moduleInIni = ini.ReadValue("HEADER", "module", string.Empty);
			if (moduleInIni != Model.ModuleName)
				return;

			// A missing nItems reads as "0", so no entries load. Convert.ToInt32 throws on a
			// non-numeric value.
			int itemsInIni = Convert.ToInt32(ini.ReadValue(CtabsSection, "nItems", "0"));

			for (int p = 0; p < itemsInIni; p++)
			{
				string vall = ini.ReadValue(CtabsSection, "table" + p, string.Empty);
				VelnotroTableProperties tabProps = VelnotroTableProperties.FromString64(vall);
				// Each entry is decoded and added through AddCustomNode, which rebuilds the
				// display once per entry.
				AddCustomNode(tabProps);
			}
		}




		/// <summary>
		/// I doubt that this function has to be published in the interface
		/// </summary>
		public void Save2IniFile(string iniFileName)
		{
			cIni wp = new cIni(iniFileName);
			SaveEverything(wp);
			wp.Commit();
		}

		/// <summary>
		/// Options come first, then the selected and uncomputed tables with their conditions.
		/// </summary>
		private void SaveEverything(IValueWriter storage)
		{
			SaveOptions(storage);
			WriteTablesToIni(Model.Tables, storage);
		}

		private void SaveOptions(IValueWriter storage)
		{
			string section = Configuration.Const_File_Inputs_Section;
			// Booleans are stored as "1" or "0".
			storage.WriteValue(section, "SE", (Model.SE ? "1" : "0"));
			storage.WriteValue(section, "FREQ", (Model.FREQ ? "1" : "0"));
		}

		#region MESSAGES_GRID RELATED

		/// <summary>
		/// Changing FREQ makes results computed under the old setting stale, so every computed
		/// table is reset to unknown without a message box; SeChanged does the same for SE.
		/// </summary>
		public void FreqChanged(bool value)
		{
			Model.FREQ = value;

			ForgetAllTables(false);
		}

		public void SeChanged(bool value)
		{
			Model.SE = value;

			ForgetAllTables(false);
		}

		private void LocalizeTreeRecursive(ILogicalNode logicalRoot)
		{
			foreach (ILogicalNode c in logicalRoot.ChildNodes)
			{
				RefreshVisibleText(c);
				LocalizeTreeRecursive(c);
			}
		}


		public void PublishMessage(IBasicMessageDescriptor msg)
		{
			Model.Messages.AddMessage(msg);
		}

		public void ClearMessagesGrid()
		{
			Model.Messages.RemoveAllMessages();
		}

		public void CancelErrorForInput(string tag)
		{
			// Walks backwards so removing a message does not skip the next one. It removes only
			// messages whose context is "VAR" and whose tag matches.
			for (int p = Model.Messages.Messages.Count - 1; p >= 0; p--)
			{
				IBasicMessageDescriptor m = Model.Messages.Messages[p];
				if (m.AssociationContext == "VAR" && m.AssociationTag == tag)
				{
					Model.Messages.RemoveMessage(m.MsgGuid);
				}
			}
		}

		#endregion

		#region custom node search code snippet
		/// <summary>
		/// Scans TablesTree for the group tagged "CUSTOM".
		/// Result is that group, or 'null' if there is none.
		/// </summary>
		public ILogicalNode GetCustomGroup()
		{
			ILogicalNode logicalRoot = Model.TablesHierarchy;

			return SearchCustomGroupRecursive(logicalRoot);
		}

		/// <summary>
		/// Does not require Gui, Pure model
		/// </summary>
		public static ILogicalNode SearchCustomGroupRecursive(ILogicalNode r)
		{
			if (!r.IsAGroup) return null;

			if (r.NodeTag == "CUSTOM") return r;

			foreach (ILogicalNode c in r.ChildNodes)
			{
				ILogicalNode result = SearchCustomGroupRecursive(c);
				if (result != null) return result;
			}
			return null;
		}

		
		#endregion custom node search code snippet

		#region Link (Status/Progress) gui widgets to Controller

		private void StatsDisplayOnForgetAllTables(object sender, EventArgs e)
		{
			ForgetAllTables(true);
		}

		public void StartProgress()
		{
			if (View == null) return;
			if (View.AProgressIndicator == null) return;
			View.AProgressIndicator.StartProgress();
		}

		public void ProgressStep()
		{
			if (View == null) return;
			if (View.AProgressIndicator == null) return;
			View.AProgressIndicator.Step();
		}

		public void StopProgress()
		{
			if (View == null) return;
			if (View.AProgressIndicator == null) return;
			View.AProgressIndicator.StopProgress();
		}

		public void StartWorking()
		{
			MyExpandAll();

			if (View != null) View.SwitchToMessages();
		}

		#endregion widgets

		#region Hints

		private void GenericHintEvent(object sender, EventArgs e)
		{
			// The sentinel stays only for senders other than the two checkboxes and the button,
			// and then no hint is shown. AT_NotInitilized shares the stop-button hint.
			string key = "~~~not initialized hint~~~";

			if (sender == View.CB_SE) key = "HINT_SE_CheckBox";
			if (sender == View.CB_Freq) key = "HINT_FREQ_CheckBox";

			if (sender == View.GenerateTablesBtn)
			{
				switch (State)
				{
					case VelnoTro_TablesControl_States.AT_ReadyForGenerate:
						key = "HINT_GenerateTablesButton";
						break;
					case VelnoTro_TablesControl_States.AT_Generating:
						key = "HINT_StopButton";
						break;
					case VelnoTro_TablesControl_States.AT_NotInitilized:
						key = "HINT_StopButton";
						break;
				}
			}

			if (key == "~~~not initialized hint~~~") return;
			string hint = TEXT.GetInterface(IniSection, key);
			SetStatusText(hint);
		}

		private void ClearStatusOnMouseLeave(object sender, EventArgs e)
		{
			SetStatusText(string.Empty);
		}

		private void SetStatusText(string statusText)
		{
			// Does nothing when no one listens to SetStatus.
			SetStatusTextDel h = SetStatus;
			if (h != null)
			{
				SetStatus(statusText);
			}
		}

		public event SetStatusTextDel SetStatus;

		#endregion



		/// <summary>
		/// table's status will be unknown if it has been computed during current program session
		/// and if it has been selected.
		/// </summary>
		public void SetUnknownForPendingTables(IEnumerable<IVelnotroTable> tables)
		{
			// Marks tables that are selected but not yet computed as unknown; other tables keep
			// their status.
			foreach (IVelnotroTable t in tables)
			{
				if (t.Selected && !t.TableComputed)
				{
					SetTableStatus(t, TableStatus.TabStatusUnknown);
				}
			}
		}

		public string[] GetPivotInputTables(IEnumerable<IVelnotroTable> tables)
		{
			// Returns the names of the selected tables in list order, or an empty array if none is
			// selected.
			List<string> selectedTabs = new List<string>();
			foreach (IVelnotroTable t in tables)
			{
				if (t.Selected)
				{
					string tag = t.TableProperties.Name;
					selectedTabs.Add(tag);
				}
			}

			return selectedTabs.ToArray();
		}


		public bool HasProcessedTables(IEnumerable<IVelnotroTable> tables)
		{
			// Returns true at the first selected table with a known status. A table still running
			// (TabStatusCurrent) throws, but only if it is reached before such a match.
			foreach (IVelnotroTable t in tables)
			{
				if (t.Status == TableStatus.TabStatusCurrent) throw new Exception("Improper timing, HasProcessedTables()");
				if (t.Selected && t.Status != TableStatus.TabStatusUnknown)
					return true;
			}
			return false;
		}


		/// <summary>
		/// Sets the only running table status to failed, to make membase free from buggy tables
		/// </summary>
		public void KillCurrentTable(IEnumerable<IVelnotroTable> tables)
		{
			// Every running table becomes failed, which also stamps its finishing time through
			// SetTableStatus.
			foreach (IVelnotroTable t in tables)
			{
				if (t.Status == TableStatus.TabStatusCurrent)
				{
					SetTableStatus(t, TableStatus.TabStatusFailed);
				}
			}
		}

		/// <summary>
		/// Resets the status of every computed table to unknown.
		/// </summary>
		public void ForgetAllTables(IEnumerable<IVelnotroTable> tables)
		{
			foreach (IVelnotroTable t in tables)
			{
				if (t.TableComputed)
				{
					SetTableStatus(t, TableStatus.TabStatusUnknown);
				}
			}
		}

		public void ForgetAllCustomTables()
		{
			// Custom tables are recognized here by the "custom_table" name ending that
			// AddCustomNodeM gives to unnamed custom tables, not by CustomFlag.
			List<IVelnotroTable> tables = Model.Tables;
			foreach (IVelnotroTable t in tables)
			{
				if (t.TableComputed)
					if (t.TableProperties.Name.EndsWith("custom_table"))
					{
						SetTableStatus(t, TableStatus.TabStatusUnknown);
					}
			}
		}


		public double GetTableTime(IEnumerable<IVelnotroTable> tables, string tableTag)
		{
			// Returns 0 when no table has the tag.
			IVelnotroTable t = TableByTag(tables, tableTag);
			if (t != null) return t.ComputationsDuration;

            return 0;
		}

		public IVelnotroTable TableByTag(IEnumerable<IVelnotroTable> tables, string tag)
		{
			// Returns the first table whose Name equals the tag, or null.
			foreach (IVelnotroTable t in tables)
				if (t.TableProperties.Name == tag)
					return t;

			return null;
		}

		/// <summary>
		/// 'select all' because this is the most useful state for tables
		/// </summary>
		public void SelectAllTables(IEnumerable<IVelnotroTable> tables)
		{
			foreach (IVelnotroTable t in tables)
			{
				TrySelectTable(t);
			}
		}


		public void SelectSomeTables(IEnumerable<IVelnotroTable> tables, string wantedTables)
		{
			// Names are separated by whitespace. Names matching no table are ignored, and matching
			// infeasible tables stay unselected through TrySelectTable.
			string[] wantedTablesList = wantedTables.Split();
			foreach (IVelnotroTable t in tables)
			{
				foreach (string tag in wantedTablesList)
				{
					if (tag == t.TableProperties.Name)
						TrySelectTable(t);
				}
			}
		}

		public void SelectNoneTables(IEnumerable<IVelnotroTable> tables)
		{
			foreach (IVelnotroTable t in tables)
			{
				SetSelectedStatus(t, false);
			}
		}

		public void ClearAllConditions(IEnumerable<IVelnotroTable> tables)
		{
			foreach (IVelnotroTable t in tables)
			{
				SetTableCondition(t, string.Empty);
			}
		}

		public void SetTableCondition(IVelnotroTable table, string condition)
		{
			// A computed table is reset to unknown because its stored result was made under the
			// previous condition.
			table.TableProperties.Condition = condition;
			if (table.TableComputed)
			{
				SetTableStatus(table, TableStatus.TabStatusUnknown);
			}
			TryFirePropertyChanged(table);
		}

		#region SET PROPERTY

		private void SetTableStatus(IVelnotroTable table, TableStatus status)
		{
			// TabStatusCurrent stamps the start time, and the five finishing statuses stamp the
			// end time; unknown stamps neither. The node is then updated through
			// TableTableStatusChanged.
			table.Status = status;
			if (status == TableStatus.TabStatusCurrent)
			{
				table.TimeComputationsStarted = DateTime.Now;
			}
			if (status == TableStatus.TabStatusFailed ||
				status == TableStatus.TabStatusSuccess ||
				status == TableStatus.TabStatusSkipped ||
				status == TableStatus.TabStatusError_When_Computing ||
				status == TableStatus.TabStatusInvalid_Computing_Control_String)
			{
				table.TimeComputationsFinished = DateTime.Now;
			}
			ILogicalNode node = GetNodeForTable(table.TableProperties.Name);
			TableTableStatusChanged(node);
		}

		public void TrySelectTable(IVelnotroTable table)
		{
			// Infeasible tables are skipped silently.
			if (table.Feasible)
			{
				SetSelectedStatus(table, true);
			}
		}

		/// <summary>
		/// An infeasible table gets deselected and its status is reset to unknown.
		/// </summary>
		public void SetTableFeasible(IVelnotroTable table, bool value)
		{
			string tag = table.TableProperties.Name;
			bool oldFeasibility = table.Feasible;

			// Deselecting comes first, while the table is still marked feasible. The status reset
			// looks the table up by tag in Model.Tables and throws if it is not there.
			if (!value)
			{
				if (table.Selected)
				{
					SetSelectedStatus(table, false);
				}
				SetTableStatusByTag(tag, TableStatus.TabStatusUnknown);
			}

			table.Feasible = value;

			ILogicalNode node = GetNodeForTableRecursive(Model.TablesHierarchy, tag);

			TablePropertyChanged(node); // we REALLY want to change decoration here

			// The walk to the root runs only when feasibility actually changed.
			if (value != oldFeasibility)
				if (node != null)
					ChildrenSelectionChanged(node);
		}

		///<summary>
		/// useful to mark single table
		/// </summary>
		public void SetTableStatusByTag(string tag, TableStatus status)
		{
			IVelnotroTable t = TableByTag(Model.Tables, tag);
			// An unknown tag throws instead of being ignored.
			if (t == null)
			{
				string msg = string.Format("Could not set table's status.{0}Tag {1} unknown", status, tag);
				throw new Exception(msg);
			}
			SetTableStatus(t, status);
		}

		#endregion SET PROPERTY

		#region ========LOCATING TREE NODE BY INTERNAL DATA REFERENCE====================

		/// <summary>
		/// Locates the tree node of the table with the given tag.
		/// </summary>
		public ILogicalNode GetNodeForTable(string tableTag)
		{
			ILogicalNode logicalResult = GetNodeForTableRecursive(Model.TablesHierarchy, tableTag);

			return logicalResult;
		}
		#endregion

		/// <summary>
		/// Does not require Gui, Pure model
		/// </summary>
		private static ILogicalNode GetNodeForTableRecursive(ILogicalNode r, string tableTag)
		{
			// Depth-first search for a leaf whose table name equals the tag. If two tables share a
			// name, the first one met is returned.
			if (!r.IsAGroup)
			{
				if (r.Table.TableProperties.Name != tableTag)
					return null;

				return r;
			}

			foreach (ILogicalNode c in r.ChildNodes)
			{
				ILogicalNode result = GetNodeForTableRecursive(c, tableTag);
				if (result != null) return result;
			}
			return null;
		}

		#region TABLE/Tree EVENTS
		private void TablePropertyChanged(ILogicalNode node)
		{
			if (node != null)
			{
				RefreshNodeDecoration(node);
			}
		}

		/// <summary>
		/// Any status other than unknown scrolls the node into view and shows its description as if
		/// it were clicked, so the view follows the running table.
		/// </summary>
		private void TableTableStatusChanged(ILogicalNode node)
		{
			IVelnotroTable t = null;
			if (node != null)
			{
				t = node.Table;
				if (t != null)
					if (t.Status != TableStatus.TabStatusUnknown)
						if (TreeDisplay != null)
							TreeDisplay.EnsureNodeIsVisible(node);
			}
			RefreshNodeDecoration(node);

			if (t != null)
				if (t.Status != TableStatus.TabStatusUnknown)
					HandleNodeClick(node);
		}

		/// <summary>
		/// sets checked attribute, counts etc.
		/// </summary>
		private void TableAfterSelectedChanged(object sender, EventArgs e)
		{
			// Only VelnotroTable senders are handled; other senders leave the tree unchanged.
			VelnotroTable c = sender as VelnotroTable;
			if (c == null) return;
			ILogicalNode node = GetNodeForTable(c.TableProperties.Name);

			if (TreeDisplay != null) TreeDisplay.SetNodeChecked(node, c.Selected);

			// While ResetControl clears the selection in bulk, the per-table walk to the root and
			// the stats refresh are skipped; it counts the tree once afterwards.
			if (!_isResetting)
			{
				ChildrenSelectionChanged(node);
				DisplayFreshStats();
			}
		}
		#endregion

		#region VIEW CALLBACK HANDLERS

		private void TreeDisplayAfterNodeSelectedChanged(object tnode, bool value)
		{
			// A checkbox change in the display becomes a model selection, which respects
			// feasibility.
			Trace.WriteLine("AfterNodeSelectedChanged(" + value + ")");
			ILogicalNode node = tnode as ILogicalNode;
			if (node != null)
			{
				TrySelectNode(node, value);
			}
		}

		private void TreeDisplayAfterNodeDoubleClicked(object tnode)
		{
			ILogicalNode node = tnode as ILogicalNode;
			// Group double-clicks do nothing. Custom tables show their settings, with '|' turned
			// into line breaks; standard tables open the module's preview.
			if (node.IsAGroup) return;
			VelnotroTableProperties props = node.Table.TableProperties;
			string moduleTag = Model.ModuleName;

			if (props.CustomFlag) PreviewCustomTable(props);
			else PreviewStandardTable(props, moduleTag);
		}

		private void PreviewCustomTable(VelnotroTableProperties props)
		{
			MessageBox.Show(props.CustomSettings.Replace("|", Environment.NewLine), props.CustomTitle);
		}

		private void PreviewStandardTable(VelnotroTableProperties props, string moduleTag)
		{
			string tableName = props.Name;

			string title = TEXT.GetInterface(IniSection, "preview_window_title");

			VelnoTro_Image_Preview.ViewTable(moduleTag, tableName, title);
		}

		private void TreeDisplayAfterNodeClicked(object tnode)
		{
			ILogicalNode node = tnode as ILogicalNode;


			HandleNodeClick(node);
		}

		public void AfterDelete(object tnode)
		{
			ILogicalNode node = tnode as ILogicalNode;
			// Only custom leaves can be deleted, and only after a Yes answer. The display is then
			// rebuilt and the custom group expanded.
			if (node.IsAGroup) return;
			if (!node.Table.TableProperties.CustomFlag) return;

			string msg = string.Format("Are you sure you want to delete table\r\n\"{0}\"?", node.Table.TableProperties.CustomTitle);
			DialogResult dr = MessageBox.Show(msg, "VelnoTro", MessageBoxButtons.YesNo);

			if (dr != DialogResult.Yes) return;

			RemoveNode(node);

			ReflectToTreeDisplayingComponent(Model.TablesHierarchy, TreeDisplay);

			ILogicalNode customGroup = GetCustomGroup();
			if (customGroup != null) TreeDisplay.ExpandNode(customGroup);
		}

		private void RemoveNode(ILogicalNode node)
		{
			// Removes the node from the display, its parent and Model.Tables, then recounts the
			// parent and its ancestors and refreshes the stats.
			TreeDisplay.RemoveNode(node);
			ILogicalNode parent = node.ParentNode;
			parent.ChildNodes.Remove(node);
			Model.Tables.Remove(node.Table);
			parent.RecalculateChildrenStats();
			ChildrenSelectionChanged(parent);
			DisplayFreshStats();
		}

		#endregion

		public TableTreeStats GiveStats(IEnumerable<IVelnotroTable> tables)
		{
			// Counts each table once per category. Example: A selected and feasible, B feasible
			// only, C neither gives Selected 1, Feasible 2, Total 3.
			int selected = 0;
			int feasible = 0;
			int total = 0;
			foreach (IVelnotroTable t in tables)
			{
				total++;
				if (t.Selected) selected++;
				if (t.Feasible) feasible++;
			}

			return new TableTreeStats { Selected = selected, Feasible = feasible, Total = total };
		}

		public void WriteTablesToIni(IEnumerable<IVelnotroTable> tables, IValueWriter saveIni)
		{
			// Only tables that are selected and not yet computed are written, under keys numbered
			// from item1. Example: A pending, B computed and C pending, all selected, gives item1
			// = A, item2 = C and n_items = 2. n_items is written even when it is "0".
			int count = 0;
			foreach (IVelnotroTable t in tables)
			{
				if (t.Selected && !t.TableComputed)
				{
					count++;
					string key = "item" + count;
					saveIni.WriteValue("SELECTED_TABLES", key, t.TableProperties.Name);
					saveIni.WriteValue("IF_CONDITIONS", key, t.TableProperties.Condition);
				}
			}
			saveIni.WriteValue("SELECTED_TABLES", "n_items", count.ToString(CultureInfo.InvariantCulture));
		}
	}
}
