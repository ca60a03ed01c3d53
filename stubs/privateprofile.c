/*
 * Stand-in for kernel32's GetPrivateProfileString and WritePrivateProfileString, which Mono on
 * Linux does not have. comINI.OpeIni reaches these two functions through the dllmap in
 * comINI.dll.config. They work on the INI file that the path names, as OpeIni's callers expect:
 * '\' is a path separator, section and key names match without regard to case, blanks around
 * names and values are dropped, and strings are stored as the UTF-8 bytes Mono hands over.
 */
#include <ctype.h>
#include <fcntl.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/file.h>
#include <unistd.h>

typedef struct { char **line; size_t count; } Lines;

static char *unix_path(const char *path)
{
	char *p = strdup(path), *c;
	for (c = p; *c; c++)
		if (*c == '\\') *c = '/';
	return p;
}

static char *read_all(int fd)
{
	size_t len = 0, cap = 4096;
	char *buf = malloc(cap);
	ssize_t got;
	while ((got = read(fd, buf + len, cap - len - 1)) > 0) {
		len += (size_t)got;
		if (cap - len < 2) buf = realloc(buf, cap *= 2);
	}
	buf[len] = '\0';
	return buf;
}

/* Splits the text into lines without their line ends. */
static Lines split_lines(char *text)
{
	Lines l = { NULL, 0 };
	char *p = text;
	while (*p) {
		char *end = strchr(p, '\n');
		if (end) *end = '\0';
		if (end > p && end[-1] == '\r') end[-1] = '\0';
		l.line = realloc(l.line, (l.count + 1) * sizeof(char *));
		l.line[l.count++] = strdup(p);
		if (!end) break;
		p = end + 1;
	}
	return l;
}

static void free_lines(Lines *l)
{
	size_t i;
	for (i = 0; i < l->count; i++) free(l->line[i]);
	free(l->line);
}

/* Trims blanks in place and returns the start of the text. */
static char *trim(char *s)
{
	char *e;
	while (*s == ' ' || *s == '\t') s++;
	e = s + strlen(s);
	while (e > s && (e[-1] == ' ' || e[-1] == '\t')) *--e = '\0';
	return s;
}

static int is_blank(const char *s)
{
	while (*s == ' ' || *s == '\t') s++;
	return *s == '\0';
}

/* True when the line is the header of the named section. */
static int is_section(const char *line, const char *name)
{
	char buf[1024], *s, *close;
	strncpy(buf, line, sizeof buf - 1);
	buf[sizeof buf - 1] = '\0';
	s = trim(buf);
	if (*s != '[' || !(close = strchr(s, ']'))) return 0;
	*close = '\0';
	return name == NULL || strcasecmp(trim(s + 1), name) == 0;
}

/* When the line is "key = value" for the named key, gives the trimmed value (to be freed). */
static char *key_value(const char *line, const char *key)
{
	char *buf = strdup(line), *eq = strchr(buf, '='), *value = NULL;
	if (eq && !is_section(line, NULL)) {
		*eq = '\0';
		if (strcasecmp(trim(buf), key) == 0) value = strdup(trim(eq + 1));
	}
	free(buf);
	return value;
}

/* Finds the section's header line and the line after its last line; -1 when absent. */
static long find_section(const Lines *l, const char *app, size_t *end)
{
	size_t i;
	for (i = 0; i < l->count; i++) {
		if (!is_section(l->line[i], app)) continue;
		for (*end = i + 1; *end < l->count && !is_section(l->line[*end], NULL); (*end)++) {}
		return (long)i;
	}
	return -1;
}

unsigned int GetPrivateProfileString(const char *app, const char *key, const char *def,
                                     char *ret, unsigned int size, const char *file)
{
	const char *found = def ? def : "";
	char *path, *text = NULL, *value = NULL;
	size_t n, i, end;
	long start;
	int fd;
	Lines l = { NULL, 0 };

	if (ret == NULL || size == 0) return 0;
	if (app && key && file) {
		path = unix_path(file);
		fd = open(path, O_RDONLY);
		free(path);
		if (fd >= 0) {
			flock(fd, LOCK_SH);
			text = read_all(fd);
			close(fd);
			l = split_lines(text);
			if ((start = find_section(&l, app, &end)) >= 0)
				for (i = (size_t)start + 1; i < end && !value; i++)
					value = key_value(l.line[i], key);
			if (value) found = value;
		}
	}
	n = strlen(found);
	if (n > size - 1) {
		n = size - 1;
		/* Cut on a character boundary, so the text stays valid UTF-8. */
		while (n > 0 && ((unsigned char)found[n] & 0xC0) == 0x80) n--;
	}
	memcpy(ret, found, n);
	ret[n] = '\0';
	free(value);
	free_lines(&l);
	free(text);
	return (unsigned int)n;
}

unsigned int WritePrivateProfileString(const char *app, const char *key, const char *value,
                                       const char *file)
{
	char *path, *text, *entry = NULL, *v;
	size_t i, end = 0, at, from, to, len;
	long start;
	int fd, ok = 1;
	Lines l;

	if (app == NULL || file == NULL) return 1;
	path = unix_path(file);
	fd = open(path, O_RDWR | O_CREAT, 0644);
	free(path);
	if (fd < 0) return 0;
	flock(fd, LOCK_EX);
	text = read_all(fd);
	l = split_lines(text);
	start = find_section(&l, app, &end);
	from = to = 0;	/* lines [from, to) are removed, then entry is put at 'at' */
	at = l.count;
	if (key == NULL) {
		if (start >= 0) { from = (size_t)start; to = end; }
	} else {
		if (value) {
			entry = malloc(strlen(key) + strlen(value) + 2);
			strcpy(entry, key);
			strcat(entry, "=");
			strcat(entry, value);
		}
		if (start >= 0) {
			for (i = (size_t)start + 1; i < end; i++) {
				if ((v = key_value(l.line[i], key)) != NULL) { free(v); break; }
			}
			if (i < end) { from = i; to = i + 1; at = i; }
			else {
				/* A new key goes after the last non-blank line of its section. */
				for (at = end; at > (size_t)start + 1 && is_blank(l.line[at - 1]); at--) {}
			}
		} else if (entry) {
			char *header = malloc(strlen(app) + 3);
			strcpy(header, "[");
			strcat(header, app);
			strcat(header, "]");
			l.line = realloc(l.line, (l.count + 1) * sizeof(char *));
			l.line[l.count++] = header;
			at = l.count;
		}
	}
	if (ftruncate(fd, 0) == 0 && lseek(fd, 0, SEEK_SET) == 0) {
		for (i = 0; i <= l.count && ok; i++) {
			if (i == at && entry) {
				len = strlen(entry);
				ok = write(fd, entry, len) == (ssize_t)len && write(fd, "\r\n", 2) == 2;
			}
			if (i == l.count || (i >= from && i < to)) continue;
			len = strlen(l.line[i]);
			ok = ok && write(fd, l.line[i], len) == (ssize_t)len && write(fd, "\r\n", 2) == 2;
		}
	} else {
		ok = 0;
	}
	close(fd);
	free(entry);
	free_lines(&l);
	free(text);
	return ok ? 1 : 0;
}
