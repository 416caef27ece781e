/*
 * Stand-in for the vendor's YuvUtil.dll (Soft.Utils' YuvUtil_V2 declares its functions), which is Windows-only and not in
 * the repo. Only the function on the player window's frame path is here: Nv12ToRgb24Downward, NV12 (a Y plane, then
 * interleaved U/V at half size) to 24-bit BGR pixels row by row from the top, into a buffer whose rows are padded to
 * 4 bytes as in a locked 24-bit GDI+ bitmap; BT.601 video range. Built into libyuvutil.so by yuvutil.targets and mapped
 * by Soft.Utils.dll.config; the DllImports stay as written. The other functions stay missing.
 */
#include <stdint.h>

static uint8_t clamp(int v)
{
    return v < 0 ? 0 : v > 255 ? 255 : (uint8_t)v;
}

void Nv12ToRgb24Downward(const uint8_t *nv12, uint8_t *rgb24, int width, int height)
{
    const uint8_t *uv = nv12 + width * height;
    int stride = (width * 3 + 3) & ~3;
    for (int y = 0; y < height; y++)
    {
        uint8_t *row = rgb24 + y * stride;
        for (int x = 0; x < width; x++)
        {
            int c = 298 * (nv12[y * width + x] - 16);
            int d = uv[(y / 2) * width + (x & ~1)] - 128;
            int e = uv[(y / 2) * width + (x & ~1) + 1] - 128;
            row[x * 3] = clamp((c + 516 * d + 128) >> 8);
            row[x * 3 + 1] = clamp((c - 100 * d - 208 * e + 128) >> 8);
            row[x * 3 + 2] = clamp((c + 409 * e + 128) >> 8);
        }
    }
}
