/* Stand-in for the riding machine's driver library SRHorseMachineLib: the device is not on this machine.
   ScanDevice answers the text of SR_HORSE_SCAN (empty: no machine connected); each port keeps whether
   it is open and its last speed. */
#include <stdio.h>
#include <stdlib.h>

#define PORTS 256
#define CMD_HORSE_SPEED 2001

static int opened[PORTS];
static long long speeds[PORTS];
static char info[32];

static int holds(int port)
{
    return port >= 0 && port < PORTS;
}

static int is_open(int port)
{
    return holds(port) && opened[port];
}

const char *ScanDevice(void)
{
    const char *scan = getenv("SR_HORSE_SCAN");
    return scan ? scan : "";
}

int OpenDevice(int port)
{
    if (!holds(port))
        return 0;
    opened[port] = 1;
    return 1;
}

int Device_Control(int port, int ctl_type, long long para_1, long long para_2)
{
    if (!is_open(port) || ctl_type != CMD_HORSE_SPEED)
        return 0;
    speeds[port] = para_1;
    return 1;
}

const char *Device_GetInfo(int port, int info_type, void (*cb)(unsigned long long))
{
    if (!is_open(port) || info_type != CMD_HORSE_SPEED)
        return NULL;
    int len = snprintf(info, sizeof info, "%lld", speeds[port]);
    if (cb)
        cb((unsigned long long)len);
    return info;
}
