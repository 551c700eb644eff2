using System;
using VelnoTro.Utils;
using System.Text;
using System.Collections.Generic;

namespace VelnoTro.Lib.FileControls {
    /// <summary>
    /// Defining class for Settings.
    /// </summary>
    public class FileListSettings {
        /// <summary>
        /// Stored as text as "IND" for 1 and "HH" for anything else. When read back, any value
        /// other than "IND" becomes 2.
        /// </summary>
        public int Level = 1; /* 0=undefined, 1=ind, 2=hh */
        public bool Changes;
        public int Ch1 = -1, Ch2 = -1;
        // file information
        public int Numfiles = -1;
        public String[] Labels;
        public String[] Files;
        public String[] GenerateVariablesPrograms;

        /// <summary>
        /// The fields are tab separated, and each entry ends with a tab that GetFilesStringValue
        /// strips from the last entry.
        /// </summary>
        public const String TemplateV1 = @"{0}	{1}	";
        public const String TemplateV2 = @"{0}	{1}	{2}	";

        /// <summary>
        /// Creates a settings object from a string.
        /// </summary>
        /// <param name="s">The string to decode.</param>
        /// <returns>The decoded object.</returns>
        public static FileListSettings GetFromString(String s) {
            // Text without a CHANGES( marker is read as the older format, which holds only label
            // and file pairs.
            if (!s.Contains("CHANGES(")) {
                return GetFromStringShort(s);
            }

            return GetFromStringLong(s);
        }

        public static FileListSettings GetFromStringLong(String s) {
            FileListSettings fls = new FileListSettings();

            if (String.IsNullOrEmpty(s)) {
                // Null or empty input falls back to individual level, no changes and zero files.
                s = @"IND	CHANGES()	";
            }

            // Split() with no arguments splits on any whitespace, tabs included.
            string[] sarr = s.Split();
            bool extended = false;
            // The v2 identifier is written after the level and CHANGES fields.
            int v2pos = sarr[0] == "v2" ? 0 : (sarr.Length > 2 && sarr[2] == "v2" ? 2 : -1);
            if (v2pos >= 0) {
                List<string> cleanlist = new List<string>(sarr);
                cleanlist.RemoveAt(v2pos);
                sarr = cleanlist.ToArray();
                extended = true; // v2=with extension (more files)
            }

            bool indLevel = sarr[0] == "IND";
            fls.Level = indLevel ? 1 : 2;

            fls.Changes = sarr[1] != "CHANGES()";
            fls.Ch1 = -1;
            fls.Ch2 = -1;

            if (fls.Changes) {
                // CHANGES(3-9)
                string s1 = sarr[1].Substring(8, sarr[1].Length - 8 - 1); // 3-9
                string[] s3 = s1.Split('-');
                fls.Ch1 = Convert.ToInt32(s3[0]); // 3
                fls.Ch2 = Convert.ToInt32(s3[1]); // 9
            }


            int filesstep = extended ? 3 : 2; // number of saved per file entry
            // The first two fields are the level and CHANGES. For example, 6 fields with step 2
            // give (6-2)/2 = 2 files.
            int numfiles = (sarr.Length - 2)/filesstep; // number of files
            fls.Numfiles = numfiles;
            fls.Labels = new String[numfiles];
            fls.Files = new String[numfiles];
            fls.GenerateVariablesPrograms = new string[numfiles];

            for (int i = 0; i < fls.Numfiles; i++) {
                fls.Labels[i] = UFormat.UUDecode(sarr[2 + i*filesstep]);
                fls.Files[i] = UFormat.UUDecode(sarr[2 + i*filesstep + 1]);
                // In the short layout the GenerateVariablesPrograms entries stay null.
                if (extended) {
                    fls.GenerateVariablesPrograms[i] = UFormat.UUDecode(sarr[2 + i*filesstep + 2]);
                }
            }
            return fls;
        }

        /// <summary>
        /// Returns a textstring of the object.
        /// </summary>
        /// <returns></returns>
        public override String ToString() {
            string indstring1 = Level == 1 ? "IND" : "HH";
            string s = indstring1 + "	";

            String i1 = "";

            if (Changes) {
                String nr1 = Ch1.ToString();
                String nr2 = Ch2.ToString();

                i1 = nr1 + "-" + nr2;
            }

            s += "CHANGES(" + i1 + ")	";


            // the v2 identifier, if needed, is added by GetFilesStringValue
            s += GetFilesStringValue();

            return s;
        }

        // Decodes the files for version 1
        public static FileListSettings GetFromStringShort(string s) {
            FileListSettings fls = new FileListSettings();
            fls.Level = 1;
            fls.Changes = false;
            fls.Ch1 = -1;
            fls.Ch2 = -1;

            string[] sarr = s.Split();
            // Fields come in pairs of label and file, so an odd trailing field is ignored. For
            // example, 5 fields give 2 files.
            fls.Numfiles = sarr.Length/2;

            fls.Labels = new String[fls.Numfiles];
            fls.Files = new String[fls.Numfiles];
            fls.GenerateVariablesPrograms = new string[fls.Numfiles];
            for (int i = 1; i <= fls.Numfiles; i++) {
                fls.Labels[i - 1] = UFormat.UUDecode(sarr[i*2 - 2]);
                fls.Files[i - 1] = UFormat.UUDecode(sarr[i*2 - 1]);
            }
            return fls;
        }

        /// <summary>
        /// Checks if the object contains generatevariables programs and produces the string
        /// version of the object.
        /// 
        /// This is the version of the code that is compatible with FilesControlInfo.
        /// </summary>
        /// <returns></returns>
        private string GetFilesStringValue() {
            StringBuilder sb = new StringBuilder();
            // Check if anyfile uses this new feature

            bool useextended = false;
            // A single non-empty program switches the whole list to the three-field layout, so
            // that every entry keeps the same step.
            foreach (string generateVariablesProgram in GenerateVariablesPrograms) {
                if (!String.IsNullOrEmpty(generateVariablesProgram)) {
                    useextended = true; // upgrade
                    break; // one is enough.
                }
            }

            string template = useextended ? TemplateV2 : TemplateV1;
            // All three arrays must have at least Files.Length entries, or indexing fails.
            for (int i = 0; i < Files.Length; i++) {
                string labelEncoded = UFormat.UUEncode(Labels[i]);
                string filesEncoded = UFormat.UUEncode(Files[i]);
                string generateVarEncoded = UFormat.UUEncode(GenerateVariablesPrograms[i]);
                string entry = String.Format(template, labelEncoded,
                                            filesEncoded, generateVarEncoded);
                sb.Append(entry);
            }
            string s = sb.ToString();
            if (!String.IsNullOrEmpty(s)) {
                // strip the last tab
                s = s.Substring(0, s.Length - 1);
            }
            // Add the version prefix ...
            if (useextended) {
                s = "v2	" + s;
            }
            return s;
        }
    }
}
