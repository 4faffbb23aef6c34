/*
 * Stand-in for the DCS client library (DCSClientDLL.dll) that 001 DCSClientNET loads through
 * P/Invoke: the "sockets" channel to the DCS server stand-in (stubs/DCS), one TCP connection per
 * call. Built as libDCSClientDLL.so by 001's build; DCSClientNET.dll.config maps the name.
 *
 * Wire form (both ways): 8 hex digits giving the length of the body, then the body: key/value
 * pairs, each field written as hexLength.text. (the form of DCSParameterCollection).
 * Requests: op=call (service, p0..p11 for the slots sent), op=send (box, name, flags,
 * compression, data), op=receive (box, name, flags, compression).
 * Replies: ret (a DCSClientRET number), error, return, pout0..pout11, data.
 *
 * Strings cross in the runtime's ANSI form (UTF-8 under Mono). A ref string is replaced by
 * freeing the text the runtime passed in and storing a new malloc'd one, which the runtime
 * reads and frees.
 */
#include <errno.h>
#include <netdb.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/socket.h>
#include <sys/stat.h>
#include <unistd.h>

enum {
    DCS_OK = 0, INTERNAL_ERROR, CALL_IN_PROGRESS, CHANNEL_NOT_FOUND, CHANNEL_INITIALIZATION_ERROR,
    CHANNEL_ERROR, SERVER_NOT_FOUND, FILE_NOT_FOUND, FILEBOX_NOT_FOUND, DISK_FULL, FILE_EXIST,
    SERVICE_NOT_FOUND, PARAMETER_NOT_FOUND, INVALID_PARAMETER
};

#define SLOTS 12
#define DEFAULT_PORT "5656"

typedef struct {
    char *host;
    char port[16];
    int busy;
} DCSClient;

typedef struct {
    char *data;
    size_t len, cap;
} Buf;

typedef struct {
    const char *key;
    const char *value;
    size_t vlen;
} Pair;

typedef struct {
    char *body;
    Pair *pairs;
    int count;
} Reply;

/* ---- text helpers ---- */

static void set_text(char **slot, const char *text, size_t len)
{
    char *copy;
    if (slot == NULL)
        return;
    copy = malloc(len + 1);
    if (copy == NULL)
        return;
    memcpy(copy, text, len);
    copy[len] = '\0';
    free(*slot);
    *slot = copy;
}

static void set_cstr(char **slot, const char *text)
{
    set_text(slot, text, strlen(text));
}

/* ---- request building ---- */

static int buf_add(Buf *b, const char *data, size_t len)
{
    if (b->len + len + 1 > b->cap) {
        size_t cap = b->cap ? b->cap * 2 : 256;
        char *grown;
        while (cap < b->len + len + 1)
            cap *= 2;
        grown = realloc(b->data, cap);
        if (grown == NULL)
            return -1;
        b->data = grown;
        b->cap = cap;
    }
    memcpy(b->data + b->len, data, len);
    b->len += len;
    return 0;
}

static int buf_field(Buf *b, const char *text, size_t len)
{
    char head[24];
    int n = snprintf(head, sizeof head, "%zX.", len);
    if (buf_add(b, head, (size_t)n) || buf_add(b, text, len))
        return -1;
    return buf_add(b, ".", 1);
}

static int buf_pair(Buf *b, const char *key, const char *value, size_t vlen)
{
    if (buf_field(b, key, strlen(key)))
        return -1;
    return buf_field(b, value ? value : "", value ? vlen : 0);
}

static int buf_pair_str(Buf *b, const char *key, const char *value)
{
    return buf_pair(b, key, value, value ? strlen(value) : 0);
}

/* ---- reply parsing ---- */

static int read_field(char *body, size_t len, size_t *pos, const char **text, size_t *tlen)
{
    size_t start = *pos, n = 0;
    while (*pos < len && body[*pos] != '.') {
        char c = body[*pos];
        int digit;
        if (c >= '0' && c <= '9') digit = c - '0';
        else if (c >= 'A' && c <= 'F') digit = c - 'A' + 10;
        else if (c >= 'a' && c <= 'f') digit = c - 'a' + 10;
        else return -1;
        n = n * 16 + (size_t)digit;
        (*pos)++;
    }
    if (*pos == start || *pos >= len || n > len - *pos - 1 || body[*pos + 1 + n] != '.')
        return -1;
    *text = body + *pos + 1;
    *tlen = n;
    body[*pos + 1 + n] = '\0';
    *pos += n + 2;
    return 0;
}

static int parse_reply(char *body, size_t len, Reply *r)
{
    size_t pos = 0;
    int cap = 16;
    r->body = body;
    r->count = 0;
    r->pairs = malloc(sizeof(Pair) * cap);
    if (r->pairs == NULL)
        return -1;
    while (pos < len) {
        Pair p;
        size_t klen;
        if (read_field(body, len, &pos, &p.key, &klen) || read_field(body, len, &pos, &p.value, &p.vlen))
            return -1;
        if (r->count == cap) {
            Pair *grown = realloc(r->pairs, sizeof(Pair) * (cap *= 2));
            if (grown == NULL)
                return -1;
            r->pairs = grown;
        }
        r->pairs[r->count++] = p;
    }
    return 0;
}

static const Pair *reply_get(const Reply *r, const char *key)
{
    const Pair *found = NULL;
    int i;
    for (i = 0; i < r->count; i++)
        if (strcmp(r->pairs[i].key, key) == 0)
            found = &r->pairs[i];
    return found;
}

static void reply_free(Reply *r)
{
    free(r->pairs);
    free(r->body);
    r->pairs = NULL;
    r->body = NULL;
}

/* ---- transport ---- */

static int send_all(int fd, const char *data, size_t len)
{
    while (len > 0) {
        ssize_t n = send(fd, data, len, MSG_NOSIGNAL);
        if (n < 0 && errno == EINTR)
            continue;
        if (n <= 0)
            return -1;
        data += n;
        len -= (size_t)n;
    }
    return 0;
}

static int recv_all(int fd, char *data, size_t len)
{
    while (len > 0) {
        ssize_t n = recv(fd, data, len, 0);
        if (n < 0 && errno == EINTR)
            continue;
        if (n <= 0)
            return -1;
        data += n;
        len -= (size_t)n;
    }
    return 0;
}

/* Sends the request and reads the reply; on failure returns a DCSClientRET and sets error. */
static int exchange(DCSClient *c, Buf *request, Reply *reply, char **error)
{
    struct addrinfo hints, *list = NULL, *ai;
    char head[9], *body;
    size_t len;
    int fd = -1, rc;

    memset(reply, 0, sizeof *reply);
    if (c == NULL || c->host == NULL) {
        set_cstr(error, "channel not configured");
        return CHANNEL_NOT_FOUND;
    }
    memset(&hints, 0, sizeof hints);
    hints.ai_family = AF_UNSPEC;
    hints.ai_socktype = SOCK_STREAM;
    rc = getaddrinfo(c->host, c->port, &hints, &list);
    if (rc != 0) {
        set_cstr(error, gai_strerror(rc));
        return SERVER_NOT_FOUND;
    }
    for (ai = list; ai != NULL; ai = ai->ai_next) {
        fd = socket(ai->ai_family, ai->ai_socktype, ai->ai_protocol);
        if (fd < 0)
            continue;
        if (connect(fd, ai->ai_addr, ai->ai_addrlen) == 0)
            break;
        close(fd);
        fd = -1;
    }
    freeaddrinfo(list);
    if (fd < 0) {
        set_cstr(error, strerror(errno));
        return SERVER_NOT_FOUND;
    }

    snprintf(head, sizeof head, "%08zX", request->len);
    if (send_all(fd, head, 8) || send_all(fd, request->data ? request->data : "", request->len)
        || recv_all(fd, head, 8)) {
        set_cstr(error, "connection to the DCS server lost");
        close(fd);
        return CHANNEL_ERROR;
    }
    head[8] = '\0';
    len = (size_t)strtoul(head, NULL, 16);
    body = malloc(len + 1);
    if (body == NULL || recv_all(fd, body, len)) {
        free(body);
        set_cstr(error, "connection to the DCS server lost");
        close(fd);
        return CHANNEL_ERROR;
    }
    close(fd);
    body[len] = '\0';
    if (parse_reply(body, len, reply)) {
        reply_free(reply);
        set_cstr(error, "malformed reply from the DCS server");
        return CHANNEL_ERROR;
    }
    return DCS_OK;
}

/* The status and error text of a reply. */
static int reply_status(const Reply *reply, char **error)
{
    const Pair *ret = reply_get(reply, "ret");
    const Pair *err = reply_get(reply, "error");
    if (err != NULL)
        set_text(error, err->value, err->vlen);
    return ret != NULL ? atoi(ret->value) : INTERNAL_ERROR;
}

/* ---- exported entry points ---- */

void *CriaDCSClient(void)
{
    return calloc(1, sizeof(DCSClient));
}

void DestroiDCSClient(void *id)
{
    DCSClient *c = id;
    if (c == NULL)
        return;
    free(c->host);
    free(c);
}

/* channel: "sockets" (or empty); parameters: "port=N", items split by ';' or ','. */
int ChannelDCSClient(void *id, const char *remoteAddress, const char *channel, const char *parameters)
{
    DCSClient *c = id;
    char port[16] = DEFAULT_PORT;
    const char *p;

    if (c == NULL)
        return INTERNAL_ERROR;
    if (channel != NULL && *channel != '\0' && strcasecmp(channel, "sockets") != 0)
        return CHANNEL_NOT_FOUND;
    if (remoteAddress == NULL || *remoteAddress == '\0')
        return CHANNEL_INITIALIZATION_ERROR;
    for (p = parameters; p != NULL && *p != '\0';) {
        size_t n = strcspn(p, ";,");
        if (n > 5 && strncasecmp(p, "port=", 5) == 0) {
            size_t digits = n - 5, i;
            if (digits >= sizeof port)
                return CHANNEL_INITIALIZATION_ERROR;
            for (i = 0; i < digits; i++)
                if (p[5 + i] < '0' || p[5 + i] > '9')
                    return CHANNEL_INITIALIZATION_ERROR;
            memcpy(port, p + 5, digits);
            port[digits] = '\0';
            if (atoi(port) <= 0 || atoi(port) > 65535)
                return CHANNEL_INITIALIZATION_ERROR;
        }
        p += n;
        if (*p != '\0')
            p++;
    }
    free(c->host);
    c->host = strdup(remoteAddress);
    strcpy(c->port, port);
    return c->host != NULL ? DCS_OK : INTERNAL_ERROR;
}

int CallServiceDCSClient(void *id, const char *service, char **functionReturn, char **errorMessage,
    char **p1, int n1, char **p2, int n2, char **p3, int n3, char **p4, int n4,
    char **p5, int n5, char **p6, int n6, char **p7, int n7, char **p8, int n8,
    char **p9, int n9, char **p10, int n10, char **p11, int n11, char **p12, int n12)
{
    DCSClient *c = id;
    char **slots[SLOTS] = { p1, p2, p3, p4, p5, p6, p7, p8, p9, p10, p11, p12 };
    int present[SLOTS] = { n1, n2, n3, n4, n5, n6, n7, n8, n9, n10, n11, n12 };
    Buf request = { 0 };
    Reply reply;
    const Pair *ret;
    char key[16];
    int i, status;

    if (c == NULL)
        return INTERNAL_ERROR;
    if (c->busy)
        return CALL_IN_PROGRESS;
    c->busy = 1;
    buf_pair_str(&request, "op", "call");
    buf_pair_str(&request, "service", service);
    for (i = 0; i < SLOTS; i++) {
        if (present[i] && slots[i] != NULL) {
            snprintf(key, sizeof key, "p%d", i);
            buf_pair_str(&request, key, *slots[i]);
        }
    }
    status = exchange(c, &request, &reply, errorMessage);
    free(request.data);
    c->busy = 0;
    if (status != DCS_OK)
        return status;

    status = reply_status(&reply, errorMessage);
    ret = reply_get(&reply, "return");
    if (ret != NULL)
        set_text(functionReturn, ret->value, ret->vlen);
    for (i = 0; i < SLOTS; i++) {
        const Pair *out;
        snprintf(key, sizeof key, "pout%d", i);
        out = reply_get(&reply, key);
        if (present[i] && out != NULL)
            set_text(slots[i], out->value, out->vlen);
    }
    reply_free(&reply);
    return status;
}

static const char *base_name(const char *path)
{
    const char *slash = strrchr(path, '/');
    const char *back = strrchr(path, '\\');
    if (back != NULL && (slash == NULL || back > slash))
        slash = back;
    return slash ? slash + 1 : path;
}

int SendFileDCSClient(void *id, const char *localFilePath, const char *fileBox, const char *remoteFileName,
    int fileFlags, const char *compression, char **errorMessage)
{
    DCSClient *c = id;
    Buf request = { 0 };
    Reply reply;
    FILE *f;
    char flags[16], *data = NULL;
    long size;
    int status;

    if (c == NULL)
        return INTERNAL_ERROR;
    f = localFilePath ? fopen(localFilePath, "rb") : NULL;
    if (f == NULL) {
        set_cstr(errorMessage, "local file not found");
        return FILE_NOT_FOUND;
    }
    if (fseek(f, 0, SEEK_END) != 0 || (size = ftell(f)) < 0 || fseek(f, 0, SEEK_SET) != 0
        || (data = malloc((size_t)size + 1)) == NULL || fread(data, 1, (size_t)size, f) != (size_t)size) {
        fclose(f);
        free(data);
        set_cstr(errorMessage, "cannot read the local file");
        return INTERNAL_ERROR;
    }
    fclose(f);
    snprintf(flags, sizeof flags, "%d", fileFlags);
    buf_pair_str(&request, "op", "send");
    buf_pair_str(&request, "box", fileBox);
    buf_pair_str(&request, "name", remoteFileName && *remoteFileName ? remoteFileName : base_name(localFilePath));
    buf_pair_str(&request, "flags", flags);
    buf_pair_str(&request, "compression", compression);
    buf_pair(&request, "data", data, (size_t)size);
    free(data);
    status = exchange(c, &request, &reply, errorMessage);
    free(request.data);
    if (status != DCS_OK)
        return status;
    status = reply_status(&reply, errorMessage);
    reply_free(&reply);
    if (status == DCS_OK && (fileFlags & 2))
        unlink(localFilePath);
    return status;
}

int ReceiveFileDCSClient(void *id, const char *destinationDirectory, const char *fileBox, const char *remoteFileName,
    int fileFlags, const char *compression, char **errorMessage)
{
    DCSClient *c = id;
    Buf request = { 0 };
    Reply reply;
    const Pair *data;
    struct stat st;
    char flags[16], *target;
    size_t dlen;
    FILE *f;
    int status, written;

    if (c == NULL || destinationDirectory == NULL || remoteFileName == NULL || *remoteFileName == '\0')
        return INVALID_PARAMETER;
    dlen = strlen(destinationDirectory);
    target = malloc(dlen + strlen(remoteFileName) + 2);
    if (target == NULL)
        return INTERNAL_ERROR;
    sprintf(target, "%s%s%s", destinationDirectory,
        dlen > 0 && destinationDirectory[dlen - 1] != '/' ? "/" : "", base_name(remoteFileName));
    if (!(fileFlags & 1) && stat(target, &st) == 0) {
        free(target);
        set_cstr(errorMessage, "local file exists");
        return FILE_EXIST;
    }
    snprintf(flags, sizeof flags, "%d", fileFlags);
    buf_pair_str(&request, "op", "receive");
    buf_pair_str(&request, "box", fileBox);
    buf_pair_str(&request, "name", remoteFileName);
    buf_pair_str(&request, "flags", flags);
    buf_pair_str(&request, "compression", compression);
    status = exchange(c, &request, &reply, errorMessage);
    free(request.data);
    if (status != DCS_OK) {
        free(target);
        return status;
    }
    status = reply_status(&reply, errorMessage);
    data = reply_get(&reply, "data");
    if (status == DCS_OK) {
        f = fopen(target, "wb");
        written = f != NULL && (data == NULL || fwrite(data->value, 1, data->vlen, f) == data->vlen);
        if (f != NULL && fclose(f) != 0)
            written = 0;
        if (!written) {
            status = errno == ENOSPC ? DISK_FULL : INTERNAL_ERROR;
            set_cstr(errorMessage, strerror(errno));
        }
    }
    reply_free(&reply);
    free(target);
    return status;
}
