/* Stand-in for Windows' User32.dll, only the window calls renteBex.UI.exe makes: GetForegroundWindow,
   SetForegroundWindow, SetActiveWindow. Under mono a window handle is its X11 window id, so these are
   answered by the X server: the window holding the input focus, and raising / focusing a window
   (libX11.so.6, loaded at run time, on the display named by DISPLAY).
   Mono maps "user32.dll" to this library through renteBex.UI.exe.config. */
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
