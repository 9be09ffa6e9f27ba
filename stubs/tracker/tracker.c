/* Stand-in for the native face-tracker SDK (libDalravexTrackerUnityPlugin.so and
 * libVisageVision.so): it "sees" the face that the config file given to _initTracker describes.
 * Lines: "init_frames N" (frames in status 3 before status 1), "pose tx ty tz rx ry rz",
 * "focus F" and "point G I x2 y2 x y z rx ry rz" (2D, 3D and relative 3D position of point G.I).
 * The file gives the face as tracked in flipped frames (the phone's front camera, flip 1); in
 * unflipped frames the pose comes out mirrored. Feature points are known only while tracking
 * (status 1).
 * Only the entry points that Tracker calls; those declared bool there return an int. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define MAX_POINTS 256

typedef struct { int group, index; float at[8]; } Point; /* x2 y2 | x y z | rx ry rz */

static Point points[MAX_POINTS];
static int point_count, loaded, status, frames, init_frames, flipped;
static float pose[6], focus;

void _loadVisageVision(void) {}

void _bindTexture(int texID) {}

void _initTracker(const char *configuration, int width, int height)
{
    char line[512];
    FILE *f = fopen(configuration, "r");
    loaded = point_count = status = init_frames = 0;
    focus = 0;
    memset(pose, 0, sizeof pose);
    if (!f) return;
    while (fgets(line, sizeof line, f)) {
        Point *p = &points[point_count];
        float *a = p->at;
        if (sscanf(line, "init_frames %d", &init_frames) == 1 || sscanf(line, "focus %f", &focus) == 1) continue;
        if (sscanf(line, "pose %f %f %f %f %f %f", &pose[0], &pose[1], &pose[2], &pose[3], &pose[4], &pose[5]) == 6) continue;
        if (point_count < MAX_POINTS && sscanf(line, "point %d %d %f %f %f %f %f %f %f %f", &p->group, &p->index,
                &a[0], &a[1], &a[2], &a[3], &a[4], &a[5], &a[6], &a[7]) == 10)
            point_count++;
    }
    fclose(f);
    loaded = 1;
}

/* A run starts only with a face to see. */
void _trackFromImage(int width, int height, int orientation, int flip)
{
    if (loaded) { status = 3; frames = 0; flipped = flip; }
}

void _writeFrame(const unsigned char *pixelData)
{
    if (status == 3 && ++frames >= init_frames) status = 1;
}

void _stopTracker(void) { status = 0; }

void _get3DData(float *tx, float *ty, float *tz, float *rx, float *ry, float *rz, int *trackStatus)
{
    float *out[6] = { tx, ty, tz, rx, ry, rz };
    static const float mirror[6] = { -1, 1, 1, 1, -1, -1 };
    for (int i = 0; i < 6; i++) *out[i] = status ? pose[i] * (flipped ? 1 : mirror[i]) : 0;
    *trackStatus = status;
}

void _getCameraInfo(float *f) { *f = focus; }

char *_getTrackingResults(void)
{
    char *s = malloc(64); /* .NET frees the returned string */
    snprintf(s, 64, "status %d frames %d", status, frames);
    return s;
}

/* Writes `dim` values a point from column `from`; an unknown point, or any while not tracking,
 * gives zeros and false. */
static int feature_points(int number, const int *groups, const int *indices, float *positions, int from, int dim)
{
    int all = 1;
    for (int i = 0; i < number; i++) {
        Point *p = NULL;
        for (int k = 0; k < point_count && !p; k++)
            if (status == 1 && points[k].group == groups[i] && points[k].index == indices[i]) p = &points[k];
        for (int d = 0; d < dim; d++) positions[i * dim + d] = p ? p->at[from + d] : 0;
        all &= p != NULL;
    }
    return all;
}

int _getFeaturePoints2D(int number, const int *groups, const int *indices, float *positions)
{
    return feature_points(number, groups, indices, positions, 0, 2);
}

int _getFeaturePoints3D(int number, const int *groups, const int *indices, float *positions)
{
    return feature_points(number, groups, indices, positions, 2, 3);
}

int _getFeaturePoints3DRelative(int number, const int *groups, const int *indices, float *positions)
{
    return feature_points(number, groups, indices, positions, 5, 3);
}
