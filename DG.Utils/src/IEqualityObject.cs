/*
 * Equal compares the implementer with any Object and returns a bool.
 */
using System;

namespace DG.Utils
{
    public interface IEqualityObject
    {
        bool Equal(Object o);
    }
}
