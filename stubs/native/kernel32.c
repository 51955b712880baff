/*
 * Stand-in for Windows' kernel32.dll (not the real library), built as libkernel32.so and
 * reached through the dllmap in each part's .config file.
 * - GetPrivateProfileString / WritePrivateProfileString read and write the INI file with
 *   Windows' rules: section and key names match without case, a missing section or key gives
 *   the default, writing creates the section and the key, a NULL value deletes the key and a
 *   NULL key deletes the section.
 * - GetConsoleWindow answers the console of this process (a pseudo handle while stdin is a
 *   terminal).
 * - CreateFileMapping on INVALID_HANDLE_VALUE is POSIX shared memory under the mapping's
 *   name, MapViewOfFile maps a view of it, so another process reads what was written;
 *   UnmapViewOfFile, CloseHandle and LocalFree release what they did.
 * Strings arrive as UTF-16 (CharSet.Unicode).
 */
#include <ctype.h>
#include <fcntl.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/mman.h>
#include <unistd.h>

typedef uint16_t WCHAR;

static char *to_utf8(const WCHAR *s)
{
    if (s == NULL)
        return NULL;
    size_t n = 0;
    while (s[n])
        n++;
    char *out = malloc(n * 3 + 1), *p = out;
    for (size_t i = 0; i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        if (c < 0x80) {
            *p++ = (char)c;
        } else if (c < 0x800) {
            *p++ = (char)(0xC0 | (c >> 6));
            *p++ = (char)(0x80 | (c & 0x3F));
        } else if (c < 0x10000) {
            *p++ = (char)(0xE0 | (c >> 12));
            *p++ = (char)(0x80 | ((c >> 6) & 0x3F));
            *p++ = (char)(0x80 | (c & 0x3F));
        } else {
            *p++ = (char)(0xF0 | (c >> 18));
            *p++ = (char)(0x80 | ((c >> 12) & 0x3F));
            *p++ = (char)(0x80 | ((c >> 6) & 0x3F));
            *p++ = (char)(0x80 | (c & 0x3F));
        }
    }
    *p = 0;
    return out;
}

/* Copies at most size-1 UTF-16 units of the UTF-8 text s into out; returns the units copied. */
static int from_utf8(const char *s, WCHAR *out, int size)
{
    int n = 0;
    const unsigned char *p = (const unsigned char *)s;
    if (size <= 0)
        return 0;
    while (*p && n < size - 1) {
        uint32_t c = *p++;
        if (c >= 0xF0) {
            c = ((c & 0x07) << 18) | ((p[0] & 0x3F) << 12) | ((p[1] & 0x3F) << 6) | (p[2] & 0x3F);
            p += 3;
        } else if (c >= 0xE0) {
            c = ((c & 0x0F) << 12) | ((p[0] & 0x3F) << 6) | (p[1] & 0x3F);
            p += 2;
        } else if (c >= 0xC0) {
            c = ((c & 0x1F) << 6) | (p[0] & 0x3F);
            p += 1;
        }
        if (c >= 0x10000) {
            if (n + 2 > size - 1)
                break;
            c -= 0x10000;
            out[n++] = (WCHAR)(0xD800 + (c >> 10));
            out[n++] = (WCHAR)(0xDC00 + (c & 0x3FF));
        } else {
            out[n++] = (WCHAR)c;
        }
    }
    out[n] = 0;
    return n;
}

/* ---- INI file as a list of lines ---- */

typedef struct {
    char **line;
    int count, cap;
} Lines;

static void add_line(Lines *l, int at, char *text)
{
    if (l->count == l->cap) {
        l->cap = l->cap ? l->cap * 2 : 32;
        l->line = realloc(l->line, sizeof(char *) * l->cap);
    }
    memmove(l->line + at + 1, l->line + at, sizeof(char *) * (l->count - at));
    l->line[at] = text;
    l->count++;
}

static void remove_line(Lines *l, int at)
{
    free(l->line[at]);
    memmove(l->line + at, l->line + at + 1, sizeof(char *) * (l->count - at - 1));
    l->count--;
}

static void read_lines(const char *path, Lines *l)
{
    char buf[4096];
    FILE *f = fopen(path, "r");
    l->line = NULL;
    l->count = l->cap = 0;
    if (f == NULL)
        return;
    while (fgets(buf, sizeof buf, f)) {
        buf[strcspn(buf, "\r\n")] = 0;
        add_line(l, l->count, strdup(buf));
    }
    fclose(f);
}

static int write_lines(const char *path, Lines *l)
{
    FILE *f = fopen(path, "w");
    if (f == NULL)
        return 0;
    for (int i = 0; i < l->count; i++)
        fprintf(f, "%s\n", l->line[i]);
    return fclose(f) == 0;
}

static void free_lines(Lines *l)
{
    for (int i = 0; i < l->count; i++)
        free(l->line[i]);
    free(l->line);
}

/* Copies s without its leading and trailing blanks into a new string. */
static char *trimmed(const char *s, size_t len)
{
    while (len && isspace((unsigned char)*s)) {
        s++;
        len--;
    }
    while (len && isspace((unsigned char)s[len - 1]))
        len--;
    char *out = malloc(len + 1);
    memcpy(out, s, len);
    out[len] = 0;
    return out;
}

/* The section name of a "[name]" line, or NULL for any other line. */
static char *section_of(const char *line)
{
    const char *s = line + strspn(line, " \t");
    const char *end = strchr(s, ']');
    if (*s != '[' || end == NULL)
        return NULL;
    return trimmed(s + 1, end - s - 1);
}

/* The key of a "key=value" line, or NULL. */
static char *key_of(const char *line)
{
    const char *eq = strchr(line, '=');
    return eq ? trimmed(line, eq - line) : NULL;
}

static int name_is(char *name, const char *wanted)
{
    int same = name != NULL && strcasecmp(name, wanted) == 0;
    free(name);
    return same;
}

/* Index of the section's header line, or -1. */
static int find_section(Lines *l, const char *section)
{
    for (int i = 0; i < l->count; i++)
        if (name_is(section_of(l->line[i]), section))
            return i;
    return -1;
}

/* Index of the line after the section's last line. */
static int section_end(Lines *l, int header)
{
    int i = header + 1;
    while (i < l->count) {
        char *name = section_of(l->line[i]);
        if (name != NULL) {
            free(name);
            break;
        }
        i++;
    }
    return i;
}

static int find_key(Lines *l, int header, const char *key)
{
    int end = section_end(l, header);
    for (int i = header + 1; i < end; i++)
        if (name_is(key_of(l->line[i]), key))
            return i;
    return -1;
}

int GetPrivateProfileString(const WCHAR *section, const WCHAR *key, const WCHAR *def,
                            WCHAR *retVal, int size, const WCHAR *filePath)
{
    char *path = to_utf8(filePath), *sec = to_utf8(section), *k = to_utf8(key);
    char *value = NULL;
    Lines l;
    read_lines(path, &l);
    int header = sec && k ? find_section(&l, sec) : -1;
    int at = header >= 0 ? find_key(&l, header, k) : -1;
    if (at >= 0) {
        const char *eq = strchr(l.line[at], '=') + 1;
        value = trimmed(eq, strlen(eq));
    } else {
        char *d = def ? to_utf8(def) : strdup("");
        value = trimmed(d, strlen(d));
        free(d);
    }
    int n = from_utf8(value, retVal, size);
    free(value);
    free_lines(&l);
    free(path);
    free(sec);
    free(k);
    return n;
}

int WritePrivateProfileString(const WCHAR *section, const WCHAR *key, const WCHAR *val,
                              const WCHAR *filePath)
{
    if (section == NULL || filePath == NULL)
        return 0;
    char *path = to_utf8(filePath), *sec = to_utf8(section), *k = to_utf8(key), *v = to_utf8(val);
    Lines l;
    read_lines(path, &l);
    int header = find_section(&l, sec);
    if (k == NULL) {
        if (header >= 0)
            for (int end = section_end(&l, header); end > header; end--)
                remove_line(&l, header);
    } else {
        int at = header >= 0 ? find_key(&l, header, k) : -1;
        if (at >= 0)
            remove_line(&l, at);
        if (v != NULL) {
            char *text = malloc(strlen(k) + strlen(v) + 2);
            sprintf(text, "%s=%s", k, v);
            if (header < 0) {
                char *head = malloc(strlen(sec) + 3);
                sprintf(head, "[%s]", sec);
                header = l.count;
                add_line(&l, header, head);
            }
            if (at < 0) {
                at = section_end(&l, header);
                while (at > header + 1 && l.line[at - 1][strspn(l.line[at - 1], " \t")] == 0)
                    at--;
            }
            add_line(&l, at, text);
        }
    }
    int ok = write_lines(path, &l);
    free_lines(&l);
    free(path);
    free(sec);
    free(k);
    free(v);
    return ok;
}

void *GetConsoleWindow(void)
{
    return isatty(0) ? (void *)(intptr_t)(getpid()) : NULL;
}

/* ---- file mapping as POSIX shared memory ---- */

typedef struct {
    int fd;
    size_t size;
} Mapping;

static Mapping mappings[64];

/* The views mapped and not yet unmapped, with their sizes. */
static struct {
    void *view;
    size_t size;
} views[1024];

void *CreateFileMapping(intptr_t hFile, void *attributes, uint32_t protect, uint32_t sizeHigh,
                        uint32_t sizeLow, const WCHAR *name)
{
    char *utf8 = to_utf8(name);
    char shmName[512];
    (void)attributes;
    (void)protect;
    if (hFile != -1 || utf8 == NULL) {
        free(utf8);
        return NULL;
    }
    snprintf(shmName, sizeof shmName, "/%s", utf8);
    free(utf8);
    for (char *p = shmName + 1; *p; p++)
        if (*p == '/')
            *p = '_';
    int fd = shm_open(shmName, O_CREAT | O_RDWR, 0666);
    size_t size = ((size_t)sizeHigh << 32) | sizeLow;
    if (fd < 0 || fd >= 64 || ftruncate(fd, (off_t)size) != 0) {
        if (fd >= 0)
            close(fd);
        return NULL;
    }
    mappings[fd].fd = fd;
    mappings[fd].size = size;
    return (void *)(intptr_t)fd;
}

/* Every call maps a new view, as Windows does, which stays until UnmapViewOfFile; 0 bytes maps
 * the whole mapping. */
void *MapViewOfFile(intptr_t hFile, uint32_t access, uint32_t offsetHigh, uint32_t offsetLow,
                    uint32_t bytes)
{
    (void)access;
    (void)offsetHigh;
    (void)offsetLow;
    if (hFile <= 0 || hFile >= 64 || mappings[hFile].fd != hFile)
        return NULL;
    size_t size = bytes ? bytes : mappings[hFile].size;
    void *view = mmap(NULL, size, PROT_READ | PROT_WRITE, MAP_SHARED, (int)hFile, 0);
    if (view == MAP_FAILED)
        return NULL;
    for (int i = 0; i < 1024; i++)
        if (views[i].view == NULL) {
            views[i].view = view;
            views[i].size = size;
            break;
        }
    return view;
}

int UnmapViewOfFile(void *view)
{
    for (int i = 0; i < 1024; i++)
        if (view != NULL && views[i].view == view) {
            views[i].view = NULL;
            return munmap(view, views[i].size) == 0;
        }
    return 0;
}

int CloseHandle(intptr_t handle)
{
    if (handle > 0 && handle < 64 && mappings[handle].fd == handle)
        mappings[handle].fd = 0;
    return handle > 0 && close((int)handle) == 0;
}

void *LocalFree(void *memory)
{
    free(memory);
    return NULL;
}
