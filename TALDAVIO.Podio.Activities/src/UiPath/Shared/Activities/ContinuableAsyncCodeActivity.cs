using System;
using System.Activities;
using System.Threading;
using System.Threading.Tasks;

namespace UiPath.Shared.Activities
{
    /// <summary>
    /// Runs <see cref="ExecuteAsync" /> as an asynchronous activity; a failure ends the workflow
    /// unless <see cref="ContinueOnError" /> evaluates to true.
    /// </summary>
    public abstract class ContinuableAsyncCodeActivity : AsyncCodeActivity
    {
        /// <summary>
        /// If set, continue executing the remaining activities even if the current activity has failed.
        /// </summary>
        public abstract InArgument<bool> ContinueOnError { get; set; }

        /// <summary>
        /// Does the activity's work and returns the action that sets its outputs on completion.
        /// </summary>
        protected abstract Task<Action<AsyncCodeActivityContext>> ExecuteAsync(AsyncCodeActivityContext context, CancellationToken cancellationToken);

        protected override IAsyncResult BeginExecute(AsyncCodeActivityContext context, AsyncCallback callback, object state)
        {
            // The engine expects the result to carry its state, so the work's task is wrapped.
            var completion = new TaskCompletionSource<Task<Action<AsyncCodeActivityContext>>>(state);
            ExecuteAsync(context, CancellationToken.None).ContinueWith(task =>
            {
                completion.SetResult(task);
                callback?.Invoke(completion.Task);
            });
            return completion.Task;
        }

        protected override void EndExecute(AsyncCodeActivityContext context, IAsyncResult result)
        {
            try
            {
                var setOutputs = ((Task<Task<Action<AsyncCodeActivityContext>>>)result).Result.GetAwaiter().GetResult();
                setOutputs(context);
            }
            catch (Exception) when (ContinueOnError.Get(context))
            {
                // The outputs stay unset and the workflow goes on.
            }
        }
    }
}
