/*
 * A typed wrapper over the Windows registry that stores bool, double, int, DateTime and enum
 * values as strings. Each getter returns the stored value when it parses; otherwise it writes the
 * default back, so reading a missing entry can create it. Except for KeyExists, keys are full
 * paths that begin with a hive name, as Microsoft.Win32.Registry.GetValue and SetValue require.
 * DeleteKey and, by default, KeyExists work on HKEY_LOCAL_MACHINE.
 */
using System;
using System.Globalization;

namespace Velnotro.Core.Windows
{
  public class Registry
  {
    public static bool GetValue(string key, string entry, bool defaultValue)
    {
      // GetValue gives null both when the key is missing and when the entry is missing, because
      // null is passed as the default.
      var resultObject = Microsoft.Win32.Registry.GetValue(key, entry, null);
      // Only string values are accepted. A value of another registry type, such as a DWORD, falls
      // through and is overwritten with the default as a string; bool.TryParse ignores case.
      if (resultObject is string && bool.TryParse(resultObject as string, out bool result))
      {
        return result;
      }

      // For example, a missing entry read with a default of true is stored as "True" and true is
      // returned.
      SetValue(key, entry, defaultValue);
      return defaultValue;
    }

    public static void SetValue(string key, string entry, bool val)
    {
      Microsoft.Win32.Registry.SetValue(key, entry, val.ToString());
    }

    internal static double GetValueDouble(string key, string entry, double defaultValue)
    {
      var resultObject = Microsoft.Win32.Registry.GetValue(key, entry, null);
      // NumberStyles.Any with the invariant culture treats "," as a group separator, so a stored
      // "1,5" reads as 15 rather than 1.5.
      if (resultObject is string && double.TryParse(resultObject as string, NumberStyles.Any, CultureInfo.InvariantCulture, out var result))
      {
        return result;
      }

      SetValueDouble(key, entry, defaultValue);
      return defaultValue;
    }

    internal static void SetValueDouble(string key, string entry, double val)
    {
      // The invariant culture writes 0.5 as "0.5" on every machine, which the invariant-culture
      // parse above reads back.
      Microsoft.Win32.Registry.SetValue(key, entry, val.ToString(CultureInfo.InvariantCulture));
    }

    internal static int GetValueInt(string key, string entry, int defaultValue)
    {
      var resultObject = Microsoft.Win32.Registry.GetValue(key, entry, null);
      // NumberStyles.Any allows group separators, so "1,000" reads as 1000.
      if (resultObject is string && int.TryParse(resultObject as string, NumberStyles.Any, CultureInfo.InvariantCulture, out var result))
      {
        return result;
      }

      SetValueInt(key, entry, defaultValue);
      return defaultValue;
    }

    internal static void SetValueInt(string key, string entry, int val)
    {
      Microsoft.Win32.Registry.SetValue(key, entry, val.ToString(CultureInfo.InvariantCulture));
    }

    internal static DateTime GetValue(string key, string entry, DateTime defaultValue)
    {
      var resultObject = Microsoft.Win32.Registry.GetValue(key, entry, null);
      // The "o" format with RoundtripKind keeps the Kind: a stored string ending in Z comes back
      // as Utc, and one with no zone comes back as Unspecified.
      if (resultObject is string && DateTime.TryParseExact((string)resultObject, "o", CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out var result))
      {
        return result;
      }

      SetValue(key, entry, defaultValue);
      return defaultValue;
    }

    internal static void SetValue(string key, string entry, DateTime value)
    {
      Microsoft.Win32.Registry.SetValue(key, entry, value.ToString("o", CultureInfo.InvariantCulture));
    }

    internal static string GetValue(string key, string entry, string defaultValue)
    {
      // Any value that is not a string is treated as missing and overwritten with the default.
      var resultObject = Microsoft.Win32.Registry.GetValue(key, entry, null) as string;
      if (resultObject != null)
      {
        return resultObject;
      }

      // Registry.SetValue throws for a null value, so a null default cannot be written back here.
      SetValue(key, entry, defaultValue);
      return defaultValue;
    }

    internal static T GetValueEnum<T>(string key, string entry, T defaultValue)
      where T : struct, System.Enum
    {
      // A missing entry is first written as the default's name through the string GetValue.
      // Enum.TryParse is case-sensitive and also accepts numbers such as "3". Unparsable text
      // returns the default without overwriting the stored value, unlike the other getters.
      if (Enum.TryParse(GetValue(key, entry, defaultValue.ToString()), out T result))
      {
        return result;
      }

      return defaultValue;
    }

    internal static void SetValueEnum<T>(string key, string entry, T value)
    {
      SetValue(key, entry, value.ToString());
    }

    internal static void SetValue(string key, string entry, string val)
    {
      Microsoft.Win32.Registry.SetValue(key, entry, val);
    }

    internal static void DeleteKey(string key, string entry)
    {
      // This deletes one value named entry, not a key. For example,
      // "HKEY_LOCAL_MACHINE\Software\X" becomes "Software\X" before it is opened under
      // HKEY_LOCAL_MACHINE.
      var hive = Microsoft.Win32.Registry.LocalMachine;
      // Remove the hive name if it's included in the key
      if (key.StartsWith(hive.Name))
        key = key.Substring(hive.Name.Length).TrimStart('\\');

      // The key is opened writable; when it does not exist the method does nothing.
      var subKey = hive.OpenSubKey(key, true);
      if (subKey != null)
      {
        var names = subKey.GetValueNames();
        foreach (var name in names)
        {
          // Names are matched with an ordinal, case-sensitive comparison.
          if (name == entry)
          {
            subKey.DeleteValue(name);
          }
        }
      }
    }

    internal static bool KeyExists(string key, Microsoft.Win32.RegistryKey hive = null)
    {
      // The hive is disposed on exit, including a hive passed in by the caller.
      using (var LH = hive ?? Microsoft.Win32.Registry.LocalMachine)
      {
        // Unlike the other methods, key here is a path relative to the hive, and it is opened
        // read-only.
        var subKey = LH.OpenSubKey(key);
        if (subKey != null)
        {
          subKey.Dispose();
          return true;
        }
        else
        {
          return false;
        }
      }
    }
  }
}
