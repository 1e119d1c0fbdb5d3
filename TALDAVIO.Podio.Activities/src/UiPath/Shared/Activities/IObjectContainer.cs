/*
 * Declares a container that stores class instances and retrieves, checks or removes them by type
 * parameter, plus predicate queries and clearing.
 */
using System;
using System.Collections.Generic;

namespace UiPath.Shared.Activities
{
    public interface IObjectContainer
    {
        void Add<T>(T objectToAdd)
            where T : class;

        T Get<T>()
            where T : class;

        /// <summary>
        /// Unlike the generic members, selects stored objects by a predicate rather than by type.
        /// </summary>
        IEnumerable<object> Where(Func<object, bool> filter);

        void Remove<T>()
            where T : class;

        bool Contains<T>()
            where T : class;

        void Clear();
    }
}
