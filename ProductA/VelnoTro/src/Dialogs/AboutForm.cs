/*
 * Shows a fixed About dialog whose three panels (main, modules, license) sit at the same spot and
 * size, so the bottom buttons switch views by bringing one panel to the front. The constructor
 * localizes the form, mirrors the logos for right-to-left layouts, builds the version and
 * build-date caption, and fills the module list with enabled modules only. DisplayedIndexes
 * records, for each list entry, where its data sits in _aboutData. On Shown the first entry is
 * selected, which fires the selection handler that fills the description and the portraits; Load
 * reads the license text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using VelnoTro.ComputingEngines;
using VelnoTro.Config;
using VelnoTro.Core;
using VelnoTro.Core.BasicControls;
using VelnoTro.Core.Interfaces;
using VelnoTro.Core.Utils;
using VelnoTro.Library.Stata;
using VelnoTro.Local;
using VelnoTro.Modules.Manager;
using VelnoTro.Properties;

namespace VelnoTro.Dialogs
{
    public partial class AboutForm : Form
    {
        #region Constants
        /// <summary>
        /// Section name passed to the form-level TEXT lookups and to the recursive form
        /// localization.
        /// </summary>
        private const string IniSection = "ABOUT_FORM";
        #endregion

        #region Private variables
        /// <summary>
        /// May hold null entries; PopulateModules skips them.
        /// </summary>
        private readonly List<IModuleAbout> _aboutData;
        /// <summary>
        /// Array position j receives the module's author j in the selection handler.
        /// </summary>
        private readonly PortraitBox[] _portraitBoxes;
        /// <summary>
        /// Maps list box position to _aboutData index, because null and disabled modules are left
        /// out of the list; e.g. if entry 1 is null, list item 1 maps to index 2.
        /// </summary>
        private List<int> DisplayedIndexes;
        #endregion

        #region Constructors and destructors
        public AboutForm()
        {
            InitializeComponent();
            _portraitBoxes = new[] {portraitBox1,

                                          portraitBox2,
                                          portraitBox3,
                                          portraitBox4,
                                          portraitBox5,
                                          portraitBox6};
            LanguageManager.AdjustFormRightToLeft(this);

            // Mirrors each logo inside its group box as parentWidth - left - width; for
            // pictureBox1 that is 564 - 16 - 175 = 373.
            if (RightToLeft == RightToLeft.Yes)
            {
                pictureBox1.Left = pictureBox1.Parent.Width - pictureBox1.Left - pictureBox1.Width;
                pictureBox3.Left = pictureBox3.Parent.Width - pictureBox3.Left - pictureBox3.Width;               
            }

            // Hides the whole Numerics group when that engine is not present.
            NumericsGB.Visible = NumericsByStata.NumericsIsPresent;

            TEXT.FormLocalizeRecursive(this, IniSection);

            // Every portrait gets null until a module is selected.
            foreach (PortraitBox portraitBox in _portraitBoxes)
            {
                portraitBox.LoadPerson(null);
            }

            VelnotroDescriptionTB.Text = TEXT.GetInterface(IniSection,"VelnotroDescriptionTB");
            NumericsDescriptionTB.Text = TEXT.GetInterface(IniSection, "NumericsDescriptionTB");

            // Build counts days from 2000-01-01 and Revision counts two-second steps; Revision
            // 18000 adds 36000 seconds. The caption uses ver.ToString(3) and only the date part,
            // with month and day unpadded.
            Version ver = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            DateTime time = new DateTime(2000, 1, 1);
            time = time.AddDays(ver.Build);
            DateTime buildDate = time.AddSeconds(ver.Revision * 2);
            groupBox1.Text = "VelnoTro " + TEXT.GetInterface(IniSection, "const_wordversion") + " "
                + ver.ToString(3) + " " + TEXT.GetInterface(IniSection, "const_worddate") + ": "
                + buildDate.Date.Year + "/" + buildDate.Date.Month + "/" + buildDate.Date.Day;

            _aboutData = ModulesProtoFactory.ModulesAboutData();

            // Must run after _aboutData is assigned, since it reads that list.
            PopulateModules();
        }
        #endregion

        /// <summary>
        /// Rebuilds the list and DisplayedIndexes together so the two stay the same length and
        /// order.
        /// </summary>
        private void PopulateModules()
        {
            modulesListBox.Items.Clear();
            DisplayedIndexes = new List<int>();

            for (int i = 0; i < _aboutData.Count; i++)
            {
                IModuleAbout anAbout = _aboutData[i];

                if (anAbout == null) continue;
                string tag = anAbout.ModuleTag;

                if (ModulesDispatcher.ModuleIsEnabled(tag))
                {
                    string module = TEXT.ModuleNameByTag(tag);

                    modulesListBox.Items.Add(module);

                    DisplayedIndexes.Add(i);
                }
            }
        }

        private static string GetModuleLocalizedDescription(string moduleTag)
        {
            return TEXT.GetModularValue(moduleTag, "tables", "MODULE", "About");
        }

        /// <summary>
        /// Converts the list position through DisplayedIndexes before reading _aboutData, since
        /// list positions and data indexes differ when modules are skipped.
        /// </summary>
        private void ModulesListBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            int index = modulesListBox.SelectedIndex;

            index = DisplayedIndexes[index];

            IModuleAbout anAbout = _aboutData[index];

            string description = GetModuleLocalizedDescription(anAbout.ModuleTag);

            // A lookup that is not a valid translation is shown as an empty description.
            if (!TEXT.IsValidTranslation(description))
            {
                description = string.Empty;
            }

            DescriptionTB.Text = description;

            // Authors beyond six are not shown; boxes past the author count get null.
            for (int j = 0; j < _portraitBoxes.Length; j++)
            {
                _portraitBoxes[j].LoadPerson(j < anAbout.Authors.Length ? anAbout.Authors[j] : null);
            }
        }

        /// <summary>
        /// Setting SelectedIndex here raises the selection handler, so the first module's details
        /// appear without a click.
        /// </summary>
        private void AboutFormShown(object sender, EventArgs e)
        {
            modulesListBox.Focus();

            if (modulesListBox.Items.Count > 0)
            {
                modulesListBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// All three panels share one location, so bringing one forward is the whole view switch.
        /// </summary>
        private void LicenseBtnClick(object sender, EventArgs e)
        {
            LicensePanel.BringToFront();
        }

        /// <summary>
        /// Failures to open the homepage are reported to the user in a message box.
        /// </summary>
        private void WebBtnClick(object sender, EventArgs e)
        {
            try
            {
                Process.Start(Configuration.Const_URL_Homepage);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Double-clicking the header opens DebugForm modally.
        /// </summary>
        private void HeaderTextBoxMouseDoubleClick(object sender, MouseEventArgs e)
        {
            var df = new DebugForm();

            df.ShowDialog();
        }

        private void Button2Click(object sender, EventArgs e)
        {
            ModulesPanel.BringToFront();
        }

        private void Button1Click(object sender, EventArgs e)
        {
            MainPanel.BringToFront();
        }

        /// <summary>
        /// Tries "licenses\license_" plus the language code, then License.txt; returns an empty
        /// string when neither exists.
        /// </summary>
        private static string ProperLicenseFile()
        {
            string lang = Configuration.GetVelnoTroLanguage();
            string langspecific = Configuration.FileInProgramDirectory("licenses\\license_"+lang);
            if (File.Exists(langspecific))
            {
                return langspecific;
            }
            else
            {
                string generic = Configuration.FileInProgramDirectory("License.txt");
                if (File.Exists(generic))
                {
                    return generic;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        private void AboutFormLoad(object sender, EventArgs e)
        {
            string lf = ProperLicenseFile();
            try
            {
                // An empty path makes ReadAllText throw, which the catch turns into a log entry
                // and the localized no-license text.
                LicenseBox.Text = File.ReadAllText(lf);
                // Moves the caret to the start so no text is highlighted.
                LicenseBox.Select(0, 0); //deselect all text
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                LicenseBox.Text = TEXT.GetInterface(IniSection, "const_no_license");
            }
        }

        private void PictureBox1Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start(Configuration.Const_URL_Homepage);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void PictureBox3Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start(Configuration.Const_NBS_Stata_URL);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            CE_NBS nbs = new CE_NBS(null);
            // Message joins the engine's executable name, its product version, a blank line and
            // the engine version from a CE_NBS built with null.
            var message = NumericsByStata.NBSExecFullName + Environment.NewLine + nbs.ExecProductVersion + Environment.NewLine + Environment.NewLine + nbs.EngineVersion;
            string title = TEXT.GetInterface(IniSection, "const_nbs_information");

            MessageBox.Show(this, message, title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
    
        }
    }
}
