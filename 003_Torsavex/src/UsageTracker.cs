using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.IO.IsolatedStorage;
using System.IO;

/// <summary>
/// Tracks when and how often the application has been run.
/// </summary>
sealed class UsageTracker
{
    /// <summary>
    /// The information about the usage.
    /// </summary>
    private UsageData _trial;
    /// <summary>
    /// Flag indicated whether the stored usage information could not be read.
    /// </summary>
    private bool _tampered = false;
    /// <summary>
    /// Flag indicated whether the system clock is out of sync with the stored usage information.
    /// </summary>
    private bool _expired = false;

    /// <summary>
    /// Whether the stored usage information could not be read.
    /// </summary>
    public bool IsTampered
    {
        get
        {
            return _tampered;
        }
    }
    /// <summary>
    /// Whether the system clock is out of sync with the stored usage information.
    /// </summary>
    public bool IsExpired
    {
        get
        {
            return _expired;
        }
    }

    /// <summary>
    /// The date the application was first run.
    /// </summary>
    public DateTime InstallTime
    {
        get
        {
            return _trial.InstallTime;
        }
    }
    /// <summary>
    /// The rolling usage date.
    /// </summary>
    public DateTime TrialUsageDate
    {
        get
        {
            return _trial.LastRunTime;
        }
    }
    /// <summary>
    /// The number of times the application has been run.
    /// </summary>
    public int TrialUsageCount
    {
        get
        {
            return _trial.RunCount;
        }
    }

    /// <summary>
    /// Loads, updates and stores the usage information.
    /// </summary>
    /// <param name="licensingNamespace"><see cref="System.String"/> - The namespace associated with the license.</param>
    public UsageTracker(string licensingNamespace)
    {
        _trial = new UsageData();
        Load(licensingNamespace);
    }

    /// <summary>
    /// Loads, updates and stores the usage information.
    /// </summary>
    /// <param name="licensingNamespace"><see cref="System.String"/> - The namespace associated with the license.</param>
    private void Load(string licensingNamespace)
    {
        var fileName = string.Format(StringResources.LookupString(10803), StringHelpers.ToGuid(licensingNamespace));
        using (var store = IsolatedStorageFile.GetUserStoreForApplication())
        {
            var fileExists = new List<string>(store.GetFileNames(StringResources.LookupString(13302))).Contains(fileName);
            if (fileExists)
                try
                {
                    // Any read failure other than IOException marks the data as tampered and
                    // returns before updating or writing, so the file is left as found and
                    // RunCount is not incremented. EndOfStreamException from a short file is an
                    // IOException, so it propagates.
                    _trial = ReadStream(fileName, store);
                }
                catch (IOException) { throw; }
                catch { _tampered = true; return; }
            // With no file, the constructor's defaults apply: both dates are now and the first run
            // stores RunCount 1.
            UpdateTrialInfo();
            WriteStream(fileName, store);
        }
    }
    /// <summary>
    /// Updates the usage information. Flags the usage as expired when the dates are out of sync.
    /// </summary>
    private void UpdateTrialInfo()
    {
        // The count is incremented and saved even when the run is then flagged as expired.
        _trial.RunCount++;

        // LastRunTime is never set below InstallTime here, so this only holds for stored data that
        // was altered.
        if (_trial.InstallTime.Ticks > _trial.LastRunTime.Ticks)
        {
            _expired = true;
            return;
        }

        var now = DateTime.Now;

        // if a stored date is later than now, the system is out of sync
        if ((_trial.InstallTime > now) || (_trial.LastRunTime > now))
        {
            _expired = true;
            return;
        }

        _trial.LastRunTime = now;
    }

    /// <summary>
    /// Writes the <see cref="UsageData"/> information to the stream.
    /// </summary>
    /// <param name="fileName"><see cref="System.String"/> - The name of the file containing the usage information.</param>
    /// <param name="store"><see cref="IsolatedStorageFile"/> - The store the file is kept in.</param>
    private void WriteStream(string fileName, IsolatedStorageFile store)
    {
        // FileMode.Create truncates any old file. The layout is 20 bytes: two 8-byte tick counts
        // then a 4-byte count, and ReadStream must read them in the same order.
        using (var fileStream = new IsolatedStorageFileStream(fileName, FileMode.Create, FileAccess.ReadWrite, store))
        using (var bw = new BinaryWriter(fileStream))
        {
            bw.Write(_trial.InstallTime.Ticks);
            bw.Write(_trial.LastRunTime.Ticks);
            bw.Write(_trial.RunCount);
        }
    }
    /// <summary>
    /// Read the <see cref="UsageData"/> information from the stream.
    /// </summary>
    /// <param name="fileName"><see cref="System.String"/> - The name of the file containing the usage information.</param>
    /// <param name="store"><see cref="IsolatedStorageFile"/> - The store the file is kept in.</param>
    /// <returns><see cref="UsageData"/> - The usage information.</returns>
    private UsageData ReadStream(string fileName, IsolatedStorageFile store)
    {
        var info = new UsageData();
        using (var fileStream = new IsolatedStorageFileStream(fileName, FileMode.Open, FileAccess.Read, store))
        using (var br = new BinaryReader(fileStream))
        {
            // DateKind is not stored, so both values come back as Unspecified. The ticks still
            // compare as written.
            info.InstallTime = new DateTime(br.ReadInt64());
            info.LastRunTime = new DateTime(br.ReadInt64());
            info.RunCount = br.ReadInt32();
        }
        return info;
    }

    /// <summary>
    /// The stored usage information.
    /// </summary>
    private sealed class UsageData
    {
        public DateTime InstallTime;
        public DateTime LastRunTime;
        public int RunCount;

        public UsageData()
        {
            // Both fields share one Now value, so a new record never fails the InstallTime >
            // LastRunTime check.
            InstallTime = LastRunTime = DateTime.Now;
        }
    }
}
