// Stand-in for the workflow engine's System.Activities: a plain replacement that runs one root
// activity the way WorkflowInvoker does, with only the members that this package calls.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace System.Activities
{
    public abstract class Activity
    {
        internal abstract IDictionary<string, object> Run(IDictionary<string, object> inputs);
    }

    public abstract class AsyncCodeActivity : Activity
    {
        protected virtual void CacheMetadata(CodeActivityMetadata metadata)
        {
            // As the engine does, an argument property left null gets an empty argument.
            foreach (var property in ArgumentProperties().Where(p => p.GetValue(this) == null))
            {
                property.SetValue(this, Activator.CreateInstance(property.PropertyType));
            }
        }

        protected abstract IAsyncResult BeginExecute(AsyncCodeActivityContext context, AsyncCallback callback, object state);

        protected abstract void EndExecute(AsyncCodeActivityContext context, IAsyncResult result);

        internal override IDictionary<string, object> Run(IDictionary<string, object> inputs)
        {
            var metadata = new CodeActivityMetadata();
            CacheMetadata(metadata);
            if (metadata.Errors.Count > 0)
            {
                throw new InvalidWorkflowException(string.Join(Environment.NewLine, metadata.Errors));
            }

            var arguments = ArgumentProperties().ToDictionary(p => p.Name, p => (Argument)p.GetValue(this));
            var context = new AsyncCodeActivityContext(arguments);
            foreach (var input in inputs ?? new Dictionary<string, object>())
            {
                if (!arguments.TryGetValue(input.Key, out var argument))
                {
                    throw new ArgumentException($"The activity has no argument named '{input.Key}'.", nameof(inputs));
                }
                context.Values[argument] = input.Value;
            }

            // This stub passes no callback and no state and blocks on the wait handle until the
            // work ends, where the engine passes its own completion callback and does not block;
            // so the callback?.Invoke in ContinuableAsyncCodeActivity does nothing here.
            var result = BeginExecute(context, null, null);
            result.AsyncWaitHandle.WaitOne();
            EndExecute(context, result);

            return arguments.Where(a => a.Value.GetType().GetGenericTypeDefinition() == typeof(OutArgument<>))
                .ToDictionary(a => a.Key, a => context.Values.TryGetValue(a.Value, out var value) ? value : null);
        }

        private IEnumerable<PropertyInfo> ArgumentProperties()
        {
            return GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => typeof(Argument).IsAssignableFrom(p.PropertyType) && p.CanWrite);
        }
    }

    public class CodeActivityMetadata
    {
        internal List<string> Errors { get; } = new List<string>();

        public void AddValidationError(string validationErrorMessage)
        {
            Errors.Add(validationErrorMessage);
        }
    }
}
