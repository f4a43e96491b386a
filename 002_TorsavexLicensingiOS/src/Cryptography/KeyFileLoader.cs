using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

/// <summary>
/// Loads an RSA key from a PFX (PKCS#12) file, a PEM file or a CSP key container.
/// </summary>
internal sealed class KeyFileLoader : IDisposable
{
	private X509Certificate2 certificate;

	public object DecodeKey(string keyFile, string container, SecureString password)
	{
		if (!string.IsNullOrEmpty(container))
		{
			// Key containers are a Windows CSP store: the runtime refuses them elsewhere.
			return new RSACryptoServiceProvider(new CspParameters { KeyContainerName = container, Flags = CspProviderFlags.UseExistingKey });
		}

		if (string.IsNullOrEmpty(keyFile))
			throw new ArgumentException("Key file path is required.");

		string secret = ToPlainText(password);
		string extension = Path.GetExtension(keyFile);

		if (extension.Equals(".pfx", StringComparison.OrdinalIgnoreCase) || extension.Equals(".p12", StringComparison.OrdinalIgnoreCase))
		{
			certificate = X509CertificateLoader.LoadPkcs12FromFile(keyFile, secret, X509KeyStorageFlags.Exportable);
			return certificate.GetRSAPrivateKey();
		}

		RSA rsa = RSA.Create();
		if (secret == null)
			rsa.ImportFromPem(File.ReadAllText(keyFile));
		else
			rsa.ImportFromEncryptedPem(File.ReadAllText(keyFile), secret);
		return rsa;
	}

	private static string ToPlainText(SecureString password)
	{
		if (password == null)
			return null;

		IntPtr text = Marshal.SecureStringToGlobalAllocUnicode(password);
		try
		{
			return Marshal.PtrToStringUni(text);
		}
		finally
		{
			Marshal.ZeroFreeGlobalAllocUnicode(text);
		}
	}

	public void Dispose()
	{
		if (certificate != null)
			certificate.Dispose();
	}
}
