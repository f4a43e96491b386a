/*
 * Turns one of three key sources into an RSACryptoServiceProvider: a named machine key container,
 * a CSP key blob file, or a password-protected PFX file imported through crypt32 P/Invoke. The PFX
 * path keeps the first certificate that carries key provider data, plus its provider and container
 * names. Dispose later uses those names on the same instance to delete the key container that the
 * import produced.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security;


internal sealed class PfxKeyLoader : IDisposable
{
	private X509Certificate2 certificate;
	private string containerName;
	private string providerName;
	private uint providerType;
	private uint keySpec;
	/// <summary>
	/// This is set only on the PFX path, so Dispose deletes nothing for keys opened from a named
	/// container or a blob file; the finalizer passes false and deletes nothing either.
	/// </summary>
	private RSACryptoServiceProvider privateKey;
	private static uint publicExponent = 65537u;
	
	~PfxKeyLoader()
	{
		this.Dispose (false);
	}

	public void Dispose ()
	{
		GC.SuppressFinalize (this);
		this.Dispose (true);
	}

	private void Dispose (bool disposing)
	{
		if (disposing) {
			if (this.privateKey != null) {
				RsaKeyLoader.DeleteKeyContainer (this.ContainerName, this.ProviderName, (int)this.ProviderType);
			}
		}
	}

	public string ContainerName {
		get {
			return this.containerName;
		}
	}

	public string ProviderName {
		get {
			return this.providerName;
		}
	}

	public uint ProviderType {
		get {
			return this.providerType;
		}
	}

	public X509Certificate2 Certificate {
		get {
			return this.certificate;
		}
	}

	/// <summary>
	/// A non-empty container name wins over any path. Otherwise a path is required, and the
	/// extension check ignores case: "key.PFX" takes the PFX branch and needs a password, while
	/// "key.bin" is read as a key blob.
	/// </summary>
	public RSACryptoServiceProvider GetPrivateKey (string keyPath, string keyContainerName, SecureString keyPassword)
	{
		if (!string.IsNullOrEmpty (keyContainerName)) {
			return RsaKeyLoader.OpenKeyContainer (keyContainerName);
		}

		if (string.IsNullOrEmpty (keyPath)) {
			throw new ArgumentException ("Key file path is required.");
		}

		if (!Path.GetExtension (keyPath).Equals (".pfx", StringComparison.OrdinalIgnoreCase)) {
			return RsaKeyLoader.LoadRsaFromFile (keyPath);
		}

		if (keyPassword == null) {
			throw new ArgumentException ("Key container password is required.");
		}

		this.ImportCertificateToCSP (keyPath, keyPassword);

		this.privateKey = (RSACryptoServiceProvider)this.Certificate.PrivateKey;

		return this.privateKey;
	}

	private void ImportCertificateToCSP (string certPath, SecureString password)
	{
		DataBlob blob = new DataBlob ();
		byte[] certData = RsaKeyLoader.ReadFileBytes (certPath);
		blob.Size = certData.Length;
		blob.Data = Marshal.AllocHGlobal (certData.Length);
		Marshal.Copy (certData, 0, blob.Data, certData.Length);
		bool flag = PFXIsPFXBlob (ref blob);

		if (!flag) {
			throw new InvalidOperationException (string.Format ("An error occurred while loading the license key file \"{0}\". Make sure you select the correct file.", certPath));
		}

		// The password exists in unmanaged memory as UTF-16 only until the import returns, because
		// the finally block zeroes and frees it on success and on failure.
		IntPtr passwordPointer = Marshal.SecureStringToCoTaskMemUnicode (password);

		IntPtr certStore = IntPtr.Zero;

		try {
			certStore = PFXImportCertStore (ref blob, passwordPointer, 0x1001);

			if (certStore == IntPtr.Zero) {
				throw new Win32Exception (Marshal.GetLastWin32Error ());
			}
		} finally {
			Marshal.FreeHGlobal (blob.Data);

			Marshal.ZeroFreeCoTaskMemUnicode (passwordPointer);
		}

		IntPtr enumerator = IntPtr.Zero;
		try {
			// Passing the previous context back to CertEnumCertificatesInStore releases it, so
			// only the context held when the loop stops must be freed in the finally block.
			while ((enumerator = CertEnumCertificatesInStore (certStore, enumerator)) != IntPtr.Zero) {
				// Property 2 is queried twice: first with a null buffer to get its size, then into
				// a buffer of that size, which is read as KeyProviderInfo. Certificates without
				// the property are skipped.
				uint containerNameSz = 0;
				// Get container name.
				if (CertGetCertificateContextProperty (enumerator, 2, IntPtr.Zero, ref containerNameSz)) {
					IntPtr containerName = Marshal.AllocHGlobal ((int)containerNameSz);
					try {
						// Get container name
						if (CertGetCertificateContextProperty (enumerator, 2, containerName, ref containerNameSz)) {
							KeyProviderInfo provInfo = (KeyProviderInfo)
								Marshal.PtrToStructure (containerName, typeof (KeyProviderInfo));

							this.providerName = provInfo.ProviderName;
							this.containerName = provInfo.ContainerName;
							this.providerType = provInfo.ProviderType;
							this.keySpec = provInfo.KeySpec;

							// The return still runs both finally blocks, which free the context
							// and close the store. If no certificate qualifies, the fields stay
							// unset.
							this.certificate = new X509Certificate2(enumerator);

							return;
						}
					} finally {
						Marshal.FreeHGlobal (containerName);
					}
				}
			}
		} finally {
			if (enumerator != IntPtr.Zero) {
				CertFreeCertificateContext (enumerator);
			}
			if (certStore != IntPtr.Zero) {
				CertCloseStore (certStore, 0);
			}
		}
	}

	[DllImport ("crypt32.dll", SetLastError = true)]
	public static extern bool CertCloseStore (IntPtr hCertStore, uint dwFlags);

	[DllImport ("crypt32.dll", SetLastError = true)]
	public static extern bool CertFreeCertificateContext (IntPtr pCertContext);

	[DllImport ("crypt32.dll", SetLastError = true)]
	public static extern IntPtr CertEnumCertificatesInStore (IntPtr hCertStore, IntPtr pPrevCertContext);

	[DllImport ("crypt32.dll", SetLastError = true)]
	public static extern bool CertGetCertificateContextProperty (IntPtr pCertContext, uint dwPropId, IntPtr pvData, ref uint pcbData);

	[DllImport ("crypt32.dll", SetLastError = true)]
	public static extern IntPtr PFXImportCertStore (ref DataBlob pPfx, IntPtr szPassword, uint dwFlags);

	[DllImport ("crypt32.dll", SetLastError = true)]
	public static extern bool PFXIsPFXBlob (ref DataBlob pPfx);

	/// <summary>
	/// Field order and string marshalling must match the native layout that PtrToStructure reads.
	/// </summary>
	public struct KeyProviderInfo {
		[MarshalAs(UnmanagedType.LPWStr)]
		public string ContainerName;
		[MarshalAs(UnmanagedType.LPWStr)]
		public string ProviderName;
		public uint ProviderType;
		public uint Flags;
		public uint ParamCount;
		public IntPtr Params;
		public uint KeySpec;
	}

	public struct DataBlob {
		public int Size;
		public IntPtr Data;
	}
}
