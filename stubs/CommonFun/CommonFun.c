/*
 * Stand-in for the vendor's native CommonFun.dll (Windows), built as libCommonFun.so so that Mono
 * finds it for DllImport("CommonFun.dll"). One file for every function the parts call; add new
 * ones here.
 *
 * DEBUG_LOG_ENABLE / DEBUG_VIEW_ENABLE (FileUtil.GetEnableDebugLog / GetEnableDebugView): the
 * machine's switches for writing debug logs and showing debug output, 0 for off. They are read from
 * the environment variables of the same names; unset, empty or "0" is off.
 */
#include <stdlib.h>

static int switch_on(const char *name)
{
    const char *value = getenv(name);
    return value != NULL && value[0] != '\0' && !(value[0] == '0' && value[1] == '\0');
}

int DEBUG_LOG_ENABLE(void)
{
    return switch_on("DEBUG_LOG_ENABLE");
}

int DEBUG_VIEW_ENABLE(void)
{
    return switch_on("DEBUG_VIEW_ENABLE");
}
