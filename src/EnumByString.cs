/*
 * Holds an enum value of type T as a serialized string and int.
 */
using System;
using UnityEngine;

namespace Sellerix.Extensions.EnumByString
{
    [Serializable]
    public struct EnumByString<T>
        where T : struct, Enum
    {
        [SerializeField] private string _stringValue;
        [SerializeField] private int _intFallback;
    }
}
