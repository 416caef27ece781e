/*
 * Stand-in for user32's global hot keys (RegisterHotKey, UnregisterHotKey) of the screen recorder's ScreenCaptureBase,
 * which Mono on Linux lacks. A global hot key belongs to the window system, which this library cannot reach: nothing is
 * registered and both calls report failure (FALSE), as Windows does when a key cannot be had; the recorder's buttons still
 * do the hot keys' jobs. Built into libsoftwin32.so by stubs/win32/win32.targets and mapped by ScreenCaptureLib.dll.config.
 */
#include <stdint.h>

int RegisterHotKey(intptr_t hwnd, int id, unsigned int modifiers, unsigned int vk)
{
    return 0;
}

int UnregisterHotKey(intptr_t hwnd, int id)
{
    return 0;
}
