/*
 * Builds a machine fingerprint by joining the disk, mainboard, CPU and BIOS identifiers read
 * through WMI, then hashing them. Every reader catches its own errors and returns a fixed fallback
 * string, so the ID can always be computed and is never empty.
 */
using System.Management;

public static class HInfo
{
    public static string GetUltimateHWID()
    {
        // The join order is part of the ID: reordering or adding a part changes the hash, and
        // machines already registered would no longer match.
        string combined =
            GetDiskSerialNumber() +
            GetMainboardSerial() +
            GetCpuId() +
            GetBiosSerial();

        // The disk part is always non-empty, either a serial or "DISK_NA", so ToFullHash never
        // takes its empty-input branch here.
        return SecureHasher.ToFullHash(combined);
    }

    private static string GetDiskSerialNumber()
    {
        try
        {
            // Follows drive C: to its partitions, then each partition to its physical drives, and
            // takes the first non-empty drive serial.
            ManagementObjectSearcher logicalDisk = new ManagementObjectSearcher(
                "ASSOCIATORS OF {Win32_LogicalDisk.DeviceID='C:'} WHERE AssocClass = Win32_LogicalDiskToPartition");

            foreach (ManagementObject partition in logicalDisk.Get())
            {
                ManagementObjectSearcher diskDrive = new ManagementObjectSearcher(
                    string.Format("ASSOCIATORS OF {{Win32_DiskPartition.DeviceID='{0}'}} WHERE AssocClass = Win32_DiskDriveToPartition", partition["DeviceID"]));

                foreach (ManagementBaseObject drive in diskDrive.Get())
                {
                    var serial = ((ManagementObject)drive)["SerialNumber"]?.ToString()?.Trim();
                    if (!string.IsNullOrEmpty(serial))
                    {
                        return serial;
                    }
                }
            }
        }
        catch { }
        return "DISK_NA";
    }
    private static string GetMainboardSerial()
    {
        try
        {
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT SerialNumber FROM Win32_BaseBoard");
            foreach (ManagementBaseObject obj in searcher.Get())
            {
                // Only the first board is read, and a null serial becomes "", not the fallback.
                return ((ManagementObject)obj)["SerialNumber"]?.ToString()?.Trim() ?? "";
            }
        }
        catch { }
        // Reached on an exception or when the query returns no objects.
        return "MAIN_NA";
    }
    private static string GetCpuId()
    {
        try
        {
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT ProcessorId FROM Win32_Processor");
            foreach (ManagementBaseObject obj in searcher.Get())
            {
                return ((ManagementObject)obj)["ProcessorId"]?.ToString()?.Trim() ?? "";
            }
        }
        catch { }
        return "CPU_NA";
    }
    private static string GetBiosSerial()
    {
        try
        {
            // SerialNumber của BIOS thường ổn định theo mainboard
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT SerialNumber FROM Win32_BIOS");
            foreach (ManagementBaseObject obj in searcher.Get())
            {
                // Unlike the mainboard and CPU readers, this loop skips empty or placeholder
                // values and moves on to the next BIOS entry.
                var serial = ((ManagementObject)obj)["SerialNumber"]?.ToString()?.Trim();
                // Lọc bỏ các giá trị mặc định vô nghĩa của hãng máy
                if (!string.IsNullOrEmpty(serial) && serial != "To be filled by O.E.M." && serial != "Default string")
                {
                    return serial;
                }
            }
        }
        catch { }
        return "BIOS_NA";
    }
}
