using System;
using System.ComponentModel;

namespace Activation
{
    internal static class EnumHelper
    {
        /// <summary>
        /// The Description attribute of an enum value, or its name when it has none.
        /// </summary>
        public static string EnumDescription<T>(T value) where T : Enum
        {
            string name = value.ToString();
            var field = typeof(T).GetField(name);
            var attribute = field == null ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
            return attribute == null ? name : attribute.Description;
        }
    }
}
