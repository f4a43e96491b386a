using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Windows.Storage;

/// <summary>
/// Opens and creates the files of a storage folder.
/// </summary>
internal sealed class StorageFolderWrapper
{
    private readonly StorageFolder folder;

    public StorageFolderWrapper(StorageFolder folder)
    {
        this.folder = folder;
    }

    /// <summary>
    /// Opens a file of the folder; the task fails with a <see cref="FileNotFoundException"/> if there is none.
    /// </summary>
    public async Task<StorageFileWrapper> OpenFileAsync(string name, CancellationToken token)
    {
        var file = await this.folder.GetFileAsync(name).AsTask(token).ConfigureAwait(false);

        return new StorageFileWrapper(file);
    }

    /// <summary>
    /// Creates a file in the folder, or opens it, as the option says.
    /// </summary>
    public async Task<StorageFileWrapper> OpenFileAsync(string name, CreationCollisionOption option, CancellationToken token)
    {
        var file = await this.folder.CreateFileAsync(name, option).AsTask(token).ConfigureAwait(false);

        return new StorageFileWrapper(file);
    }
}
