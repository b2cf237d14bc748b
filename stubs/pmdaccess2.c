/*
 * Stand-in for the Argos3D - P100 camera and its native access library (pmdaccess2), for
 * running the visualizer without the device. It is not the maker's library: it holds only the
 * calls that src/PmdSdk.cs makes, with the signatures PmdSdk declares, and behind them a plain
 * camera: a register map and a synthetic scene (a wall at 2 m with a box at 1 m in the middle).
 *
 * Build: gcc -shared -fPIC -O2 -o libpmdaccess2.so pmdaccess2.c -lm
 * Mono resolves DllImport("pmdaccess2.dll") to libpmdaccess2.so beside the exe or on
 * LD_LIBRARY_PATH.
 */
#include <arpa/inet.h>
#include <math.h>
#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

#define PMD_OK 0
#define PMD_RUNTIME_ERROR 1024
#define PMD_INVALID_VALUE 1027
#define PMD_NOT_IMPLEMENTED 2050

#define PMD_FLAG_INVALID 0x01
#define PMD_FLAG_SATURATED 0x02
#define PMD_FLAG_LOW_SIGNAL 0x08

#define COLS 160
#define ROWS 120
#define PIXELS (COLS * ROWS)
#define HEADER_WORDS 128
/* a header and the distances (two 16-bit values a word), then a header and the amplitudes */
#define SOURCE_WORDS (2 * HEADER_WORDS + PIXELS)
#define SEQUENCES 12
#define REGISTERS 0x100

/* register addresses as in PmdSdk.AddressRegistersPmdSdk; sequence fields are offsets in a
   block of ten registers starting at REG_SEQ0 */
enum { REG_SERIAL = 0x01, REG_FRAMEBYTES = 0x03, REG_ROWS = 0x04, REG_COLUMNS = 0x05,
       REG_ROI_COLUMN_END = 0x08, REG_ROI_ROW_END = 0x0A, REG_SEQUENCE_LENGTH = 0x0B,
       REG_TEMP_PMD = 0x10, REG_TEMP_ILLUMINATION = 0x11, REG_CHIP_COLUMNS = 0x16,
       REG_CHIP_ROWS = 0x17, REG_MOD_LED_ENABLE = 0x30, REG_SEQ0 = 0x80 };
enum { SEQ_INT_TIME = 1, SEQ_MOD_FREQUENCY = 2, SEQ_FRAME_TIME = 3, SEQ_NO_PHASES = 5,
       SEQ_DISTANCE_OFFSET = 6, SEQ_AMPLITUDE_MIN = 7, SEQ_SATURATION = 8 };
/* header word indices as in PmdSdk.ContainerHeaderENUM */
enum { HDR_SEQUENCE = 0x60, HDR_FRAME_COUNTER = 0x6A, HDR_TIME_STAMP = 0x6B };
/* PmdSdk.ProximityENUM */
enum { AT_LEAST = 0, AT_MOST = 1, CLOSE_TO = 2 };

#define INT_TIME_MIN 10
#define INT_TIME_STEP 10
#define INT_TIME_MAX 3000
#define INT_TIME_MAX_UNCHECKED 65530
#define MOD_FREQUENCY_MIN 5000000
#define MOD_FREQUENCY_STEP 5000000
#define MOD_FREQUENCY_MAX 30000000

typedef struct {
    uint32_t subType;
    uint32_t numColumns, numRows, numSubImages;
    int32_t integrationTime[4];
    int32_t modulationFrequency[4];
    int32_t offset[4];
    int32_t pixelAspectRatio;
    int32_t pixelOrigin;
    uint32_t timeStampHi, timeStampLo;
    char reserved[24];
    uint32_t userData0;
} PMDImageData;

typedef struct {
    uint32_t PID, DID;
    uint32_t type;
    uint32_t size;
    uint32_t subHeaderType;
    PMDImageData img;
} PMDDataDescription;

static struct {
    unsigned handle; /* 0 while closed */
    uint32_t reg[REGISTERS];
    unsigned int_time_max;
    int bilateral_filter;
    int calibration_loaded;
    int firmware_loaded;
    uint32_t frame_counter;
    struct timespec opened, next_frame;
    int have_frame;
    uint32_t source[SOURCE_WORDS];
    PMDDataDescription descr;
    uint32_t noise_state;
} cam;

static unsigned next_handle = 1;
static char last_error[256] = "";

static int fail(int code, char *reply, unsigned maxLen, const char *fmt, ...)
{
    va_list args;
    va_start(args, fmt);
    vsnprintf(last_error, sizeof last_error, fmt, args);
    va_end(args);
    if (reply && maxLen > 0)
        snprintf(reply, maxLen, "%s", last_error);
    return code;
}

static int answer(char *reply, unsigned maxLen, const char *fmt, ...)
{
    va_list args;
    if (reply && maxLen > 0) {
        va_start(args, fmt);
        vsnprintf(reply, maxLen, fmt, args);
        va_end(args);
    }
    return PMD_OK;
}

static int bad_handle(unsigned hnd)
{
    return hnd == 0 || hnd != cam.handle;
}

static uint32_t *seq_reg(unsigned sequence, int field)
{
    return &cam.reg[REG_SEQ0 + 10 * sequence + field];
}

static int64_t micros_since_open(void)
{
    struct timespec now;
    clock_gettime(CLOCK_MONOTONIC, &now);
    return (int64_t)(now.tv_sec - cam.opened.tv_sec) * 1000000 + (now.tv_nsec - cam.opened.tv_nsec) / 1000;
}

/* the valid value nearest to t in lo..hi (steps of step from lo) in the direction asked */
static int snap(unsigned *result, int proximity, unsigned t, unsigned lo, unsigned hi, unsigned step)
{
    /* the nearest valid values at or below and at or above t; 0 where there is none */
    unsigned below = t < lo ? 0 : t >= hi ? hi : lo + (t - lo) / step * step;
    unsigned above = t <= lo ? lo : t > hi ? 0 : below == t ? t : below + step;
    unsigned v;

    switch (proximity) {
    case AT_LEAST: v = above; break;
    case AT_MOST: v = below; break;
    case CLOSE_TO: v = below == 0 ? above : (above == 0 || t - below < above - t) ? below : above; break;
    default: return fail(PMD_INVALID_VALUE, NULL, 0, "Unknown proximity %d", proximity);
    }
    if (v == 0)
        return fail(PMD_INVALID_VALUE, NULL, 0, "No valid value for %u (%u..%u)", t, lo, hi);
    *result = v;
    return PMD_OK;
}

int pmdOpen(unsigned *hnd, const char *rplugin, const char *rparam, const char *pplugin, const char *pparam)
{
    unsigned s;
    (void)rparam;
    (void)pparam;

    if (strcmp(rplugin, "digicam") != 0)
        return fail(PMD_RUNTIME_ERROR, NULL, 0, "Could not load source plugin '%s'", rplugin);
    if (strcmp(pplugin, "digicamproc") != 0)
        return fail(PMD_RUNTIME_ERROR, NULL, 0, "Could not load processing plugin '%s'", pplugin);
    if (cam.handle != 0)
        return fail(PMD_RUNTIME_ERROR, NULL, 0, "The camera is already open");

    memset(&cam, 0, sizeof cam);
    /* device type index 2 in the top 12 bits, running serial number in the low 20 */
    cam.reg[REG_SERIAL] = (2u << 20) | 291;
    cam.reg[REG_FRAMEBYTES] = SOURCE_WORDS * 4;
    cam.reg[REG_ROWS] = cam.reg[REG_CHIP_ROWS] = ROWS;
    cam.reg[REG_COLUMNS] = cam.reg[REG_CHIP_COLUMNS] = COLS;
    cam.reg[REG_ROI_COLUMN_END] = COLS - 1;
    cam.reg[REG_ROI_ROW_END] = ROWS - 1;
    cam.reg[REG_SEQUENCE_LENGTH] = 1;
    cam.reg[REG_TEMP_PMD] = 35 * 16;
    cam.reg[REG_MOD_LED_ENABLE] = 1;
    for (s = 0; s < SEQUENCES; s++) {
        *seq_reg(s, SEQ_INT_TIME) = 1000;
        *seq_reg(s, SEQ_MOD_FREQUENCY) = MOD_FREQUENCY_MAX;
        *seq_reg(s, SEQ_NO_PHASES) = 4;
        *seq_reg(s, SEQ_AMPLITUDE_MIN) = 40;
        *seq_reg(s, SEQ_SATURATION) = 4000;
    }
    cam.int_time_max = INT_TIME_MAX;
    cam.bilateral_filter = 1;
    cam.noise_state = 2463534242u;
    clock_gettime(CLOCK_MONOTONIC, &cam.opened);
    cam.next_frame = cam.opened;
    cam.handle = next_handle++;
    *hnd = cam.handle;
    return PMD_OK;
}

int pmdClose(unsigned hnd)
{
    if (bad_handle(hnd))
        return fail(PMD_INVALID_VALUE, NULL, 0, "Unknown handle %u", hnd);
    cam.handle = 0;
    return PMD_OK;
}

int pmdGetLastError(unsigned hnd, char *answerBuffer, unsigned maxLen)
{
    (void)hnd;
    return answer(answerBuffer, maxLen, "%s", last_error);
}

static double gaussian(void)
{
    double u1, u2;
    cam.noise_state ^= cam.noise_state << 13;
    cam.noise_state ^= cam.noise_state >> 17;
    cam.noise_state ^= cam.noise_state << 5;
    u1 = (cam.noise_state + 1.0) / 4294967297.0;
    cam.noise_state ^= cam.noise_state << 13;
    cam.noise_state ^= cam.noise_state >> 17;
    cam.noise_state ^= cam.noise_state << 5;
    u2 = cam.noise_state / 4294967296.0;
    return sqrt(-2.0 * log(u1)) * cos(2.0 * M_PI * u2);
}

static void capture(void)
{
    uint32_t int_time = *seq_reg(0, SEQ_INT_TIME);
    double saturation = *seq_reg(0, SEQ_SATURATION);
    int32_t offset = (int32_t)*seq_reg(0, SEQ_DISTANCE_OFFSET);
    uint16_t *dist = (uint16_t *)&cam.source[HEADER_WORDS];
    uint16_t *ampl = (uint16_t *)&cam.source[2 * HEADER_WORDS + PIXELS / 2];
    int64_t now = micros_since_open();
    int x, y, i, s;

    cam.frame_counter++;
    /* the LED warms with the integration time: 30 °C + t / 50 µs, kept as °C x 16 */
    cam.reg[REG_TEMP_ILLUMINATION] = 30 * 16 + int_time * 16 / 50;

    for (y = 0; y < ROWS; y++) {
        for (x = 0; x < COLS; x++) {
            int box = x >= 60 && x < 100 && y >= 40 && y < 80;
            double d = box ? 1.0 : 2.0;
            double r2 = ((x - COLS / 2.0) * (x - COLS / 2.0) + (y - ROWS / 2.0) * (y - ROWS / 2.0)) /
                        ((COLS / 2.0) * (COLS / 2.0) + (ROWS / 2.0) * (ROWS / 2.0));
            double a = 2.0 * int_time * (1.0 - 0.4 * r2) / (d * d);
            double mm;

            if (a > saturation)
                a = saturation;
            mm = d * 1000 + offset + gaussian() * 5000.0 / (a > 1 ? a : 1);
            mm = mm < 0 ? 0 : mm > 65535 ? 65535 : mm;
            dist[y * COLS + x] = htons((uint16_t)lround(mm));
            ampl[y * COLS + x] = htons((uint16_t)lround(a));
        }
    }

    for (i = 0; i < HEADER_WORDS; i++) {
        uint32_t v = 0;
        if (i < 0x1A)
            v = cam.reg[i];
        else if (i >= HDR_SEQUENCE && i < HDR_SEQUENCE + 10)
            v = cam.reg[REG_SEQ0 + i - HDR_SEQUENCE];
        else if (i == HDR_FRAME_COUNTER)
            v = cam.frame_counter;
        else if (i == HDR_TIME_STAMP)
            v = (uint32_t)(now / 1000);
        cam.source[i] = cam.source[HEADER_WORDS + PIXELS / 2 + i] = htonl(v);
    }

    memset(&cam.descr, 0, sizeof cam.descr);
    cam.descr.size = SOURCE_WORDS * 4;
    cam.descr.img.numColumns = COLS;
    cam.descr.img.numRows = ROWS;
    cam.descr.img.numSubImages = 2;
    for (s = 0; s < 4; s++) {
        cam.descr.img.integrationTime[s] = *seq_reg(s, SEQ_INT_TIME);
        cam.descr.img.modulationFrequency[s] = *seq_reg(s, SEQ_MOD_FREQUENCY);
        cam.descr.img.offset[s] = *seq_reg(s, SEQ_DISTANCE_OFFSET);
    }
    cam.descr.img.timeStampHi = (uint32_t)((uint64_t)now >> 32);
    cam.descr.img.timeStampLo = (uint32_t)now;
    cam.descr.img.userData0 = cam.frame_counter;
    cam.have_frame = 1;
}

/* waits until the next frame is due, then captures it */
int pmdUpdate(unsigned hnd)
{
    uint32_t phase_time = *seq_reg(0, SEQ_FRAME_TIME);
    long period_us = 4L * (phase_time != 0 ? phase_time : *seq_reg(0, SEQ_INT_TIME) + 1500);
    struct timespec now;

    if (bad_handle(hnd))
        return fail(PMD_INVALID_VALUE, NULL, 0, "Unknown handle %u", hnd);

    clock_gettime(CLOCK_MONOTONIC, &now);
    if (now.tv_sec > cam.next_frame.tv_sec + 1)
        cam.next_frame = now;
    clock_nanosleep(CLOCK_MONOTONIC, TIMER_ABSTIME, &cam.next_frame, NULL);
    cam.next_frame.tv_nsec += period_us * 1000;
    cam.next_frame.tv_sec += cam.next_frame.tv_nsec / 1000000000;
    cam.next_frame.tv_nsec %= 1000000000;

    capture();
    return PMD_OK;
}

int pmdGetSourceDataDescription(unsigned hnd, PMDDataDescription *dd)
{
    if (bad_handle(hnd))
        return fail(PMD_INVALID_VALUE, NULL, 0, "Unknown handle %u", hnd);
    if (!cam.have_frame)
        return fail(PMD_RUNTIME_ERROR, NULL, 0, "No frame captured yet");
    *dd = cam.descr;
    return PMD_OK;
}

/* the size is counted in 32-bit words, as PmdSdk.getSourceData sizes its buffer */
int pmdGetSourceDataSize(unsigned hnd, unsigned *size)
{
    if (bad_handle(hnd))
        return fail(PMD_INVALID_VALUE, NULL, 0, "Unknown handle %u", hnd);
    *size = SOURCE_WORDS;
    return PMD_OK;
}

int pmdGetSourceData(unsigned hnd, uint32_t *data, unsigned maxLen)
{
    if (bad_handle(hnd))
        return fail(PMD_INVALID_VALUE, NULL, 0, "Unknown handle %u", hnd);
    if (!cam.have_frame)
        return fail(PMD_RUNTIME_ERROR, NULL, 0, "No frame captured yet");
    if (maxLen < SOURCE_WORDS)
        return fail(PMD_INVALID_VALUE, NULL, 0, "Buffer of %u words too small for %u", maxLen, SOURCE_WORDS);
    memcpy(data, cam.source, sizeof cam.source);
    return PMD_OK;
}

/* checks a pmdCalc* call and gives the pixel count of the frame it describes */
static int calc_pixels(unsigned hnd, const void *data, unsigned maxLen, const PMDDataDescription *dd,
                       const uint32_t *source, unsigned *pixels)
{
    if (bad_handle(hnd))
        return fail(PMD_INVALID_VALUE, NULL, 0, "Unknown handle %u", hnd);
    *pixels = dd->img.numColumns * dd->img.numRows;
    if (data == NULL || source == NULL || *pixels == 0)
        return fail(PMD_INVALID_VALUE, NULL, 0, "No source data");
    if (maxLen < *pixels * 4)
        return fail(PMD_INVALID_VALUE, NULL, 0, "Buffer of %u bytes too small for %u", maxLen, *pixels * 4);
    return PMD_OK;
}

static unsigned source_distance(const uint32_t *source, unsigned i)
{
    return ntohs(((const uint16_t *)&source[HEADER_WORDS])[i]);
}

static unsigned source_amplitude(const uint32_t *source, unsigned pixels, unsigned i)
{
    return ntohs(((const uint16_t *)&source[2 * HEADER_WORDS + pixels / 2])[i]);
}

int pmdCalcDistances(unsigned hnd, float *data, unsigned maxLen, PMDDataDescription sourceDD, const uint32_t *sourceData)
{
    unsigned pixels, i, cols = sourceDD.img.numColumns, rows = sourceDD.img.numRows;
    int error = calc_pixels(hnd, data, maxLen, &sourceDD, sourceData, &pixels);
    float *raw;

    if (error != PMD_OK)
        return error;
    raw = malloc(pixels * sizeof *raw);
    if (raw == NULL)
        return fail(PMD_RUNTIME_ERROR, NULL, 0, "Out of memory");
    for (i = 0; i < pixels; i++)
        raw[i] = source_distance(sourceData, i) / 1000.0f;

    for (i = 0; i < pixels; i++) {
        unsigned x = i % cols, y = i / cols, n = 0, qx, qy;
        float sum = 0;

        /* the bilateral filter averages the 3x3 neighbours within 10 cm of the pixel */
        if (!cam.bilateral_filter || raw[i] == 0) {
            data[i] = raw[i];
            continue;
        }
        for (qy = y > 0 ? y - 1 : 0; qy <= y + 1 && qy < rows; qy++) {
            for (qx = x > 0 ? x - 1 : 0; qx <= x + 1 && qx < cols; qx++) {
                float q = raw[qy * cols + qx];
                if (q != 0 && fabsf(q - raw[i]) < 0.1f) {
                    sum += q;
                    n++;
                }
            }
        }
        data[i] = sum / n;
    }
    free(raw);
    return PMD_OK;
}

int pmdCalcAmplitudes(unsigned hnd, float *data, unsigned maxLen, PMDDataDescription sourceDD, const uint32_t *sourceData)
{
    unsigned pixels, i;
    int error = calc_pixels(hnd, data, maxLen, &sourceDD, sourceData, &pixels);

    if (error != PMD_OK)
        return error;
    for (i = 0; i < pixels; i++)
        data[i] = source_amplitude(sourceData, pixels, i);
    return PMD_OK;
}

int pmdCalcFlags(unsigned hnd, uint32_t *data, unsigned maxLen, PMDDataDescription sourceDD, const uint32_t *sourceData)
{
    unsigned pixels, i, amplitude_min, saturation;
    int error = calc_pixels(hnd, data, maxLen, &sourceDD, sourceData, &pixels);

    if (error != PMD_OK)
        return error;
    amplitude_min = ntohl(sourceData[HDR_SEQUENCE + SEQ_AMPLITUDE_MIN]);
    saturation = ntohl(sourceData[HDR_SEQUENCE + SEQ_SATURATION]);
    for (i = 0; i < pixels; i++) {
        unsigned a = source_amplitude(sourceData, pixels, i);
        data[i] = (source_distance(sourceData, i) == 0 ? PMD_FLAG_INVALID : 0) |
                  (a >= saturation ? PMD_FLAG_SATURATED : 0) |
                  (a < amplitude_min ? PMD_FLAG_LOW_SIGNAL : 0);
    }
    return PMD_OK;
}

/* checks the handle and the sequence index of the integration time and frequency calls */
static int bad_sequence(unsigned hnd, unsigned idx)
{
    if (bad_handle(hnd))
        return fail(PMD_INVALID_VALUE, NULL, 0, "Unknown handle %u", hnd);
    if (idx >= SEQUENCES)
        return fail(PMD_INVALID_VALUE, NULL, 0, "No sequence %u", idx);
    return PMD_OK;
}

/* stores t in the sequence's register when it is one of the valid values */
static int set_sequence_value(unsigned hnd, unsigned idx, int field, unsigned t, unsigned lo, unsigned hi, unsigned step)
{
    unsigned valid = 0;
    int error = bad_sequence(hnd, idx);

    if (error != PMD_OK)
        return error;
    if (snap(&valid, CLOSE_TO, t, lo, hi, step) != PMD_OK || valid != t)
        return fail(PMD_INVALID_VALUE, NULL, 0, "Invalid value %u (%u..%u in steps of %u)", t, lo, hi, step);
    *seq_reg(idx, field) = t;
    return PMD_OK;
}

int pmdGetValidIntegrationTime(unsigned hnd, unsigned *result, unsigned idx, int w, unsigned t)
{
    int error = bad_sequence(hnd, idx);
    return error != PMD_OK ? error : snap(result, w, t, INT_TIME_MIN, cam.int_time_max, INT_TIME_STEP);
}

int pmdSetIntegrationTime(unsigned hnd, unsigned idx, unsigned t)
{
    return set_sequence_value(hnd, idx, SEQ_INT_TIME, t, INT_TIME_MIN, cam.int_time_max, INT_TIME_STEP);
}

int pmdGetValidModulationFrequency(unsigned hnd, unsigned *result, unsigned idx, int w, unsigned t)
{
    int error = bad_sequence(hnd, idx);
    return error != PMD_OK ? error : snap(result, w, t, MOD_FREQUENCY_MIN, MOD_FREQUENCY_MAX, MOD_FREQUENCY_STEP);
}

int pmdSetModulationFrequency(unsigned hnd, unsigned idx, unsigned t)
{
    return set_sequence_value(hnd, idx, SEQ_MOD_FREQUENCY, t, MOD_FREQUENCY_MIN, MOD_FREQUENCY_MAX, MOD_FREQUENCY_STEP);
}

int pmdProcessingCommand(unsigned hnd, char *result, unsigned maxLen, const char *cmd)
{
    if (bad_handle(hnd))
        return fail(PMD_INVALID_VALUE, result, maxLen, "Unknown handle %u", hnd);
    if (strcmp(cmd, "SetBilateralFilter on") == 0 || strcmp(cmd, "SetBilateralFilter off") == 0) {
        cam.bilateral_filter = strcmp(cmd, "SetBilateralFilter on") == 0;
        return answer(result, maxLen, "OK");
    }
    return fail(PMD_NOT_IMPLEMENTED, result, maxLen, "Command not implemented: %s", cmd);
}

/* reads a whole decimal number, as PmdSdk sends them; returns 0 when the text is not one */
static int number(const char *text, long long *value)
{
    char *end;

    if (text == NULL || *text == '\0')
        return 0;
    *value = strtoll(text, &end, 10);
    return *end == '\0';
}

static int save_calibration(const char *file, char *result, unsigned maxLen)
{
    FILE *f = fopen(file, "w");
    unsigned s;

    if (f == NULL)
        return fail(PMD_RUNTIME_ERROR, result, maxLen, "Cannot write %s", file);
    for (s = 0; s < SEQUENCES; s++)
        fprintf(f, "%d\n", (int32_t)*seq_reg(s, SEQ_DISTANCE_OFFSET));
    fclose(f);
    return answer(result, maxLen, "OK");
}

static int load_calibration(const char *file, char *result, unsigned maxLen)
{
    FILE *f = fopen(file, "r");
    int offsets[SEQUENCES];
    unsigned s, n = 0;

    if (f == NULL)
        return fail(PMD_RUNTIME_ERROR, result, maxLen, "Cannot read %s", file);
    while (n < SEQUENCES && fscanf(f, "%d", &offsets[n]) == 1)
        n++;
    fclose(f);
    if (n < SEQUENCES)
        return fail(PMD_RUNTIME_ERROR, result, maxLen, "%s holds no calibration data", file);
    for (s = 0; s < SEQUENCES; s++)
        *seq_reg(s, SEQ_DISTANCE_OFFSET) = (uint32_t)offsets[s];
    cam.calibration_loaded = 1;
    return answer(result, maxLen, "OK");
}

static int write_register_map(const char *file, char *result, unsigned maxLen)
{
    FILE *f = fopen(file, "w");
    unsigned a;

    if (f == NULL)
        return fail(PMD_RUNTIME_ERROR, result, maxLen, "Cannot write %s", file);
    for (a = 0; a < REGISTERS; a++)
        fprintf(f, "%u %u\n", a, cam.reg[a]);
    fclose(f);
    return answer(result, maxLen, "OK");
}

static int load_register_map(const char *file, char *result, unsigned maxLen)
{
    FILE *f = fopen(file, "r");
    uint32_t reg[REGISTERS];
    unsigned a, v, n = 0;
    int fields;

    if (f == NULL)
        return fail(PMD_RUNTIME_ERROR, result, maxLen, "Cannot read %s", file);
    memcpy(reg, cam.reg, sizeof reg);
    while ((fields = fscanf(f, "%u %u", &a, &v)) == 2 && a < REGISTERS) {
        reg[a] = v;
        n++;
    }
    fclose(f);
    if (fields != EOF || n == 0)
        return fail(PMD_RUNTIME_ERROR, result, maxLen, "%s is no register map", file);
    memcpy(cam.reg, reg, sizeof reg);
    return answer(result, maxLen, "OK");
}

int pmdSourceCommand(unsigned hnd, char *result, unsigned maxLen, const char *cmd)
{
    char line[512], args[512], *word = line, *file, *arg1, *arg2;
    long long a = 0, v = 0;
    int has_a, has_v;

    if (bad_handle(hnd))
        return fail(PMD_INVALID_VALUE, result, maxLen, "Unknown handle %u", hnd);
    /* the command word, then the rest of the line as a file name or as numbers */
    snprintf(line, sizeof line, "%s", cmd);
    file = strchr(line, ' ');
    if (file != NULL)
        *file++ = '\0';
    else
        file = line + strlen(line);
    snprintf(args, sizeof args, "%s", file);
    arg1 = strtok(args, " ");
    arg2 = arg1 != NULL ? strtok(NULL, " ") : NULL;
    has_a = number(arg1, &a);
    has_v = number(arg2, &v);

    if (strcmp(word, "GetRegister") == 0 && has_a && arg2 == NULL) {
        if (a < 0 || a >= REGISTERS)
            return fail(PMD_INVALID_VALUE, result, maxLen, "No register %lld", a);
        return answer(result, maxLen, "%u", cam.reg[a]);
    }
    if (strcmp(word, "SetRegister") == 0 && has_a && has_v) {
        if (a < 0 || a >= REGISTERS)
            return fail(PMD_INVALID_VALUE, result, maxLen, "No register %lld", a);
        cam.reg[a] = (uint32_t)v;
        return answer(result, maxLen, "OK");
    }
    if (strcmp(word, "GetOffset") == 0 && has_a && arg2 == NULL) {
        if (a < 0 || a >= SEQUENCES)
            return fail(PMD_INVALID_VALUE, result, maxLen, "No sequence %lld", a);
        return answer(result, maxLen, "%d", (int32_t)*seq_reg((unsigned)a, SEQ_DISTANCE_OFFSET));
    }
    if (strcmp(word, "SetOffset") == 0 && has_a && has_v) {
        if (a < 0 || a >= SEQUENCES)
            return fail(PMD_INVALID_VALUE, result, maxLen, "No sequence %lld", a);
        *seq_reg((unsigned)a, SEQ_DISTANCE_OFFSET) = (uint32_t)v;
        return answer(result, maxLen, "OK");
    }
    if (strcmp(word, "StoreSerialNumber") == 0 && has_a && arg2 == NULL) {
        if (a < 0 || a > 0xFFFFF)
            return fail(PMD_INVALID_VALUE, result, maxLen, "Invalid serial number %lld", a);
        cam.reg[REG_SERIAL] = (cam.reg[REG_SERIAL] & 0xFFF00000) | (uint32_t)a;
        return answer(result, maxLen, "OK");
    }
    if (strcmp(word, "IsCalibrationDataLoaded") == 0 && arg1 == NULL)
        return answer(result, maxLen, cam.calibration_loaded ? "YES" : "NO");
    if (strcmp(word, "WriteConfigToFlash") == 0 && arg1 == NULL)
        return answer(result, maxLen, "OK");
    if (strcmp(word, "DisableIntegrationTimeCheck") == 0 && arg1 == NULL) {
        cam.int_time_max = INT_TIME_MAX_UNCHECKED;
        return answer(result, maxLen, "OK");
    }
    if (strcmp(word, "WriteFirmwareToFlash") == 0 && arg1 == NULL) {
        if (!cam.firmware_loaded)
            return fail(PMD_RUNTIME_ERROR, result, maxLen, "No firmware loaded");
        cam.firmware_loaded = 0;
        return answer(result, maxLen, "OK");
    }

    if (strcmp(word, "SaveCalibrationData") == 0 || strcmp(word, "LoadCalibrationData") == 0 ||
        strcmp(word, "WriteRegisterMap") == 0 || strcmp(word, "LoadRegisterMap") == 0 ||
        strcmp(word, "LoadFirmware") == 0) {
        FILE *f;
        if (file[0] == '\0')
            return fail(PMD_INVALID_VALUE, result, maxLen, "%s needs a file name", word);
        if (strcmp(word, "SaveCalibrationData") == 0)
            return save_calibration(file, result, maxLen);
        if (strcmp(word, "LoadCalibrationData") == 0)
            return load_calibration(file, result, maxLen);
        if (strcmp(word, "WriteRegisterMap") == 0)
            return write_register_map(file, result, maxLen);
        if (strcmp(word, "LoadRegisterMap") == 0)
            return load_register_map(file, result, maxLen);
        f = fopen(file, "rb");
        if (f == NULL)
            return fail(PMD_RUNTIME_ERROR, result, maxLen, "Cannot read %s", file);
        fclose(f);
        cam.firmware_loaded = 1;
        return answer(result, maxLen, "OK");
    }
    return fail(PMD_RUNTIME_ERROR, result, maxLen, "Unknown command: %s", cmd);
}
