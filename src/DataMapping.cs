namespace Octopus.Plugin.OfficialExport2Web
{
    /// <summary>
    /// 数据对应关系，用于从DataSource到设定Web接口数据
    /// </summary>
    class DataMapping
    {
        /// <summary>
        /// 数据源字段列名
        /// </summary>
        internal string SourceField { get; set; }
        /// <summary>
        /// 目标字段列名
        /// </summary>
        internal string TargetField { get; set; }
    }
}
