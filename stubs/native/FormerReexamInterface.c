/*
 * Stand-in for the maker's FormerReexamInterface library (reexamination channel), for builds
 * where it cannot be had. See reexam_stub.h for what each call answers.
 */
#include "reexam_stub.h"
