/* Stand-in for user32.dll's GetLastInputInfo, which IdleDetect calls. Mono finds it as
   libuser32.so. The time of the last input comes from the X server's idle time (XScreenSaver
   extension), given on the clock of Mono's Environment.TickCount, CLOCK_MONOTONIC in ms. */
#include <stdint.h>
#include <time.h>
#include <X11/Xlib.h>
#include <X11/extensions/scrnsaver.h>

typedef struct {
    uint32_t cbSize;
    uint32_t dwTime;
} LASTINPUTINFO;

int GetLastInputInfo(LASTINPUTINFO *info)
{
    static Display *display;
    static XScreenSaverInfo *saver;
    struct timespec now;
    if (!display && !(display = XOpenDisplay(NULL)))
        return 0;
    if (!saver && !(saver = XScreenSaverAllocInfo()))
        return 0;
    if (!XScreenSaverQueryInfo(display, DefaultRootWindow(display), saver))
        return 0;
    clock_gettime(CLOCK_MONOTONIC, &now);
    info->dwTime = (uint32_t)((uint64_t)now.tv_sec * 1000 + now.tv_nsec / 1000000 - saver->idle);
    return 1;
}
