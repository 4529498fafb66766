/*
 * Stand-in for the maker's remotechannelinterface library, the channel between the server and a
 * remote quality control center, for builds where it cannot be had. No remote center is there:
 * opening gives a handle and callbacks are kept but never called; commands and data sent out are
 * accepted (EXIT_SUCCESS, 0); queries to the remote center fail (EXIT_FAILURE, 1); the net state
 * is NET_DISCONNECT (1); trace set-up succeeds (1).
 */
#include <stdlib.h>

enum { EXIT_OK = 0, EXIT_FAIL = 1, NET_DISCONNECT = 1 };

int RemoteCenterInitializeDefaultTrace(const char *path) { return 1; }
void *IvdRemoteChannelOpen(void *netChanged) { return calloc(1, 16); }
void IvdRemoteChannelClose(void *center) { }
int GetRemoteChannelNetState(void *center) { return NET_DISCONNECT; }
void RemoteChannelRegisterETargetArrived(void *center, void *callback) { }
void RemoteChannelRegisterGroupStatArrived(void *center, void *callback) { }
int RemoteCenterTransferCommand(void *center, void *command) { return EXIT_OK; }
int IvdTransferRemoteData(void *center, void *data) { return EXIT_OK; }
int IvdQueryTarget(void *center, void *cmd, void *ack) { return EXIT_FAIL; }
int IvdQueryLabGroup(void *center, void *cmd, void *ack) { return EXIT_FAIL; }
int IvdQueryGroupSDI(void *center, void *cmd, void *ack) { return EXIT_FAIL; }
int IvdQueryGroupPI(void *center, void *cmd, void *ack) { return EXIT_FAIL; }
int IvdPollGroupSDI(void *center, void *cmd, void *ack) { return EXIT_FAIL; }
