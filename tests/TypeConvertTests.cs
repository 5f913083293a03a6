/*
 * Checks that enum names parse only when spelled and cased exactly, and that Date and DateTime
 * both map to DbType.Decimal while Int maps to Int.
 */
using System;
using GTP.Runtime.Metadata.Model;
using Xunit;

namespace GTP.BI.Common.Tests
{
    public class TypeConvertTests
    {
        [Fact]
        public void Convert_ParsesExactNames_AndMapsDatesToDecimal()
        {
            Assert.Equal(DbType.Decimal, TypeConvert.GetStringToEnum("Decimal", DbType.String));
            // An unknown name throws ArgumentException; the default given is not returned.
            Assert.Throws<ArgumentException>(() => TypeConvert.GetStringToEnum("Money", DbType.String));
            Assert.Equal(DbType.Decimal, TypeConvert.BasicDataTypeToDbTypeChange(BasicDataType.Date));
            Assert.Equal(DbType.Decimal, TypeConvert.BasicDataTypeToDbTypeChange(BasicDataType.DateTime));
            Assert.Equal(DbType.Int, TypeConvert.BasicDataTypeToDbTypeChange(BasicDataType.Int));
        }

        [Fact]
        public void Convert_WrongCaseThrows()
        {
            // Parsing is case-sensitive: "decimal" throws even though "Decimal" parses.
            Assert.Throws<ArgumentException>(() => TypeConvert.GetStringToEnum("decimal", DbType.String));
        }
    }
}
