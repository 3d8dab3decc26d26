/*
 * Stand-in for the two user32 functions Form1 imports to close its wait box
 * (Form1.WaitMessageBox.EndWork): FindWindow and PostMessage, on Mono's X11 WinForms.
 *
 * FindWindow(className, windowName): the shown top-level X window whose title is
 * windowName (className is ignored); its X window id is the handle, 0 when none.
 * PostMessage(hWnd, msg, wParam, lParam): asks that window to close the way the window's
 * close button does (WM_DELETE_WINDOW), so the blocked MessageBox.Show returns; nonzero
 * when sent. Mono passes CharSet.Auto strings as UTF-8 char* on Linux.
 * SendMessage is left out on purpose: it keeps resolving to Mono's own.
 *
 * Build: gcc -shared -fPIC -o libuser32stub.so user32.c -lX11
 * Map in EraseManager.exe.config:
 *   <dllmap dll="user32.dll">
 *     <dllentry dll="libuser32stub.so" name="FindWindow" target="FindWindow"/>
 *     <dllentry dll="libuser32stub.so" name="PostMessage" target="PostMessage"/>
 *   </dllmap>
 */
#include <stdint.h>
#include <string.h>
#include <X11/Xlib.h>

/* Searches the children of w, and one level below them for windows a window manager reparented. */
static Window FindTitled(Display *display, Window w, const char *title, int depth)
{
    Window root, parent, *children = NULL, found = 0;
    unsigned int count = 0, i;
    XWindowAttributes attributes;
    char *name;

    if (!XQueryTree(display, w, &root, &parent, &children, &count))
        return 0;
    for (i = count; i-- > 0 && found == 0;)
    {
        name = NULL;
        if (XFetchName(display, children[i], &name) && name != NULL)
        {
            if (strcmp(name, title) == 0 && XGetWindowAttributes(display, children[i], &attributes) && attributes.map_state == IsViewable)
                found = children[i];
            XFree(name);
        }
        if (found == 0 && depth > 0)
            found = FindTitled(display, children[i], title, depth - 1);
    }
    if (children != NULL)
        XFree(children);
    return found;
}

intptr_t FindWindow(const char *lpClassName, const char *lpWindowName)
{
    Display *display;
    Window found;

    (void)lpClassName;
    if (lpWindowName == NULL || (display = XOpenDisplay(NULL)) == NULL)
        return 0;
    found = FindTitled(display, DefaultRootWindow(display), lpWindowName, 1);
    XCloseDisplay(display);
    return (intptr_t)found;
}

int PostMessage(intptr_t hWnd, int msg, intptr_t wParam, intptr_t lParam)
{
    Display *display;
    XEvent event;
    Status sent;

    (void)msg; (void)wParam; (void)lParam;
    if (hWnd == 0 || (display = XOpenDisplay(NULL)) == NULL)
        return 0;
    memset(&event, 0, sizeof(event));
    event.xclient.type = ClientMessage;
    event.xclient.window = (Window)hWnd;
    event.xclient.message_type = XInternAtom(display, "WM_PROTOCOLS", False);
    event.xclient.format = 32;
    event.xclient.data.l[0] = (long)XInternAtom(display, "WM_DELETE_WINDOW", False);
    event.xclient.data.l[1] = CurrentTime;
    sent = XSendEvent(display, (Window)hWnd, False, NoEventMask, &event);
    XCloseDisplay(display);
    return sent != 0;
}
