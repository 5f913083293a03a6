using GTP.Runtime.Metadata.Model;

namespace GTP.BI.Common
{
    /// <summary>
    /// 维度数据类型
    /// </summary>
    public class DataTypeHelper
    {
    }
}
