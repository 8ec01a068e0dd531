/*
 * Task contract started by Execute, which reports a bool through an optional callback.
 */
using System;

namespace LANNEZO.Core
{
    public interface IVFAsyncTask
    {
        void Execute(Action<bool> callback = null);
    }
}
