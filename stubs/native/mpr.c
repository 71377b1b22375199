/*
 * Stand-in for Windows' mpr.dll (Windows networking is a host): WNetAddConnection2 connects
 * nothing. It answers 0 for a remote name of the form \\host\share (either separator) and
 * ERROR_BAD_NETPATH (53) for anything else. Built with gcc into mpr.dll (Linux only).
 */
#include <string.h>

#define ERROR_SUCCESS 0
#define ERROR_BAD_NETPATH 53

typedef struct {
    int dwScope;
    int dwType;
    int dwDisplayType;
    int dwUsage;
    const char *lpLocalName;
    const char *lpRemoteName;
    const char *lpComment;
    const char *lpProvider;
} NETRESOURCE;

static int is_separator(char c)
{
    return c == '\\' || c == '/';
}

/* Length of a non-empty name up to the next separator, or 0. */
static size_t name_length(const char *s)
{
    size_t len = 0;
    while (s[len] != '\0' && !is_separator(s[len])) len++;
    return len;
}

int WNetAddConnection2(NETRESOURCE *resource, const char *password, const char *username, int flags)
{
    (void)password; (void)username; (void)flags;
    const char *name = resource != NULL ? resource->lpRemoteName : NULL;
    if (name == NULL || !is_separator(name[0]) || !is_separator(name[1])) return ERROR_BAD_NETPATH;

    const char *host = name + 2;
    size_t host_len = name_length(host);
    if (host_len == 0 || !is_separator(host[host_len])) return ERROR_BAD_NETPATH;

    const char *share = host + host_len + 1;
    size_t share_len = name_length(share);
    if (share_len == 0 || share[share_len] != '\0') return ERROR_BAD_NETPATH;
    return ERROR_SUCCESS;
}
