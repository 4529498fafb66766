/*
 * Shared by the native stand-ins: an event handle whose "get notify" call blocks until the
 * handle is woken or closed, then reports no event (NULL). The managed receive loops call
 * get-notify in a loop and wake the handle when they close, so this lets them run and stop.
 */
#ifndef STUB_EVENT_H
#define STUB_EVENT_H

#include <pthread.h>
#include <stdlib.h>

typedef struct stub_handle {
    pthread_mutex_t lock;
    pthread_cond_t cond;
    int woken;
    int closed;
} stub_handle;

static stub_handle *stub_handle_new(void)
{
    stub_handle *h = calloc(1, sizeof(stub_handle));
    pthread_mutex_init(&h->lock, NULL);
    pthread_cond_init(&h->cond, NULL);
    return h;
}

static void stub_handle_wake(void *p)
{
    stub_handle *h = p;
    if (!h)
        return;
    pthread_mutex_lock(&h->lock);
    h->woken = 1;
    pthread_cond_broadcast(&h->cond);
    pthread_mutex_unlock(&h->lock);
}

static void *stub_handle_wait(void *p)
{
    stub_handle *h = p;
    if (!h)
        return NULL;
    pthread_mutex_lock(&h->lock);
    while (!h->woken && !h->closed)
        pthread_cond_wait(&h->cond, &h->lock);
    h->woken = 0;
    pthread_mutex_unlock(&h->lock);
    return NULL;
}

/* A closed handle is woken for good and kept, since a receive loop may still hold it. */
static void stub_handle_close(void *p)
{
    stub_handle *h = p;
    if (!h)
        return;
    pthread_mutex_lock(&h->lock);
    h->closed = 1;
    pthread_cond_broadcast(&h->cond);
    pthread_mutex_unlock(&h->lock);
}

#endif
