/* Stand-in for Windows' User32.dll, only the calls renteBex.UI.exe makes (GetForegroundWindow,
   SetForegroundWindow, SetActiveWindow) and RalveLia.dll's mouse_event. Under mono a window handle is its X11
   window id, so these are answered by the X server: the window holding the input focus, raising / focusing a
   window (libX11.so.6, loaded at run time, on the display named by DISPLAY), and synthetic mouse buttons
   (XTEST, libXtst.so.6). Mono maps "user32.dll" to this library through renteBex.UI.exe.config and
   RalveLia.dll.config. */
#include <dlfcn.h>
#include <stddef.h>

typedef void *(*open_display_fn)(const char *);
typedef int (*get_input_focus_fn)(void *, unsigned long *, int *);
typedef int (*set_input_focus_fn)(void *, unsigned long, int, unsigned long);
typedef int (*raise_window_fn)(void *, unsigned long);
typedef int (*flush_fn)(void *);

static void *display;
static get_input_focus_fn get_input_focus;
static set_input_focus_fn set_input_focus;
static raise_window_fn raise_window;
static flush_fn flush;

static int init(void)
{
    void *lib;
    open_display_fn open_display;
    if (display)
        return 1;
    lib = dlopen("libX11.so.6", RTLD_NOW);
    if (!lib)
        return 0;
    open_display = (open_display_fn)dlsym(lib, "XOpenDisplay");
    get_input_focus = (get_input_focus_fn)dlsym(lib, "XGetInputFocus");
    set_input_focus = (set_input_focus_fn)dlsym(lib, "XSetInputFocus");
    raise_window = (raise_window_fn)dlsym(lib, "XRaiseWindow");
    flush = (flush_fn)dlsym(lib, "XFlush");
    if (!open_display || !get_input_focus || !set_input_focus || !raise_window || !flush)
        return 0;
    display = open_display(NULL);
    return display != NULL;
}

/* HWND GetForegroundWindow(void): the window with the input focus, NULL when there is none. */
void *GetForegroundWindow(void)
{
    unsigned long focus = 0;
    int revert = 0;
    if (!init())
        return NULL;
    get_input_focus(display, &focus, &revert);
    return focus > 1 ? (void *)focus : NULL; /* 0 = None, 1 = PointerRoot */
}

/* HWND SetActiveWindow(HWND): gives the window the input focus; answers the window that had it. */
void *SetActiveWindow(void *hwnd)
{
    void *previous = GetForegroundWindow();
    if (!display || !hwnd)
        return NULL;
    set_input_focus(display, (unsigned long)hwnd, 2 /* RevertToParent */, 0 /* CurrentTime */);
    flush(display);
    return previous;
}

/* BOOL SetForegroundWindow(HWND): raises the window and gives it the input focus. */
int SetForegroundWindow(void *hwnd)
{
    if (!init() || !hwnd)
        return 0;
    raise_window(display, (unsigned long)hwnd);
    set_input_focus(display, (unsigned long)hwnd, 2, 0);
    flush(display);
    return 1;
}

/* void mouse_event(dwFlags, dx, dy, dwData, dwExtraInfo): the left and right button flags (LEFTDOWN 2, LEFTUP 4,
   RIGHTDOWN 8, RIGHTUP 16) become button presses and releases where the pointer is. */
void mouse_event(unsigned int flags, unsigned int dx, unsigned int dy, unsigned int data, void *extra)
{
    typedef int (*fake_button_fn)(void *, unsigned int, int, unsigned long);
    static fake_button_fn fake_button;
    if (!init())
        return;
    if (!fake_button)
    {
        void *lib = dlopen("libXtst.so.6", RTLD_NOW);
        if (!lib || !(fake_button = (fake_button_fn)dlsym(lib, "XTestFakeButtonEvent")))
            return;
    }
    if (flags & 2) fake_button(display, 1, 1, 0);
    if (flags & 4) fake_button(display, 1, 0, 0);
    if (flags & 8) fake_button(display, 3, 1, 0);
    if (flags & 16) fake_button(display, 3, 0, 0);
    flush(display);
}
