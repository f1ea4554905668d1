/* Stand-in for shell32.dll's SHGetFileInfo, which ShellIcon calls for a hit's icon. Mono finds it
   as libshell32.so. This desktop has no shell icons: it finds none and leaves hIcon 0, so the hit
   shows without one. */
#include <stdint.h>
#include <string.h>

typedef struct {
    void *hIcon;
    int32_t iIcon;
    uint32_t dwAttributes;
} SHFILEINFO_HEAD;

uintptr_t SHGetFileInfo(const char *path, uint32_t attributes, SHFILEINFO_HEAD *info, uint32_t size, uint32_t flags)
{
    (void)path; (void)attributes; (void)flags;
    if (info && size >= sizeof *info)
        memset(info, 0, sizeof *info);
    return 0;
}
