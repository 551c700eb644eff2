/*
 * Builds a module's real input controls under a mocked active module and checks three things. It
 * checks the checks they run on typed values, the tags InputsDispatcher offers for them, and that
 * their values survive a save to and load from a project INI. ActivateModule must run before any
 * input is created: it points the configuration at a fresh temporary session, writes the module's
 * fields INI, clears the session and text singletons, and makes the mock module active in both
 * dispatchers. Tab then hosts the inputs on a form. Dispose clears the same static state
 * afterwards, so every test starts from nothing.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Moq;
using VelnoTro.Config;
using VelnoTro.Controls;
using VelnoTro.Controls.InputControls;
using VelnoTro.Controls.Variables;
using VelnoTro.Core;
using VelnoTro.Core.Interfaces;
using VelnoTro.Library;
using VelnoTro.Local;
using VelnoTro.Utils;
using Xunit;

namespace VelnoTro.Tests
{
    /// <summary>
    /// A module's input tab as the module builds it: the module is active while its inputs are
    /// created, so they register with InputsDispatcher under it, and the project INI keeps their
    /// values in [INPUTS].
    /// </summary>
    public class InputControlsTests : IDisposable
    {
        /// <summary>
        /// The session and the texts read from it are opened once per process; each test here
        /// opens its own and closes it again, so tests that run later open theirs where they
        /// point it.
        /// </summary>
        internal static void CloseSession()
        {
            // The field is private and static, so it is reached by reflection; setting it to null
            // drops the open session.
            typeof(VelnoTro_Session).GetField("_SingleSession", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            // The texts are cleared along with the session, since they are read from the session's
            // INI folder.
            typeof(TEXT).GetField("_singletonInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        public void Dispose()
        {
            // Runs after every test in this class, whether it passed or not.
            CloseSession();
            // The second test registers a mock modules dispatcher; unregistering it keeps it from
            // reaching tests that run later.
            AbstractInputContainer.RegisterModulesDispatcher(null);
        }

        /// <summary>
        /// Minimal IVariable with a fixed VarType of 255 and default LogicalType; its label is
        /// derived from the name, so "age" gives "age label".
        /// </summary>
        internal class Var : IVariable
        {
            public Var(string name) { VarName = name; }
            public string VarName { get; private set; }
            public byte VarType { get { return 255; } }
            public string VarLabel { get { return VarName + " label"; } }
            public VarLogicalType LogicalType { get { return default(VarLogicalType); } }
        }

        /// <summary>
        /// Opens a session in a folder of the test's own and writes the module's fields ini there;
        /// makes a module of that tag the active one.
        /// </summary>
        internal static IModule ActivateModule(string moduleTag, string fieldsIni)
        {
            // The "N" format gives 32 hex digits with no hyphens, so each call gets a folder of
            // its own and runs never share session files.
            string root = Path.Combine(Path.GetTempPath(), "inp_" + Guid.NewGuid().ToString("N"));
            // Only the first call in a process picks the config home; later calls keep it, so
            // every call writes its settings to the same place.
            if (Environment.GetEnvironmentVariable("XDG_CONFIG_HOME") == null)
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(root, "config"));
            // Reads the variable again because it may have been set by an earlier call or outside
            // the process rather than just above.
            Directory.CreateDirectory(Path.Combine(Environment.GetEnvironmentVariable("XDG_CONFIG_HOME"), "VELNOTRO"));
            Directory.CreateDirectory(Path.Combine(root, "session", "INI"));
            Directory.CreateDirectory(Path.Combine(root, "session", "ADO"));
            // Split() with no arguments splits on whitespace, so each release language gets empty
            // interface_, fields_ and strings_ files.
            foreach (string lang in LanguageManager.GetReleaseLanguages().Split())
                foreach (string file in new[] { "interface_", "fields_", "strings_" })
                    File.WriteAllText(Path.Combine(root, "session", "INI", file + lang + ".ini"), "");
            // The session folder setting must be committed before CloseSession, so the session
            // opened next reads the new path.
            Configuration.WriteStringValue("APPLICATIONS", "VELNOTRO_session", Path.Combine(root, "session"));
            Configuration.CommitIniSettings();
            CloseSession();
            // SessionFolder is read after the close, so it already names the new session, not one
            // left over from an earlier test.
            string iniFolder = Path.Combine(VelnoTro_Session.SessionFolder, "ADAM", moduleTag, "INI");
            Directory.CreateDirectory(iniFolder);
            File.WriteAllText(Path.Combine(iniFolder, "velnotro_fields.ini"), fieldsIni);
            cIni.Reset();

            var module = new Mock<IModule>();
            // Moq fills in the intermediate ModuleInfo mock itself, so only the module name needs
            // a setup.
            module.Setup(m => m.ModuleInfo.ModuleName).Returns(moduleTag);
            // Both dispatchers get the same tag; inputs created after this register under it.
            VariablesDispatcher.SetActiveModuleTag(moduleTag);
            InputsDispatcher.SetActiveModule(module.Object);
            return module.Object;
        }

        /// <summary>
        /// The form is returned for a using block; disposing a Form also disposes the controls it
        /// holds.
        /// </summary>
        internal static Form Tab(params Control[] inputs)
        {
            var form = new Form();
            foreach (var c in inputs) form.Controls.Add(c);
            // Creates the handles before the test sets or reads any value.
            form.CreateControl();
            return form;
        }

        /// <summary>
        /// Reads the validation message of an InputVarCombo's active editor by reaching its private
        /// ErrorProvider and inner combo. GetError returns an empty string when no error is set,
        /// which is why the test compares against "".
        /// </summary>
        static string ErrorOf(InputVarCombo combo)
        {
            var vc = (VarComponentBasic)combo.ActiveInput;
            var ep = (ErrorProvider)typeof(VarComponentBasic).GetField("_ep", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(vc);
            var box = (Control)typeof(VarComponentBasic).GetField("_extCombo1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(vc);
            return ep.GetError(box);
        }

        [Fact]
        public void VariableInputTakesDatasetVariablesFlagsUnknownNamesAndKeepsItsValueInTheProjectIni()
        {
            // Only HHSIZE has a section in the fields INI, and only the HHSIZE input allows
            // several variables to be chosen.
            ActivateModule("ivc", "[HHSIZE]\r\nwords=0\r\n");
            var vars = new MetaVariablesCollection();
            foreach (var n in new[] { "hhid", "age", "sex" }) vars.Items.Add(new Var(n));
            // Registers the three dataset variables for module "ivc", the names the combos check
            // typed values against.
            VariablesDispatcher.SetCollection("ivc", "", vars);

            var single = new InputVarCombo { TagVelnotro = "HHID" };
            var multi = new InputVarCombo { TagVelnotro = "HHSIZE" };
            using (Tab(single, multi))
            {
                Assert.False(single.AllowMultiVarSelect);
                Assert.True(multi.AllowMultiVarSelect);

                // "hhid" is a known variable, so there is no error. "hhidd" is unknown, and "age
                // sex" is two names in a single-choice input; both set an error. The value is set
                // back to a valid one before saving.
                single.SetStringValue("hhid");
                Assert.Equal("", ErrorOf(single));
                single.SetStringValue("hhidd");
                Assert.NotEqual("", ErrorOf(single));
                single.SetStringValue("age sex");
                Assert.NotEqual("", ErrorOf(single));
                single.SetStringValue("hhid");

                multi.SetStringValue("age sex");
                Assert.Equal("", ErrorOf(multi));
                // Tags come back space-separated and in creation order, one for each input of the
                // module.
                Assert.Equal("HHID HHSIZE", InputsDispatcher.AvailableTags("ivc"));

                string fn = Path.Combine(Path.GetTempPath(), "ivc_" + Guid.NewGuid().ToString("N") + ".velnotro");
                try
                {
                    // The values are saved and the lists created before the commit, so the file on
                    // disk holds both.
                    var ini = new cIni(fn);
                    InputsDispatcher.SaveModuleInputsToFile("ivc", ini);
                    InputsDispatcher.CreateLists(ini, "ivc");
                    ini.Commit();
                    // The whole value is kept under the tag. Each item also goes under the tag
                    // plus "i" and a 1-based index, so "sex", the second item, is under HHSIZEi2.
                    // The single-choice input writes no such item key.
                    Assert.Equal("age sex", ini.ReadValue("INPUTS", "HHSIZE", ""));
                    Assert.Equal("sex", ini.ReadValue("INPUTS", "HHSIZEi2", ""));
                    Assert.Equal("", ini.ReadValue("INPUTS", "HHIDi1", ""));

                    // Both inputs are cleared and then loaded through a new cIni on the same file,
                    // so the restored values can only come from disk.
                    single.SetStringValue("");
                    multi.SetStringValue("");
                    InputsDispatcher.LoadModuleInputsFromFile("ivc", new cIni(fn));
                    Assert.Equal("hhid", single.StringValue);
                    Assert.Equal("age sex", multi.StringValue);
                }
                finally
                {
                    // Runs even when an assert fails, so the temporary project file is always
                    // removed.
                    File.Delete(fn);
                }
            }
        }

        [Fact]
        public void ComboBinaryNumericAndGridInputsSaveAndLoadByTagAndOfferTheirTags()
        {
            // Gives the combo its items, the numeric input its bounds and the grid its two column
            // tags, all under sections named by each input's tag.
            ActivateModule("cbn", "[PERIOD]\r\nItems=WEEK MONTH YEAR\r\n[LINES]\r\nMax=20\r\nMin=1\r\n"
                                  + "[STRATA]\r\ntag0=REGION\r\ntag1=SHARE\r\n");
            // The inputs look up the module being created through this mock, so it has to be
            // registered before they are built.
            var dispatcher = new Mock<IModulesDispatcher>();
            dispatcher.Setup(d => d.CreatingModuleProto.ModuleTag).Returns("cbn");
            AbstractInputContainer.RegisterModulesDispatcher(dispatcher.Object);
            var combo = new ComboboxInput { TagVelnotro = "PERIOD" };
            var binary = new BinaryInput { TagVelnotro = "WEIGHTED" };
            var numeric = new NumericInput { TagVelnotro = "LINES" };
            var grid = new NewGridInput { TagVelnotro = "STRATA", Size = new System.Drawing.Size(400, 200) };
            using (Tab(combo, binary, numeric, grid))
            {
                // Before any value is set, the combo holds its first item and the binary input
                // "0". The binary input and the empty grid offer no tag yet, so the list is
                // PERIOD, the chosen item and LINES.
                Assert.Equal("WEEK", combo.StringValue);
                Assert.Equal("0", binary.StringValue);
                Assert.Equal("PERIOD PERIOD.WEEK LINES", InputsDispatcher.AvailableTags("cbn"));

                combo.SetStringValue("YEAR");
                binary.SetStringValue("1");
                numeric.SetStringValue("12");
                // Each grid cell is stored as Base64 of its UTF-8 text and ends with a comma, and
                // a backslash separates rows. The value here is two one-cell rows, "north" and
                // "south".
                Func<string, string> cell = v => Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(v));
                grid.SetStringValue(cell("north") + "," + "\\" + cell("south") + ",");
                Assert.Equal(2, grid.RowCount);
                // A choice gives its item; a grid with rows SOME_LIST and each column that holds a value.
                Assert.Equal("PERIOD PERIOD.YEAR WEIGHTED LINES STRATA STRATA.SOME_LIST STRATA.REGION", InputsDispatcher.AvailableTags("cbn"));
                // Kept so that, after the round trip, the grid's value can be compared with
                // exactly what was saved.
                string rows = grid.StringValue;

                string fn = Path.Combine(Path.GetTempPath(), "cbn_" + Guid.NewGuid().ToString("N") + ".velnotro");
                try
                {
                    var ini = new cIni(fn);
                    InputsDispatcher.SaveModuleInputsToFile("cbn", ini);
                    ini.Commit();
                    // Every input is set to a different value before loading, so each assert below
                    // can only pass if the load restored it.
                    combo.SetStringValue("MONTH");
                    binary.SetStringValue("0");
                    numeric.SetStringValue("3");
                    grid.SetStringValue("");
                    InputsDispatcher.LoadModuleInputsFromFile("cbn", new cIni(fn));
                    Assert.Equal("YEAR", combo.StringValue);
                    Assert.Equal("1", binary.StringValue);
                    Assert.Equal("12", numeric.StringValue);
                    Assert.Equal(rows, grid.StringValue);
                    // Rows are counted from zero, so row 1 is the second row, whose REGION cell
                    // was "south".
                    Assert.Equal("south", grid.GetValueAt(1, "REGION"));
                    // Reads the value through the dispatcher by module and tag, rather than
                    // through the control.
                    Assert.Equal("YEAR", InputsDispatcher.GetControlValueByTag("cbn", "PERIOD"));
                }
                finally
                {
                    File.Delete(fn);
                }
            }
        }
    }
}
