/*
 * Stand-in for the Foxit PDF DLL "fpdfsdk.dll" that PbView P/Invokes (Foxit.FPDFView), and for the
 * two Kernel32.dll calls of PbViewDoc (LoadLibrary / FreeLibrary). Built with gcc over PDFium's
 * native library (NuGet bblanchon.PDFium.Linux); PbView.dll.config maps both DLL names here.
 * Only the functions PbView calls are exported. FPDF_UnlockDLL accepts the call and unlocks nothing.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdint.h>
#include <string.h>
#include <strings.h>
#include "fpdfview.h"

/* PDFium's own functions of the same names as ours are reached through its library handle. */
static void *pdfium(void)
{
	static void *h;
	Dl_info info;
	if (!h && dladdr((void *)&FPDFBitmap_Create, &info))
		h = dlopen(info.dli_fname, RTLD_NOW | RTLD_NOLOAD);
	return h;
}
#define REAL(name) ((__typeof__(&name))dlsym(pdfium(), #name))

void FPDF_InitLibrary(void *hInstance)
{
	((void (*)(void))dlsym(pdfium(), "FPDF_InitLibrary"))();
}

void FPDF_UnlockDLL(const char *license_id, const char *unlock_code)
{
}

FPDF_DOCUMENT FPDF_LoadDocument(FPDF_STRING file_path, FPDF_BYTESTRING password)
{
	return REAL(FPDF_LoadDocument)(file_path, password);
}

int FPDF_GetPageCount(FPDF_DOCUMENT document)
{
	return REAL(FPDF_GetPageCount)(document);
}

FPDF_PAGE FPDF_LoadPage(FPDF_DOCUMENT document, int page_index)
{
	return REAL(FPDF_LoadPage)(document, page_index);
}

void FPDF_ClosePage(FPDF_PAGE page)
{
	REAL(FPDF_ClosePage)(page);
}

void FPDF_CloseDocument(FPDF_DOCUMENT document)
{
	REAL(FPDF_CloseDocument)(document);
}

typedef void (*PageSizeCallback)(int page, double w, double h);

void FPDF_EnumPageSize(FPDF_DOCUMENT document, PageSizeCallback callback)
{
	int n = REAL(FPDF_GetPageCount)(document);
	for (int i = 0; i < n; i++) {
		double w = 0, h = 0;
		if (FPDF_GetPageSizeByIndex(document, i, &w, &h))
			callback(i, w, h);
	}
}

/* libgdiplus: under mono Graphics.GetHdc hands out the GpGraphics pointer itself. */
typedef int (*GdipFn)();
static GdipFn gdip(const char *name)
{
	static void *h;
	if (!h)
		h = dlopen("libgdiplus.so.0", RTLD_NOW);
	return h ? (GdipFn)dlsym(h, name) : 0;
}

#define PixelFormat32bppARGB 0x0026200A

/* Renders the page into an FPDF bitmap and draws it on the graphics behind hdc at device pixels. */
void FPDF_RenderPage(void *hdc, FPDF_PAGE page, int start_x, int start_y, int size_x, int size_y,
	int rotate, int flags)
{
	if (!hdc || !page || size_x <= 0 || size_y <= 0)
		return;
	FPDF_BITMAP bitmap = FPDFBitmap_Create(size_x, size_y, 1);
	if (!bitmap)
		return;
	FPDFBitmap_FillRect(bitmap, 0, 0, size_x, size_y, 0xFFFFFFFF);
	FPDF_RenderPageBitmap(bitmap, page, 0, 0, size_x, size_y, rotate, flags);

	void *image = 0, *matrix = 0, *dc = 0;
	/* The graphics is busy while its HDC is out: hand it back for the draw and take it again. */
	gdip("GdipReleaseDC")(hdc, hdc);
	if (gdip("GdipCreateBitmapFromScan0")(size_x, size_y, FPDFBitmap_GetStride(bitmap),
		PixelFormat32bppARGB, FPDFBitmap_GetBuffer(bitmap), &image) == 0) {
		/* An HDC knows no world transform: draw at device pixels, then restore it. */
		gdip("GdipCreateMatrix")(&matrix);
		gdip("GdipGetWorldTransform")(hdc, matrix);
		gdip("GdipResetWorldTransform")(hdc);
		gdip("GdipDrawImageRectI")(hdc, image, start_x, start_y, size_x, size_y);
		gdip("GdipSetWorldTransform")(hdc, matrix);
		gdip("GdipDeleteMatrix")(matrix);
		gdip("GdipDisposeImage")(image);
	}
	gdip("GdipGetDC")(hdc, &dc);
	FPDFBitmap_Destroy(bitmap);
}

/* Kernel32.dll LoadLibrary: fpdfsdk.dll is this library; any other name is dlopen'ed. */
void *LoadLibrary(const char *name)
{
	const char *base = name;
	for (const char *p = name; p && *p; p++)
		if (*p == '/' || *p == '\\')
			base = p + 1;
	if (base && strcasecmp(base, "fpdfsdk.dll") == 0) {
		Dl_info info;
		if (dladdr((void *)&LoadLibrary, &info))
			return dlopen(info.dli_fname, RTLD_NOW);
		return 0;
	}
	return name ? dlopen(name, RTLD_NOW) : 0;
}

int FreeLibrary(void *module)
{
	return module && dlclose(module) == 0;
}
