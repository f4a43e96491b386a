// Stand-in for Windows.Storage (WinRT): ApplicationData's local and roaming folders, StorageFolder and StorageFile,
// backed by real directories and files of this machine (under the user's local application data folder).
using System;
using System.IO;
using Windows.Foundation;
using Windows.Storage.Streams;

namespace Windows.Storage
{
    public enum CreationCollisionOption
    {
        OpenIfExists = 3,
    }

    public enum FileAccessMode
    {
        Read = 0,
        ReadWrite = 1,
    }

    public interface IStorageFolder
    {
        string Path { get; }
        IAsyncOperation<StorageFile> CreateFileAsync(string desiredName, CreationCollisionOption options);
        IAsyncOperation<StorageFile> GetFileAsync(string name);
    }

    public interface IStorageFile
    {
        IAsyncOperation<IRandomAccessStream> OpenAsync(FileAccessMode accessMode);
    }

    public sealed partial class ApplicationData
    {
        private static readonly ApplicationData current = new ApplicationData();

        private ApplicationData()
        {
            // The app's data lives in a folder of its own: the entry assembly's name, or a setting that points elsewhere.
            string root = Environment.GetEnvironmentVariable("WINRT_APPDATA");
            if (string.IsNullOrEmpty(root))
            {
                string app = global::System.Reflection.Assembly.GetEntryAssembly()?.GetName().Name ?? "App";
                root = global::System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Packages", app);
            }
            LocalFolder = new StorageFolder(global::System.IO.Path.Combine(root, "LocalState"));
            RoamingFolder = new StorageFolder(global::System.IO.Path.Combine(root, "RoamingState"));
            Directory.CreateDirectory(LocalFolder.Path);
            Directory.CreateDirectory(RoamingFolder.Path);
        }

        public static ApplicationData Current { get { return current; } }

        public StorageFolder LocalFolder { get; }

        public StorageFolder RoamingFolder { get; }
    }

    public sealed partial class StorageFolder : IStorageFolder
    {
        internal StorageFolder(string path)
        {
            Path = global::System.IO.Path.GetFullPath(path);
        }

        public string Path { get; }

        public static IAsyncOperation<StorageFolder> GetFolderFromPathAsync(string path)
        {
            return TaskAsyncOperation<StorageFolder>.Run(() =>
            {
                if (!Directory.Exists(path))
                    throw new FileNotFoundException("The folder does not exist.", path);
                return new StorageFolder(path);
            });
        }

        public IAsyncOperation<StorageFile> CreateFileAsync(string desiredName, CreationCollisionOption options)
        {
            return TaskAsyncOperation<StorageFile>.Run(() =>
            {
                // OpenIfExists: an existing file is opened as it is, else an empty one is made.
                string path = global::System.IO.Path.Combine(Path, desiredName);
                if (!File.Exists(path))
                    File.Create(path).Dispose();
                return new StorageFile(path);
            });
        }

        public IAsyncOperation<StorageFile> GetFileAsync(string name)
        {
            return TaskAsyncOperation<StorageFile>.Run(() =>
            {
                string path = global::System.IO.Path.Combine(Path, name);
                if (!File.Exists(path))
                    throw new FileNotFoundException("The file does not exist.", path);
                return new StorageFile(path);
            });
        }
    }

    public sealed partial class StorageFile : IStorageFile
    {
        internal StorageFile(string path)
        {
            Path = path;
        }

        public string Path { get; }

        public IAsyncOperation<IRandomAccessStream> OpenAsync(FileAccessMode accessMode)
        {
            return TaskAsyncOperation<IRandomAccessStream>.Run(() =>
            {
                FileStream fs = accessMode == FileAccessMode.Read
                    ? new FileStream(Path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)
                    : new FileStream(Path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read);
                return new FileRandomAccessStream(fs);
            });
        }
    }
}
