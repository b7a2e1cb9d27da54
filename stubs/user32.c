/* Stand-in for the Windows window manager (user32.dll): keeps the program's one window and prints
   what each call that ApplyFullscreen makes did to it. */
#include <stdio.h>

static struct
{
    int x, y, width, height, maximized;
} window = { 100, 100, 1024, 768, 0 };

int GetActiveWindow(void)
{
    printf("user32: active window 1\n");
    fflush(stdout);
    return 1;
}

int MoveWindow(int hwnd, int x, int y, int width, int height, int repaint)
{
    if (hwnd != 1)
    {
        return 0;
    }
    window.x = x;
    window.y = y;
    window.width = width;
    window.height = height;
    printf("user32: window %d moved to %d,%d, size %d x %d\n", hwnd, x, y, width, height);
    fflush(stdout);
    return 1;
}

/* 3 maximizes; any other command shows the window at its own size. Returns whether it was shown. */
int ShowWindowAsync(int hwnd, int cmdShow)
{
    if (hwnd != 1)
    {
        return 0;
    }
    window.maximized = cmdShow == 3;
    printf("user32: window %d %s\n", hwnd, window.maximized ? "maximized" : "shown at its own size");
    fflush(stdout);
    return 1;
}
