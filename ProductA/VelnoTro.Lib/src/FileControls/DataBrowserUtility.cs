using System;
using System.Drawing;
using System.Windows.Forms;
using VelnoTro.Config;
using VelnoTro.Lib.Data;
using DSContainer.Core;
using DSContainer.Browser;

namespace VelnoTro.Lib.FileControls {

    /**
     * Supplies code for invoking the data browser functionality.
     *
     * The data browser is the functionality, accessible via the Data view mode,
     * that allows the user to browse (and edit) the data in the datasets.
     */
    public class DataBrowserUtility {

        /// <summary>
        /// Set only for the length of BrowseDataset, so that the code-page handler can reach the
        /// datasets while the browser dialog is open.
        /// </summary>
        private VelnoTro.Lib.Data.DatasetsContainer _datasetsContainer;

        /// <summary>
        /// Sizes the browser to 80% of the parent form, for example 1000x700 becomes 800x560.
        /// Without a parent it uses 640x480.
        /// </summary>
        public static Size GetBrowserWindowSize(Form form)
        {
            return form != null
                       ? new Size(Convert.ToInt32(form.Width*0.8), Convert.ToInt32(form.Height*0.8))
                       : new Size(640, 480);
        }

        /**
         * Supply code for invoking the data browser so that the user can browse the dataset.
         *
         * This method exists so that other 'modules' of VelnoTro can leverage the data browser
         * functionality. It takes the datasets information and delegates the work to the
         * functionality that pops up the browser.
         *
         * Because we want the browser to be re-entrant, we introduced the enhancement of
         * supplying to it the memory model, if it already exists. That is, if we have the
         * chance to reuse the old memory model, then we proceed with the reuse.
         *
         * @param dc The datasets container for which one of the datasets is about to be browsed.
         * @param index The index of the dataset to browse in the above collection.
         * @param parentForm This can be null. It instructs the browser to display relative to the
         *      application on the physical screen.
         * @param filter Show only the variables in the filter.
         */
        public void BrowseDataset(DatasetsContainer dc, int index, Form parentForm, string filter)
        {
            // Must be assigned before the browser can raise CodePageChanged, because
            // BrowserCodePageChanged reads this field.
            _datasetsContainer = dc;
            IVelnotroFile file = dc[index];
            // invoke the Central Statistics Manager to get rid of any statistics windows.
            MultiDatasetVariableStatistics.CloseStatWindows();

            // see if we have a Container to give to the browser
            Container container = StatisticsManager.TryGetContainer(file.UserVisibleFN);

            // Uses the parent form's size. A null parent gets the fixed default size.
            Size browserwindowsize = GetBrowserWindowSize(parentForm);
            DataBrowser browser = new DataBrowser(file.UserVisibleFN, file.ShadowCopyFN, container, file.Label)
                {
                    Size = browserwindowsize
                };

            // The handler uses _datasetsContainer, so it is only meaningful while ShowDialog below
            // is running.
            browser.CodePageChanged += BrowserCodePageChanged;

            // Correct the RightToLeft property on the Databrowser
            if (parentForm != null)
            {
                browser.RightToLeft = parentForm.RightToLeft;
            }

            // pass the filter to the DataBrowser
            browser.Filter = filter;

            // Blocks until the browser closes. Every code-page change happens inside this call.
            browser.ShowDialog(parentForm);

            container = browser.Container;
            // The labels edited in the browser go to the working copy.
            ProcessDatasetChange(dc, index, container);
            // Release the container held by the browser so that its memory can be reclaimed.
            browser.Container = null;
            // Cleared after the dialog returns. A code-page event raised after this point would
            // find no container.
            _datasetsContainer = null;
        }

        /// <summary>
        /// Writes the edited container to the shadow copy, drops the cached container and marks the
        /// changed variables. It then reloads the dataset info and the common-variable data, in
        /// that order, so later reads see the saved file.
        /// </summary>
        public static void ProcessDatasetChange(DatasetsContainer dc, int index, Container container, params string[] changedVarNames)
        {
            ContainerFacade.Save(container, dc[index].ShadowCopyFN);
            // Removed after saving so that the next request for this shadow file loads the new
            // contents rather than a stale cached container.
            DSContainer.Browser.Managers.ContainerManager.RemoveContainer(dc[index].ShadowCopyFN);
            // Mark these variables as being changed in the statistics manager (could be a rename or a new variable)
            foreach (var varName in changedVarNames)
            {
                StatisticsManager.VariableChange(dc[index].UserVisibleFN, varName);
            }
            // Refreshes this dataset first, because the common variables below are derived from
            // each dataset's refreshed info.
            dc[index].RefreshInfoFromShadow();
            dc.RefreshCommonVars();
            dc.ResetStoredCommonMeta();
        }

        // Called when the browser has to change the code
        // page to properly display data.
        private void BrowserCodePageChanged(int newCodePage, Container newContainer)
        {
            _datasetsContainer.SetCodePageTo(newCodePage);
        }
    }
}
