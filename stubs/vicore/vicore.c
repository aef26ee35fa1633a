/*
 * Stand-in for the vendor's native vicore.dll (Windows), the video-analytics engine, built as
 * libvicore.so so that Mono finds it for DllImport("vicore.dll"). It analyses no video. A search
 * goes over the events that the stand-in NVR servers have recorded, listed in VIEvents.txt beside
 * this library, one a line:
 *     <server address> <camera> <yyyy-mm-dd> <hh:mm:ss> <seconds> <kind> <x> <y> [<sense>]
 * kind is a VISearchType value, (x, y) where the object was seen in analytics space (1536 x 1152),
 * sense for a tripwire crossing 1 (the way the top arrow points) or -1. A search first reaches the
 * NVR's stream port (serverIp, tcpPort of the condition; -2001 when it can't), then walks the
 * recording from startTime to stopTime a 10-minute file at a time (about 0.1 s each), asks
 * judgeFileExist whether that file is there, and reports each event of the camera and kind in it
 * that lies in an enabled region of the condition (a polygon; two lines of a tripwire bound a band,
 * whose crossing direction must be enabled; no regions is the whole picture, region -1). The end
 * of a search is reported with occurTime 0. Pause holds the walk, Continue resumes it with the
 * condition given, Stop ends it. The analytics stream sends a text frame a second
 * ("VI camera=<id> time=<yyyy-mm-dd hh:mm:ss> simulation=<on|off>"); the simulation switch only
 * marks it. Results: 0 done, -1 nothing to act on or a condition out of range, -2001 NVR unreachable.
 */
#define _GNU_SOURCE
#include <arpa/inet.h>
#include <dlfcn.h>
#include <errno.h>
#include <fcntl.h>
#include <math.h>
#include <netinet/in.h>
#include <poll.h>
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/socket.h>
#include <time.h>
#include <unistd.h>
#include "vi_condition.h"

typedef void (*VISearchResultCallBack)(int cameraId, int eventType, int occurTime, int stopTime, int regionId);
typedef int (*VIJudgeFileExistCallBack)(int cameraId, int time);
typedef void (*VIStreamCallBack)(int cameraId, const char *frame, int length);

enum { VIRTUAL_FENCE = 7, LINE_COUNTING = 8, KINDS = 20 };
#define SLOT_SECONDS 600
#define SLOT_PACE_US 100000
#define TRIPWIRE_NEAR 16.0
#define UNREACHABLE -2001

typedef struct
{
    unsigned int server;
    int camera, kind, seconds, x, y, sense;
    time_t time;
} recorded_event;

typedef struct
{
    pthread_mutex_t lock;
    pthread_cond_t changed;
    pthread_t thread;
    int running, paused, stopped;
    VI_CONDITION condition;
    VISearchResultCallBack result;
    VIJudgeFileExistCallBack judge;
} search_state;

static search_state search = { PTHREAD_MUTEX_INITIALIZER, PTHREAD_COND_INITIALIZER };

typedef struct
{
    pthread_mutex_t lock;
    int running, simulation, generation;
    int camera;
    VIStreamCallBack callback;
} stream_state;

static stream_state stream = { PTHREAD_MUTEX_INITIALIZER };

static time_t to_time(const TIMESTAMP *t)
{
    struct tm tm = { 0 };
    tm.tm_year = (int)t->year - 1900;
    tm.tm_mon = (int)t->month - 1;
    tm.tm_mday = (int)t->day;
    tm.tm_hour = (int)t->hour;
    tm.tm_min = (int)t->minute;
    tm.tm_sec = (int)t->second;
    tm.tm_isdst = -1;
    return mktime(&tm);
}

/* A TCP connection to the NVR's stream port within two seconds. */
static int reachable(unsigned int server, unsigned int port)
{
    struct sockaddr_in address = { 0 };
    struct pollfd waiting;
    int error = 0, connected = 0;
    socklen_t size = sizeof error;
    int fd = socket(AF_INET, SOCK_STREAM, 0);
    if (fd < 0 || port == 0 || port > 65535)
    {
        if (fd >= 0) close(fd);
        return 0;
    }
    address.sin_family = AF_INET;
    address.sin_port = htons((unsigned short)port);
    address.sin_addr.s_addr = server;
    fcntl(fd, F_SETFL, O_NONBLOCK);
    if (connect(fd, (struct sockaddr *)&address, sizeof address) == 0)
        connected = 1;
    else if (errno == EINPROGRESS)
    {
        waiting.fd = fd;
        waiting.events = POLLOUT;
        if (poll(&waiting, 1, 2000) == 1 && getsockopt(fd, SOL_SOCKET, SO_ERROR, &error, &size) == 0 && error == 0)
            connected = 1;
    }
    close(fd);
    return connected;
}

static void events_file(char *path, size_t size)
{
    Dl_info info;
    const char *slash;
    path[0] = '\0';
    if (dladdr((void *)events_file, &info) && info.dli_fname != NULL && (slash = strrchr(info.dli_fname, '/')) != NULL)
        snprintf(path, size, "%.*s/VIEvents.txt", (int)(slash - info.dli_fname), info.dli_fname);
    else
        snprintf(path, size, "VIEvents.txt");
}

static int by_time(const void *a, const void *b)
{
    time_t x = ((const recorded_event *)a)->time, y = ((const recorded_event *)b)->time;
    return x < y ? -1 : x > y;
}

/* The recorded events of one camera of one NVR, by time. */
static recorded_event *load_events(unsigned int server, int camera, int *count)
{
    char path[4096], line[512], address[64];
    recorded_event *events = NULL, e;
    int capacity = 0, year, month, day, hour, minute, second;
    FILE *file;
    *count = 0;
    events_file(path, sizeof path);
    if ((file = fopen(path, "r")) == NULL)
        return NULL;
    while (fgets(line, sizeof line, file))
    {
        struct in_addr parsed;
        struct tm tm = { 0 };
        e.sense = 1;
        if (line[0] == '#'
            || sscanf(line, "%63s %d %d-%d-%d %d:%d:%d %d %d %d %d %d", address, &e.camera, &year, &month, &day,
                      &hour, &minute, &second, &e.seconds, &e.kind, &e.x, &e.y, &e.sense) < 12
            || inet_pton(AF_INET, address, &parsed) != 1 || parsed.s_addr != server || e.camera != camera)
            continue;
        tm.tm_year = year - 1900;
        tm.tm_mon = month - 1;
        tm.tm_mday = day;
        tm.tm_hour = hour;
        tm.tm_min = minute;
        tm.tm_sec = second;
        tm.tm_isdst = -1;
        e.time = mktime(&tm);
        e.server = server;
        if (*count == capacity)
        {
            capacity = capacity ? capacity * 2 : 16;
            events = realloc(events, capacity * sizeof *events);
        }
        events[(*count)++] = e;
    }
    fclose(file);
    qsort(events, *count, sizeof *events, by_time);
    return events;
}

static int in_polygon(const double *xs, const double *ys, int n, double x, double y)
{
    int in = 0;
    for (int i = 0, j = n - 1; i < n; j = i++)
        if ((ys[i] > y) != (ys[j] > y) && x < (xs[j] - xs[i]) * (y - ys[i]) / (ys[j] - ys[i]) + xs[i])
            in = !in;
    return in;
}

static double distance_to_segment(double ax, double ay, double bx, double by, double x, double y)
{
    double dx = bx - ax, dy = by - ay, length = dx * dx + dy * dy;
    double t = length > 0 ? ((x - ax) * dx + (y - ay) * dy) / length : 0;
    t = t < 0 ? 0 : t > 1 ? 1 : t;
    return hypot(ax + t * dx - x, ay + t * dy - y);
}

/* The region (from 0) the event lies in, -1 for a search without regions, -2 for none. */
static int region_of(const VI_CONFIG *config, const recorded_event *e)
{
    int tripwire = config->eventType == VIRTUAL_FENCE || config->eventType == LINE_COUNTING;
    if (config->regionCount <= 0)
        return -1;
    for (int i = 0; i < config->regionCount && i < VI_REGIONS; i++)
    {
        const int *region = config->region + i * VI_REGION_INTS;
        int n = region[0], directions = config->enabled[i] & 6;
        double xs[VI_REGION_POINTS], ys[VI_REGION_POINTS];
        if (!(config->enabled[i] & 1) || n < 2 || n > VI_REGION_POINTS)
            continue;
        for (int k = 0; k < n; k++)
        {
            xs[k] = region[1 + k];
            ys[k] = region[1 + VI_REGION_POINTS + k];
        }
        if (tripwire && directions == 2 && e->sense != 1)
            continue; /* one way only: the way the top arrow points */
        if (tripwire && n == 4)
        {
            /* the band between the top line (points 1, 2) and the bottom line (points 3, 4) */
            double bx[4] = { xs[0], xs[1], xs[3], xs[2] }, by[4] = { ys[0], ys[1], ys[3], ys[2] };
            if (in_polygon(bx, by, 4, e->x, e->y))
                return i;
        }
        else if (n == 2)
        {
            if (distance_to_segment(xs[0], ys[0], xs[1], ys[1], e->x, e->y) <= TRIPWIRE_NEAR)
                return i;
        }
        else if (in_polygon(xs, ys, n, e->x, e->y))
            return i;
    }
    return -2;
}

/* Waits while the search is paused; false once it is stopped. */
static int carry_on(void)
{
    int go;
    pthread_mutex_lock(&search.lock);
    while (search.paused && !search.stopped)
        pthread_cond_wait(&search.changed, &search.lock);
    go = !search.stopped;
    pthread_mutex_unlock(&search.lock);
    return go;
}

static void *run_search(void *unused)
{
    VI_CONDITION condition;
    VISearchResultCallBack result;
    VIJudgeFileExistCallBack judge;
    recorded_event *events;
    int count, next = 0;
    time_t from, to, slot;
    (void)unused;
    pthread_mutex_lock(&search.lock);
    condition = search.condition;
    result = search.result;
    judge = search.judge;
    pthread_mutex_unlock(&search.lock);
    events = load_events(condition.VIStream.serverIp, condition.VIStream.cameraId, &count);
    from = to_time(&condition.VIConfig.startTime);
    to = to_time(&condition.VIConfig.stopTime);
    for (slot = from - from % SLOT_SECONDS; slot < to; slot += SLOT_SECONDS)
    {
        int present;
        usleep(SLOT_PACE_US);
        if (!carry_on())
            break;
        pthread_mutex_lock(&search.lock);
        condition = search.condition; /* Continue may have changed it */
        pthread_mutex_unlock(&search.lock);
        present = judge == NULL || judge(condition.VIStream.cameraId, (int)slot);
        for (; next < count && events[next].time < slot + SLOT_SECONDS; next++)
        {
            const recorded_event *e = &events[next];
            int region;
            if (!present || e->time < from || e->time >= to || e->kind != condition.VIConfig.eventType)
                continue;
            if ((region = region_of(&condition.VIConfig, e)) == -2)
                continue;
            if (!carry_on())
                goto stopped;
            if (result != NULL)
                result(e->camera, e->kind, (int)e->time, e->seconds, region);
        }
    }
    if (carry_on() && result != NULL)
        result(condition.VIStream.cameraId, condition.VIConfig.eventType, 0, 0, -1);
stopped:
    free(events);
    pthread_mutex_lock(&search.lock);
    search.running = 0;
    pthread_mutex_unlock(&search.lock);
    return NULL;
}

static int valid(const VI_CONDITION *condition)
{
    const VI_CONFIG *config = &condition->VIConfig;
    return config->eventType >= 0 && config->eventType < KINDS && config->regionCount >= 0
           && config->regionCount <= VI_REGIONS && to_time(&config->startTime) < to_time(&config->stopTime);
}

/* Ends the running search and waits for its thread, unless called from it (a callback). */
static void end_search(void)
{
    pthread_t thread;
    int joinable;
    pthread_mutex_lock(&search.lock);
    search.stopped = 1;
    thread = search.thread;
    joinable = search.thread != 0 && !pthread_equal(thread, pthread_self());
    if (!joinable && search.thread != 0)
        pthread_detach(thread);
    search.thread = 0;
    pthread_cond_broadcast(&search.changed);
    pthread_mutex_unlock(&search.lock);
    if (joinable)
        pthread_join(thread, NULL);
}

int StartVISearch(VI_CONDITION *condition, VISearchResultCallBack result, VIJudgeFileExistCallBack judge)
{
    pthread_t thread;
    if (condition == NULL || !valid(condition))
        return -1;
    if (!reachable(condition->VIStream.serverIp, condition->VIStream.tcpPort))
        return UNREACHABLE;
    end_search();
    pthread_mutex_lock(&search.lock);
    search.condition = *condition;
    search.result = result;
    search.judge = judge;
    search.running = 1;
    search.paused = 0;
    search.stopped = 0;
    if (pthread_create(&thread, NULL, run_search, NULL) != 0)
    {
        search.running = 0;
        pthread_mutex_unlock(&search.lock);
        return -1;
    }
    search.thread = thread;
    pthread_mutex_unlock(&search.lock);
    return 0;
}

int PauseVISearch(VI_CONDITION *condition)
{
    int done;
    (void)condition;
    pthread_mutex_lock(&search.lock);
    done = search.running && !search.stopped;
    if (done)
        search.paused = 1;
    pthread_mutex_unlock(&search.lock);
    return done ? 0 : -1;
}

int ContinueVISearch(VI_CONDITION *condition)
{
    int done;
    if (condition == NULL || !valid(condition))
        return -1;
    pthread_mutex_lock(&search.lock);
    done = search.running && !search.stopped;
    if (done)
    {
        search.condition = *condition;
        search.paused = 0;
        pthread_cond_broadcast(&search.changed);
    }
    pthread_mutex_unlock(&search.lock);
    return done ? 0 : -1;
}

int StopVISearch(VI_CONDITION *condition)
{
    int running;
    (void)condition;
    pthread_mutex_lock(&search.lock);
    running = search.thread != 0;
    pthread_mutex_unlock(&search.lock);
    if (!running)
        return -1;
    end_search();
    return 0;
}

static void *run_stream(void *started)
{
    int generation = (int)(long)started;
    for (;;)
    {
        char frame[128], stamp[32];
        time_t now = time(NULL);
        int length, camera, simulation;
        VIStreamCallBack callback;
        pthread_mutex_lock(&stream.lock);
        if (!stream.running || stream.generation != generation)
        {
            pthread_mutex_unlock(&stream.lock);
            return NULL;
        }
        camera = stream.camera;
        simulation = stream.simulation;
        callback = stream.callback;
        pthread_mutex_unlock(&stream.lock);
        strftime(stamp, sizeof stamp, "%Y-%m-%d %H:%M:%S", localtime(&now));
        length = snprintf(frame, sizeof frame, "VI camera=%d time=%s simulation=%s\n", camera, stamp, simulation ? "on" : "off");
        if (callback != NULL)
            callback(camera, frame, length);
        sleep(1);
    }
}

int Start_Stream_of_VISimulationNew(VI_CONDITION *condition, VIStreamCallBack callback)
{
    pthread_t thread;
    int started = 0;
    if (condition == NULL)
        return -1;
    if (!reachable(condition->VIStream.serverIp, condition->VIStream.tcpPort))
        return UNREACHABLE;
    pthread_mutex_lock(&stream.lock);
    stream.camera = condition->VIStream.cameraId;
    stream.callback = callback;
    if (!stream.running && pthread_create(&thread, NULL, run_stream, (void *)(long)(stream.generation + 1)) == 0)
    {
        pthread_detach(thread);
        stream.generation++;
        stream.running = 1;
    }
    started = stream.running;
    pthread_mutex_unlock(&stream.lock);
    return started ? 0 : -1;
}

int Stop_Stream_of_VISimulationNew(VI_CONDITION *condition)
{
    int was;
    (void)condition;
    pthread_mutex_lock(&stream.lock);
    was = stream.running;
    stream.running = 0;
    stream.callback = NULL;
    pthread_mutex_unlock(&stream.lock);
    return was ? 0 : -1;
}

int Start_VISimulationNew(VI_CONDITION *condition)
{
    if (condition == NULL)
        return -1;
    pthread_mutex_lock(&stream.lock);
    stream.simulation = 1;
    pthread_mutex_unlock(&stream.lock);
    return 0;
}

int Stop_VISimulationNew(VI_CONDITION *condition)
{
    int was;
    (void)condition;
    pthread_mutex_lock(&stream.lock);
    was = stream.simulation;
    stream.simulation = 0;
    pthread_mutex_unlock(&stream.lock);
    return was ? 0 : -1;
}
