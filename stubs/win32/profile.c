/*
 * Stand-in for the Windows kernel32 private-profile (INI file) functions, which Mono on Linux lacks.
 * Built by the build (stubs/win32/win32.targets) into libsoftwin32.so and mapped by a Mono dllmap file beside the
 * assembly that calls them; the project's DllImports stay as written. It does the real reading and writing of the
 * INI file: "[section]" headers, "key=value" lines, names matched without regard to ASCII case, values trimmed of
 * spaces and of one pair of surrounding quotes, CRLF written. Strings are bytes, passed through unchanged.
 */
#include <ctype.h>
#include <errno.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct { char **v; int n; } lines_t;

static int last_error;

static lines_t read_lines(const char *path)
{
    lines_t l = { NULL, 0 };
    FILE *f = fopen(path, "rb");
    if (!f) return l;
    char *data = NULL; size_t len = 0, cap = 0; size_t r; char chunk[4096];
    while ((r = fread(chunk, 1, sizeof chunk, f)) > 0) {
        if (len + r + 1 > cap) { cap = (len + r + 1) * 2; data = realloc(data, cap); }
        memcpy(data + len, chunk, r); len += r;
    }
    fclose(f);
    if (!data) return l;
    data[len] = 0;
    char *p = data;
    while (*p) {
        char *e = strchr(p, '\n');
        size_t n = e ? (size_t)(e - p) : strlen(p);
        size_t k = n; if (k && p[k - 1] == '\r') k--;
        l.v = realloc(l.v, sizeof(char *) * (l.n + 1));
        l.v[l.n] = malloc(k + 1); memcpy(l.v[l.n], p, k); l.v[l.n][k] = 0; l.n++;
        p += n + (e ? 1 : 0);
    }
    free(data);
    return l;
}

static int write_lines(const char *path, lines_t *l)
{
    FILE *f = fopen(path, "wb");
    if (!f) { last_error = errno; return 0; }
    for (int i = 0; i < l->n; i++) { if (l->v[i]) { fputs(l->v[i], f); fputs("\r\n", f); } }
    fclose(f);
    return 1;
}

static void free_lines(lines_t *l) { for (int i = 0; i < l->n; i++) free(l->v[i]); free(l->v); }

/* Copies s[0..n) trimmed of blanks into a fresh string. */
static char *trimmed(const char *s, size_t n)
{
    while (n && isspace((unsigned char)*s)) { s++; n--; }
    while (n && isspace((unsigned char)s[n - 1])) n--;
    char *t = malloc(n + 1); memcpy(t, s, n); t[n] = 0; return t;
}

/* The section name of a "[name]" line (a fresh string), else NULL. */
static char *section_of(const char *line)
{
    const char *s = line; while (isspace((unsigned char)*s)) s++;
    if (*s != '[') return NULL;
    const char *e = strchr(s, ']');
    return e ? trimmed(s + 1, (size_t)(e - s - 1)) : NULL;
}

/* The key of a "key=value" line (a fresh string), else NULL; comments have none. */
static char *key_of(const char *line)
{
    const char *s = line; while (isspace((unsigned char)*s)) s++;
    if (*s == ';' || *s == '#' || *s == '[') return NULL;
    const char *e = strchr(s, '=');
    return e ? trimmed(s, (size_t)(e - s)) : NULL;
}

static char *value_of(const char *line)
{
    char *v = trimmed(strchr(line, '=') + 1, strlen(strchr(line, '=') + 1));
    size_t n = strlen(v);
    if (n >= 2 && (v[0] == '"' || v[0] == '\'') && v[n - 1] == v[0]) { memmove(v, v + 1, n - 2); v[n - 2] = 0; }
    return v;
}

static int same(const char *a, const char *b) { return a && b && strcasecmp(a, b) == 0; }

/* Index of the header line of the section, or -1; *end gets the index after its last line. */
static int find_section(lines_t *l, const char *section, int *end)
{
    for (int i = 0; i < l->n; i++) {
        char *s = section_of(l->v[i]);
        int hit = same(s, section); free(s);
        if (!hit) continue;
        int j = i + 1;
        for (; j < l->n; j++) { char *t = section_of(l->v[j]); free(t); if (t) break; }
        *end = j;
        return i;
    }
    return -1;
}

/* Copies a list of NUL-terminated items, closed by one more NUL, into buf; Windows' return rules. */
typedef struct { char *buf; unsigned size; unsigned len; int full; } out_t;

static void out_item(out_t *o, const char *s)
{
    if (o->full) return;
    size_t n = strlen(s);
    if (o->size < 2 || o->len + n + 2 > o->size) {
        if (o->size >= 2) { size_t k = o->size - 2 - o->len; memcpy(o->buf + o->len, s, k); o->len += k; o->buf[o->len] = 0; o->buf[o->len + 1] = 0; }
        o->full = 1; return;
    }
    memcpy(o->buf + o->len, s, n); o->len += n; o->buf[o->len++] = 0; o->buf[o->len] = 0;
}

static int out_done(out_t *o)
{
    if (o->size == 0) return 0;
    if (o->len == 0) { o->buf[0] = 0; if (o->size > 1) o->buf[1] = 0; }
    return o->full ? (int)o->size - 2 : (int)o->len;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def, char *buf, unsigned size, const char *path)
{
    lines_t l = read_lines(path);
    int result;
    if (!section || !key) {
        out_t o = { buf, size, 0, 0 };
        int end = 0, start = section ? find_section(&l, section, &end) : -1;
        for (int i = section ? start + 1 : 0; section ? (start >= 0 && i < end) : i < l.n; i++) {
            char *name = section ? key_of(l.v[i]) : section_of(l.v[i]);
            if (name) { out_item(&o, name); free(name); }
        }
        result = out_done(&o);
    } else {
        char *value = NULL;
        int end = 0, start = find_section(&l, section, &end);
        for (int i = start + 1; start >= 0 && i < end && !value; i++) {
            char *k = key_of(l.v[i]);
            if (same(k, key)) value = value_of(l.v[i]);
            free(k);
        }
        if (!value) value = trimmed(def ? def : "", def ? strlen(def) : 0);
        if (size == 0) result = 0;
        else {
            size_t n = strlen(value);
            if (n > size - 1) n = size - 1;
            memcpy(buf, value, n); buf[n] = 0; result = (int)n;
        }
        free(value);
    }
    free_lines(&l);
    return result;
}

int GetPrivateProfileSection(const char *section, char *buf, unsigned size, const char *path)
{
    lines_t l = read_lines(path);
    out_t o = { buf, size, 0, 0 };
    int end = 0, start = find_section(&l, section, &end);
    for (int i = start + 1; start >= 0 && i < end; i++) {
        char *t = trimmed(l.v[i], strlen(l.v[i]));
        if (*t && *t != ';') out_item(&o, t);
        free(t);
    }
    free_lines(&l);
    return out_done(&o);
}

int WritePrivateProfileString(const char *section, const char *key, const char *value, const char *path)
{
    if (!section) { last_error = 87; return 0; }
    lines_t l = read_lines(path);
    int end = 0, start = find_section(&l, section, &end);
    if (!key) {                                   /* delete the whole section */
        for (int i = start; start >= 0 && i < end; i++) { free(l.v[i]); l.v[i] = NULL; }
    } else {
        int found = -1;
        for (int i = start + 1; start >= 0 && i < end && found < 0; i++) {
            char *k = key_of(l.v[i]);
            if (same(k, key)) found = i;
            free(k);
        }
        char *line = NULL;
        if (value) { line = malloc(strlen(key) + strlen(value) + 2); sprintf(line, "%s=%s", key, value); }
        if (found >= 0) { free(l.v[found]); l.v[found] = line; }
        else if (line) {
            int at = end;
            if (start < 0) {                          /* new section at the end of the file */
                l.v = realloc(l.v, sizeof(char *) * (l.n + 1));
                l.v[l.n] = malloc(strlen(section) + 3); sprintf(l.v[l.n], "[%s]", section);
                at = ++l.n;
            }
            while (start >= 0 && at > start + 1 && l.v[at - 1] && !*l.v[at - 1]) at--;   /* before blank lines */
            l.v = realloc(l.v, sizeof(char *) * (l.n + 1));
            memmove(l.v + at + 1, l.v + at, sizeof(char *) * (l.n - at));
            l.v[at] = line; l.n++;
        }
    }
    int ok = write_lines(path, &l);
    free_lines(&l);
    return ok;
}

int GetLastError(void) { return last_error; }
