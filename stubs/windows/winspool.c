/*
 * Stand-in for the entry points of Windows' print spooler (winspool.drv) that the print settings
 * reach, doing the work with the spooler Linux has, CUPS (its libcups, loaded when first needed):
 * GetDefaultPrinter gives the name of CUPS's default destination and SetDefaultPrinter makes the
 * named destination the default (as `lpoptions -d` does). As on Windows, a buffer too small (or
 * none) fails with ERROR_INSUFFICIENT_BUFFER and the size needed, in characters with the
 * terminator; no default printer fails with ERROR_FILE_NOT_FOUND and an unknown printer with
 * ERROR_INVALID_PRINTER_NAME.
 */
#include <dlfcn.h>
#include <errno.h>
#include <stddef.h>
#include <string.h>

#define ERROR_FILE_NOT_FOUND 2
#define ERROR_INSUFFICIENT_BUFFER 122
#define ERROR_INVALID_PRINTER_NAME 1801

typedef struct { char *name, *value; } cups_option_t;
typedef struct { char *name, *instance; int is_default; int num_options; cups_option_t *options; } cups_dest_t;

static struct {
    int (*get_dests)(cups_dest_t **dests);
    int (*set_dests2)(void *http, int num_dests, cups_dest_t *dests);
    void (*free_dests)(int num_dests, cups_dest_t *dests);
} cups;

static int load_cups(void)
{
    void *lib;
    if (cups.get_dests != NULL)
        return 1;
    lib = dlopen("libcups.so.2", RTLD_NOW);
    if (lib == NULL)
        return 0;
    cups.set_dests2 = (int (*)(void *, int, cups_dest_t *))dlsym(lib, "cupsSetDests2");
    cups.free_dests = (void (*)(int, cups_dest_t *))dlsym(lib, "cupsFreeDests");
    cups.get_dests = (int (*)(cups_dest_t **))dlsym(lib, "cupsGetDests");
    return cups.get_dests != NULL && cups.set_dests2 != NULL && cups.free_dests != NULL;
}

int GetDefaultPrinter(char *buffer, unsigned int *size)
{
    cups_dest_t *dests = NULL;
    int i, n, result = 0;
    unsigned int needed;
    if (size == NULL || !load_cups()) {
        errno = ERROR_FILE_NOT_FOUND;
        return 0;
    }
    n = cups.get_dests(&dests);
    errno = ERROR_FILE_NOT_FOUND;
    for (i = 0; i < n; i++) {
        if (!dests[i].is_default || dests[i].instance != NULL)
            continue;
        needed = (unsigned int)strlen(dests[i].name) + 1;
        if (buffer == NULL || *size < needed) {
            errno = ERROR_INSUFFICIENT_BUFFER;
        } else {
            memcpy(buffer, dests[i].name, needed);
            result = 1;
        }
        *size = needed;
        break;
    }
    cups.free_dests(n, dests);
    return result;
}

int SetDefaultPrinter(const char *name)
{
    cups_dest_t *dests = NULL;
    int i, n, found = 0, result = 0;
    if (name == NULL || *name == '\0' || !load_cups()) {
        errno = ERROR_INVALID_PRINTER_NAME;
        return 0;
    }
    n = cups.get_dests(&dests);
    for (i = 0; i < n; i++)
        if (dests[i].instance == NULL && strcmp(dests[i].name, name) == 0)
            found = 1;
    if (found) {
        for (i = 0; i < n; i++)
            dests[i].is_default = dests[i].instance == NULL && strcmp(dests[i].name, name) == 0;
        result = cups.set_dests2(NULL, n, dests) == 0;
    }
    if (!result)
        errno = ERROR_INVALID_PRINTER_NAME;
    cups.free_dests(n, dests);
    return result;
}
