using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using VelnoTro.Controls;
using VelnoTro.Core.Interfaces;
using VelnoTro.Library;

namespace VelnoTro.Modules
{
   public class BaseInputTabs : UserControl
   {
      protected IModuleExt ParentModule;
      private IContainer components;

      #region CLASS PUBLIC METHODS
      public virtual void SetParentModule(IModuleExt value)
      {
         ParentModule = value;
         this.ParentModule.AfterLoad += new EventHandler(ParentModule_AfterLoad);
         this.ParentModule.AtCleanUp += new EventHandler(this.ParentModule_AtCleanUp);
         this.ParentModule.BeforeExecuteJob += new EventHandler(this.ParentModule_BeforeExecuteJob);
      }
      #endregion

      #region CLASS PROTECTED METHODS
      protected string ParentModuleTag()
      {
         if (this.ParentModule != null)
            return this.ParentModule.ThisModuleProto.ModuleTag;
         else
            return string.Empty;
      }

      protected virtual void ParentModule_AtCleanUp(Object sender, EventArgs e)
      {
      }

      protected virtual void ParentModule_AfterLoad(Object sender, EventArgs e)
      {

      }
      protected virtual void ParentModule_BeforeExecuteJob(Object sender, EventArgs e)
      {
      }


      protected virtual void DoModuleCustomization()
      {
      }

      /// <summary>
      /// One variable input for each space-separated tag.
      /// </summary>
      protected static Control[] Vars(string tags)
      {
         string[] t = tags.Split();
         var inputs = new Control[t.Length];
         for (int i = 0; i < t.Length; i++) inputs[i] = new InputVarCombo { TagVelnotro = t[i] };
         return inputs;
      }

      /// <summary>
      /// One check box input for each space-separated tag.
      /// </summary>
      protected static Control[] Flags(string tags)
      {
         string[] t = tags.Split();
         var inputs = new Control[t.Length];
         for (int i = 0; i < t.Length; i++) inputs[i] = new BinaryInput { TagVelnotro = t[i] };
         return inputs;
      }

      /// <summary>
      /// A page of tabs whose inputs stand one under another; the page's Tag names its label in
      /// the module's fields file.
      /// </summary>
      protected static TabPage AddPage(TabControl tabs, string tag, Control[] inputs, params Control[] more)
      {
         var page = new TabPage { Tag = tag, Name = tag, Text = tag };
         var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
         foreach (Control c in inputs) AddInput(panel, c);
         foreach (Control c in more) AddInput(panel, c);
         page.Controls.Add(panel);
         tabs.TabPages.Add(page);
         return page;
      }

      private static void AddInput(Control panel, Control input)
      {
         input.Width = 420;
         panel.Controls.Add(input);
      }
      #endregion

      public BaseInputTabs()
      {
         InitializeComponent();
      }

      protected override void Dispose(bool disposing)
      {
         if (disposing && components != null)
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      private void InitializeComponent()
      {
         components = new Container();
         this.AutoScaleMode = AutoScaleMode.Font;
      }
   }
}
