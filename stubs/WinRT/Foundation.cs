// Stand-in for Windows.Foundation.IAsyncOperation<T> (WinRT) and the System.WindowsRuntimeSystemExtensions.AsTask bridge:
// an asynchronous operation backed by a .NET Task.
using System.Threading;
using System.Threading.Tasks;

namespace Windows.Foundation
{
    public interface IAsyncOperation<TResult>
    {
        Task<TResult> Task { get; }
    }

    internal sealed class TaskAsyncOperation<TResult> : IAsyncOperation<TResult>
    {
        public TaskAsyncOperation(Task<TResult> task) { Task = task; }

        public Task<TResult> Task { get; }

        public static IAsyncOperation<TResult> Run(global::System.Func<TResult> work)
        {
            return new TaskAsyncOperation<TResult>(global::System.Threading.Tasks.Task.Run(work));
        }
    }
}

namespace System
{
    public static class WindowsRuntimeSystemExtensions
    {
        public static Task<TResult> AsTask<TResult>(this global::Windows.Foundation.IAsyncOperation<TResult> source, CancellationToken cancellationToken)
        {
            return source.Task.WaitAsync(cancellationToken);
        }
    }
}
