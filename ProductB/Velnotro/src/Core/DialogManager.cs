/*
 * Wraps one reusable WinForms file dialog of type TDialog, which is configured on each call and
 * shown modally. The two parameterised ShowDialog overloads build a configure action and pass it
 * to the core overload. That overload applies the action to Dialog and reports the chosen file
 * name. Because the same dialog object is reused, any setting a call does not assign keeps its
 * value from earlier calls; for example, FilterIndex carries over into the defaultExt overload.
 */
using System;
using System.Windows.Forms;

namespace Velnotro.Core
{
    /// <summary>
    /// Handles a file dialog
    /// </summary>
    /// <typeparam name="TDialog"></typeparam>
    public class DialogManager<TDialog> where TDialog : FileDialog, new()
    {

        /// <summary>
        /// Each closed generic type has its own instance, so
        /// DialogManager&lt;OpenFileDialog&gt;.Shared is separate from
        /// DialogManager&lt;SaveFileDialog&gt;.Shared.
        /// </summary>
        public static DialogManager<TDialog> Shared { get; } = new DialogManager<TDialog>();

        public DialogManager() : this(CreateDefault())
        {


        }

        public DialogManager(TDialog dialog)
        {
            Dialog = dialog;
        }


        public TDialog Dialog { get; }




        public static TDialog CreateDefault()
        {
            return new TDialog();
        }


        /// <summary>
        /// Shows the dialog with the given parameters
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="filter"></param>
        /// <param name="defaultExt"></param>
        /// <param name="result"></param>
        /// <returns></returns>
        public bool ShowDialog(string fileName, string filter, string defaultExt, out string result, string initialDirectory = null)
        {
            return ShowDialog(dlg =>
            {
                // A null, empty or whitespace directory falls back to the user's profile folder.
                if (string.IsNullOrWhiteSpace(initialDirectory))
                {
                    dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
                }
                else
                {
                    dlg.InitialDirectory = initialDirectory;
                }
                dlg.FileName = fileName;
                dlg.Filter = filter;
                dlg.DefaultExt = defaultExt;

            }, out result);

        }

        /// <summary>
        /// Shows the dialog with the given parameters
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="filter"></param>
        /// <param name="filterIndex"></param>
        /// <param name="result"></param>
        /// <returns></returns>
        public bool ShowDialog(string fileName, string filter, int filterIndex, out string result, string initialDirectory = null)
        {
            return ShowDialog(dlg =>
            {

                if (string.IsNullOrWhiteSpace(initialDirectory))
                {
                    dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
                }
                else
                {
                    dlg.InitialDirectory = initialDirectory;
                }

                dlg.FileName = fileName;
                dlg.Filter = filter;
                // FilterIndex is one-based in WinForms file dialogs and picks the filter that is
                // selected when the dialog opens.
                dlg.FilterIndex = filterIndex;

            }, out result);

        }


        public bool ShowDialog(Action<TDialog> configure, out string fileName)
        {


            // Configuration runs before the dialog is shown, so it opens with the caller's
            // settings.
            configure(Dialog);


            // Any result other than OK, such as Cancel, gives a null file name and false.
            if (Dialog.ShowDialog() == DialogResult.OK)
            {
                fileName = Dialog.FileName;
                return true;
            }
            else
            {

                fileName = null;
                return false;

            }
        }



    }

}
