/*
 * Exposes a settable Deleted flag; the interface itself removes nothing.
 */
using System;

namespace DG.Utils
{
    public interface IDeletableObject
    {
        Boolean Deleted { get; set; }
    }
}
