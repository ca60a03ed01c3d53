/*
 * Stand-in for Windows' own start of a program: under Mono each program runs through this
 * launcher, built once for each program and named after it (out/Valtetra, out/PlainMemo). It runs
 * Mono inside itself, so the process is named after the program (Mono names another process after
 * its binary), as Valtetra's and PlainMemo's one-copy checks expect. Mono starts a program's child
 * (Process.Start of PlainMemo.exe) through the parent's own binary; the launcher then hands the
 * child to the launcher named after the child's program, so an editor started by Valtetra is a
 * PlainMemo, not a second Valtetra.
 */
#include <limits.h>
#include <stdio.h>
#include <string.h>
#include <strings.h>
#include <unistd.h>

int mono_main(int argc, char *argv[]);

int main(int argc, char *argv[])
{
	char self[PATH_MAX], target[PATH_MAX];
	ssize_t n = readlink("/proc/self/exe", self, sizeof self - 1);

	if (n > 0 && argc > 1) {
		const char *name = argv[1], *c;
		size_t len;
		self[n] = 0;
		for (c = argv[1]; *c; c++)
			if (*c == '/' || *c == '\\') name = c + 1;
		len = strlen(name);
		if (len > 4 && strcasecmp(name + len - 4, ".exe") == 0) len -= 4;
		snprintf(target, sizeof target, "%.*s/%.*s", (int)(strrchr(self, '/') - self), self, (int)len, name);
		if (strcmp(target, self) != 0 && access(target, X_OK) == 0) {
			argv[0] = target;
			execv(target, argv);
		}
	}
	return mono_main(argc, argv);
}
