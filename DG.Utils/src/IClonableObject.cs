/*
 * Contract for objects whose Clone method returns a copy as Object.
 */
using System;

namespace DG.Utils
{
    public interface IClonableObject
    {
        Object Clone();
    }
}
