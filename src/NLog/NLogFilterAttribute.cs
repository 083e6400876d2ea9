using System;

namespace NLog
{
    /// <summary>
    /// Marks a class for log filtering; without an argument the filter is on.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class NLogFilterAttribute : Attribute
    {
        public NLogFilterAttribute(bool filter = true)
        {
        }
    }
}
