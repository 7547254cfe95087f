using System;
using System.ComponentModel;

namespace Activation
{
    internal static class EnumHelper
    {
        /// <summary>
        /// The Description attribute of an enum value.
        /// </summary>
        public static string EnumDescription<T>(T value) where T : Enum
        {
            return ((DescriptionAttribute)Attribute.GetCustomAttribute(typeof(T).GetField(value.ToString()), typeof(DescriptionAttribute))).Description;
        }
    }
}
