using System;

namespace NLog
{
    /// <summary>
    /// Marks a class for log filtering; without an argument the filter is on.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class NLogFilterAttribute : Attribute
    {
        public bool filter { get; private set; }

        public NLogFilterAttribute() : this(true)
        {
        }

        public NLogFilterAttribute(bool filter)
        {
            this.filter = filter;
        }
    }
}
