/*
 * Stand-in for the entry points of Windows' gdi32.dll that Mono's own gdi32 (libgdiplus) does not
 * export. The display is taken as a 96-dpi 1280x1024 screen of 32-bit colour: CreateDC gives the
 * handle of that display (for the driver "DISPLAY"; any other device fails, NULL), and
 * GetDeviceCaps answers its figures (0 for another handle or an index it does not know).
 */
#include <stddef.h>
#include <strings.h>

#define HORZSIZE 4
#define VERTSIZE 6
#define HORZRES 8
#define VERTRES 10
#define BITSPIXEL 12
#define PLANES 14
#define LOGPIXELSX 88
#define LOGPIXELSY 90

#define DISPLAY_WIDTH 1280
#define DISPLAY_HEIGHT 1024
#define DISPLAY_DPI 96

static int display;

void *CreateDC(const char *driver, const char *device, const char *output, const void *initData)
{
    if (driver == NULL || strcasecmp(driver, "DISPLAY") != 0)
        return NULL;
    return &display;
}

int GetDeviceCaps(void *hdc, int index)
{
    if (hdc != &display)
        return 0;
    switch (index) {
    /* millimetres, rounded: 1280 and 1024 pixels at 96 per inch of 25.4 mm */
    case HORZSIZE: return (DISPLAY_WIDTH * 254 + DISPLAY_DPI * 5) / (DISPLAY_DPI * 10);
    case VERTSIZE: return (DISPLAY_HEIGHT * 254 + DISPLAY_DPI * 5) / (DISPLAY_DPI * 10);
    case HORZRES: return DISPLAY_WIDTH;
    case VERTRES: return DISPLAY_HEIGHT;
    case BITSPIXEL: return 32;
    case PLANES: return 1;
    case LOGPIXELSX:
    case LOGPIXELSY: return DISPLAY_DPI;
    default: return 0;
    }
}
