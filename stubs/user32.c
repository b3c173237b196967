/* Stand-in for the Windows clipboard-viewer calls of ClipboardWatcherForm (User32:
   SetClipboardViewer, ChangeClipboardChain, SendMessage). It registers nothing, so no
   WM_DRAWCLIPBOARD arrives; tests pass that message to the form's WndProc. */
#include <stdint.h>

void *SetClipboardViewer(void *hwnd)
{
    return 0;
}

int ChangeClipboardChain(void *hWndRemove, void *hWndNewNext)
{
    return 1;
}

intptr_t SendMessage(void *hWnd, int Msg, intptr_t wParam, intptr_t lParam)
{
    return 0;
}
