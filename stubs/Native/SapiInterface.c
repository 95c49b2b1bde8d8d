// Stand-in for the SapiInterface speech library (Windows SAPI text-to-speech) that
// src/WindowPlatformAdaptManage.cs calls: every spoken text is printed as "say: <text>" on
// standard output, one flushed line. Speed, volume, pitch, voice and the NVDA flag keep the
// values set, per channel; nothing is ever still speaking afterwards, so IsBusy is false.
//
// Marshalling on Linux: CharSet.Unicode strings arrive as UTF-16 (char16_t), CharSet.Ansi and
// CharSet.Auto strings and StringBuilder buffers as UTF-8 (char), bool as a 4-byte BOOL, the
// E_TTS_TYPE enum as int.
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include <uchar.h>

typedef int BOOL;

#define CHANNELS 2

static const char *const voices[] = { "Stand-in Voice 1", "Stand-in Voice 2" };
#define VOICE_COUNT ((int)(sizeof(voices) / sizeof(voices[0])))

static struct
{
    int speed;
    int volume;
    int pitch;
    int voice;
    BOOL nvda;
} channels[CHANNELS] = { { 50, 100, 0, 0, 0 }, { 50, 100, 0, 0, 0 } };

static int initialised;

static int valid_channel(int type)
{
    return type >= 0 && type < CHANNELS;
}

/// Prints one code point as UTF-8; line breaks become spaces so each text stays on one line.
static void put_utf8(uint32_t c)
{
    if (c == '\r' || c == '\n')
    {
        putchar(' ');
    }
    else if (c < 0x80)
    {
        putchar((int)c);
    }
    else if (c < 0x800)
    {
        putchar(0xC0 | (c >> 6));
        putchar(0x80 | (c & 0x3F));
    }
    else if (c < 0x10000)
    {
        putchar(0xE0 | (c >> 12));
        putchar(0x80 | ((c >> 6) & 0x3F));
        putchar(0x80 | (c & 0x3F));
    }
    else
    {
        putchar(0xF0 | (c >> 18));
        putchar(0x80 | ((c >> 12) & 0x3F));
        putchar(0x80 | ((c >> 6) & 0x3F));
        putchar(0x80 | (c & 0x3F));
    }
}

static BOOL say(const char16_t *text, int type)
{
    if (!initialised || text == NULL || !valid_channel(type))
    {
        return 0;
    }
    fputs("say: ", stdout);
    for (const char16_t *p = text; *p; p++)
    {
        uint32_t c = *p;
        if (c >= 0xD800 && c < 0xDC00 && p[1] >= 0xDC00 && p[1] < 0xE000)
        {
            c = 0x10000 + ((c - 0xD800) << 10) + (p[1] - 0xDC00);
            p++;
        }
        put_utf8(c);
    }
    putchar('\n');
    fflush(stdout);
    return 1;
}

/// No licence key is known to be valid, so every key is refused; the caller goes on without one.
BOOL TTsSetAuthKey(const char *szAuthKey)
{
    (void)szAuthKey;
    return 0;
}

BOOL TTsMultiInit(void *hWnd, int nVer)
{
    (void)hWnd;
    (void)nVer;
    initialised = 1;
    return 1;
}

/// Queued speech: printed at once, since nothing is ever left speaking.
BOOL TTsMultiSoundAsyncW(const char16_t *strTxt, int eType)
{
    return say(strTxt, eType);
}

/// Interrupting speech: there is nothing to stop, so it prints the same way.
BOOL TTsMultiSoundAsyncStopAllW(const char16_t *strTxt, int eType)
{
    return say(strTxt, eType);
}

void TTsMultiStopSound(int eType)
{
    (void)eType;
}

/// The settings dialog has no window to open here; the settings stay as they are.
void TTsMultiShowCfg(int eType)
{
    (void)eType;
}

BOOL TTsMultiSetPlaySpeed(int lSpeed, int eType)
{
    if (!valid_channel(eType))
    {
        return 0;
    }
    channels[eType].speed = lSpeed;
    return 1;
}

BOOL TTsMultiSetPlayVolume(int lVolume, int eType)
{
    if (!valid_channel(eType))
    {
        return 0;
    }
    channels[eType].volume = lVolume;
    return 1;
}

BOOL TTsMultiSetPlayPitch(int lPitch, int eType)
{
    if (!valid_channel(eType))
    {
        return 0;
    }
    channels[eType].pitch = lPitch;
    return 1;
}

int TTsMultiGetPlaySpeed(int eType)
{
    return valid_channel(eType) ? channels[eType].speed : 0;
}

int TTsMultiGetPlayVolume(int eType)
{
    return valid_channel(eType) ? channels[eType].volume : 0;
}

int TTsMultiGetPlayPitch(int eType)
{
    return valid_channel(eType) ? channels[eType].pitch : 0;
}

/// Copies a voice name into the caller's buffer of wOutMaxBytesCount bytes; false when it does not fit.
static BOOL copy_name(const char *name, char *szOutToken, unsigned short wOutMaxBytesCount)
{
    size_t len = strlen(name);
    if (szOutToken == NULL || len >= wOutMaxBytesCount)
    {
        return 0;
    }
    memcpy(szOutToken, name, len + 1);
    return 1;
}

BOOL TTsMultiGetTokenName(int eType, unsigned short wIdx, char *szOutToken, unsigned short wOutMaxBytesCount)
{
    if (!valid_channel(eType) || wIdx >= VOICE_COUNT)
    {
        return 0;
    }
    return copy_name(voices[wIdx], szOutToken, wOutMaxBytesCount);
}

BOOL TTsMultiGetCurTokenName(int eType, char *szOutToken, unsigned short wOutMaxBytesCount)
{
    if (!valid_channel(eType))
    {
        return 0;
    }
    return copy_name(voices[channels[eType].voice], szOutToken, wOutMaxBytesCount);
}

BOOL TTsMultiSetToken(int eType, const char *szTokenName)
{
    if (!valid_channel(eType) || szTokenName == NULL)
    {
        return 0;
    }
    for (int i = 0; i < VOICE_COUNT; i++)
    {
        if (strcmp(voices[i], szTokenName) == 0)
        {
            channels[eType].voice = i;
            return 1;
        }
    }
    return 0;
}

BOOL TTsMultiIsBusy(int eType)
{
    (void)eType;
    return 0;
}

BOOL TTsMultiGetNvda(int eType)
{
    return valid_channel(eType) ? channels[eType].nvda : 0;
}

BOOL TTsMultiSetNvda(int eType, BOOL bCheck)
{
    if (!valid_channel(eType))
    {
        return 0;
    }
    channels[eType].nvda = bCheck != 0;
    return 1;
}
