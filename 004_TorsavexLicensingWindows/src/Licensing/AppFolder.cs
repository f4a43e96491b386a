/*
 * Creates or opens files in a wrapped Windows storage folder and returns each as a
 * StorageFileReader. Both operations first look the folder up again by its path, so a missing
 * folder raises FileNotFoundException before any file work. Creation turns an already-exists
 * failure into an IOException.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Windows.Storage;

internal sealed class AppFolder
{
    /// <summary>
    /// unchecked is required because this HRESULT has its high bit set and so exceeds int.MaxValue.
    /// </summary>
    private const int ErrorAlreadyExists = unchecked((int)0x800700B7);

    private readonly IStorageFolder folder;
    private readonly bool isAppDataFolder;

    public AppFolder(IStorageFolder parentFolder)
    {
        this.folder = parentFolder;

        this.isAppDataFolder = this.folder.Path == ApplicationData.Current.LocalFolder.Path || this.folder.Path == ApplicationData.Current.RoamingFolder.Path;
    }

    public string FolderPath
    {
        get { return this.folder.Path; }
    }

    public async Task<StorageFileReader> CreateFileAsync(string desiredName, CreationCollisionOption option, CancellationToken token = default(CancellationToken))
    {
        await this.EnsureFolderExistsAsync(token).ConfigureAwait(false);

        StorageFile file;
        try
        {
            file = await this.folder.CreateFileAsync(desiredName, option).AsTask(token).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            // Only this HResult is rewrapped, for example under FailIfExists when the name is
            // taken; other errors rethrow with their original stack.
            if (ex.HResult == ErrorAlreadyExists)
            {
                throw new IOException(ex.Message, ex);
            }

            throw;
        }

        return new StorageFileReader(file);
    }

    public async Task<StorageFileReader> GetFileAsync(string filePath, CancellationToken token = default(CancellationToken))
    {
        await this.EnsureFolderExistsAsync(token).ConfigureAwait(false);

        try
        {
            var file = await this.folder.GetFileAsync(filePath).AsTask(token).ConfigureAwait(false);
            return new StorageFileReader(file);
        }
        catch (FileNotFoundException ex)
        {
            throw new FileNotFoundException(ex.Message, ex);
        }
    }

    private async Task EnsureFolderExistsAsync(CancellationToken token)
    {
        try
        {
            // The returned folder is discarded, so this lookup serves only as a cancellable
            // existence check.
            await StorageFolder.GetFolderFromPathAsync(this.FolderPath).AsTask(token).ConfigureAwait(false);
        }
        catch (FileNotFoundException ex)
        {
            throw new FileNotFoundException(ex.Message, ex);
        }
    }
}
