/*
 * Stand-in for the Windows kernel32 ini calls GetPrivateProfileString and
 * WritePrivateProfileString, which OnLineSetUp and the delivery screens P/Invoke as
 * [DllImport("kernel32")] to read and write pos.ini. Mapped for Mono by dllmap
 * (kernel32 -> libposini.so).
 *
 * The C# declarations use the default CharSet (Ansi), which Mono marshals as UTF-8 on
 * Linux, so the file is read and written as the UTF-8 bytes it is given. The path
 * arrives in Windows form (".\\pos.ini"): backslashes are taken as '/', relative paths
 * are relative to the working directory. Section and key names match without regard to
 * case, as on Windows; the line ending of an existing file is kept (CRLF or LF).
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

static char *unix_path(const char *path)
{
    char *p = strdup(path ? path : "");
    for (char *c = p; *c; c++)
        if (*c == '\\') *c = '/';
    return p;
}

/* Whole file in memory (NUL-terminated), or NULL when it cannot be read. */
static char *read_all(const char *path, size_t *len)
{
    FILE *f = fopen(path, "rb");
    if (!f) return NULL;
    fseek(f, 0, SEEK_END);
    long n = ftell(f);
    fseek(f, 0, SEEK_SET);
    char *buf = malloc(n + 1);
    size_t got = fread(buf, 1, n, f);
    fclose(f);
    buf[got] = 0;
    *len = got;
    return buf;
}

/* Trims [*b, *e) of blanks on both sides. */
static void trim(const char **b, const char **e)
{
    while (*b < *e && isspace((unsigned char)**b)) (*b)++;
    while (*e > *b && isspace((unsigned char)(*e)[-1])) (*e)--;
}

static int name_eq(const char *b, const char *e, const char *name)
{
    size_t n = strlen(name);
    return (size_t)(e - b) == n && strncasecmp(b, name, n) == 0;
}

/* One parsed line: kind 0 other, 1 section header, 2 key=value. */
struct line {
    const char *start, *end;      /* the line without its line break */
    const char *next;             /* start of the following line */
    int kind;
    const char *nb, *ne;          /* section or key name */
    const char *vb, *ve;          /* value */
};

static const char *parse_line(const char *p, struct line *l)
{
    l->start = p;
    const char *e = p;
    while (*e && *e != '\n') e++;
    l->next = *e ? e + 1 : e;
    if (e > p && e[-1] == '\r') e--;
    l->end = e;
    l->kind = 0;
    const char *b = p, *t = e;
    trim(&b, &t);
    if (b < t && *b == '[') {
        const char *c = memchr(b, ']', t - b);
        if (c) {
            l->kind = 1;
            l->nb = b + 1; l->ne = c;
            trim(&l->nb, &l->ne);
        }
    } else if (b < t && *b != ';') {
        const char *eq = memchr(b, '=', t - b);
        if (eq) {
            l->kind = 2;
            l->nb = b; l->ne = eq;
            trim(&l->nb, &l->ne);
            l->vb = eq + 1; l->ve = t;
            trim(&l->vb, &l->ve);
        }
    }
    return l->next;
}

/* Copies at most size-1 bytes, not cutting a UTF-8 sequence; returns the bytes copied. */
static int copy_out(char *ret, int size, const char *b, size_t n)
{
    if (!ret || size <= 0) return 0;
    if (n > (size_t)size - 1) {
        n = size - 1;
        while (n > 0 && ((unsigned char)b[n] & 0xC0) == 0x80) n--;
    }
    memcpy(ret, b, n);
    ret[n] = 0;
    return (int)n;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *ret, int size, const char *file)
{
    char *path = unix_path(file);
    size_t len;
    char *text = read_all(path, &len);
    free(path);
    if (text && section && key) {
        int in_section = 0;
        struct line l;
        for (const char *p = text; *p; ) {
            p = parse_line(p, &l);
            if (l.kind == 1)
                in_section = name_eq(l.nb, l.ne, section);
            else if (l.kind == 2 && in_section && name_eq(l.nb, l.ne, key)) {
                const char *vb = l.vb, *ve = l.ve;
                if (ve - vb >= 2 && (*vb == '"' || *vb == '\'') && ve[-1] == *vb) {
                    vb++; ve--;
                }
                int n = copy_out(ret, size, vb, ve - vb);
                free(text);
                return n;
            }
        }
    }
    free(text);
    /* not found: the default, trailing blanks removed as Windows does */
    const char *db = def ? def : "", *de = db + strlen(db);
    while (de > db && isspace((unsigned char)de[-1])) de--;
    return copy_out(ret, size, db, de - db);
}

/* Writes key=val into section (a NULL val removes the key); returns nonzero on success. */
long WritePrivateProfileString(const char *section, const char *key, const char *val,
                               const char *file)
{
    if (!section || !key) return 0;
    char *path = unix_path(file);
    size_t len = 0;
    char *text = read_all(path, &len);
    if (!text) { text = strdup(""); len = 0; }
    const char *nl = strstr(text, "\r\n") || !strchr(text, '\n') ? "\r\n" : "\n";

    /* find the key line to replace, or where to insert in the section */
    const char *cut_b = NULL, *cut_e = NULL;     /* bytes to replace */
    const char *ins = NULL;                      /* insertion point after the section's last entry */
    int in_section = 0, found_section = 0;
    struct line l;
    for (const char *p = text; *p; ) {
        p = parse_line(p, &l);
        if (l.kind == 1) {
            in_section = name_eq(l.nb, l.ne, section);
            if (in_section) { found_section = 1; ins = l.next; }
        } else if (in_section && l.kind == 2 && name_eq(l.nb, l.ne, key)) {
            cut_b = l.start; cut_e = l.next;
            break;
        } else if (in_section && l.start != l.end) {
            ins = l.next;
        }
    }

    FILE *f = fopen(path, "wb");
    free(path);
    if (!f) { free(text); return 0; }
    if (cut_b) {
        fwrite(text, 1, cut_b - text, f);
        if (val) fprintf(f, "%s=%s%s", key, val, nl);
        fwrite(cut_e, 1, text + len - cut_e, f);
    } else if (found_section) {
        fwrite(text, 1, ins - text, f);
        if (ins > text && ins[-1] != '\n') fputs(nl, f);
        if (val) fprintf(f, "%s=%s%s", key, val, nl);
        fwrite(ins, 1, text + len - ins, f);
    } else {
        fwrite(text, 1, len, f);
        if (val) {
            if (len > 0 && text[len - 1] != '\n') fputs(nl, f);
            fprintf(f, "[%s]%s%s=%s%s", section, nl, key, val, nl);
        }
    }
    free(text);
    return fclose(f) == 0;
}
