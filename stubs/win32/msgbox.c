/*
 * Stand-in for the user32 calls of Soft.Utils' MessageBoxEx (the skinned message box), which Mono on Linux lacks:
 * GetClassLong and SetClassLong (the window-class style, for the drop shadow), ReleaseCapture and PostMessage (the drag
 * of the borderless box by its caption, handed to the system's move loop). Window classes, shadows and moving windows
 * belong to the X server and the window manager, which this library cannot reach: the class style reads as 0 and is not
 * set (0 is returned, as Windows does when it fails), nothing is posted (FALSE); ReleaseCapture is window.c's. So the box opens and answers
 * with no shadow, and is not moved by its caption. Built into libsoftwin32.so by stubs/win32/win32.targets and mapped by
 * Soft.Utils.dll.config; the DllImports stay.
 */
#include <stdint.h>

int GetClassLong(intptr_t hwnd, int index)
{
    return 0;
}

int SetClassLong(intptr_t hwnd, int index, int value)
{
    return 0;
}

int PostMessage(int hwnd, int msg, int wparam, int lparam)
{
    return 0;
}
