/*
 * Site hooks supplied as delegates: a scene init action, validators returning whether a JSON
 * dictionary or array result is correct for an operation, two error handlers, and a back-key
 * handler taking an Action.
 */
using System;

namespace LANNEZO.Core
{
    public interface IVFSiteDelegate
    {
        Action SceneInit { get; }
        Func<VFJsonDictionary, VFAsyncTaskOperation, Boolean> CheckDictionaryDaoResultCorrect { get; }
        Func<VFJsonArray, VFAsyncTaskOperation, Boolean> CheckArrayDaoResultCorrect { get; }
        Action<VFAsyncTaskOperation, int, Exception> HandleOperationalAsyncTaskError { get; }
        Action<Exception> HandleError { get; }
        Action<Action> OnBackKeyEvent { get; }
    }
}
