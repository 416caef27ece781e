/*
 * Reflection helpers for enums. GetEnumDesc reads a value's Description text, and
 * ConvertEnumToList builds a label list from a whole enum type. Add lazily prepends one item to a
 * sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ComponentModel;

namespace StructuredDataLib
{
    public class EnumOperate
    {
        protected EnumOperate() { }

        public static string GetEnumDesc(Enum e)
        {
            FieldInfo fieldInfo = e.GetType().GetField(e.ToString());
            // GetField finds nothing for a value without a single named member, such as an
            // undefined number like (MyEnum)99 whose name is "99", so null is returned.
            if (fieldInfo == null)
                return null;
            DescriptionAttribute[] attrs = (DescriptionAttribute[])fieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), false);
            if (attrs.Length == 0)
                return e.ToString();
            else
                return attrs[0].Description;
        }

        public static string GetEnumDesc<T>(T t)
        {
            // Same lookup for a value passed as T, using its runtime type; a null t throws.
            FieldInfo _fieldInfo = t.GetType().GetField(t.ToString());
            if (_fieldInfo == null)
                return null;
            DescriptionAttribute[] attrs = (DescriptionAttribute[])_fieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), false);
            if (attrs.Length == 0)
                return t.ToString();
            else
                return attrs[0].Description;
        }

        /// <summary>
        /// 把枚举类型转成描述列表
        /// </summary>
        /// <param name="enumType"></param>
        /// <returns></returns>
        public static List<string> ConvertEnumToList(Type enumType)
        {
            if (!enumType.IsEnum)
                return null;
            Type descType = typeof(DescriptionAttribute);
            FieldInfo[] fields = enumType.GetFields();
            List<string> list = new List<string>();
            // For an enum, the public fields are its static members plus the special-named value__
            // field, which this filter drops.
            foreach (var field in fields.Where((field) => !field.IsSpecialName))
            {
                field.GetRawConstantValue();
                Object[] objs = field.GetCustomAttributes(descType, true);
                string nma = field.Name;
                if (objs.Length > 0)
                {
                    DescriptionAttribute dr = (DescriptionAttribute)(objs[0]);
                    // Example: Description "Red;R" yields "Red"; without the attribute the field
                    // name is used.
                    string[] splits = dr.Description.Split(';');
                    if (splits.Length > 0)
                        nma = splits[0];
                }
                list.Add(nma);
            }
            return list;
        }

        public static IEnumerable<T> Add<T>(IEnumerable<T> e, T value)
        {
            int index = 0;
            // The value comes before the first element; an empty input yields nothing, not even
            // the value.
            foreach (var ee in e)
            {
                if (index == 0)
                    yield return value;
                yield return ee;
                index++;
            }
        }
    }
}
