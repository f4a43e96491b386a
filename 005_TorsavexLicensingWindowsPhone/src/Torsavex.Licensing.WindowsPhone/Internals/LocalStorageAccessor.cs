using Windows.Storage;

/// <summary>
/// Klasse zum Zugriff auf den lokalen Speicher.
/// </summary>
internal sealed class LocalStorageAccessor
{
    /// <summary>
    /// ApplicationData Instanz
    /// </summary>
    private ApplicationData applicationData;

    public LocalStorageAccessor()
    {
        this.applicationData = ApplicationData.Current;
    }

    /// <summary>
    /// Ruft das LocalFolder Objekt ab.
    /// </summary>
    public StorageFolderWrapper LocalFolder
    {
        get { return new StorageFolderWrapper(this.applicationData.LocalFolder); }
    }
}
