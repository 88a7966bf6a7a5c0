/*
 * Assert throws a plain Exception carrying msg whenever condition is false.
 */
using System;

namespace GCore
{
    public class Diagnostics
    {
        public static void Assert(bool condition, string msg)
        {
            if (!condition)
            {
                throw new Exception(msg);
            }
        }
    }
}
