/* Stand-in for Windows' kernel32.dll GetNativeSystemInfo and IsProcessorFeaturePresent, answered from this machine
   (sysconf, cpuid). Built by stubs/WinRT/WinRT.csproj with gcc into kernel32.dll.so, the name .NET probes for
   DllImport("kernel32.dll") on Linux. */
#include <stdint.h>
#include <string.h>
#include <unistd.h>
#if defined(__x86_64__) || defined(__i386__)
#include <cpuid.h>
#elif defined(__aarch64__)
#include <sys/auxv.h>
#include <asm/hwcap.h>
#endif

typedef struct {
    uint16_t wProcessorArchitecture;
    uint16_t wReserved;
    uint32_t dwPageSize;
    void *lpMinimumApplicationAddress;
    void *lpMaximumApplicationAddress;
    uintptr_t dwActiveProcessorMask;
    uint32_t dwNumberOfProcessors;
    uint32_t dwProcessorType;
    uint32_t dwAllocationGranularity;
    uint16_t wProcessorLevel;
    uint16_t wProcessorRevision;
} SYSTEM_INFO;

void GetNativeSystemInfo(SYSTEM_INFO *info)
{
    long cpus = sysconf(_SC_NPROCESSORS_ONLN);
    long page = sysconf(_SC_PAGESIZE);
    memset(info, 0, sizeof(*info));
    info->dwPageSize = (uint32_t)page;
    info->dwAllocationGranularity = 65536;
    info->lpMinimumApplicationAddress = (void *)(uintptr_t)65536;
    info->lpMaximumApplicationAddress = (void *)(uintptr_t)(sizeof(void *) == 8 ? 0x7FFFFFFEFFFFull : 0x7FFEFFFFul);
    info->dwNumberOfProcessors = (uint32_t)cpus;
    info->dwActiveProcessorMask = cpus >= (long)(8 * sizeof(uintptr_t)) ? ~(uintptr_t)0 : (((uintptr_t)1 << cpus) - 1);
#if defined(__x86_64__) || defined(__i386__)
    unsigned a, b, c, d;
    info->wProcessorArchitecture = sizeof(void *) == 8 ? 9 : 0;   /* AMD64 : INTEL */
    info->dwProcessorType = sizeof(void *) == 8 ? 8664 : 586;
    if (__get_cpuid(1, &a, &b, &c, &d)) {
        unsigned family = (a >> 8) & 0xF, model = (a >> 4) & 0xF;
        if (family == 0xF) family += (a >> 20) & 0xFF;
        if (family == 6 || family >= 0xF) model |= ((a >> 16) & 0xF) << 4;
        info->wProcessorLevel = (uint16_t)family;
        info->wProcessorRevision = (uint16_t)((model << 8) | (a & 0xF));
    }
#elif defined(__aarch64__)
    info->wProcessorArchitecture = 12;   /* ARM64 */
#elif defined(__arm__)
    info->wProcessorArchitecture = 5;    /* ARM */
#else
    info->wProcessorArchitecture = 0xFFFF;
#endif
}

int IsProcessorFeaturePresent(uint32_t feature)
{
#if defined(__x86_64__) || defined(__i386__)
    unsigned a, b, c, d, ea = 0, eb = 0, ec = 0, ed = 0, sb = 0, sc = 0, sd = 0;
    if (!__get_cpuid(1, &a, &b, &c, &d))
        return 0;
    __get_cpuid(0x80000001, &ea, &eb, &ec, &ed);
    __get_cpuid_count(7, 0, &a, &sb, &sc, &sd);
    switch (feature) {
    case 2:  return (d >> 8) & 1;        /* PF_COMPARE_EXCHANGE_DOUBLE: CX8 */
    case 3:  return (d >> 23) & 1;       /* PF_MMX_INSTRUCTIONS_AVAILABLE */
    case 6:  return (d >> 25) & 1;       /* PF_XMMI_INSTRUCTIONS_AVAILABLE: SSE */
    case 7:  return (ed >> 31) & 1;      /* PF_3DNOW_INSTRUCTIONS_AVAILABLE */
    case 8:  return (d >> 4) & 1;        /* PF_RDTSC_INSTRUCTION_AVAILABLE */
    case 9:  return (d >> 6) & 1;        /* PF_PAE_ENABLED */
    case 10: return (d >> 26) & 1;       /* PF_XMMI64_INSTRUCTIONS_AVAILABLE: SSE2 */
    case 12: return (ed >> 20) & 1;      /* PF_NX_ENABLED */
    case 13: return c & 1;               /* PF_SSE3_INSTRUCTIONS_AVAILABLE */
    case 14: return (c >> 13) & 1;       /* PF_COMPARE_EXCHANGE128: CX16 */
    case 17: return (c >> 27) & 1;       /* PF_XSAVE_ENABLED: OSXSAVE */
    case 21: return (c >> 5) & 1;        /* PF_VIRT_FIRMWARE_ENABLED: VMX */
    case 22: return sb & 1;              /* PF_RDWRFSGSBASE_AVAILABLE */
    default: return 0;
    }
#elif defined(__aarch64__)
    unsigned long hwcap = getauxval(AT_HWCAP);
    switch (feature) {
    case 2:  return 1;                            /* PF_COMPARE_EXCHANGE_DOUBLE: 64-bit exclusive pairs */
    case 12: return 1;                            /* PF_NX_ENABLED: execute-never pages */
    case 18: return (hwcap & HWCAP_FP) != 0;      /* PF_ARM_VFP_32_REGISTERS_AVAILABLE */
    case 24: return 1;                            /* PF_ARM_DIVIDE_INSTRUCTION_AVAILABLE: SDIV/UDIV */
    case 25: return (hwcap & HWCAP_ATOMICS) != 0; /* PF_ARM_64BIT_LOADSTORE_ATOMIC */
    case 27: return (hwcap & HWCAP_ASIMD) != 0;   /* PF_ARM_FMAC_INSTRUCTIONS_AVAILABLE */
    default: return 0;
    }
#else
    (void)feature;
    return 0;
#endif
}
