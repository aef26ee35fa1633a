/*
 * Stand-in for the vendor's native CommonFun.dll (Windows), built as libCommonFun.so so that Mono
 * finds it for DllImport("CommonFun.dll"). One file for every function the parts call; add new
 * ones here.
 *
 * DEBUG_LOG_ENABLE / DEBUG_VIEW_ENABLE (FileUtil.GetEnableDebugLog / GetEnableDebugView): the
 * machine's switches for writing debug logs and showing debug output, 0 for off. They are read from
 * the environment variables of the same names; unset, empty or "0" is off.
 *
 * ping (SystemUtil.Ping): 0 when the host at an IPv4 address answers, -1 when not. The only hosts
 * here are this machine's: an address answers when it is a loopback address (127.0.0.0/8, where
 * the stand-in domain and NVRs stand) or one of the machine's interfaces. The caller's buffer holds
 * the address's characters with no terminating zero, so only the leading digits and dots count.
 */
#include <stdlib.h>
#include <string.h>
#include <ctype.h>
#include <arpa/inet.h>
#include <ifaddrs.h>
#include <netinet/in.h>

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

int ping(const unsigned char *ip)
{
    char text[16];
    int length = 0;
    struct in_addr address;
    struct ifaddrs *interfaces, *each;
    int found = -1;

    while (length < 15 && (isdigit(ip[length]) || ip[length] == '.'))
    {
        text[length] = (char)ip[length];
        length++;
    }
    text[length] = '\0';
    if (inet_pton(AF_INET, text, &address) != 1)
        return -1;
    if ((ntohl(address.s_addr) >> 24) == 127)
        return 0;
    if (getifaddrs(&interfaces) != 0)
        return -1;
    for (each = interfaces; each != NULL; each = each->ifa_next)
    {
        if (each->ifa_addr != NULL && each->ifa_addr->sa_family == AF_INET
            && ((struct sockaddr_in *)each->ifa_addr)->sin_addr.s_addr == address.s_addr)
            found = 0;
    }
    freeifaddrs(interfaces);
    return found;
}
