/*
 * Stand-in for the vendor's native DualAudio.dll (Windows), built as libDualAudio.so so that Mono
 * finds it for DllImport("DualAudio.dll"). The real library carries two-way audio between this
 * machine's microphone and speakers and the cameras of an NVR (DivisionViewTableLayoutControl's
 * voice buttons); there is no such device here, so it only keeps the state the calls set.
 *
 * dcConnect(cameras, count) opens the talk to count cameras (In_AudioCamera: the NVR's address in
 * UTF-16 in 64 bytes, its dual-audio port, the camera id): 0 on success, -1 for none given.
 * dcClose() ends it (0); dcIsOpened() tells whether a talk is open.
 */
#include <stdint.h>

typedef struct
{
    uint8_t serverIp[64];
    uint32_t serverPort;
    uint32_t cameraId;
} In_AudioCamera;

static int opened;

int dcConnect(const In_AudioCamera *cameras, uint32_t count)
{
    opened = cameras != 0 && count > 0;
    return opened ? 0 : -1;
}

int dcClose(void)
{
    opened = 0;
    return 0;
}

/* A Win32 BOOL: 4 bytes, as the default marshalling of the caller's bool expects. */
int dcIsOpened(void)
{
    return opened;
}
