/*
 * Shared body of the stand-ins for the maker's reexamination channel libraries
 * (NewReexamInterface, FormerReexamInterface), which link the server's sample center with an
 * automatic re-examination (track) system. No such system is there, so:
 *  - creating either interface gives a handle, destroying it is accepted, callbacks are not
 *    called;
 *  - notifications and replies are accepted (EXIT_SUCCESS, 0);
 *  - queries and requests that need the other side's answer fail (EXIT_FAILURE, 1), and the
 *    net state query fails (0, read as disconnected);
 *  - trace set-up succeeds (1).
 */
#ifndef REEXAM_STUB_H
#define REEXAM_STUB_H

#include <stdlib.h>

enum { EXIT_OK = 0, EXIT_FAIL = 1 };

static void *new_handle(void) { return calloc(1, 16); }

int SampleCenterInitializeDefaulttrace(const char *path) { return 1; }
int AutoExamSystemInitializeDefaulttrace(const char *path) { return 1; }

void *CreateSampleCenterInterface(const char *ip, void *netChanged, void *synRackCache,
    void *autoAuthorized, void *carrierUnmount, void *queryCarrierOrders,
    void *queryCarrierDispatchingInfo) { return new_handle(); }
void DestroySampleCenterInterface(void *center) { }
int SampleCenterNotifyResolveState(void *center, void *evt) { return EXIT_OK; }
int SampleCenterUpdateTubeDispatchingInfo(void *center, void *cmd, void *ack) { return EXIT_FAIL; }
int SampleCenterReplyCarrierOrders(void *center, void *ack) { return EXIT_OK; }
int SampleCenterReplyCarrierDispatchingInfo(void *center, void *ack) { return EXIT_OK; }
int SampleCenterGetNetstate(void *center, void *state) { return 0; }

void *CreateAutoExamSystemInterface(void *netChanged) { return new_handle(); }
void DestroyAutoExamSystemInterface(void *system) { }
void AutoExamSystemRegisterResolveStateNotify(void *system, void *callback) { }
void AutoExamSystemRegisterUpdateTubeDispatchingInfo(void *system, void *callback) { }
int AutoExamSystemNotifyAutoAuthorized(void *system, void *evt) { return EXIT_OK; }
int AutoExamSystemQueryCarrierOrders(void *system, void *cmd, void *ack) { return EXIT_FAIL; }
int AutoExamSystemReplyReexam(void *system, void *ack) { return EXIT_OK; }
int AutoExamSystemReplyUpdateTubeDispatchingInfo(void *system, void *ack) { return EXIT_OK; }
int AutoExamSystemNotifyCarrierUnmount(void *system, void *evt) { return EXIT_OK; }
int AutoExamSystemQueryCarrierDispatchingInfo(void *system, void *cmd, void *ack) { return EXIT_FAIL; }
int AutoExamSystemReplyUpdateSampleTestinginfo(void *system, void *ack) { return EXIT_OK; }
int AutoExamSystemSynRackCache(void *system, void *evt) { return EXIT_OK; }

#endif
