/*
 * Reads an enum value's DescriptionAttribute by reflection, falling back to its ToString() name.
 */
using System.ComponentModel;
using System.Reflection;

namespace Velnotro.Core;

public static class EnumExtensionMethods
{
    public static string GetDescription(this Enum GenericEnum)
    {
        // Flag combinations or undefined values match no member, so they get ToString() output.
        MemberInfo[] memInfo = GenericEnum.GetType().GetMember(GenericEnum.ToString());
        if (memInfo != null && memInfo.Length > 0)
        {
            object[] attribs = memInfo[0].GetCustomAttributes(typeof(DescriptionAttribute), false);
            if (attribs != null && attribs.Length > 0)
                return ((DescriptionAttribute)attribs.ElementAt(0)).Description;
        }
        return GenericEnum.ToString();
    }
}
