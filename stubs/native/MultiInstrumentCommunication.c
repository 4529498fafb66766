/*
 * Stand-in for the maker's MultiInstrumentCommunication library, which connects the server to
 * analyzers over their own protocols and hands their results over, for builds where it cannot
 * be had. No analyzer is connected: initialising and creating a communication give handles,
 * connecting and registering callbacks succeed, replies are accepted (1), the status and log
 * callbacks are never called, and get-notify blocks until the handle is woken or released and
 * then reports no event.
 *
 * Test-only calls stand for an analyzer sending a result: MultiCommStubDeliverCtr and
 * MultiCommStubDeliverQcr hand the given pointer (a marshalled MidCommLib_Common.CtrInfo or
 * QcrResult) to the result callback registered on the last created communication, during the
 * call, and return 1 (0 when no communication or callback is there).
 */
#include "stub_event.h"

typedef void (*data_cb)(void *data);

typedef struct comm {
    stub_handle ev;
    data_cb ctr;
    data_cb qcr;
} comm;

static pthread_mutex_t g_lock = PTHREAD_MUTEX_INITIALIZER;
static comm *g_comm;
static int g_lib;

void *MultiCommInitialize(void) { return &g_lib; }
void MultiCommUninitialize(void) { }
void MultiCommRegisterLogStringCallback(void *callback) { }

void *MultiCommCreateInstrumentCommunication(const char *analyzerName, const char *analyzerSerlNo, int protocolType)
{
    comm *c = calloc(1, sizeof(comm));
    pthread_mutex_init(&c->ev.lock, NULL);
    pthread_cond_init(&c->ev.cond, NULL);
    pthread_mutex_lock(&g_lock);
    g_comm = c;
    pthread_mutex_unlock(&g_lock);
    return c;
}

void *MultiCommReleaseInstrumentCommunication(void *h)
{
    pthread_mutex_lock(&g_lock);
    if (g_comm == h)
        g_comm = NULL;
    pthread_mutex_unlock(&g_lock);
    stub_handle_close(h);
    return NULL;
}

int MultiCommBeginConnectNetClient(void *h, const char *ip, int port) { return 1; }
int MultiCommRegisterCommunicationStatusEventCallback(void *h, void *callback) { return 1; }

static int set_cb(void *h, int qcr, data_cb cb)
{
    if (!h)
        return 0;
    pthread_mutex_lock(&g_lock);
    if (qcr)
        ((comm *)h)->qcr = cb;
    else
        ((comm *)h)->ctr = cb;
    pthread_mutex_unlock(&g_lock);
    return 1;
}

int MultiCommRegisterCtrRecvEventCallback(void *h, data_cb cb) { return set_cb(h, 0, cb); }
int MultiCommRegisterQcrRecvEventCallback(void *h, data_cb cb) { return set_cb(h, 1, cb); }

void *MultiCommGetIVDNotify(void *h) { return stub_handle_wait(h); }
void MultiCommReleaseIVDEvtNotify(void *evt) { }
void MultiCommWakeIVDEvt(void *h) { stub_handle_wake(h); }
int MultiCommReplyUpdateQCSingleSet(void *h, void *ack) { return 1; }
int MultiCommReplyCommonWorklist(void *h, void *ack) { return 1; }

static int deliver(int qcr, void *data)
{
    data_cb cb = NULL;
    pthread_mutex_lock(&g_lock);
    if (g_comm)
        cb = qcr ? g_comm->qcr : g_comm->ctr;
    pthread_mutex_unlock(&g_lock);
    if (!cb || !data)
        return 0;
    cb(data);
    return 1;
}

int MultiCommStubDeliverCtr(void *ctrInfo) { return deliver(0, ctrInfo); }
int MultiCommStubDeliverQcr(void *qcrResult) { return deliver(1, qcrResult); }
