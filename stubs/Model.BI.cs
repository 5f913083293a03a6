// Stand-in for the runtime's BI metadata model (GTP.Runtime.Metadata.Model.BI), which the
// library's callers normally supply: only the members that src/ uses, and what a caller needs to
// fill them.
using System.Collections.Generic;

namespace GTP.Runtime.Metadata.Model.BI
{
    public interface IDimInfo
    {
        List<IHieInfo> HieInfos { get; }
        List<ILevelInfo> LevelInfos { get; }
    }

    public interface IHieInfo
    {
        List<ILevelRefInfo> LevelRefs { get; }
    }

    /// <summary>
    /// A level's place in a hierarchy.
    /// </summary>
    public interface ILevelRefInfo
    {
        int Index { get; set; }
        ILevelInfo LevelInfo { get; set; }
    }

    public interface ILevelInfo
    {
        string Name { get; set; }
    }

    public class DimInfo : IDimInfo
    {
        public List<IHieInfo> HieInfos { get; } = new List<IHieInfo>();
        public List<ILevelInfo> LevelInfos { get; } = new List<ILevelInfo>();
    }

    public class HieInfo : IHieInfo
    {
        public List<ILevelRefInfo> LevelRefs { get; } = new List<ILevelRefInfo>();
    }

    public class LevelRefInfo : ILevelRefInfo
    {
        public int Index { get; set; }
        public ILevelInfo LevelInfo { get; set; }
    }

    public class LevelInfo : ILevelInfo
    {
        public string Name { get; set; }
    }
}
