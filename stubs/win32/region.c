/*
 * Stand-in for the Windows window-region calls of Soft.Controls.UC's ModernColorButton (gdi32 CreateRoundRectRgn and
 * DeleteObject, user32 SetWindowRgn), which Mono on Linux lacks. Shaping a window belongs to the window system, which
 * this library cannot reach: no region is made (CreateRoundRectRgn answers NULL, as Windows does when it fails),
 * SetWindowRgn leaves the window rectangular and reports failure, DeleteObject has nothing to free. Built into
 * libsoftwin32.so by stubs/win32/win32.targets and mapped by Soft.Controls.UC.dll.config; the DllImports stay.
 */
#include <stdint.h>

int CreateRoundRectRgn(int x1, int y1, int x2, int y2, int w, int h)
{
    return 0;
}

int SetWindowRgn(intptr_t hwnd, int hrgn, int redraw)
{
    return 0;
}

int DeleteObject(intptr_t object)
{
    return 0;
}
