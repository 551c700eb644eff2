/*
 * Turns an error descriptor into display text. Tags beginning with ZZZ are looked up, without that
 * prefix, in the current language's string table, and each "name=value" parameter replaces
 * "#name"; for example, "file=a.txt" turns "#file" into "a.txt". Other tags come from the
 * interface text by section. Text that fails TEXT.IsValidTranslation is returned untouched;
 * otherwise literal \n sequences become newlines and, when parameters exist, string.Format fills
 * the {0}-style slots.
 */
using System;
using VelnoTro.Core.Utils;
using VelnoTro.Local;

namespace VelnoTro.Core
{
    public class ErrorDecoder
    {
        public static string Decode(ErrorDescriptor error)
        {
            string ress;
            if (error.Tag.StartsWith("ZZZ"))
            {
                string language = VelnoTro.Config.Configuration.GetVelnoTroLanguage();
                string tag = error.Tag.Substring(3, error.Tag.Length - 3);
                ress = TEXT.GetValue(language, "strings", "STRINGS", tag);
                if (error.Parameters != null)
                {
                    foreach (string p in error.Parameters)
                    {
                        string[] pp = p.Split('=');
                        ress = ress.Replace("#" + pp[0], pp[1]);
                    }
                }
            }
            else
            {
                ress = TEXT.GetInterface(error.Section, error.Tag);
            }

            if (!TEXT.IsValidTranslation(ress))
            {
                return ress;
            }

            ress = ress.Replace("\\n", "\n");

            if (error.Parameters != null)
            {
                return string.Format(ress, error.Parameters);
            }
            else
            {
                return ress;
            }
        }
    }
}
