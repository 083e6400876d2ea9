using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace NLog
{
    public static class LogManager
    {
        /// <summary>
        /// Names the logger after the class whose code calls this, usually from a static field
        /// initializer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Logger GetCurrentClassLogger()
        {
            return LoggerFactory.GetLogger(new StackFrame(1, false).GetMethod().DeclaringType.Name);
        }
    }
}
