/*
 * Keeps a small per-user record of two check times and a counter in isolated storage, encrypted
 * with DES using a key and IV derived from the file name. The constructor finds the file named
 * after a GUID computed from the given name and reads it if present. It then runs UpdateCheckInfo
 * and writes the record back with Save. A record that fails to decrypt or parse sets CheckOnline
 * and skips the save, while an IOException propagates.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Security.Cryptography;
using System.Text;

internal sealed class EncryptedTrialState {
	private StateRecord state;
	private bool checkOnline;
	private bool isExpired;
	public bool CheckOnline {
		get { return checkOnline; }
	}
	public bool IsExpired {
		get { return isExpired; }
	}
	public DateTime LastCheck {
		get { return state.LastCheck; }
	}
	public DateTime LastOnlineCheck {
		get { return state.LastOnlineCheck; }
	}
	public int LaunchCount {
		// Exposes the Version counter, which UpdateCheckInfo raises once on each load that reaches
		// it.
		get { return state.Version; }
	}
	public EncryptedTrialState(string name) {
		state = new StateRecord();
		Load(name);
	}
	private void Load(string name) {
		string fileName = string.Format("SharedPrefs_{0}", StringGuidFactory.ComputeGuidFromString(name));
		using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForAssembly()) {
			// Existence is tested by listing the file names that match the decoded pattern and
			// looking for an exact match.
			bool exists = new List<string>(store.GetFileNames(StringDecoder.Decode("", 60573))).Contains(fileName);
			if (exists) {
				try {
					state = ReadState(fileName, store);
				} catch (IOException) {
					throw;
				} catch (Exception) {
					checkOnline = true;
					return;
				}
			}
			UpdateCheckInfo();
			Save(fileName, store);
		}
	}
	private void UpdateCheckInfo() {
		state.Version++;
		DateTime now;
		// Expiry is flagged when the stored LastCheck is later than LastOnlineCheck, or when
		// either stored time lies in the future. In those cases LastOnlineCheck keeps its old
		// value, but the raised Version is still saved.
		if (state.LastCheck.Ticks > state.LastOnlineCheck.Ticks) {
			isExpired = true;
			return;
		}
		now = DateTime.Now;
		if (state.LastCheck > now || state.LastOnlineCheck > now) {
			isExpired = true;
			return;
		}
		state.LastOnlineCheck = now;
	}
	private DESCryptoServiceProvider CreateCryptoProvider(string fileName) {
		DESCryptoServiceProvider provider = new DESCryptoServiceProvider();
		byte[] bytes = Encoding.ASCII.GetBytes(fileName);
		// DES's smallest legal key size is 64 bits, so the name bytes are cut or zero-padded to 8
		// and set as the IV. Each byte is then rewritten as 2*b minus 5 times the current first
		// byte, modulo 256. For example, 'S' (83) becomes 7, because -249 wraps to 7, and a later
		// 'h' (104) then becomes 208 - 35 = 173.
		int size = provider.LegalKeySizes[0].MinSize / 8;
		Array.Resize<byte>(ref bytes, size);
		provider.IV = bytes;
		for (int i = 0; i < bytes.Length; i++) {
			bytes[i] = (byte)(2 * bytes[i] - 5 * bytes[0]);
		}
		provider.Key = bytes;
		return provider;
	}
	private void Save(string fileName, IsolatedStorageFile store) {
		DESCryptoServiceProvider provider = CreateCryptoProvider(fileName);
		using (IsolatedStorageFileStream stream = new IsolatedStorageFileStream(fileName, FileMode.Create, FileAccess.ReadWrite, store)) {
			using (CryptoStream cryptoStream = new CryptoStream(stream, provider.CreateEncryptor(), CryptoStreamMode.Write)) {
				// The layout is two Int64 binary dates followed by one Int32, and ReadState must
				// read them back in exactly this order.
				BinaryWriter writer = new BinaryWriter(cryptoStream);
				writer.Write(state.LastCheck.ToBinary());
				writer.Write(state.LastOnlineCheck.ToBinary());
				writer.Write(state.Version);
			}
		}
	}
	private StateRecord ReadState(string fileName, IsolatedStorageFile store) {
		StateRecord record = new StateRecord();
		DESCryptoServiceProvider provider = CreateCryptoProvider(fileName);
		using (IsolatedStorageFileStream stream = new IsolatedStorageFileStream(fileName, FileMode.Open, FileAccess.Read, store)) {
			using (CryptoStream cryptoStream = new CryptoStream(stream, provider.CreateDecryptor(), CryptoStreamMode.Read)) {
				BinaryReader reader = new BinaryReader(cryptoStream);
				record.LastCheck = DateTime.FromBinary(reader.ReadInt64());
				record.LastOnlineCheck = DateTime.FromBinary(reader.ReadInt64());
				record.Version = reader.ReadInt32();
			}
		}
		return record;
	}
	private sealed class StateRecord {
		public DateTime LastCheck;
		public DateTime LastOnlineCheck;
		public int Version;
		public StateRecord() {
			// A fresh record starts with both times equal, so a first run passes both expiry
			// checks.
			LastCheck = LastOnlineCheck = DateTime.Now;
		}
	}
}
