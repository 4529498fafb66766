/*
 * Stand-in for the maker's DetectIPInterface library, which finds analyzers on the network and
 * answers their address requests, for builds where it cannot be had. No analyzer is found:
 * DetectIvdIPInfo leaves the caller's zeroed result buffer as it is (every slot empty); the
 * detect service starts and gives a handle, its request callback is never called, replies are
 * accepted (1); AllocatePorts leaves the caller's ports as they are; GetDefautChannelPort gives
 * back the port it is asked about; trace set-up succeeds (1).
 */
#include <stdlib.h>

void *IvdDetectIpServiceInit(int type, int port, const char *serial, void *requestCallback) { return calloc(1, 16); }
void IvdDetectIpServiceUninit(void *handle) { }
int IvdDetectIpServiceReplyIpInfo(void *handle, void *ivdInfo, const char *ip) { return 1; }
int AllocatePorts(void *ivdPorts) { return 0; }
int IvdInitializeDefaulttrace(const char *traceName) { return 1; }
void DetectIvdIPInfo(void *ivdInfo, int port, int time, int hopCount) { }
int DetectInitializeDefaulttrace(const char *path) { return 1; }
int GetDefautChannelPort(int detectChannelPort) { return detectChannelPort; }
