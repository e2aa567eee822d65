/* Replacement for the CollisionPlugin native plug-in that CollisionEngine.cs imports: axis-aligned
 * boxes held in the game's slots, and sweep/overlap queries filtered by group mask that write the
 * game's hit buffer nearest first. */
#include <math.h>
#include <string.h>

/* CollisionEngine.MAX_OBJ_COUNT: the game's slot count and its hit buffer's length. */
#define MAX_OBJECTS 250

typedef struct { float x, y, z; } Vector3;
/* CollisionEngine.FCollisionObject: Index is the game's slot number, Proxy this engine's box. */
typedef struct { int Index; int Proxy; } FCollisionObject;
/* CollisionEngine.FHitObject: Face is a CollisionBehaviour.EFace (+-1 X, +-2 Y, +-3 Z). */
typedef struct { int Index; float Distance; signed char Face; } FHitObject;

typedef struct
{
    int Used;
    int Index;
    short Group;
    float Pos[3];
    float Ext[3]; /* half sizes */
} Box;

static Box Boxes[MAX_OBJECTS];

static void Store(Box* box, const Vector3* position, const Vector3* extent)
{
    box->Pos[0] = position->x; box->Pos[1] = position->y; box->Pos[2] = position->z;
    box->Ext[0] = extent->x; box->Ext[1] = extent->y; box->Ext[2] = extent->z;
}

/* The box behind a slot, or NULL when the slot holds none of this engine's boxes. */
static Box* Find(const FCollisionObject* collisionObject)
{
    int proxy = collisionObject->Proxy;
    if (proxy < 0 || proxy >= MAX_OBJECTS || !Boxes[proxy].Used || Boxes[proxy].Index != collisionObject->Index)
    {
        return NULL;
    }
    return &Boxes[proxy];
}

/* Insertion sort by distance: nearest first, equal distances in box order. */
static int Finish(FHitObject* outHits, int count)
{
    for (int i = 1; i < count; i++)
    {
        FHitObject hit = outHits[i];
        int j = i - 1;
        while (j >= 0 && outHits[j].Distance > hit.Distance)
        {
            outHits[j + 1] = outHits[j];
            j--;
        }
        outHits[j + 1] = hit;
    }
    return count;
}

static void Write(FHitObject* outHits, int count, const Box* box, float distance, int face)
{
    outHits[count].Index = box->Index;
    outHits[count].Distance = distance;
    outHits[count].Face = (signed char)face;
}

void InitCollisionEngine(void)
{
    memset(Boxes, 0, sizeof(Boxes));
}

void FreeCollisionEngine(void)
{
    memset(Boxes, 0, sizeof(Boxes));
}

void CreateCollisionObject(FCollisionObject* collisionObject, Vector3* position, Vector3* extent, short group)
{
    collisionObject->Proxy = -1;
    for (int i = 0; i < MAX_OBJECTS; i++)
    {
        if (!Boxes[i].Used)
        {
            Boxes[i].Used = 1;
            Boxes[i].Index = collisionObject->Index;
            Boxes[i].Group = group;
            Store(&Boxes[i], position, extent);
            collisionObject->Proxy = i;
            return;
        }
    }
}

void DestroyCollisionObject(FCollisionObject* collisionObject)
{
    Box* box = Find(collisionObject);
    if (box)
    {
        box->Used = 0;
    }
    collisionObject->Proxy = -1;
}

void SyncCollisionObject(FCollisionObject* collisionObject, Vector3* position, Vector3* extent)
{
    Box* box = Find(collisionObject);
    if (box)
    {
        Store(box, position, extent);
    }
}

/* Moves a box of half size extent from 'from' to 'to'. A hit's distance is where along the move the
 * boxes first touch (negative when they overlap at the start: how far back they would part), its
 * face the side of the hit box that is touched (NEG_X when moving towards +x). */
int SweepTest(Vector3* from, Vector3* to, Vector3* extent, short groupMask, FHitObject* outHits)
{
    double start[3] = { from->x, from->y, from->z };
    double move[3] = { to->x - from->x, to->y - from->y, to->z - from->z };
    double ext[3] = { extent->x, extent->y, extent->z };
    double length = sqrt(move[0] * move[0] + move[1] * move[1] + move[2] * move[2]);
    int count = 0;
    for (int i = 0; i < MAX_OBJECTS; i++)
    {
        const Box* box = &Boxes[i];
        if (!box->Used || (box->Group & groupMask) == 0)
        {
            continue;
        }
        double enter = -INFINITY, leave = INFINITY;
        int face = 0, miss = 0;
        for (int a = 0; a < 3 && !miss; a++)
        {
            double lo = box->Pos[a] - box->Ext[a] - ext[a];
            double hi = box->Pos[a] + box->Ext[a] + ext[a];
            double dir = length > 0 ? move[a] / length : 0;
            if (dir == 0)
            {
                miss = start[a] < lo || start[a] > hi;
                continue;
            }
            double near = ((dir > 0 ? lo : hi) - start[a]) / dir;
            double far = ((dir > 0 ? hi : lo) - start[a]) / dir;
            if (near > enter)
            {
                enter = near;
                face = dir > 0 ? -(a + 1) : a + 1;
            }
            if (far < leave)
            {
                leave = far;
            }
        }
        if (miss || enter > leave || enter > length || leave < 0)
        {
            continue;
        }
        /* No move: the boxes overlap where they stand. */
        Write(outHits, count++, box, isinf(enter) ? 0.0f : (float)enter, face);
    }
    return Finish(outHits, count);
}

/* Squared distance from p to the nearest point of box; where reach is given, *miss is set when the
 * box lies farther than reach[a] from p along an axis. */
static double NearestSquared(const Box* box, const double p[3], const double* reach, int* miss)
{
    double squared = 0;
    for (int a = 0; a < 3; a++)
    {
        double gap = fabs(p[a] - box->Pos[a]) - box->Ext[a];
        if (reach != NULL && gap > reach[a])
        {
            *miss = 1;
        }
        if (gap > 0)
        {
            squared += gap * gap;
        }
    }
    return squared;
}

/* Boxes overlapping the box at position; distance from position to the nearest point of each. */
int OverlapTest(Vector3* position, Vector3* extent, short groupMask, FHitObject* outHits)
{
    double p[3] = { position->x, position->y, position->z };
    double ext[3] = { extent->x, extent->y, extent->z };
    int count = 0;
    for (int i = 0; i < MAX_OBJECTS; i++)
    {
        const Box* box = &Boxes[i];
        if (!box->Used || (box->Group & groupMask) == 0)
        {
            continue;
        }
        int miss = 0;
        double squared = NearestSquared(box, p, ext, &miss);
        if (!miss)
        {
            Write(outHits, count++, box, (float)sqrt(squared), 0);
        }
    }
    return Finish(outHits, count);
}

/* Boxes within radius of position; distance from position to the nearest point of each. */
int OverlapTestSphere(Vector3* position, float radius, short groupMask, FHitObject* outHits)
{
    double p[3] = { position->x, position->y, position->z };
    int count = 0;
    for (int i = 0; i < MAX_OBJECTS; i++)
    {
        const Box* box = &Boxes[i];
        if (!box->Used || (box->Group & groupMask) == 0)
        {
            continue;
        }
        double squared = NearestSquared(box, p, NULL, NULL);
        if (squared <= (double)radius * radius)
        {
            Write(outHits, count++, box, (float)sqrt(squared), 0);
        }
    }
    return Finish(outHits, count);
}
