/*
 * Stand-in for the maker's native Logger.dll, which can't be had: a small working logger in C,
 * built with gcc into a file named Logger.dll beside the binaries that load it (Linux only).
 * Each handle writes "time,level,message" lines to <folder>/<prefix>_<yyyymmdd>.log, one file a
 * day. "Level" drops messages finer than it (lower numbers are more severe); "Files" is how many
 * log files of the prefix are kept when a new one starts.
 */
#include <dirent.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/time.h>
#include <time.h>

#define MAX_LOGGERS 64

typedef struct {
    char folder[1024];
    char prefix[256];
    int level;
    int files;
    int day;
    FILE *file;
} logger_t;

static logger_t *loggers[MAX_LOGGERS];

static const char *level_names[] = { "Severe", "Warning", "Info", "Config", "Fine", "Finer", "Finest" };

static logger_t *get_logger(unsigned int handle)
{
    return (handle == 0 || handle > MAX_LOGGERS) ? NULL : loggers[handle - 1];
}

static int compare_names(const void *a, const void *b)
{
    return strcmp(*(char *const *)a, *(char *const *)b);
}

/* Removes the oldest "<prefix>_yyyymmdd.log" files until at most lg->files remain. */
static void prune_files(logger_t *lg)
{
    DIR *dir = opendir(lg->folder);
    if (dir == NULL) return;

    char *names[4096];
    int count = 0;
    size_t prefix_len = strlen(lg->prefix);
    struct dirent *entry;
    while ((entry = readdir(dir)) != NULL && count < 4096) {
        size_t len = strlen(entry->d_name);
        if (len == prefix_len + 13 && strncmp(entry->d_name, lg->prefix, prefix_len) == 0
            && entry->d_name[prefix_len] == '_' && strcmp(entry->d_name + len - 4, ".log") == 0) {
            names[count++] = strdup(entry->d_name);
        }
    }
    closedir(dir);

    qsort(names, count, sizeof(char *), compare_names);
    for (int i = 0; i < count; i++) {
        if (lg->files > 0 && i < count - lg->files) {
            char path[1400];
            snprintf(path, sizeof(path), "%s/%s", lg->folder, names[i]);
            remove(path);
        }
        free(names[i]);
    }
}

/* Opens the file of the given day, starting a new one (and pruning old ones) when needed. */
static int open_day(logger_t *lg, const struct tm *now)
{
    int day = (now->tm_year + 1900) * 10000 + (now->tm_mon + 1) * 100 + now->tm_mday;
    if (lg->file != NULL && lg->day == day) return 0;
    if (lg->file != NULL) fclose(lg->file);

    char path[1400];
    snprintf(path, sizeof(path), "%s/%s_%08d.log", lg->folder, lg->prefix, day);
    lg->file = fopen(path, "a");
    lg->day = day;
    prune_files(lg);
    return lg->file != NULL ? 0 : -1;
}

unsigned int Create(const char *path, const char *prefix)
{
    for (unsigned int i = 0; i < MAX_LOGGERS; i++) {
        if (loggers[i] == NULL) {
            logger_t *lg = calloc(1, sizeof(logger_t));
            snprintf(lg->folder, sizeof(lg->folder), "%s", path != NULL && *path ? path : ".");
            size_t len = strlen(lg->folder);
            /* The caller may end the folder with a Windows separator. */
            while (len > 1 && (lg->folder[len - 1] == '\\' || lg->folder[len - 1] == '/')) {
                lg->folder[--len] = '\0';
            }
            snprintf(lg->prefix, sizeof(lg->prefix), "%s", prefix != NULL ? prefix : "");
            lg->level = 2;
            lg->files = 10;
            loggers[i] = lg;
            return i + 1;
        }
    }
    return 0;
}

int Configure(unsigned int handle, const char *key, const char *value)
{
    logger_t *lg = get_logger(handle);
    if (lg == NULL || key == NULL || value == NULL) return -1;
    if (strcmp(key, "Level") == 0) {
        lg->level = atoi(value);
    } else if (strcmp(key, "Files") == 0) {
        lg->files = atoi(value);
    } else {
        return -1;
    }
    return 0;
}

int Write(unsigned int handle, int level, const char *message)
{
    logger_t *lg = get_logger(handle);
    if (lg == NULL) return -1;
    if (level > lg->level) return 1;

    struct timeval tv;
    gettimeofday(&tv, NULL);
    struct tm now;
    localtime_r(&tv.tv_sec, &now);
    if (open_day(lg, &now) != 0) return -1;

    char stamp[32];
    strftime(stamp, sizeof(stamp), "%Y/%m/%d %H:%M:%S", &now);
    const char *name = (level >= 0 && level <= 6) ? level_names[level] : "Unknown";
    fprintf(lg->file, "%s.%03d,%s,%s\n", stamp, (int)(tv.tv_usec / 1000), name, message != NULL ? message : "");
    fflush(lg->file);
    return 0;
}

void Dispose(unsigned int handle)
{
    logger_t *lg = get_logger(handle);
    if (lg == NULL) return;
    if (lg->file != NULL) fclose(lg->file);
    free(lg);
    loggers[handle - 1] = NULL;
}
