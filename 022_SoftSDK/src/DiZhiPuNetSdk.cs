/*
 * Declares a class in the SDK namespace that has no members.
 */
namespace Soft.SDK
{
    public class DiZhiPuNetSdk
    {
    }
}
