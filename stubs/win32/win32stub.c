/*
 * A stand-in for the Windows DLLs that GenericHid imports (kernel32, setupapi, hid, user32),
 * for running the editor under Mono on Linux. App.config maps those DLL names to this library
 * with <dllmap ... os="!windows"/>, and win32.targets builds it beside the exe.
 *
 * The device list is the entries of one folder: $LCDHID_DIR, or /tmp/lcdhid when that is not
 * set (names starting with a dot are skipped). A device path carries its ids as Windows paths
 * do, e.g. /tmp/lcdhid/hid#vid_04cc&pid_0802#panel; the panel stand-in (stubs/panel) links its
 * pty there under such a name.
 *
 * CreateFile opens the path through Mono's own File.Open, because a Mono FileStream only
 * accepts handles that Mono's file layer opened. The handle is taken from the stream's
 * SafeFileHandle, which is then marked invalid so the stream never closes it.
 *
 * RegisterDeviceNotification does the host's part: a thread watches the folder and, when a
 * device appears there or goes away (also a link whose panel died), posts WM_DEVICECHANGE to
 * the registered window through System.Windows.Forms' own queue (XplatUI.PostMessage).
 */
#include <dirent.h>
#include <pthread.h>
#include <sys/stat.h>
#include <unistd.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <termios.h>
#include <mono/jit/jit.h>
#include <mono/metadata/appdomain.h>
#include <mono/metadata/class.h>
#include <mono/metadata/object.h>
#include <mono/metadata/threads.h>

typedef struct {
    uint32_t Data1;
    uint16_t Data2;
    uint16_t Data3;
    uint8_t Data4[8];
} GUID;

typedef struct {
    int32_t Size;
    uint16_t VendorID;
    uint16_t ProductID;
    uint16_t VersionNumber;
} HIDD_ATTRIBUTES;

typedef struct {
    uint16_t Usage;
    uint16_t UsagePage;
    uint16_t InputReportByteLength;
    uint16_t OutputReportByteLength;
    uint16_t FeatureReportByteLength;
    uint16_t Reserved[17];
    uint16_t Counts[10];
} HIDP_CAPS;

typedef struct {
    uint32_t cbSize;
    GUID InterfaceClassGuid;
    uint32_t Flags;
    uintptr_t Reserved;
} SP_DEVICE_INTERFACE_DATA;

/* What SetupDiGetClassDevs returns: the full paths of the folder's entries. */
typedef struct {
    int count;
    char **paths;
} DEVICE_LIST;

static const GUID hid_guid = { 0x4D1E55B2, 0xF16F, 0x11CF, { 0x88, 0xCB, 0x00, 0x11, 0x11, 0x00, 0x00, 0x30 } };

/* The path each open handle was made from, so HidD_GetAttributes can read the ids from it. */
#define MAX_HANDLES 4096
static char *handle_paths[MAX_HANDLES];

/* ---------------- kernel32 ---------------- */

/* Opens a file with System.IO.File.Open(path, mode, access, share) and returns its handle. */
static intptr_t open_with_mono(const char *name, int mode, int access, int share)
{
    MonoImage *corlib = mono_get_corlib();
    MonoClass *file = mono_class_from_name(corlib, "System.IO", "File");
    MonoClass *safehandle = mono_class_from_name(corlib, "System.Runtime.InteropServices", "SafeHandle");
    MonoMethod *open = mono_class_get_method_from_name(file, "Open", 4);
    MonoObject *exc = NULL;
    void *args[4];
    args[0] = mono_string_new(mono_domain_get(), name);
    args[1] = &mode;
    args[2] = &access;
    args[3] = &share;
    MonoObject *stream = mono_runtime_invoke(open, NULL, args, &exc);
    if (exc != NULL || stream == NULL)
        return -1;
    MonoProperty *prop = mono_class_get_property_from_name(mono_object_get_class(stream), "SafeFileHandle");
    MonoObject *safe = mono_runtime_invoke(mono_property_get_get_method(prop), stream, NULL, &exc);
    if (exc != NULL || safe == NULL)
        return -1;
    MonoObject *boxed = mono_runtime_invoke(mono_class_get_method_from_name(safehandle, "DangerousGetHandle", 0), safe, NULL, &exc);
    if (exc != NULL || boxed == NULL)
        return -1;
    intptr_t handle = *(intptr_t *)mono_object_unbox(boxed);
    mono_runtime_invoke(mono_class_get_method_from_name(safehandle, "SetHandleAsInvalid", 0), safe, NULL, &exc);
    return handle;
}

/* The creation dispositions and share flags have the same numbers as FileMode and FileShare. */
intptr_t CreateFile(const char *name, uint32_t access, int32_t share, void *security, int32_t disposition, int32_t flags, intptr_t template_file)
{
    int fileaccess = 0;
    if (name == NULL)
        return -1;
    if (access & 0x80000000u)
        fileaccess |= 1;
    if (access & 0x40000000u)
        fileaccess |= 2;
    if (fileaccess == 0)
        fileaccess = 1; /* a query-only handle is opened for reading */
    intptr_t handle = open_with_mono(name, disposition, fileaccess, share);
    if (handle >= 0 && handle < MAX_HANDLES) {
        free(handle_paths[handle]);
        handle_paths[handle] = strdup(name);
    }
    return handle;
}

/* ---------------- hid ---------------- */

void HidD_GetHidGuid(GUID *guid)
{
    *guid = hid_guid;
}

/* Reads the hex number that follows key ("vid_" or "pid_") in path; -1 if it is not there. */
static int id_from_path(const char *path, const char *key)
{
    for (const char *p = path; *p; p++)
        if (strncasecmp(p, key, 4) == 0)
            return (int)strtol(p + 4, NULL, 16);
    return -1;
}

int HidD_GetAttributes(intptr_t handle, HIDD_ATTRIBUTES *attributes)
{
    if (handle < 0 || handle >= MAX_HANDLES || handle_paths[handle] == NULL)
        return 0;
    int vid = id_from_path(handle_paths[handle], "vid_");
    int pid = id_from_path(handle_paths[handle], "pid_");
    if (vid < 0 || pid < 0)
        return 0;
    attributes->VendorID = (uint16_t)vid;
    attributes->ProductID = (uint16_t)pid;
    attributes->VersionNumber = 0x0100;
    return 1;
}

int HidD_GetPreparsedData(intptr_t handle, void **preparsed)
{
    static int data;
    *preparsed = &data;
    return 1;
}

int HidD_FreePreparsedData(void *preparsed)
{
    return 1;
}

/* Every device here has 65-byte input and output reports (report id + 64 bytes). */
int32_t HidP_GetCaps(void *preparsed, HIDP_CAPS *caps)
{
    memset(caps, 0, sizeof(HIDP_CAPS));
    caps->Usage = 1;
    caps->UsagePage = 0xFF00;
    caps->InputReportByteLength = 65;
    caps->OutputReportByteLength = 65;
    return 0x00110000; /* HIDP_STATUS_SUCCESS */
}

int HidD_GetNumInputBuffers(intptr_t handle, int32_t *count)
{
    *count = 32;
    return 1;
}

/* Drops input that is waiting on the device (the handle is a file descriptor here). */
int HidD_FlushQueue(intptr_t handle)
{
    tcflush((int)handle, TCIFLUSH);
    return 1;
}

/* ---------------- setupapi ---------------- */

static int compare_paths(const void *a, const void *b)
{
    return strcmp(*(char *const *)a, *(char *const *)b);
}

void *SetupDiGetClassDevs(GUID *guid, const char *enumerator, void *parent, int32_t flags)
{
    DEVICE_LIST *list = calloc(1, sizeof(DEVICE_LIST));
    const char *dir = getenv("LCDHID_DIR");
    if (dir == NULL || *dir == 0)
        dir = "/tmp/lcdhid";
    DIR *d = opendir(dir);
    if (d == NULL)
        return list;
    struct dirent *e;
    struct stat st;
    while ((e = readdir(d)) != NULL) {
        if (e->d_name[0] == '.')
            continue;
        char *path = malloc(strlen(dir) + strlen(e->d_name) + 2);
        strcpy(path, dir);
        strcat(path, "/");
        strcat(path, e->d_name);
        if (stat(path, &st) != 0) { /* only present devices: a link to a closed pty is dead */
            free(path);
            continue;
        }
        list->paths = realloc(list->paths, sizeof(char *) * (list->count + 1));
        list->paths[list->count++] = path;
    }
    closedir(d);
    if (list->count > 0)
        qsort(list->paths, list->count, sizeof(char *), compare_paths);
    return list;
}

int SetupDiEnumDeviceInterfaces(DEVICE_LIST *list, void *devinfo, GUID *guid, int32_t index, SP_DEVICE_INTERFACE_DATA *data)
{
    if (index < 0 || index >= list->count)
        return 0;
    data->InterfaceClassGuid = *guid;
    data->Flags = 1;
    data->Reserved = (uintptr_t)index;
    return 1;
}

/* The detail data is a 4-byte cbSize followed by the path; with no buffer only the size is given. */
int SetupDiGetDeviceInterfaceDetail(DEVICE_LIST *list, SP_DEVICE_INTERFACE_DATA *data, void *detail, int32_t size, int32_t *required, void *devinfo)
{
    const char *path = list->paths[data->Reserved];
    int32_t need = 4 + (int32_t)strlen(path) + 1;
    if (required != NULL)
        *required = need;
    if (detail == NULL || size < need)
        return 0;
    strcpy((char *)detail + 4, path);
    return 1;
}

int SetupDiDestroyDeviceInfoList(DEVICE_LIST *list)
{
    for (int i = 0; i < list->count; i++)
        free(list->paths[i]);
    free(list->paths);
    free(list);
    return 1;
}

/* ---------------- user32 ---------------- */

static intptr_t notify_window;           /* the window registered last */
static int32_t notify_domain;            /* the id of the application domain it lives in */
static DEVICE_LIST *registered_devices;  /* the devices present at the last registration */
static pthread_mutex_t registration = PTHREAD_MUTEX_INITIALIZER;

typedef struct {
    intptr_t window;
    int32_t domain;
    intptr_t event;
    const char *path;
} DEVICE_CHANGE;

/* Posts WM_DEVICECHANGE (0x219) with the event and a DEV_BROADCAST_DEVICEINTERFACE for the path,
 * as Windows does; the message is posted, so its lParam buffer is never freed. It runs in the
 * window's application domain (none once that is unloaded), on a thread of its own that ends
 * afterwards: a thread that stays attached to Mono but sleeps outside it holds up Mono's GC. */
static void *post_device_change(void *arg)
{
    DEVICE_CHANGE *change = arg;
    MonoThread *thread = mono_thread_attach(mono_get_root_domain());
    MonoDomain *domain = mono_domain_get_by_id(change->domain);
    if (domain == NULL || !mono_domain_set(domain, 0)) {
        mono_thread_detach(thread);
        return NULL;
    }
    MonoImage *forms = mono_image_loaded("System.Windows.Forms");
    MonoClass *xplatui = mono_class_from_name(forms, "System.Windows.Forms", "XplatUI");
    size_t n = strlen(change->path);
    uint8_t *broadcast = calloc(1, 28 + 2 * (n + 1));
    *(int32_t *)broadcast = (int32_t)(28 + 2 * (n + 1));
    *(int32_t *)(broadcast + 4) = 5; /* DBT_DEVTYP_DEVICEINTERFACE */
    memcpy(broadcast + 12, &hid_guid, sizeof(GUID));
    for (size_t i = 0; i < n; i++)
        broadcast[28 + 2 * i] = (uint8_t)change->path[i];
    int32_t msg = 0x219;
    intptr_t lparam = (intptr_t)broadcast;
    void *args[4] = { &change->window, &msg, &change->event, &lparam };
    MonoObject *exc = NULL;
    mono_runtime_invoke(mono_class_get_method_from_name(xplatui, "PostMessage", 4), NULL, args, &exc);
    mono_domain_set(mono_get_root_domain(), 0);
    mono_thread_detach(thread);
    return NULL;
}

static void post(intptr_t window, int32_t domain, intptr_t event, const char *path)
{
    DEVICE_CHANGE change = { window, domain, event, path };
    pthread_t thread;
    if (pthread_create(&thread, NULL, post_device_change, &change) == 0)
        pthread_join(thread, NULL);
}

static int listed(DEVICE_LIST *list, const char *path)
{
    for (int i = 0; i < list->count; i++)
        if (strcmp(list->paths[i], path) == 0)
            return 1;
    return 0;
}

/* Compares the present devices every half second with the last look, or with those present at
 * a registration made since, and posts the changes to the window registered when they were seen:
 * the look and a registration never overlap, so a new window gets no change from before it. */
static void *watch_devices(void *unused)
{
    DEVICE_LIST *before = NULL;
    for (;;) {
        pthread_mutex_lock(&registration);
        if (registered_devices != NULL) {
            if (before != NULL)
                SetupDiDestroyDeviceInfoList(before);
            before = registered_devices;
            registered_devices = NULL;
        }
        DEVICE_LIST *now = SetupDiGetClassDevs(NULL, NULL, NULL, 0);
        intptr_t window = notify_window;
        int32_t domain = notify_domain;
        pthread_mutex_unlock(&registration);
        for (int i = 0; i < now->count; i++)
            if (!listed(before, now->paths[i]))
                post(window, domain, 0x8000, now->paths[i]); /* DBT_DEVICEARRIVAL */
        for (int i = 0; i < before->count; i++)
            if (!listed(now, before->paths[i]))
                post(window, domain, 0x8004, before->paths[i]); /* DBT_DEVICEREMOVECOMPLETE */
        SetupDiDestroyDeviceInfoList(before);
        before = now;
        usleep(500000);
    }
    return NULL;
}

/* Sends the recipient the changes that come after this registration (see watch_devices). */
void *RegisterDeviceNotification(void *recipient, void *filter, int32_t flags)
{
    static pthread_t watcher;
    pthread_mutex_lock(&registration);
    DEVICE_LIST *present = SetupDiGetClassDevs(NULL, NULL, NULL, 0);
    notify_window = (intptr_t)recipient;
    notify_domain = mono_domain_get_id(mono_domain_get());
    if (registered_devices != NULL)
        SetupDiDestroyDeviceInfoList(registered_devices);
    registered_devices = present;
    pthread_mutex_unlock(&registration);
    if (watcher == 0)
        pthread_create(&watcher, NULL, watch_devices, NULL);
    return (void *)1;
}
