/*
 * Stand-in for the vendor's native geometry.dll (Windows), built as libgeometry.so so that Mono
 * finds it for DllImport("geometry.dll"). It does the geometry of the tripwire editor
 * (Controls/HollowLine.cs) in the window's pixels: a double line is two lines (top, bottom), a
 * single line one line, given by their end points; from them it computes what the editor draws,
 * the corners of the area it grabs (a double line's end points; a band around a single line) and
 * an arrow at the middle of each line, pointing away from the other line (a single line's arrows
 * point to either side). An edit (operation) rotates the lines about their centre towards a
 * dragged corner, moves them, moves one line of a double line through a point (spacing) or
 * stretches them along their length from a dragged side (broaden); it is applied once and
 * cleared, and refused (the lines stay) when it would leave the picture. EnableDirection marks
 * the crossing directions of a tripwire region in a search condition.
 * Results: 0 done, a negative value refused.
 */
#include <math.h>
#include <stddef.h>
#include "../vicore/vi_condition.h"

typedef struct
{
    int centerpoleX1, centerpoleY1, centerpoleX2, centerpoleY2, leftedgeX1, leftedgeY1, rightedgeX1, rightedgeY1;
} Arrow;

typedef struct
{
    int topLineX1, topLineY1, topLineX2, topLineY2, botLineX1, botLineY1, botLineX2, botLineY2;
    int topLeftX, topLeftY, topRightX, topRightY, botLeftX, botLeftY, botRightX, botRightY;
    Arrow topArrow, botArrow;
} Coordinates;

typedef struct
{
    int operationId;
    struct { int pointId, x, y; } rotation;
    struct { int x, y; } transfer;
    struct { int lineId, x, y; } spaceing;
    struct { int startX, startY, endX, endY; } broaden;
} Operation;

typedef struct
{
    int ImgWidth, ImgHeight, direction;
    Coordinates drawcoor;
    Operation operation;
} TDoubleLine;

enum { ROTATION = 1, TRANSFER = 2, SPACING = 4, BROADEN = 8 };

#define ARROW_LENGTH 30.0
#define HEAD_LENGTH 10.0
#define HEAD_WIDTH 12.0
#define BAND 15.0      /* half width of the area around a single line */
#define MIN_LENGTH 10.0

typedef struct { double x, y; } pt;

/* The end points: p[0], p[1] the top line, p[2], p[3] the bottom line. */
typedef struct { pt p[4]; } lines;

static pt make(double x, double y) { pt r = { x, y }; return r; }
static pt add(pt a, pt b) { return make(a.x + b.x, a.y + b.y); }
static pt sub(pt a, pt b) { return make(a.x - b.x, a.y - b.y); }
static pt scale(pt a, double k) { return make(a.x * k, a.y * k); }
static double dot(pt a, pt b) { return a.x * b.x + a.y * b.y; }
static double length(pt a) { return sqrt(dot(a, a)); }
static pt unit(pt a) { double l = length(a); return l > 0 ? scale(a, 1 / l) : make(1, 0); }
static pt normal(pt a) { return make(a.y, -a.x); } /* a turned a quarter, upwards for a line to the right */
static int round_int(double v) { return (int)floor(v + 0.5); }

static lines read_lines(const TDoubleLine *d, int single)
{
    const Coordinates *c = &d->drawcoor;
    lines l;
    l.p[0] = make(c->topLineX1, c->topLineY1);
    l.p[1] = make(c->topLineX2, c->topLineY2);
    l.p[2] = single ? l.p[0] : make(c->botLineX1, c->botLineY1);
    l.p[3] = single ? l.p[1] : make(c->botLineX2, c->botLineY2);
    return l;
}

static void set_point(int *x, int *y, pt p) { *x = round_int(p.x); *y = round_int(p.y); }

static void write_arrow(Arrow *a, pt from, pt towards, pt along)
{
    pt tip = add(from, scale(towards, ARROW_LENGTH));
    pt base = sub(tip, scale(towards, HEAD_LENGTH));
    set_point(&a->centerpoleX1, &a->centerpoleY1, from);
    set_point(&a->centerpoleX2, &a->centerpoleY2, tip);
    set_point(&a->leftedgeX1, &a->leftedgeY1, sub(base, scale(along, HEAD_WIDTH / 2)));
    set_point(&a->rightedgeX1, &a->rightedgeY1, add(base, scale(along, HEAD_WIDTH / 2)));
}

/* Writes the lines and everything drawn from them. */
static void write_lines(TDoubleLine *d, const lines *l, int single)
{
    Coordinates *c = &d->drawcoor;
    pt topMid = scale(add(l->p[0], l->p[1]), 0.5), botMid = scale(add(l->p[2], l->p[3]), 0.5);
    pt along = unit(sub(l->p[1], l->p[0]));
    pt up = normal(along);
    if (!single && length(sub(topMid, botMid)) > 0)
        up = unit(sub(topMid, botMid));
    set_point(&c->topLineX1, &c->topLineY1, l->p[0]);
    set_point(&c->topLineX2, &c->topLineY2, l->p[1]);
    set_point(&c->botLineX1, &c->botLineY1, l->p[2]);
    set_point(&c->botLineX2, &c->botLineY2, l->p[3]);
    if (single)
    {
        set_point(&c->topLeftX, &c->topLeftY, add(l->p[0], scale(up, BAND)));
        set_point(&c->topRightX, &c->topRightY, add(l->p[1], scale(up, BAND)));
        set_point(&c->botLeftX, &c->botLeftY, sub(l->p[0], scale(up, BAND)));
        set_point(&c->botRightX, &c->botRightY, sub(l->p[1], scale(up, BAND)));
    }
    else
    {
        set_point(&c->topLeftX, &c->topLeftY, l->p[0]);
        set_point(&c->topRightX, &c->topRightY, l->p[1]);
        set_point(&c->botLeftX, &c->botLeftY, l->p[2]);
        set_point(&c->botRightX, &c->botRightY, l->p[3]);
    }
    write_arrow(&c->topArrow, topMid, up, along);
    write_arrow(&c->botArrow, botMid, scale(up, -1), along);
}

static int inside(const TDoubleLine *d, const lines *l)
{
    for (int i = 0; i < 4; i++)
        if (l->p[i].x < 0 || l->p[i].y < 0 || l->p[i].x > d->ImgWidth || l->p[i].y > d->ImgHeight)
            return 0;
    return 1;
}

static void initialize(TDoubleLine *d, int single)
{
    double w = d->ImgWidth, h = d->ImgHeight;
    lines l;
    l.p[0] = make(w / 4, single ? h / 2 : h * 2 / 5);
    l.p[1] = make(w * 3 / 4, single ? h / 2 : h * 2 / 5);
    l.p[2] = single ? l.p[0] : make(w / 4, h * 3 / 5);
    l.p[3] = single ? l.p[1] : make(w * 3 / 4, h * 3 / 5);
    write_lines(d, &l, single);
}

/* The corner a rotation drags: 1 top left, 2 top right, 3 bottom left, 4 bottom right. */
static pt corner(const TDoubleLine *d, int pointId)
{
    const Coordinates *c = &d->drawcoor;
    switch (pointId)
    {
    case 1: return make(c->topLeftX, c->topLeftY);
    case 2: return make(c->topRightX, c->topRightY);
    case 3: return make(c->botLeftX, c->botLeftY);
    default: return make(c->botRightX, c->botRightY);
    }
}

static int calculate(TDoubleLine *d, int single)
{
    Operation *op = &d->operation;
    lines l = read_lines(d, single), moved = l;
    pt centre = scale(add(add(l.p[0], l.p[1]), add(l.p[2], l.p[3])), 0.25);
    pt along = unit(sub(l.p[1], l.p[0]));
    int result = 0;
    switch (op->operationId)
    {
    case 0:
        break;
    case ROTATION:
    {
        if (op->rotation.pointId < 1 || op->rotation.pointId > 4)
        {
            result = -2;
            break;
        }
        pt from = sub(corner(d, op->rotation.pointId), centre), to = sub(make(op->rotation.x, op->rotation.y), centre);
        double angle = atan2(to.y, to.x) - atan2(from.y, from.x), cs = cos(angle), sn = sin(angle);
        for (int i = 0; i < 4; i++)
        {
            pt v = sub(l.p[i], centre);
            moved.p[i] = add(centre, make(v.x * cs - v.y * sn, v.x * sn + v.y * cs));
        }
        break;
    }
    case TRANSFER:
        for (int i = 0; i < 4; i++)
            moved.p[i] = add(l.p[i], make(op->transfer.x, op->transfer.y));
        break;
    case SPACING:
    {
        if (single || (op->spaceing.lineId != 1 && op->spaceing.lineId != 2))
        {
            result = -2;
            break;
        }
        int first = op->spaceing.lineId == 1 ? 0 : 2;
        pt up = normal(along);
        double shift = dot(sub(make(op->spaceing.x, op->spaceing.y), l.p[first]), up);
        moved.p[first] = add(l.p[first], scale(up, shift));
        moved.p[first + 1] = add(l.p[first + 1], scale(up, shift));
        break;
    }
    case BROADEN:
    {
        pt start = make(op->broaden.startX, op->broaden.startY);
        double stretch = dot(sub(make(op->broaden.endX, op->broaden.endY), start), along);
        int right = dot(sub(start, centre), along) >= 0;
        for (int i = right ? 1 : 0; i < 4; i += 2)
            moved.p[i] = add(l.p[i], scale(along, stretch));
        if (length(sub(moved.p[1], moved.p[0])) < MIN_LENGTH || length(sub(moved.p[3], moved.p[2])) < MIN_LENGTH
            || dot(sub(moved.p[1], moved.p[0]), along) <= 0)
            result = -3;
        break;
    }
    default:
        result = -2;
        break;
    }
    op->operationId = 0;
    if (result == 0 && !inside(d, &moved))
        result = -4;
    write_lines(d, result == 0 ? &moved : &l, single);
    return result;
}

int InitializeDoubleLine(TDoubleLine *d)
{
    initialize(d, 0);
    return 0;
}

int InitializeSingleLine(TDoubleLine *d)
{
    initialize(d, 1);
    return 0;
}

int CalDoubleLine(TDoubleLine *d, VI_CONDITION *condition)
{
    (void)condition;
    return calculate(d, 0);
}

int CalSingleLine(TDoubleLine *d, VI_CONDITION *condition)
{
    (void)condition;
    return calculate(d, 1);
}

/* Takes the lines from a region's points: x1, y1 ... x4, y4 (the top line, then the bottom one). */
static int from_region(const int *points, int width, int height, TDoubleLine *d, int single)
{
    if (width <= 0 || height <= 0)
        return -1;
    lines l;
    d->ImgWidth = width;
    d->ImgHeight = height;
    for (int i = 0; i < 4; i++)
        l.p[i] = make(points[2 * i], points[2 * i + 1]);
    if (single)
    {
        l.p[2] = l.p[0];
        l.p[3] = l.p[1];
    }
    write_lines(d, &l, single);
    return inside(d, &l) ? 0 : -4;
}

int TransRegionPointToDoubleLine(int *points, int width, int height, TDoubleLine *d)
{
    return from_region(points, width, height, d, 0);
}

int TransRegionPointToSingleLine(int *points, int width, int height, TDoubleLine *d)
{
    return from_region(points, width, height, d, 1);
}

int EnableDirection(int regionId, int direction, VI_CONDITION *condition)
{
    if (condition == NULL || regionId < 0 || regionId >= VI_REGIONS || direction < 1 || direction > 2)
        return -1;
    condition->VIConfig.enabled[regionId] |= 1 << direction;
    return 0;
}
