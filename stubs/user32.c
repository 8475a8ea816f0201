/*
 * Stand-in for Windows' user32.dll SendMessage, which RichTextBoxAdapter sends to the RichEdit
 * control. Windows' text layout is not rebuilt here: EM_FORMATRANGE draws nothing and answers the
 * end of the requested range, as if all of it fitted on the page; with a null lParam (free the
 * formatting cache) it answers 0. EM_SETTARGETDEVICE answers success; other messages answer 0.
 * Built by BrariRen/BrariRen.csproj into libuser32.so beside BrariRen.dll, where Mono finds it
 * before its own user32 no-op.
 */
#include <stdint.h>

#define WM_USER 1024
#define EM_FORMATRANGE (WM_USER + 57)
#define EM_SETTARGETDEVICE (WM_USER + 72)

struct rect { int32_t left, top, right, bottom; };
struct charrange { int32_t min, max; };
struct formatrange { void *hdc, *hdc_target; struct rect rc, rc_page; struct charrange chrg; };

intptr_t SendMessage(void *hwnd, int32_t msg, intptr_t wparam, intptr_t lparam)
{
	if (msg == EM_FORMATRANGE)
		return lparam ? ((struct formatrange *)lparam)->chrg.max : 0;
	if (msg == EM_SETTARGETDEVICE)
		return 1;
	return 0;
}
