/*
 * Declares how a caller logs into a PVG platform by URL, then logs out.
 */
namespace Soft.SDK
{
    public interface IPVGPlatformInfo
    {
        //登录平台，并返回密钥
        PVGLoginInfo LoginPvg(string url);

        //退出平台
        void LogOut();
    }
}
