/*
 * Stand-in for autofocus.dll, the driver of a network camera with a motorised focus lens, built
 * as libautofocus.so beside AutoFocusTool.exe. It simulates the camera and the lens: a stream
 * thread sends 640x480 frames (B,G,R bytes, rows bottom-up) of a test chart blurred by the
 * distance between the lens position and the best-focus position of the current zoom, with
 * sharpness readings measured on each frame; auto focus sweeps the scan range on its own thread
 * and settles on the sharpest position; manual moves and saves change the lens position and the
 * stored reference ("EEPROM"). The login is checked against AUTOFOCUS_USER and AUTOFOCUS_PASSWORD
 * (both "admin" when unset). Nothing goes to the network.
 */
#include <math.h>
#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <unistd.h>

#ifdef _WIN32
#define AFCALL __stdcall
#define AFAPI __declspec(dllexport)
#else
#define AFCALL
#define AFAPI __attribute__((visibility("default")))
#endif

#define W 640
#define H 480
#define MOTOR_MAX 1500
#define ZOOMS 5

typedef int (AFCALL *DrawImageCallBack)(unsigned char *bgr, int width, int height);
typedef int (AFCALL *ShowSharpnessCallBack)(int *data);
typedef int (AFCALL *EnableStartAutoScanCallBack)(int *status);
typedef void (AFCALL *ShowFocusRangeCallBack)(int from, int to);

/* Lens per zoom: scan range, true best-focus position, and the stored reference position. */
static const float zooms[ZOOMS] = {1, 1.5f, 2, 2.5f, 3};
static const int range_from[ZOOMS] = {330, 910, 1180, 1230, 1227};
static const int range_to[ZOOMS] = {370, 950, 1220, 1270, 1267};
static const int best_pos[ZOOMS] = {352, 933, 1197, 1254, 1245};
static int ref_pos[ZOOMS] = {348, 930, 1200, 1250, 1247};

static pthread_mutex_t mu = PTHREAD_MUTEX_INITIALIZER;
static pthread_cond_t cv = PTHREAD_COND_INITIALIZER;
static DrawImageCallBack draw_cb;
static ShowSharpnessCallBack sharp_cb;
static EnableStartAutoScanCallBack done_cb;
static ShowFocusRangeCallBack range_cb;
static int opened, gen, streams, scanning, scan_stop;
static uint32_t cam_ip;
static int cam_port;
static int zi, pos = 348, from = 330, to = 370, radius = 20, step = 3;
static int best, cur, frame_pos = -1;
static unsigned seq;

/* Frame buffers of one stream thread; the chart is redrawn on a zoom change, the rest per move. */
struct cam {
    int gen, z, p, sharp;
    unsigned char chart[W * H], blur[W * H], tmp[W * H], bgr[W * H * 3];
};

static void wait_ms(int ms)
{
    struct timespec t;
    clock_gettime(CLOCK_REALTIME, &t);
    t.tv_nsec += (long)ms * 1000000L;
    t.tv_sec += t.tv_nsec / 1000000000L;
    t.tv_nsec %= 1000000000L;
    pthread_cond_timedwait(&cv, &mu, &t);
}

static int zoom_index(float z)
{
    for (int i = 0; i < ZOOMS; i++)
        if (fabsf(z - zooms[i]) < 0.01f)
            return i;
    return -1;
}

/* Siemens star in the centre, checkerboard around it, both magnified by the zoom. */
static void draw_chart(struct cam *c)
{
    for (int y = 0; y < H; y++)
        for (int x = 0; x < W; x++) {
            double dx = (x - W / 2) / zooms[c->z], dy = (y - H / 2) / zooms[c->z];
            int on = dx * dx + dy * dy < 150.0 * 150.0
                ? (int)floor((atan2(dy, dx) + M_PI) / (2 * M_PI) * 48) & 1
                : ((int)floor(dx / 20) + (int)floor(dy / 20)) & 1;
            c->chart[y * W + x] = on ? 230 : 30;
        }
}

/* One pass of a box blur of radius r along lines of n pixels, d apart, each line s apart. */
static void box(const unsigned char *in, unsigned char *out, int lines, int s, int n, int d, int r)
{
    for (int l = 0; l < lines; l++) {
        const unsigned char *a = in + l * s;
        unsigned char *b = out + l * s;
        int sum = 0;
        for (int i = -r; i <= r; i++)
            sum += a[(i < 0 ? 0 : i >= n ? n - 1 : i) * d];
        for (int i = 0; i < n; i++) {
            b[i * d] = (unsigned char)(sum / (2 * r + 1));
            int add = i + r + 1, sub = i - r;
            sum += a[(add >= n ? n - 1 : add) * d] - a[(sub < 0 ? 0 : sub) * d];
        }
    }
}

/* Renders the frame seen with the lens at p and measures its sharpness: the mean luma gradient
   over the centre quarter, times 100. */
static void render(struct cam *c, int p, int z)
{
    if (z != c->z) {
        c->z = z;
        draw_chart(c);
    }
    c->p = p;
    int r = abs(p - best_pos[z]);
    if (r > 40)
        r = 40;
    box(c->chart, c->tmp, H, W, W, 1, r);
    box(c->tmp, c->blur, W, 1, H, W, r);
    long sum = 0;
    for (int y = H / 4; y < H * 3 / 4; y++)
        for (int x = W / 4; x < W * 3 / 4; x++) {
            const unsigned char *g = c->blur + y * W + x;
            sum += abs(g[1] - g[0]) + abs(g[W] - g[0]);
        }
    c->sharp = (int)(sum * 100 / (W / 2 * H / 2));
    /* Buffer row 0 is the bottom row of the picture; a green bar there shows the lens position. */
    for (int row = 0; row < H; row++)
        for (int x = 0; x < W; x++) {
            unsigned char *o = c->bgr + (row * W + x) * 3, g = c->blur[(H - 1 - row) * W + x];
            int bar = row >= 2 && row < 8 && x < p * W / MOTOR_MAX;
            o[0] = bar ? 0 : g;
            o[1] = bar ? 200 : g;
            o[2] = bar ? 0 : g;
        }
}

/* Sends about ten frames a second until CloseCamera or another OpenCamera. */
static void *stream(void *arg)
{
    struct cam *c = arg;
    pthread_mutex_lock(&mu);
    while (c->gen == gen) {
        int p = pos, z = zi;
        pthread_mutex_unlock(&mu);
        if (p != c->p || z != c->z)
            render(c, p, z);
        pthread_mutex_lock(&mu);
        if (c->gen != gen)
            break;
        cur = c->sharp;
        if (cur > best)
            best = cur;
        frame_pos = p;
        seq++;
        pthread_cond_broadcast(&cv);
        int data[10] = {p, from, to, (int)(zooms[z] * 10), c->sharp, best};
        DrawImageCallBack d = draw_cb;
        ShowSharpnessCallBack s = sharp_cb;
        pthread_mutex_unlock(&mu);
        if (d)
            d(c->bgr, W, H);
        if (s)
            s(data);
        usleep(100000);
        pthread_mutex_lock(&mu);
    }
    streams--;
    pthread_cond_broadcast(&cv);
    pthread_mutex_unlock(&mu);
    free(c);
    return NULL;
}

/* Scan step (mutex held): moves the lens to p and waits for a frame taken there. Returns its
   sharpness, or -1 when the scan is stopped or the camera closed. */
static int look_at(int p)
{
    unsigned s0 = seq;
    pos = p;
    while (!scan_stop && opened && (seq == s0 || frame_pos != p))
        wait_ms(50);
    return scan_stop || !opened ? -1 : cur;
}

/* Auto focus: a coarse sweep of the scan range, a fine one around its peak, then the lens goes to
   the sharpest position. Reports status 0 when done, 1 when stopped. */
static void *scan(void *arg)
{
    (void)arg;
    pthread_mutex_lock(&mu);
    int lo = from, hi = to, top = lo, top_s = -1, s = 0;
    for (int p = lo; p <= hi && s >= 0; p += 3)
        if ((s = look_at(p)) > top_s)
            top_s = s, top = p;
    int c = top;
    for (int p = c - 4; p <= c + 4 && s >= 0; p++)
        if (p >= lo && p <= hi && (s = look_at(p)) > top_s)
            top_s = s, top = p;
    if (s >= 0)
        s = look_at(top);
    int status = s >= 0 ? 0 : 1;
    scanning = 0;
    pthread_cond_broadcast(&cv);
    EnableStartAutoScanCallBack e = done_cb;
    pthread_mutex_unlock(&mu);
    if (e)
        e(&status);
    return NULL;
}

/* True when the form's bytes spell want followed by a NUL; reads no further. */
static int same(const unsigned char *s, const char *want)
{
    size_t n = strlen(want);
    return s && strncmp((const char *)s, want, n) == 0 && s[n] == 0;
}

static const char *setting(const char *name)
{
    const char *v = getenv(name);
    return v && *v ? v : "admin";
}

static void set_zoom(int z)
{
    zi = z;
    from = range_from[z];
    to = range_to[z];
    best = 0;
}

AFAPI int AFCALL RegisterCallbacks(DrawImageCallBack d, ShowSharpnessCallBack s,
                                   EnableStartAutoScanCallBack e, ShowFocusRangeCallBack r)
{
    pthread_mutex_lock(&mu);
    draw_cb = d;
    sharp_cb = s;
    done_cb = e;
    range_cb = r;
    pthread_mutex_unlock(&mu);
    return 0;
}

AFAPI int AFCALL OpenCamera(uint32_t ip, int32_t port, int32_t httpport,
                            const unsigned char *userName, const unsigned char *password)
{
    (void)httpport;
    if (ip == 0 || port <= 0)
        return -2;
    if (!same(userName, setting("AUTOFOCUS_USER")) || !same(password, setting("AUTOFOCUS_PASSWORD")))
        return -6;
    struct cam *c = malloc(sizeof *c);
    if (!c)
        return -3;
    pthread_mutex_lock(&mu);
    c->gen = ++gen;
    c->z = -1;
    c->p = -1;
    pthread_t t;
    if (pthread_create(&t, NULL, stream, c) != 0) {
        pthread_mutex_unlock(&mu);
        free(c);
        return -7;
    }
    pthread_detach(t);
    streams++;
    opened = 1;
    cam_ip = ip;
    cam_port = port;
    pthread_mutex_unlock(&mu);
    return 0;
}

/* Stops the scan and the stream; waits at most 300 ms, since a callback may be waiting on the
   form's thread that called this. */
AFAPI int AFCALL CloseCamera(uint32_t ip, int32_t port)
{
    pthread_mutex_lock(&mu);
    if (!opened || ip != cam_ip || port != cam_port) {
        pthread_mutex_unlock(&mu);
        return -1;
    }
    opened = 0;
    gen++;
    scan_stop = 1;
    pthread_cond_broadcast(&cv);
    for (int i = 0; i < 6 && (streams > 0 || scanning); i++)
        wait_ms(50);
    pthread_mutex_unlock(&mu);
    return 0;
}

/* Mode 0 moves n steps up, 1 n steps down, 3 goes to position n. Returns 1 when clamped. */
AFAPI int AFCALL SetCameraMotorByHand(int isLeft, int n)
{
    pthread_mutex_lock(&mu);
    int p = isLeft == 0 ? pos + n : isLeft == 1 ? pos - n : n, ret = 0;
    if (!opened || scanning)
        ret = -1;
    else if (isLeft != 0 && isLeft != 1 && isLeft != 3)
        ret = -2;
    else {
        ret = p < 0 || p > MOTOR_MAX;
        pos = p < 0 ? 0 : p > MOTOR_MAX ? MOTOR_MAX : p;
    }
    pthread_mutex_unlock(&mu);
    return ret;
}

AFAPI int AFCALL StartCameraAutoFocus(void)
{
    pthread_mutex_lock(&mu);
    int ret = !opened ? -1 : scanning ? -2 : 0;
    pthread_t t;
    if (ret == 0) {
        scanning = 1;
        scan_stop = 0;
        best = 0;
        if (pthread_create(&t, NULL, scan, NULL) != 0)
            scanning = 0, ret = -7;
        else
            pthread_detach(t);
    }
    pthread_mutex_unlock(&mu);
    return ret;
}

AFAPI int AFCALL StopCameraAutoFocus(void)
{
    pthread_mutex_lock(&mu);
    if (scanning)
        scan_stop = 1;
    pthread_cond_broadcast(&cv);
    pthread_mutex_unlock(&mu);
    return 0;
}

/* Picks the zoom, resets the scan range to its table and reports it on the caller's thread. */
AFAPI int AFCALL SetApertureByHand(float aperturesize)
{
    int z = zoom_index(aperturesize);
    if (z < 0)
        return -1;
    pthread_mutex_lock(&mu);
    set_zoom(z);
    int f = from, t = to;
    ShowFocusRangeCallBack r = range_cb;
    pthread_mutex_unlock(&mu);
    if (r)
        r(f, t);
    return 0;
}

AFAPI int AFCALL GetStroke(int MinPos, int MaxPos)
{
    if (MinPos < 0 || MinPos >= MaxPos || MaxPos > MOTOR_MAX)
        return -1;
    pthread_mutex_lock(&mu);
    from = MinPos;
    to = MaxPos;
    ShowFocusRangeCallBack r = range_cb;
    pthread_mutex_unlock(&mu);
    if (r)
        r(MinPos, MaxPos);
    return 0;
}

AFAPI void AFCALL Clearsharpness(void)
{
    pthread_mutex_lock(&mu);
    best = 0;
    pthread_mutex_unlock(&mu);
}

/* Hands over the manual parameters and parks the lens at the start of the scan range. */
AFAPI int AFCALL startmanualfocus(float *zoom, int *currage, int *currstep, int *curfocuspos, int *maxoffset)
{
    if (!zoom || !currage || !currstep || !curfocuspos || !maxoffset)
        return -1;
    pthread_mutex_lock(&mu);
    int ret = opened ? 0 : -1;
    if (opened) {
        *zoom = zooms[zi];
        *currage = radius;
        *currstep = step;
        *curfocuspos = ref_pos[zi];
        *maxoffset = MOTOR_MAX;
        pos = from;
    }
    pthread_mutex_unlock(&mu);
    return ret;
}

/* Moves the stored reference of the current zoom by the given offset. */
AFAPI int AFCALL SaveManualFocusResult(int offset)
{
    pthread_mutex_lock(&mu);
    int r = ref_pos[zi] + offset, ret = !opened ? -1 : r < 0 || r > MOTOR_MAX ? -2 : 0;
    if (ret == 0)
        ref_pos[zi] = r;
    pthread_mutex_unlock(&mu);
    return ret;
}

AFAPI int AFCALL setstep(int n)
{
    if (n < 1)
        return -1;
    pthread_mutex_lock(&mu);
    step = n;
    pthread_mutex_unlock(&mu);
    return 0;
}

AFAPI int AFCALL SetRange(int r)
{
    if (r < 1)
        return -1;
    pthread_mutex_lock(&mu);
    radius = r;
    pthread_mutex_unlock(&mu);
    return 0;
}

AFAPI int AFCALL getautopara(float *curzoom, int *frompos, int *topos)
{
    if (!curzoom || !frompos || !topos)
        return -1;
    pthread_mutex_lock(&mu);
    *curzoom = zooms[zi];
    *frompos = from;
    *topos = to;
    pthread_mutex_unlock(&mu);
    return 0;
}

/* Manual zoom: the lens goes radius steps below the stored reference, which is returned. */
AFAPI int AFCALL SetZoomByHand(float zoom, int r)
{
    int z = zoom_index(zoom);
    pthread_mutex_lock(&mu);
    int ret = !opened ? -1 : z < 0 ? -2 : r < 1 ? -3 : 0;
    if (ret == 0) {
        set_zoom(z);
        radius = r;
        ret = ref_pos[z];
        pos = ret - r > 0 ? ret - r : 10;
    }
    pthread_mutex_unlock(&mu);
    return ret;
}
