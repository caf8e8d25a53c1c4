/*
 * Stand-in for the Win32 API functions that the plug-ins import from user32.dll,
 * gdi32.dll and comctl32.dll (DllImport), which Linux lacks. Plain C functions, built
 * by win32.targets into libmamuiwin32.so, to which Mono's dllmap points those DLLs.
 * There is no window manager behind them: each does nothing and returns what a call
 * on a window that ignores it would return (messages unanswered, no focus, no hook,
 * no menu, empty rectangles); GDI objects are deleted, viewport origins are kept.
 */
#include <stdint.h>
#include <string.h>

typedef intptr_t HANDLE;
typedef struct { int32_t x, y; } POINT;
typedef struct { int32_t left, top, right, bottom; } RECT;

/* user32: messages are not delivered; the answer of a window that ignores them is 0. */
intptr_t SendMessage(HANDLE hwnd, uint32_t msg, intptr_t wparam, intptr_t lparam) { return 0; }
int32_t PostMessage(HANDLE hwnd, uint32_t msg, intptr_t wparam, intptr_t lparam) { return 0; }
int32_t MessageBeep(uint32_t type) { return 1; }
HANDLE GetFocus(void) { return 0; }
HANDLE GetDesktopWindow(void) { return 0; }
HANDLE GetWindow(HANDLE hwnd, uint32_t cmd) { return 0; }
int32_t SetWindowPos(HANDLE hwnd, HANDLE after, int32_t x, int32_t y, int32_t cx, int32_t cy, uint32_t flags) { return 1; }
int32_t SystemParametersInfo(uint32_t action, uint32_t param, void *pv, uint32_t winini) { return 0; }
HANDLE GetSystemMenu(HANDLE hwnd, int32_t revert) { return 0; }
/* No system menu: the item does not exist. */
int32_t EnableMenuItem(HANDLE menu, uint32_t item, uint32_t enable) { return -1; }

/* No window positions are known: points stay as they are (offset 0). */
int32_t MapWindowPoints(HANDLE from, HANDLE to, POINT *points, uint32_t count) { return 0; }

int32_t GetWindowRect(HANDLE hwnd, RECT *rect)
{
    if (rect) memset(rect, 0, sizeof *rect);
    return 0;
}

HANDLE GetWindowDC(HANDLE hwnd) { return 0; }
int32_t ReleaseDC(HANDLE hwnd, HANDLE hdc) { return 0; }

/* Hooks are not installed. */
intptr_t SetWindowsHookEx(int32_t id, void *proc, HANDLE instance, uint32_t thread) { return 0; }
int32_t UnhookWindowsHookEx(intptr_t hook) { return 1; }
intptr_t CallNextHookEx(intptr_t hook, int32_t code, intptr_t wparam, intptr_t lparam) { return 0; }

/* gdi32 */
int32_t DeleteObject(HANDLE obj) { return 1; }

/* The viewport origin of each device context, as SetViewportOrgEx last set it. */
static struct { HANDLE hdc; POINT org; } origins[16];

int32_t SetViewportOrgEx(HANDLE hdc, int32_t x, int32_t y, POINT *old)
{
    int i, slot = -1;
    for (i = 0; i < 16; i++) {
        if (origins[i].hdc == hdc) { slot = i; break; }
        if (slot < 0 && origins[i].hdc == 0) slot = i;
    }
    if (slot < 0) slot = (int)((uintptr_t)hdc % 16);
    if (origins[slot].hdc != hdc) {
        origins[slot].hdc = hdc;
        origins[slot].org.x = origins[slot].org.y = 0;
    }
    if (old) *old = origins[slot].org;
    origins[slot].org.x = x;
    origins[slot].org.y = y;
    return 1;
}

/* comctl32: the drag image list draws nothing but lets the drag go on. */
int32_t ImageList_BeginDrag(HANDLE list, int32_t index, int32_t dx, int32_t dy) { return 1; }
int32_t ImageList_DragEnter(HANDLE hwnd, int32_t x, int32_t y) { return 1; }
int32_t ImageList_DragMove(int32_t x, int32_t y) { return 1; }
int32_t ImageList_DragLeave(HANDLE hwnd) { return 1; }
void ImageList_EndDrag(void) { }
