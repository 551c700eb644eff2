using System;
using System.Globalization;
using System.IO;
using VelnoTro.Config;
using VelnoTro.Utils;

namespace VelnoTro.Modules
{
    /// <summary>
    /// Per-module file and folder state: project name, work, debug and output folders, and the job
    /// settings file for the processing engine.
    /// </summary>
    public class TModuleInfo : Core.Interfaces.IModuleInfo
    {
        bool _changedSettings = false;

        public bool ProjectNameIsReal
        {
            get
            {
                // An unsaved project has only a generated file name and an empty folder, so the
                // folder decides whether the name is real.
                var result = !string.IsNullOrEmpty(_projFolder);
                return result;
            }
        }

        private string GetNewProjectName(string moduleTag)
        {   
            // The counter is zero-padded to four digits, so 7 gives "NewProject_Tables_0007.velnotro"
            // for tag "Tables"; values above 9999 just grow longer.
            var number = _projectCounter.ToString().PadLeft(4, '0');
            _projectCounter++;
            string newName = String.Format("NewProject_{0}_{1}.velnotro", moduleTag, number);
            return newName;
        }

        public void ResetProjectName()
        {
            string newName = GetNewProjectName(ModuleName);

            _projFolder = "";
            _projFile = newName;
            // Setting this refreshes the main form title, which shows the unsaved state.
            ChangedSettings = false; // изменений еще не делали
        }

        public bool JobInvalid { get; set; }

        public bool ChangedSettings
        {
            get { return _changedSettings; }
            set
            {
                _changedSettings = value;

                var mainForm = Configuration.MainFormReference;

                if (mainForm != null) mainForm.UpdateTitle();
            }
        }

        public string WorkFolder { get; set; }

        public string FN_Project
        {
            // With no folder this gives a path starting with the separator, such as
            // "\NewProject_X_0001.velnotro".
            get { return _projFolder + Path.DirectorySeparatorChar + _projFile; }
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    _projFile = "";
                    _projFolder = "";
                }
                else
                {
                    _projFolder = Path.GetDirectoryName(value);
                    _projFile = Path.GetFileName(value);
                }
            }
        }

        public string FN_Testing { get; set; }
        public string FN_Output { get; set; }

        public string FN_StopSignal
        {
            // The stop file sits in the work folder; WorkFolder is empty until the work folder
            // structure is built.
            get { return String.Format("{0}{1}{2}", WorkFolder, Path.DirectorySeparatorChar, "Stop.txt"); }
        }

        private string _projFolder = String.Empty;
        private string _projFile = String.Empty;

        public string FN_Job
        {
            get
            {
                return VelnoTro_Session.FileInSessionFolder(string.Format("Modules{0}{1}{0}Work{0}JobFile.ini", Path.DirectorySeparatorChar, ModuleName));
            }
        }

        public string pipeName { get; set; }

        private int _projectCounter = 1;
        private int _outputFileCounter = 1;



        #region Properties
        //===========================
        // Свойства
        //===========================
        public bool ModuleIsLoading { get; set; }

        public int CurrentFileIndex { get; set; }

        public bool BatchMode { get; set; }

        public bool SuppressSE { get; set; }

        public bool TestJobFilesOnly { get; set; }

        public int ReportingLevel { get; set; }

        public string ModuleName { get; set; }

        #endregion

        //==============================================
        #region Constructors and initialization
        //==============================================


        public TModuleInfo(string moduleTag)
        {
            ModuleName = moduleTag;

            FN_Project = string.Empty;
            FN_Testing = string.Empty;
            FN_Output = string.Empty;
            WorkFolder = string.Empty;
            pipeName = string.Empty;

            // Folders are created from the constructor, so building an instance touches the disk
            // under the session folder.
            CreateAllFolders();
        }

        private void CreateAllFolders()
        {
            //создадим папку Modules\ModuleNmae
            Directory.CreateDirectory(ModuleFolder());

            //создадим папку Modules\ModuleNmae\Work
            //və säniri Modules\ModuleNmae\Work\Debug
            CreateWorkFolderStructure();

            //создадим папку Modules\ModuleNmae\Output
            Directory.CreateDirectory(OutFolder());
        }

        /// <summary>
        ///     Путь к папке Modules\ModuleNmae
        /// </summary>
        /// <returns></returns>
        public string ModuleFolder()
        {
            var tail = string.Format("Modules{0}{1}", Path.DirectorySeparatorChar, ModuleName); //modules/..

            var folder = VelnoTro_Session.FileInSessionFolder(tail);

            return folder;
        }

        /// <summary>
        ///     Путь к папке ModuleNmae\Output
        /// </summary>
        /// <returns></returns>
        public string OutFolder()
        {
            var result = String.Format("{0}{1}Output", ModuleFolder(), Path.DirectorySeparatorChar);
            return result;
        }




        #endregion


        public void CleanUpWorkFolder()
        {
            // если папка не требует очистки, то ничего не делаем
            if (!WorkFolderIsDirty())
                return;

            // удаляем, а затем заново создаем всю структуру
            UFile.ClearDirectory(WorkFolder);
            CreateWorkFolderStructure();
        }

        /// <summary>
        ///     Создает структуру рабочей папки для временных файлов
        /// </summary>
        public void CreateWorkFolderStructure()
        {
            // Modules/SingleTables или Modules/Tables или Modules/LinkedTables

            var tail = string.Format("Modules{0}{1}", Path.DirectorySeparatorChar, ModuleName); //modules/..
            var folder = VelnoTro_Session.FileInSessionFolder(tail);

            //folder + /Work
            WorkFolder = folder + Path.DirectorySeparatorChar + "Work";

            //создадим папку
            if (!Directory.Exists(WorkFolder))
                Directory.CreateDirectory(WorkFolder);

            string debugPath = string.Format("{0}{1}Debug", WorkFolder, Path.DirectorySeparatorChar);
            if (!Directory.Exists(debugPath))
                Directory.CreateDirectory(debugPath);
        }

        public void WorkFolderSetDirty()
        {
            string path = GetDirtyFileMarker();
            File.WriteAllText(path, "Dirty");
        }

        public bool WorkFolderIsDirty()
        {
            var path = GetDirtyFileMarker();
            return File.Exists(path);
        }

        private String GetDirtyFileMarker()
        {
            var path = string.Format("{0}{1}IsDirty.Dir", WorkFolder, Path.DirectorySeparatorChar);
            return path;
        }


        /// <summary>
        /// Takes the first number whose file does not yet exist; the counter only rises, so removed
        /// files below it are not reused.
        /// </summary>
        private string RequestNewOutputFile()
        {
            while (File.Exists(VelnotroOutputFileCandidate()))
                _outputFileCounter++;

            // да, всякие дубликаты не существующие, но высчитанные раньше файлы разворачивают нумерацию вспять
            return VelnotroOutputFileCandidate();
        }

        private string VelnotroOutputFileCandidate()
        {
            // папка Modules\ModuleName\Output уже создана раньше.
            string folder = string.Format("{0}{1}", OutFolder(), Path.DirectorySeparatorChar);

            // The name has no extension, so for module "Tables" and counter 3 it is
            // "velnotro_Tables_3".
            string file = string.Format("velnotro_{0}_{1}", ModuleName, _outputFileCounter.ToString());

            string candidate = string.Format("{0}{1}", folder, file);

            return candidate;
        }

        /// <summary>
        /// Must run before SaveToIniFile, which writes the pipe name and relies on the output name
        /// being set.
        /// </summary>
        public void PrepareJobFile()
        {
            FN_Output = RequestNewOutputFile();

            ReportingLevel = Configuration.ReadInt32Value("OPTIONS", "Report_Level", 1);

            // TickCount makes the pipe name differ between jobs; it counts milliseconds and can
            // repeat after wrapping.
            pipeName = "\\\\.\\pipe\\VELNOTRO" + Environment.TickCount;
        }


        /// <summary>
        ///     Создает на диске вспомогательный файл для заданий (в специальной папке - ini-файл с информацией об имени входного и
        ///     выходного файлов,
        ///     имя файла с заметками и номер уровня сообщений, отображаемых в HTML-выводе).!!!
        ///     WriteJobFile
        /// </summary>
        public void SaveToIniFile(string iniFileName, IniFileType iniType)
        {
            var varsVersion = Configuration.GetLocalExe_Version();




            var setup = new cIni(iniFileName);

            #region Header

            setup.WriteValue("HEADER", "module", ModuleName);
            setup.WriteValue("HEADER", "velnotro_version", varsVersion.Major + "." + varsVersion.Minor);

            setup.WriteValue("HEADER", "language3", Configuration.GetVelnoTroLanguage());

            setup.WriteValue("HEADER", "ado_version", varsVersion.ToString());

            setup.WriteValue("HEADER", "exe_version", varsVersion.ToString());

            #endregion

            if (iniType == IniFileType.Main)
            {
                setup.WriteValue("HEADER", "OptionsFileLong", Configuration.ConfigFileName());
                setup.WriteValue("HEADER", "CodePage", Configuration.LabelCodePage.ToString(CultureInfo.InvariantCulture));

                // то, что ниже - понадобится для VelnoTro Modeling Tool





                setup.WriteValue("HEADER", "pipe_name", pipeName);
                setup.WriteValue("HEADER", "testing", FN_Testing);
                setup.WriteValue("HEADER", "Session", VelnoTro_Session.SessionFolder);
                // The engine learns where to write its results from the output name set by
                // PrepareJobFile.
                setup.WriteValue("CONFIG_FILES", "OutputFile", FN_Output);




                #region  создать секцию OPTIONS, которая определяет формат вывода графиков в HTML

                string graphicsFormat = "emf";

                // With no printers installed, PNG is chosen instead of EMF for charts.
                if (System.Drawing.Printing.PrinterSettings.InstalledPrinters.Count == 0)
                    graphicsFormat = "png";

                setup.WriteValue("OPTIONS", "GraphicsFormat", graphicsFormat);

                #endregion


                if (BatchMode)
                {
                    //режим задания по "простой" проверке - только частоты и SE
                    setup.WriteValue(Configuration.Const_File_Inputs_Section, "FREQ", "1");
                    // In batch mode frequencies are always requested; SE is written "0" only when
                    // SuppressSE is set.
                    setup.WriteValue(Configuration.Const_File_Inputs_Section, "SE", !SuppressSE ? "1" : "0");
                }
            }

            // Values are written to disk only on Commit.
            setup.Commit();
        }

        public string GetJobFileDescription()
        {
            return string.Format("Job file: {0}\r\n\r\nOutput file: {1}\r\n\r\n", FN_Job, FN_Output);
        }
    }

}
