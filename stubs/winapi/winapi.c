/*
 * Stand-in for the Windows API functions the program imports from kernel32.dll and
 * user32.dll, for running under Mono on Linux (see src/App.config). Global hotkeys, the
 * z-order of windows and icon handles belong to the Windows host: each function here
 * reports success and does nothing.
 */
#include <stdint.h>

typedef void *HANDLE;

HANDLE CreateMutex(void *attributes, int initialOwner, const char *name) { return (HANDLE)1; }
int RegisterHotKey(HANDLE window, int id, int modifiers, int key) { return 1; }
int UnregisterHotKey(HANDLE window, int id) { return 1; }
HANDLE GetForegroundWindow(void) { return 0; }
int SetForegroundWindow(HANDLE window) { return 1; }
int DestroyIcon(HANDLE icon) { return 1; }
int ShowWindow(HANDLE window, int command) { return 1; }
int SetWindowPos(HANDLE window, HANDLE after, int x, int y, int cx, int cy, unsigned flags) { return 1; }
