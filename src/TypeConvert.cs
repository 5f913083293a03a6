/*
 * Converts enum values by member name, mapping a BasicDataType to the DbType used for columns.
 */
using System;
using GTP.Runtime.Metadata.Model;

namespace GTP.BI.Common
{
    /// <summary>
    /// 数据类型转换类
    /// </summary>
    public class TypeConvert
    {

        /// <summary>
        /// t serves only to let the compiler infer T. Enum.Parse here is case-sensitive and throws
        /// ArgumentException for a name T lacks.
        /// </summary>
        public static T GetStringToEnum<T>(string str, T t)
        {
            return (T)Enum.Parse(typeof(T), str);
        }

        /// <summary>
        /// 将基本数据类型转换为数据表列中数据类型
        /// </summary>
        public static DbType BasicDataTypeToDbTypeChange(BasicDataType basicDataType)
        {
            switch (basicDataType)
            {
                // Date and DateTime both map to Decimal. Every other value maps by its member
                // name, so String becomes DbType.String, and a name DbType lacks makes the parse
                // throw.
                case BasicDataType.Date:
                {
                    return DbType.Decimal;
                }
                case BasicDataType.DateTime:
                {
                    return DbType.Decimal;
                }
                default:
                {
                    return TypeConvert.GetStringToEnum(basicDataType.ToString(), default(DbType));
                }
            }
        }
    }
}
