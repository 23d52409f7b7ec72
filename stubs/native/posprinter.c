/*
 * Stand-in for the receipt printer library pos_ad_dll.dll that PosCommons.Print.PrintTicket
 * P/Invokes (PrintTextByPaperWidth, SetUSBPrinterDirection, SetTakeupMotorDirection,
 * SetPrintContrast, BeginPrint) and calls as PrintBitmapFile. Mapped for Mono by dllmap
 * (pos_ad_dll.dll -> libposprinter.so).
 *
 * The paper is the file named by the environment variable POS_PRINTER_FILE (default
 * /tmp/pos_printer.txt): PrintTextByPaperWidth appends the text it is sent (UTF-8, as Mono
 * marshals the Ansi string), PrintBitmapFile appends a line naming the image, and
 * BeginPrint(8), the call that ends a ticket, appends a cut line. Every call answers 240,
 * the status the callers take as success.
 */
#include <stdio.h>
#include <stdlib.h>
#include <pthread.h>

#define PRINTER_OK 240

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

static int append(const char *fmt, const char *text)
{
    const char *path = getenv("POS_PRINTER_FILE");
    if (!path || !*path) path = "/tmp/pos_printer.txt";
    pthread_mutex_lock(&lock);
    FILE *f = fopen(path, "ab");
    int ok = f != NULL;
    if (f) {
        fprintf(f, fmt, text);
        ok = fclose(f) == 0;
    }
    pthread_mutex_unlock(&lock);
    return ok ? PRINTER_OK : 0;
}

int PrintTextByPaperWidth(const char *str, int fontSize, int paperWidth)
{
    (void)fontSize; (void)paperWidth;
    return append("%s", str ? str : "");
}

int PrintBitmapFile(const char *path, int mode)
{
    (void)mode;
    return append("[image %s]\n", path ? path : "");
}

int SetUSBPrinterDirection(int direction) { (void)direction; return PRINTER_OK; }
int SetTakeupMotorDirection(int direction) { (void)direction; return PRINTER_OK; }
int SetPrintContrast(int contrast) { (void)contrast; return PRINTER_OK; }

int BeginPrint(int printType)
{
    if (printType == 8)
        return append("%s", "\n-------- cut --------\n");
    return PRINTER_OK;
}
