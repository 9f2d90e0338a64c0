// Stand-in of the Boo and UnityScript runtime helpers that the compiled game scripts call.
using System;

namespace Boo.Lang
{
    [AttributeUsage(AttributeTargets.All)]
    public class DuckTypedAttribute : Attribute
    {
    }
}

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(string lhs, int rhs) => lhs + rhs;

        /// <summary>Numbers are compared by value, whatever their types.</summary>
        public static bool EqualityOperator(object lhs, object rhs) =>
            lhs is IConvertible && rhs is IConvertible && !(lhs is string) && !(rhs is string)
                ? Convert.ToDouble(lhs) == Convert.ToDouble(rhs)
                : Equals(lhs, rhs);

        public static float UnboxSingle(object value) => Convert.ToSingle(value);
    }
}

namespace UnityScript.Lang
{
    public static class UnityRuntimeServices
    {
        public static object GetProperty(object target, string name) => target.GetType().GetProperty(name).GetValue(target);
    }
}
