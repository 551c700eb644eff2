/*
 * Reads hardware identifiers from the local WMI root\CIMV2 namespace in the constructor and
 * exposes them as properties. Each value comes through Identifiers, which runs QueryWmi over one
 * WMI class and keeps the non-null string values that a filter accepts, sorted and without
 * duplicates. Single-value properties take the first sorted value, or null if none remain. Shared
 * creates one instance lazily on first access.
 */
using System.Management;

namespace Velnotro.Hardware.IdentityReading;

using System;
using System.Collections.Generic;
using System.Linq;

internal class WmiReader
{
    public WmiReader()
    {
        MacAddresses = Identifiers("Win32_NetworkAdapter", "MACAddress", new MacAddressFilter()).ToList();
        var serialNumbers = Identifiers("Win32_DiskDrive", "SerialNumber", new DiskDriveNameFilter()).ToList();
        // A drive serial is kept only if Win32_PhysicalMedia reports the identical string; for
        // example, drive serials [A, B] and media serials [B, C] give [B].
        DiskDriveSerialNumbers = CrossCheckedHardDisks(serialNumbers);
        SystemBoardSerialNumber = Identifiers("Win32_BaseBoard", "SerialNumber", new WmiFilter()).FirstOrDefault();
        BiosSerialNumber = Identifiers("Win32_Bios", "SerialNumber", new WmiFilter()).FirstOrDefault();
        ComputerSystemProductUUID = Identifiers("Win32_ComputerSystemProduct", "UUID", new UuidFilter()).FirstOrDefault();
        ProcessorId = Identifiers("Win32_Processor", "ProcessorId", new WmiFilter()).FirstOrDefault();
    }
    
    /// <summary>
    /// Lazy's default thread-safe mode runs the WMI queries at most once, even when several threads
    /// read Shared at the same time.
    /// </summary>
    private static Lazy<WmiReader> _wmi = new Lazy<WmiReader>(() => new WmiReader());
    public static WmiReader Shared => _wmi.Value;

    private List<string> CrossCheckedHardDisks(List<string> serialNumbers)
    {
        var physicalMediaSerialNumbers = Identifiers("Win32_PhysicalMedia", "SerialNumber", new WmiFilter()).ToList();
        var dd = serialNumbers
            .Where(s => physicalMediaSerialNumbers.Contains(s))
            .OrderBy(s => s)
            .Distinct()
            .ToList();
        return dd;
    }

    public List<string> MacAddresses { get; set; }
    public List<string> DiskDriveSerialNumbers { get; set; }
    public string SystemBoardSerialNumber { get; set; }
    public string BiosSerialNumber { get; set; }
    public string ProcessorId { get; set; }
    public string ComputerSystemProductUUID { get; set; }

    private List<string> Identifiers(string wmiClass, string wmiProperty, WmiFilter filter)
    {
        // Sorting lets the constructor's FirstOrDefault pick the lowest value under the default
        // string ordering, instead of whichever value WMI returned first.
        var values = QueryWmi(wmiClass, wmiProperty, filter)
            .OrderBy(s => s)
            .Distinct()
            .ToList();

        return values;
    }

    private IEnumerable<string> QueryWmi(string wmiClass, string wmiProperty, WmiFilter filter)
    {
        var searchTerm = "SELECT * FROM " + wmiClass;
        using (var searcher = new ManagementObjectSearcher(@"root\CIMV2", searchTerm))
        using (var collection = searcher.Get())
            foreach (ManagementObject managementObject in collection)
            {
                // A property value that is not a string, or is null, becomes null through the as
                // cast and is skipped.
                var value = managementObject[wmiProperty] as string;
                if (value != null)
                {
                    // This is an iterator, so the query runs only when Identifiers enumerates it,
                    // and the searcher and collection are disposed when enumeration ends.
                    if (filter.ShouldUse(managementObject, value)) yield return value;
                }
            }
    }

    public static WmiReader ForTestValues()
    {
        // Every property is replaced with an empty list or an empty string.
        return new WmiReader
        {
            MacAddresses = new List<string>(),
            DiskDriveSerialNumbers = new List<string>(),
            BiosSerialNumber = string.Empty,
            ComputerSystemProductUUID = string.Empty,
            ProcessorId = string.Empty,
            SystemBoardSerialNumber = string.Empty
        };
    }
}
