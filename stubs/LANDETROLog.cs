// Stand-in for the console's logging library (LANDETROLoggingUtils): writes each line with its
// level to standard error.
using System;

namespace LANDETROLoggingUtils
{
    public static class LANDETROLog
    {
        public static void LogInfo(string message)
        {
            Write("INFO", message);
        }

        public static void LogError(string message)
        {
            Write("ERROR", message);
        }

        public static void LogError(string format, params object[] args)
        {
            Write("ERROR", string.Format(format, args));
        }

        private static void Write(string level, string message)
        {
            Console.Error.WriteLine("{0:yyyy-MM-dd HH:mm:ss} {1}: {2}", DateTime.Now, level, message);
        }
    }
}
