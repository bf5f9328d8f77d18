/*
 * Extension that reports whether a stack has no items, by testing Count == 0.
 */
using System.Collections.Generic;

namespace System.Collection.Generic
{
    public static class StackEx
    {
        public static bool IsEmpty<T>(this Stack<T> stack)
        {
            return stack.Count == 0; 
        }
    }
}
