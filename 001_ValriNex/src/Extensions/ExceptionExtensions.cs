/*
 * Splits an exception's stack trace into lines on CRLF, or returns an empty array when there is no
 * trace.
 */
using System;

namespace ValriNex.Extensions
{
    public static class ExceptionExtensions
    {
        public static string[] StackTraceLines(this Exception ex) =>
            ex.StackTrace?.Split(new string[] { "\r\n" }, StringSplitOptions.None) ?? new string[] { };
    }
}
