/*
 * Gathers machine details for the licensing layer's ISystemInformation through one shared
 * instance. The constructor fills a NativeSystemInfo struct through GetNativeSystemInfo and
 * records the architecture and processor-type codes. It then splits the app's package-specific
 * hardware token into lists of ID strings keyed by kinds 0 to 9. Properties read from that struct,
 * from a static EasClientDeviceInformation, from those lists, or from the current view's
 * DisplayInformation. Processor type, architecture and feature names are built on first read and
 * cached in fields, while the two physical-memory properties throw NotSupportedException.
 */
#pragma warning disable
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Windows.Storage.Streams;
using Windows.Security.ExchangeActiveSyncProvisioning;
using Windows.System.Profile;
using Windows.Graphics.Display;
using Torsavex.Licensing;

internal sealed class HardwareInformation
	: ISystemInformation
	{
		public string OperatingSystem
		{
			get
			{
				// deviceInformation is static and built once at type initialization, so every call
				// reads the same object.
				return HardwareInformation.deviceInformation.OperatingSystem;
			}
		}

		public string SystemName
		{
			get
			{
				return HardwareInformation.deviceInformation.FriendlyName;
			}
		}

		public string SystemManufacturer
		{
			get
			{
				return HardwareInformation.deviceInformation.SystemManufacturer;
			}
		}

		public string SystemProductName
		{
			get
			{
				return HardwareInformation.deviceInformation.SystemProductName;
			}
		}

		public int ProcessorCount
		{
			get
			{
				// NumberOfProcessors comes back from GetNativeSystemInfo as a uint and is cast to
				// int here.
				return (int)this.systemInfo.NumberOfProcessors;
			}
		}

		public string ProcessorId
		{
			get
			{
				// Takes the first string from the list under key 1, or the empty string when the
				// token held no record of that kind.
				string text = this.hardwareIds[1].FirstOrDefault<string>();
				if (text == null)
				{
					text = string.Empty;
				}
				return text;
			}
		}

		public string ProcessorName
		{
			get
			{
				// No source for a processor name is read, so this always returns the empty string.
				return string.Empty;
			}
		}

		public string ProcessorType
		{
			get
			{
				// The raw systemInfo value is cast directly, not the cleaned processorTypeCode
				// field. A raw value with no matching case falls through to GetProcessorTypeName's
				// default label.
				if (this.processorType == null)
				{
					this.processorType = HardwareInformation.GetProcessorTypeName((HardwareInformation.ProcessorTypeCode)this.systemInfo.ProcessorType);
				}
				return this.processorType;
			}
		}

		public string ProcessorArchitecture
		{
			get
			{
				if (this.processorArchitecture == null)
				{
					// The raw value is cast directly, so any value without a case, such as 65535,
					// keeps the preset default label in GetArchitectureName. A raw value of 9, for
					// example, maps to AMD64.
					this.processorArchitecture = HardwareInformation.GetArchitectureName((HardwareInformation.ProcessorArchitectureCode)this.systemInfo.ProcessorArchitecture);
				}
				return this.processorArchitecture;
			}
		}

		public string[] ProcessorFeatures
		{
			get
			{
				if (this.processorFeatures == null)
				{
					// GetProcessorFeatures makes one native call per defined feature code, so its
					// result is kept and later reads return the same array.
					this.processorFeatures = HardwareInformation.GetProcessorFeatures();
				}
				return this.processorFeatures;
			}
		}

		public long TotalPhysicalMemory
		{
			get
			{
				// Throws on every read, so callers must catch it or avoid this property.
				throw new NotSupportedException();
			}
		}

		public long CurrentMemoryUsage
		{
			get
			{
				// Passing false returns the bytes the managed heap thinks are allocated without
				// forcing a collection. This is not the process's whole memory use.
				return GC.GetTotalMemory(false);
			}
		}

		public string[] EthernetCards
		{
			get
			{
				// ToArray copies the list under key 4, so callers cannot change the stored IDs.
				// The result is an empty array when the token had none of that kind.
				return this.hardwareIds[4].ToArray<string>();
			}
		}

		public string[] DiskSerialNumbers
		{
			get
			{
				// Copies the list under key 3 in the same way, and returns an empty array when
				// there are none.
				return this.hardwareIds[3].ToArray<string>();
			}
		}

		public string MotherboardSerialNumber
		{
			get
			{
				// Uses the first entry of key 5, falling back to the empty string.
				string text = this.hardwareIds[5].FirstOrDefault<string>();
				if (text == null)
				{
					text = string.Empty;
				}
				return text;
			}
		}

		public string BiosSerialNumber
		{
			get
			{
				// Uses the first entry of key 9, falling back to the empty string.
				string text = this.hardwareIds[9].FirstOrDefault<string>();
				if (text == null)
				{
					text = string.Empty;
				}
				return text;
			}
		}

		public IDictionary<string, object> DisplayProperties
		{
			get
			{
				// A new dictionary is built on every read, so the values reflect the view at the
				// time of the call, for example after a rotation.
				Dictionary<string, object> dictionary = new Dictionary<string, object>();
				// GetForCurrentView works only on a thread that has a current view, so this
				// property must be read from such a thread.
				DisplayInformation forCurrentView = DisplayInformation.GetForCurrentView();
				// The keys are labels returned by StringDecoder.Decrypt. Dictionary.Add throws on
				// a duplicate key, so the six labels must all differ, and each value is stored
				// boxed.
				dictionary.Add(StringDecoder.Decrypt("", 60384), forCurrentView.LogicalDpi);
				dictionary.Add(StringDecoder.Decrypt("", 63737), forCurrentView.NativeOrientation);
				dictionary.Add(StringDecoder.Decrypt("", 57783), forCurrentView.RawDpiX);
				dictionary.Add(StringDecoder.Decrypt("", 62640), forCurrentView.RawDpiY);
				dictionary.Add(StringDecoder.Decrypt("", 61723), forCurrentView.CurrentOrientation);
				dictionary.Add(StringDecoder.Decrypt("", 63527), forCurrentView.StereoEnabled);
				return dictionary;
			}
		}

		public long AvailablePhysicalMemory
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		/// <summary>
		/// The single instance is created at type initialization, so the native queries and token
		/// parsing in the constructor run once per process.
		/// </summary>
		public static readonly ISystemInformation Instance = new HardwareInformation();

		private static readonly EasClientDeviceInformation deviceInformation = new EasClientDeviceInformation();

		/// <summary>
		/// The struct is passed by reference and filled in place, so its field order and sizes must
		/// match the native layout exactly.
		/// </summary>
		[DllImport("kernel32.dll", CharSet = CharSet.Unicode, EntryPoint = "GetNativeSystemInfo")]
		private static extern void GetNativeSystemInfo(ref HardwareInformation.NativeSystemInfo systemInfo);

		private HardwareInformation.NativeSystemInfo systemInfo;

		/// <summary>
		/// Set in the constructor, with values the enum does not define replaced by UNKNOWN.
		/// </summary>
		private HardwareInformation.ProcessorTypeCode processorTypeCode;

		private string processorType;

		private HardwareInformation.ProcessorArchitectureCode processorArchitectureCode;

		private string processorArchitecture;

		private string[] processorFeatures;

		/// <summary>
		/// Maps the kind byte of each token record to the formatted values of that kind, in token
		/// order.
		/// </summary>
		private Dictionary<int, List<string>> hardwareIds;

		/// <summary>
		/// The native BOOL result is marshalled to a C# bool.
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint = "IsProcessorFeaturePresent")]
		private static extern bool IsProcessorFeaturePresent(uint processorFeature);

		private HardwareInformation()
		{
			// The struct starts zeroed, and then GetNativeSystemInfo overwrites it.
			this.systemInfo = default(HardwareInformation.NativeSystemInfo);
			HardwareInformation.GetNativeSystemInfo(ref this.systemInfo);
			// Enum.IsDefined is given a ushort that matches the enum's base type. A raw value of 9
			// becomes AMD64, while 12 is not defined and becomes UNKNOWN.
			this.processorArchitectureCode = (!Enum.IsDefined(typeof(HardwareInformation.ProcessorArchitectureCode), this.systemInfo.ProcessorArchitecture)) ? HardwareInformation.ProcessorArchitectureCode.UNKNOWN : (HardwareInformation.ProcessorArchitectureCode)this.systemInfo.ProcessorArchitecture;
			this.processorTypeCode = (!Enum.IsDefined(typeof(HardwareInformation.ProcessorTypeCode), this.systemInfo.ProcessorType)) ? HardwareInformation.ProcessorTypeCode.UNKNOWN : (HardwareInformation.ProcessorTypeCode)this.systemInfo.ProcessorType;
			// This runs last, after the native struct is filled, and has no dependence on it.
			this.CollectHardwareIds();
		}

		private void CollectHardwareIds()
		{
			// All ten keys are created up front so the properties' indexer lookups never throw
			// KeyNotFoundException, even for kinds the token lacks.
			this.hardwareIds = new Dictionary<int, List<string>>
			{
				{
					0,
					new List<string>()
				},
				{
					1,
					new List<string>()
				},
				{
					2,
					new List<string>()
				},
				{
					3,
					new List<string>()
				},
				{
					4,
					new List<string>()
				},
				{
					5,
					new List<string>()
				},
				{
					6,
					new List<string>()
				},
				{
					7,
					new List<string>()
				},
				{
					8,
					new List<string>()
				},
				{
					9,
					new List<string>()
				}
			};
			// The token's Id is an IBuffer read as a sequence of 4-byte records.
			HardwareToken packageSpecificToken = HardwareIdentification.GetPackageSpecificToken(null);
			using (DataReader dataReader = DataReader.FromBuffer(packageSpecificToken.Id))
			{
				// The loop steps by four and reads four bytes each time, so it assumes Id.Length
				// is a multiple of four.
				for (int i = 0; i < packageSpecificToken.Id.Length; i += 4)
				{
					byte[] array = new byte[4];
					dataReader.ReadBytes(array);
					// Byte 0 gives the kind and byte 1 is ignored. Bytes 2 and 3 form a big-endian
					// 16-bit value: bytes 04 00 12 34 give key 4 and value 0x1234, which is 4660.
					int key = (int)array[0];
					int value = (int)array[2] << 8 | (int)array[3];
					// The value is formatted with a pattern returned by StringDecoder.Decrypt.
					string item = string.Format(StringDecoder.Decrypt("", 59308), value);
					// Records whose kind is outside 0 to 9 are dropped.
					if (this.hardwareIds.ContainsKey(key))
					{
						this.hardwareIds[key].Add(item);
					}
				}
			}
		}

		private static string[] GetProcessorFeatures()
		{
			List<string> list = new List<string>();
			// Enum.GetValues yields every defined feature code in ascending numeric order, so the
			// names come out in that order.
			IEnumerator enumerator = Enum.GetValues(typeof(HardwareInformation.ProcessorFeatureCode)).GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					HardwareInformation.ProcessorFeatureCode processorFeatureCode = (HardwareInformation.ProcessorFeatureCode)enumerator.Current;
					// The enum value is passed as the native feature number, so each member's
					// numeric value must equal the one the OS expects.
					if (HardwareInformation.IsProcessorFeaturePresent((uint)processorFeatureCode))
					{
						list.Add(HardwareInformation.GetFeatureName(processorFeatureCode));
					}
				}
			}
			finally
			{
				IDisposable idisposable;
				// The enumerator is disposed when it supports IDisposable, matching what a foreach
				// loop does.
				if ((idisposable = (enumerator as IDisposable)) != null)
				{
					idisposable.Dispose();
				}
			}
			return list.ToArray();
		}

		private static string GetFeatureName(HardwareInformation.ProcessorFeatureCode feature)
		{
			// Every member of ProcessorFeatureCode has its own case. The default label is only
			// reached for values the enum does not define.
			switch (feature)
			{
			case HardwareInformation.ProcessorFeatureCode.PF_FLOATING_POINT_PRECISION_ERRATA:
				return StringDecoder.Decrypt("", 60978);
			case HardwareInformation.ProcessorFeatureCode.PF_FLOATING_POINT_EMULATED:
				return StringDecoder.Decrypt("", 60983);
			case HardwareInformation.ProcessorFeatureCode.PF_COMPARE_EXCHANGE_DOUBLE:
				return StringDecoder.Decrypt("", 58386);
			case HardwareInformation.ProcessorFeatureCode.PF_MMX_INSTRUCTIONS_AVAILABLE:
				return StringDecoder.Decrypt("", 57440);
			case HardwareInformation.ProcessorFeatureCode.PF_XMMI_INSTRUCTIONS_AVAILABLE:
				return StringDecoder.Decrypt("", 60688);
			case HardwareInformation.ProcessorFeatureCode.PF_3DNOW_INSTRUCTIONS_AVAILABLE:
				return StringDecoder.Decrypt("", 58787);
			case HardwareInformation.ProcessorFeatureCode.PF_RDTSC_INSTRUCTION_AVAILABLE:
				return StringDecoder.Decrypt("", 63036);
			case HardwareInformation.ProcessorFeatureCode.PF_PAE_ENABLED:
				return StringDecoder.Decrypt("", 59289);
			case HardwareInformation.ProcessorFeatureCode.PF_XMMI64_INSTRUCTIONS_AVAILABLE:
				return StringDecoder.Decrypt("", 61319);
			case HardwareInformation.ProcessorFeatureCode.PF_NX_ENABLED:
				return StringDecoder.Decrypt("", 57992);
			case HardwareInformation.ProcessorFeatureCode.PF_SSE3_INSTRUCTIONS_AVAILABLE:
				return StringDecoder.Decrypt("", 57701);
			case HardwareInformation.ProcessorFeatureCode.PF_COMPARE_EXCHANGE128:
				return StringDecoder.Decrypt("", 60868);
			case HardwareInformation.ProcessorFeatureCode.PF_COMPARE64_EXCHANGE128:
				return StringDecoder.Decrypt("", 62161);
			case HardwareInformation.ProcessorFeatureCode.PF_CHANNELS_ENABLED:
				return StringDecoder.Decrypt("", 61808);
			case HardwareInformation.ProcessorFeatureCode.PF_XSAVE_ENABLED:
				return StringDecoder.Decrypt("", 62132);
			case HardwareInformation.ProcessorFeatureCode.PF_ARM_VFP_32_REGISTERS_AVAILABLE:
				return StringDecoder.Decrypt("", 57412);
			case HardwareInformation.ProcessorFeatureCode.PF_SECOND_LEVEL_ADDRESS_TRANSLATION:
				return StringDecoder.Decrypt("", 59771);
			case HardwareInformation.ProcessorFeatureCode.PF_VIRT_FIRMWARE_ENABLED:
				return StringDecoder.Decrypt("", 58072);
			case HardwareInformation.ProcessorFeatureCode.PF_RDWRFSGSBASE_AVAILABLE:
				return StringDecoder.Decrypt("", 63650);
			case HardwareInformation.ProcessorFeatureCode.PF_FASTFAIL_AVAILABLE:
				return StringDecoder.Decrypt("", 58480);
			case HardwareInformation.ProcessorFeatureCode.PF_ARM_DIVIDE_INSTRUCTION_AVAILABLE:
				return StringDecoder.Decrypt("", 58194);
			case HardwareInformation.ProcessorFeatureCode.PF_ARM_64BIT_LOADSTORE_ATOMIC:
				return StringDecoder.Decrypt("", 59415);
			case HardwareInformation.ProcessorFeatureCode.PF_ARM_EXTERNAL_CACHE_AVAILABLE:
				return StringDecoder.Decrypt("", 61094);
			case HardwareInformation.ProcessorFeatureCode.PF_ARM_FMAC_INSTRUCTIONS_AVAILABLE:
				return StringDecoder.Decrypt("", 60775);
			default:
				return StringDecoder.Decrypt("", 61935);
			}
		}

		private static string GetArchitectureName(HardwareInformation.ProcessorArchitectureCode architecture)
		{
			// The result is preset to the same decoded label used by the default branches of
			// GetFeatureName and GetProcessorTypeName. Any architecture without a case, including
			// UNKNOWN, keeps it.
			string result = StringDecoder.Decrypt("", 61935);
			switch (architecture)
			{
			case HardwareInformation.ProcessorArchitectureCode.INTEL:
				result = StringDecoder.Decrypt("", 58983);
				break;
			case HardwareInformation.ProcessorArchitectureCode.MIPS:
				result = StringDecoder.Decrypt("", 63738);
				break;
			case HardwareInformation.ProcessorArchitectureCode.ALPHA:
				result = StringDecoder.Decrypt("", 59979);
				break;
			case HardwareInformation.ProcessorArchitectureCode.PPC:
				result = StringDecoder.Decrypt("", 59610);
				break;
			case HardwareInformation.ProcessorArchitectureCode.SHX:
				result = StringDecoder.Decrypt("", 62488);
				break;
			case HardwareInformation.ProcessorArchitectureCode.ARM:
				result = StringDecoder.Decrypt("", 61889);
				break;
			case HardwareInformation.ProcessorArchitectureCode.IA64:
				result = StringDecoder.Decrypt("", 57629);
				break;
			case HardwareInformation.ProcessorArchitectureCode.ALPHA64:
				result = StringDecoder.Decrypt("", 58930);
				break;
			case HardwareInformation.ProcessorArchitectureCode.MSIL:
				result = StringDecoder.Decrypt("", 59437);
				break;
			case HardwareInformation.ProcessorArchitectureCode.AMD64:
				result = StringDecoder.Decrypt("", 60884);
				break;
			case HardwareInformation.ProcessorArchitectureCode.IA32_ON_WIN64:
				result = StringDecoder.Decrypt("", 60598);
				break;
			}
			return result;
		}

		private static string GetProcessorTypeName(HardwareInformation.ProcessorTypeCode processorType)
		{
			// Codes without a case, including UNKNOWN, return the shared default label.
			switch (processorType)
			{
			case HardwareInformation.ProcessorTypeCode.SHx_SH3:
				return StringDecoder.Decrypt("", 61912);
			case HardwareInformation.ProcessorTypeCode.SHx_SH4:
				return StringDecoder.Decrypt("", 61815);
			case HardwareInformation.ProcessorTypeCode.INTEL_386:
				return StringDecoder.Decrypt("", 61991);
			case HardwareInformation.ProcessorTypeCode.INTEL_486:
				return StringDecoder.Decrypt("", 60293);
			case HardwareInformation.ProcessorTypeCode.INTEL_PENTIUM:
				return StringDecoder.Decrypt("", 62361);
			case HardwareInformation.ProcessorTypeCode.PPC_601:
				return StringDecoder.Decrypt("", 62958);
			case HardwareInformation.ProcessorTypeCode.PPC_603:
				return StringDecoder.Decrypt("", 59091);
			case HardwareInformation.ProcessorTypeCode.PPC_604:
				return StringDecoder.Decrypt("", 59480);
			case HardwareInformation.ProcessorTypeCode.PPC_620:
				return StringDecoder.Decrypt("", 61947);
			case HardwareInformation.ProcessorTypeCode.MOTOROLA_821:
				return StringDecoder.Decrypt("", 61755);
			case HardwareInformation.ProcessorTypeCode.ARM720:
				return StringDecoder.Decrypt("", 58457);
			case HardwareInformation.ProcessorTypeCode.ARM820:
				return StringDecoder.Decrypt("", 58906);
			case HardwareInformation.ProcessorTypeCode.INTEL_IA64:
				return StringDecoder.Decrypt("", 61509);
			case HardwareInformation.ProcessorTypeCode.ARM920:
				return StringDecoder.Decrypt("", 63632);
			case HardwareInformation.ProcessorTypeCode.STRONGARM:
				return StringDecoder.Decrypt("", 62391);
			case HardwareInformation.ProcessorTypeCode.MIPS_R4000:
				return StringDecoder.Decrypt("", 63739);
			case HardwareInformation.ProcessorTypeCode.AMD_X8664:
				return StringDecoder.Decrypt("", 58450);
			case HardwareInformation.ProcessorTypeCode.HITACHI_SH3:
				return StringDecoder.Decrypt("", 58223);
			case HardwareInformation.ProcessorTypeCode.HITACHI_SH3E:
				return StringDecoder.Decrypt("", 61995);
			case HardwareInformation.ProcessorTypeCode.HITACHI_SH4:
				return StringDecoder.Decrypt("", 62478);
			case HardwareInformation.ProcessorTypeCode.OPTIL:
				return StringDecoder.Decrypt("", 59248);
			case HardwareInformation.ProcessorTypeCode.ALPHA_21064:
				return StringDecoder.Decrypt("", 58687);
			case HardwareInformation.ProcessorTypeCode.ARM_7TDMI:
				return StringDecoder.Decrypt("", 61353);
			default:
				return StringDecoder.Decrypt("", 61935);
			}
		}

		/// <summary>
		/// The implicit values count up from INTEL as 0 to IA32_ON_WIN64 as 10. The constructor and
		/// GetArchitectureName depend on these numbers matching the native architecture field.
		/// </summary>
		private enum ProcessorArchitectureCode : ushort
		{
			INTEL,
			MIPS,
			ALPHA,
			PPC,
			SHX,
			ARM,
			IA64,
			ALPHA64,
			MSIL,
			AMD64,
			IA32_ON_WIN64,
			UNKNOWN = 65535
		}

		/// <summary>
		/// There are gaps in the numbering: 4, 5, 11, 18 and 19 are not defined, so those features
		/// are never probed.
		/// </summary>
		private enum ProcessorFeatureCode : uint
		{
			PF_FLOATING_POINT_PRECISION_ERRATA,
			PF_FLOATING_POINT_EMULATED,
			PF_COMPARE_EXCHANGE_DOUBLE,
			PF_MMX_INSTRUCTIONS_AVAILABLE,
			PF_XMMI_INSTRUCTIONS_AVAILABLE = 6U,
			PF_3DNOW_INSTRUCTIONS_AVAILABLE,
			PF_RDTSC_INSTRUCTION_AVAILABLE,
			PF_PAE_ENABLED,
			PF_XMMI64_INSTRUCTIONS_AVAILABLE,
			PF_NX_ENABLED = 12U,
			PF_SSE3_INSTRUCTIONS_AVAILABLE,
			PF_COMPARE_EXCHANGE128,
			PF_COMPARE64_EXCHANGE128,
			PF_CHANNELS_ENABLED,
			PF_XSAVE_ENABLED,
			PF_ARM_VFP_32_REGISTERS_AVAILABLE,
			PF_SECOND_LEVEL_ADDRESS_TRANSLATION = 20U,
			PF_VIRT_FIRMWARE_ENABLED,
			PF_RDWRFSGSBASE_AVAILABLE,
			PF_FASTFAIL_AVAILABLE,
			PF_ARM_DIVIDE_INSTRUCTION_AVAILABLE,
			PF_ARM_64BIT_LOADSTORE_ATOMIC,
			PF_ARM_EXTERNAL_CACHE_AVAILABLE,
			PF_ARM_FMAC_INSTRUCTIONS_AVAILABLE
		}

		/// <summary>
		/// Members are not listed in numeric order. HITACHI_SH3E and HITACHI_SH4 take the implicit
		/// values 10004 and 10005.
		/// </summary>
		private enum ProcessorTypeCode : uint
		{
			INTEL_386 = 386U,
			INTEL_486 = 486U,
			INTEL_PENTIUM = 586U,
			INTEL_IA64 = 2200U,
			AMD_X8664 = 8664U,
			MIPS_R4000 = 4000U,
			ALPHA_21064 = 21064U,
			PPC_601 = 601U,
			PPC_603 = 603U,
			PPC_604 = 604U,
			PPC_620 = 620U,
			HITACHI_SH3 = 10003U,
			HITACHI_SH3E,
			HITACHI_SH4,
			MOTOROLA_821 = 821U,
			SHx_SH3 = 103U,
			SHx_SH4 = 104U,
			STRONGARM = 2577U,
			ARM720 = 1824U,
			ARM820 = 2080U,
			ARM920 = 2336U,
			ARM_7TDMI = 70001U,
			OPTIL = 18767U,
			UNKNOWN = 65535U
		}

		/// <summary>
		/// The struct uses the default sequential layout. Its IntPtr and UIntPtr fields make its
		/// size depend on whether the process is 32- or 64-bit.
		/// </summary>
		private struct NativeSystemInfo
		{
			public ushort ProcessorArchitecture;

			/// <summary>
			/// This field only fills space after ProcessorArchitecture so the following fields line
			/// up, and nothing here reads it.
			/// </summary>
			public ushort Reserved;

			public uint PageSize;

			public IntPtr MinimumApplicationAddress;

			public IntPtr MaximumApplicationAddress;

			public UIntPtr ActiveProcessorMask;

			/// <summary>
			/// Only NumberOfProcessors, ProcessorType and ProcessorArchitecture are read by the
			/// class.
			/// </summary>
			public uint NumberOfProcessors;

			public uint ProcessorType;

			public uint AllocationGranularity;

			public ushort ProcessorLevel;

			public ushort ProcessorRevision;
		}
	}
