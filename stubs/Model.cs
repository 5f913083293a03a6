// Stand-in for the runtime's metadata model (GTP.Runtime.Metadata.Model), which the library's
// callers normally supply: only the members that src/ uses, and what a caller needs to fill them.
using System.Collections.Generic;
using System.Globalization;

namespace GTP.Runtime.Metadata.Model
{
    /// <summary>
    /// Column types of a table definition.
    /// </summary>
    public enum DbType
    {
        String,
        Int,
        Decimal,
        DateTime
    }

    /// <summary>
    /// Basic data types of the model.
    /// </summary>
    public enum BasicDataType
    {
        String,
        Int,
        Decimal,
        Date,
        DateTime
    }

    /// <summary>
    /// A text held once for each language.
    /// </summary>
    public interface IMultilingualField
    {
        string GetValue(CultureInfo culture);
    }

    /// <summary>
    /// Texts keyed by culture name, such as "zh-CN".
    /// </summary>
    public class MultilingualField : Dictionary<string, string>, IMultilingualField
    {
        /// <summary>
        /// The culture's text, or null when the culture has no entry.
        /// </summary>
        public string GetValue(CultureInfo culture)
        {
            string value;
            return TryGetValue(culture.Name, out value) ? value : null;
        }
    }
}
