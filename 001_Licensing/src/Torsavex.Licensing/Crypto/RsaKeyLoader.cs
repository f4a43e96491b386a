/*
 * Static helpers that build RSACryptoServiceProvider instances from a CSP key blob file or an
 * existing machine-store container, delete a key container, and read whole files. PfxKeyLoader
 * calls all four public methods.
 */
using System;
using System.IO;
using System.Security.Cryptography;

static class RsaKeyLoader
{
	public static RSACryptoServiceProvider LoadRsaFromFile (string containerName)
	{
		if (containerName == null) {
			throw new ArgumentNullException ("containerName");
		}

		byte[] file = ReadFileBytes (containerName);
		// This sets the top bit of the byte at index 5 before the import. A file shorter than six
		// bytes throws IndexOutOfRangeException.
		file [5] |= 0x80;

		return OpenRSAProviderFromBytes (file);
	}

	public static RSACryptoServiceProvider OpenKeyContainer (string containerName)
	{
		if (containerName == null) {
			throw new ArgumentNullException ("containerName");
		}

		CspParameters cspParameters = new CspParameters (1);
		// UseExistingKey makes the constructor throw instead of creating a key when the container
		// is missing.
		cspParameters.Flags = CspProviderFlags.UseMachineKeyStore
			| CspProviderFlags.UseExistingKey;
		cspParameters.KeyContainerName = containerName;
		cspParameters.KeyNumber = (int)KeyNumber.Signature;
		

		return new RSACryptoServiceProvider (cspParameters);
	}

	public static void DeleteKeyContainer (string keyContainerName, string providerName, int providerType)
	{
		CspParameters cspParameters;

		cspParameters = new CspParameters ();
		cspParameters.KeyContainerName = keyContainerName;
		cspParameters.ProviderType = providerType;
		cspParameters.ProviderName = providerName;

		// Turning off persistence and then calling Clear removes the container instead of only
		// releasing it.
		RSACryptoServiceProvider rsa = new RSACryptoServiceProvider (cspParameters) {
			PersistKeyInCsp = false
		};

		rsa.Clear ();
	}

	public static byte[] ReadFileBytes (string filePath)
	{
		FileStream fs = null;
		try {
			fs = new FileStream (filePath, FileMode.Open, FileAccess.Read, FileShare.Read);
			return new BinaryReader (fs).ReadBytes ((int)fs.Length);
		} catch (Exception ex) {
			// Any read failure is rethrown with the path and the original message.
			throw new InvalidOperationException (string.Format ("An error occurred while loading the license key file \"{0}\". Make sure the file exists and is a license key file. ({1})", filePath, ex.Message));
		} finally {
			if (fs != null) {
				fs.Close ();
			}
		}
	}

	static RSACryptoServiceProvider OpenRSAProviderFromBytes (byte[] blob)
	{
		if (blob == null) {
			throw new ArgumentNullException ("blob");
		}

		RSACryptoServiceProvider provider = new RSACryptoServiceProvider ();

		provider.ImportCspBlob (blob);

		return provider;
	}
}
