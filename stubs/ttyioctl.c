/*
 * Stand-in for the modem-control lines of a real serial port.
 *
 * Mono's SerialPort.Open sets DTR/RTS with TIOCMBIS/TIOCMBIC, which a pseudo-terminal
 * refuses ("Inappropriate ioctl for device"). Preloaded into mono, this wraps ioctl: the
 * modem-line requests TIOCMBIS, TIOCMBIC, TIOCMSET and TIOCMGET succeed even where the
 * device has no such lines (TIOCMGET then reports DTR, RTS, CTS, DSR and CD up);
 * everything else goes to the real ioctl.
 *
 * Build: gcc -shared -fPIC -o libttyioctl.so ttyioctl.c -ldl
 * Use:   LD_PRELOAD=/path/to/libttyioctl.so mono EraseManager.exe
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdarg.h>
#include <stddef.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list ap;
    void *arg;
    int ret;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (real_ioctl == NULL)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");

    ret = real_ioctl(fd, request, arg);
    if (ret == -1 && (request == TIOCMBIS || request == TIOCMBIC || request == TIOCMSET || request == TIOCMGET))
    {
        if (request == TIOCMGET && arg != NULL)
            *(int *)arg = TIOCM_DTR | TIOCM_RTS | TIOCM_CTS | TIOCM_DSR | TIOCM_CD;
        ret = 0;
    }
    return ret;
}
