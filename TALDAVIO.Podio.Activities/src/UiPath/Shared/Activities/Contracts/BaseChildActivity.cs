/*
 * Helpers that keep a typed value in an async activity context's UserState and read a named
 * property from an activity's data context.
 */
using System.Activities;

namespace UiPath.Shared.Activities.Contracts
{
    public class BaseChildActivity : IBaseChildActivity
    {
        public U GetFromUserState<U>(AsyncCodeActivityContext context) where U : class
        {
            // Null, or a value of another type, gives null instead of throwing.
            if (context.UserState is U value)
            {
                return value;
            }

            return null;
        }

        public void SetToUserState<U>(AsyncCodeActivityContext context, U value) where U : class
        {
            context.UserState = value;
        }

        public virtual U GetFromContext<U>(ActivityContext context, string propertyName) where U : class
        {
            // A value that is not of type U comes back as null through as.
            return context.DataContext.GetProperties()[propertyName].GetValue(context.DataContext) as U;
        }
    }
}
