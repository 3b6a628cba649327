/* Stand-in for Windows' shell32.dll on Mono (SHGetKnownFolderPath, asked only for the Downloads folder): answers
   $XDG_DOWNLOAD_DIR, else $HOME/Downloads, made when absent, as a UTF-16 string that Marshal.FreeCoTaskMem frees.
   Built by 003's project as libshell32.so beside the exe. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

int SHGetKnownFolderPath(const void *id, int flags, void *token, unsigned short **path)
{
    char buf[4096];
    const char *dir = getenv("XDG_DOWNLOAD_DIR");
    if (dir == NULL || *dir == 0)
    {
        const char *home = getenv("HOME");
        snprintf(buf, sizeof buf, "%s/Downloads", home ? home : "/tmp");
        dir = buf;
    }
    mkdir(dir, 0755);
    size_t n = strlen(dir);
    unsigned short *w = malloc((n + 1) * sizeof *w);
    for (size_t i = 0; i <= n; i++)
        w[i] = (unsigned char)dir[i];
    *path = w;
    return 0;
}
