/*
 * Delegate type for handlers that receive one log text string.
 */
using System;

namespace Soft.Core
{
    public delegate void LogPrintConsoleEventHandler(String log);
}
