/*
 * Reads the text of an IMultilingualField for a culture: the calling thread's current culture, a
 * culture named by the caller, or the current culture with a fallback when its text is empty.
 */
using GTP.Runtime.Metadata.Model;
using System.Globalization;

namespace GTP.BI.Common
{
    public class AliasHelper
    {
        /// <summary>
        /// Evaluated on every access, so it follows whatever CurrentCulture the calling thread has
        /// at that moment.
        /// </summary>
        public static CultureInfo GetDefaultCurrent
        {
            get
            {
                return CultureInfo.CurrentCulture; 
            }
        }

        /// <summary>
        /// 获得当前区域语言的别名
        /// </summary>
        public static string GetDefaultAlias(IMultilingualField multilingualField)
        {
            return multilingualField.GetValue(GetDefaultCurrent);      
        }

        public static string GetDefaultAlias(IMultilingualField multilingualField,string defaultStr)
        {
            return defaultStr;
        }


        /// <summary>
        /// 获得输入的别名，没有就赋值name
        /// </summary>
        /// <param name="defaultStr">name</param>
        public static string GetDefaultAliasName(IMultilingualField multilingualField, string defaultStr)
        {
            string alias = multilingualField.GetValue(GetDefaultCurrent);
            // Null and empty texts both fall back to defaultStr, so an empty alias yields the name
            // passed in.
            if (string.IsNullOrEmpty(alias))
            {
                alias = defaultStr;
            }
            return alias;
        }

        /// <summary>
        /// 获得指定语言的别名
        /// </summary>
        /// <param name="lang">语言</param>
        public static string GetAliasByLanguage(IMultilingualField multilingualField, string lang)
        {
            // lang must be a culture name .NET knows, such as "en-US"; otherwise GetCultureInfo
            // throws CultureNotFoundException before GetValue runs.
            return multilingualField.GetValue(CultureInfo.GetCultureInfo(lang));
        }
    }
}
