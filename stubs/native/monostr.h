/* Native DLL stand-ins: string helpers shared by MeldevioIntf.c and InterfaceMeldevio.c.
   Mono on Linux passes CharSet.Unicode and BStr strings as UTF-16 (2-byte units, not wchar_t).
   A string returned as LPWStr is freed by Mono with g_free (= free), so it comes from malloc.
   Mono 6.8's BSTR is its own layout: a 4-byte byte count right before the characters, the block starting
   at that count (mono_free_bstr frees ptr - 4); an out BSTR is made the same way. */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

typedef uint16_t wchar16;

/* UTF-16 (NUL-terminated, may be NULL) to a malloc'd UTF-8 string; backslashes become '/' when slash is set */
static inline char *w_to_utf8(const wchar16 *w, int slash)
{
    size_t n = 0, o = 0;
    while (w && w[n]) n++;
    char *s = malloc(n * 3 + 1);
    for (size_t i = 0; i < n; i++) {
        uint32_t c = w[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && w[i + 1] >= 0xDC00 && w[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (w[++i] - 0xDC00);
        if (c == '\\' && slash) c = '/';
        if (c < 0x80) s[o++] = c;
        else if (c < 0x800) { s[o++] = 0xC0 | c >> 6; s[o++] = 0x80 | (c & 0x3F); }
        else if (c < 0x10000) { s[o++] = 0xE0 | c >> 12; s[o++] = 0x80 | (c >> 6 & 0x3F); s[o++] = 0x80 | (c & 0x3F); }
        else { s[o++] = 0xF0 | c >> 18; s[o++] = 0x80 | (c >> 12 & 0x3F); s[o++] = 0x80 | (c >> 6 & 0x3F); s[o++] = 0x80 | (c & 0x3F); }
    }
    s[o] = 0;
    return s;
}

/* UTF-8 to UTF-16 written at out (room for strlen(s)+1 units); returns the number of units */
static inline size_t utf8_to_w(const char *s, wchar16 *out)
{
    const unsigned char *p = (const unsigned char *)s;
    size_t o = 0;
    while (*p) {
        uint32_t c = *p++;
        int more = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
        if (more) c &= 0x3F >> more;
        while (more-- && (*p & 0xC0) == 0x80) c = c << 6 | (*p++ & 0x3F);
        if (c >= 0x10000) { c -= 0x10000; out[o++] = 0xD800 | c >> 10; c = 0xDC00 | (c & 0x3FF); }
        out[o++] = c;
    }
    out[o] = 0;
    return o;
}

/* a string returned as LPWStr (CharSet.Unicode): malloc'd UTF-16 */
static inline wchar16 *ret_wstr(const char *s)
{
    wchar16 *w = malloc((strlen(s) + 1) * sizeof(wchar16));
    utf8_to_w(s, w);
    return w;
}

/* a string handed back as BSTR (out string with UnmanagedType.BStr), in Mono's layout */
static inline wchar16 *ret_bstr(const char *s)
{
    char *block = malloc(4 + (strlen(s) + 1) * sizeof(wchar16));
    wchar16 *w = (wchar16 *)(block + 4);
    *(uint32_t *)block = (uint32_t)(utf8_to_w(s, w) * sizeof(wchar16));
    return w;
}
