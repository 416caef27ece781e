/* Stand-in for the MOV/MP4 encoder functions of the vendor's VidPlay.dll (VIDSDK.VID_EncoderMov_*), which is not in the
 * repo and is Windows-only; 022 declares them and Soft.VideoBase's MovFileWriter calls them to write a transcode. The
 * encoding is done by Debian's ffmpeg: a child process reads the YUV 4:2:0 frames from a pipe and writes the file, its
 * container following the file name (VID_FFOutFileType.LOCAL_FILE), scaled to the opened size, at the opened frame rate,
 * bit rate or quantizer and key-frame interval. Audio is not written (Soft.VideoBase's file decoder delivers none).
 * A Windows path (backslashes) is handed to ffmpeg with this system's separators, as Mono's IOMAP does for the program's
 * own file calls. Only the five functions MovFileWriter calls are here; Soft.SDK.dll.config maps each one to this library. */
#define _GNU_SOURCE
#include <errno.h>
#include <fcntl.h>
#include <spawn.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/wait.h>
#include <unistd.h>

extern char **environ;

typedef struct { void *audioParam, *videoParam, *watermark; } VID_ENC_MOV_PARAM;

typedef struct {
    int videoEncodeType, qualityType, width, height, qmin, qmax, max_qdiff, bitRate, frameRateDen, frameRateNum, gopSize, format;
} VID_AV_VideoEncodeParam;

typedef struct {
    int mediaType; /* 1: video */
    unsigned char *data[8];
    int linesize[8];
    int64_t pts, duration;
    int width, height, samplesCount;
} VID_ENC_DATA_PARAM;

typedef struct {
    char *file;
    VID_AV_VideoEncodeParam video;
    pid_t pid;
    int fd; /* ffmpeg's standard input */
} Encoder;

/* Starts ffmpeg with argv; with input >= 0 that fd becomes its standard input. Every other fd stays closed in the child. */
static pid_t spawn(char **argv, int input)
{
    posix_spawn_file_actions_t actions;
    pid_t pid;
    posix_spawn_file_actions_init(&actions);
    if (input >= 0)
        posix_spawn_file_actions_adddup2(&actions, input, 0);
    posix_spawn_file_actions_addclosefrom_np(&actions, 3);
    if (posix_spawnp(&pid, argv[0], &actions, NULL, argv, environ) != 0)
        pid = -1;
    posix_spawn_file_actions_destroy(&actions);
    return pid;
}

static int finish(pid_t pid)
{
    int status;
    while (waitpid(pid, &status, 0) < 0)
        if (errno != EINTR)
            return -1;
    return WIFEXITED(status) && WEXITSTATUS(status) == 0 ? 0 : -1;
}

int VID_EncoderMov_Make(Encoder **handle)
{
    *handle = calloc(1, sizeof(Encoder));
    return *handle ? 0 : -1;
}

int VID_EncoderMov_CloseFile(Encoder *e)
{
    int result = 0;
    if (e->pid > 0)
    {
        close(e->fd);
        result = finish(e->pid);
        e->pid = 0;
    }
    return result;
}

int VID_EncoderMov_Release(Encoder *e)
{
    if (!e)
        return -1;
    VID_EncoderMov_CloseFile(e);
    free(e->file);
    free(e);
    return 0;
}

/* Keeps the video parameters; 0 when ffmpeg can write a file of that name and size (it writes one test frame, then the
 * test file is removed). */
int VID_EncoderMov_OpenFile(Encoder *e, const char *fileName, int fileType, VID_ENC_MOV_PARAM param)
{
    char size[64];
    VID_AV_VideoEncodeParam *video = param.videoParam;
    (void)fileType; /* LOCAL_FILE: the container follows the name */
    if (!video || video->width <= 0 || video->height <= 0 || video->frameRateNum <= 0)
        return -1;
    e->video = *video;
    if (e->video.frameRateDen <= 0)
        e->video.frameRateDen = 1;
    free(e->file);
    e->file = strdup(fileName);
    for (char *c = e->file; *c; c++)
        if (*c == '\\')
            *c = '/';
    snprintf(size, sizeof size, "color=size=%dx%d", video->width, video->height);
    char *argv[] = { "ffmpeg", "-v", "quiet", "-nostdin", "-f", "lavfi", "-i", size, "-frames:v", "1", "-pix_fmt", "yuv420p",
        "-y", e->file, NULL };
    pid_t pid = spawn(argv, -1);
    if (pid < 0 || finish(pid) != 0)
        return -1;
    unlink(e->file);
    return 0;
}

static int put(int fd, const unsigned char *p, int n)
{
    while (n > 0)
    {
        ssize_t w = write(fd, p, n);
        if (w <= 0)
            return -1;
        p += w;
        n -= w;
    }
    return 0;
}

/* Writes one video frame (Y, U, V planes); ffmpeg is started on the first one, whose size is the input size. */
int VID_EncoderMov_WriteFrame(Encoder *e, VID_ENC_DATA_PARAM *frame)
{
    if (frame->mediaType != 1 || !e->file)
        return -1;
    if (e->pid == 0)
    {
        char in[32], out[32], rate[32], gop[16], quality[16];
        int pipefd[2];
        snprintf(in, sizeof in, "%dx%d", frame->width, frame->height);
        snprintf(out, sizeof out, "%dx%d", e->video.width, e->video.height);
        snprintf(rate, sizeof rate, "%d/%d", e->video.frameRateNum, e->video.frameRateDen);
        snprintf(gop, sizeof gop, "%d", e->video.gopSize > 0 ? e->video.gopSize : 25);
        snprintf(quality, sizeof quality, "%d", e->video.bitRate);
        char *argv[32] = { "ffmpeg", "-v", "error", "-f", "rawvideo", "-pix_fmt", "yuv420p", "-video_size", in, "-framerate", rate,
            "-i", "pipe:0", "-s", out, "-pix_fmt", "yuv420p", "-g", gop };
        int n = 19;
        if (e->video.bitRate > 0)
        {
            argv[n++] = e->video.qualityType == 0 ? "-b:v" : "-q:v";
            argv[n++] = quality;
        }
        argv[n++] = "-y";
        argv[n++] = e->file;
        argv[n] = NULL;
        if (pipe2(pipefd, O_CLOEXEC) != 0)
            return -1;
        e->pid = spawn(argv, pipefd[0]);
        close(pipefd[0]);
        if (e->pid < 0)
        {
            e->pid = 0;
            close(pipefd[1]);
            return -1;
        }
        e->fd = pipefd[1];
    }
    for (int plane = 0; plane < 3; plane++)
    {
        int w = plane ? frame->width / 2 : frame->width, h = plane ? frame->height / 2 : frame->height;
        for (int y = 0; y < h; y++)
            if (put(e->fd, frame->data[plane] + (size_t)y * frame->linesize[plane], w) != 0)
                return -1;
    }
    return 0;
}
