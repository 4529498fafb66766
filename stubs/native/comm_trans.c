/*
 * Stand-in for the maker's comm_trans library, the host client's link to the analyzer (the host),
 * for builds where it cannot be had. No analyzer is there; the link behaves as one that answers:
 * opening succeeds, connects to no address (it only goes to the trace) and queues the host's
 * net-state event as connected; ClientGetHostNotify blocks
 * until an event is queued or the link is woken or closed (then it gives NULL); the host
 * information reports a plain host that cannot look samples up itself, with the analyze modes
 * WBC (default) and RETIC; a next sample or next sample number handed to the host is
 * acknowledged and written to the trace file named by CommInitializeDefaulttrace; for a sample
 * number the host then reports its command as finished.
 * Layouts follow the host client's structs in HostNativeMethods.cs.
 */
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

enum { EVT_NET_STATE = 1, EVT_CMD_FINISHED = 5 };
enum { NET_CONNECT = 0 };
enum { CTRL_NEXT_SAMPLE_NO = 2 };
enum { ERR_OK = 0, ERR_COMM = 1 };

typedef struct evt_request {    /* ProxyEvtRequest; its payload follows it in the same block */
    struct evt_request *next;
    int32_t evtType;
    int32_t length;
    void *data;
} evt_request;

typedef struct {
    int32_t st;
    char libversion[32];
    int32_t ivdType;
} comm_lib_info;

typedef struct {
    int32_t netState;
    int32_t versionState;
    char serialno[64];
    char version[32];
    comm_lib_info libinfo;
} evt_net_state;

typedef struct {
    int32_t ctrlname;
    int32_t errCode;
    char errMsg[512];
} evt_cmd_result;

typedef struct {
    int32_t ctrlname;
    int32_t errorCode;
    int32_t time;
    char errMsg[512];
} ack_common;

typedef struct {
    int32_t errcode;
    char serialno[64];
    char name[64];
    char appver[64];
    int32_t canAutoQuery;
    char optsAnalyzeModel[512];
} host_info;

typedef struct {
    int32_t ctrlname;
    char sampleId[128];
} cmd_next_sample_no;

typedef struct {
    int32_t ctrlname;
    char sampleId[128];
    char analyzeModel[128];
} cmd_next_sample;

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static pthread_cond_t cond = PTHREAD_COND_INITIALIZER;
static evt_request *head, *tail;
static int woken, opened;
static char trace_path[4096];

static void copy_text(char *dst, size_t size, const char *src)
{
    snprintf(dst, size, "%.*s", (int)(size - 1), src ? src : "");
}

/* Appends one line to the trace file, when one is named. */
static void trace(const char *fmt, const char *a, const char *b)
{
    char path[sizeof trace_path], stamp[32];
    time_t now = time(NULL);
    FILE *f;
    pthread_mutex_lock(&lock);
    memcpy(path, trace_path, sizeof path);
    pthread_mutex_unlock(&lock);
    if (!path[0] || !(f = fopen(path, "a")))
        return;
    strftime(stamp, sizeof stamp, "%Y-%m-%d %H:%M:%S", localtime(&now));
    fprintf(f, "%s ", stamp);
    fprintf(f, fmt, a ? a : "", b ? b : "");
    fputc('\n', f);
    fclose(f);
}

/* Queues an event for ClientGetHostNotify; the payload is copied after the header. */
static void post_event(int type, const void *data, int length)
{
    evt_request *req = calloc(1, sizeof *req + length);
    req->evtType = type;
    req->length = length;
    req->data = req + 1;
    memcpy(req->data, data, length);
    pthread_mutex_lock(&lock);
    if (tail)
        tail->next = req;
    else
        head = req;
    tail = req;
    pthread_cond_broadcast(&cond);
    pthread_mutex_unlock(&lock);
}

static int is_open(void)
{
    int ret;
    pthread_mutex_lock(&lock);
    ret = opened;
    pthread_mutex_unlock(&lock);
    return ret;
}

/* The caller names the file the Windows way; its backslashes become slashes here. */
int CommInitializeDefaulttrace(const char *path)
{
    char *c;
    pthread_mutex_lock(&lock);
    copy_text(trace_path, sizeof trace_path, path);
    for (c = trace_path; *c; c++)
        if (*c == '\\')
            *c = '/';
    pthread_mutex_unlock(&lock);
    trace("CommInitializeDefaulttrace%s%s", "", "");
    return 1;
}

int CommUninitializeDefaulttrace(void)
{
    pthread_mutex_lock(&lock);
    trace_path[0] = 0;
    pthread_mutex_unlock(&lock);
    return 1;
}

int WorkClientOpen(const char *ip)
{
    evt_net_state st;
    pthread_mutex_lock(&lock);
    opened = 1;
    pthread_mutex_unlock(&lock);
    trace("WorkClientOpen address=%s%s", ip, "");

    memset(&st, 0, sizeof st);
    st.netState = NET_CONNECT;
    st.versionState = 0;
    st.libinfo.st = 0;
    copy_text(st.libinfo.libversion, sizeof st.libinfo.libversion, "1.0");
    st.libinfo.ivdType = -1;
    post_event(EVT_NET_STATE, &st, sizeof st);
    return 1;
}

/* Wakes the waiting ClientGetHostNotify and drops what the host had not yet delivered. */
void WorkClientClose(void)
{
    evt_request *req;
    pthread_mutex_lock(&lock);
    opened = 0;
    woken = 1;
    while ((req = head)) {
        head = req->next;
        free(req);
    }
    tail = NULL;
    pthread_cond_broadcast(&cond);
    pthread_mutex_unlock(&lock);
    trace("WorkClientClose%s%s", "", "");
}

int ClientModifyAddress(const char *ip)
{
    trace("ClientModifyAddress address=%s%s", ip, "");
    return 1;
}

void ClientWakeHostEvt(void)
{
    pthread_mutex_lock(&lock);
    woken = 1;
    pthread_cond_broadcast(&cond);
    pthread_mutex_unlock(&lock);
}

void *ClientGetHostNotify(void)
{
    evt_request *req = NULL;
    pthread_mutex_lock(&lock);
    while (!woken && !head)
        pthread_cond_wait(&cond, &lock);
    if (woken) {
        woken = 0;
    } else {
        req = head;
        head = req->next;
        if (!head)
            tail = NULL;
        req->next = NULL;
    }
    pthread_mutex_unlock(&lock);
    return req;
}

void ClientReleaseHostEvtNotify(void *evt)
{
    free(evt);
}

int ClientGetHostInfo(const int32_t *cmd, host_info *info)
{
    memset(info, 0, sizeof *info);
    info->errcode = is_open() ? ERR_OK : ERR_COMM;
    copy_text(info->name, sizeof info->name, "Host");
    copy_text(info->appver, sizeof info->appver, "1.0");
    info->canAutoQuery = 0;
    copy_text(info->optsAnalyzeModel, sizeof info->optsAnalyzeModel, "WBC:D;RETIC");
    return 1;
}

static void acknowledge(int32_t ctrlname, ack_common *ack)
{
    memset(ack, 0, sizeof *ack);
    ack->ctrlname = ctrlname;
    ack->errorCode = is_open() ? ERR_OK : ERR_COMM;
    ack->time = 0;
}

int ClientChangeSample(const cmd_next_sample *cmd, ack_common *ack)
{
    char id[129], model[129];
    copy_text(id, sizeof id, cmd->sampleId);
    copy_text(model, sizeof model, cmd->analyzeModel);
    acknowledge(cmd->ctrlname, ack);
    if (ack->errorCode == ERR_OK)
        trace("ClientChangeSample sampleId=%s analyzeModel=%s", id, model);
    return 1;
}

int ClientChangeSampleNo(const cmd_next_sample_no *cmd, ack_common *ack)
{
    char id[129];
    evt_cmd_result done;
    copy_text(id, sizeof id, cmd->sampleId);
    acknowledge(cmd->ctrlname, ack);
    if (ack->errorCode != ERR_OK)
        return 1;
    trace("ClientChangeSampleNo sampleId=%s%s", id, "");

    memset(&done, 0, sizeof done);
    done.ctrlname = CTRL_NEXT_SAMPLE_NO;
    done.errCode = ERR_OK;
    post_event(EVT_CMD_FINISHED, &done, sizeof done);
    return 1;
}
