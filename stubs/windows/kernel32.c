/*
 * Stand-in for the entry points of Windows' kernel32.dll that the programs reach and Mono does not
 * serve, doing the work with what Linux has:
 * - LoadLibrary/GetProcAddress load a library and find its exports through dlopen/dlsym. A
 *   Windows name "X.dll" (or "X") is taken as the Linux library libX.so: in the folder the name
 *   gives, else beside the program (the folder of this stand-in, which is built there, as the
 *   stand-ins of the analyzers' libraries are), else where the system looks.
 * - GetModuleHandle gives the handle of the program itself (NULL or its own name) or of a library
 *   already loaded, else NULL.
 * - GetPrivateProfileString reads a value from the INI file it is given (backslashes in the path
 *   taken as slashes; section and key names compared ignoring case, the value trimmed of blanks
 *   and of one pair of enclosing quotes), else copies the default (trimmed of trailing blanks);
 *   it returns the number of characters copied, cutting to the buffer's size less one.
 * - SetThreadExecutionState keeps the calling thread's execution state and returns the previous
 *   one; there is no power management here to tell.
 */
#define _GNU_SOURCE
#include <ctype.h>
#include <dlfcn.h>
#include <limits.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define ES_CONTINUOUS 0x80000000u

static __thread unsigned int execution_state = ES_CONTINUOUS;

unsigned int SetThreadExecutionState(unsigned int flags)
{
    unsigned int previous = execution_state;
    if (flags & ES_CONTINUOUS)
        execution_state = flags;
    return previous;
}

/* Copies a Windows path, taking backslashes as slashes. */
static void unix_path(char *dst, size_t size, const char *src)
{
    size_t i;
    for (i = 0; src[i] != '\0' && i + 1 < size; i++)
        dst[i] = src[i] == '\\' ? '/' : src[i];
    dst[i] = '\0';
}

/* The Linux file of the Windows library named: <folder>/lib<X>.so for "<folder>\X.dll". */
static void linux_library_path(char *dst, size_t size, const char *name, int beside_program)
{
    char path[PATH_MAX], folder[PATH_MAX] = "";
    char *base, *ext;
    Dl_info self;
    unix_path(path, sizeof path, name);
    base = strrchr(path, '/');
    if (base != NULL) {
        *base++ = '\0';
        snprintf(folder, sizeof folder, "%s/", path);
    } else {
        base = path;
        if (beside_program && dladdr((void *)linux_library_path, &self) && self.dli_fname != NULL
            && strrchr(self.dli_fname, '/') != NULL) {
            snprintf(folder, sizeof folder, "%s", self.dli_fname);
            strrchr(folder, '/')[1] = '\0';
        }
    }
    ext = strrchr(base, '.');
    if (ext != NULL && strcasecmp(ext, ".dll") == 0)
        *ext = '\0';
    snprintf(dst, size, "%slib%s.so", folder, base);
}

void *LoadLibrary(const char *name)
{
    char path[PATH_MAX];
    void *module;
    if (name == NULL)
        return NULL;
    linux_library_path(path, sizeof path, name, 1);
    module = dlopen(path, RTLD_NOW);
    if (module == NULL && strpbrk(name, "/\\") == NULL) {
        linux_library_path(path, sizeof path, name, 0);
        module = dlopen(path, RTLD_NOW);
    }
    return module;
}

void *GetProcAddress(void *module, const char *name)
{
    if (module == NULL || name == NULL)
        return NULL;
    return dlsym(module, name);
}

/* Whether the name is the program's: the basename of one of the process's command-line words
 * (under Mono the program's .exe is one of them). */
static int is_program_name(const char *name)
{
    char args[8192];
    const char *arg, *base;
    size_t length;
    FILE *f = fopen("/proc/self/cmdline", "r");
    if (f == NULL)
        return 0;
    length = fread(args, 1, sizeof args - 1, f);
    fclose(f);
    args[length] = '\0';
    for (arg = args; arg < args + length; arg += strlen(arg) + 1) {
        base = strrchr(arg, '/') != NULL ? strrchr(arg, '/') + 1 : arg;
        if (strcasecmp(base, name) == 0)
            return 1;
    }
    return 0;
}

void *GetModuleHandle(const char *name)
{
    char path[PATH_MAX];
    void *module;
    if (name == NULL || is_program_name(name))
        return dlopen(NULL, RTLD_LAZY);
    linux_library_path(path, sizeof path, name, 1);
    module = dlopen(path, RTLD_LAZY | RTLD_NOLOAD);
    if (module == NULL && strpbrk(name, "/\\") == NULL) {
        linux_library_path(path, sizeof path, name, 0);
        module = dlopen(path, RTLD_LAZY | RTLD_NOLOAD);
    }
    /* GetModuleHandle takes no reference: the library stays loaded by its earlier load. */
    if (module != NULL)
        dlclose(module);
    return module;
}

static char *trim(char *s)
{
    char *end;
    while (isspace((unsigned char)*s))
        s++;
    end = s + strlen(s);
    while (end > s && isspace((unsigned char)end[-1]))
        *--end = '\0';
    return s;
}

static int copy_out(char *ret, int size, const char *value)
{
    int n = (int)strlen(value);
    if (ret == NULL || size <= 0)
        return 0;
    if (n > size - 1)
        n = size - 1;
    memcpy(ret, value, (size_t)n);
    ret[n] = '\0';
    return n;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *ret, int size, const char *file)
{
    char path[PATH_MAX], line[4096], fallback[4096];
    char *s, *eq, *value;
    size_t n;
    int in_section = 0;
    FILE *f = NULL;
    if (section != NULL && key != NULL && file != NULL) {
        unix_path(path, sizeof path, file);
        f = fopen(path, "r");
    }
    while (f != NULL && fgets(line, sizeof line, f) != NULL) {
        s = trim(line);
        if (*s == '[') {
            if ((eq = strchr(s, ']')) != NULL)
                *eq = '\0';
            in_section = strcasecmp(trim(s + 1), section) == 0;
        } else if (in_section && *s != ';' && (eq = strchr(s, '=')) != NULL) {
            *eq = '\0';
            if (strcasecmp(trim(s), key) != 0)
                continue;
            value = trim(eq + 1);
            n = strlen(value);
            if (n >= 2 && (value[0] == '"' || value[0] == '\'') && value[n - 1] == value[0]) {
                value[n - 1] = '\0';
                value++;
            }
            fclose(f);
            return copy_out(ret, size, value);
        }
    }
    if (f != NULL)
        fclose(f);
    snprintf(fallback, sizeof fallback, "%s", def != NULL ? def : "");
    n = strlen(fallback);
    while (n > 0 && fallback[n - 1] == ' ')
        fallback[--n] = '\0';
    return copy_out(ret, size, fallback);
}
