// Stand-in for the workflow engine's System.Activities: arguments, whose values live in the
// running activity's context, with only the members that this package calls.
namespace System.Activities
{
    public abstract class Argument
    {
    }

    public sealed class InArgument<T> : Argument
    {
        /// <summary>
        /// The value bound to this argument, or the default when none was bound.
        /// </summary>
        public T Get(ActivityContext context)
        {
            return context.Values.TryGetValue(this, out var value) ? (T)value : default(T);
        }
    }

    public sealed class OutArgument<T> : Argument
    {
        public void Set(ActivityContext context, T value)
        {
            context.Values[this] = value;
        }
    }

    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public sealed class OverloadGroupAttribute : Attribute
    {
        public OverloadGroupAttribute(string groupName)
        {
        }
    }
}
