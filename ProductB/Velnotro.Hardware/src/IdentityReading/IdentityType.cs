/*
 * Gives each kind of hardware or system identifier a fixed integer code, numbered from 1 to 10.
 */
namespace Velnotro.Hardware.IdentityReading
{
    internal enum IdentityType
    {
        ProcessorId = 1,
        MAC = 2,
        Unused_IDE = 3,
        Unused_SCSI = 4,
        SysVol = 5,
        HardDisk = 6,
        SystemBoard = 7,
        BiosSerialNumber = 8,
        Unused_AdminSID = 9,
        ComputerSystemProductUUID = 10
    }
}
