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
#include "../text.h"

typedef uint16_t wchar16;

void *LoadLibraryExW(const wchar16 *path, void *file, uint32_t flags)
{
    (void)file; (void)flags;
    if (!path || !path[0]) return NULL;
    char *name = to_utf8(path, 1);
    void *handle = dlopen(name, RTLD_NOW | RTLD_GLOBAL);
    free(name);
    return handle;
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
    if (!value) value = to_utf8(defaultValue, 0);
    uint32_t n = (uint32_t)to_utf16(value, buffer, size);
    free(value); free(sectionName); free(keyName); free(fileName);
    return n;
}
