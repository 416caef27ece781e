namespace BraviVel.Model.Common
{
    /// <summary>
    /// 提示信息文本: captions and texts of the message boxes the player's screens show.
    /// </summary>
    public class MsgTextCom
    {
        public const string MsgCaptionStr1 = "提示";

        public const string MsgCaptionStr2 = "温馨提示";

        public const string MsgContentStr1 = "请设置视频保存路径！";

        public const string MsgContentStr2 = "文件名不能为空！";

        public const string MsgContentStr3 = "文件名包含非法字符！";

        /// <summary>
        /// {0}: the root of the save path, e.g. "E:\".
        /// </summary>
        public const string MsgContentFormatStr1 = "磁盘{0}不存在，请重新设置保存路径！";

        public const string MsgContentStr10 = "文件不存在";

        public const string MsgContentStr17 = "文件已被移动或删除：";

        public const string MsgContentStr22 = "请先选择操作对象！";

        public const string MsgContentStr23 = "无法打开或创建视频保存路径！";

        public const string MsgContentStr29 = "登录失败，请检查登录信息！";

        public const string MsgContentStr39 = "无法打开或创建截图保存路径！";

        public const string MsgContentStr40 = "快捷键不能为空！";

        public const string MsgContentStr41 = "快捷键设置重复！";

        public const string MsgContentStr42 = "磁盘空间不足！";

        public const string MsgContentStr43 = "FAT32格式的磁盘不能保存大于4G的文件！";
    }
}
