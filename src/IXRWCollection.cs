/*
 * A non-generic list that can also report the type of its elements.
 */
using System;
using System.Collections.Generic;

namespace RALDATIA
{
    public interface IXRWCollection : System.Collections.IList
    {
        Type GetElementType();
    }
}
