/* Stand-in for the two user32.dll hot-key calls that MainForm makes (RegisterHotKey,
 * UnregisterHotKey), which Mono cannot reach off Windows. It keeps the registrations per window
 * and id: registering an id that the window already holds, or a key combination that another
 * registration holds, is refused with 0, as Windows does; UnregisterHotKey removes one.
 * No key press is ever delivered: there is no desktop keyboard hook here. */
#include <stddef.h>

#define MAX_HOTKEYS 256

struct hotkey { void *hwnd; int id; int modifiers; int vk; int used; };
static struct hotkey hotkeys[MAX_HOTKEYS];

int RegisterHotKey(void *hwnd, int id, int modifiers, int vk)
{
    int i, free_slot = -1;
    for (i = 0; i < MAX_HOTKEYS; i++) {
        if (!hotkeys[i].used) {
            if (free_slot < 0) free_slot = i;
            continue;
        }
        if ((hotkeys[i].hwnd == hwnd && hotkeys[i].id == id)
            || (hotkeys[i].modifiers == modifiers && hotkeys[i].vk == vk))
            return 0;
    }
    if (free_slot < 0) return 0;
    hotkeys[free_slot].hwnd = hwnd;
    hotkeys[free_slot].id = id;
    hotkeys[free_slot].modifiers = modifiers;
    hotkeys[free_slot].vk = vk;
    hotkeys[free_slot].used = 1;
    return 1;
}

int UnregisterHotKey(void *hwnd, int id)
{
    int i;
    for (i = 0; i < MAX_HOTKEYS; i++) {
        if (hotkeys[i].used && hotkeys[i].hwnd == hwnd && hotkeys[i].id == id) {
            hotkeys[i].used = 0;
            return 1;
        }
    }
    return 0;
}
