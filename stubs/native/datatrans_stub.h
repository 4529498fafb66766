/*
 * Shared body of the stand-ins for the maker's data transfer libraries (NewDataTransInterface,
 * FormerDataTransInterface). The real libraries carry results between an analyzer (the "IVD"
 * side, IVDServer and Ivd calls) and the server (the "data center" side, DataCenter calls) over
 * the network. This stand-in is an in-process loopback instead:
 *  - data center calls succeed: open gives a handle, replies and confirmations are accepted,
 *    callbacks are kept; the net state query and requests that need an analyzer's own answer
 *    (QC settings, CRP correction) report failure, since no analyzer is there;
 *  - get-notify calls block until their handle is woken or closed and then report no event;
 *  - an Ivd...Transfer... call with a result hands the caller's struct pointer, during the call,
 *    to the result callback the last opened data center registered for that kind, and returns 1
 *    (0 when no data center is open or none registered). So a test that opens the project's own
 *    IvdHandle and calls TransferCountResult(...) gives the server a sample result;
 *  - Ivd queries (worklist, parameters) return 0: nothing there.
 * Struct layouts are not needed: every struct passes through by pointer.
 */
#ifndef DATATRANS_STUB_H
#define DATATRANS_STUB_H

#include "stub_event.h"

typedef void (*result_cb)(void *center, void *result);

enum { CB_CTR, CB_QCR, CB_CRP, CB_CRPQCR, CB_COMMONCTR, CB_COMMONQCR, CB_A1CCTR, CB_COUNT };

typedef struct center {
    stub_handle ev;
    result_cb cb[CB_COUNT];
} center;

static pthread_mutex_t g_lock = PTHREAD_MUTEX_INITIALIZER;
static center *g_center;

static void *center_open(void)
{
    center *c = calloc(1, sizeof(center));
    pthread_mutex_init(&c->ev.lock, NULL);
    pthread_cond_init(&c->ev.cond, NULL);
    pthread_mutex_lock(&g_lock);
    g_center = c;
    pthread_mutex_unlock(&g_lock);
    return c;
}

static void center_register(void *c, int kind, result_cb cb)
{
    if (!c)
        return;
    pthread_mutex_lock(&g_lock);
    ((center *)c)->cb[kind] = cb;
    pthread_mutex_unlock(&g_lock);
}

static int deliver(int kind, void *result)
{
    center *c;
    result_cb cb = NULL;
    pthread_mutex_lock(&g_lock);
    c = g_center;
    if (c)
        cb = c->cb[kind];
    pthread_mutex_unlock(&g_lock);
    if (!cb || !result)
        return 0;
    cb(c, result);
    return 1;
}

/* ---- data center side ---- */

void *DataCenterOpen(const char *ip, int type, void *confirm) { return center_open(); }
void *DataCenterCustomizedOpen(const char *ip, int type, int port, void *confirm) { return center_open(); }

void DataCenterClose(void *c)
{
    pthread_mutex_lock(&g_lock);
    if (g_center == c)
        g_center = NULL;
    pthread_mutex_unlock(&g_lock);
    stub_handle_close(c);
}

void DataCenterWakeIVDEvt(void *c) { stub_handle_wake(c); }
void *DataCenterGetIVDNotify(void *c) { return stub_handle_wait(c); }
void DataCenterReleaseIVDEvtNotify(void *evt) { }

void DataCenterRegisterCtrArrivedNotify(void *c, result_cb cb) { center_register(c, CB_CTR, cb); }
void DataCenterRegisterQCRArrivedNotify(void *c, result_cb cb) { center_register(c, CB_QCR, cb); }
void DataCenterRegisterCRPArrivedNotify(void *c, result_cb cb) { center_register(c, CB_CRP, cb); }
void DataCenterRegisterCRPQCRArrivedNotify(void *c, result_cb cb) { center_register(c, CB_CRPQCR, cb); }
void DataCenterRegisterCommonCtrArrivedNotify(void *c, result_cb cb) { center_register(c, CB_COMMONCTR, cb); }
void DataCenterRegisterCommonQcrArrivedNotify(void *c, result_cb cb) { center_register(c, CB_COMMONQCR, cb); }

int DataCenterReplyQueryWorklist(void *c, void *ack) { return 1; }
int DataCenterReplyQueryWorkListRequest(void *c, void *ack) { return 1; }
int DataCenterAsyncReplyQueryWorklist(void *c, void *evt) { return 1; }
int DataCenterReplyQueryParamResult(void *c, void *ack) { return 1; }
int DataCenterReplyCommonWorklist(void *c, void *ack) { return 1; }
int DataCenterConfirmCtrResult(void *c, void *evt) { return 1; }
int DataCenterConfirmQcrResult(void *c, void *evt) { return 1; }
int DataCenterSynchronizeTime(void *c) { return 1; }
int DataCenterNotifyQCControlStatus(void *c, void *status) { return 1; }
int DataCenterUpdateQCSingleSet(void *c, void *cmd, void *ack) { return 0; }
int DataCenterUpdateCommonQCSet(void *c, void *cmd, void *ack) { return 0; }
int DataCenterCorrectCrpResult(void *c, void *cmd, void *ack) { return 0; }
int DataCenterGetNetstate(void *c, void *state) { return 0; }
int DataCenterInitializeDefaulttrace(const char *path) { return 1; }
int DataCenterUninitializeDefaulttrace(void) { return 1; }

/* ---- analyzer (IVD) side ---- */

void *IVDServerGetDataCenterNotify(void *h) { return stub_handle_wait(h); }
void IVDServerReleaseDataCenterEvtNotify(void *evt) { }
void IVDServerWakeDataCenterEvt(void *h) { stub_handle_wake(h); }
void IVDServerClose(void *h) { stub_handle_close(h); }

int IvdTransferCountResult(void *h, void *ctr) { return deliver(CB_CTR, ctr); }
int IvdTransferQCResult(void *h, void *qcr) { return deliver(CB_QCR, qcr); }
int IvdTransferCrpResult(void *h, void *crp) { return deliver(CB_CRP, crp); }
int IvdTransferCrpQcResult(void *h, void *qcr) { return deliver(CB_CRPQCR, qcr); }
int IvdTransferCommonCountResult(void *h, void *ctr) { return deliver(CB_COMMONCTR, ctr); }
int IvdTransferCommonQcResult(void *h, void *qcr) { return deliver(CB_COMMONQCR, qcr); }

int IvdQueryWorklist(void *h, void *cmd, void *ack) { return 0; }
int IvdAsyncQueryWorklist(void *h, void *cmd, void *ack) { return 0; }
int IvdQueryCommonWorklist(void *h, void *cmd, void *ack) { return 0; }
int IvdQueryParamResult(void *h, void *cmd, void *ack) { return 0; }

int IvdNotifySampleStartCounting(void *h, void *evt) { return 1; }
int IvdNotifyCommonStartCounting(void *h, void *evt) { return 1; }
int IvdTransferSmearResult(void *h, void *smear) { return 1; }
int IvdTransferCurrentUnitinfos(void *h, void *evt) { return 1; }
int IvdReplyUpdateQCSingleSetRequest(void *h, void *ack) { return 1; }
int IvdReplyUpdateCommonQCSet(void *h, void *ack) { return 1; }
int IvdReplyCorrectCrpResultRequest(void *h, void *ack) { return 1; }
int IvdInitializeDefaulttrace(const char *path) { return 1; }
int IvdUninitializeDefaulttrace(void) { return 1; }

#endif
