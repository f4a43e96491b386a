/*
 * Collects device, processor, memory, display and hardware-token details through one shared
 * instance. The private constructor fills a native system-info struct once and clamps its
 * architecture and processor-type codes to known enum values. It then splits the package-specific
 * hardware token into 4-byte records grouped by component type. Device strings come straight from
 * a static EasClientDeviceInformation, and processor type, architecture and feature names are
 * resolved through lookup switches and cached on first read. The serial-number properties pick
 * entries out of the grouped token lists, and the two physical-memory properties throw
 * NotSupportedException instead of returning a value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Torsavex.Licensing;
using Windows.Graphics.Display;
using Windows.Security.ExchangeActiveSyncProvisioning;
using Windows.Storage.Streams;
using Windows.System.Profile;
#pragma warning disable 1591

/// <summary>
/// Provides information about the current system.
/// </summary>
internal sealed class WindowsSystemInformation : ISystemInformation
{
    #region Static Fields

    /// <summary>
    /// Single shared instance; the constructor is private, so the native query and token parsing
    /// happen once when this type is initialized, and every caller sees the same values.
    /// </summary>
    public static readonly ISystemInformation Instance = new WindowsSystemInformation();

    /// <summary>
    /// Created once and shared by the device-string properties, which read its values on each
    /// access without further caching.
    /// </summary>
    private static readonly EasClientDeviceInformation deviceInformation =
        new EasClientDeviceInformation();
    #endregion

    #region Instance Fields

    /// <summary>
    /// Filled by GetNativeSystemInfo in the constructor and read afterwards by ProcessorCount,
    /// ProcessorType and ProcessorArchitecture.
    /// </summary>
    private SystemInfoStruct systemInfo;
    private ProcessorTypeCode processorTypeCode;
    /// <summary>
    /// Cache for ProcessorType; null means the name has not been resolved yet.
    /// </summary>
    private string processorTypeName;
    private ProcessorArchitectureCode processorArchitectureCode;
    /// <summary>
    /// Cache for ProcessorArchitecture; null means the name has not been resolved yet.
    /// </summary>
    private string processorArchitectureName;
    /// <summary>
    /// Cache for ProcessorFeatures; null until first read, after which the same array instance is
    /// returned.
    /// </summary>
    private string[] processorFeatures;
    /// <summary>
    /// Token records grouped by the first byte of each record; keys 0 to 9 always exist after
    /// Initialize, so the indexer lookups in the properties below find a list, which may be empty.
    /// </summary>
    private Dictionary<int, List<string>> hardwareComponents;
    #endregion

    #region Public Properties

    public string OperatingSystem
    {
        get
        {
            return deviceInformation.OperatingSystem;
        }
    }

    public string SystemName
    {
        get
        {
            return deviceInformation.FriendlyName;
        }
    }

    public string SystemManufacturer
    {
        get
        {
            return deviceInformation.SystemManufacturer;
        }
    }

    public string SystemProductName
    {
        get
        {
            return deviceInformation.SystemProductName;
        }
    }

    public int ProcessorCount
    {
        get
        {
            // NumberOfProcessors is unsigned in the native struct and is cast to int for the
            // interface.
            return (int)this.systemInfo.NumberOfProcessors;
        }
    }

    public string ProcessorId
    {
        get
        {
            // Takes the first value recorded under component type 1; FirstOrDefault yields null on
            // an empty list, which the coalesce turns into an empty string.
            return
                this.hardwareComponents[1].FirstOrDefault() ??
                string.Empty;
        }
    }

    public string ProcessorName
    {
        get
        {
            // Always returns an empty string; no source for a processor name is queried.
            return string.Empty;
        }
    }

    public string ProcessorType
    {
        get
        {
            // Resolved once from the raw processor type id; an id with no matching case falls to
            // the default branch of GetProcessorTypeName.
            if (this.processorTypeName == null)
            {
                this.processorTypeName = GetProcessorTypeName((ProcessorTypeCode)this.systemInfo.ProcessorTypeId);
            }

            return this.processorTypeName;
        }
    }

    public string ProcessorArchitecture
    {
        get
        {
            if (this.processorArchitectureName == null)
            {
                // Resolved once from the raw architecture id; an id with no matching case falls to
                // the default branch of GetProcessorArchitectureName.
                this.processorArchitectureName = GetProcessorArchitectureName((ProcessorArchitectureCode)this.systemInfo.ArchitectureId);
            }

            return this.processorArchitectureName;
        }
    }

    public string[] ProcessorFeatures
    {
        get
        {
            // The assignment inside the coalesce stores the feature list on first read, so the
            // native feature checks run only once per instance.
            return this.processorFeatures ?? (this.processorFeatures = GetProcessorFeatures());
        }
    }

    public long TotalPhysicalMemory
    {
        get
        {
            // No source for total physical memory is queried, so callers must be ready for
            // NotSupportedException.
            throw new NotSupportedException();
        }
    }

    public long CurrentMemoryUsage
    {
        get
        {
            // Reports bytes currently allocated on the managed heap; passing false returns the
            // estimate without forcing a collection first, so this measures managed memory of this
            // process, not device memory.
            return GC.GetTotalMemory(false);
        }
    }

    public string[] EthernetCards
    {
        get
        {
            // Returns a new array of the component type 4 values on each call, empty when the
            // token held no such records.
            return this.hardwareComponents[4].ToArray();
        }
    }

    public string[] DiskSerialNumbers
    {
        get
        {
            // Returns a new array of the component type 3 values on each call, empty when the
            // token held no such records.
            return this.hardwareComponents[3].ToArray();
        }
    }

    public string MotherboardSerialNumber
    {
        get
        {
            // First value under component type 5, or an empty string when that list is empty.
            return this.hardwareComponents[5].FirstOrDefault() ??
                   string.Empty;
        }
    }

    public string BiosSerialNumber
    {
        get
        {
            // First value under component type 9, or an empty string when that list is empty.
            return this.hardwareComponents[9].FirstOrDefault() ??
                   string.Empty;
        }
    }

    public IDictionary<string, object> DisplayProperties
    {
        get
        {
            // Queried on every read rather than cached, so the values follow the view current on
            // the calling thread at that moment; keys come from the string table and the values
            // are boxed DPI, orientation and stereo settings.
            var info = DisplayInformation.GetForCurrentView();
            return new Dictionary<string, object>
            {
                {
                    StringTable.GetString("", 63361), info.LogicalDpi
                },
                {
                    StringTable.GetString("", 62411),
                    info.NativeOrientation
                },
                {
                    StringTable.GetString("", 58950),
                    info.RawDpiX
                },
                {
                    StringTable.GetString("", 63728),
                    info.RawDpiY
                },
                {
                    StringTable.GetString("", 61314),
                    info.CurrentOrientation
                },
                {
                    StringTable.GetString("", 58834),
                    info.StereoEnabled
                }
            };
        }
    }

    public long AvailablePhysicalMemory
    {
        get
        {
            // Throws like TotalPhysicalMemory, since no source for available physical memory is
            // queried.
            throw new NotSupportedException();
        }
    }
    #endregion

    #region Constructors and Destructors

    private WindowsSystemInformation()
    {
        // The struct is reset before the native call, which fills it through the ref parameter.
        this.systemInfo = default(SystemInfoStruct);
        GetNativeSystemInfo(ref this.systemInfo);

        // Enum.IsDefined needs a value of the enum's underlying type, hence the ushort here; a raw
        // id without a member, for example 12, is replaced by UNKNOWN (0xffff).
        this.processorArchitectureCode =
            (ProcessorArchitectureCode)
            (Enum.IsDefined(typeof(ProcessorArchitectureCode), this.systemInfo.ArchitectureId)
                 ? this.systemInfo.ArchitectureId
                 : (ushort)ProcessorArchitectureCode.UNKNOWN);

        // Same clamp for the processor type with its uint underlying type; for example a type id
        // of 9999 has no member and becomes UNKNOWN.
        this.processorTypeCode =
            (ProcessorTypeCode)
            (Enum.IsDefined(typeof(ProcessorTypeCode), this.systemInfo.ProcessorTypeId)
                 ? this.systemInfo.ProcessorTypeId
                 : (uint)ProcessorTypeCode.UNKNOWN);

        // Token parsing runs last and fills hardwareComponents, which the serial-number properties
        // index into.
        this.Initialize();
    }

    private void Initialize()
    {
        int componentType = default(int), componentValue = default(int);
        string value = default(string);
        // Keys 0 through 9 are created up front so the properties can index without a missing-key
        // exception, and so the ContainsKey check below drops records with any other type byte.
        var components =
            new Dictionary<int, List<string>>
                {
                    { 0, new List<string>() }, 
                    { 1, new List<string>() }, 
                    { 2, new List<string>() }, 
                    { 3, new List<string>() }, 
                    { 4, new List<string>() }, 
                    { 5, new List<string>() }, 
                    { 6, new List<string>() }, 
                    { 7, new List<string>() }, 
                    { 8, new List<string>() }, 
                    { 9, new List<string>() }
                };
        this.hardwareComponents = components;
        // Passing null requests the token without a nonce; the token's Id buffer is then read as a
        // sequence of 4-byte records.
        var token = HardwareIdentification.GetPackageSpecificToken(null);
        using(var reader = DataReader.FromBuffer(token.Id))
        {
            // offset only counts bytes; the reader itself advances 4 bytes per ReadBytes call, so
            // the two stay in step.
            for(var offset = 0; offset < token.Id.Length; offset += 4)
            {
                // ReadBytes fills the whole array, so its length of 4 sets how much each pass
                // consumes.
                var bytes = new byte[4];
                reader.ReadBytes(bytes);
                // Record layout as read here: byte 0 is the component type, byte 1 is skipped, and
                // bytes 2 and 3 form a big-endian 16-bit value; for example, bytes 04 00 12 34
                // give type 4 and value 0x1234, which is 4660.
                componentType = bytes[0];
                componentValue = (bytes[2] << 8) | bytes[3];
                if(this.hardwareComponents.ContainsKey(componentType))
                {
                    // The value is formatted through a string-table format string and appended, so
                    // repeated records of one type keep their token order in the list.
                    value = string.Format(StringTable.GetString("", 59803), componentValue);
                    this.hardwareComponents[componentType].Add(value);
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// Walks every ProcessorFeatureCode member in ascending value order, as Enum.GetValues returns
    /// them, and asks the native API whether each one is present. It collects the names of those
    /// reported present, so the result is an empty array if none are.
    /// </summary>
    private static string[] GetProcessorFeatures()
    {
        var features = new List<string>();
        foreach(ProcessorFeatureCode feature in Enum.GetValues(typeof(ProcessorFeatureCode)))
        {
            if(IsProcessorFeaturePresent((uint)feature))
            {
                features.Add(GetProcessorFeatureName(feature));
            }
        }

        return features.ToArray();
    }

    /// <summary>
    /// GetNativeSystemInfo reports the native processor architecture even for a process running
    /// under emulation, unlike GetSystemInfo.
    /// </summary>
    [DllImport("api-ms-win-core-sysinfo-l1-2-0.dll", EntryPoint = "GetNativeSystemInfo", CharSet = CharSet.Unicode)]
    private static extern void GetNativeSystemInfo(ref SystemInfoStruct systemInfo);

    /// <summary>
    /// Returns true when the given feature constant is supported; the argument is the raw
    /// ProcessorFeatureCode value.
    /// </summary>
    [DllImport("api-ms-win-core-sysinfo-l1-2-0.dll", EntryPoint = "IsProcessorFeaturePresent", CharSet = CharSet.Unicode)]
    private static extern bool IsProcessorFeaturePresent(uint processorFeature);

    /// <summary>
    /// Mirrors the native SYSTEM_INFO layout field for field; the struct is passed by reference to
    /// native code, so reordering or resizing any field shifts every later value. nint and nuint
    /// keep the pointer-sized fields correct in both 32-bit and 64-bit processes.
    /// </summary>
    private struct SystemInfoStruct
    {
        #region Fields

        public ushort ArchitectureId;
        /// <summary>
        /// Holds the place of the native reserved field so PageSize lands at the right offset.
        /// </summary>
        public ushort Reserved;
        public uint PageSize;

        public nint MinAppAddress;
        public nint MaxAppAddress;
        public nuint ActiveProcessorMask;
        public uint NumberOfProcessors;
        public uint ProcessorTypeId;
        public uint AllocationGranularity;
        public ushort ProcessorLevel;
        public ushort ProcessorRevision;
        #endregion
    }

    /// <summary>
    /// Maps each known architecture to its display string from the string table; UNKNOWN and any
    /// unlisted value share one fallback entry, the same one used by the other two name lookups.
    /// </summary>
    private static string GetProcessorArchitectureName(ProcessorArchitectureCode architecture)
    {
        switch(architecture)
        {
            case ProcessorArchitectureCode.INTEL:
                return StringTable.GetString("", 60633);

            case ProcessorArchitectureCode.MIPS:
                return StringTable.GetString("", 61856);

            case ProcessorArchitectureCode.ALPHA:
                return StringTable.GetString("", 63054);

            case ProcessorArchitectureCode.PPC:
                return StringTable.GetString("", 57599);

            case ProcessorArchitectureCode.SHX:
                return StringTable.GetString("", 59225);

            case ProcessorArchitectureCode.ARM:
                return StringTable.GetString("", 63235);

            case ProcessorArchitectureCode.IA64:
                return StringTable.GetString("", 63630);

            case ProcessorArchitectureCode.ALPHA64:
                return StringTable.GetString("", 61376);

            case ProcessorArchitectureCode.MSIL:
                return StringTable.GetString("", 62129);

            case ProcessorArchitectureCode.AMD64:
                return StringTable.GetString("", 63631);

            case ProcessorArchitectureCode.IA32_ON_WIN64:
                return StringTable.GetString("", 59427);

            case ProcessorArchitectureCode.UNKNOWN:
            default:
                return StringTable.GetString("", 59537);
        }
    }

    /// <summary>
    /// Called only for features the native check reported present; every member has a case, so the
    /// default is reached only for a value cast from outside the enum.
    /// </summary>
    private static string GetProcessorFeatureName(ProcessorFeatureCode feature)
    {
        switch(feature)
        {
            case ProcessorFeatureCode.PF_FLOATING_POINT_PRECISION_ERRATA:
                return StringTable.GetString("", 58068);
            case ProcessorFeatureCode.PF_FLOATING_POINT_EMULATED:
                return StringTable.GetString("", 63341);
            case ProcessorFeatureCode.PF_COMPARE_EXCHANGE_DOUBLE:
                return StringTable.GetString("", 60097);
            case ProcessorFeatureCode.PF_MMX_INSTRUCTIONS_AVAILABLE:
                return StringTable.GetString("", 57490);
            case ProcessorFeatureCode.PF_XMMI_INSTRUCTIONS_AVAILABLE:
                return StringTable.GetString("", 60357);
            case ProcessorFeatureCode.PF_3DNOW_INSTRUCTIONS_AVAILABLE:
                return StringTable.GetString("", 62644);
            case ProcessorFeatureCode.PF_RDTSC_INSTRUCTION_AVAILABLE:
                return StringTable.GetString("", 61507);
            case ProcessorFeatureCode.PF_PAE_ENABLED:
                return StringTable.GetString("", 58870);
            case ProcessorFeatureCode.PF_XMMI64_INSTRUCTIONS_AVAILABLE:
                return StringTable.GetString("", 59068);
            case ProcessorFeatureCode.PF_NX_ENABLED:
                return StringTable.GetString("", 60340);
            case ProcessorFeatureCode.PF_SSE3_INSTRUCTIONS_AVAILABLE:
                return StringTable.GetString("", 62127);
            case ProcessorFeatureCode.PF_COMPARE_EXCHANGE128:
                return StringTable.GetString("", 59614);
            case ProcessorFeatureCode.PF_COMPARE64_EXCHANGE128:
                return StringTable.GetString("", 63253);
            case ProcessorFeatureCode.PF_CHANNELS_ENABLED:
                return StringTable.GetString("", 58055);
            case ProcessorFeatureCode.PF_XSAVE_ENABLED:
                return StringTable.GetString("", 60490);
            case ProcessorFeatureCode.PF_ARM_VFP_32_REGISTERS_AVAILABLE:
                return StringTable.GetString("", 57361);
            case ProcessorFeatureCode.PF_SECOND_LEVEL_ADDRESS_TRANSLATION:
                return StringTable.GetString("", 57450);
            case ProcessorFeatureCode.PF_VIRT_FIRMWARE_ENABLED:
                return StringTable.GetString("", 58959);
            case ProcessorFeatureCode.PF_RDWRFSGSBASE_AVAILABLE:
                return StringTable.GetString("", 61212);
            case ProcessorFeatureCode.PF_FASTFAIL_AVAILABLE:
                return StringTable.GetString("", 62927);
            case ProcessorFeatureCode.PF_ARM_DIVIDE_INSTRUCTION_AVAILABLE:
                return StringTable.GetString("", 61929);
            case ProcessorFeatureCode.PF_ARM_64BIT_LOADSTORE_ATOMIC:
                return StringTable.GetString("", 59390);
            case ProcessorFeatureCode.PF_ARM_EXTERNAL_CACHE_AVAILABLE:
                return StringTable.GetString("", 61339);
            case ProcessorFeatureCode.PF_ARM_FMAC_INSTRUCTIONS_AVAILABLE:
                return StringTable.GetString("", 62600);
            default:
                return StringTable.GetString("", 59537);
        }
    }

    /// <summary>
    /// Receives the raw type id cast to the enum, so ids with no member reach the default branch
    /// and get the shared fallback string.
    /// </summary>
    private static string GetProcessorTypeName(ProcessorTypeCode processorType)
    {
        switch(processorType)
        {
            case ProcessorTypeCode.INTEL_386:
                return StringTable.GetString("", 58960);

            case ProcessorTypeCode.INTEL_486:
                return StringTable.GetString("", 58148);

            case ProcessorTypeCode.INTEL_PENTIUM:
                return StringTable.GetString("", 59648);

            case ProcessorTypeCode.INTEL_IA64:
                return StringTable.GetString("", 62848);

            case ProcessorTypeCode.AMD_X8664:
                return StringTable.GetString("", 62426);

            case ProcessorTypeCode.MIPS_R4000:
                return StringTable.GetString("", 61946);

            case ProcessorTypeCode.ALPHA_21064:
                return StringTable.GetString("", 63126);

            case ProcessorTypeCode.PPC_601:
                return StringTable.GetString("", 62918);

            case ProcessorTypeCode.PPC_603:
                return StringTable.GetString("", 62915);

            case ProcessorTypeCode.PPC_604:
                return StringTable.GetString("", 62074);

            case ProcessorTypeCode.PPC_620:
                return StringTable.GetString("", 59816);

            case ProcessorTypeCode.HITACHI_SH3:
                return StringTable.GetString("", 60499);

            case ProcessorTypeCode.HITACHI_SH3E:
                return StringTable.GetString("", 60214);

            case ProcessorTypeCode.HITACHI_SH4:
                return StringTable.GetString("", 63711);

            case ProcessorTypeCode.MOTOROLA_821:
                return StringTable.GetString("", 62304);

            case ProcessorTypeCode.SHx_SH3:
                return StringTable.GetString("", 63734);

            case ProcessorTypeCode.SHx_SH4:
                return StringTable.GetString("", 57445);

            case ProcessorTypeCode.STRONGARM:
                return StringTable.GetString("", 59650);

            case ProcessorTypeCode.ARM720:
                return StringTable.GetString("", 61616);

            case ProcessorTypeCode.ARM820:
                return StringTable.GetString("", 62420);

            case ProcessorTypeCode.ARM920:
                return StringTable.GetString("", 59345);

            case ProcessorTypeCode.ARM_7TDMI:
                return StringTable.GetString("", 61240);

            case ProcessorTypeCode.OPTIL:
                return StringTable.GetString("", 61696);

            case ProcessorTypeCode.UNKNOWN:
            default:
                return StringTable.GetString("", 59537);
        }
    }

    /// <summary>
    /// Values match the native processor architecture constants that GetNativeSystemInfo writes
    /// into ArchitectureId; the constructor uses this set to decide which ids count as known.
    /// </summary>
    private enum ProcessorArchitectureCode : ushort
    {
        INTEL = 0,
        MIPS = 1,
        ALPHA = 2,
        PPC = 3,
        SHX = 4,
        ARM = 5,
        IA64 = 6,
        ALPHA64 = 7,
        MSIL = 8,
        AMD64 = 9,
        IA32_ON_WIN64 = 10,
        UNKNOWN = 0xffff,
    }

    /// <summary>
    /// Values are the native feature constants passed to IsProcessorFeaturePresent; numbers missing
    /// from the sequence, such as 4, 5, 11 and 19, are never queried.
    /// </summary>
    private enum ProcessorFeatureCode : uint
    {
        PF_FLOATING_POINT_PRECISION_ERRATA = 0,
        PF_FLOATING_POINT_EMULATED = 1,
        PF_COMPARE_EXCHANGE_DOUBLE = 2,
        PF_MMX_INSTRUCTIONS_AVAILABLE = 3,
        PF_XMMI_INSTRUCTIONS_AVAILABLE = 6,
        PF_3DNOW_INSTRUCTIONS_AVAILABLE = 7,
        PF_RDTSC_INSTRUCTION_AVAILABLE = 8,
        PF_PAE_ENABLED = 9,
        PF_XMMI64_INSTRUCTIONS_AVAILABLE = 10,
        PF_NX_ENABLED = 12,
        PF_SSE3_INSTRUCTIONS_AVAILABLE = 13,
        PF_COMPARE_EXCHANGE128 = 14,
        PF_COMPARE64_EXCHANGE128 = 15,
        PF_CHANNELS_ENABLED = 16,
        PF_XSAVE_ENABLED = 17,
        PF_ARM_VFP_32_REGISTERS_AVAILABLE = 18,
        PF_SECOND_LEVEL_ADDRESS_TRANSLATION = 20,
        PF_VIRT_FIRMWARE_ENABLED = 21,
        PF_RDWRFSGSBASE_AVAILABLE = 22,
        PF_FASTFAIL_AVAILABLE = 23,
        PF_ARM_DIVIDE_INSTRUCTION_AVAILABLE = 24,
        PF_ARM_64BIT_LOADSTORE_ATOMIC = 25,
        PF_ARM_EXTERNAL_CACHE_AVAILABLE = 26,
        PF_ARM_FMAC_INSTRUCTIONS_AVAILABLE = 27,
    }

    /// <summary>
    /// Values are the native processor type numbers found in ProcessorTypeId; the constructor maps
    /// any other number to UNKNOWN.
    /// </summary>
    private enum ProcessorTypeCode : uint
    {
        INTEL_386 = 386,
        INTEL_486 = 486,
        INTEL_PENTIUM = 586,
        INTEL_IA64 = 2200,
        AMD_X8664 = 8664,
        MIPS_R4000 = 4000,
        ALPHA_21064 = 21064,
        PPC_601 = 601,
        PPC_603 = 603,
        PPC_604 = 604,
        PPC_620 = 620,
        HITACHI_SH3 = 10003,
        HITACHI_SH3E = 10004,
        HITACHI_SH4 = 10005,
        MOTOROLA_821 = 821,
        SHx_SH3 = 103,
        SHx_SH4 = 104,
        STRONGARM = 2577,
        ARM720 = 1824,
        ARM820 = 2080,
        ARM920 = 2336,
        ARM_7TDMI = 70001,
        OPTIL = 18767,
        UNKNOWN = 0xffff,
    }
}
