/* Stand-in for Windows' api-ms-win-core-sysinfo-l1-2-0.dll (the API set that part 005 calls for
   GetNativeSystemInfo and IsProcessorFeaturePresent): the same answers as the kernel32 stand-in, from this machine.
   Built by stubs/WinRT/WinRT.csproj with gcc into api-ms-win-core-sysinfo-l1-2-0.dll.so, the name .NET probes for
   DllImport("api-ms-win-core-sysinfo-l1-2-0.dll") on Linux. */
#include "kernel32.c"
