/*
 * Keeps a trial record for each name in the user's isolated storage. The record holds the first
 * run time, the last run time and a launch count, and it is DES-encrypted with a key built from
 * the file name. The constructor loads the file if it exists, updates the times and writes the
 * file back. A file that cannot be read marks the store corrupted and is left unsaved. A static
 * set shared by all instances makes sure each name counts only one launch per run.
 */
using System;
using System.IO.IsolatedStorage;
using System.Security.Cryptography;
using System.Text;
using System.IO;
using System.Collections.Generic;
namespace Torsavex.Licensing{
internal  sealed class TrialStore{
/// <summary>
/// Starts as a fresh record stamped with the current time, and is replaced only by a successful
/// read.
/// </summary>
private  TrialStore.TrialRecord record;
private  bool isCorrupted;
private  bool isClockTampered;
// One launch is counted per store and per run of the program.
private static readonly HashSet<string> launchedStores=new HashSet<string>();
private  bool isNewLaunch;
public  bool IsCorrupted{
get{
return isCorrupted;
}
}
public  bool IsClockTampered{
get{
return isClockTampered;
}
}
public  DateTime FirstRunTime{
get{
return record
.FirstRunTime;
}
}
public  DateTime LastRunTime{
get{
return record
.LastRunTime;
}
}
public  int LaunchCount{
get{
return record
.LaunchCount;
}
}
public  TrialStore(string name)
{
record=
new TrialStore.TrialRecord();
Load(name);
}
private  void Load(string name)
{
string formattedName=string.Format(
LiteralDecoder.DecodeLiteral(
"",59095),
PathKeys.FromName(
name));
string fileName=formattedName;
lock(launchedStores)
{
// Add returns false when this file name was already seen in the current run, so a second store for
// the same name adds no launch.
isNewLaunch=launchedStores.Add(fileName);
}
using(IsolatedStorageFile store=IsolatedStorageFile.GetUserStoreForAssembly())
{
// Check if the file exists.
if((new List<string>(
store.GetFileNames(LiteralDecoder.
DecodeLiteral("",60175)))).Contains(fileName))
{
// I/O errors reach the caller, while any other read or decrypt failure counts as corruption and
// skips the update and save.
try
{
record=
ReadRecord(fileName,store);
}catch(IOException)
{
throw;
}catch(Exception)
{
isCorrupted=true;
return;
}
}
// Runs for both a new file and a file that was read; a tampered clock still saves, keeping the old
// LastRunTime.
UpdateRunTimes();
Save(fileName,store);
}
}
private  void UpdateRunTimes()
{
// The count rises before the clock checks, so a run with a tampered clock is still counted.
if(isNewLaunch)
record.LaunchCount++;
// Detect a clock set back since an earlier run.
if(record
.FirstRunTime.Ticks>
record.LastRunTime
.Ticks)
{
isClockTampered=true;
return;
}
DateTime now=DateTime.Now;
if(record.FirstRunTime>
now||record
.LastRunTime>now)
{
isClockTampered=true;
return;
}
record.LastRunTime=
now;
}
private  DESCryptoServiceProvider CreateCryptoProvider(string seed)
{
byte[]keyBytes=null;
int keyLength;
DESCryptoServiceProvider provider=new DESCryptoServiceProvider();
keyBytes=Encoding.ASCII.GetBytes(seed);
// DES reports a 64-bit minimum, giving 8 bytes; a shorter seed is padded with zeros and a longer
// one is cut.
keyLength=provider.LegalKeySizes[0].MinSize/8;
Array.Resize(ref keyBytes,keyLength);
provider.IV=keyBytes;
int index=0;
while(index<keyBytes.Length)
{
// Index 0 is rewritten first, so later bytes use its new value: a first byte of 65 becomes
// (byte)(-195), which is 61, and then each later byte b becomes 2b-305 mod 256.
keyBytes[index]=(byte)(2*keyBytes[index]-5*keyBytes[0]);
index++;
}
provider.Key=keyBytes;
return provider;
}
private  void Save(string fileName,
IsolatedStorageFile store)
{
DESCryptoServiceProvider provider=CreateCryptoProvider(fileName);
using(IsolatedStorageFileStream fileStream=
new IsolatedStorageFileStream(fileName,
FileMode.Create,FileAccess.ReadWrite,store))
{
using(CryptoStream cryptoStream=new CryptoStream(fileStream,provider.CreateEncryptor(),
CryptoStreamMode.Write))
{
var writer=new BinaryWriter(cryptoStream);
// The field order must match ReadRecord: two Int64 values from ToBinary, then the Int32 count.
writer.Write(record
.FirstRunTime.ToBinary());
writer.Write(record
.LastRunTime.ToBinary());
writer.Write(record
.LaunchCount);
}
}
}
private  TrialStore.TrialRecord
ReadRecord(string fileName,
IsolatedStorageFile store)
{
var result=new TrialStore.TrialRecord();
DESCryptoServiceProvider provider=CreateCryptoProvider(fileName);
using(IsolatedStorageFileStream fileStream=new IsolatedStorageFileStream(
fileName,FileMode.Open,FileAccess.Read,
store))
{
using(CryptoStream cryptoStream=new CryptoStream(fileStream,provider.CreateDecryptor(),
CryptoStreamMode.Read))
{
var reader=new BinaryReader(cryptoStream);
result.FirstRunTime=
DateTime.FromBinary(reader.ReadInt64());
result.LastRunTime=
DateTime.FromBinary(reader.ReadInt64());
result.LaunchCount=reader.ReadInt32();
}
}
return result;
}
private sealed class TrialRecord{
public DateTime FirstRunTime;
public DateTime LastRunTime;
public int LaunchCount;
public  TrialRecord
()
{
FirstRunTime=LastRunTime=
DateTime.Now;
}
}
}
}
