// Stand-in for the vendor's NVSSDK playback SDK (NVS), which is not in the repo and is Windows-only: it opens no
// file, so the Soft.VideoBase decoder that uses it declines every file and VideoDecoder goes on to the next one.
// Only the members Soft.VideoBase calls are here.
namespace Soft.SDK
{
    public static class NVSSDK
    {
        public static int NVS_Init() { return -1; }
        public static int NVS_Fini() { return -1; }
    }
}
