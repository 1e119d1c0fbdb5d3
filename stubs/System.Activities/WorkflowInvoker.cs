// Stand-in for the workflow engine's System.Activities: runs one root activity to its end, with
// only the members that this package calls.
using System.Collections.Generic;

namespace System.Activities
{
    public static class WorkflowInvoker
    {
        /// <summary>
        /// Validates the activity, binds the inputs to its arguments by name, runs it, and returns
        /// its output arguments by name; an exception thrown while it runs comes out of here.
        /// </summary>
        public static IDictionary<string, object> Invoke(Activity workflow, IDictionary<string, object> inputs)
        {
            return workflow.Run(inputs);
        }
    }

    public class InvalidWorkflowException : Exception
    {
        public InvalidWorkflowException(string message) : base(message)
        {
        }
    }
}
