// Stand-in for the workflow engine's System.Activities: the contexts that an activity reads and
// writes its arguments through, with only the members that this package calls.
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace System.Activities
{
    public class ActivityContext
    {
        internal ActivityContext(IDictionary<string, Argument> arguments)
        {
            Arguments = arguments;
            DataContext = new WorkflowDataContext(this);
        }

        /// <summary>
        /// The running activity's arguments by name, with their values.
        /// </summary>
        public WorkflowDataContext DataContext { get; }

        internal IDictionary<string, Argument> Arguments { get; }

        internal Dictionary<Argument, object> Values { get; } = new Dictionary<Argument, object>();
    }

    public class CodeActivityContext : ActivityContext
    {
        internal CodeActivityContext(IDictionary<string, Argument> arguments) : base(arguments)
        {
        }
    }

    public sealed class AsyncCodeActivityContext : CodeActivityContext
    {
        internal AsyncCodeActivityContext(IDictionary<string, Argument> arguments) : base(arguments)
        {
        }

        public object UserState { get; set; }
    }

    public sealed class WorkflowDataContext : CustomTypeDescriptor
    {
        private readonly ActivityContext context;

        internal WorkflowDataContext(ActivityContext context)
        {
            this.context = context;
        }

        public override PropertyDescriptorCollection GetProperties()
        {
            return new PropertyDescriptorCollection(context.Arguments
                .Select(a => (PropertyDescriptor)new ArgumentDescriptor(a.Key, a.Value, context))
                .ToArray());
        }

        private sealed class ArgumentDescriptor : PropertyDescriptor
        {
            private readonly Argument argument;
            private readonly ActivityContext context;

            public ArgumentDescriptor(string name, Argument argument, ActivityContext context) : base(name, null)
            {
                this.argument = argument;
                this.context = context;
            }

            public override Type ComponentType => typeof(WorkflowDataContext);

            public override bool IsReadOnly => false;

            public override Type PropertyType => argument.GetType().GetGenericArguments()[0];

            public override object GetValue(object component) => context.Values.TryGetValue(argument, out var value) ? value : null;

            public override void SetValue(object component, object value) => context.Values[argument] = value;

            public override bool CanResetValue(object component) => false;

            public override void ResetValue(object component)
            {
            }

            public override bool ShouldSerializeValue(object component) => false;
        }
    }
}
