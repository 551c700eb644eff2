/*
 * Loads the enabled modules: each listed .adam archive is unpacked into the session folder, its
 * module DLL is loaded by reflection, and every type implementing
 * IVelnotroModuleDefinitionSupplier adds a definition keyed by module tag. All of this runs once,
 * from the initializer of the static Triplets field during type initialization, and includes the
 * splash progress updates and the ini merge. UnpackAllModules must run before TryPushModuleLib
 * because it sets _adamFolder and creates _moduleDescriptions, which the loading step and the
 * merger then use. The public members answer queries over the resulting dictionary: prototypes,
 * index, description, definition, validator and about data.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using VelnoTro.Core.Interfaces;
using ICSharpCode.SharpZipLib.Zip;
using System.Windows.Forms;
using System;
using System.Diagnostics;
using VelnoTro.Config;
using ValidationBuilder;
using VelnoTro.Local;
using VelnoTro.Utils;

namespace VelnoTro.Modules.Manager
{
    public class ModulesProtoFactory
    {
        /// <summary>
        /// Static initializers run in textual order, so this empty default is assigned before
        /// Triplets' initializer sets the real path in UnpackAllModules; declaring it after
        /// Triplets would reset that path to empty.
        /// </summary>
        private static string _adamFolder = string.Empty;
        private const string AdamSubFolder = "ADAM";
        /// <summary>
        /// One entry is appended for each definition added in TryPushModuleLib, and
        /// GetModuleDescription reads it at the position that GetModuleIndex finds in Triplets.
        /// </summary>
        private static List<string> _moduleDescriptions;

        public static IModuleProto[] ModuleProtos
        {
            get
            {
                // Array order follows the dictionary's enumeration, the same order GetModuleIndex
                // counts in.
                IModuleProto[] protos = new IModuleProto[Triplets.Count];

                int counter = 0;
                foreach (var keyValuePair in Triplets)
                {
                    var proto = keyValuePair.Value.ProtoCore;
                    protos[counter] = proto;
                    counter++;
                }

                return protos;
            }
        }

        public static string GetModuleDescription(string moduleTag)
        {
            var index = GetModuleIndex(moduleTag);

            // An unknown tag gives -1 and so an empty string instead of an exception.
            if (index < 0 || index >= _moduleDescriptions.Count) return string.Empty;
            return _moduleDescriptions[index];
        }

        /// <summary>
        /// Возвращает порядковый номер модуля по тэгу 
        /// </summary>
        public static int GetModuleIndex(string moduleTag)
        {
            int counter = 0;
            foreach (KeyValuePair<string, IVelnotroModuleDefinition> keyValuePair in Triplets)
            {
                if (keyValuePair.Key == moduleTag) return counter;

                counter++;
            }

            return -1;
        }

        public static IVelnotroModuleDefinition GetModuleDefinition(string moduleTag)
        {
            // Throws KeyNotFoundException for a tag that was not loaded, unlike GetModuleIndex,
            // which returns -1.
            return Triplets[moduleTag];
        }

        public static ITablesValidator GetModuleTablesValidator(string moduleTag)
        {
            IVelnotroModuleDefinition result = Triplets[moduleTag];
            return result.TablesValidator;
        }

        private static readonly IDictionary<string, IVelnotroModuleDefinition> Triplets =
            InitializeModuleTriplets();

        private static Dictionary<string, IVelnotroModuleDefinition> InitializeModuleTriplets()
        {
            Dictionary<string, IVelnotroModuleDefinition> result = new Dictionary<string, IVelnotroModuleDefinition>();

            IEnumerable<string> adamFiles = UnpackAllModules();

            foreach (string adamFile in adamFiles)
            {
                TryPushModuleLib(result, adamFile);
            }
            // Runs only after every definition is collected, so the merger receives the full set;
            // it reuses the splash progress bar that UnpackAllModules hid.
            VelnotroModuleIniFilesMerger merger = new VelnotroModuleIniFilesMerger(_adamFolder, Configuration.SplashProgress.Bar, Configuration.SplashProgress, Configuration.GetProcessTime);
            merger.CreateCommonInis(result);

            return result;
        }

        private static void TryPushModuleLib(IDictionary<string, IVelnotroModuleDefinition> result, string file)
        {
            // A DLL path that the archive did not actually contain is skipped silently.
            if (!File.Exists(file)) return;

            Assembly assembly;
            try
            {
                // A load failure is only traced, and the module is skipped so startup continues
                // without it.
                assembly = Assembly.LoadFile(file);
            }
            catch (Exception)
            {
                Trace.WriteLine("Couldn't load assembly for module: " + file);
                return;
            }

            Type[] types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (Exception ex)
            {
                // A type-load failure shows the file, the message and the first loader exception,
                // then skips the module; any other error is shown and rethrown, and it leaves the
                // static initializer as a TypeInitializationException.
                if (ex is ReflectionTypeLoadException)
                {
                    var typeLoadException = ex as ReflectionTypeLoadException;
                    var loaderExceptions = typeLoadException.LoaderExceptions;
                    MessageBox.Show(file + Environment.NewLine + Environment.NewLine + ex.Message + Environment.NewLine + Environment.NewLine +
                                    loaderExceptions[0].Message);
                    return;
                }

                MessageBox.Show(ex.Message);
                throw;
            }

            foreach (Type type in types)
            {
                // Each matching type is created through its parameterless constructor, so a DLL
                // with two suppliers adds two definitions and two descriptions.
                foreach (Type intface in type.GetInterfaces())
                {
                    if (intface == typeof(IVelnotroModuleDefinitionSupplier))
                    {
                        var module = (IVelnotroModuleDefinitionSupplier)Activator.CreateInstance(type);

                        IVelnotroModuleDefinition def = module.GetVelnotroModuleDefinition();

                        PushModule(result, def);

                        var vi = FileVersionInfo.GetVersionInfo(file);
                        _moduleDescriptions.Add(vi.FileVersion + " " + vi.LegalCopyright);
                    }
                }
            }
        }

        private static void PushModule(IDictionary<string, IVelnotroModuleDefinition> dictionary, IVelnotroModuleDefinition triplet)
        {
            // Add throws on a duplicate ModuleTag, and since this call is not guarded, that ends
            // initialization of the whole class.
            dictionary.Add(triplet.ProtoCore.ModuleTag, triplet);
            Trace.WriteLine(DateTime.Now.TimeOfDay + " " + triplet.ProtoCore.ModuleTag);
        }


        /// <summary>
        /// Распаковывает все необходимые модули в каталог.
        /// Возвращает список адресов библиотек, внутри которых включены модули.
        /// Модуль может использоваться лишь если его адрес библиотеки включен в результат
        /// </summary>
        private static IEnumerable<string> UnpackAllModules()
        {
            string allModulesString = ModulesDispatcher.EnabledModulesString;

            // Split() with no arguments splits on whitespace, so the enabled string is a list of
            // tags separated by spaces; an empty string yields one empty element, giving a Maximum
            // of 100, and the check below skips the loop.
            string[] modules = allModulesString.Split();

            var result = new List<string>();

            _adamFolder = VelnoTro_Session.FileInSessionFolder("" + AdamSubFolder + Path.DirectorySeparatorChar);
            _moduleDescriptions = new List<string>();


            ProgressBar pb = Configuration.SplashProgress.Bar;
            // Each module gets 100 units, so three tags give a Maximum of 300, advanced by 100 for
            // each processed tag whether or not its archive was valid.
            pb.Maximum = modules.Length * 100;
            pb.Minimum = 0;
            pb.Value = 0;
            pb.Visible = true;


            if (allModulesString != "")
            {
                foreach (string module in modules)
                {
                    // The tag is used unchanged for the archive name, the extraction folder and
                    // the DLL name VelnoTro.Modules.<tag>.dll inside that folder.
                    string file = Configuration.FileInProgramDirectory(AdamSubFolder + Path.DirectorySeparatorChar + module + ".adam");

                    Configuration.SplashProgress.StatusText2 = string.Format("{1} Processing module: {0}", module, Configuration.GetProcessTime());

                    // An archive not recognized as zip is skipped, and no DLL path is added for
                    // it.
                    if (IsAdam(file))
                    {
                        UnpackModule(file);

                        string toAdd = _adamFolder + module + Path.DirectorySeparatorChar + "VelnoTro.Modules." + module + ".dll";
                        result.Add(toAdd);
                    }

                    pb.Value = pb.Value + 100;
                    pb.Value = pb.Value - 1;
                    pb.Value = pb.Value + 1;
                }
            }

            pb.Visible = false;

            return result;
        }

        public static bool IsAdam(string file)
        {
            return UFile.IsZipFileType(file);
        }

        /// <summary>
        /// Распаковывает архив модуля в каталог сессии.
        /// </summary>
        /// <param name="adam"> Файл модуля с полным адресом, начиная с диска </param>
        private static void UnpackModule(string adam)
        {
            //Extract the file name(the fullpath removed)
            string moduleTag = Path.GetFileNameWithoutExtension(adam);

            //Create a zip object
            FastZip tool = new FastZip();

            string dirTo = _adamFolder + moduleTag;

            // Overwriting is unconditional, so no confirm delegate is passed; the final true
            // restores the archived file times.
            tool.ExtractZip(adam, dirTo, FastZip.Overwrite.Always, null, "", "", true);
        }

        #region ModulesAboutData

        public static List<IModuleAbout> ModulesAboutData()
        {
            List<IModuleAbout> result = new List<IModuleAbout>();

            foreach (KeyValuePair<string, IVelnotroModuleDefinition> keyValuePair in Triplets)
            {
                // Modules whose definition gives no about info are left out, so this list can be
                // shorter than ModuleProtos.
                IModuleAbout ab = keyValuePair.Value.ModuleAboutInfo;
                if (ab != null)
                    result.Add(ab);
            }

            return result;
        }

        #endregion
    }
}
