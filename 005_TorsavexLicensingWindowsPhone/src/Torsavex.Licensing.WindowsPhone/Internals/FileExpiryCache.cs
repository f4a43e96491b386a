/*
 * Keeps a small binary record of two timestamps and a counter in the app's local folder, loaded
 * and updated once in the constructor. Load opens the file, creating it when missing, and reads
 * the old record only if it existed. Touch then increments the counter and checks the times, and
 * Save writes the record back. Touch sets Backdated when Written is after Expires, or either is
 * after the current clock; otherwise it moves Expires to now. Any exception while reading,
 * touching or saving sets Failed.
 */
using System;
using System.IO;
using System.Threading;

using Windows.Storage;

internal sealed class FileExpiryCache
{
    /// <summary>
    /// Starts with both timestamps at construction time and Count zero; Read replaces it when the
    /// file existed.
    /// </summary>
    private CacheData data;
    private bool failed;
    private bool backdated;

    public FileExpiryCache(string name)
    {
        this.data = new CacheData();
        this.Load(name);
    }

    public bool Failed
    {
        get { return this.failed; }
    }

    public bool Backdated
    {
        get { return this.backdated; }
    }

    public DateTime WrittenAt
    {
        get { return this.data.Written; }
    }

    public DateTime ExpiresAt
    {
        get { return this.data.Expires; }
    }

    public int Count
    {
        get { return this.data.Count; }
    }

    private void Load(string name)
    {
        var path = string.Format(StringTable.GetString("", 61210), Arguments.Prepare(name));

        var accessor = new LocalStorageAccessor();

        var folder = accessor.LocalFolder;

        StorageFileWrapper file = null;
        var notFound = false;

        try
        {
            // Without a creation option a missing file raises FileNotFoundException, which Result
            // may wrap in an AggregateException.
            file = folder.OpenFileAsync(path, default(CancellationToken)).Result;
        }
        catch (AggregateException ch)
        {
            foreach (var inner in ch.Flatten().InnerExceptions)
            {
                if (inner is System.IO.FileNotFoundException)
                {
                    notFound = true;
                    continue;
                }

                // Any other inner exception rethrows the whole AggregateException out of the
                // constructor, since only the try below sets Failed.
                throw;
            }
        }
        catch (System.IO.FileNotFoundException)
        {
            notFound = true;
        }

        if (notFound)
        {
            file = folder.OpenFileAsync(path, CreationCollisionOption.OpenIfExists, default(CancellationToken)).Result;
        }

        try
        {
            // A newly created file is empty, so the default record is touched and saved without
            // reading.
            if (!notFound)
            {
                this.Read(file);
            }

            this.Touch();
            this.Save(file);
        }
        catch (Exception)
        {
            this.failed = true;
        }
    }

    private void Touch()
    {
        this.data.Count++;

        if (this.data.Written.Ticks > this.data.Expires.Ticks)
        {
            this.backdated = true;
            return;
        }

        // Example: stored Expires 10:00 and clock 09:00 sets Backdated and leaves Expires
        // unchanged, but the incremented Count is still saved.
        var now = DateTime.Now;

        // potential backdating?
        if (this.data.Written > now || this.data.Expires > now)
        {
            this.backdated = true;
            return;
        }

        this.data.Expires = now;
    }

    private void Save(StorageFileWrapper a)
    {
        using (
            var o = a.OpenStreamAsync(FileAccessMode.ReadWrite).Result)
        {
            using (
                var bw = new BinaryWriter(o))
            {
                bw.Write(this.data.Written.Ticks);
                bw.Write(this.data.Expires.Ticks);
                bw.Write(this.data.Count);
            }
        }
    }

    private void Read(StorageFileWrapper a)
    {
        using (
            var o = a.OpenStreamAsync(FileAccessMode.Read).Result)
        {
            using (
                var gr = new BinaryReader(o))
            {
                // Same order and widths as Save: two Int64 tick counts, then an Int32.
                this.data.Written = new DateTime(gr.ReadInt64());
                this.data.Expires = new DateTime(gr.ReadInt64());
                this.data.Count = gr.ReadInt32();
            }
        }
    }

    private sealed class CacheData
    {
        public DateTime Written { get; set; }
        public DateTime Expires { get; set; }
        public int Count { get; set; }

        public CacheData()
        {
            this.Written = this.Expires = DateTime.Now;
        }
    }
}
