/*
 * Stand-in for wininet's InternetGetConnectedState, which OnLineProductChoice P/Invokes
 * ([DllImport("winInet.dll")], ref int flags) when it loads. Mapped for Mono by dllmap
 * (winInet.dll / wininet.dll -> libwininet.so).
 *
 * The machine counts as connected over a LAN: the flags get INTERNET_CONNECTION_LAN (2)
 * and the call returns TRUE.
 */
#define INTERNET_CONNECTION_LAN 2

int InternetGetConnectedState(int *flags, int reserved)
{
    (void)reserved;
    if (flags) *flags = INTERNET_CONNECTION_LAN;
    return 1;
}
