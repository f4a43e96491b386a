  /*
   * Exposes the current app's local data folder, wrapped in a new AppFolder on every read.
   */
  using Windows.Storage;

internal sealed class AppStorageProvider
{
    private ApplicationData _app;
    public AppStorageProvider()
    {
        _app = ApplicationData.Current;
    }

    public AppFolder LocalFolder
    {
        get { return new AppFolder(_app.LocalFolder); }
    }
}
