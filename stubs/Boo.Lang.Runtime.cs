// Stand-in for the Boo language's late-bound runtime (Boo.Lang.Runtime.RuntimeServices): only the
// members that the puppet's scripts call, doing the work by reflection and plain arithmetic.
using System;
using System.Collections;
using System.Reflection;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        private const BindingFlags Members = BindingFlags.Public | BindingFlags.Instance;

        private static bool IsNumber(object value)
        {
            return value is int || value is long || value is float || value is double;
        }

        /// <summary>
        /// Numbers widen to the wider operand, int to float to double, so int by int stays integer
        /// division. An addition with a string or null concatenates, null counting as empty.
        /// </summary>
        public static object InvokeBinaryOperator(string operatorName, object lhs, object rhs)
        {
            if (operatorName == "op_Addition" && !(IsNumber(lhs) && IsNumber(rhs)))
            {
                return string.Concat(lhs, rhs);
            }
            if (lhs is double || rhs is double)
            {
                return Apply(operatorName, Convert.ToDouble(lhs), Convert.ToDouble(rhs));
            }
            if (lhs is float || rhs is float)
            {
                object result = Apply(operatorName, Convert.ToDouble(lhs), Convert.ToDouble(rhs));
                return result is bool ? result : (object)Convert.ToSingle(result);
            }
            long a = Convert.ToInt64(lhs);
            long b = Convert.ToInt64(rhs);
            switch (operatorName)
            {
                case "op_Addition":
                    return (int)(a + b);
                case "op_Subtraction":
                    return (int)(a - b);
                case "op_Multiply":
                    return (int)(a * b);
                case "op_Division":
                    return (int)(a / b);
            }
            return Apply(operatorName, a, b);
        }

        private static object Apply(string operatorName, double a, double b)
        {
            switch (operatorName)
            {
                case "op_Addition":
                    return a + b;
                case "op_Subtraction":
                    return a - b;
                case "op_Multiply":
                    return a * b;
                case "op_Division":
                    return a / b;
                case "op_LessThan":
                    return a < b;
            }
            throw new NotSupportedException(operatorName);
        }

        public static float UnboxSingle(object value)
        {
            return Convert.ToSingle(value);
        }

        public static object Coerce(object value, Type toType)
        {
            return value == null || toType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, toType);
        }

        /// <summary>
        /// Numbers are equal by value whatever their types; anything else by Equals.
        /// </summary>
        public static bool EqualityOperator(object lhs, object rhs)
        {
            if (IsNumber(lhs) && IsNumber(rhs))
            {
                return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
            }
            return Equals(lhs, rhs);
        }

        /// <summary>
        /// Reads one element of a string or list; the name is empty for the indexer.
        /// </summary>
        public static object GetSlice(object target, string name, object[] args)
        {
            int index = Convert.ToInt32(args[0]);
            return target is string text ? text[index] : ((IList)target)[index];
        }

        public static object Invoke(object target, string name, object[] args)
        {
            return target.GetType().InvokeMember(name, Members | BindingFlags.InvokeMethod, null, target, args);
        }

        public static void SetProperty(object target, string name, object value)
        {
            target.GetType().InvokeMember(name, Members | BindingFlags.SetProperty | BindingFlags.SetField, null, target, new object[] { value });
        }

        public static bool ToBool(object value)
        {
            return Convert.ToBoolean(value);
        }
    }
}
