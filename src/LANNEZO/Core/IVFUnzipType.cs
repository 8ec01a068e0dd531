/*
 * Unzip strategy for a resource or a path, returning a bool and optionally reporting progress as
 * two ints.
 */
using System;

namespace LANNEZO.Core
{
    public interface IVFUnzipType
    {
        bool Unzip(IVFResource resource, Action<int, int> progress = null);
        bool Unzip(string path, Action<int, int> progress = null);
    }
}
