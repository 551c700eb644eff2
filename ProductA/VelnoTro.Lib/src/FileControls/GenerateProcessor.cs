/*
 * Adds a new variable, defined by an expression, to a set of dataset files with all-or-nothing
 * rollback. InitiateGeneration builds an instance and shows the AddNewVar dialog, handing it
 * GenerateInFiles as the generation delegate. GenerateInFiles backs up each shadow copy to a temp
 * file before changing it, stops at the first file that fails, and restores that file and every
 * earlier one from their backups. On success it deletes the backups, refreshes each file and
 * records the generate and label commands in its GenerateVariablesProgram. After an OK dialog
 * result, the container's common variables and stored common metadata are refreshed.
 */
using System;
using System.Windows.Forms;
using VelnoTro.Config;
using VelnoTro.Core.Interfaces;
using VelnoTro.Lib.Data;
using VelnoTro.Local;
using VelnoTro.Utils;
using DSContainer.Browser;
using DSContainer.Browser.Managers;
using DSContainer.Calculators;
using DSContainer.Core;

namespace VelnoTro.Lib.FileControls
{
	public class GenerateProcessor
	{

		private readonly IModule _module;
		private readonly DatasetsContainer _dc;
		private readonly int _currentFile;
		/// <summary>
		/// Holds one temp backup path per processed file, indexed like filesToProcess;
		/// GenerateInFile fills each entry before loading that shadow copy.
		/// </summary>
		private string[] _backups;
		private GenerateProcessor(IModule module, DatasetsContainer dc, int currentFile)
		{
			_module = module;
			_dc = dc;
			_currentFile = currentFile;
		}

		/// <summary>
		/// Generates new variable in all files of dataset
		/// </summary>
		/// <param name="module">Current instance of module</param>
		/// <param name="dc">Container with filenames and operations to perform</param>
		/// <param name="index">Index of the active file</param>
		/// <returns></returns>
        internal static bool InitiateGeneration(IModule module, DatasetsContainer dc, int index)
		{
			var step = new GenerateProcessor(module, dc, index);
			return step.Do();
		}

		private bool Do()
		{
            var generateForm = new AddNewVar
			   (Configuration.MainFormReference, _dc[_currentFile].Label, _dc, _currentFile, new PerformGenerationDelegate((filesToProcess, step,
                    varName, expression, label) => GenerateInFiles(filesToProcess, step, varName, expression, label)));
            
            // Only an OK result triggers the common-variable refresh; any other result returns
            // false without it.
            DialogResult result = generateForm.ShowDialog();
			if (result != DialogResult.OK)
			{
				return false;
			}

			//refresh common vars
			_dc.RefreshCommonVars();
			_dc.ResetStoredCommonMeta();

			return true;
		}

        private bool GenerateInFiles(IVelnotroFile[] filesToProcess, ProgressStep step, string varName, string expression, string varLabel)
		{
		    // A value of -1 means no failure; any other value is the index of the file that
		    // failed.
		    int i_fail = -1;
				
			_backups = new string[filesToProcess.Length];

			for (int i = 0; i < filesToProcess.Length; i++)
			{
			    i_fail = GenerateInFile(filesToProcess, i, step, varName, expression, varLabel);
			    if (-1 != i_fail)
			        break;
			}


			if (-1 != i_fail)
			{
                // The loop includes i_fail itself, so the failed file and all files before it are
                // restored. For each one, the container is dropped, the shadow copy is overwritten
                // from its backup, and the backup is deleted.
                for (int i = 0; i <= i_fail; i++)
					{
                        var file = filesToProcess[i];
						ContainerManager.RemoveContainer(file.ShadowCopyFN);
						UFile.TryCopyOverwrite(_backups[i], file.ShadowCopyFN);
                        UFile.SafeDelete(_backups[i]);
					}

				BrowserUtils.ForceMemoryCleanup();

				return false;
			}
				// This point is reached only when every file succeeded.
				for (int i = 0; i < filesToProcess.Length; i++)
				{
                    UFile.SafeDelete(_backups[i]);
					var file = filesToProcess[i];
					file.RefreshInfoFromShadow();
                    StatisticsManager.ClearStatistics(filesToProcess[i].UserVisibleFN);
					// Records the expression for each file, and the label only when it is
					// non-empty, matching what was applied to the data.
					file.GenerateVariablesProgram.AddGenerate(expression);
					if (!string.IsNullOrEmpty(varLabel))
						file.GenerateVariablesProgram.AddSetLabel(varName, varLabel);
				}


			return true;
		}

        private int GenerateInFile(IVelnotroFile[] filesToProcess, int currentIndex, ProgressStep step,
            string varName, string expression, string varLabel)
		{
			// Integer progress: with 4 files, 100/4 = 25, so index 2 sets 75. With 3 files the
			// steps are 33, 66 and 99.
			step.SetStep((currentIndex + 1) * (100 / filesToProcess.Length));

            string shadowFileName = filesToProcess[currentIndex].ShadowCopyFN;
            string fileName = filesToProcess[currentIndex].Label;
            var moveStep = new ProgressStep(step);
            Container container = null;
			try
			{
                string currentLabel = string.Format(GetLabel("Loading"), fileName);
				_module.SetStatusText(currentLabel);
				_module.AddMessage(currentLabel);

				moveStep.SetStep(GenerateStep.Load);

                // The backup is taken before the container is loaded and changed, so the rollback
                // in GenerateInFiles can restore the original shadow copy.
                _backups[currentIndex] = UFile.MyGetTempFileName("GENBCKUP");
                UFile.TryCopyOverwrite(filesToProcess[currentIndex].ShadowCopyFN, _backups[currentIndex]);
                BrowserUtils.ForceMemoryCleanup();

                container = ContainerManager.GetContainer(shadowFileName, Configuration.LabelCodePage, moveStep.OnPercentCompleted);

                // A null container counts as a failure of this file.
                if (container == null)
                {
                    return currentIndex;
                }

				moveStep.LinkContainer(container);
				ContainerManager.CurrentContainerIsChanged();



				currentLabel = string.Format(GetLabel("Generating"), expression, fileName);
				_module.SetStatusText(currentLabel);
				_module.AddMessage(currentLabel);

				moveStep.SetStep(GenerateStep.GenerateVar);

				var result = VarGenerator.Generate(container, null, expression);
			    // Bad syntax, or an existing variable that may not be regenerated, ends this file
			    // as failed; any other result type continues.
			    if (GenerateResultType.BadSynax == result.ResultType || GenerateResultType.VariableExistsAndGenerationNotAllowed == result.ResultType)
			    {
			        return currentIndex;
			    }

                if (!String.IsNullOrEmpty(varLabel))
                    container.SetVarLabel(varName, varLabel);


				moveStep.SetStep(GenerateStep.Save);
				// The container is saved back to the same shadow path and then removed from
				// ContainerManager.
				ContainerFacade.Save(container, shadowFileName);
				container.OnProgress(100);
				
				ContainerManager.RemoveContainer(shadowFileName);
			}
            catch (OutOfMemoryException)
            {
                // Out of memory clears the local reference and forces cleanup before informing the
                // user. Both catch paths report this file's index as failed.
                container = null;
                BrowserUtils.ForceMemoryCleanup();
                MessageBox.Show(String.Format(GetLabel("OutOfMemory"), fileName));
                return currentIndex;
            }
            catch (Exception)
            {
                MessageBox.Show(String.Format(GetLabel("Generate_Error"), fileName, varName));
                return currentIndex;
            }
            // A return of -1 signals success to GenerateInFiles.
            return -1;
        }

        /// <summary>
        /// The values are progress percentages passed to SetStep for the three phases.
        /// </summary>
        private enum GenerateStep
        {
            Load = 10,
            GenerateVar = 90,
            Save = 100
        }

        private static string GetLabel(string key)
        {
			// Escaped \n sequences in the localized text become real newlines.
			return TEXT.GetValue("Interface", "AddNewVar", key).Replace("\\n", "\n");
        }
    }
}
