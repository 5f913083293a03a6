/*
 * Shared names, sizes and types for the system columns and default lengths that the BI
 * table-building helpers apply.
 */
using System;
using GTP.Runtime.Metadata.Model;

namespace GTP.BI.Common
{
    public class BIConst
    {
        public const string BINAMESPACE = "BINamespace";


        public const string SYSTEMKEYBAK = "SYS_KEY";
        public const string SYSTEMPERENTKEY = "SYS_PERENTKEY";


        /// <summary>
        /// This length and type are used together for both the SYS_KEY and SYS_PERENTKEY columns.
        /// </summary>
        public const int SYSTEMKEYBAKLENGTH = 38;
        public const DbType SYSTEMKEYBAKTYPE = DbType.Decimal;

        public const string LOADTIME = "SYS_LOAD_TIME";

        public const string TIMESTAMP = "SYS_TIMESTAMP";

        public const string DICTPARENTKEY = "P_ID";

        /// <summary>
        /// Fallback column lengths returned by GSqlHelper.GetDefaultLenght.
        /// </summary>
        public const int DEFAULTSTRINGLENGTH = 255;
        public const int DEFAULTNUMBERLENGTH = 15;

        public const string DISPLAYCOLUMN = "SYS_DISPLAY";

        public const string LASTUPDATETIME_PROPERTYNAME = "LastUpdateTime";

        public const string LASTUPDATETIME_COLUMNNAME = "F_LAST_UPDATE_TIME";
    }
}
