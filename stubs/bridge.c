/*
 * Stand-in for gdimage.dll, user32.dll and gdi32.dll under Mono: the native bridge. It is neither
 * the maker's library nor Windows'. Each export hands its arguments to the C# static method of the
 * same name in Stubs.Native (Win32Stub.dll, beside this library), which does the work. The Mono
 * symbols resolve in the running mono, so nothing is linked.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdio.h>
#include <string.h>
#include <mono/jit/jit.h>
#include <mono/metadata/assembly.h>
#include <mono/metadata/debug-helpers.h>

static MonoImage *image;

static MonoObject *invoke(const char *name, MonoMethod **method, void **args)
{
	if (*method == NULL)
	{
		char text[4096];
		if (image == NULL)
		{
			Dl_info info;
			dladdr((void *)invoke, &info);
			const char *slash = strrchr(info.dli_fname, '/');
			int dir = slash ? (int)(slash - info.dli_fname) + 1 : 0;
			snprintf(text, sizeof text, "%.*sWin32Stub.dll", dir, info.dli_fname);
			image = mono_assembly_get_image(mono_domain_assembly_open(mono_domain_get(), text));
		}
		snprintf(text, sizeof text, "Stubs.Native:%s", name);
		MonoMethodDesc *desc = mono_method_desc_new(text, 1);
		*method = mono_method_desc_search_in_image(desc, image);
		mono_method_desc_free(desc);
	}
	return mono_runtime_invoke(*method, NULL, args, NULL);
}

#define CALL(name, ...) ({ static MonoMethod *method; void *args[] = { __VA_ARGS__ }; invoke(#name, &method, args); })
#define INT(o) (*(int *)mono_object_unbox(o))
#define PTR(o) (*(void **)mono_object_unbox(o))
#define BOOL(o) (*(MonoBoolean *)mono_object_unbox(o))

static MonoString *str(const char *s)
{
	return s ? mono_string_new(mono_domain_get(), s) : NULL;
}

/* Mono's marshaller frees a returned string, so it gets a copy. */
static char *utf8(MonoObject *s)
{
	return s ? mono_string_to_utf8((MonoString *)s) : NULL;
}

/* gdimage.dll */
int RegisterGDImageClass(void) { return BOOL(CALL(RegisterGDImageClass)); }
void *ZI_CreateWindow(void *parent, int x, int y, int w, int h, int id) { return PTR(CALL(ZI_CreateWindow, &parent, &x, &y, &w, &h, &id)); }
void ZI_EventMessage(void *proc, int msg, int set) { MonoBoolean b = set != 0; CALL(ZI_EventMessage, &proc, &msg, &b); }
void ZI_SetProperty(void *ctrl, int prop, int value) { CALL(ZI_SetProperty, &ctrl, &prop, &value); }
int ZI_GetProperty(void *ctrl, int prop) { return INT(CALL(ZI_GetProperty, &ctrl, &prop)); }
int ZI_CreateImageBackground(void *ctrl, int w, int h) { return INT(CALL(ZI_CreateImageBackground, &ctrl, &w, &h)); }
int ZI_GetDC(void *ctrl) { return INT(CALL(ZI_GetDC, &ctrl)); }
void *ZI_GetBMP(void *ctrl) { return PTR(CALL(ZI_GetBMP, &ctrl)); }
void ZI_GetBitmapSize(void *bmp, int *w, int *h) { CALL(ZI_GetBitmapSize, &bmp, w, h); }
void *ZI_CreateBitmapFromFile(const char *path, int *w, int *h) { return PTR(CALL(ZI_CreateBitmapFromFile, str(path), w, h)); }
int ZD_DrawBitmapToCtrl(void *ctrl, int x, int y, void *bmp, unsigned argb, int id, int style) { return INT(CALL(ZD_DrawBitmapToCtrl, &ctrl, &x, &y, &bmp, &argb, &id, &style)); }
int ZD_DrawTextToCtrl(void *ctrl, const char *text, int x, int y, unsigned argb, const char *font, int size, int id, int style, int shadow, int orientation)
{
	return INT(CALL(ZD_DrawTextToCtrl, &ctrl, str(text), &x, &y, &argb, str(font), &size, &id, &style, &shadow, &orientation));
}
unsigned ZD_ColorARGB(unsigned char alpha, int rgb) { return INT(CALL(ZD_ColorARGB, &alpha, &rgb)); }
void ZD_SetObjectImageLabel(int id, const char *label) { CALL(ZD_SetObjectImageLabel, &id, str(label)); }
char *ZD_GetObjectImageLabel(int id) { return utf8(CALL(ZD_GetObjectImageLabel, &id)); }
void ZD_SetObjectScroll(int id, int on) { MonoBoolean b = on != 0; CALL(ZD_SetObjectScroll, &id, &b); }
int ZD_GetObjectScroll(int id) { return BOOL(CALL(ZD_GetObjectScroll, &id)); }
void ZD_UsePngOpacity(int id, int on) { MonoBoolean b = on != 0; CALL(ZD_UsePngOpacity, &id, &b); }
void ZD_GetObjectXY(int id, int *x, int *y) { CALL(ZD_GetObjectXY, &id, x, y); }
void ZD_SetObjectXY(int id, int x, int y, int redraw) { CALL(ZD_SetObjectXY, &id, &x, &y, &redraw); }
void ZD_GetObjectXYcapture(int id, int *x, int *y) { CALL(ZD_GetObjectXYcapture, &id, x, y); }
void ZD_GetObjectBound(int id, int *w, int *h) { CALL(ZD_GetObjectBound, &id, w, h); }
int ZI_MouseOverObjectID(void) { return INT(CALL(ZI_MouseOverObjectID)); }
int ZI_GetMovingSpriteID(void) { return INT(CALL(ZI_GetMovingSpriteID)); }
int ZI_GetObjectFocusID(void) { return INT(CALL(ZI_GetObjectFocusID)); }
int ZI_IsCtrlKeyPressed(void) { return BOOL(CALL(ZI_IsCtrlKeyPressed)); }
int ZI_IsShiftKeyPressed(void) { return BOOL(CALL(ZI_IsShiftKeyPressed)); }
void ZI_UpdateWindow(void *ctrl, int erase) { MonoBoolean b = erase != 0; CALL(ZI_UpdateWindow, &ctrl, &b); }

/* user32.dll */
void *GetDlgItem(void *parent, int id) { return PTR(CALL(GetDlgItem, &parent, &id)); }
int GetDlgCtrlID(void *wnd) { return INT(CALL(GetDlgCtrlID, &wnd)); }
int SetWindowLong(void *wnd, int index, int value) { return INT(CALL(SetWindowLong, &wnd, &index, &value)); }
int SetWindowText(void *wnd, const char *text) { return BOOL(CALL(SetWindowText, &wnd, str(text))); }
int GetClientRect(void *wnd, void *rect) { return BOOL(CALL(GetClientRect, &wnd, rect)); }
int MoveWindow(void *wnd, int x, int y, int w, int h, int repaint) { return BOOL(CALL(MoveWindow, &wnd, &x, &y, &w, &h, &repaint)); }
void *GetDesktopWindow(void) { return PTR(CALL(GetDesktopWindow)); }
int GetWindowDC(void *wnd) { return INT(CALL(GetWindowDC, &wnd)); }
int ReleaseDC(void *wnd, int dc) { return INT(CALL(ReleaseDC, &wnd, &dc)); }

/* gdi32.dll */
int DeleteObject(void *obj) { return BOOL(CALL(DeleteObject, &obj)); }
int BitBlt(int dst, int x, int y, int w, int h, int src, int sx, int sy, int rop) { return BOOL(CALL(BitBlt, &dst, &x, &y, &w, &h, &src, &sx, &sy, &rop)); }
