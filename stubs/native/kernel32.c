/* kernel32 stand-in (built as libkernel32.so, mapped by Mono dllmap): the library calls the programs declare,
   LoadLibrary (006, ANSI), LoadLibraryEx (009, ANSI), GetProcAddress (006, 009; ANSI name) and FreeLibrary,
   over dlopen/dlsym. A handle is a small number from a table, so it survives a 64-bit process where the caller
   keeps it in an int (006). Loading the same library again returns the same handle with one more reference;
   FreeLibrary drops one and returns false once the handle is gone (006 frees until false). Failures return 0
   and set the last error (Mono reads errno) to the Windows code: 126 module not found, 127 proc not found,
   6 invalid handle. Windows paths are taken with '\' as '/'; a bare file name is looked up in the folder of
   this library (the program's, where it is copied), then the current folder, then the system's search. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <limits.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <string.h>

#define MODULES 256
static struct { void *dl; int refs; } mods[MODULES];
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

static void *open_lib(const char *name)
{
    char file[PATH_MAX], path[2 * PATH_MAX + 2], *p;
    Dl_info self;
    void *dl;
    snprintf(file, sizeof file, "%s", name);
    for (p = file; *p; p++)
        if (*p == '\\') *p = '/';
    if (strchr(file, '/'))
        return dlopen(file, RTLD_NOW | RTLD_LOCAL);
    if (dladdr((void *)open_lib, &self) && self.dli_fname && (p = strrchr(self.dli_fname, '/'))) {
        snprintf(path, sizeof path, "%.*s/%s", (int)(p - self.dli_fname), self.dli_fname, file);
        if ((dl = dlopen(path, RTLD_NOW | RTLD_LOCAL))) return dl;
    }
    snprintf(path, sizeof path, "./%s", file);
    if ((dl = dlopen(path, RTLD_NOW | RTLD_LOCAL))) return dl;
    return dlopen(file, RTLD_NOW | RTLD_LOCAL);
}

intptr_t LoadLibraryEx(const char *name, void *file, unsigned flags)
{
    void *dl = name && *name ? open_lib(name) : NULL;
    int h, slot = 0;
    if (!dl) { errno = 126; return 0; }
    pthread_mutex_lock(&lock);
    for (h = 1; h < MODULES && mods[h].dl != dl; h++)
        if (!mods[h].dl && !slot) slot = h;
    if (h < MODULES) dlclose(dl);   /* loaded before: the table holds one dlopen reference per module */
    else if ((h = slot)) mods[h].dl = dl;
    if (h) mods[h].refs++;
    pthread_mutex_unlock(&lock);
    if (!h) { dlclose(dl); errno = 126; }
    return h;
}

intptr_t LoadLibrary(const char *name)
{
    return LoadLibraryEx(name, NULL, 0);
}

/* the handle is read as an int: 006 passes an int, 009 an IntPtr holding the same small number */
void *GetProcAddress(int h, const char *name)
{
    void *dl, *f = NULL;
    pthread_mutex_lock(&lock);
    dl = h > 0 && h < MODULES ? mods[h].dl : NULL;
    pthread_mutex_unlock(&lock);
    if (!dl) { errno = 6; return NULL; }
    if (name) f = dlsym(dl, name);
    if (!f) errno = 127;
    return f;
}

int FreeLibrary(int h)
{
    void *dl = NULL;
    int ok;
    pthread_mutex_lock(&lock);
    ok = h > 0 && h < MODULES && mods[h].dl;
    if (ok && --mods[h].refs == 0) { dl = mods[h].dl; mods[h].dl = NULL; }
    pthread_mutex_unlock(&lock);
    if (dl) dlclose(dl);
    if (!ok) errno = 6;
    return ok;
}
