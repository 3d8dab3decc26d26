/* Stand-in for kernel32 GetLocalTime(SYSTEMTIME*) under Mono on Linux, used by
 * ClientManager.Win32GetLocalTime to send the PC date/time (0x1050) to a board.
 * Fills the eight ushorts (year, month, day of week, day, hour, minute, second,
 * milliseconds) from the local clock.
 * Build: gcc -shared -fPIC -o libkernel32stub.so kernel32.c
 * Mapped in Milatix.dll.config: <dllmap dll="kernel32.dll"><dllentry dll="libkernel32stub.so"
 * name="GetLocalTime" target="GetLocalTime"/></dllmap> */
#include <stdint.h>
#include <sys/time.h>
#include <time.h>

typedef struct
{
    uint16_t wYear, wMonth, wDayOfWeek, wDay, wHour, wMinute, wSecond, wMilliseconds;
} SYSTEMTIME;

void GetLocalTime(SYSTEMTIME *st)
{
    struct timeval tv;
    struct tm tm;

    gettimeofday(&tv, NULL);
    localtime_r(&tv.tv_sec, &tm);
    st->wYear = tm.tm_year + 1900;
    st->wMonth = tm.tm_mon + 1;
    st->wDayOfWeek = tm.tm_wday;
    st->wDay = tm.tm_mday;
    st->wHour = tm.tm_hour;
    st->wMinute = tm.tm_min;
    st->wSecond = tm.tm_sec;
    st->wMilliseconds = tv.tv_usec / 1000;
}
