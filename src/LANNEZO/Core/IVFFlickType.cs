/*
 * Flick classifier: maps start and end positions plus a threshold to one of nine VFFlickDirection
 * values.
 */
using UnityEngine;

namespace LANNEZO.Core
{
    /// <summary>フリックのタイプによって判定を行なう</summary>
    public interface IVFFlickType
    {
        VFFlickDirection GetDirection(Vector3 startPosition, Vector3 endPosition, float threshold);
    }
}
