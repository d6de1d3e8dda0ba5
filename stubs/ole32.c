/*
 * Stand-in for the COM runtime's CoCreateInstance (ole32.dll) and for the transcoder component
 * (CLSID 981145A7-E08E-48F3-A1C4-52C28BCAAAF9, interface IATITranscodeComp). It is not the real
 * COM runtime and not the real hardware transcoder: it reads the source's MPEG sequence header
 * and "transcodes" by copying the source's bytes to the destination in 100 steps, so that
 * TC_Component and the main window run here. Built as libole32.so; Mono loads it for ole32.dll
 * when LD_LIBRARY_PATH includes this folder.
 */
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <unistd.h>

typedef int32_t HRESULT;
typedef uint32_t DWORD;

#define S_OK ((HRESULT)0)
#define E_NOTIMPL ((HRESULT)0x80004001)
#define E_NOINTERFACE ((HRESULT)0x80004002)
#define E_POINTER ((HRESULT)0x80004003)
#define E_OUTOFMEMORY ((HRESULT)0x8007000E)
#define E_FILE_NOT_FOUND ((HRESULT)0x80070002)
#define REGDB_E_CLASSNOTREG ((HRESULT)0x80040154)

typedef struct { uint32_t Data1; uint16_t Data2, Data3; uint8_t Data4[8]; } GUID;

static const GUID CLSID_Component = { 0x981145A7, 0xE08E, 0x48F3, { 0xA1, 0xC4, 0x52, 0xC2, 0x8B, 0xCA, 0xAA, 0xF9 } };
static const GUID IID_IUnknown = { 0x00000000, 0x0000, 0x0000, { 0xC0, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x46 } };
static const GUID IID_IATITranscodeComp = { 0xB699F2FD, 0xFE50, 0x4804, { 0x9A, 0xF5, 0x8B, 0x5B, 0x82, 0x82, 0x90, 0x5F } };

/* The structs of TranscodeComponent.cs, field for field; natural alignment gives their Pack. */
typedef struct
{
    int32_t nSize;
    DWORD dwFlags;
    int32_t cx, cy;
    DWORD dwEncodingStandard, dwMaxBitrate, dwTargetBitrate;
    int32_t nGOPSequence, nFramesPerGOP, nDeinterlacingMode, nInverse32PulldownMode;
    DWORD dwGOPMode;
    int32_t nAspectRatioMode, nEncodeSpeedVsQuality, nFlipOrRotation;
    uint64_t llMaxOutptFileSize;
    int32_t nVideoSoapMode, nVideoSoapStrength;
    DWORD dwStandardMin, dwStandardMax, dwAdvancedMin, dwAdvancedMax, dwAdvancedStepSize;
    DWORD dwAudioStandard, dwAudioBitrate, dwAudioSampleRate, dwAudioChannelMode;
    int32_t nMultiSliceThreads;
    DWORD dwEncodeGPUAccelerationFlags;
    DWORD dwReserved[8];
} TRANSCODE_PARAMETERS;

typedef struct
{
    DWORD dwSize;
    char szInput[260];
    DWORD dwWidth, dwHeight;
    int32_t lDuration;
    DWORD dwAspectRatioX, dwAspectRatioY;
    int64_t llSizeInBytes;
    DWORD dBitRate;
    double dFrameRate;
    int32_t m_bPALInput;
    DWORD dwAudioFormat, dwAudioNumberOfChannels, dwAudioSampleRate, dwAudioBitrate;
} SOURCE_FILE_INFO;

typedef struct
{
    DWORD dwSize;
    int32_t nDroppedFrames, nTotalFramesTranscoded, dwTranscodeState;
    uint64_t llTotalTimeForTranscoding;
    int64_t llFileSize;
    double dFramesPerSec;
    DWORD dwProgressPercentage;
    int32_t bEOSReceived;
    double dAvgBitrate;
} TRANSCODE_STATUS_INFO;

typedef struct
{
    DWORD dwSize, dwEstimatedFileSize;
    int32_t lDuration, nVidBitrate, nAudBitrate, nAvgBitRate;
    double dFrameRate;
} DEST_FILE_INFO;

typedef struct Component
{
    const void **vtbl;
    int refs;
    SOURCE_FILE_INFO source;
    char destination[4096];
    TRANSCODE_PARAMETERS params;
    TRANSCODE_STATUS_INFO status;
    volatile int stop;
    int running;
    FILE *in, *out;
    pthread_mutex_t lock;
    pthread_cond_t ended;
} Component;

static HRESULT Unsupported(Component *self) { (void)self; return E_NOTIMPL; }

static HRESULT QueryInterface(Component *self, const GUID *iid, void **out)
{
    if (!memcmp(iid, &IID_IUnknown, sizeof(GUID)) || !memcmp(iid, &IID_IATITranscodeComp, sizeof(GUID)))
    {
        self->refs++;
        *out = self;
        return S_OK;
    }
    *out = NULL;
    return E_NOINTERFACE;
}

static uint32_t AddRef(Component *self) { return ++self->refs; }

static void CloseFiles(Component *self)
{
    if (self->in) fclose(self->in);
    if (self->out) fclose(self->out);
    self->in = self->out = NULL;
}

static uint32_t Release(Component *self)
{
    int refs = --self->refs;
    if (refs == 0)
    {
        CloseFiles(self);
        pthread_mutex_destroy(&self->lock);
        pthread_cond_destroy(&self->ended);
        free(self);
    }
    return refs;
}

static HRESULT CheckFilters(Component *self, DWORD *ok) { (void)self; *ok = 1; return S_OK; }

static const double FrameRates[] = { 0, 24000.0 / 1001, 24, 25, 30000.0 / 1001, 30, 50, 60000.0 / 1001, 60 };

static HRESULT SetupTranscodeSource(Component *self, SOURCE_FILE_INFO *info, const char *path)
{
    FILE *f = fopen(path, "rb");
    if (!f) return E_FILE_NOT_FOUND;
    SOURCE_FILE_INFO s;
    memset(&s, 0, sizeof s);
    s.dwSize = sizeof s;
    strncpy(s.szInput, path, sizeof s.szInput - 1);
    unsigned char head[65536];
    size_t n = fread(head, 1, sizeof head, f);
    fseek(f, 0, SEEK_END);
    s.llSizeInBytes = ftell(f);
    fclose(f);
    for (size_t i = 0; i + 11 < n; i++)
    {
        const unsigned char *h = head + i;
        if (h[0] != 0 || h[1] != 0 || h[2] != 1 || h[3] != 0xB3) continue;
        static const DWORD aspectX[] = { 0, 1, 4, 16, 221 }, aspectY[] = { 0, 1, 3, 9, 100 };
        unsigned aspect = h[7] >> 4, rate = h[7] & 15;
        s.dwWidth = (h[4] << 4) | (h[5] >> 4);
        s.dwHeight = ((h[5] & 15) << 8) | h[6];
        s.dwAspectRatioX = aspect <= 4 ? aspectX[aspect] : 0;
        s.dwAspectRatioY = aspect <= 4 ? aspectY[aspect] : 0;
        s.dFrameRate = rate <= 8 ? FrameRates[rate] : 0;
        s.dBitRate = ((h[8] << 10) | (h[9] << 2) | (h[10] >> 6)) * 400;
        s.m_bPALInput = (rate == 3 || rate == 6);
        if (s.dBitRate) s.lDuration = (int32_t)(s.llSizeInBytes * 8 / s.dBitRate);
        break;
    }
    self->source = s;
    *info = s;
    return S_OK;
}

static HRESULT GetDefaultParms(Component *self, TRANSCODE_PARAMETERS *p)
{
    memset(p, 0, sizeof *p);
    p->nSize = sizeof *p;
    p->cx = self->source.dwWidth ? (int32_t)self->source.dwWidth : 352;
    p->cy = self->source.dwHeight ? (int32_t)self->source.dwHeight : 240;
    p->dwEncodingStandard = 1;
    p->dwTargetBitrate = 1150000;
    p->dwMaxBitrate = 8000000;
    p->dwStandardMin = 500000;
    p->dwStandardMax = 8000000;
    p->dwAdvancedMin = 100000;
    p->dwAdvancedMax = 15000000;
    p->dwAdvancedStepSize = 100000;
    p->nFramesPerGOP = 15;
    p->nEncodeSpeedVsQuality = 75;
    p->dwAudioStandard = 1;
    p->dwAudioBitrate = 224000;
    p->dwAudioSampleRate = 48000;
    p->dwAudioChannelMode = 2;
    return S_OK;
}

static HRESULT GetOutputParamFromDestinationFileSize(Component *self, int64_t bytes, TRANSCODE_PARAMETERS *p)
{
    GetDefaultParms(self, p);
    p->llMaxOutptFileSize = (uint64_t)bytes;
    return S_OK;
}

static HRESULT GetOutputInfo(Component *self, TRANSCODE_PARAMETERS *p, DEST_FILE_INFO *d)
{
    uint64_t sum = (uint64_t)p->dwTargetBitrate + p->dwAudioBitrate;
    uint64_t size = sum * (uint64_t)self->source.lDuration / 8;
    if (p->llMaxOutptFileSize && size > p->llMaxOutptFileSize) size = p->llMaxOutptFileSize;
    memset(d, 0, sizeof *d);
    d->dwSize = sizeof *d;
    d->nVidBitrate = (int32_t)p->dwTargetBitrate;
    d->nAudBitrate = (int32_t)p->dwAudioBitrate;
    d->nAvgBitRate = (int32_t)sum;
    d->lDuration = self->source.lDuration;
    d->dFrameRate = self->source.dFrameRate;
    d->dwEstimatedFileSize = (DWORD)size;
    return S_OK;
}

static HRESULT SetTranscoderParms(Component *self, TRANSCODE_PARAMETERS *p)
{
    self->params = *p;
    return S_OK;
}

static HRESULT InitializeTranscode(Component *self, const char *source, const char *destination,
    TRANSCODE_PARAMETERS *p, SOURCE_FILE_INFO *info)
{
    HRESULT hr = SetupTranscodeSource(self, info, source);
    if (hr != S_OK) return hr;
    snprintf(self->destination, sizeof self->destination, "%s", destination ? destination : "");
    self->params = *p;
    pthread_mutex_lock(&self->lock);
    memset(&self->status, 0, sizeof self->status);
    self->status.dwSize = sizeof self->status;
    self->status.dwTranscodeState = 1;
    self->stop = 0;
    self->running = 1;
    pthread_mutex_unlock(&self->lock);
    return S_OK;
}

static uint64_t Milliseconds(void)
{
    struct timespec t;
    clock_gettime(CLOCK_MONOTONIC, &t);
    return (uint64_t)t.tv_sec * 1000 + t.tv_nsec / 1000000;
}

static HRESULT Transcode(Component *self)
{
    uint64_t start = Milliseconds();
    int64_t total = self->source.llSizeInBytes, written = 0;
    if (self->params.llMaxOutptFileSize && (uint64_t)total > self->params.llMaxOutptFileSize)
        total = (int64_t)self->params.llMaxOutptFileSize;
    self->in = fopen(self->source.szInput, "rb");
    self->out = self->in ? fopen(self->destination, "wb") : NULL;
    char buffer[65536];
    for (int percent = 1; self->out && percent <= 100 && !self->stop; percent++)
    {
        int64_t end = total * percent / 100;
        while (written < end)
        {
            size_t n = fread(buffer, 1, (size_t)(end - written < (int64_t)sizeof buffer ? end - written : (int64_t)sizeof buffer), self->in);
            if (n == 0 || fwrite(buffer, 1, n, self->out) != n) { end = written; break; }
            written += (int64_t)n;
        }
        fflush(self->out);
        usleep(20000);
        uint64_t elapsed = Milliseconds() - start;
        double seconds = self->source.lDuration * percent / 100.0;
        pthread_mutex_lock(&self->lock);
        self->status.dwTranscodeState = 1;
        self->status.dwProgressPercentage = (DWORD)percent;
        self->status.nTotalFramesTranscoded = (int32_t)(self->source.dFrameRate * seconds);
        self->status.llTotalTimeForTranscoding = elapsed;
        self->status.llFileSize = written;
        self->status.dFramesPerSec = elapsed ? self->status.nTotalFramesTranscoded * 1000.0 / elapsed : 0;
        self->status.dAvgBitrate = seconds > 0 ? written * 8 / seconds : 0;
        pthread_mutex_unlock(&self->lock);
    }
    pthread_mutex_lock(&self->lock);
    /* End of stream only when the whole source was copied; a failure or a stop just turns it off. */
    self->status.bEOSReceived = written == total;
    self->status.dwTranscodeState = 0;
    self->running = 0;
    pthread_cond_broadcast(&self->ended);
    pthread_mutex_unlock(&self->lock);
    return S_OK;
}

static HRESULT StopTranscode(Component *self)
{
    self->stop = 1;
    return S_OK;
}

static HRESULT GetTranscodeProgress(Component *self, TRANSCODE_STATUS_INFO *s)
{
    pthread_mutex_lock(&self->lock);
    *s = self->status;
    pthread_mutex_unlock(&self->lock);
    return S_OK;
}

static HRESULT EndTranscode(Component *self)
{
    pthread_mutex_lock(&self->lock);
    while (self->running) pthread_cond_wait(&self->ended, &self->lock);
    pthread_mutex_unlock(&self->lock);
    CloseFiles(self);
    return S_OK;
}

/* In the order that IATITranscodeComp declares its methods, after IUnknown's three. */
static const void *ComponentVtbl[] = {
    (void *)QueryInterface, (void *)AddRef, (void *)Release,
    (void *)Unsupported,               /* MyDummyMethod */
    (void *)CheckFilters,
    (void *)InitializeTranscode,
    (void *)SetTranscoderParms,
    (void *)Unsupported,               /* GetTranscoderParms */
    (void *)GetDefaultParms,
    (void *)GetOutputInfo,
    (void *)SetupTranscodeSource,
    (void *)GetOutputParamFromDestinationFileSize,
    (void *)Unsupported,               /* SetTranscodeDestinationFile */
    (void *)Transcode,
    (void *)StopTranscode,
    (void *)GetTranscodeProgress,
    (void *)Unsupported,               /* GetSizeAndDuration */
    (void *)EndTranscode,
    (void *)Unsupported,               /* IsMCE_DTVSource */
    (void *)Unsupported,               /* GetTranscodeErrorCode */
};

HRESULT CoCreateInstance(const GUID *clsid, void *outer, DWORD context, const GUID *iid, void **out)
{
    (void)outer; (void)context;
    if (!out) return E_POINTER;
    *out = NULL;
    if (memcmp(clsid, &CLSID_Component, sizeof(GUID))) return REGDB_E_CLASSNOTREG;
    Component *self = calloc(1, sizeof *self);
    if (!self) return E_OUTOFMEMORY;
    self->vtbl = ComponentVtbl;
    self->refs = 1;
    pthread_mutex_init(&self->lock, NULL);
    pthread_cond_init(&self->ended, NULL);
    HRESULT hr = QueryInterface(self, iid, out);
    Release(self);
    return hr;
}
