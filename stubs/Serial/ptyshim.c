/* Stand-in for a serial adapter's modem lines (DTR/RTS), loaded with LD_PRELOAD.
 * Mono's SerialPort.Open() sets DTR/RTS through TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC,
 * which a Linux pseudo-terminal refuses with ENOTTY; this answers those requests
 * with success (TIOCMGET: no lines set) so that a pty can stand in for /dev/ttyUSB0. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, void *);
    va_list ap;
    void *arg;
    int rc;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
    rc = real_ioctl(fd, request, arg);
    if (rc == -1 && errno == ENOTTY &&
        (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)) {
        if (request == TIOCMGET)
            *(int *)arg = 0;
        return 0;
    }
    return rc;
}
