/*
 * Wraps an IStorageFile so callers get a .NET Stream, opening it with the requested access and a
 * cancellable open.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

using Windows.Storage;

internal sealed class StorageFileWrapper
{
    #region Private members

    private readonly IStorageFile file;

    #endregion

    public StorageFileWrapper(IStorageFile file)
    {
        this.file = file;
    }

    /// <summary>
    /// Öffnet den Stream einer Datei.
    /// </summary>
    /// <param name="access">Zugriffsart</param>
    /// <param name="token">Abbruchtoken.</param>
    /// <returns>Der Stream.</returns>
    public async Task<Stream> OpenStreamAsync(FileAccessMode access, CancellationToken token = new CancellationToken())
    {
        // ConfigureAwait(false) resumes off the caller's context, so callers blocking on Result do
        // not wait on it.
        var randomStream = await this.file.OpenAsync(access).AsTask(token).ConfigureAwait(false);

        return randomStream.AsStream();
    }
}
