/*
 * Stand-in for the Windows Runtime's asynchronous operation (Windows.Foundation) and the extensions
 * that let a caller await one, as on Windows. Here an operation is backed by a task.
 */
using global::System.Runtime.CompilerServices;
using global::System.Threading.Tasks;
using global::Windows.Foundation;

namespace Windows.Foundation
{
    public interface IAsyncOperation<TResult>
    {
        TResult GetResults();
    }

    internal sealed class TaskOperation<TResult>(Task<TResult> task) : IAsyncOperation<TResult>
    {
        public Task<TResult> Task => task;

        public TResult GetResults() => task.Result;
    }
}

namespace System
{
    public static class WindowsRuntimeSystemExtensions
    {
        public static Task<TResult> AsTask<TResult>(this IAsyncOperation<TResult> operation) => ((TaskOperation<TResult>)operation).Task;

        public static TaskAwaiter<TResult> GetAwaiter<TResult>(this IAsyncOperation<TResult> operation) => operation.AsTask().GetAwaiter();
    }
}
