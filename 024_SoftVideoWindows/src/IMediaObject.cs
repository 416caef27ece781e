namespace Soft.Video.Windows
{
    /// <summary>
    /// IMediaObject接口
    /// </summary>
    public interface IMediaObject
    {
        /// <summary>
        /// 获取
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// 获取属性
        /// </summary>
        /// <param name="key">关键字</param>
        /// <returns>属性</returns>
        string GetAttributeInfo(string key);

        /// <summary>
        /// 设置属性
        /// </summary>
        /// <param name="key">关键字</param>
        /// <param name="value">值</param>
        void SetAttributeInfo(string key, string value);
    }
}
