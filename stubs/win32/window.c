/*
 * Stand-in for the user32 calls of the player windows that Mono on Linux lacks: GetWindowDC/ReleaseDC (Soft.Video.Windows'
 * MediaDisplayWindow paints its border through the window's DC), GetCursorPos (FullScreenForm picks the screen under the
 * pointer), ReleaseCapture and SendMessage (Soft.Core's Win32API, a borderless dialog's drag by its caption).
 * A DC here is what Mono's Graphics.FromHdc takes: a libgdiplus graphics on the X window (the control's handle is its X
 * window), drawn through a display connection of this library and flushed on ReleaseDC. The pointer comes from the X
 * server. Messages go to no window here (SendMessage answers 0, so a caption drag does not move the form) and a mouse
 * capture is the toolkit's own, so ReleaseCapture has nothing to release. libX11 and libgdiplus are found at run time
 * (both are loaded in a Mono WinForms process). Built into libsoftwin32.so by win32.targets, mapped by
 * Soft.Video.Windows.dll.config and Soft.Core.dll.config; the DllImports stay as written.
 */
#include <dlfcn.h>
#include <stdint.h>

typedef struct { int32_t x, y; } POINT;

static void *display;

static void *x11(const char *name)
{
    static void *lib;
    if (!lib)
        lib = dlopen("libX11.so.6", RTLD_LAZY);
    return lib ? dlsym(lib, name) : 0;
}

static void *gdiplus(const char *name)
{
    static void *lib;
    if (!lib)
        lib = dlopen("libgdiplus.so.0", RTLD_LAZY);
    return lib ? dlsym(lib, name) : 0;
}

static void *open_display(void)
{
    void *(*open)(const char *) = x11("XOpenDisplay");
    if (!display && open)
        display = open(0);
    return display;
}

intptr_t GetWindowDC(intptr_t hwnd)
{
    int (*create)(unsigned long, void *, void **) = gdiplus("GdipCreateFromXDrawable_linux");
    void *graphics = 0;
    if (create && open_display() && create((unsigned long)hwnd, display, &graphics) != 0)
        graphics = 0;
    return (intptr_t)graphics;
}

int ReleaseDC(intptr_t hwnd, intptr_t hdc)
{
    int (*delete_graphics)(void *) = gdiplus("GdipDeleteGraphics");
    int (*flush)(void *) = x11("XFlush");
    if (!hdc || !delete_graphics)
        return 0;
    delete_graphics((void *)hdc);
    if (flush)
        flush(display);
    return 1;
}

int GetCursorPos(POINT *point)
{
    int (*query)(void *, unsigned long, unsigned long *, unsigned long *, int *, int *, int *, int *, unsigned int *) = x11("XQueryPointer");
    unsigned long (*root)(void *) = x11("XDefaultRootWindow");
    unsigned long root_return, child;
    int x, y, wx, wy;
    unsigned int mask;
    if (!query || !root || !open_display() || !query(display, root(display), &root_return, &child, &x, &y, &wx, &wy, &mask))
        return 0;
    point->x = x;
    point->y = y;
    return 1;
}

int ReleaseCapture(void)
{
    return 1;
}

intptr_t SendMessage(intptr_t hwnd, int msg, intptr_t wparam, intptr_t lparam)
{
    return 0;
}
