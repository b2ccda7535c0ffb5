/*
 * Stand-in for two Windows DLLs that the program calls and Linux lacks; Mono maps them here by
 * the <dllmap> entries in Soltavel.exe.config.
 *
 * winInet.dll InternetGetConnectedState: reports the machine's real connection. An interface
 * that is up and running and is not the loopback counts as a LAN connection.
 *
 * user32.dll RegisterHotKey / UnregisterHotKey: a plain stand-in. There is no Windows message
 * loop to deliver WM_HOTKEY, so it only keeps the registered (window, id) pairs and, as Windows
 * does, refuses a second registration of the same id on the same window.
 */
#include <ifaddrs.h>
#include <net/if.h>
#include <stdint.h>
#include <stdlib.h>

#define INTERNET_CONNECTION_LAN 2

int InternetGetConnectedState(int *flags, int reserved)
{
    struct ifaddrs *list, *i;
    int connected = 0;
    (void)reserved;
    if (getifaddrs(&list) == 0) {
        for (i = list; i != NULL; i = i->ifa_next) {
            if (i->ifa_addr != NULL && (i->ifa_flags & IFF_UP) && (i->ifa_flags & IFF_RUNNING) && !(i->ifa_flags & IFF_LOOPBACK))
                connected = 1;
        }
        freeifaddrs(list);
    }
    if (flags != NULL)
        *flags = connected ? INTERNET_CONNECTION_LAN : 0;
    return connected;
}

struct hotkey {
    intptr_t window;
    int id;
    struct hotkey *next;
};

static struct hotkey *hotkeys = NULL;

int RegisterHotKey(intptr_t window, int id, unsigned int modifiers, unsigned int key)
{
    struct hotkey *h;
    (void)modifiers;
    (void)key;
    for (h = hotkeys; h != NULL; h = h->next) {
        if (h->window == window && h->id == id)
            return 0;
    }
    h = malloc(sizeof *h);
    if (h == NULL)
        return 0;
    h->window = window;
    h->id = id;
    h->next = hotkeys;
    hotkeys = h;
    return 1;
}

int UnregisterHotKey(intptr_t window, int id)
{
    struct hotkey **p, *h;
    for (p = &hotkeys; *p != NULL; p = &(*p)->next) {
        if ((*p)->window == window && (*p)->id == id) {
            h = *p;
            *p = h->next;
            free(h);
            return 1;
        }
    }
    return 0;
}
