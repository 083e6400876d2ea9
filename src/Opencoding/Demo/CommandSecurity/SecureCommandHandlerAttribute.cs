/*
 * A marker attribute, allowed at most once on a method or property, that carries no data.
 */
using System;

namespace Opencoding.Demo.CommandSecurity {
    [AttributeUsage(
        AttributeTargets.Method | AttributeTargets.Property,
        AllowMultiple = false)]
    public class SecureCommandHandlerAttribute : Attribute {
    }
} 
