/*
 * Formats an exception's time, source hash, source, method name, message and stack trace into one
 * text block, then sends that block to both System.Diagnostics.Trace and an NLog logger. Write
 * chooses the path: an aggregate exception goes to TraceAggregateException, which logs its inner
 * exceptions. Any other exception goes to TraceWrite, which recurses down the InnerException chain
 * so that each nested cause gets its own block.
 */
using ValriNex.Extensions;
using NLog;
using System.Diagnostics;
using System.Text;

namespace ValriNex.Common
{
    public static class Tracer
    {
        // ロガーの取得
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        // 集約例外の場合は専用のメソッドで出力する
        public static void Write(System.Exception ex)
        {
            if (ex is System.AggregateException aggregateException)
            {
                TraceAggregateException(aggregateException);
            }
            else
            {
                TraceWrite(ex);
            }
        }

        public static void TraceWrite(System.Exception ex)
        {
            var logBuilder = new StringBuilder();
            logBuilder.AppendFormat("[{0}]\r\n", System.DateTime.Now);
            // The hash is of the Source string, not of the exception; when Source is null the
            // argument is null and the field prints empty.
            logBuilder.AppendFormat("(HashCode)\t0x{0:X}\r\n", ex.Source?.GetHashCode());
            logBuilder.AppendFormat("(Source)  \t{0}\r\n", ex.Source);
            logBuilder.AppendFormat("(Name)    \t{0}\r\n", ex.TargetSite?.Name);
            logBuilder.AppendFormat("(Exception)\t{0}\r\n", ex.Message);
            logBuilder.AppendFormat("(StackTrace)\r\n{0}\r\n", string.Join("\r\n", ex.StackTraceLines()));

            // ログ向けWrite
            Trace.WriteLine(logBuilder.ToString());
            // NLog向けWrite
            logger.Error(logBuilder.ToString());

            // 内部例外をもってる場合はその内部例外もだす
            if (ex.InnerException != null)
            {
                // Recursion stops at the first exception with no inner exception, so a chain of
                // three nested exceptions produces three blocks, outermost first.
                TraceWrite(ex.InnerException);
            }
        }

        // 集約例外用
        public static void TraceAggregateException(System.AggregateException ex)
        {
            // A single inner exception is logged directly, with its own inner chain, without
            // flattening.
            if (ex.InnerExceptions.Count == 1)
            {
                TraceWrite(ex.InnerException);
                return;
            }

            // 内部例外を全部出力する
            if (ex.InnerExceptions != null)
            {
                // Flatten unwraps nested AggregateExceptions so their leaves are logged one by
                // one; the aggregate itself produces no block.
                foreach (var innerException in ex.Flatten().InnerExceptions)
                {
                    TraceWrite(innerException);
                }
            }
        }
    }
}
