/*
 * Declares an internal command contract whose Execute returns an untyped object result.
 */
using System;

namespace Infinario.Commands
{
    internal interface Command
    {
        Object Execute();
    }
}
