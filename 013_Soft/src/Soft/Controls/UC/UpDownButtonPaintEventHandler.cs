namespace Soft.Controls.UC
{
    /// <summary>
    /// 调节按钮绘制事件
    /// </summary>
    /// <param name="sender">事件发送者</param>
    /// <param name="e">时间参数</param>
    public delegate void UpDownButtonPaintEventHandler(object sender, UpDownButtonPaintEventArgs e);
}
