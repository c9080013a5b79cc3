/* Stand-in for the native scanner library NBioScan.dll, which is not on this machine.
 * One virtual scanner and the state that the wrapper's calls read and write: init info, the opened
 * device, device info and 256 data bytes per library handle. Capture makes an image of the device's
 * flat size; Process, CompareTwo, SegmentImage and GetQualityInfo work on the image's pixels.
 * Structures are laid out as the wrapper's internal ones (NITGEN.SDK.NBioScan/src/NBioScan.cs).
 * Built by gcc during the build into libNBioScan.so, which Mono finds for DllImport("NBioScan.dll"). */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

enum {
    ERR_NONE = 0, ERR_INVALID_HANDLE = 1, ERR_INVALID_PARAM = 2, ERR_INVALID_STRUCT_TYPE = 6,
    ERR_INVALID_DEFAULT_TIMEOUT = 7, ERR_INVALID_CAPTURE_QUALITY = 8, ERR_INVALID_TEMPLATE_TYPE = 0x1A,
    ERR_INVALID_CAPTURE_OPTION = 0x1B, ERR_DEVICE_ALREADY_OPENED = 0x101, ERR_INVALID_DEVICE_ID = 0x102,
    ERR_WRONG_DEVICE_ID = 0x103, ERR_DEVICE_NOT_OPENED = 0x105, ERR_DEVICE_BRIGHTNESS = 0x107,
    ERR_DEVICE_CONTRAST = 0x108, ERR_VERIFICATION_FAIL = 0x201, ERR_SEGMENT_NO_FINGER = 0x202,
    ERR_SEGMENT_MANY_FINGER = 0x203
};
enum { CF_ROLL_SINGLE = 0, CF_FLAT_SINGLE = 1, CF_FLAT_SLAP_2 = 2 };
enum { TEMPLATE_MAX600 = 3, FEATURE_GRID = 16, MAX_FINGERS = 10 };

#define DEVICE_ID 1     /* name id 1 (SCANF), instance 0 */
#define DEVICE_AUTO 255
#define FLAT_W 400
#define FLAT_H 500
#define ROLL_W 800
#define ROLL_H 750

typedef struct { uint32_t Major, Minor; } VERSION;
typedef struct { uint32_t StructureType, DefaultTimeout, CaptureImageQuality, RollPriviewStopQuality,
                 RollComposeType, CheckSensorNoiseLevel; } INIT_INFO_0;
typedef struct { uint32_t StructureType, ImageFlatWidth, ImageFlatHeight, ImageRollWidth, ImageRollHeight;
                 int32_t bSupportAutoOn, bSupportRoll; uint32_t Brightness, Contrast, Gain; } DEVICE_INFO_0;
typedef struct { int16_t NameID; uint16_t Instance; char Name[64], Description[256], Dll[64], Sys[64];
                 int32_t bSupportAutoOn, bSupportRoll; uint32_t Brightness, Contrast, Gain; } DEVICE_INFO_EX;
typedef uint32_t (*ADJUST_CALLBACK)(uint32_t *brightness, void *image, void *user);
typedef struct { void *FingerDrawWnd; ADJUST_CALLBACK CallBackFunction; void *UserParam; } ADJUST_OPTION;
typedef struct { uint32_t DeviceError, Quality; void *Image; } CAPTURE_CALLBACK_PARAM;
typedef uint32_t (*CAPTURE_CALLBACK)(CAPTURE_CALLBACK_PARAM *param, void *user);
typedef struct { void *FingerDrawWnd; uint32_t TimeOut, ImageQuality, RollPreviewStopQuality; int32_t CFType;
                 CAPTURE_CALLBACK CallBackFunction; void *UserParam; } CAPTURE_OPTION;
typedef struct { int32_t TemplateType; int32_t FingerID[MAX_FINGERS]; } PROCESS_OPTION;
typedef struct { uint8_t StructureType, FingerCount, Quality[MAX_FINGERS]; } QUALITY_INFO_0;
typedef struct { int32_t TopLeft[2], TopRight[2], BottomLeft[2], BottomRight[2]; } SEGMENT_EDGE_PT;
typedef struct { SEGMENT_EDGE_PT EdgePoint; uint32_t ImageWidth, ImageHeight; uint8_t *Image; } SEGMENT_IMAGE;
typedef struct { uint8_t ImageCount; SEGMENT_IMAGE *SegmentImages; } SEGMENT_IMAGES;
typedef struct { int32_t FingerID; uint32_t Length; uint8_t *Data; } TEMPLATE_DATA;
typedef struct { int32_t TemplateType; uint8_t TemplateCount; TEMPLATE_DATA *TemplateData; } TEMPLATES_DATA;
typedef struct { uint32_t Width, Height; int32_t CFType; uint8_t *Image; } CAPTURED_IMAGE;

#define SLOTS 64
typedef struct { uint32_t handle; int16_t opened; INIT_INFO_0 init; DEVICE_INFO_0 info; uint8_t data[256]; } STATE;
static STATE states[SLOTS];
static uint32_t last_handle;

static STATE *state_of(uint32_t h)
{
    STATE *s = &states[h % SLOTS];
    return h != 0 && s->handle == h ? s : NULL;
}

#define STATE_OR_FAIL STATE *s = state_of(h); if (!s) return ERR_INVALID_HANDLE
#define OPENED_OR_FAIL STATE_OR_FAIL; if (!s->opened) return ERR_DEVICE_NOT_OPENED

uint32_t NBioScan_Init(uint32_t *h)
{
    if (!h) return ERR_INVALID_PARAM;
    STATE *s = &states[++last_handle % SLOTS];
    memset(s, 0, sizeof *s);
    s->handle = *h = last_handle;
    s->init = (INIT_INFO_0){ 0, 10000, 40, 30, 0, 0 };
    s->info = (DEVICE_INFO_0){ 0, FLAT_W, FLAT_H, ROLL_W, ROLL_H, 1, 1, 50, 50, 1 };
    return ERR_NONE;
}

uint32_t NBioScan_Terminate(uint32_t *h)
{
    STATE *s = h ? state_of(*h) : NULL;
    if (!s) return ERR_INVALID_HANDLE;
    s->handle = 0;
    *h = 0;
    return ERR_NONE;
}

uint32_t NBioScan_GetVersion(uint32_t h, VERSION *v)
{
    STATE_OR_FAIL;
    if (!v) return ERR_INVALID_PARAM;
    *v = (VERSION){ 1, 0 };
    return ERR_NONE;
}

uint32_t NBioScan_GetInitInfo(uint32_t h, uint8_t type, void *p)
{
    STATE_OR_FAIL;
    if (type != 0) return ERR_INVALID_STRUCT_TYPE;
    if (!p) return ERR_INVALID_PARAM;
    *(INIT_INFO_0 *)p = s->init;
    return ERR_NONE;
}

uint32_t NBioScan_SetInitInfo(uint32_t h, uint8_t type, void *p)
{
    STATE_OR_FAIL;
    if (type != 0) return ERR_INVALID_STRUCT_TYPE;
    if (!p) return ERR_INVALID_PARAM;
    INIT_INFO_0 *init = p;
    if (init->DefaultTimeout == 0) return ERR_INVALID_DEFAULT_TIMEOUT;
    if (init->CaptureImageQuality > 100 || init->RollPriviewStopQuality > 100) return ERR_INVALID_CAPTURE_QUALITY;
    s->init = *init;
    return ERR_NONE;
}

uint32_t NBioScan_EnumerateDevice(uint32_t h, uint32_t *num, int16_t **ids, DEVICE_INFO_EX **infos)
{
    static int16_t id_list[1] = { DEVICE_ID };
    static DEVICE_INFO_EX info_list[1];
    STATE_OR_FAIL;
    if (!num || !ids || !infos) return ERR_INVALID_PARAM;
    DEVICE_INFO_EX *d = &info_list[0];
    memset(d, 0, sizeof *d);
    d->NameID = DEVICE_ID;
    strcpy(d->Name, "Virtual Scanner");
    strcpy(d->Description, "Stand-in scanner of libNBioScan.so");
    strcpy(d->Dll, "libNBioScan.so");
    d->bSupportAutoOn = s->info.bSupportAutoOn;
    d->bSupportRoll = s->info.bSupportRoll;
    d->Brightness = s->info.Brightness;
    d->Contrast = s->info.Contrast;
    d->Gain = s->info.Gain;
    *num = 1;
    *ids = id_list;
    *infos = info_list;
    return ERR_NONE;
}

uint32_t NBioScan_OpenDevice(uint32_t h, int16_t id)
{
    STATE_OR_FAIL;
    if (id != DEVICE_ID && id != DEVICE_AUTO) return ERR_INVALID_DEVICE_ID;
    if (s->opened) return ERR_DEVICE_ALREADY_OPENED;
    s->opened = DEVICE_ID;
    return ERR_NONE;
}

uint32_t NBioScan_CloseDevice(uint32_t h, int16_t id)
{
    OPENED_OR_FAIL;
    if (id != s->opened && id != DEVICE_AUTO) return ERR_WRONG_DEVICE_ID;
    s->opened = 0;
    return ERR_NONE;
}

int16_t NBioScan_GetOpenedDeviceID(uint32_t h)
{
    STATE *s = state_of(h);
    return s ? s->opened : 0;
}

uint32_t NBioScan_GetDeviceInfo(uint32_t h, int16_t id, uint8_t type, void *p)
{
    OPENED_OR_FAIL;
    if (id != s->opened) return ERR_WRONG_DEVICE_ID;
    if (type != 0) return ERR_INVALID_STRUCT_TYPE;
    if (!p) return ERR_INVALID_PARAM;
    *(DEVICE_INFO_0 *)p = s->info;
    return ERR_NONE;
}

uint32_t NBioScan_SetDeviceInfo(uint32_t h, int16_t id, uint8_t type, void *p)
{
    OPENED_OR_FAIL;
    if (id != s->opened) return ERR_WRONG_DEVICE_ID;
    if (type != 0) return ERR_INVALID_STRUCT_TYPE;
    if (!p) return ERR_INVALID_PARAM;
    DEVICE_INFO_0 *info = p;
    if (info->Brightness > 100) return ERR_DEVICE_BRIGHTNESS;
    if (info->Contrast > 100) return ERR_DEVICE_CONTRAST;
    s->info.Brightness = info->Brightness;
    s->info.Contrast = info->Contrast;
    s->info.Gain = info->Gain;
    return ERR_NONE;
}

uint32_t NBioScan_WriteDataToDevice(uint32_t h, uint8_t index, uint8_t data)
{
    OPENED_OR_FAIL;
    s->data[index] = data;
    return ERR_NONE;
}

uint32_t NBioScan_ReadDataFromDevice(uint32_t h, uint8_t index, uint8_t *data)
{
    OPENED_OR_FAIL;
    if (!data) return ERR_INVALID_PARAM;
    *data = s->data[index];
    return ERR_NONE;
}

/* The virtual device answers every control code by sending the input back (a loopback). */
uint32_t NBioScan_DeviceIoControl(uint32_t h, uint32_t code, void *in, uint32_t in_size, void *out, uint32_t out_size, uint32_t *returned)
{
    OPENED_OR_FAIL;
    if ((!in && in_size) || !out || !returned) return ERR_INVALID_PARAM;
    *returned = in_size < out_size ? in_size : out_size;
    memcpy(out, in, *returned);
    return ERR_NONE;
}

uint32_t NBioScan_CheckFinger(uint32_t h, int32_t *exist)
{
    OPENED_OR_FAIL;
    if (!exist) return ERR_INVALID_PARAM;
    *exist = 1;
    return ERR_NONE;
}

/* The same fingers each time: ridges in ovals on white, darker as the brightness goes down. */
static void draw_fingers(uint8_t *img, uint32_t w, uint32_t ht, int fingers, uint32_t brightness)
{
    int shade = 110 - (int)brightness / 2;
    memset(img, 255, (size_t)w * ht);
    for (int f = 0; f < fingers; f++) {
        double cx = w * (f + 0.5) / fingers, cy = ht * 0.5, rx = w * 0.36 / fingers, ry = ht * 0.4;
        for (uint32_t y = 0; y < ht; y++)
            for (uint32_t x = 0; x < w; x++) {
                double dx = (x - cx) / rx, dy = (y - cy) / ry, r2 = dx * dx + dy * dy;
                if (r2 > 1) continue;
                int ridge = ((int)((x - cx) * (x - cx) / 40.0 + (y - cy) * (y - cy) / 90.0 + f * 3) / 4) % 2;
                img[y * w + x] = (uint8_t)(ridge ? shade : 200);
            }
    }
}

uint32_t NBioScan_AdjustDevice(uint32_t h, ADJUST_OPTION *opt)
{
    OPENED_OR_FAIL;
    if (!opt) return ERR_INVALID_PARAM;
    if (opt->CallBackFunction) {
        uint8_t *img = malloc(FLAT_W * FLAT_H);
        uint32_t brightness = s->info.Brightness;
        draw_fingers(img, FLAT_W, FLAT_H, 1, brightness);
        opt->CallBackFunction(&brightness, img, opt->UserParam);
        free(img);
        if (brightness > 100) return ERR_DEVICE_BRIGHTNESS;
        s->info.Brightness = brightness;
    }
    return ERR_NONE;
}

/* Finger areas: runs of columns holding dark pixels, each bounded by the rows that hold them. */
typedef struct { uint32_t left, right, top, bottom; } AREA;

static int find_fingers(const CAPTURED_IMAGE *img, AREA *areas, int max)
{
    int count = 0;
    uint32_t w = img->Width, ht = img->Height, x = 0;
    while (x < w) {
        uint32_t dark = 0;
        for (uint32_t y = 0; y < ht; y++) dark += img->Image[y * w + x] < 160;
        if (dark * 50 < ht) { x++; continue; }
        AREA a = { x, x, ht, 0 };
        for (; x < w; x++) {
            uint32_t first = ht, last = 0, n = 0;
            for (uint32_t y = 0; y < ht; y++)
                if (img->Image[y * w + x] < 160) { n++; if (y < first) first = y; last = y; }
            if (n * 50 < ht) break;
            a.right = x;
            if (first < a.top) a.top = first;
            if (last > a.bottom) a.bottom = last;
        }
        if (a.right - a.left >= 10) {
            if (count < max) areas[count] = a;
            count++;
        }
    }
    return count;
}

static int valid_image(const CAPTURED_IMAGE *img)
{
    return img && img->Image && img->Width && img->Height;
}

uint32_t NBioScan_Capture(uint32_t h, CAPTURED_IMAGE *img, CAPTURE_OPTION *opt)
{
    OPENED_OR_FAIL;
    if (!img || !opt) return ERR_INVALID_PARAM;
    if (opt->ImageQuality > 100 || opt->RollPreviewStopQuality > 100) return ERR_INVALID_CAPTURE_QUALITY;
    if (opt->CFType < CF_ROLL_SINGLE || opt->CFType > CF_FLAT_SLAP_2) return ERR_INVALID_CAPTURE_OPTION;
    int roll = opt->CFType == CF_ROLL_SINGLE;
    img->Width = roll ? ROLL_W : FLAT_W;
    img->Height = roll ? ROLL_H : FLAT_H;
    img->CFType = opt->CFType;
    img->Image = malloc((size_t)img->Width * img->Height);
    draw_fingers(img->Image, img->Width, img->Height, opt->CFType == CF_FLAT_SLAP_2 ? 2 : 1, s->info.Brightness);
    if (opt->CallBackFunction) {
        CAPTURE_CALLBACK_PARAM param = { 0, 100, img->Image };
        opt->CallBackFunction(&param, opt->UserParam);
    }
    return ERR_NONE;
}

uint32_t NBioScan_FreeImage(uint32_t h, CAPTURED_IMAGE *img)
{
    STATE_OR_FAIL;
    if (!img) return ERR_INVALID_PARAM;
    free(img->Image);
    img->Image = NULL;
    return ERR_NONE;
}

/* A template: its type, then the mean grey of each cell of a 16 x 16 grid over the finger's strip. */
static void make_template(const CAPTURED_IMAGE *img, int type, int strip, int strips, uint8_t *t)
{
    uint32_t x0 = img->Width * strip / strips, sw = img->Width / strips;
    t[0] = (uint8_t)type;
    for (int gy = 0; gy < FEATURE_GRID; gy++)
        for (int gx = 0; gx < FEATURE_GRID; gx++) {
            uint32_t sum = 0, n = 0;
            for (uint32_t y = img->Height * gy / FEATURE_GRID; y < img->Height * (gy + 1) / FEATURE_GRID; y++)
                for (uint32_t x = x0 + sw * gx / FEATURE_GRID; x < x0 + sw * (gx + 1) / FEATURE_GRID; x++, n++)
                    sum += img->Image[y * img->Width + x];
            t[1 + gy * FEATURE_GRID + gx] = (uint8_t)(n ? sum / n : 255);
        }
}

uint32_t NBioScan_Process(uint32_t h, PROCESS_OPTION *opt, CAPTURED_IMAGE *img, TEMPLATES_DATA *out, TEMPLATES_DATA *stored)
{
    STATE_OR_FAIL;
    if (!opt || !valid_image(img) || !out) return ERR_INVALID_PARAM;
    if (opt->TemplateType < 0 || opt->TemplateType > TEMPLATE_MAX600) return ERR_INVALID_TEMPLATE_TYPE;
    int count = 0;
    while (count < MAX_FINGERS && opt->FingerID[count] != 0) count++;
    if (count == 0) return ERR_INVALID_PARAM;
    out->TemplateType = opt->TemplateType;
    out->TemplateCount = (uint8_t)count;
    out->TemplateData = calloc(count, sizeof(TEMPLATE_DATA));
    for (int i = 0; i < count; i++) {
        out->TemplateData[i].FingerID = opt->FingerID[i];
        out->TemplateData[i].Length = 1 + FEATURE_GRID * FEATURE_GRID;
        out->TemplateData[i].Data = malloc(out->TemplateData[i].Length);
        make_template(img, opt->TemplateType, i, count, out->TemplateData[i].Data);
    }
    (void)stored;
    return ERR_NONE;
}

uint32_t NBioScan_FreeTemplates(uint32_t h, TEMPLATES_DATA *t)
{
    STATE_OR_FAIL;
    if (!t) return ERR_INVALID_PARAM;
    for (int i = 0; t->TemplateData && i < t->TemplateCount; i++) free(t->TemplateData[i].Data);
    free(t->TemplateData);
    t->TemplateData = NULL;
    t->TemplateCount = 0;
    return ERR_NONE;
}

/* The score is 100 less the mean grey difference of the two grids; each security level asks 5 more. */
uint32_t NBioScan_CompareTwo(uint32_t h, int32_t stored_type, TEMPLATE_DATA *stored, int32_t processed_type,
                             TEMPLATE_DATA *processed, int32_t level, int32_t *score, int32_t *hits)
{
    STATE_OR_FAIL;
    if (!stored || !processed || !stored->Data || !processed->Data || !score || !hits) return ERR_INVALID_PARAM;
    if (level < 1 || level > 9) return ERR_INVALID_PARAM;
    if (stored->Length != 1 + FEATURE_GRID * FEATURE_GRID || processed->Length != stored->Length ||
        stored->Data[0] != stored_type || processed->Data[0] != processed_type)
        return ERR_INVALID_TEMPLATE_TYPE;
    uint32_t diff = 0;
    *hits = 0;
    for (uint32_t i = 1; i < stored->Length; i++) {
        int d = abs(stored->Data[i] - processed->Data[i]);
        diff += d;
        *hits += d <= 8;
    }
    *score = 100 - (int32_t)(diff / (stored->Length - 1));
    if (*score < 0) *score = 0;
    return *score >= 50 + 5 * level ? ERR_NONE : ERR_VERIFICATION_FAIL;
}

uint32_t NBioScan_SegmentImage(uint32_t h, CAPTURED_IMAGE *img, uint32_t seg_w, uint32_t seg_h, SEGMENT_IMAGES *out)
{
    STATE_OR_FAIL;
    if (!valid_image(img) || !out || !seg_w || !seg_h) return ERR_INVALID_PARAM;
    AREA areas[4];
    int count = find_fingers(img, areas, 4);
    if (count == 0) return ERR_SEGMENT_NO_FINGER;
    if (count > 4) return ERR_SEGMENT_MANY_FINGER;
    out->ImageCount = (uint8_t)count;
    out->SegmentImages = calloc(count, sizeof(SEGMENT_IMAGE));
    for (int i = 0; i < count; i++) {
        SEGMENT_IMAGE *seg = &out->SegmentImages[i];
        int32_t left = (int32_t)(areas[i].left + areas[i].right - seg_w) / 2, top = (int32_t)(areas[i].top + areas[i].bottom - seg_h) / 2;
        int32_t right = left + (int32_t)seg_w - 1, bottom = top + (int32_t)seg_h - 1;
        seg->EdgePoint = (SEGMENT_EDGE_PT){ { left, top }, { right, top }, { left, bottom }, { right, bottom } };
        seg->ImageWidth = seg_w;
        seg->ImageHeight = seg_h;
        seg->Image = malloc((size_t)seg_w * seg_h);
        for (int32_t y = 0; y < (int32_t)seg_h; y++)
            for (int32_t x = 0; x < (int32_t)seg_w; x++) {
                int32_t sx = left + x, sy = top + y;
                int inside = sx >= 0 && sy >= 0 && sx < (int32_t)img->Width && sy < (int32_t)img->Height;
                seg->Image[y * seg_w + x] = inside ? img->Image[sy * img->Width + sx] : 255;
            }
    }
    return ERR_NONE;
}

uint32_t NBioScan_FreeSegImage(uint32_t h, SEGMENT_IMAGES *seg)
{
    STATE_OR_FAIL;
    if (!seg) return ERR_INVALID_PARAM;
    for (int i = 0; seg->SegmentImages && i < seg->ImageCount; i++) free(seg->SegmentImages[i].Image);
    free(seg->SegmentImages);
    seg->SegmentImages = NULL;
    seg->ImageCount = 0;
    return ERR_NONE;
}

/* Each finger's quality is the spread between its ridges and valleys, 0 to 100. */
uint32_t NBioScan_GetQualityInfo(uint32_t h, CAPTURED_IMAGE *img, uint8_t type, void *p)
{
    STATE_OR_FAIL;
    if (type != 0) return ERR_INVALID_STRUCT_TYPE;
    if (!valid_image(img) || !p) return ERR_INVALID_PARAM;
    QUALITY_INFO_0 *q = p;
    AREA areas[MAX_FINGERS];
    int count = find_fingers(img, areas, MAX_FINGERS);
    q->FingerCount = (uint8_t)(count < MAX_FINGERS ? count : MAX_FINGERS);
    memset(q->Quality, 0, sizeof q->Quality);
    for (int i = 0; i < q->FingerCount; i++) {
        uint32_t lo = 255, hi = 0;
        for (uint32_t y = areas[i].top; y <= areas[i].bottom; y++)
            for (uint32_t x = areas[i].left; x <= areas[i].right; x++) {
                uint8_t v = img->Image[y * img->Width + x];
                if (v == 255) continue;
                if (v < lo) lo = v;
                if (v > hi) hi = v;
            }
        q->Quality[i] = (uint8_t)(hi > lo ? (hi - lo) * 100 / 255 : 0);
    }
    return ERR_NONE;
}
