using System;
using System.ComponentModel;
using System.Threading;

namespace NETCommon
{
    /// <summary>Work run on a background thread; data is the argument it was started with.</summary>
    public delegate void AsyncWork(object data);

    /// <summary>Called when an AsyncOp ended; ex is null on success.</summary>
    public delegate void AsyncOpCompleted(object data, Exception ex);

    /// <summary>
    /// A function run on its own background thread that can be asked to stop: the function polls
    /// CancellationPending. The completion callback runs on the thread (synchronization
    /// context) that created the object, e.g. the UI thread.
    /// </summary>
    public class AsyncFunction
    {
        readonly AsyncWork completed;
        AsyncOperation operation;
        Thread thread;
        volatile bool cancel;

        public AsyncFunction(AsyncWork completed)
        {
            this.completed = completed;
        }

        public bool CancellationPending { get { return cancel; } }

        public void Run(AsyncWork function)
        {
            Run(function, null);
        }

        public void Run(AsyncWork function, object data)
        {
            cancel = false;
            operation = AsyncOperationManager.CreateOperation(data);
            AsyncOperation op = operation;
            thread = new Thread(() =>
            {
                try { function(data); }
                finally
                {
                    if (completed != null)
                        op.PostOperationCompleted(d => completed(d), data);
                    else
                        op.OperationCompleted();
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>Asks the function to stop and waits up to waitSec seconds for it; true when it ended.</summary>
        public bool Cancel(int waitSec)
        {
            cancel = true;
            Thread t = thread;
            if (t == null)
                return true;
            return t.Join(waitSec * 1000);
        }
    }

    /// <summary>
    /// Runs an operation on a background thread at once, then the completion callback (with the
    /// exception, if any) on the creating thread's synchronization context.
    /// </summary>
    public class AsyncOp
    {
        public AsyncOp(AsyncWork operation, AsyncOpCompleted completed)
            : this(operation, completed, null)
        {
        }

        public AsyncOp(AsyncWork operation, AsyncOpCompleted completed, object data)
        {
            AsyncOperation op = AsyncOperationManager.CreateOperation(data);
            Thread t = new Thread(() =>
            {
                Exception error = null;
                try { operation(data); }
                catch (Exception ex) { error = ex; }
                if (completed != null)
                    op.PostOperationCompleted(d => completed(d, error), data);
                else
                    op.OperationCompleted();
            });
            t.IsBackground = true;
            t.Start();
        }
    }

    /// <summary>A delegate run on a thread-pool thread that can be waited for.</summary>
    public class SimpleAsyncTask
    {
        readonly ManualResetEvent done = new ManualResetEvent(false);

        public static SimpleAsyncTask Start(AsyncWork work)
        {
            return Start(work, null);
        }

        public static SimpleAsyncTask Start(AsyncWork work, object data)
        {
            SimpleAsyncTask task = new SimpleAsyncTask();
            ThreadPool.QueueUserWorkItem(d =>
            {
                try { work(d); }
                catch { }
                finally { task.done.Set(); }
            }, data);
            return task;
        }

        /// <summary>Waits up to milliseconds; true when the task has ended.</summary>
        public bool WaitForEnd(int milliseconds)
        {
            return done.WaitOne(milliseconds);
        }
    }

    /// <summary>Runs a handler once, a little later, on the calling (UI) thread.</summary>
    public static class ABitLater
    {
        public static void Execute(EventHandler handler, int milliseconds)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = Math.Max(1, milliseconds);
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                timer.Dispose();
                handler(null, EventArgs.Empty);
            };
            timer.Start();
        }
    }
}
