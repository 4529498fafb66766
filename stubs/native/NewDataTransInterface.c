/*
 * Stand-in for the maker's NewDataTransInterface library (analyzer result transfer, newer
 * protocol), for builds where it cannot be had. It is an in-process loopback: see
 * datatrans_stub.h for what each call answers and how a test hands the server a sample result
 * (open a NewIvdHandle and transfer the result through it). Besides the calls it shares with
 * the older library it has the general opens and the A1c result.
 */
#include "datatrans_stub.h"

void *IVDServerOpen(int type, const char *serialNo) { return stub_handle_new(); }
void *IVDServerGeneralOpen(int type, const char *serialNo, int ctrlport, int dataport) { return stub_handle_new(); }
void *DataCenterGeneralOpen(const char *ip, int type, int ctrlport, int dataport, void *confirm) { return center_open(); }

void DataCenterRegisterA1CCtrArrivedNotify(void *c, result_cb cb) { center_register(c, CB_A1CCTR, cb); }
int IvdTransferA1CCountResult(void *h, void *ctr) { return deliver(CB_A1CCTR, ctr); }
int IvdNotifyA1CIvdCapability(void *h, void *capability) { return 1; }
int DataCenterReplyCommonWorklistMulti(void *c, void *ack) { return 1; }
int DataCenterReplyCommonWorklistMultiData(void *c, void *ack) { return 1; }
