/*
 * Stand-in for SDLSYNC, the scale maker's native SDK, which can't be had here. It holds only the
 * exports that the managed classes of src/GARLETOR call (Data.cs, DataPack.cs, MDSParser.cs,
 * Agent.cs) and does their work for real, in its own formats:
 *
 * A record is a data code, CSV fragments by index and sub-items (the PLU discount and activity
 * rules). Its text is the fragments joined in index order on one line, then one line per sub-item
 * starting with '+': "D,<lower privilege>,<lower>,<upper privilege>,<upper>," for the discount and
 * "A,<ID>,<mode>,<week days>,<upper>,<lower>,<amount>," for an activity rule.
 * A saved file is the line "SDLSYNC,<data code>,<record count>," followed by each record's text.
 *
 * Bytes between the agent and a scale: the agent opens with one line "<verb> <control code>
 * <length>\n". DWL (download codes 1-59) is followed by <length> bytes of the task's file. UPL
 * (upload codes 61-89) has length 0; the scale answers with a line "<length>\n" and that many
 * bytes, which are written to the task's file. CLR (clear codes 91-119) has length 0 and nothing
 * follows. The connection stays open after the task until it is disconnected.
 */
#define _GNU_SOURCE
#include <errno.h>
#include <netdb.h>
#include <netinet/in.h>
#include <arpa/inet.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/socket.h>
#include <time.h>
#include <unistd.h>

#define EXPORT __attribute__((visibility("default")))
#define KIND_DATA 1
#define KIND_PACK 2
#define KIND_PARSER 3
#define MAX_UPLOAD (30 * 1024)

static int valid_data_code(int c) { return (c >= 2 && c <= 9) || c == 13 || c == 15 || c == 16; }

/* ---------- records (Data.cs) ---------- */

typedef struct {
    int kind, code;
    char **items; int nitems;
    char **subs; int nsubs;
    char *text;
    char err[160];
} MDSData;

static void clear_record(MDSData *d)
{
    for (int i = 0; i < d->nitems; i++) free(d->items[i]);
    for (int i = 0; i < d->nsubs; i++) free(d->subs[i]);
    free(d->items); free(d->subs);
    d->items = d->subs = NULL; d->nitems = d->nsubs = 0;
}

EXPORT MDSData *Create_MDSData(int code)
{
    if (!valid_data_code(code)) return NULL;
    MDSData *d = calloc(1, sizeof *d);
    d->kind = KIND_DATA; d->code = code;
    return d;
}

EXPORT void Destroy_MDSData(MDSData *d)
{
    if (!d) return;
    clear_record(d); free(d->text); free(d);
}

EXPORT int MDSData_ResetType(MDSData *d, int code)
{
    if (!d) return 0;
    if (!valid_data_code(code)) { snprintf(d->err, sizeof d->err, "unknown data code %d", code); return 0; }
    clear_record(d); d->code = code; d->err[0] = 0;
    return 1;
}

EXPORT int MDSData_SetItem(MDSData *d, int index, const char *item)
{
    if (!d) return 0;
    if (index < 0) { snprintf(d->err, sizeof d->err, "item index %d is negative", index); return 0; }
    if (!item || !*item) { snprintf(d->err, sizeof d->err, "item %d is empty", index); return 0; }
    if (item[strlen(item) - 1] != ',') { snprintf(d->err, sizeof d->err, "item %d must end with a comma", index); return 0; }
    if (index >= d->nitems) {
        d->items = realloc(d->items, (index + 1) * sizeof *d->items);
        memset(d->items + d->nitems, 0, (index + 1 - d->nitems) * sizeof *d->items);
        d->nitems = index + 1;
    }
    free(d->items[index]);
    d->items[index] = strdup(item);
    d->err[0] = 0;
    return 1;
}

/* Puts a sub-item in place of the one that starts with the same key, or adds it. */
static void set_sub(MDSData *d, const char *key, char *text)
{
    for (int i = 0; i < d->nsubs; i++)
        if (strncmp(d->subs[i], key, strlen(key)) == 0) { free(d->subs[i]); d->subs[i] = text; return; }
    d->subs = realloc(d->subs, (d->nsubs + 1) * sizeof *d->subs);
    d->subs[d->nsubs++] = text;
}

static int plu_only(MDSData *d)
{
    if (!d) return 0;
    if (d->code != 2) { snprintf(d->err, sizeof d->err, "data code %d is not PLU", d->code); return 0; }
    return 1;
}

EXPORT int MDSData_SetDiscountToPLU(MDSData *d, int lowerPriv, const char *lower, int upperPriv, const char *upper)
{
    if (!plu_only(d)) return 0;
    char *t;
    if (asprintf(&t, "D,%d,%s,%d,%s,", lowerPriv, lower ? lower : "", upperPriv, upper ? upper : "") < 0) return 0;
    set_sub(d, "D,", t);
    return 1;
}

EXPORT int MDSData_SetActivityRuleToPLU(MDSData *d, int id, int mode, int weekDays, const char *upper, const char *lower, const char *amount)
{
    if (!plu_only(d)) return 0;
    char key[32], *t;
    snprintf(key, sizeof key, "A,%d,", id);
    if (asprintf(&t, "%s%d,%d,%s,%s,%s,", key, mode, weekDays, upper ? upper : "", lower ? lower : "", amount ? amount : "") < 0) return 0;
    set_sub(d, key, t);
    return 1;
}

EXPORT const char *MDSData_Format(MDSData *d)
{
    if (!d) return NULL;
    size_t n = 1;
    for (int i = 0; i < d->nitems; i++) if (d->items[i]) n += strlen(d->items[i]);
    for (int i = 0; i < d->nsubs; i++) n += strlen(d->subs[i]) + 2;
    free(d->text);
    d->text = calloc(1, n);
    for (int i = 0; i < d->nitems; i++) if (d->items[i]) strcat(d->text, d->items[i]);
    for (int i = 0; i < d->nsubs; i++) { strcat(d->text, "\n+"); strcat(d->text, d->subs[i]); }
    return d->text;
}

EXPORT const char *MDSData_GetLastError(MDSData *d) { return d ? d->err : NULL; }

/* ---------- packs (DataPack.cs) ---------- */

typedef struct {
    int kind, code;
    char **texts; int count;
    char err[160];
} MDSDataPack;

typedef struct {
    int kind, code;
    char **records; int nrecords;
    char ***subs; int *nsubs;
    char *out;
} MDSParser;

EXPORT MDSDataPack *Create_MDSDataPack(int code)
{
    if (!valid_data_code(code)) return NULL;
    MDSDataPack *p = calloc(1, sizeof *p);
    p->kind = KIND_PACK; p->code = code;
    return p;
}

EXPORT void MDSDataPack_Clear(MDSDataPack *p)
{
    if (!p) return;
    for (int i = 0; i < p->count; i++) free(p->texts[i]);
    free(p->texts); p->texts = NULL; p->count = 0;
}

static void clear_parser(MDSParser *q)
{
    for (int i = 0; i < q->nrecords; i++) {
        for (int j = 0; j < q->nsubs[i]; j++) free(q->subs[i][j]);
        free(q->subs[i]); free(q->records[i]);
    }
    free(q->records); free(q->subs); free(q->nsubs);
    q->records = NULL; q->subs = NULL; q->nsubs = NULL; q->nrecords = 0;
}

/* Frees a pack, or a parser: MDSParser.cs releases its parser through this export. */
EXPORT void Destroy_MDSDataPack(void *obj)
{
    if (!obj) return;
    if (*(int *)obj == KIND_PARSER) { clear_parser(obj); free(((MDSParser *)obj)->out); }
    else MDSDataPack_Clear(obj);
    free(obj);
}

EXPORT int MDSDataPack_Push(MDSDataPack *p, MDSData *d)
{
    if (!p) return 0;
    if (!d) { snprintf(p->err, sizeof p->err, "no record"); return 0; }
    if (d->code != p->code) {
        snprintf(p->err, sizeof p->err, "record of data code %d does not belong in a pack of data code %d", d->code, p->code);
        return 0;
    }
    p->texts = realloc(p->texts, (p->count + 1) * sizeof *p->texts);
    p->texts[p->count++] = strdup(MDSData_Format(d));
    p->err[0] = 0;
    return 1;
}

EXPORT int MDSDataPack_SaveFile(MDSDataPack *p, const char *path)
{
    if (!p) return 0;
    FILE *f = path ? fopen(path, "w") : NULL;
    if (!f) { snprintf(p->err, sizeof p->err, "cannot write %s: %s", path ? path : "(null)", strerror(errno)); return 0; }
    fprintf(f, "SDLSYNC,%d,%d,\n", p->code, p->count);
    for (int i = 0; i < p->count; i++) fprintf(f, "%s\n", p->texts[i]);
    if (fclose(f) != 0) { snprintf(p->err, sizeof p->err, "cannot write %s: %s", path, strerror(errno)); return 0; }
    p->err[0] = 0;
    return 1;
}

EXPORT const char *MDSDataPack_GetLastError(MDSDataPack *p) { return p ? p->err : NULL; }

/* ---------- parser (MDSParser.cs) ---------- */

EXPORT MDSParser *Create_MDSParser(int code)
{
    if (!((code >= 1 && code <= 9) || code == 13 || code == 15 || code == 16 || code == 20)) return NULL;
    MDSParser *q = calloc(1, sizeof *q);
    q->kind = KIND_PARSER; q->code = code;
    return q;
}

/* Returns the number of records read; -1 when the file can't be opened, -2 when it is not a saved
 * pack, -3 when it holds records of another code. */
EXPORT int MDSParser_Parse(MDSParser *q, const char *path)
{
    if (!q) return -1;
    clear_parser(q);
    FILE *f = path ? fopen(path, "r") : NULL;
    if (!f) return -1;
    char *line = NULL; size_t cap = 0; ssize_t len;
    int code, count, result = -2;
    if (getline(&line, &cap, f) > 0 && sscanf(line, "SDLSYNC,%d,%d,", &code, &count) == 2) {
        result = code == q->code ? 0 : -3;
        while (result >= 0 && (len = getline(&line, &cap, f)) > 0) {
            if (line[len - 1] == '\n') line[--len] = 0;
            int r = q->nrecords - 1;
            if (line[0] == '+' && r >= 0) {
                q->subs[r] = realloc(q->subs[r], (q->nsubs[r] + 1) * sizeof **q->subs);
                q->subs[r][q->nsubs[r]++] = strdup(line + 1);
                continue;
            }
            r = q->nrecords++;
            q->records = realloc(q->records, q->nrecords * sizeof *q->records);
            q->subs = realloc(q->subs, q->nrecords * sizeof *q->subs);
            q->nsubs = realloc(q->nsubs, q->nrecords * sizeof *q->nsubs);
            q->records[r] = strdup(line); q->subs[r] = NULL; q->nsubs[r] = 0;
        }
        if (result >= 0) result = q->nrecords;
    }
    free(line); fclose(f);
    if (result < 0) clear_parser(q);
    return result;
}

/* Field iDatIndex (from 0) of a CSV line, or NULL past its end. */
static const char *field(MDSParser *q, const char *csv, int index)
{
    if (!csv || index < 0) return NULL;
    const char *s = csv, *e;
    for (int i = 0; i < index; i++) { if (!(s = strchr(s, ','))) return NULL; s++; }
    if (!(e = strchr(s, ','))) return NULL;
    free(q->out);
    q->out = strndup(s, e - s);
    return q->out;
}

EXPORT const char *MDSParser_GetItemTextFormIndex(MDSParser *q, int item, int index)
{
    if (!q || item < 0 || item >= q->nrecords) return NULL;
    return field(q, q->records[item], index);
}

EXPORT const char *MDSParser_GetSubItemTextFormIndex(MDSParser *q, int item, int sub, int index)
{
    if (!q || item < 0 || item >= q->nrecords || sub < 0 || sub >= q->nsubs[item]) return NULL;
    return field(q, q->subs[item][sub], index);
}

EXPORT int MDSParser_GetSubItemCount(MDSParser *q, int item)
{
    if (!q || item < 0 || item >= q->nrecords) return -1;
    return q->nsubs[item];
}

/* ---------- agent (Agent.cs) ---------- */

/* The layout of the managed GARLETORSocketTask (GARLETORTask.cs). */
typedef struct {
    int ControlCode;
    unsigned DataCounted, DataCur;
    int eTaskState, eTaskError, sysErrorCode, Port;
    intptr_t ConnID;
    char *address, *filename;
    void *extra;
} GARLETORSocketTask;

enum { TS_OK = 0, TS_START, TS_SEND, TS_RECEIVE, TS_WAIT, TS_STOPPING, TS_STOPPED };
enum { TE_OK = 0, TE_FILE_NOT_FOUND, TE_UNSUPPORTED_OPERATION, TE_DATA_SEND, TE_BAD_DATA, TE_DATA_TOO_LONG, TE_EMPTY_DATA };

struct Agent;
typedef struct Conn {
    struct Agent *agent;
    intptr_t id;
    int fd, busy;
    GARLETORSocketTask *task;
    long long opened, last;
    pthread_t thread;
    struct Conn *next;
} Conn;

typedef struct Agent {
    int started, async, lastError;
    char bind[64];
    intptr_t nextId;
    Conn *conns;
    pthread_mutex_t mu;
    pthread_cond_t idle;
} Agent;

static long long now_ms(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return ts.tv_sec * 1000LL + ts.tv_nsec / 1000000;
}

/* errno as a System.Net.Sockets.SocketError number. */
static int socket_error(int e)
{
    switch (e) {
    case ECONNREFUSED: return 10061;
    case ETIMEDOUT: return 10060;
    case ENETUNREACH: return 10051;
    case EHOSTUNREACH: return 10065;
    case ECONNRESET: case EPIPE: return 10054;
    case ECONNABORTED: return 10053;
    case EADDRINUSE: return 10048;
    case EADDRNOTAVAIL: return 10049;
    case EINVAL: return 10022;
    default: return -1;
    }
}

static void set_error(Agent *a, int err)
{
    pthread_mutex_lock(&a->mu);
    a->lastError = err;
    pthread_mutex_unlock(&a->mu);
}

static int fail(Conn *c, int state, int error, int sysError)
{
    c->task->eTaskError = error;
    c->task->sysErrorCode = sysError;
    c->task->eTaskState = state;
    if (sysError) set_error(c->agent, sysError);
    return 0;
}

/* Opens the connection to the task's address and port, from the agent's bind address. */
static int open_socket(Conn *c)
{
    Agent *a = c->agent;
    GARLETORSocketTask *t = c->task;
    struct addrinfo hints = { .ai_family = AF_INET, .ai_socktype = SOCK_STREAM }, *res;
    char port[16];
    snprintf(port, sizeof port, "%d", t->Port);
    if (!t->address || getaddrinfo(t->address, port, &hints, &res) != 0)
        return fail(c, TS_STOPPED, TE_DATA_SEND, 11001);
    int fd = socket(AF_INET, SOCK_STREAM, 0), ok = fd >= 0;
    if (ok && a->bind[0]) {
        struct sockaddr_in local = { .sin_family = AF_INET };
        ok = inet_pton(AF_INET, a->bind, &local.sin_addr) == 1 || (errno = EADDRNOTAVAIL, 0);
        ok = ok && bind(fd, (struct sockaddr *)&local, sizeof local) == 0;
    }
    ok = ok && connect(fd, res->ai_addr, res->ai_addrlen) == 0;
    int err = errno;
    freeaddrinfo(res);
    if (!ok) {
        if (fd >= 0) close(fd);
        return fail(c, TS_STOPPED, TE_DATA_SEND, socket_error(err));
    }
    c->fd = fd;
    c->opened = c->last = now_ms();
    return 1;
}

static int send_all(Conn *c, const char *buf, size_t len, int count)
{
    while (len > 0) {
        ssize_t n = send(c->fd, buf, len, MSG_NOSIGNAL);
        if (n <= 0) return fail(c, TS_STOPPED, TE_DATA_SEND, socket_error(errno));
        buf += n; len -= n; c->last = now_ms();
        if (count) c->task->DataCur += n;
    }
    return 1;
}

static int recv_all(Conn *c, char *buf, size_t len, int count)
{
    while (len > 0) {
        ssize_t n = recv(c->fd, buf, len, 0);
        if (n <= 0) return fail(c, TS_STOPPED, TE_BAD_DATA, n < 0 ? socket_error(errno) : 0);
        buf += n; len -= n; c->last = now_ms();
        if (count) c->task->DataCur += n;
    }
    return 1;
}

static int send_header(Conn *c, const char *verb, unsigned length)
{
    char head[64];
    int n = snprintf(head, sizeof head, "%s %d %u\n", verb, c->task->ControlCode, length);
    return send_all(c, head, n, 0);
}

static int download(Conn *c)
{
    GARLETORSocketTask *t = c->task;
    FILE *f = t->filename ? fopen(t->filename, "rb") : NULL;
    if (!f) return fail(c, TS_STOPPED, TE_FILE_NOT_FOUND, 0);
    fseek(f, 0, SEEK_END);
    long size = ftell(f);
    rewind(f);
    char *data = malloc(size + 1);
    size = fread(data, 1, size, f);
    fclose(f);
    t->DataCounted = size;
    t->eTaskState = TS_SEND;
    int ok = send_header(c, "DWL", size) && send_all(c, data, size, 1);
    free(data);
    return ok;
}

static int upload(Conn *c)
{
    GARLETORSocketTask *t = c->task;
    char head[32];
    size_t n = 0;
    if (!send_header(c, "UPL", 0)) return 0;
    t->eTaskState = TS_RECEIVE;
    while (n < sizeof head - 1 && recv_all(c, head + n, 1, 0) && head[n] != '\n') n++;
    if (t->eTaskState != TS_RECEIVE) return 0;
    head[n] = 0;
    char *end;
    unsigned long size = strtoul(head, &end, 10);
    if (end == head || *end) return fail(c, TS_STOPPED, TE_BAD_DATA, 0);
    if (size == 0) return fail(c, TS_STOPPED, TE_EMPTY_DATA, 0);
    if (size > MAX_UPLOAD) return fail(c, TS_STOPPED, TE_DATA_TOO_LONG, 0);
    t->DataCounted = size;
    char *data = malloc(size);
    int ok = recv_all(c, data, size, 1);
    FILE *f = ok && t->filename ? fopen(t->filename, "wb") : NULL;
    if (f) { fwrite(data, 1, size, f); fclose(f); }
    else if (ok) ok = fail(c, TS_STOPPED, TE_FILE_NOT_FOUND, 0);
    free(data);
    return ok;
}

/* Carries the task out by its control code: 1-59 download, 61-89 upload, 91-119 clear. */
static void *run_task(void *arg)
{
    Conn *c = arg;
    Agent *a = c->agent;
    GARLETORSocketTask *t = c->task;
    int code = t->ControlCode, connected = c->fd >= 0 || open_socket(c), ok = 0;
    if (connected) {
        if (code >= 1 && code < 60) ok = download(c);
        else if (code > 60 && code < 90) ok = upload(c);
        else if (code > 90 && code < 120) ok = send_header(c, "CLR", 0);
        else fail(c, TS_STOPPED, TE_UNSUPPORTED_OPERATION, 0);
        if (ok) { t->eTaskError = TE_OK; t->eTaskState = TS_OK; }
    }
    pthread_mutex_lock(&a->mu);
    c->busy = 0;
    int listed = 0;
    for (Conn **p = &a->conns; *p; p = &(*p)->next)
        if (*p == c) { listed = 1; if (!connected) *p = c->next; break; }
    pthread_cond_broadcast(&a->idle);
    pthread_mutex_unlock(&a->mu);
    /* An asynchronous connect that failed leaves no connection behind. */
    if (!connected && listed) { pthread_detach(c->thread); free(c); }
    return NULL;
}

EXPORT Agent *Create_GARLETOR_TcpAgent(void)
{
    Agent *a = calloc(1, sizeof *a);
    pthread_mutex_init(&a->mu, NULL);
    pthread_cond_init(&a->idle, NULL);
    return a;
}

EXPORT int GARLETOR_Agent_Start(Agent *a, const char *bindAddress, int async)
{
    if (!a) return 0;
    snprintf(a->bind, sizeof a->bind, "%s", bindAddress ? bindAddress : "");
    a->async = async;
    a->started = 1;
    return 1;
}

EXPORT int GARLETOR_Agent_HasStarted(Agent *a) { return a && a->started; }

static Conn *take(Agent *a, intptr_t id)
{
    for (Conn **p = &a->conns; *p; p = &(*p)->next)
        if ((*p)->id == id) { Conn *c = *p; *p = c->next; return c; }
    return NULL;
}

/* Without force the running task is let finish; with force the socket is cut first. */
static void close_conn(Conn *c, int force)
{
    if (force && c->fd >= 0) shutdown(c->fd, SHUT_RDWR);
    pthread_join(c->thread, NULL);
    if (c->fd >= 0) close(c->fd);
    free(c);
}

EXPORT int GARLETOR_Agent_Connect(Agent *a, intptr_t *connId, GARLETORSocketTask *t)
{
    if (!a || !t) return 0;
    if (!a->started) { set_error(a, 10093); return 0; }
    Conn *c = calloc(1, sizeof *c);
    c->agent = a; c->task = t; c->fd = -1;
    t->eTaskState = TS_START; t->eTaskError = TE_OK; t->sysErrorCode = 0;
    t->DataCounted = t->DataCur = 0;
    if (!a->async && !open_socket(c)) { free(c); return 0; }
    pthread_mutex_lock(&a->mu);
    c->id = ++a->nextId;
    c->busy = 1;
    c->next = a->conns;
    a->conns = c;
    t->ConnID = c->id;
    if (connId) *connId = c->id;
    pthread_create(&c->thread, NULL, run_task, c);
    pthread_mutex_unlock(&a->mu);
    return 1;
}

EXPORT int GARLETOR_Agent_Disconnect(Agent *a, intptr_t id, int force)
{
    if (!a) return 0;
    pthread_mutex_lock(&a->mu);
    Conn *c = take(a, id);
    pthread_mutex_unlock(&a->mu);
    if (c) close_conn(c, force);
    return c != NULL;
}

/* Closes the connections whose opening (silence 0) or last traffic (silence 1) is older than the
 * period in milliseconds. */
static int disconnect_older(Agent *a, unsigned period, int force, int silence)
{
    if (!a) return 0;
    long long now = now_ms();
    Conn *old = NULL;
    pthread_mutex_lock(&a->mu);
    for (Conn **p = &a->conns; *p;) {
        Conn *c = *p;
        if (c->fd >= 0 && now - (silence ? c->last : c->opened) > period) { *p = c->next; c->next = old; old = c; }
        else p = &c->next;
    }
    pthread_mutex_unlock(&a->mu);
    while (old) { Conn *c = old; old = c->next; close_conn(c, force); }
    return 1;
}

EXPORT int GARLETOR_Agent_DisconnectLongConnections(Agent *a, unsigned period, int force) { return disconnect_older(a, period, force, 0); }

EXPORT int GARLETOR_Agent_DisconnectSilenceConnections(Agent *a, unsigned period, int force) { return disconnect_older(a, period, force, 1); }

EXPORT int GARLETOR_Agent_Stop(Agent *a)
{
    if (!a || !a->started) return 0;
    pthread_mutex_lock(&a->mu);
    Conn *all = a->conns;
    a->conns = NULL;
    a->started = 0;
    pthread_mutex_unlock(&a->mu);
    while (all) { Conn *c = all; all = c->next; close_conn(c, 1); }
    return 1;
}

/* Waits until no task is running, for at most the given time (negative: no limit). */
EXPORT int GARLETOR_Agent_Wait(Agent *a, int ms)
{
    if (!a) return 0;
    struct timespec until;
    clock_gettime(CLOCK_REALTIME, &until);
    until.tv_sec += ms / 1000;
    until.tv_nsec += (ms % 1000) * 1000000L;
    if (until.tv_nsec >= 1000000000L) { until.tv_sec++; until.tv_nsec -= 1000000000L; }
    pthread_mutex_lock(&a->mu);
    int busy;
    for (;;) {
        busy = 0;
        for (Conn *c = a->conns; c; c = c->next) busy |= c->busy;
        if (!busy) break;
        if (ms < 0) pthread_cond_wait(&a->idle, &a->mu);
        else if (pthread_cond_timedwait(&a->idle, &a->mu, &until) == ETIMEDOUT) break;
    }
    pthread_mutex_unlock(&a->mu);
    return !busy;
}

static Conn *find(Agent *a, intptr_t id)
{
    Conn *c = a->conns;
    while (c && c->id != id) c = c->next;
    return c;
}

EXPORT int GARLETOR_Agent_IsConnected(Agent *a, intptr_t id)
{
    if (!a) return 0;
    pthread_mutex_lock(&a->mu);
    Conn *c = find(a, id);
    int connected = c && c->fd >= 0;
    pthread_mutex_unlock(&a->mu);
    return connected;
}

EXPORT int GARLETOR_Agent_GetConnectionGarletorTask(Agent *a, intptr_t id, void **task)
{
    if (!a) return 0;
    pthread_mutex_lock(&a->mu);
    Conn *c = find(a, id);
    if (c && task) *task = c->task;
    pthread_mutex_unlock(&a->mu);
    return c != NULL;
}

EXPORT unsigned GARLETOR_Agent_GetConnectionCount(Agent *a)
{
    unsigned n = 0;
    if (!a) return 0;
    pthread_mutex_lock(&a->mu);
    for (Conn *c = a->conns; c; c = c->next) n++;
    pthread_mutex_unlock(&a->mu);
    return n;
}

/* count carries the capacity of ids in and the number of IDs written out. */
EXPORT int GARLETOR_Agent_GetAllConnectionIDs(Agent *a, intptr_t *ids, unsigned *count)
{
    if (!a || !ids || !count) return 0;
    unsigned n = 0;
    pthread_mutex_lock(&a->mu);
    for (Conn *c = a->conns; c && n < *count; c = c->next) ids[n++] = c->id;
    pthread_mutex_unlock(&a->mu);
    *count = n;
    return 1;
}

EXPORT int GARLETOR_Agent_GetLastError(Agent *a) { return a ? a->lastError : 0; }

EXPORT void Destroy_GARLETOR_TcpAgent(Agent *a)
{
    if (!a) return;
    GARLETOR_Agent_Stop(a);
    pthread_mutex_destroy(&a->mu);
    pthread_cond_destroy(&a->idle);
    free(a);
}
