/*
 * Stand-in for the SG scale library sg_pos_ad_dll.dll (read_standard, send_zero,
 * send_tare) that the delivery screens P/Invoke on the "SG" scale path. Mapped for Mono
 * by dllmap (sg_pos_ad_dll.dll -> libsgscale.so).
 *
 * The load on the pan is the gross weight in kg written as a number in the file named by
 * the environment variable SCALE_WEIGHT_FILE (default /tmp/scale_weight); a missing file
 * reads as 0. The library keeps its zero point and tare:
 *   read_standard(byte[50]) fills the buffer the way the screens parse it and returns 0xF0:
 *     byte 0     flags: bit0 stable (reading unchanged for 0.5 s), bit1 at zero (gross 0),
 *                bit2 tare set
 *     bytes 1-7  net weight (gross - tare), ASCII "%7.3f"
 *     byte 8     ' '
 *     bytes 9-15 tare, ASCII "%7.3f"
 *   send_tare(value): the callers pass the literal "0.1" where the IND880 path tares the
 *     gross on the pan, and a box weight ("0.5") for a fixed tare. So a value up to 0.1
 *     takes the current gross as tare (refused, non-zero, when the gross is not above 0);
 *     a larger value becomes the tare as given. Returns 0 on success.
 *   send_zero(): clears the tare when one is set (the callers use it as "clear tare"),
 *     otherwise takes the current load as the new zero point. Returns 0.
 */
#define _GNU_SOURCE  /* strtod_l */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <math.h>
#include <time.h>
#include <locale.h>
#include <pthread.h>

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static double zero_point;      /* raw reading taken as zero */
static double tare;            /* tare in kg, 0 = none */
static double last_raw = NAN;  /* for the stability flag */
static struct timespec last_change;
static locale_t c_locale;      /* numbers in the file and in send_tare use '.' */

__attribute__((constructor)) static void init(void)
{
    c_locale = newlocale(LC_NUMERIC_MASK, "C", (locale_t)0);
}

static double now_s(const struct timespec *t) { return t->tv_sec + t->tv_nsec / 1e9; }

/*
 * The raw reading from the weight file, rounded to the scale's 1 g step: 0 when there is
 * no file; the last reading when the file cannot be read now (empty or half written).
 */
static double read_raw(void)
{
    const char *path = getenv("SCALE_WEIGHT_FILE");
    if (!path || !*path) path = "/tmp/scale_weight";
    FILE *f = fopen(path, "r");
    if (!f) return 0;
    double v = isnan(last_raw) ? 0 : last_raw;
    char buf[64] = {0}, *end;
    if (fgets(buf, sizeof buf, f)) {
        double r = strtod_l(buf, &end, c_locale);
        if (end != buf) v = round(r * 1000) / 1000;
    }
    fclose(f);
    return v;
}

/* Writes v as "%7.3f" (right-aligned in 7 characters) without relying on the C locale. */
static void put7(unsigned char *dst, double v)
{
    long milli = lround(v * 1000);
    char tmp[32];
    snprintf(tmp, sizeof tmp, "%s%ld.%03ld", milli < 0 ? "-" : "", labs(milli) / 1000, labs(milli) % 1000);
    size_t n = strlen(tmp);
    if (n > 7) n = 7;
    memset(dst, ' ', 7);
    memcpy(dst + 7 - n, tmp, n);
}

int read_standard(unsigned char *sbweight)
{
    pthread_mutex_lock(&lock);
    struct timespec now;
    clock_gettime(CLOCK_MONOTONIC, &now);
    double raw = read_raw();
    if (isnan(last_raw) || raw != last_raw) {
        if (!isnan(last_raw)) last_change = now;
        last_raw = raw;
    }
    int stable = now_s(&now) - now_s(&last_change) >= 0.5;
    double gross = raw - zero_point;
    double net = gross - tare;
    unsigned char flags = 0;
    if (stable) flags |= 1;
    if (lround(gross * 1000) == 0) flags |= 2;
    if (tare != 0) flags |= 4;
    sbweight[0] = flags;
    put7(sbweight + 1, net);
    sbweight[8] = ' ';
    put7(sbweight + 9, tare);
    sbweight[16] = 0;
    pthread_mutex_unlock(&lock);
    return 0xF0;
}

int send_zero(void)
{
    pthread_mutex_lock(&lock);
    if (tare != 0)
        tare = 0;
    else
        zero_point = read_raw();
    pthread_mutex_unlock(&lock);
    return 0;
}

int send_tare(const char *value)
{
    double v = value ? strtod_l(value, NULL, c_locale) : 0;
    int rc = 0;
    pthread_mutex_lock(&lock);
    if (v <= 0.1) {
        double gross = read_raw() - zero_point;
        if (gross > 0) tare = gross;
        else rc = 1;
    } else {
        tare = round(v * 1000) / 1000;
    }
    pthread_mutex_unlock(&lock);
    return rc;
}
