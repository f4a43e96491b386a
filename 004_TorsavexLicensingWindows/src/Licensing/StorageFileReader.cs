  /*
   * Opens a WinRT storage file in a given access mode and hands it back as a .NET Stream.
   */
  using System;
  using System.IO;
  using System.Threading;
  using System.Threading.Tasks;

  using Windows.Storage;

internal sealed class StorageFileReader
{
    private readonly IStorageFile _file;

    public StorageFileReader(IStorageFile file)
    {
        _file = file;
    }

    public async Task<Stream> OpenStreamAsync(FileAccessMode accessMode, CancellationToken cancellationToken = new CancellationToken())
    {
        // AsTask ties the token to the open operation, and ConfigureAwait(false) skips resuming on
        // the caller's context.
        var stream = await _file.OpenAsync(accessMode).AsTask(cancellationToken).ConfigureAwait(false);

        return stream.AsStream();
    }
}
