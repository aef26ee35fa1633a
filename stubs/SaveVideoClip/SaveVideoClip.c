/*
 * Stand-in for the vendor's native SaveVideoClip.dll (Windows), built as libSaveVideoClip.so so that
 * Mono finds it for DllImport("SaveVideoClip.dll"). It cuts the part between an in and an out point
 * out of a recorded file and writes it as the clip file. No video is encoded: the recorded files are
 * those of the downloader stand-in (stubs/AxDownloaderLib), a "VIDEO ..." line and one
 * "yyyy-MM-dd HH:mm:ss" line a time, and the clip gets a "CLIP <in> <out> <type>" line (type avi or
 * video, "masked" for SaveVideoClipWithPrivacyMask), the source's "VIDEO" line and its times from
 * the in to the out point, then "EOF". Strings come as UTF-16 (LPWStr) with Windows separators.
 * Progress goes to the registered callback (disk status 0, percent, target name). Results: 0 done,
 * 1 the source can't be read, 2 the target can't be written, 3 cancelled.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef void (*save_clip_callback)(int disk_status, int progress, const uint16_t *file_name);

static save_clip_callback callback;
static volatile int cancelled;

/* UTF-16 to a plain string (the paths and times are ASCII); backslashes become slashes. */
static void narrow(const uint16_t *in, char *out, size_t size)
{
    size_t i = 0;
    for (; in != NULL && in[i] != 0 && i + 1 < size; i++)
        out[i] = in[i] == '\\' ? '/' : (in[i] < 128 ? (char)in[i] : '?');
    out[i] = '\0';
}

static int is_time(const char *line)
{
    return strlen(line) == 19 && line[4] == '-' && line[7] == '-' && line[10] == ' ' && line[13] == ':' && line[16] == ':';
}

static int save(const uint16_t *source_path, const uint16_t *source_name, const uint16_t *target_name,
                const uint16_t *in_point, const uint16_t *out_point, int file_type, int masked)
{
    char folder[1024], name[512], source[1600], target[1024], from[64], to[64], line[256];
    narrow(source_path, folder, sizeof folder);
    narrow(source_name, name, sizeof name);
    narrow(target_name, target, sizeof target);
    narrow(in_point, from, sizeof from);
    narrow(out_point, to, sizeof to);
    snprintf(source, sizeof source, "%s/%s", folder, name[0] == '/' ? name + 1 : name);

    FILE *in = fopen(source, "r");
    if (in == NULL) return 1;
    FILE *out = fopen(target, "w");
    if (out == NULL) { fclose(in); return 2; }

    cancelled = 0;
    fprintf(out, "CLIP %s %s %s%s\n", from, to, file_type == 1 ? "avi" : "video", masked ? " masked" : "");
    long total = 0, done = 0;
    while (fgets(line, sizeof line, in) != NULL) total++;
    rewind(in);
    int result = 0;
    while (fgets(line, sizeof line, in) != NULL) {
        if (cancelled) { result = 3; break; }
        line[strcspn(line, "\r\n")] = '\0';
        if (strncmp(line, "VIDEO ", 6) == 0 || (is_time(line) && strcmp(line, from) >= 0 && strcmp(line, to) <= 0))
            fprintf(out, "%s\n", line);
        done++;
        if (callback != NULL) callback(0, (int)(100 * done / total), target_name);
    }
    if (result == 0) fprintf(out, "EOF\n");
    fclose(in);
    fclose(out);
    if (result != 0) remove(target);
    return result;
}

int SaveVideoClip(const uint16_t *source_path, const uint16_t *source_name, const uint16_t *target_name,
                  const uint16_t *in_point, const uint16_t *out_point, int file_type)
{
    return save(source_path, source_name, target_name, in_point, out_point, file_type, 0);
}

int SaveVideoClipWithPrivacyMask(const uint16_t *source_path, const uint16_t *source_name, const uint16_t *target_name,
                                 const uint16_t *in_point, const uint16_t *out_point, int file_type)
{
    return save(source_path, source_name, target_name, in_point, out_point, file_type, 1);
}

int SaveVideoClipRegisterCallback(save_clip_callback cb)
{
    callback = cb;
    return 0;
}

void CancelSavingVideoClip(void)
{
    cancelled = 1;
}
