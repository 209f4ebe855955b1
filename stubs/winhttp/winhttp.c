/*
 * Stand-in for winhttp.dll, the Windows HTTP library, built into libwinhttp.so for Mono.
 * It answers a proxy from a PAC file given as a file:// URL: the first "PROXY host:port" in it.
 * It fails, returning false and setting the error, when the file cannot be read or names no proxy.
 */
#include <errno.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define ERROR_WINHTTP_BAD_AUTO_PROXY_SCRIPT 12166
#define ERROR_WINHTTP_UNABLE_TO_DOWNLOAD_SCRIPT 12167
#define WINHTTP_ACCESS_TYPE_NAMED_PROXY 3

typedef struct {
    int dwFlags;
    int dwAutoDetectFlags;
    const uint16_t *lpszAutoConfigUrl;
    void *lpvReserved;
    int dwReserved;
    int fAutoLogonIfChallenged;
} WINHTTP_AUTOPROXY_OPTIONS;

typedef struct {
    int dwAccessType;
    uint16_t *lpszProxy;
    uint16_t *lpszProxyBypass;
} WINHTTP_PROXY_INFO;

void *WinHttpOpen(const uint16_t *agent, int accessType, void *proxyName, void *proxyBypass, int flags)
{
    return malloc(1);
}

int WinHttpCloseHandle(void *handle)
{
    free(handle);
    return 1;
}

/* Reads a whole file named by a file:// URL; NULL when it cannot be read. */
static char *read_pac_file(const uint16_t *url)
{
    char path[4096];
    size_t length = 0;
    while (url[length] != 0 && length < sizeof(path) - 1) {
        path[length] = (char)url[length];
        length++;
    }
    path[length] = 0;
    const char *name = strncmp(path, "file://", 7) == 0 ? path + 7 : path;
    FILE *file = fopen(name, "rb");
    if (file == NULL)
        return NULL;
    char *text = NULL;
    size_t size = 0, read;
    char buffer[4096];
    while ((read = fread(buffer, 1, sizeof(buffer), file)) > 0) {
        text = realloc(text, size + read + 1);
        memcpy(text + size, buffer, read);
        size += read;
    }
    fclose(file);
    if (text == NULL)
        text = calloc(1, 1);
    text[size] = 0;
    return text;
}

int WinHttpGetProxyForUrl(void *session, const uint16_t *url, WINHTTP_AUTOPROXY_OPTIONS *options, WINHTTP_PROXY_INFO *proxyInfo)
{
    char *text = options->lpszAutoConfigUrl == NULL ? NULL : read_pac_file(options->lpszAutoConfigUrl);
    if (text == NULL) {
        errno = ERROR_WINHTTP_UNABLE_TO_DOWNLOAD_SCRIPT;
        return 0;
    }
    char *proxy = strstr(text, "PROXY ");
    if (proxy == NULL) {
        free(text);
        errno = ERROR_WINHTTP_BAD_AUTO_PROXY_SCRIPT;
        return 0;
    }
    proxy += 6;
    size_t length = strcspn(proxy, "; \t\r\n\"'");
    proxyInfo->dwAccessType = WINHTTP_ACCESS_TYPE_NAMED_PROXY;
    proxyInfo->lpszProxy = malloc((length + 1) * sizeof(uint16_t));
    for (size_t i = 0; i < length; i++)
        proxyInfo->lpszProxy[i] = (unsigned char)proxy[i];
    proxyInfo->lpszProxy[length] = 0;
    proxyInfo->lpszProxyBypass = NULL;
    free(text);
    return 1;
}
