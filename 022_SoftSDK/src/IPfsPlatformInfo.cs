/*
 * Declares how a caller logs into a Pfs platform by URL, then logs out.
 */
namespace Soft.SDK
{
    public interface IPfsPlatformInfo
    {
        //登录平台，并返回密钥
        PfsLoginInfo Login(string url);

        //退出平台
        void LogOut();
    }
}
