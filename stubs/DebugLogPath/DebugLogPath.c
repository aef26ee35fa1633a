/*
 * Stand-in for the vendor's native DebugLogPath.dll (Windows), built as libDebugLogPath.so so that
 * Mono finds it for FileUtil's DllImport("DebugLogPath.dll").
 *
 * The real library tells which drive of the recorder holds the debug logs, as the ASCII code of
 * the drive letter, or 0 when there is none. Linux has no drive letters, so the letter is a
 * setting here: the environment variable DEBUG_LOG_DRIVE (for example "D").
 */
#include <ctype.h>
#include <stdlib.h>

int DebugLogPathGet(void)
{
    const char *drive = getenv("DEBUG_LOG_DRIVE");
    if (drive == NULL || !isalpha((unsigned char)drive[0]))
        return 0;
    return toupper((unsigned char)drive[0]);
}
