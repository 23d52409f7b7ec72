/*
 * Stand-in for the card reader library zxrf_32.dll that PosCommons.Card.CardOperation
 * P/Invokes (rf_init, rf_beep, rf_card, rf_authentication, rf_read, rf_exit).
 * Mapped for Mono by dllmap (zxrf_32.dll -> libzxrf.so).
 *
 * A reader is attached (rf_init gives handle 1, rf_beep and rf_exit succeed with 0) but no
 * card is ever on it: rf_card answers 1 ("no card"), and the card calls after it
 * (authentication, read) answer 1 as well. rf_decrypt, which ReadCard runs only on data read
 * from a card, is therefore never reached and not provided.
 */
#include <stdint.h>

#define NO_CARD 1

int32_t rf_init(int16_t port, int32_t baud) { (void)port; (void)baud; return 1; }
int16_t rf_exit(int32_t icdev) { (void)icdev; return 0; }
int16_t rf_beep(int icdev, int msec) { (void)icdev; (void)msec; return 0; }
int16_t rf_card(int icdev, int mode, unsigned char *snr) { (void)icdev; (void)mode; (void)snr; return NO_CARD; }
int16_t rf_authentication(int icdev, int mode, int secnr) { (void)icdev; (void)mode; (void)secnr; return NO_CARD; }
int16_t rf_read(int icdev, int blocknr, unsigned char *databuff) { (void)icdev; (void)blocknr; (void)databuff; return NO_CARD; }
