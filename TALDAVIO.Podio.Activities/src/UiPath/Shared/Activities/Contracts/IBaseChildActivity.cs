using System.Activities;

namespace UiPath.Shared.Activities.Contracts
{
    /// <summary>
    /// Defines common methods for all child activities in the Integration Service.
    /// </summary>
    public interface IBaseChildActivity
    {
        /// <summary>
        /// Gets a value from the <see cref="ActivityContext" />.
        /// </summary>
        /// <typeparam name="T">The type of the value to look up.</typeparam>
        /// <param name="context">The activity context object.</param>
        /// <param name="propertyName">The name of the value to get.</param>
        /// <returns>The <typeparamref name="T" /> object if found, <see langword="null" /> otherwise.</returns>
        T GetFromContext<T>(ActivityContext context, string propertyName)
            where T : class;

        /// <summary>
        /// Gets a value from the <see cref="AsyncCodeActivityContext.UserState" />.
        /// </summary>
        /// <typeparam name="T">The type of the value to look up.</typeparam>
        /// <param name="context">The async activity context object.</param>
        /// <returns>The <typeparamref name="T" /> object if found, <see langword="null" /> otherwise.</returns>
        T GetFromUserState<T>(AsyncCodeActivityContext context)
            where T : class;

        /// <summary>
        /// Sets a <typeparamref name="T"/> object to the
        /// <see cref="AsyncCodeActivityContext.UserState" />.
        /// </summary>
        /// <typeparam name="T">The type of the value to set.</typeparam>
        /// <param name="context">The async activity context object.</param>
        /// <param name="value">The value to set.</param>
        void SetToUserState<T>(AsyncCodeActivityContext context, T value)
            where T : class;
    }
}
