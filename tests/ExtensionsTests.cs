/*
 * Checks MaxLevel and MinLevel on dimensions. With hierarchies, these take the levels at the
 * highest and lowest Index. When hierarchies disagree, the result is null. With no hierarchy, both
 * give the first level listed.
 */
using GTP.Runtime.Metadata.Model.BI;
using Xunit;

namespace GTP.BI.Common.Tests
{
    public class ExtensionsTests
    {
        /// <summary>
        /// Shared static levels let Assert.Same check that the very same object comes back.
        /// </summary>
        private static readonly LevelInfo Year = new LevelInfo() { Name = "YEAR" };
        private static readonly LevelInfo Month = new LevelInfo() { Name = "MONTH" };
        private static readonly LevelInfo Day = new LevelInfo() { Name = "DAY" };

        /// <summary>
        /// Gives Year, Month and Day, in that order, the indexes passed; more than three indexes
        /// would run past the levels array.
        /// </summary>
        private static HieInfo Hierarchy(params int[] indexes)
        {
            LevelInfo[] levels = { Year, Month, Day };
            HieInfo hie = new HieInfo();
            for (int i = 0; i < indexes.Length; i++)
            {
                hie.LevelRefs.Add(new LevelRefInfo() { Index = indexes[i], LevelInfo = levels[i] });
            }
            return hie;
        }

        [Fact]
        public void Levels_AreTheHighestAndLowestIndex()
        {
            DimInfo dim = new DimInfo();
            // Year 1, Month 2, Day 0: the highest index, 2, picks Month, and the lowest, 0, picks
            // Day.
            dim.HieInfos.Add(Hierarchy(1, 2, 0));

            Assert.Same(Month, dim.MaxLevel());
            Assert.Same(Day, dim.MinLevel());
        }

        [Fact]
        public void Levels_DisagreeingHierarchiesGiveNull_AndNoHierarchyGivesTheFirstLevel()
        {
            DimInfo dim = new DimInfo();
            dim.HieInfos.Add(Hierarchy(0, 1, 2));
            dim.HieInfos.Add(Hierarchy(0, 1));
            // The top indexes are 2 (Day) and 1 (Month), so the hierarchies disagree and MaxLevel
            // gives null.
            Assert.Null(dim.MaxLevel());
            // Both hierarchies have Year at index 0, so they agree on it.
            Assert.Same(Year, dim.MinLevel());

            DimInfo flat = new DimInfo();
            flat.LevelInfos.Add(Month);
            flat.LevelInfos.Add(Day);
            // With no hierarchy, both calls give the first entry of LevelInfos.
            Assert.Same(Month, flat.MaxLevel());
            Assert.Same(Month, flat.MinLevel());
        }
    }
}
