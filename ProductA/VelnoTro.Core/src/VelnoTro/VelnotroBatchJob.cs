/*
 * Builds a batch job description from an INI file whose path is the first argument. GetJobFromFile
 * calls ReadJobFile, which picks one of two layouts: a testing file, whose TESTING section has a
 * TestIni key, or a VELNOTRO_BATCH section, with the command-line arguments as a fallback when
 * that section is absent. An output copy that already exists must be deletable, or no job is
 * returned. GetJobFromFile then reads the module name from the project file's HEADER section and
 * drops the job if it is missing.
 */
using System.IO;
using VelnoTro.Utils;

namespace VelnoTro
{
    public class VelnotroBatchJob
    {
        public string ProjectFile { get; private set; }
        public string OutputCopy { get; private set; }
        public string TablesList { get; private set; }
        public bool MakeScreenshotOnly { get; set; }
        public bool TestJobFilesOnly { get; set; }
        public bool SuppressSE { get; set; }
        public string ModuleName { get; private set; }
        private string _testIniParametersFileName;
        public string JobCopy { get; private set; }
        public string ModuleFolderCopy { get; private set; }

        /// <summary>
        /// True only when the TESTING section has a key named TestIni, compared without case; a
        /// null key list counts as false.
        /// </summary>
        private static bool IsTestingFile(string file)
        {
            var testIni = new cIni(file);
            var testSections = testIni.ReadKeys("TESTING");
            if (testSections == null) return false;

            foreach (var t in testSections)
            {
                if (t.ToLower() == "TestIni".ToLower()) return true;
            }

            return false;
        }
        /// <summary>
        /// The default output goes in a CURRENT folder next to the file's folder: C:\jobs\t\a.ini
        /// gives C:\jobs\t\..\CURRENT\a.xls, unless TESTING/OutputCopy is set.
        /// </summary>
        private static string GetOutputFileFromTesting(string file)
        {
            var defaultOut = Path.GetDirectoryName(file) + "\\..\\CURRENT\\" + Path.GetFileNameWithoutExtension(file) + ".xls";
            var res = new cIni(file).ReadValue("TESTING", "OutputCopy", defaultOut);
            return res;
        }
        /// <summary>
        /// Returns null when ReadJobFile fails or the project has no HEADER/module value. The value
        /// is lower-cased before the check, so a module named "Error" is treated as missing too.
        /// </summary>
        public static VelnotroBatchJob GetJobFromFile(string[] args)
        {
            var res = ReadJobFile(args);
            if (res == null) return null;
            var currtIni = new cIni(res.ProjectFile);
            res.ModuleName = currtIni.ReadValue("HEADER", "module", "error").ToLower();
            if (res.ModuleName == "error") return null;
            return res;
        }
        private static VelnotroBatchJob ReadJobFile(string[] args)
        {
            // An empty args array throws here; args[0] is always the job file path.
            string file = args[0];
            var currtIni = new cIni(file);
            VelnotroBatchJob job = null;

            if (!IsTestingFile(file))
            {
                var sections = currtIni.ReadSections();
                // If several sections match VELNOTRO_BATCH ignoring case, each one rebuilds the job,
                // but all of them read the same upper-case section name.
                foreach (var section in sections)
                {
                    if (section.ToUpper() != "VELNOTRO_BATCH") continue;
                    var project = currtIni.ReadValue("VELNOTRO_BATCH", "Project", string.Empty);
                    var output = currtIni.ReadValue("VELNOTRO_BATCH", "Output", string.Empty);
                    // SuppressSE is on only for the exact text "1"; any other value leaves it off.
                    job = new VelnotroBatchJob(project, output) { SuppressSE = currtIni.ReadValue("VELNOTRO_BATCH", "SuppressSE", string.Empty) == "1" };
                    job.ModuleFolderCopy = currtIni.ReadValue("VELNOTRO_BATCH", "WorkCopy", string.Empty);
                    job.MakeScreenshotOnly = currtIni.ReadValue("VELNOTRO_BATCH", "MakeScreenshotsOnly", "0") == "1";
                    job.TablesList = currtIni.ReadValue("VELNOTRO_BATCH", "TablesList", string.Empty);
                }

                // With no VELNOTRO_BATCH section, the arguments themselves give the project, the
                // output and the work copy.
                if (job == null)
                {
                    // Here the job file itself becomes the project file, and any second and third
                    // arguments give the output and the work copy.
                    job = new VelnotroBatchJob(args[0], args.Length > 1 ? args[1] : string.Empty);
                    if (args.Length > 2) job.ModuleFolderCopy = args[2];
                }
            }
            else
            {
                var project = currtIni.ReadValue("TESTING", "TestIni", string.Empty);
                var output = GetOutputFileFromTesting(file);
                job = new VelnotroBatchJob(project, output)
                {
                    SuppressSE = currtIni.ReadValue("TESTING", "SuppressSE", "0") == "1",
                    // Set after SuppressSE, so the suppression it forces is not overwritten.
                    TestingFile = file,
                    TestJobFilesOnly = currtIni.ReadValue("TESTING", "JobFileOnly", "0") == "1",
                    JobCopy = currtIni.ReadValue("TESTING", "JobFileCopy", ""),
                    MakeScreenshotOnly = currtIni.ReadValue("TESTING", "MakeScreenshotsOnly", "0") == "1",
                    ModuleFolderCopy = currtIni.ReadValue("TESTING", "WorkCopy", string.Empty)
                };
            }

            // An existing output copy is removed up front; if SafeDelete reports failure, the
            // whole job is rejected.
            if (!string.IsNullOrEmpty(job.OutputCopy) && File.Exists(job.OutputCopy) && !UFile.SafeDelete(job.OutputCopy)) return null;

            return job;
        }
        /// <summary>
        /// Only the project and output are set here; the readers above fill in the other
        /// properties.
        /// </summary>
        public VelnotroBatchJob(string project, string output)
        {
            ProjectFile = project;
            OutputCopy = output;
        }
        /// <summary>
        /// Assigning any value, even null, also turns SuppressSE on. That is why the initializer
        /// sets it after SuppressSE.
        /// </summary>
        public string TestingFile
        {
            get { return _testIniParametersFileName; }
            set { _testIniParametersFileName = value; SuppressSE = true; }
        }
    }
}
