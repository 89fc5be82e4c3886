/*
 * Returns an enum value's Description attribute text, or its name when it has none. A value with
 * no named member makes GetField return null and throws.
 */
using System;
using System.Linq;

namespace BBTCore
{
    public static class EnumUtils
    {
        public static string GetEnumDescription(Enum value)
        {
            var fieldInfo = value.GetType().GetField(value.ToString());

            var attributes =
                fieldInfo.GetCustomAttributes(
                    typeof(System.ComponentModel.DescriptionAttribute), false) as System.ComponentModel.DescriptionAttribute[];

            return (attributes != null && attributes.Any()) ? attributes.First().Description : value.ToString();
        }
    }
}
