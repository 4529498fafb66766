/*
 * Stand-in for the maker's FormerDataTransInterface library (analyzer result transfer, older
 * protocol), for builds where it cannot be had. It is an in-process loopback: see
 * datatrans_stub.h for what each call answers and how a test hands the server a sample result
 * (open a FormerIvdHandle and transfer the result through it).
 */
#include "datatrans_stub.h"

void *IVDServerOpen(void) { return stub_handle_new(); }
