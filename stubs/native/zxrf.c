/*
 * Stand-in for the card reader library zxrf_32.dll that PosCommons.Card.CardOperation
 * P/Invokes (rf_init, rf_beep, rf_card, rf_authentication, rf_read, rf_decrypt, rf_exit).
 * Mapped for Mono by dllmap (zxrf_32.dll -> libzxrf.so).
 *
 * A reader is attached (rf_init gives handle 1, rf_beep and rf_exit succeed with 0). A card
 * is on it while the file named by the environment variable CARD_FILE (default /tmp/card)
 * exists: its first line is the card's text, kept as block 1 (16 bytes, the rest zero).
 * Then rf_card, rf_authentication and rf_read succeed (0) and rf_read gives that block.
 * With no file there is no card: rf_card and the card calls after it answer 1.
 * rf_decrypt hands its input back as it is: the reader's cipher is not rebuilt.
 */
#include <stdio.h>
#include <stdint.h>
#include <string.h>
#include <stdlib.h>

#define NO_CARD 1
#define BLOCK 16

/* block 1 of the card on the reader; non-zero when there is no card */
static int read_block(unsigned char *block)
{
    const char *path = getenv("CARD_FILE");
    if (!path || !*path) path = "/tmp/card";
    FILE *f = fopen(path, "rb");
    if (!f) return NO_CARD;
    char line[BLOCK + 1] = {0};
    if (!fgets(line, sizeof line, f)) line[0] = 0;
    fclose(f);
    line[strcspn(line, "\r\n")] = 0;
    if (block) {
        memset(block, 0, BLOCK);
        memcpy(block, line, strlen(line));
    }
    return 0;
}

int32_t rf_init(int16_t port, int32_t baud) { (void)port; (void)baud; return 1; }
int16_t rf_exit(int32_t icdev) { (void)icdev; return 0; }
int16_t rf_beep(int icdev, int msec) { (void)icdev; (void)msec; return 0; }
int16_t rf_card(int icdev, int mode, unsigned char *snr) { (void)icdev; (void)mode; (void)snr; return read_block(NULL); }
int16_t rf_authentication(int icdev, int mode, int secnr) { (void)icdev; (void)mode; (void)secnr; return read_block(NULL); }
int16_t rf_read(int icdev, int blocknr, unsigned char *databuff)
{
    (void)icdev;
    return blocknr == 1 ? read_block(databuff) : NO_CARD;
}
int16_t rf_decrypt(unsigned char *key, unsigned char *src, int len, unsigned char *dest)
{
    (void)key;
    memcpy(dest, src, len);
    return 0;
}
