/*
 * Declares a parameterless predicate that reports whether some ongoing work has finished.
 */
using System;

namespace BELTARIA.Agent.Console
{
    public delegate bool CheckFinishedDelegate();
}
