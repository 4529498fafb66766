/*
 * Stand-in for the entry points of Windows' user32.dll that Mono's own user32 (libMonoSupportW,
 * serving Windows Forms) does not export. There is no Windows window manager here:
 * DisableProcessWindowsGhosting does nothing (no window is ever ghosted); GetComboBoxInfo fails
 * (FALSE), leaving the caller's structure as it is, since a combo box here has no native edit
 * window; SetWindowsHookEx installs no hook and returns NULL, "not installed"; ReleaseCapture
 * succeeds, since no native capture is held; SendMessage delivers nothing and returns 0, as for a
 * message no window handles, since Mono's windows have no native window procedure to call (so a
 * window dragged by SC_MOVE stays where it is); RegisterHotKey/UnregisterHotKey keep the
 * registrations (a combination already registered, or an id registered twice, fails as on
 * Windows), but no key press is ever turned into WM_HOTKEY.
 */
#include <errno.h>
#include <pthread.h>
#include <stdint.h>

#define ERROR_HOTKEY_ALREADY_REGISTERED 1409
#define ERROR_HOTKEY_NOT_REGISTERED 1419
#define MAX_HOTKEYS 64

void DisableProcessWindowsGhosting(void) { }

int GetComboBoxInfo(void *hwnd, void *info) { return 0; }

void *SetWindowsHookEx(int idHook, void *proc, void *module, unsigned int threadId) { return 0; }

int ReleaseCapture(void) { return 1; }

intptr_t SendMessage(void *hwnd, unsigned int msg, intptr_t wparam, intptr_t lparam) { return 0; }

static struct { void *hwnd; int id; unsigned int mods; unsigned int vk; int used; } hotkeys[MAX_HOTKEYS];
static pthread_mutex_t hotkeys_lock = PTHREAD_MUTEX_INITIALIZER;

int RegisterHotKey(void *hwnd, int id, unsigned int mods, unsigned int vk)
{
    int i, free_slot = -1, result = 0;
    pthread_mutex_lock(&hotkeys_lock);
    for (i = 0; i < MAX_HOTKEYS; i++) {
        if (!hotkeys[i].used) {
            if (free_slot < 0)
                free_slot = i;
        } else if ((hotkeys[i].hwnd == hwnd && hotkeys[i].id == id)
                   || (hotkeys[i].mods == mods && hotkeys[i].vk == vk)) {
            free_slot = -2;
            break;
        }
    }
    if (free_slot >= 0) {
        hotkeys[free_slot].hwnd = hwnd;
        hotkeys[free_slot].id = id;
        hotkeys[free_slot].mods = mods;
        hotkeys[free_slot].vk = vk;
        hotkeys[free_slot].used = 1;
        result = 1;
    } else {
        errno = ERROR_HOTKEY_ALREADY_REGISTERED;
    }
    pthread_mutex_unlock(&hotkeys_lock);
    return result;
}

int UnregisterHotKey(void *hwnd, int id)
{
    int i, result = 0;
    pthread_mutex_lock(&hotkeys_lock);
    for (i = 0; i < MAX_HOTKEYS; i++) {
        if (hotkeys[i].used && hotkeys[i].hwnd == hwnd && hotkeys[i].id == id) {
            hotkeys[i].used = 0;
            result = 1;
            break;
        }
    }
    if (!result)
        errno = ERROR_HOTKEY_NOT_REGISTERED;
    pthread_mutex_unlock(&hotkeys_lock);
    return result;
}
