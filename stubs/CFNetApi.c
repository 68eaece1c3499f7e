/* Stand-in for the RFID reader's native library CFNetApi.dll, built by run.sh into src/bin/libCFNetApi.so.
   Only the calls the page makes. It talks to stubs/reader.py over TCP: each request is one byte, the
   device address; the answer is one length byte, then that many bytes of system information. */
#include <arpa/inet.h>
#include <stdint.h>
#include <sys/socket.h>
#include <unistd.h>

static int device = -1;

int CFNet_OpenDevice(const char *pucIPAddress, uint16_t iPort)
{
    struct sockaddr_in address = { .sin_family = AF_INET, .sin_port = htons(iPort) };
    if (inet_pton(AF_INET, pucIPAddress, &address.sin_addr) != 1)
        return 0;
    device = socket(AF_INET, SOCK_STREAM, 0);
    if (connect(device, (struct sockaddr *)&address, sizeof address) == 0)
        return 1;
    close(device);
    device = -1;
    return 0;
}

int CFNet_CloseDevice(void)
{
    int closed = device >= 0 && close(device) == 0;
    device = -1;
    return closed;
}

int CFNet_GetDeviceSystemInfo(unsigned char bDevAdr, unsigned char *pucSystemInfo)
{
    unsigned char length;
    return send(device, &bDevAdr, 1, 0) == 1
        && recv(device, &length, 1, MSG_WAITALL) == 1
        && recv(device, pucSystemInfo, length, MSG_WAITALL) == length;
}
