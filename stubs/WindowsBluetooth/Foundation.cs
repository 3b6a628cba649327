// Stand-in for Windows.Foundation (WinRT async operations and typed events) as the BLE library uses it; operations complete at once.
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Windows.Foundation
{
    public enum AsyncStatus { Started = 0, Completed = 1, Canceled = 2, Error = 3 }

    public delegate void AsyncOperationCompletedHandler<TResult>(IAsyncOperation<TResult> asyncInfo, AsyncStatus asyncStatus);

    public delegate void TypedEventHandler<TSender, TResult>(TSender sender, TResult args);

    public interface IAsyncOperation<TResult>
    {
        /// <summary>Setting a handler on a finished operation calls it at once, as WinRT does.</summary>
        AsyncOperationCompletedHandler<TResult> Completed { get; set; }
        TResult GetResults();
    }

    internal sealed class DoneOperation<TResult> : IAsyncOperation<TResult>
    {
        private readonly TResult result;
        private AsyncOperationCompletedHandler<TResult> completed;

        internal DoneOperation(TResult result) { this.result = result; }

        public AsyncOperationCompletedHandler<TResult> Completed
        {
            get { return completed; }
            set { completed = value; value?.Invoke(this, AsyncStatus.Completed); }
        }

        public TResult GetResults() { return result; }
    }
}

namespace System
{
    /// <summary>Makes WinRT operations awaitable.</summary>
    public static class WindowsRuntimeSystemExtensions
    {
        public static TaskAwaiter<TResult> GetAwaiter<TResult>(this global::Windows.Foundation.IAsyncOperation<TResult> source)
        {
            return Task.FromResult(source.GetResults()).GetAwaiter();
        }
    }
}
