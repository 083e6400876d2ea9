/*
 * Reports whether a reflected member is a property with a setter, counting non-public setters
 * through GetSetMethod(true).
 */
using System;
using System.Reflection;

namespace JsonNet.PrivateSettersContractResolvers {
	internal static class MemberInfoExtensions
	{
		internal static Boolean IsPropertyWithSetter (this MemberInfo member) {
			var asProp = member as PropertyInfo;
			if (asProp == null) {
				return false;
			}
			return asProp.GetSetMethod (true) != null;
		}
	}
}
