/* Stand-in for Simple MAPI (MAPI32.dll): MAPILogon, MAPIResolveName, MAPISendMail, MAPIFreeBuffer
 * and MAPILogoff, the entry points renteBex's Email action (006, MAPIEngine) and MivoVik (022) call.
 * There is no mail client here: a message handed to MAPISendMail is written as an .eml file into the
 * folder the environment variable RENTEBEX_MAIL_DROP names (the layout of the managed stand-ins'
 * MailDrop.cs). With the variable unset there is no profile to log on to (MAPI_E_LOGIN_FAILURE).
 * Built by stubs/MAPI32/MAPI32.csproj into libMAPI32.so; mono finds it through the <dllmap> in
 * renteBex.Actions.Email.dll.config. Strings are UTF-8 (mono marshals CharSet.Ansi as UTF-8). */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <unistd.h>

#define SUCCESS_SUCCESS 0
#define MAPI_E_FAILURE 2
#define MAPI_E_LOGIN_FAILURE 3
#define MAPI_E_INSUFFICIENT_MEMORY 5
#define MAPI_E_ATTACHMENT_OPEN_FAILURE 12
#define MAPI_E_UNKNOWN_RECIPIENT 14
#define MAPI_E_INVALID_SESSION 19

#define MAPI_LOGON_UI 0x00000001
#define MAPI_DIALOG 0x00000008

#define MAPI_ORIG 0
#define MAPI_TO 1
#define MAPI_CC 2
#define MAPI_BCC 3

typedef struct {
    uint32_t ulReserved;
    uint32_t ulRecipClass;
    char *lpszName;
    char *lpszAddress;
    uint32_t ulEIDSize;
    void *lpEntryID;
} MapiRecipDesc;

typedef struct {
    uint32_t ulReserved;
    uint32_t flFlags;
    uint32_t nPosition;
    char *lpszPathName;
    char *lpszFileName;
    void *lpFileType;
} MapiFileDesc;

typedef struct {
    uint32_t ulReserved;
    char *lpszSubject;
    char *lpszNoteText;
    char *lpszMessageType;
    char *lpszDateReceived;
    char *lpszConversationID;
    uint32_t flFlags;
    MapiRecipDesc *lpOriginator;
    uint32_t nRecipCount;
    MapiRecipDesc *lpRecips;
    uint32_t nFileCount;
    MapiFileDesc *lpFileDesc;
} MapiMessage;

static int session_tag;

static const char *drop_folder(void)
{
    const char *f = getenv("RENTEBEX_MAIL_DROP");
    return (f && *f) ? f : NULL;
}

uint32_t MAPILogon(uintptr_t ulUIParam, const char *lpszProfileName, const char *lpszPassword,
                   uint32_t flFlags, uint32_t ulReserved, uintptr_t *lplhSession)
{
    if (!lplhSession)
        return MAPI_E_FAILURE;
    *lplhSession = 0;
    if (!drop_folder())
        return MAPI_E_LOGIN_FAILURE;
    *lplhSession = (uintptr_t)&session_tag;
    return SUCCESS_SUCCESS;
}

uint32_t MAPILogoff(uintptr_t lhSession, uintptr_t ulUIParam, uint32_t flFlags, uint32_t ulReserved)
{
    return lhSession == (uintptr_t)&session_tag ? SUCCESS_SUCCESS : MAPI_E_INVALID_SESSION;
}

uint32_t MAPIFreeBuffer(void *pv)
{
    free(pv);
    return SUCCESS_SUCCESS;
}

/* Without an address book only a name that is an SMTP address resolves: to itself, in one buffer
 * (descriptor and strings) that MAPIFreeBuffer releases. */
uint32_t MAPIResolveName(uintptr_t lhSession, uintptr_t ulUIParam, const char *lpszName, uint32_t flFlags,
                         uint32_t ulReserved, MapiRecipDesc **lppRecip)
{
    size_t n;
    MapiRecipDesc *r;
    char *s;
    if (!lppRecip)
        return MAPI_E_FAILURE;
    *lppRecip = NULL;
    if (lhSession != (uintptr_t)&session_tag)
        return MAPI_E_INVALID_SESSION;
    if (!lpszName || !strchr(lpszName, '@'))
        return MAPI_E_UNKNOWN_RECIPIENT;
    n = strlen(lpszName) + 1;
    r = (MapiRecipDesc *)calloc(1, sizeof(MapiRecipDesc) + 2 * n + 5);
    if (!r)
        return MAPI_E_INSUFFICIENT_MEMORY;
    s = (char *)(r + 1);
    memcpy(s, lpszName, n);
    r->lpszName = s;
    s += n;
    memcpy(s, "SMTP:", 5);
    memcpy(s + 5, lpszName, n);
    r->lpszAddress = s;
    r->ulRecipClass = MAPI_TO;
    *lppRecip = r;
    return SUCCESS_SUCCESS;
}

static const char b64[] = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+/";

/* base64 of len bytes; lines of 76 characters when wrap */
static void put_base64(FILE *f, const unsigned char *p, size_t len, int wrap)
{
    size_t i;
    int col = 0;
    for (i = 0; i < len; i += 3) {
        unsigned v = p[i] << 16 | (i + 1 < len ? p[i + 1] << 8 : 0) | (i + 2 < len ? p[i + 2] : 0);
        fputc(b64[v >> 18 & 63], f);
        fputc(b64[v >> 12 & 63], f);
        fputc(i + 1 < len ? b64[v >> 6 & 63] : '=', f);
        fputc(i + 2 < len ? b64[v & 63] : '=', f);
        col += 4;
        if (wrap && col >= 76) {
            fputs("\r\n", f);
            col = 0;
        }
    }
    if (wrap && col)
        fputs("\r\n", f);
}

/* the text, or one RFC 2047 encoded word when it holds anything outside printable ASCII */
static void put_word(FILE *f, const char *s)
{
    const unsigned char *p;
    for (p = (const unsigned char *)s; *p; p++)
        if (*p < 32 || *p > 126)
            break;
    if (!*p) {
        fputs(s, f);
        return;
    }
    fputs("=?utf-8?B?", f);
    put_base64(f, (const unsigned char *)s, strlen(s), 0);
    fputs("?=", f);
}

static const char *address_of(const MapiRecipDesc *r)
{
    const char *a = (r->lpszAddress && *r->lpszAddress) ? r->lpszAddress : r->lpszName;
    if (a && strncmp(a, "SMTP:", 5) == 0)
        a += 5;
    return a ? a : "";
}

static void put_recipients(FILE *f, const char *header, const MapiMessage *m, uint32_t cls)
{
    uint32_t i;
    int first = 1;
    for (i = 0; i < m->nRecipCount; i++) {
        if (m->lpRecips[i].ulRecipClass != cls)
            continue;
        fputs(first ? header : ", ", f);
        fputs(address_of(&m->lpRecips[i]), f);
        first = 0;
    }
    if (!first)
        fputs("\r\n", f);
}

/* the body with every line end as CRLF */
static void put_text(FILE *f, const char *s)
{
    for (; s && *s; s++) {
        if (*s == '\r' && s[1] == '\n')
            continue;
        if (*s == '\n' || *s == '\r')
            fputs("\r\n", f);
        else
            fputc(*s, f);
    }
    fputs("\r\n", f);
}

static unsigned char *read_file(const char *path, size_t *len)
{
    FILE *f = fopen(path, "rb");
    unsigned char *buf;
    long n;
    if (!f)
        return NULL;
    fseek(f, 0, SEEK_END);
    n = ftell(f);
    fseek(f, 0, SEEK_SET);
    buf = (unsigned char *)malloc(n > 0 ? n : 1);
    if (buf && n > 0 && fread(buf, 1, n, f) != (size_t)n) {
        free(buf);
        buf = NULL;
    }
    fclose(f);
    *len = n > 0 ? (size_t)n : 0;
    return buf;
}

static const char *base_name(const char *path)
{
    const char *s = strrchr(path, '/'), *b = strrchr(path, '\\');
    if (b > s)
        s = b;
    return s ? s + 1 : path;
}

uint32_t MAPISendMail(uintptr_t lhSession, uintptr_t ulUIParam, MapiMessage *lpMessage, uint32_t flFlags,
                      uint32_t ulReserved)
{
    const char *folder = drop_folder();
    char path[4096], tmp[4096], boundary[64], stamp[32];
    unsigned char **data;
    size_t *lens;
    uint32_t i;
    FILE *f;
    time_t now = time(NULL);
    struct tm tm;
    static unsigned counter;

    if (!lpMessage)
        return MAPI_E_FAILURE;
    if (!folder)
        return MAPI_E_LOGIN_FAILURE;
    if (lhSession != 0 && lhSession != (uintptr_t)&session_tag)
        return MAPI_E_INVALID_SESSION;

    /* the attachments are read first: one that can't be opened fails the send */
    data = (unsigned char **)calloc(lpMessage->nFileCount + 1, sizeof(*data));
    lens = (size_t *)calloc(lpMessage->nFileCount + 1, sizeof(*lens));
    if (!data || !lens) {
        free(data);
        free(lens);
        return MAPI_E_INSUFFICIENT_MEMORY;
    }
    for (i = 0; i < lpMessage->nFileCount; i++) {
        const char *p = lpMessage->lpFileDesc[i].lpszPathName;
        data[i] = p ? read_file(p, &lens[i]) : NULL;
        if (!data[i]) {
            while (i--)
                free(data[i]);
            free(data);
            free(lens);
            return MAPI_E_ATTACHMENT_OPEN_FAILURE;
        }
    }

    localtime_r(&now, &tm);
    strftime(stamp, sizeof stamp, "%Y%m%d-%H%M%S", &tm);
    snprintf(tmp, sizeof tmp, "%s/.%s-MAPI-%d-%u.tmp", folder, stamp, (int)getpid(), counter);
    snprintf(path, sizeof path, "%s/%s-MAPI-%d-%u.eml", folder, stamp, (int)getpid(), counter++);
    snprintf(boundary, sizeof boundary, "=_part_%lx_%u", (unsigned long)now, counter);
    f = fopen(tmp, "wb");
    if (!f) {
        for (i = 0; i < lpMessage->nFileCount; i++)
            free(data[i]);
        free(data);
        free(lens);
        return MAPI_E_FAILURE;
    }

    fputs("X-Mailer: MAPI stand-in (renteBex.NET)\r\n", f);
    fprintf(f, "X-StandIn-Action: %s\r\n", (flFlags & MAPI_DIALOG) ? "Dialog" : "Send");
    strftime(stamp, sizeof stamp, "%a, %d %b %Y %H:%M:%S %z", &tm);
    fprintf(f, "Date: %s\r\n", stamp);
    if (lpMessage->lpOriginator)
        fprintf(f, "From: %s\r\n", address_of(lpMessage->lpOriginator));
    put_recipients(f, "To: ", lpMessage, MAPI_TO);
    put_recipients(f, "Cc: ", lpMessage, MAPI_CC);
    put_recipients(f, "Bcc: ", lpMessage, MAPI_BCC);
    fputs("Subject: ", f);
    put_word(f, lpMessage->lpszSubject ? lpMessage->lpszSubject : "");
    fputs("\r\nMIME-Version: 1.0\r\n", f);
    if (lpMessage->nFileCount > 0)
        fprintf(f, "Content-Type: multipart/mixed; boundary=\"%s\"\r\n\r\n--%s\r\n", boundary, boundary);
    fputs("Content-Type: text/plain; charset=utf-8\r\nContent-Transfer-Encoding: 8bit\r\n\r\n", f);
    put_text(f, lpMessage->lpszNoteText);
    for (i = 0; i < lpMessage->nFileCount; i++) {
        const MapiFileDesc *d = &lpMessage->lpFileDesc[i];
        const char *name = (d->lpszFileName && *d->lpszFileName) ? d->lpszFileName : base_name(d->lpszPathName);
        fprintf(f, "\r\n--%s\r\nContent-Type: application/octet-stream; name=\"", boundary);
        put_word(f, name);
        fputs("\"\r\nContent-Disposition: attachment; filename=\"", f);
        put_word(f, name);
        fputs("\"\r\nContent-Transfer-Encoding: base64\r\n\r\n", f);
        put_base64(f, data[i], lens[i], 1);
        free(data[i]);
    }
    if (lpMessage->nFileCount > 0)
        fprintf(f, "\r\n--%s--\r\n", boundary);
    free(data);
    free(lens);
    if (fclose(f) != 0 || rename(tmp, path) != 0) {
        remove(tmp);
        return MAPI_E_FAILURE;
    }
    return SUCCESS_SUCCESS;
}
