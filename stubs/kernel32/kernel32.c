/*
 * Stand-in for the two Windows kernel32 calls that the library makes and that Mono does not
 * provide on Linux: LoadLibraryExW (TELRAVIK.USI.Api loads usiEx.dll with it) and
 * GetPrivateProfileStringW (IniFileReader). Strings arrive as UTF-16, as Mono marshals
 * CharSet.Unicode. Built into libkernel32.so, which Mono binds for "kernel32" and "kernel32.dll".
 */
#include <dlfcn.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <ctype.h>

typedef uint16_t wchar16;

/* UTF-16 to UTF-8; in a path, backslashes become folder separators as Windows takes them. */
static char *to_utf8(const wchar16 *s, int isPath)
{
    size_t n = 0;
    while (s[n]) n++;
    char *out = malloc(n * 3 + 1), *p = out;
    for (size_t i = 0; i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n) {
            c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        }
        if (isPath && c == '\\') c = '/';
        if (c < 0x80) *p++ = (char)c;
        else if (c < 0x800) { *p++ = 0xC0 | (c >> 6); *p++ = 0x80 | (c & 0x3F); }
        else if (c < 0x10000) { *p++ = 0xE0 | (c >> 12); *p++ = 0x80 | ((c >> 6) & 0x3F); *p++ = 0x80 | (c & 0x3F); }
        else { *p++ = 0xF0 | (c >> 18); *p++ = 0x80 | ((c >> 12) & 0x3F); *p++ = 0x80 | ((c >> 6) & 0x3F); *p++ = 0x80 | (c & 0x3F); }
    }
    *p = 0;
    return out;
}

void *LoadLibraryExW(const wchar16 *path, void *file, uint32_t flags)
{
    (void)file; (void)flags;
    if (!path || !path[0]) return NULL;
    char *name = to_utf8(path, 1);
    void *handle = dlopen(name, RTLD_NOW | RTLD_GLOBAL);
    free(name);
    return handle;
}

static char *trim(char *s)
{
    while (isspace((unsigned char)*s)) s++;
    char *e = s + strlen(s);
    while (e > s && isspace((unsigned char)e[-1])) *--e = 0;
    return s;
}

/* Copies UTF-8 text into the buffer as UTF-16, cut to fit with its terminating zero. */
static uint32_t copy_out(const char *text, wchar16 *buffer, uint32_t size)
{
    uint32_t n = 0;
    const unsigned char *p = (const unsigned char *)text;
    while (*p && n + 1 < size) {
        uint32_t c = *p++;
        if (c >= 0xF0) { c = (c & 0x07) << 18; c |= (*p++ & 0x3F) << 12; c |= (*p++ & 0x3F) << 6; c |= *p++ & 0x3F; }
        else if (c >= 0xE0) { c = (c & 0x0F) << 12; c |= (*p++ & 0x3F) << 6; c |= *p++ & 0x3F; }
        else if (c >= 0xC0) { c = (c & 0x1F) << 6; c |= *p++ & 0x3F; }
        if (c >= 0x10000) {
            if (n + 2 >= size) break;
            c -= 0x10000;
            buffer[n++] = 0xD800 + (c >> 10);
            c = 0xDC00 + (c & 0x3FF);
        }
        buffer[n++] = (wchar16)c;
    }
    if (size > 0) buffer[n] = 0;
    return n;
}

uint32_t GetPrivateProfileStringW(const wchar16 *section, const wchar16 *key, const wchar16 *defaultValue,
                                  wchar16 *buffer, uint32_t size, const wchar16 *file)
{
    char *value = NULL;
    char *sectionName = to_utf8(section, 0), *keyName = to_utf8(key, 0), *fileName = to_utf8(file, 1);
    FILE *f = fopen(fileName, "r");
    if (f) {
        char line[4096];
        int inSection = 0;
        while (!value && fgets(line, sizeof line, f)) {
            char *l = trim(line), *eq;
            if (*l == '[') {
                char *end = strchr(l, ']');
                if (end) *end = 0;
                inSection = strcasecmp(trim(l + 1), sectionName) == 0;
            } else if (inSection && *l != ';' && (eq = strchr(l, '=')) != NULL) {
                *eq = 0;
                if (strcasecmp(trim(l), keyName) == 0) value = strdup(trim(eq + 1));
            }
        }
        fclose(f);
    }
    uint32_t n;
    if (value) {
        n = copy_out(value, buffer, size);
    } else {
        char *fallback = defaultValue ? to_utf8(defaultValue, 0) : strdup("");
        n = copy_out(fallback, buffer, size);
        free(fallback);
    }
    free(value); free(sectionName); free(keyName); free(fileName);
    return n;
}
