/* Stand-in for Windows' Winspool.drv, only GetDefaultPrinter and AddPrinter. GetDefaultPrinter, which PrintServer.Core's PdfPrint calls,
   answers CUPS' default destination (cupsGetDefault from libcups.so.2, loaded at run time);
   and AddPrinter, which renteBex.dll's renteBexPort.CheckPrinters calls for "renteBex PDF".
   Mono maps "Winspool.drv" to this library through PrintServer.Core.dll.config and renteBex.dll.config. */
#include <dlfcn.h>
#include <string.h>

typedef const char *(*cups_get_default_fn)(void);

/* BOOL GetDefaultPrinter(LPSTR buffer, LPDWORD size): *size counts the terminating null. */
int GetDefaultPrinter(char *buffer, int *size)
{
    static cups_get_default_fn get_default = 0;
    const char *name;
    int needed;

    if (!size)
        return 0;
    if (!get_default) {
        void *lib = dlopen("libcups.so.2", RTLD_NOW);
        if (!lib)
            return 0;
        get_default = (cups_get_default_fn)dlsym(lib, "cupsGetDefault");
        if (!get_default)
            return 0;
    }
    name = get_default();
    if (!name || !*name)
        return 0;
    needed = (int)strlen(name) + 1;
    if (!buffer || *size < needed) {
        *size = needed;
        return 0;
    }
    memcpy(buffer, name, needed);
    *size = needed;
    return 1;
}

/* HANDLE AddPrinter(LPTSTR server, DWORD level, LPBYTE printer): the renteBex PDF printer driver is not
   installed here, so the printer cannot be added: NULL, as Windows answers without the driver. */
void *AddPrinter(const char *server, unsigned int level, void *printer)
{
    return 0;
}
