/*
 * Maps a program index to its display name, tag and household-or-individual type. The tag list is
 * read once from TEXT as whitespace-separated items and cached in a static array, and each tag
 * doubles as the key for looking up its display name.
 */
using System;
using VelnoTro.Local;

namespace VelnoTro.Modules.SP
{
    enum ProgramTypeSP
    {
        Household = 0,
        Individual = 1
    }

    class ProgramSP
    {
        public ProgramTypeSP ProgramType;
        public string ProgramName = "";
        public string ProgramTag = "";

        static private string[] _progTags = null;
        static public string[] GetProgTags()
        {
            if (_progTags == null)
            {
                // A null separator array makes Split break on any whitespace.
                _progTags = TEXT.GetValue("Fields", "LBFT.TYPE", "Items").Split(null as char[]);
            }
            return _progTags;
        }

        public ProgramSP(int index)
        {
            this.ProgramName = GetProgramName(index);

            var tags = GetProgTags();
            if (tags.Length - 1 < index)
                throw new ArgumentException("Invalid SP program index: " + index.ToString() + " (is too large)!");
            this.ProgramTag = tags[index];
            // A tag starting with IND marks an individual program; every other tag counts as
            // household.
            this.ProgramType = this.ProgramTag.Substring(0, 3) == "IND" ? ProgramTypeSP.Individual : ProgramTypeSP.Household;
        }

        public static string GetProgramName(int index)
        {
            string[] tags = GetProgTags();
            string item = (string)tags[index];
            return TEXT.GetValue("Fields", "LBFT.TYPE", item);
        }

        public ProgramTypeSP GetProgramType()
        {
        	return ProgramType;
        }
    }
}
