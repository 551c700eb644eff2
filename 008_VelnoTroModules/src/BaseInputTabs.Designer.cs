using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using VelnoTro.Core.Interfaces;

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
