/*
 * Finds the one level at which every hierarchy of a dimension ends (MaxLevel) or starts
 * (MinLevel), ordering each hierarchy's level references by Index.
 */
using System.Collections.Generic;
using System.Linq;
using GTP.Runtime.Metadata.Model.BI;

namespace GTP.BI.Common
{
    public static  class Extensions
    {
        public static ILevelInfo MaxLevel(this IDimInfo dimInfo)
        {
            // With no hierarchies the dimension's first level is the answer, so LevelInfos must
            // then hold at least one entry.
            if (dimInfo.HieInfos == null || dimInfo.HieInfos.Count == 0)
                return dimInfo.LevelInfos[0];

            List<ILevelInfo> list = new List<ILevelInfo>();
            foreach (IHieInfo hie in dimInfo.HieInfos)
            {
                ILevelInfo levelInfo = hie.LevelRefs.OrderByDescending(row => row.Index).FirstOrDefault().LevelInfo;
                // Each level name is collected once. A level is returned only when all hierarchies
                // agree on one top level: two hierarchies both topping out at Year give Year,
                // while Year and Quarter give null.
                if (list.Count(row => row.Name == levelInfo.Name) < 1)
                {
                    list.Add(levelInfo);
                }
            }
            if (list.Count == 1)
            {
                return list.FirstOrDefault();
            }
            return null;
        }

        public static ILevelInfo MinLevel(this IDimInfo dimInfo)
        {
            if (dimInfo.HieInfos == null || dimInfo.HieInfos.Count == 0)
                return dimInfo.LevelInfos[0];

            List<ILevelInfo> list = new List<ILevelInfo>();
            foreach (IHieInfo hie in dimInfo.HieInfos)
            {
                // Same as MaxLevel, but takes the lowest Index in each hierarchy.
                ILevelInfo levelInfo = hie.LevelRefs.OrderBy(row => row.Index).FirstOrDefault().LevelInfo;
                if (list.Count(row => row.Name == levelInfo.Name) < 1)
                {
                    list.Add(levelInfo);
                }
            }
            if (list.Count == 1)
            {
                return list.FirstOrDefault();
            }
            return null;
        }
    }
}
