/*
 * Stand-in for the native storage library usiEx.dll, which TELRAVIK.USI.Api binds with P/Invoke.
 * It holds only the functions that Tdm.cs, Utils.cs and AutoInit.cs call, under the entry points
 * that Api.cs names. It is no storage engine: every registered DataPlugin reads one plain ini-like
 * text format of this stand-in's own (see sample.usi), and the DataPlugins are listed in
 * dataplugins.ini beside the library. It does not encrypt anything.
 *
 * Handles are objects with a kind and a reference count; usiRelease frees what it is given once
 * nothing else holds it. String handles are tUsiString structs of UTF-16 text (begin, end,
 * storage end), freed with usiStringFree.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>
#include "../text.h"

typedef uint16_t wchar16;

enum {
    eUSI_ILLEGAL_TYPE_CONVERSION = -1002, eUSI_ILLEGAL_PARAMETER_VALUE = -1007, eUSI_INVALID_OBJECT = -1010,
    eUSI_CONTAINER_NOT_CORRECT_DATATYPE = -1100, eUSI_CONTAINER_ILLEGAL_INDEX = -1102,
    eUSI_INSTLIST_ILLEGAL_INDEX = -1200, eUSI_STORE_NOT_MY_FILE = -1309, eUSI_PATH_INVALID = -1500,
    eUSI_PATH_WRITE_FAILED = -1502, eUSI_INSTANCE_ATTRIBUTE_DOES_NOT_EXIST = -1601,
    eUSI_ATTRIBUTE_DOES_NOT_EXIST = -1803, eUSI_ENVIRONMENT_CANNOT_OPEN_STORE = -1900,
    eUSI_ENVIRONMENT_UNKNOWN_STORENAME = -1903, eUSI_ENVIRONMENT_UNKNOWN_STORETYPE = -1906
};

enum {
    eNoTypeUsi = 0, eInt8Usi, eInt16Usi, eInt32Usi, eInt64Usi, eUInt8Usi, eUInt16Usi, eUInt32Usi, eUInt64Usi,
    eFloat32Usi, eFloat64Usi, eStringUsi = 0x17, eTimeUsi = 30, eInstanceUsi = 40
};

typedef struct { wchar16 *begin, *end, *storage_end; } UsiString;
typedef struct { int16_t year, month, day, hour, minute, second, msec; } UsiTime;
typedef struct { int type; uint32_t size; void *data; } Values;

enum { K_ENV = 1, K_STORE, K_INST, K_INSTLIST, K_CONTAINER, K_BULK, K_MATRIX, K_MODEL, K_ENTITY, K_DPMGR };
typedef struct { int kind; int refs; } Obj;

enum { E_ROOT, E_GROUP, E_CHANNEL, E_STORETYPE };
typedef struct { char *name; Values values; } Prop;
typedef struct Node {
    int entity;
    Prop *props;
    uint32_t nprops;
    struct Node *parent, **children;
    uint32_t nchildren;
    Values data;
} Node;

typedef struct { Obj h; Node *root; int config; } Store;
typedef struct { Obj h; Store *store; Node *node; } Inst;
typedef struct { Obj h; Store *store; Node **nodes; uint32_t size; } InstList;
typedef struct { Obj h; Values v; } Container;
typedef struct { Obj h; Store *store; const Values *v; int retrieval; } Bulk;
typedef struct { Obj h; Store *store; Node *group; } Matrix;
typedef struct { Obj h; int entity; } Entity;

static Obj environment = { K_ENV, -1 }, model = { K_MODEL, -1 }, pluginManager = { K_DPMGR, -1 };
static Entity entities[] = { { { K_ENTITY, -1 }, E_ROOT }, { { K_ENTITY, -1 }, E_GROUP }, { { K_ENTITY, -1 }, E_CHANNEL } };
static char timeFormat[64] = "YYYY-MM-DD hh:mm:ss.fff";
static const char *queryPrefix = "/##data_store_manager.storetypes(";

static void fail(int32_t *status, int32_t code) { if (status) *status = code; }

static void *checked(void *handle, int kind, int32_t *status)
{
    if (handle && ((Obj *)handle)->kind == kind) return handle;
    fail(status, eUSI_INVALID_OBJECT);
    return NULL;
}

static void *obj_new(int kind, size_t size)
{
    Obj *o = calloc(1, size);
    o->kind = kind;
    o->refs = 1;
    return o;
}

static void *obj_ref(void *o) { if (((Obj *)o)->refs > 0) ((Obj *)o)->refs++; return o; }

/* ---- text ---- */

static void string_assign(UsiString *s, const wchar16 *text, size_t n)
{
    s->begin = malloc((n + 1) * sizeof(wchar16));
    if (n) memcpy(s->begin, text, n * sizeof(wchar16));
    s->begin[n] = 0;
    s->end = s->storage_end = s->begin + n;
}

static void string_assign_utf8(UsiString *s, const char *text)
{
    wchar16 *buffer = malloc((strlen(text) + 1) * sizeof(wchar16));
    string_assign(s, buffer, to_utf16(text, buffer, strlen(text) + 1));
    free(buffer);
}

static UsiString *string_new_utf8(const char *text)
{
    UsiString *s = malloc(sizeof *s);
    string_assign_utf8(s, text);
    return s;
}

/* UTF-8 copy of a string handle; a null handle gives an empty text. */
static char *handle_utf8(void *handle, int isPath) { return to_utf8(handle ? ((UsiString *)handle)->begin : NULL, isPath); }

typedef struct { char *text; size_t length, capacity; } Buffer;

static void buffer_printf(Buffer *b, const char *format, ...)
{
    va_list args;
    va_start(args, format);
    int n = vsnprintf(NULL, 0, format, args);
    va_end(args);
    if (b->length + n + 1 > b->capacity) {
        b->capacity = (b->length + n + 1) * 2;
        b->text = realloc(b->text, b->capacity);
    }
    va_start(args, format);
    vsnprintf(b->text + b->length, n + 1, format, args);
    va_end(args);
    b->length += n;
}

/* Formats a time with the environment's usiFormatStringTime (YYYY MM DD hh mm ss fff). */
static void format_time(const UsiTime *t, Buffer *b)
{
    const char *f = timeFormat;
    while (*f) {
        if (!strncmp(f, "YYYY", 4)) { buffer_printf(b, "%04d", t->year); f += 4; }
        else if (!strncmp(f, "fff", 3)) { buffer_printf(b, "%03d", t->msec); f += 3; }
        else if (!strncmp(f, "MM", 2)) { buffer_printf(b, "%02d", t->month); f += 2; }
        else if (!strncmp(f, "DD", 2)) { buffer_printf(b, "%02d", t->day); f += 2; }
        else if (!strncmp(f, "hh", 2)) { buffer_printf(b, "%02d", t->hour); f += 2; }
        else if (!strncmp(f, "mm", 2)) { buffer_printf(b, "%02d", t->minute); f += 2; }
        else if (!strncmp(f, "ss", 2)) { buffer_printf(b, "%02d", t->second); f += 2; }
        else buffer_printf(b, "%c", *f++);
    }
}

/* ---- values ---- */

static size_t element_size(int type)
{
    switch (type) {
    case eInt8Usi: case eUInt8Usi: return 1;
    case eInt16Usi: case eUInt16Usi: return 2;
    case eInt32Usi: case eUInt32Usi: case eFloat32Usi: return 4;
    case eInt64Usi: case eUInt64Usi: case eFloat64Usi: return 8;
    case eStringUsi: return sizeof(UsiString);
    case eTimeUsi: return sizeof(UsiTime);
    default: return 0;
    }
}

static void values_free(Values *v)
{
    if (v->type == eStringUsi)
        for (uint32_t i = 0; i < v->size; i++) free(((UsiString *)v->data)[i].begin);
    free(v->data);
    v->data = NULL;
    v->size = 0;
}

static void values_resize(Values *v, uint32_t size)
{
    size_t es = element_size(v->type);
    if (v->type == eStringUsi)
        for (uint32_t i = size; i < v->size; i++) free(((UsiString *)v->data)[i].begin);
    v->data = realloc(v->data, size * es + 1);
    if (size > v->size) memset((char *)v->data + v->size * es, 0, (size - v->size) * es);
    if (v->type == eStringUsi)
        for (uint32_t i = v->size; i < size; i++) string_assign(&((UsiString *)v->data)[i], NULL, 0);
    v->size = size;
}

static void values_copy(Values *to, const Values *from, uint32_t start, uint32_t count)
{
    to->type = from->type;
    to->size = count;
    to->data = malloc(count * element_size(from->type) + 1);
    memcpy(to->data, (char *)from->data + start * element_size(from->type), count * element_size(from->type));
    if (from->type == eStringUsi)
        for (uint32_t i = 0; i < count; i++) {
            UsiString *s = &((UsiString *)to->data)[i];
            string_assign(s, s->begin, s->end - s->begin);
        }
}

static void values_times_to_strings(Values *v)
{
    UsiString *strings = malloc(v->size * sizeof(UsiString) + 1);
    for (uint32_t i = 0; i < v->size; i++) {
        Buffer b = { 0 };
        buffer_printf(&b, "%s", "");
        format_time(&((UsiTime *)v->data)[i], &b);
        string_assign_utf8(&strings[i], b.text);
        free(b.text);
    }
    free(v->data);
    v->data = strings;
    v->type = eStringUsi;
}

static void values_set_text(Values *v, const char *text)
{
    v->type = eStringUsi;
    v->size = 1;
    v->data = malloc(sizeof(UsiString));
    string_assign_utf8(v->data, text);
}

/* Adds a text at the end of a list of texts. */
static void values_append_text(Values *v, const char *text)
{
    v->type = eStringUsi;
    values_resize(v, v->size + 1);
    UsiString *last = &((UsiString *)v->data)[v->size - 1];
    free(last->begin);
    string_assign_utf8(last, text);
}

/* Parses "integer:", "int8:", "real:", "time:" (lists split by blanks) or "text:" (the rest) values. */
static int values_parse(Values *v, const char *text)
{
    const char *colon = strchr(text, ':');
    if (!colon) return -1;
    size_t prefix = colon - text;
    const char *p = colon + 1;
    if (prefix == 4 && !strncmp(text, "text", 4)) { values_set_text(v, p); return 0; }
    if (prefix == 7 && !strncmp(text, "integer", 7)) v->type = eInt32Usi;
    else if (prefix == 4 && !strncmp(text, "int8", 4)) v->type = eInt8Usi;
    else if (prefix == 4 && !strncmp(text, "real", 4)) v->type = eFloat64Usi;
    else if (prefix == 4 && !strncmp(text, "time", 4)) v->type = eTimeUsi;
    else return -1;
    for (;;) {
        while (isspace((unsigned char)*p)) p++;
        if (!*p) return 0;
        char *end = (char *)p;
        values_resize(v, v->size + 1);
        if (v->type == eInt32Usi) ((int32_t *)v->data)[v->size - 1] = (int32_t)strtol(p, &end, 10);
        else if (v->type == eInt8Usi) ((int8_t *)v->data)[v->size - 1] = (int8_t)strtol(p, &end, 10);
        else if (v->type == eFloat64Usi) ((double *)v->data)[v->size - 1] = strtod(p, &end);
        else {
            UsiTime *t = &((UsiTime *)v->data)[v->size - 1];
            int used = 0;
            if (sscanf(p, "%hd-%hd-%hdT%hd:%hd:%hd%n", &t->year, &t->month, &t->day, &t->hour, &t->minute, &t->second, &used) < 6)
                return -1;
            end += used;
            if (*end == '.') {
                char *digits = end + 1;
                t->msec = (int16_t)strtol(digits, &end, 10);
                for (long n = end - digits; n < 3; n++) t->msec *= 10;
            }
        }
        if (end == p || (*end && !isspace((unsigned char)*end))) return -1;
        p = end;
    }
}

/* ---- tree ---- */

static Prop *node_prop(const Node *node, const char *name)
{
    for (uint32_t i = 0; i < node->nprops; i++)
        if (!strcasecmp(node->props[i].name, name)) return &node->props[i];
    return NULL;
}

static Prop *node_add_prop(Node *node, const char *name)
{
    Prop *prop = node_prop(node, name);
    if (prop) { values_free(&prop->values); return prop; }
    node->props = realloc(node->props, (node->nprops + 1) * sizeof(Prop));
    prop = &node->props[node->nprops++];
    prop->name = strdup(name);
    memset(&prop->values, 0, sizeof prop->values);
    return prop;
}

static const char *node_text(const Node *node, const char *name)
{
    Prop *prop = node_prop(node, name);
    static char text[1024];
    if (!prop || prop->values.type != eStringUsi || !prop->values.size) return NULL;
    char *utf8 = to_utf8(((UsiString *)prop->values.data)->begin, 0);
    snprintf(text, sizeof text, "%s", utf8);
    free(utf8);
    return text;
}

static Node *node_add(Node *parent, int entity)
{
    Node *node = calloc(1, sizeof *node);
    node->entity = entity;
    node->parent = parent;
    if (parent) {
        parent->children = realloc(parent->children, (parent->nchildren + 1) * sizeof(Node *));
        parent->children[parent->nchildren++] = node;
    }
    return node;
}

static void node_free(Node *node)
{
    if (!node) return;
    for (uint32_t i = 0; i < node->nchildren; i++) node_free(node->children[i]);
    for (uint32_t i = 0; i < node->nprops; i++) { free(node->props[i].name); values_free(&node->props[i].values); }
    values_free(&node->data);
    free(node->props);
    free(node->children);
    free(node);
}

typedef int (*IniHandler)(Node *root, const char *section, const char *key, const char *value);

/* Reads an ini file: the handler gets each section (key NULL), then each key; -1 on any fault. */
static int ini_read(const char *path, Node *root, IniHandler handler)
{
    FILE *f = fopen(path, "r");
    char line[8192], section[256] = "";
    int result = f ? 0 : -1;
    while (!result && fgets(line, sizeof line, f)) {
        char *l = trim(line), *eq;
        if (!*l || *l == ';' || *l == '#') continue;
        if (*l == '[' && l[strlen(l) - 1] == ']') {
            l[strlen(l) - 1] = 0;
            snprintf(section, sizeof section, "%s", trim(l + 1));
            result = handler(root, section, NULL, NULL);
        } else if ((eq = strchr(l, '=')) != NULL && *section) {
            *eq = 0;
            result = handler(root, section, trim(l), trim(eq + 1));
        } else {
            result = -1;
        }
    }
    if (f) fclose(f);
    return result;
}

static Node *last_child(Node *node) { return node && node->nchildren ? node->children[node->nchildren - 1] : NULL; }

/* A data file: [root], then [group] sections, each followed by its [channel] sections. */
static int data_line(Node *root, const char *section, const char *key, const char *value)
{
    if (!key) {
        if (!strcmp(section, "root")) return root->nprops || root->nchildren ? -1 : (values_set_text(&node_add_prop(root, "name")->values, ""), 0);
        if (!strcmp(section, "group")) return root->nprops ? (node_add(root, E_GROUP), 0) : -1;
        if (!strcmp(section, "channel")) return last_child(root) ? (node_add(last_child(root), E_CHANNEL), 0) : -1;
        return -1;
    }
    Node *group = last_child(root), *node = !strcmp(section, "root") ? root : !strcmp(section, "group") ? group : last_child(group);
    if (!strcmp(key, "name") || !strcmp(key, "description")) { values_set_text(&node_add_prop(node, key)->values, value); return 0; }
    if (node->entity == E_CHANNEL && !strcmp(key, "values")) {
        values_free(&node->data);
        return values_parse(&node->data, value) || node->data.type == eStringUsi || node->data.type == eInt32Usi ? -1 : 0;
    }
    return values_parse(&node_add_prop(node, key)->values, value);
}

/* The settings: a section a DataPlugin, named by its header. */
static int settings_line(Node *root, const char *section, const char *key, const char *value)
{
    if (!key) { values_set_text(&node_add_prop(node_add(root, E_STORETYPE), "name")->values, section); return 0; }
    Prop *prop = node_add_prop(last_child(root), key);
    if (!strcmp(key, "documentplugin") || !strcmp(key, "protected")) {
        char text[64];
        snprintf(text, sizeof text, "integer:%s", value);
        return values_parse(&prop->values, text);
    }
    if (strcmp(key, "extensions")) { values_set_text(&prop->values, value); return 0; }
    prop->values.type = eStringUsi;
    char *list = strdup(value), *save = NULL;
    for (char *e = strtok_r(list, ";, \t", &save); e; e = strtok_r(NULL, ";, \t", &save)) values_append_text(&prop->values, e);
    free(list);
    return 0;
}

/* Path of a file beside this library (the file it is, when a link led to it). */
static char *beside_library(const char *name)
{
    Dl_info info;
    char *path, *library;
    dladdr((void *)beside_library, &info);
    library = realpath(info.dli_fname, NULL);
    const char *slash = strrchr(library, '/');
    if (asprintf(&path, "%.*s/%s", (int)(slash - library), library, name) < 0) path = NULL;
    free(library);
    return path;
}

static Store *store_load(const char *path, IniHandler handler, int config)
{
    Store *store = obj_new(K_STORE, sizeof(Store));
    store->root = node_add(NULL, E_ROOT);
    store->config = config;
    if (ini_read(path, store->root, handler) || (!config && !store->root->nprops)) {
        node_free(store->root);
        free(store);
        return NULL;
    }
    return store;
}

static Store *settings_load(void)
{
    char *path = beside_library("dataplugins.ini");
    Store *store = store_load(path, settings_line, 1);
    free(path);
    return store;
}

static Node *settings_find(Store *settings, const char *name)
{
    for (uint32_t i = 0; i < settings->root->nchildren; i++)
        if (!strcasecmp(node_text(settings->root->children[i], "name"), name)) return settings->root->children[i];
    return NULL;
}

/* A configuration query's terms: key=value, key='text' or key@='text', true when the store type's
   property (filefilters.extension: its extensions, any case) holds the text, or when it is '*'. */
static int query_term(const char **p, const Node *type);

/* Terms joined by and, or by blanks alone, up to an or, a closing parenthesis or the end. */
static int query_and(const char **p, const Node *type)
{
    int result = query_term(p, type);
    for (;;) {
        while (**p == ' ') (*p)++;
        if (!**p || **p == ')' || !strncmp(*p, "or ", 3)) return result;
        if (!strncmp(*p, "and ", 4)) *p += 4;
        result = query_term(p, type) && result;
    }
}

/* Groups of and-joined terms joined by or, which binds less. */
static int query_or(const char **p, const Node *type)
{
    int result = query_and(p, type);
    while (!strncmp(*p, "or ", 3)) {
        *p += 3;
        result = query_and(p, type) || result;
    }
    return result;
}

static int query_term(const char **p, const Node *type)
{
    while (**p == ' ') (*p)++;
    if (**p == '(') {
        (*p)++;
        int result = query_or(p, type);
        if (**p == ')') (*p)++;
        return result;
    }
    size_t keyLength = strcspn(*p, "@=");
    char key[64];
    snprintf(key, sizeof key, "%.*s", (int)keyLength, *p);
    *p += keyLength + ((*p)[keyLength] == '@');
    if (**p == '=') (*p)++;
    int quoted = **p == '\'';
    const char *value = *p + quoted;
    size_t length = strcspn(value, quoted ? "'" : " )");
    *p = value + length + (quoted && value[length] == '\'');
    int extension = !strcmp(key, "filefilters.extension");
    Prop *prop = node_prop(type, extension ? "extensions" : key);
    if (length == 1 && *value == '*') return 1;
    for (uint32_t i = 0; prop && prop->values.type == eStringUsi && i < prop->values.size; i++) {
        char *text = to_utf8(((UsiString *)prop->values.data)[i].begin, 0);
        int equal = strlen(text) == length && !(extension ? strncasecmp : strncmp)(text, value, length);
        free(text);
        if (equal) return 1;
    }
    return 0;
}

/* Whether a store type fits the terms in a query's parentheses. */
static int query_matches(const char *query, const Node *type)
{
    const char *p = query + strlen(queryPrefix);
    return query_or(&p, type);
}

static Inst *inst_new(Store *store, Node *node)
{
    Inst *inst = obj_new(K_INST, sizeof(Inst));
    inst->store = obj_ref(store);
    inst->node = node;
    return inst;
}

/* An empty list with room for the given number of nodes. */
static InstList *instlist_new(Store *store, uint32_t capacity)
{
    InstList *list = obj_new(K_INSTLIST, sizeof(InstList));
    list->store = obj_ref(store);
    list->nodes = malloc(sizeof(Node *) * (capacity + 1));
    return list;
}

static Container *container_new(void) { return obj_new(K_CONTAINER, sizeof(Container)); }

/* ---- library ---- */

void Init(void) {}

void usiCleanup(void) {}

uint32_t usiRelease(void *any)
{
    Obj *o = any;
    if (!o || o->refs < 0) return 0;
    if (--o->refs > 0) return o->refs;
    switch (o->kind) {
    case K_STORE: node_free(((Store *)o)->root); break;
    case K_INST: usiRelease(((Inst *)o)->store); break;
    case K_INSTLIST: usiRelease(((InstList *)o)->store); free(((InstList *)o)->nodes); break;
    case K_CONTAINER: values_free(&((Container *)o)->v); break;
    case K_BULK: usiRelease(((Bulk *)o)->store); break;
    case K_MATRIX: usiRelease(((Matrix *)o)->store); break;
    }
    free(o);
    return 0;
}

void *usiStringCreateW(const wchar16 *value, int32_t *status)
{
    (void)status;
    UsiString *s = malloc(sizeof *s);
    size_t n = 0;
    while (value && value[n]) n++;
    string_assign(s, value, n);
    return s;
}

wchar16 *usiStringCStrW(void *str, int32_t *status)
{
    if (!str) { fail(status, eUSI_INVALID_OBJECT); return NULL; }
    return ((UsiString *)str)->begin;
}

void usiStringFree(void *str, int32_t *status)
{
    (void)status;
    if (str) { free(((UsiString *)str)->begin); free(str); }
}

void *usiGetEnvironment(uint32_t clientId, void *url, uint32_t clientUsiVersion, int32_t *status)
{
    (void)clientId; (void)url; (void)clientUsiVersion; (void)status;
    return &environment;
}

void usiEnvironmentSetParameter(void *env, void *name, void *value, int32_t *status)
{
    Container *c = checked(value, K_CONTAINER, status);
    char *param = handle_utf8(name, 0);
    if (!checked(env, K_ENV, status) || !c) {
    } else if (strcmp(param, "usiFormatStringTime") || c->v.type != eStringUsi || c->v.size != 1) {
        fail(status, eUSI_ILLEGAL_PARAMETER_VALUE);
    } else {
        char *format = to_utf8(((UsiString *)c->v.data)->begin, 0);
        snprintf(timeFormat, sizeof timeFormat, "%s", format);
        free(format);
    }
    free(param);
}

void *usiEnvironmentConnectStoreName(void *env, void *storeName, void *auth, int32_t *status)
{
    (void)auth;
    char *name = handle_utf8(storeName, 0);
    Store *store = NULL;
    if (!checked(env, K_ENV, status)) {
    } else if (strcmp(name, "ni.usi.config.datastore")) {
        fail(status, eUSI_ENVIRONMENT_UNKNOWN_STORENAME);
    } else if (!(store = settings_load())) {
        fail(status, eUSI_ENVIRONMENT_CANNOT_OPEN_STORE);
    }
    free(name);
    return store;
}

void *usiEnvironmentConnectFile(void *env, void *filename, void *storeType, uint32_t openmode, void *taggedmodel, void *auth, int32_t *status)
{
    (void)openmode; (void)taggedmodel; (void)auth;
    if (!checked(env, K_ENV, status)) return NULL;
    char *path = handle_utf8(filename, 1), *type = handle_utf8(storeType, 0);
    Store *settings = settings_load(), *store = NULL;
    if (!settings || !settings_find(settings, type)) fail(status, eUSI_ENVIRONMENT_UNKNOWN_STORETYPE);
    else if (!(store = store_load(path, data_line, 0))) fail(status, eUSI_STORE_NOT_MY_FILE);
    if (settings) usiRelease(settings);
    free(path);
    free(type);
    return store;
}

void *usiEnvironmentGetDataPluginMgr(void *env, int32_t *status)
{
    return checked(env, K_ENV, status) ? &pluginManager : NULL;
}

void *usiInstanceGetStore(void *inst, int32_t *status)
{
    Inst *i = checked(inst, K_INST, status);
    return i ? obj_ref(i->store) : NULL;
}

void *usiStoreGetModel(void *store, int32_t *status)
{
    return checked(store, K_STORE, status) ? &model : NULL;
}

void *usiModelGetEntityOfInstance(void *m, void *inst, int32_t *status)
{
    Inst *i = checked(inst, K_INST, status);
    if (!checked(m, K_MODEL, status) || !i) return NULL;
    if (i->node->entity > E_CHANNEL) { fail(status, eUSI_INVALID_OBJECT); return NULL; }
    return &entities[i->node->entity];
}

static const char *entityAttributes[][5] = {
    { "name", "description", "groups", NULL },
    { "name", "description", "root", "channels", NULL },
    { "name", "description", "group", NULL }
};

void *usiEntityListAttributes(void *entity, int32_t *status)
{
    Entity *e = checked(entity, K_ENTITY, status);
    if (!e) return NULL;
    Container *c = container_new();
    c->v.type = eStringUsi;
    for (const char **a = entityAttributes[e->entity]; *a; a++) values_append_text(&c->v, *a);
    return c;
}

int32_t usiEntityGetAttributeType(void *entity, void *attrName, int32_t *status)
{
    Entity *e = checked(entity, K_ENTITY, status);
    char *name = handle_utf8(attrName, 0);
    int32_t type = eNoTypeUsi;
    for (const char **a = e ? entityAttributes[e->entity] : NULL; a && *a && type == eNoTypeUsi; a++)
        if (!strcmp(*a, name)) type = a - entityAttributes[e->entity] < 2 ? eStringUsi : eInstanceUsi;
    if (e && type == eNoTypeUsi) fail(status, eUSI_ATTRIBUTE_DOES_NOT_EXIST);
    free(name);
    return type;
}

/* The element's own (custom) properties, in the order of the file. */
void *usiInstanceGetInstanceAttributes(void *inst, int32_t *status)
{
    Inst *i = checked(inst, K_INST, status);
    if (!i) return NULL;
    Container *c = container_new();
    c->v.type = eStringUsi;
    for (uint32_t k = 0; k < i->node->nprops; k++) {
        if (!strcmp(i->node->props[k].name, "name") || !strcmp(i->node->props[k].name, "description")) continue;
        values_append_text(&c->v, i->node->props[k].name);
    }
    return c;
}

static Bulk *bulk_new(Store *store, const Values *v)
{
    Bulk *bulk = obj_new(K_BULK, sizeof(Bulk));
    bulk->store = obj_ref(store);
    bulk->v = v;
    bulk->retrieval = v->type;
    return bulk;
}

void *usiInstanceGetBulk(void *inst, void *attrName, int32_t *status)
{
    Inst *i = checked(inst, K_INST, status);
    char *name = handle_utf8(attrName, 0);
    Prop *prop = i ? node_prop(i->node, name) : NULL;
    free(name);
    if (i && (!prop || !prop->values.size)) fail(status, eUSI_INSTANCE_ATTRIBUTE_DOES_NOT_EXIST);
    return prop && prop->values.size ? bulk_new(i->store, &prop->values) : NULL;
}

void *usiInstanceGetTypedMatrix(void *inst, uint16_t matrixType, int32_t *status)
{
    Inst *i = checked(inst, K_INST, status);
    if (!i) return NULL;
    if (i->node->entity != E_GROUP || matrixType != 2) { fail(status, eUSI_ILLEGAL_PARAMETER_VALUE); return NULL; }
    Matrix *matrix = obj_new(K_MATRIX, sizeof(Matrix));
    matrix->store = obj_ref(i->store);
    matrix->group = i->node;
    return matrix;
}

void *usiMatrixGetBulk(void *matrix, void *channel, int32_t *status)
{
    Matrix *m = checked(matrix, K_MATRIX, status);
    Inst *c = checked(channel, K_INST, status);
    if (!m || !c) return NULL;
    if (c->node->parent != m->group) { fail(status, eUSI_ILLEGAL_PARAMETER_VALUE); return NULL; }
    return bulk_new(m->store, &c->node->data);
}

/* Relations: /##tdm_root from a store, groups and channels down, group and root up. */
void *usiNodeGetInstance(void *node, void *path, int32_t *status)
{
    Obj *o = node;
    char *p = handle_utf8(path, 0);
    Store *store = NULL;
    Node *found = NULL;
    if (o && o->kind == K_STORE && !((Store *)o)->config && !strcmp(p, "/##tdm_root")) {
        store = (Store *)o;
        found = store->root;
    } else if (o && o->kind == K_INST) {
        store = ((Inst *)o)->store;
        Node *n = ((Inst *)o)->node;
        if ((n->entity == E_CHANNEL && !strcmp(p, "group")) || (n->entity == E_GROUP && !strcmp(p, "root"))) found = n->parent;
    }
    free(p);
    if (!o || (o->kind != K_STORE && o->kind != K_INST)) fail(status, eUSI_INVALID_OBJECT);
    else if (!found) fail(status, eUSI_PATH_INVALID);
    return found ? inst_new(store, found) : NULL;
}

void *usiNodeGetInstList(void *node, void *path, int32_t *status)
{
    Obj *o = node;
    char *p = handle_utf8(path, 0);
    InstList *list = NULL;
    if (o && o->kind == K_STORE && ((Store *)o)->config && !strncmp(p, queryPrefix, strlen(queryPrefix)) && p[strlen(p) - 1] == ')') {
        Node *root = ((Store *)o)->root;
        list = instlist_new((Store *)o, root->nchildren);
        for (uint32_t i = 0; i < root->nchildren; i++)
            if (query_matches(p, root->children[i])) list->nodes[list->size++] = root->children[i];
    } else if (o && o->kind == K_INST) {
        Node *n = ((Inst *)o)->node;
        if ((n->entity == E_ROOT && !strcmp(p, "groups")) || (n->entity == E_GROUP && !strcmp(p, "channels"))) {
            list = instlist_new(((Inst *)o)->store, n->nchildren);
            for (uint32_t i = 0; i < n->nchildren; i++) list->nodes[list->size++] = n->children[i];
        }
    }
    free(p);
    if (!o || (o->kind != K_STORE && o->kind != K_INST)) fail(status, eUSI_INVALID_OBJECT);
    else if (!list) fail(status, eUSI_PATH_INVALID);
    return list;
}

uint32_t usiInstListSize(void *list, int32_t *status)
{
    InstList *l = checked(list, K_INSTLIST, status);
    return l ? l->size : 0;
}

void *usiInstListGetAt(void *list, uint32_t index, int32_t *status)
{
    InstList *l = checked(list, K_INSTLIST, status);
    if (!l) return NULL;
    if (index >= l->size) { fail(status, eUSI_INSTLIST_ILLEGAL_INDEX); return NULL; }
    return inst_new(l->store, l->nodes[index]);
}

/* Values at a path: the store type names a configuration query selects, or a node's property
   (filefilters.name gives a store type's extensions, icon the bytes of its icon file). */
void *usiNodeGetValue(void *node, void *path, int32_t *status)
{
    Obj *o = node;
    char *p = handle_utf8(path, 0);
    Container *c = NULL;
    size_t length = strlen(p);
    if (o && o->kind == K_STORE && ((Store *)o)->config && !strncmp(p, queryPrefix, strlen(queryPrefix))
        && length > 6 && !strcmp(p + length - 6, ").name")) {
        Node *root = ((Store *)o)->root;
        c = container_new();
        c->v.type = eStringUsi;
        for (uint32_t i = 0; i < root->nchildren; i++)
            if (query_matches(p, root->children[i])) values_append_text(&c->v, node_text(root->children[i], "name"));
    } else if (o && o->kind == K_INST) {
        Node *n = ((Inst *)o)->node;
        const char *icon = n->entity == E_STORETYPE && !strcmp(p, "icon") ? node_text(n, "icon") : NULL;
        Prop *prop = node_prop(n, n->entity == E_STORETYPE && !strcmp(p, "filefilters.name") ? "extensions" : p);
        if (icon) {
            char *file = beside_library(icon);
            FILE *f = fopen(file, "rb");
            if (f) {
                c = container_new();
                c->v.type = eUInt8Usi;
                int ch;
                while ((ch = fgetc(f)) != EOF) {
                    values_resize(&c->v, c->v.size + 1);
                    ((uint8_t *)c->v.data)[c->v.size - 1] = (uint8_t)ch;
                }
                fclose(f);
            }
            free(file);
        } else if (prop && strcmp(p, "icon")) {
            c = container_new();
            values_copy(&c->v, &prop->values, 0, prop->values.size);
        }
    }
    free(p);
    if (!o || (o->kind != K_STORE && o->kind != K_INST)) fail(status, eUSI_INVALID_OBJECT);
    else if (!c) fail(status, eUSI_PATH_INVALID);
    return c;
}

void *usiNodeGetScalarString(void *node, void *path, int32_t *status)
{
    Inst *i = checked(node, K_INST, status);
    char *p = handle_utf8(path, 0);
    const char *text = i ? node_text(i->node, p) : NULL;
    free(p);
    if (i && !text) fail(status, eUSI_PATH_INVALID);
    return text ? string_new_utf8(text) : NULL;
}

int32_t usiNodeGetScalarInt32(void *node, void *path, int32_t *status)
{
    Inst *i = checked(node, K_INST, status);
    char *p = handle_utf8(path, 0);
    Prop *prop = i ? node_prop(i->node, p) : NULL;
    free(p);
    if (prop && prop->values.type == eInt32Usi && prop->values.size) return *(int32_t *)prop->values.data;
    if (i) fail(status, eUSI_PATH_INVALID);
    return 0;
}

/* ---- containers ---- */

void *usiCreateContainer(int32_t *status)
{
    (void)status;
    return container_new();
}

uint32_t usiContainerSize(void *container, int32_t *status)
{
    Container *c = checked(container, K_CONTAINER, status);
    return c ? c->v.size : 0;
}

void usiContainerResize(void *container, uint32_t size, int32_t *status)
{
    Container *c = checked(container, K_CONTAINER, status);
    if (c) values_resize(&c->v, size);
}

int32_t usiContainerGetType(void *container, int32_t *status)
{
    Container *c = checked(container, K_CONTAINER, status);
    return c ? c->v.type : eNoTypeUsi;
}

/* An empty container takes any type; times become text in the environment's time format. */
int32_t usiContainerChangeType(void *container, int32_t newType, int32_t *status)
{
    Container *c = checked(container, K_CONTAINER, status);
    if (!c) return eNoTypeUsi;
    int32_t old = c->v.type;
    if (old == newType) return old;
    if (!c->v.size) { values_free(&c->v); c->v.type = newType; }
    else if (old == eTimeUsi && newType == eStringUsi) values_times_to_strings(&c->v);
    else fail(status, eUSI_ILLEGAL_TYPE_CONVERSION);
    return old;
}

static Container *typed(void *container, int type, int32_t *status)
{
    Container *c = checked(container, K_CONTAINER, status);
    if (c && (c->v.type != type || !c->v.size)) { fail(status, eUSI_CONTAINER_NOT_CORRECT_DATATYPE); return NULL; }
    return c;
}

#define NUMERIC(Name, ctype, type) \
    ctype usiContainerGetScalar##Name(void *container, int32_t *status) \
    { Container *c = typed(container, type, status); return c ? ((ctype *)c->v.data)[0] : 0; } \
    const ctype *usiContainerGetArray##Name(void *container, int32_t *status) \
    { Container *c = typed(container, type, status); return c ? (const ctype *)c->v.data : NULL; }

NUMERIC(Int8, int8_t, eInt8Usi)
NUMERIC(Int16, int16_t, eInt16Usi)
NUMERIC(Int32, int32_t, eInt32Usi)
NUMERIC(Int64, int64_t, eInt64Usi)
NUMERIC(UInt8, uint8_t, eUInt8Usi)
NUMERIC(UInt16, uint16_t, eUInt16Usi)
NUMERIC(UInt32, uint32_t, eUInt32Usi)
NUMERIC(UInt64, uint64_t, eUInt64Usi)
NUMERIC(Float32, float, eFloat32Usi)
NUMERIC(Float64, double, eFloat64Usi)

/* A copy, for the caller to free. */
void *usiContainerGetScalarString(void *container, int32_t *status)
{
    Container *c = typed(container, eStringUsi, status);
    if (!c) return NULL;
    UsiString *s = malloc(sizeof *s), *from = c->v.data;
    string_assign(s, from->begin, from->end - from->begin);
    return s;
}

/* The container's own string, which stays valid while the container lives. */
void *usiContainerGetStringByIndex(void *container, uint32_t index, int32_t *status)
{
    Container *c = typed(container, eStringUsi, status);
    if (c && index >= c->v.size) { fail(status, eUSI_CONTAINER_ILLEGAL_INDEX); return NULL; }
    return c ? &((UsiString *)c->v.data)[index] : NULL;
}

void usiContainerSetStringByIndex(void *container, uint32_t index, void *value, int32_t *status)
{
    Container *c = typed(container, eStringUsi, status);
    if (!c) return;
    if (index >= c->v.size || !value) { fail(status, eUSI_CONTAINER_ILLEGAL_INDEX); return; }
    UsiString *to = &((UsiString *)c->v.data)[index], *from = value;
    free(to->begin);
    string_assign(to, from->begin, from->end - from->begin);
}

void usiContainerSetScalarString(void *container, void *value, int32_t *status)
{
    Container *c = checked(container, K_CONTAINER, status);
    if (!c || !value) { fail(status, eUSI_ILLEGAL_PARAMETER_VALUE); return; }
    UsiString *from = value;
    values_free(&c->v);
    c->v.type = eStringUsi;
    values_resize(&c->v, 1);
    free(((UsiString *)c->v.data)->begin);
    string_assign(c->v.data, from->begin, from->end - from->begin);
}

/* ---- bulks ---- */

uint64_t usiBulkSize64(void *bulk, int32_t *status)
{
    Bulk *b = checked(bulk, K_BULK, status);
    return b ? b->v->size : 0;
}

uint32_t usiBulkSize(void *bulk, int32_t *status) { return (uint32_t)usiBulkSize64(bulk, status); }

int32_t usiBulkGetType(void *bulk, int32_t *status)
{
    Bulk *b = checked(bulk, K_BULK, status);
    return b ? b->v->type : eNoTypeUsi;
}

void usiBulkSetRetrievalType(void *bulk, int32_t type, int32_t *status)
{
    Bulk *b = checked(bulk, K_BULK, status);
    if (b && type != b->v->type && !(type == eStringUsi && b->v->type == eTimeUsi)) fail(status, eUSI_ILLEGAL_TYPE_CONVERSION);
    else if (b) b->retrieval = type;
}

void *usiBulkGetValuesSubset(void *bulk, uint64_t startIndex, uint64_t count, int32_t *status)
{
    Bulk *b = checked(bulk, K_BULK, status);
    if (!b) return NULL;
    if (startIndex > b->v->size) { fail(status, eUSI_CONTAINER_ILLEGAL_INDEX); return NULL; }
    if (count > b->v->size - startIndex) count = b->v->size - startIndex;
    Container *c = container_new();
    values_copy(&c->v, b->v, (uint32_t)startIndex, (uint32_t)count);
    if (b->retrieval == eStringUsi && c->v.type == eTimeUsi) values_times_to_strings(&c->v);
    return c;
}

void *usiBulkGetValues(void *bulk, int32_t *status)
{
    Bulk *b = checked(bulk, K_BULK, status);
    return b ? usiBulkGetValuesSubset(bulk, 0, b->v->size, status) : NULL;
}

/* ---- DataPlugin registration ---- */

/* The registration text: the flags given, then a settings section for each named DataPlugin. */
static int32_t registration(void *pluginNames, void *storeDefinitions, uint32_t encrypt, int64_t adjustDate, Buffer *b)
{
    Container *names = checked(pluginNames, K_CONTAINER, NULL), *defs = storeDefinitions;
    Store *settings = settings_load();
    int32_t result = 0;
    if (!names || (names->v.size && names->v.type != eStringUsi) || !settings) result = eUSI_ILLEGAL_PARAMETER_VALUE;
    buffer_printf(b, "; DataPlugin registration of the usi stand-in\n[export]\nencryptscripts=%u\n", encrypt);
    if (adjustDate >= 0) buffer_printf(b, "adjustexportdate=%d\n", (int)adjustDate);
    for (uint32_t i = 0; !result && i < names->v.size; i++) {
        char *name = to_utf8(((UsiString *)names->v.data)[i].begin, 0);
        Node *type = settings_find(settings, name);
        free(name);
        if (!type) { result = eUSI_ENVIRONMENT_UNKNOWN_STORETYPE; break; }
        buffer_printf(b, "[%s]\n", node_text(type, "name"));
        for (uint32_t k = 0; k < type->nprops; k++) {
            Prop *prop = &type->props[k];
            if (!strcmp(prop->name, "name")) continue;
            buffer_printf(b, "%s=", prop->name);
            for (uint32_t v = 0; v < prop->values.size; v++) {
                if (prop->values.type == eInt32Usi) { buffer_printf(b, "%d", ((int32_t *)prop->values.data)[v]); continue; }
                char *text = to_utf8(((UsiString *)prop->values.data)[v].begin, 0);
                buffer_printf(b, v ? ";%s" : "%s", text);
                free(text);
            }
            buffer_printf(b, "\n");
        }
    }
    for (uint32_t i = 0; !result && defs && i + 2 < defs->v.size; i += 3) {
        char *name = to_utf8(((UsiString *)defs->v.data)[i].begin, 0), *parameter = to_utf8(((UsiString *)defs->v.data)[i + 1].begin, 0),
             *plugin = to_utf8(((UsiString *)defs->v.data)[i + 2].begin, 0);
        buffer_printf(b, "[store]\nname=%s\nparameter=%s\ndataplugin=%s\n", name, parameter, plugin);
        free(name); free(parameter); free(plugin);
    }
    if (settings) usiRelease(settings);
    return result;
}

uint32_t usiDataPluginMgrExportDataPlugins(void *manager, void *urifilename, void *pluginNames, uint32_t exportEncrypted, uint32_t adjustExportDate, int32_t *status)
{
    if (!checked(manager, K_DPMGR, status)) return 0;
    Buffer b = { 0 };
    int32_t result = registration(pluginNames, NULL, exportEncrypted, adjustExportDate, &b);
    char *path = handle_utf8(urifilename, 1);
    FILE *f = result ? NULL : fopen(path, "w");
    if (f) { fputs(b.text, f); fclose(f); }
    else fail(status, result ? result : eUSI_PATH_WRITE_FAILED);
    free(path);
    free(b.text);
    return f ? ((Container *)pluginNames)->v.size : 0;
}

void *usiDataPluginMgrCreateUriString(void *manager, void *pluginNames, void *storeDefinitions, uint32_t exportEncrypted, int32_t *status)
{
    if (!checked(manager, K_DPMGR, status) || (storeDefinitions && !checked(storeDefinitions, K_CONTAINER, status))) return NULL;
    Buffer b = { 0 };
    int32_t result = registration(pluginNames, storeDefinitions, exportEncrypted, -1, &b);
    UsiString *s = result ? NULL : string_new_utf8(b.text);
    if (result) fail(status, result);
    free(b.text);
    return s;
}
