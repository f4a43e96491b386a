using System.Collections.Generic;

/// <summary>
/// The strings of the library, looked up by their id. The first argument of each lookup is not used.
/// </summary>
/// <remarks>
/// Curve constants are those of SEC 2 and of the CryptoPro GOST R 34.10-2001 parameter sets. Each r tag is the x
/// coordinate, modulo n, of k*G for the k drawn from its key profile's seed, as ToByteArray in Base32.
/// </remarks>
internal static class StringTable
{
	private static readonly Dictionary<int, string> strings = new Dictionary<int, string>
	{
		{ 57361, "ARM VFP 32 registers" }, // processor feature
		{ 57415, "EBV6Y6R37VGNKUTKKNAYW4D" }, // r tag 112
		{ 57445, "SHx SH4" }, // processor type
		{ 57449, "signature" }, // parameter name
		{ 57450, "Second level address translation" }, // processor feature
		{ 57490, "MMX" }, // processor feature
		{ 57496, "sect571r1" }, // curve name
		{ 57599, "PowerPC" }, // processor architecture
		{ 57659, "sect163k1" }, // curve name
		{ 57663, "51DEF1815DB5ED74FCC34C85D709" }, // secp112r2 b
		{ 57687, "002757A1114D696E6768756151755316C05E0BD4" }, // secp112r2 seed
		{ 57689, "0405F939258DB7DD90E1934F8C70B0DFEC2EED25B8557EAC9C80E2E198F8CDBECD86B1205303676854FE24141CB98FE6D4B20D02B4516FF702350EDDB0826779C813F0DF45BE8112F4" }, // sect283r1 G
		{ 57700, "issueDate" }, // XML
		{ 57786, "type" }, // XML: license and restriction type attribute
		{ 57787, "044BA30AB5E892B4E1649DD0928643ADCD46F5882E3747DEF36E956E97" }, // secp112r2 G
		{ 57796, "ID" }, // default id prefix
		{ 57878, "Licensee" }, // XML
		{ 57894, "Key" }, // XML
		{ 57937, "659EF8BA043916EEDE8911702B22" }, // secp112r1 b
		{ 57944, "C9BB9E8927D4D64C377E2AB2856A5B16E3EFB7F61D4316AE" }, // sect193r2 b
		{ 57945, "allowVirtualEnvironment" }, // usage attribute (older name, read only)
		{ 57957, "sect233r1" }, // curve name
		{ 57965, "secp384r1" }, // curve name
		{ 57980, "The Ascii85 block is too large." }, // message
		{ 58007, "010000000000000000000000015AAB561B005413CCD4EE99D5" }, // sect193r2 n
		{ 58055, "Channels" }, // processor feature
		{ 58068, "Floating point precision errata" }, // processor feature
		{ 58080, "70390085352083305199547718019018437841079516630045180471284346843705633502616" }, // GostR3410-2001-CryptoPro-C a
		{ 58124, "sect239k1" }, // curve name
		{ 58130, "FDFB49BFE6C3A89FACADAA7A1E5BBC7CC1C2E5D831478814" }, // sect193r1 b
		{ 58144, "secp112r2" }, // curve name
		{ 58148, "Intel 486" }, // processor type
		{ 58150, "The text is not of the form <name>,<value>." }, // message
		{ 58167, "PublicKeyToken=" }, // assembly-name key
		{ 58172, "29818893917731240733471273240314769927240550812383695689146495261604565990247" }, // GostR3410-2001-CryptoPro-C Gy
		{ 58173, "70390085352083305199547718019018437841079516630045180471284346843705633502619" }, // GostR3410-2001-CryptoPro-C p
		{ 58182, "sect131r2" }, // curve name
		{ 58225, "Signature" }, // XML
		{ 58230, "GostR3410-2001-CryptoPro-XchA" }, // curve name
		{ 58295, "A feature of the license has no name." }, // message
		{ 58318, "The last Ascii85 block has a single character." }, // message
		{ 58402, "build" }, // XML: assembly public key token attribute
		{ 58405, "FFFFFFFE0000000075A30D1B9038A115" }, // secp128r1 n
		{ 58406, "null" }, // assembly-name default public key token
		{ 58415, "FFFFFFFDFFFFFFFFFFFFFFFFFFFFFFFF" }, // secp128r1 p
		{ 58443, "Fields" }, // XML
		{ 58452, "runInstances" }, // trial attribute
		{ 58453, "The value is not a Base32 character." }, // message
		{ 58468, "neutral" }, // assembly-name default culture
		{ 58559, "secp521r1" }, // curve name
		{ 58585, "115792089237316195423570985008687907853073762908499243225378155805079068850323" }, // GostR3410-2001-CryptoPro-A q
		{ 58592, "sect131r1" }, // curve name
		{ 58607, "key" }, // parameter name
		{ 58651, "{0:D3}" }, // decimal byte
		{ 58668, "Assembly" }, // XML
		{ 58738, "License" }, // XML
		{ 58834, "StereoEnabled" }, // display property
		{ 58870, "PAE" }, // processor feature
		{ 58878, "70390085352083305199547718019018437840920882647164081035322601458352298396601" }, // GostR3410-2001-CryptoPro-C q
		{ 58910, "name" }, // XML; also a parameter name
		{ 58950, "RawDpiX" }, // display property
		{ 58957, "8000000000000000000000000000069D5BB915BCD46EFB1AD5F173ABDF" }, // sect233k1 n
		{ 58959, "Virtualization firmware" }, // processor feature
		{ 58960, "Intel 386" }, // processor type
		{ 58962, "The signature does not match the fixed nonce of the key profile." }, // message
		{ 58965, "secp224r1" }, // curve name
		{ 59026, "restrictionFactory" }, // parameter name
		{ 59035, "57896044618658097711785492504343953927102133160255826820068844496087732066703" }, // GostR3410-2001-CryptoPro-B q
		{ 59037, "AYFN4TYALAJR3COCRMQO5XF3OM57TAR2SNXTE65EQSLRGIYEQ2O354TIPKFMTSP3NKZDSVSARUUPYPH73MMPNHVZD5TVEX66W3ESWCJMYD" }, // r tag 521
		{ 59068, "SSE2" }, // processor feature
		{ 59111, "Data" }, // XML: signature value
		{ 59112, "DB7C2ABF62E35E668076BEAD208B" }, // secp112r1 p
		{ 59116, "0409487239995A5EE76B55F9C2F098A89CE5AF8724C0A23E0E0FF77500" }, // secp112r1 G
		{ 59175, "The character is not an Ascii85 character." }, // message
		{ 59219, "url" }, // XML
		{ 59225, "SHx" }, // processor architecture
		{ 59309, "64033881142927202683649881450433473985931760268884941288852745803908878638612" }, // GostR3410-2001-CryptoPro-A Gy
		{ 59323, "The key size is not supported." }, // message
		{ 59324, "Restrictions" }, // XML
		{ 59327, "canRunInVirtualEnvironment" }, // usage attribute
		{ 59345, "ARM 920" }, // processor type
		{ 59374, "company" }, // XML
		{ 59390, "ARM 64-bit load/store atomic" }, // processor feature
		{ 59400, "sect113r1" }, // curve name
		{ 59413, "key" }, // parameter name
		{ 59415, "0400FAC9DFCBAC8313BB2139F1BB755FEF65BC391F8B36F8F8EB7371FD558B01006A08A41903350678E58528BEBF8A0BEFF867A7CA36716F7E01F81052" }, // sect233r1 G
		{ 59427, "IA32 on Win64" }, // processor architecture
		{ 59484, "secp160k1" }, // curve name
		{ 59485, "Restriction" }, // XML
		{ 59515, "runTime" }, // trial attribute
		{ 59537, "Unknown" }, // processor architecture, feature or type
		{ 59567, "sect409r1" }, // curve name
		{ 59614, "Compare exchange 128" }, // processor feature
		{ 59618, "http://schemas.microsoft.com/xlg/2009/XmlLicense" }, // XML namespace of xlg:type
		{ 59648, "Intel Pentium" }, // processor type
		{ 59650, "StrongARM" }, // processor type
		{ 59686, "secp160r2" }, // curve name
		{ 59693, "GostR3410-2001-CryptoPro-B" }, // curve name
		{ 59704, "57896044618658097711785492504343953926634992332820282019728792003956564823190" }, // GostR3410-2001-CryptoPro-B a
		{ 59724, "00F50B028E4D696E676875615175290472783FB1" }, // secp112r1 seed
		{ 59730, "secp112r1" }, // curve name
		{ 59750, "secp224k1" }, // curve name
		{ 59787, "17858FEB7A98975169E171F77B4087DE098AC8A911DF7B01" }, // sect193r1 a
		{ 59803, "{0:X4}" }, // hardware component value
		{ 59816, "PowerPC 620" }, // processor type
		{ 59827, "7FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFE5F83B2D4EA20400EC4557D5ED3E3E7CA5B4B5C83B8E01E5FCF" }, // sect409k1 n
		{ 59831, "6127C24C05F38A0AAAF65C0EF02C" }, // secp112r2 a
		{ 59855, "36DF0AAFD8B8D7597CA10520D04B" }, // secp112r2 n
		{ 59989, "This license is temporary and should not be use for production environment.  It may include purchasable functionality.  Please contact your sales representative today to go live with these capabilities.\r\n" }, // terms of the evaluation trial
		{ 60001, "AILNJ4GV7GSS2EEKZWVKSZPFSYT7VXH5J5UZWX5QPPZLTJA4MMN6LFLOEOD2MZQLRL3HVLNFGFEO4VC" }, // r tag 384
		{ 60020, "secp256k1" }, // curve name
		{ 60049, "04017232BA853A7E731AF129F22FF4149563A419C26BF50A4C9D6EEFAD612601DB537DECE819B7F70F555A67C427A8CD9BF18AEB9B56E0C11056FAE6A3" }, // sect233k1 G
		{ 60050, "sect163r1" }, // curve name
		{ 60063, "32858" }, // GostR3410-2001-CryptoPro-C b
		{ 60097, "Compare exchange double" }, // processor feature
		{ 60139, "Components" }, // XML
		{ 60152, "GostR3410-2001-CryptoPro-XchB" }, // curve name
		{ 60158, "Description" }, // XML
		{ 60190, "SYSTEM" }, // DOCTYPE system id
		{ 60199, "sect283k1" }, // curve name
		{ 60214, "Hitachi SH3E" }, // processor type
		{ 60216, "04161FF7528B899B2D0C28607CA52C5B86CF5AC8395BAFEB13C02DA292DDED7A83" }, // secp128r1 G
		{ 60286, "Data" }, // XML: licensee and feature data
		{ 60340, "NX" }, // processor feature
		{ 60357, "SSE" }, // processor feature
		{ 60363, "115792089237316195423570985008687907853269984665640564039457584007913129639316" }, // GostR3410-2001-CryptoPro-A a
		{ 60393, "AA333ABL3W4FTHTA6KUHR4IU2A5L2MC2P7TEATGO" }, // r tag 192
		{ 60406, "040503213F78CA44883F1A3B8162F188E553CD265F23C1567A16876913B0C2AC245849283601CCDA380F1C9E318D90F95D07E5426FE87E45C0E8184698E45962364E34116177DD2259" }, // sect283k1 G
		{ 60437, "SignatureProvider" }, // XML
		{ 60483, "0401F481BC5F0FF84A74AD6CDF6FDEF4BF6179625372D8C0C5E10025E399F2903712CCF3EA9E3A1AD17FB0B3201B6AF7CE1B05" }, // sect193r1 G
		{ 60490, "XSAVE" }, // processor feature
		{ 60498, "Product" }, // XML
		{ 60499, "Hitachi SH3" }, // processor type
		{ 60518, "sect193r2" }, // curve name
		{ 60529, "044BA30AB5E892B4E1649DD0928643ADCD46F5882E3747DEF36E956E97" }, // secp112r2 G (Curve112Bit)
		{ 60590, "FFFFFFFDFFFFFFFFFFFFFFFFFFFFFFFC" }, // secp128r1 a
		{ 60633, "Intel" }, // processor architecture
		{ 60643, "004D696E67687561517512D8F03431FCE63B88F4" }, // secp128r2 seed
		{ 60676, "047B6AA5D85E572983E6FB32A7CDEBC14027B6916A894D3AEE7106FE805FC34B44" }, // secp128r2 G
		{ 60693, "01000000000000000000000000000013E974E72F8A6922031D2603CFE0D7" }, // sect233r1 n
		{ 60695, "a" }, // parameter name
		{ 60705, "74D59FF07F6B413D0EA14B344B20A2DB049B50C3" }, // sect233r1 seed
		{ 60727, "040060F05F658F49C1AD3AB1890F7184210EFD0987E307C84C27ACCFB8F9F67CC2C460189EB5AAAA62EE222EB1B35540CFE902374601E369050B7C4E42ACBA1DACBF04299C3460782F918EA427E6325165E9EA10E3DA5F6C42E9C55215AA9CA27A5863EC48D8E0286B" }, // sect409k1 G
		{ 60740, "DB7C2ABF62E35E7628DFAC6561C5" }, // secp112r1 n
		{ 60789, "027B680AC8B8596DA5A4AF8A19A0303FCA97FD7645309FA2A581485AF6263E313B79A2F5" }, // sect283r1 b
		{ 60847, "Version=" }, // assembly-name key
		{ 60872, "sect163r2" }, // curve name
		{ 60883, "text" }, // parameter name
		{ 60895, "D6031998D1B3BBFEBF59CC9BBFF9AEE1" }, // secp128r2 a
		{ 60924, "115792089237316195423570985008687907853269984665640564039457584007913129639319" }, // GostR3410-2001-CryptoPro-A p
		{ 60943, "10B7B4D696E676875615175137C8A16FD0DA2211" }, // sect193r2 seed
		{ 61016, "28091019353058090096996979000309560759124368558014865957655842872397301267595" }, // GostR3410-2001-CryptoPro-B b
		{ 61084, "03FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFEF90399660FC938A90165B042A7CEFADB307" }, // sect283r1 n
		{ 61196, "secp128r1" }, // curve name
		{ 61210, "Expiry_{0}.dat" }, // expiry state file name
		{ 61212, "RDWRFSGSBASE" }, // processor feature
		{ 61237, "The text is empty." }, // message
		{ 61240, "ARM 7TDMI" }, // processor type
		{ 61250, "usage" }, // usage attribute
		{ 61294, "57896044618658097711785492504343953926634992332820282019728792003956564823193" }, // GostR3410-2001-CryptoPro-B p
		{ 61300, "Terms" }, // trial element
		{ 61314, "CurrentOrientation" }, // display property
		{ 61339, "ARM external cache" }, // processor feature
		{ 61376, "Alpha64" }, // processor architecture
		{ 61411, "3CD127E081BD9CE976CC221B1DE5613C2E06CFC406C8AC31A50EBFD1FB93D4A0A18A4A74F031A0540296B1EC424B2021" }, // k-seed 384 (hex)
		{ 61441, "The last Ascii85 block is too large." }, // message
		{ 61463, "secp128r2" }, // curve name
		{ 61507, "RDTSC" }, // processor feature
		{ 61598, "000E0D4D696E6768756151750CC03A4473D03679" }, // secp128r1 seed
		{ 61616, "ARM 720" }, // processor type
		{ 61659, "contactInfo" }, // XML
		{ 61684, "0429A0B6A887A983E9730988A68727A8B2D126C44CC2CC7B2A6555193035DC76310804F12E549BDB011C103089E73510ACB275FC312A5DC6B76553F0CA" }, // sect239k1 G
		{ 61696, "OPTIL" }, // processor type
		{ 61701, "AAPRSAYWMXSEJ5FBDEJCW3PHTRACYB7LRMLZC4Z4CS3XF26O3CZQI" }, // r tag 256
		{ 61714, "A field of the license has no name." }, // message
		{ 61716, "expireDate" }, // XML
		{ 61731, "culture" }, // XML; assembly-name key
		{ 61749, "PUBLIC" }, // DOCTYPE public id
		{ 61791, "id" }, // XML
		{ 61811, "166" }, // GostR3410-2001-CryptoPro-A b
		{ 61856, "MIPS" }, // processor architecture
		{ 61905, "01FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFE9AE2ED07577265DFF7F94451E061E163C61" }, // sect283k1 n
		{ 61929, "ARM divide instruction" }, // processor feature
		{ 61931, "8339974405052394545182050831208418467416593168991528764301197759396768590216" }, // k-seed 112/192/256 (decimal)
		{ 61946, "MIPS R4000" }, // processor type
		{ 61960, "GostR3410-2001-CryptoPro-A" }, // curve name
		{ 61981, "Culture=" }, // assembly-name key
		{ 62062, "5EEEFCA380D02919DC2C6558BB6D8A5D" }, // secp128r2 b
		{ 62074, "PowerPC 604" }, // processor type
		{ 62107, "publickeytoken" }, // assembly-name key
		{ 62127, "SSE3" }, // processor feature
		{ 62129, "MSIL" }, // processor architecture
		{ 62143, "value" }, // parameter name
		{ 62162, "sect233k1" }, // curve name
		{ 62172, "version" }, // XML; assembly-name key
		{ 62239, ", " }, // assembly-name separator
		{ 62304, "Motorola 821" }, // processor type
		{ 62362, "data" }, // parameter name
		{ 62380, "5A53B2735BB8C6E61C6A6C7083DD79B942C4B21ED268A86B437D8D831C0C2A3FC7FC51C24C1E85C50F27A0B4798437B11F943697E5BF7B94D0D50C60A2FE73899243" }, // k-seed 521 (hex)
		{ 62411, "NativeOrientation" }, // display property
		{ 62420, "ARM 820" }, // processor type
		{ 62426, "AMD x86-64" }, // processor type
		{ 62457, "0400D9B67D192E0367C803F39E1A7E82CA14A651350AAE617E8F01CE94335607C304AC29E7DEFBD9CA01F596F927224CDECF6C" }, // sect193r2 G
		{ 62463, "secp256r1" }, // curve name
		{ 62573, "runCount" }, // trial attribute
		{ 62579, "secp192r1" }, // curve name
		{ 62592, "{0:X2}" }, // hex byte
		{ 62594, "01000000000000000000000000C7F34A778F443ACC920EBA49" }, // sect193r1 n
		{ 62600, "ARM FMAC instructions" }, // processor feature
		{ 62630, "28792665814854611296992347458380284135028636778229113005756334730996303888124" }, // GostR3410-2001-CryptoPro-B Gy
		{ 62644, "3DNow!" }, // processor feature
		{ 62646, "sect571k1" }, // curve name
		{ 62662, "The signature provider '{0}' is not supported." }, // message
		{ 62672, "Features" }, // XML
		{ 62675, "sect193r1" }, // curve name
		{ 62739, "secp192k1" }, // curve name
		{ 62840, "2000000000000000000000000000005A79FEC67CB6E91F1C1DA800E478A5" }, // sect239k1 n
		{ 62848, "Intel IA64" }, // processor type
		{ 62913, "77E2B07370EB0F832A6DD5B62DFC88CD06BB84BE" }, // sect283r1 seed
		{ 62915, "PowerPC 603" }, // processor type
		{ 62918, "PowerPC 601" }, // processor type
		{ 62927, "Fast fail" }, // processor feature
		{ 63034, "GostR3410-2001-CryptoPro-C" }, // curve name
		{ 63044, "The assembly name is empty." }, // message
		{ 63053, "A part of the assembly name is not of the form key=value." }, // message
		{ 63054, "Alpha" }, // processor architecture
		{ 63088, "sect409k1" }, // curve name
		{ 63109, "a" }, // parameter name
		{ 63126, "Alpha 21064" }, // processor type
		{ 63146, "key" }, // parameter name
		{ 63235, "ARM" }, // processor architecture
		{ 63238, "ECDSA" }, // signature provider name
		{ 63253, "Compare 64 exchange 128" }, // processor feature
		{ 63264, "66647EDE6C332C7F8C0923BB58213B333B20E9CE4281FE115F7D8F90AD" }, // sect233r1 b
		{ 63267, "sect283r1" }, // curve name
		{ 63341, "Floating point emulated" }, // processor feature
		{ 63343, "secp160r1" }, // curve name
		{ 63361, "3FFFFFFF7FFFFFFFBE0024720613B5A3" }, // secp128r2 n
		{ 63404, "103FAEC74D696E676875615175777FC5B191EF30" }, // sect193r1 seed
		{ 63412, "sect113r2" }, // curve name
		{ 63456, "0163F35A5137C2CE3EA6ED8667190B0BC43ECD69977702709B" }, // sect193r2 a
		{ 63472, "expireDays" }, // trial attribute
		{ 63479, "DB7C2ABF62E35E668076BEAD2088" }, // secp112r1 a
		{ 63480, "The seed bytes cannot be read." }, // message
		{ 63511, "copyright" }, // XML
		{ 63630, "IA64" }, // processor architecture
		{ 63631, "AMD64" }, // processor architecture
		{ 63671, "E87579C11079F43DD824993C2CEE5ED3" }, // secp128r1 b
		{ 63711, "Hitachi SH4" }, // processor type
		{ 63728, "RawDpiY" }, // display property
		{ 63734, "SHx SH3" }, // processor type
	};

	public static string Get(string hint, int id)
	{
		return strings[id];
	}

	public static string GetString(string hint, int id)
	{
		return strings[id];
	}

	public static string Decode(string hint, int id)
	{
		return strings[id];
	}

	public static string Lookup(string hint, int id)
	{
		return strings[id];
	}
}
