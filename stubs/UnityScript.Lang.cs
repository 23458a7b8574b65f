// Stand-in for the UnityScript language's runtime (UnityScript.Lang): only the members that the
// puppet's scripts call, doing the work by reflection.
using System;
using System.Globalization;
using System.Reflection;
using Boo.Lang.Runtime;

namespace UnityScript.Lang
{
    public static class UnityRuntimeServices
    {
        public class ValueTypeChange
        {
            public readonly object target;
            public readonly object value;

            protected ValueTypeChange(object target, object value)
            {
                this.target = target;
                this.value = value;
            }
        }

        public class MemberValueTypeChange : ValueTypeChange
        {
            public readonly string member;

            public MemberValueTypeChange(object target, string member, object value) : base(target, value)
            {
                this.member = member;
            }
        }

        public static object GetProperty(object target, string name)
        {
            return target.GetType().InvokeMember(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetProperty | BindingFlags.GetField, null, target, null);
        }

        /// <summary>
        /// A Type as the target calls that type's static method.
        /// </summary>
        public static object Invoke(object target, string name, object[] args, Type scriptBaseType)
        {
            Type type = target as Type;
            if (type == null)
            {
                return RuntimeServices.Invoke(target, name, args);
            }
            return type.InvokeMember(name, BindingFlags.Public | BindingFlags.Static | BindingFlags.InvokeMethod, null, null, args);
        }

        /// <summary>
        /// A value type fetched from a member is a copy, so a changed one is written back; a
        /// reference needs nothing.
        /// </summary>
        public static void PropagateValueTypeChanges(ValueTypeChange[] changes)
        {
            foreach (MemberValueTypeChange change in changes)
            {
                if (change.value is ValueType)
                {
                    RuntimeServices.SetProperty(change.target, change.member, change.value);
                }
            }
        }
    }

    public static class UnityBuiltins
    {
        /// <summary>
        /// Throws on anything but digits.
        /// </summary>
        public static int parseInt(string value)
        {
            return int.Parse(value, NumberStyles.None, CultureInfo.InvariantCulture);
        }
    }
}
