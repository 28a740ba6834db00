/*
 * Stand-in for kernel32.dll's GetSystemInfo, built as libkernel32.so for Mono: fills
 * SYSTEM_INFO as Windows lays it out, its addresses and processor mask pointer-sized, from
 * this machine.
 */
#define _GNU_SOURCE
#include <sched.h>
#include <stdint.h>
#include <unistd.h>

typedef struct
{
    uint16_t wProcessorArchitecture;
    uint16_t wReserved;
    uint32_t dwPageSize;
    uintptr_t lpMinimumApplicationAddress;
    uintptr_t lpMaximumApplicationAddress;
    uintptr_t dwActiveProcessorMask;
    uint32_t dwNumberOfProcessors;
    uint32_t dwProcessorType;
    uint32_t dwAllocationGranularity;
    uint16_t wProcessorLevel;
    uint16_t wProcessorRevision;
} SYSTEM_INFO;

/* The processor architecture as Windows numbers it (PROCESSOR_ARCHITECTURE_*). */
#if defined(__x86_64__)
#define ARCHITECTURE 9
#elif defined(__aarch64__)
#define ARCHITECTURE 12
#elif defined(__i386__)
#define ARCHITECTURE 0
#elif defined(__arm__)
#define ARCHITECTURE 5
#else
#define ARCHITECTURE 0xFFFF
#endif

void GetSystemInfo(SYSTEM_INFO *info)
{
    cpu_set_t active;

    info->wProcessorArchitecture = ARCHITECTURE;
    info->dwPageSize = sysconf(_SC_PAGESIZE);
    info->dwNumberOfProcessors = sysconf(_SC_NPROCESSORS_ONLN);
    info->dwActiveProcessorMask = 0;
    if (sched_getaffinity(0, sizeof active, &active) == 0)
        for (unsigned cpu = 0; cpu < 8 * sizeof info->dwActiveProcessorMask; cpu++)
            if (CPU_ISSET(cpu, &active))
                info->dwActiveProcessorMask |= (uintptr_t) 1 << cpu;
    /* Memory is mapped a page at a time here. */
    info->dwAllocationGranularity = info->dwPageSize;
}
