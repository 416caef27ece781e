/*
 * Delegate type for a callback that takes one argument of type T and returns nothing.
 */
namespace Soft.Core
{
    public delegate void BackgroundMethodInvoker<T>(T obj);
}
