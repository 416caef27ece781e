/*
 * Static logging front that creates an ILogPrinter through DALFactory on first use, silently does
 * nothing while none can be created, and tags the plain Write calls with the calling class and
 * method.
 */
namespace ICommon
{
    public static class LogPrinter
    {
        /// <summary>
        /// Left null after a failed creation, so each later call retries the factory before giving
        /// up.
        /// </summary>
        static ILogPrinter log = null;

        public static void Write(string str)
        {
            if (log == null)
                log = DALFactory.Create_LogPrinter();
            if (log == null) return;

            System.Diagnostics.StackTrace ss = new System.Diagnostics.StackTrace();
            // Frame 0 is this method, so frame 1 is its caller; that caller's method name and
            // declaring type's name become the log tags.
            System.Diagnostics.StackFrame sf = ss.GetFrame(1);
            //方法名
            string methodName = sf.GetMethod().Name;

            //类名
            string className = sf.GetMethod().DeclaringType.Name;

            log.Write(className, methodName, str);
        }

        public static void WriteWithDate(string str)
        {
            if (log == null)
                log = DALFactory.Create_LogPrinter();

            if (log == null) return;

            // Skips the stack walk and passes no caller information.
            log.WriteWithDate(str);
        }

        public static void Write(string logLine, params object[] args)
        {
            if (log == null)
                log = DALFactory.Create_LogPrinter();

            if (log == null) return;

            System.Diagnostics.StackTrace ss = new System.Diagnostics.StackTrace();
            System.Diagnostics.StackFrame sf = ss.GetFrame(1);
            //方法名
            string methodName = sf.GetMethod().Name;

            //类名
            string className = sf.GetMethod().DeclaringType.Name;

            log.Write(className, methodName, logLine, args);
        }

        public static void WriteWithDate(string logLine, string path)
        {
            if (log == null)
                log = DALFactory.Create_LogPrinter();

            if (log == null) return;

            log.WriteWithDate(logLine, path);
        }
    }
}
