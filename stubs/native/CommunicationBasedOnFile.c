/*
 * Stand-in for the maker's CommunicationBasedOnFile library, the channel the EQC transfer
 * handle uses to exchange requests with the external quality control client, for builds where
 * it cannot be had. No peer is there: creating a channel gives a handle and its request callback
 * is never called; a request gets no answer (commResult 0, no response, false); responses and
 * buffer releases are accepted (true).
 */
#include <stdlib.h>

typedef struct { int nLength; void *pData; } BinaryData;
typedef struct { int commResult; void *pResponse; } ResponseResult;

void *CreateICommunicationChannel(const char *channelId, const char *myId, void *requestCallback) { return calloc(1, 16); }
void DeleteICommunicationChannel(void *channel) { }

int Request(void *channel, BinaryData *req, ResponseResult *rsp, int timeOutMillisecond)
{
    if (rsp) {
        rsp->commResult = 0;
        rsp->pResponse = NULL;
    }
    return 0;
}

int Response(void *channel, const char *reqId, BinaryData *rsp) { return 1; }
int ReleaseRspBuffer(void *channel, ResponseResult *rsp) { return 1; }
