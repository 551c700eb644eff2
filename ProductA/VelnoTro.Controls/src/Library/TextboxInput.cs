/*
 * Wraps a plain TextBox in the labelled input container, so the string value is simply the box's
 * Text. The box also accepts text dragged onto it and appends that text after a space.
 */
using System.Windows.Forms;
using VelnoTro.Controls;

namespace VelnoTro.Library
{
    public class TextboxInput : NonEditableLabelledInputContainer
    {
        public override void InitializeInput()
        {
            ActiveInput = new TextBox();
            // Every edit is reported through the base InputTextChangedHandler.
            ActiveInput.TextChanged += new System.EventHandler(InputTextChangedHandler);
            ActiveInput.DragEnter += new DragEventHandler(TbDragEnter);
            ActiveInput.DragDrop += new DragEventHandler(TbDragDrop);
            // Without AllowDrop, neither drag handler would fire.
            ActiveInput.AllowDrop = true;
        }

        public override string GetStringValue()
        {
            return ActiveInput.Text;
        }

        public override void SetStringValue(string v)
        {
            ActiveInput.Text = v;
        }

        
        public override string DefaultStringValue()
        {
            // An empty box is the default state.
            return "";
        }

        /// <summary>
        /// Only text payloads are offered Copy, and any other data gets None, so DragDrop is not
        /// raised for them.
        /// </summary>
        private static void TbDragEnter(object sender, DragEventArgs e)
        { e.Effect = e.Data.GetDataPresent(DataFormats.Text) ? DragDropEffects.Copy : DragDropEffects.None; }
        
        /// <summary>
        /// The dropped text is added after a single space, so "abc" with "def" dropped becomes "abc
        /// def", and an empty box becomes " def".
        /// </summary>
        private static void TbDragDrop(object sender, DragEventArgs e)
        { ((TextBox)sender).Text = string.Format("{0} {1}", ((TextBox)sender).Text, e.Data.GetData(DataFormats.Text)); } // Allows dropping text to the textbox

        #region Component Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion

        #endregion
    }
}
