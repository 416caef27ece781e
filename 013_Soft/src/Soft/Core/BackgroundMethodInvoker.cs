namespace Soft.Core
{
    /// <summary>
    /// 后台工作线程执行的方法
    /// </summary>
    /// <typeparam name="T">泛型参数</typeparam>
    /// <param name="obj">参数</param>
    public delegate void BackgroundMethodInvoker<T>(T obj);
}
