/*
 * Checks that aliases are read for the current culture or a named one, that an empty alias falls
 * back to the name, and that an unknown culture name throws.
 */
using System.Globalization;
using GTP.Runtime.Metadata.Model;
using Xunit;

namespace GTP.BI.Common.Tests
{
    public class AliasHelperTests
    {
        [Fact]
        public void Alias_IsReadForTheCurrentCultureAndByLanguage()
        {
            // Sets the current thread's culture so GetDefaultAlias reads the en-US entry.
            CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("en-US");
            MultilingualField field = new MultilingualField() { { "en-US", "Product" }, { "zh-CN", "产品" } };

            Assert.Equal("Product", AliasHelper.GetDefaultAlias(field));
            Assert.Null(AliasHelper.GetDefaultAlias(new MultilingualField()));
            Assert.Equal("Product", AliasHelper.GetDefaultAliasName(field, "PRODUCT"));
            Assert.Equal("产品", AliasHelper.GetAliasByLanguage(field, "zh-CN"));
            // With a second argument, the test expects that argument back rather than the field's
            // text.
            Assert.Equal("as written", AliasHelper.GetDefaultAlias(field, "as written"));
        }

        [Fact]
        public void Alias_EmptyFallsBackToName_AndNoCultureThrows()
        {
            // The entry is keyed by whatever the current culture is, so the alias found is empty.
            MultilingualField field = new MultilingualField() { { CultureInfo.CurrentCulture.Name, "" } };

            Assert.Equal("PRODUCT", AliasHelper.GetDefaultAliasName(field, "PRODUCT"));
            Assert.Throws<CultureNotFoundException>(() => AliasHelper.GetAliasByLanguage(field, "not a culture"));
        }
    }
}
