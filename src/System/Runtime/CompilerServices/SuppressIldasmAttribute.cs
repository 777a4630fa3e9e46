/*
 * Declares an empty attribute; applying it only adds metadata to its target.
 */
using System;

namespace System.Runtime.CompilerServices
{
    public class SuppressIldasmAttribute : Attribute
    {
        public SuppressIldasmAttribute()
        {
        }
    }
}
