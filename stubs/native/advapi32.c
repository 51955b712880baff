/*
 * Stand-in for Windows' advapi32.dll (not the real library), built as libadvapi32.so. Linux has
 * no security descriptors on shared memory or registry keys, so these calls are plain stand-ins:
 * they fill in what the caller reads and report success.
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

int InitializeSecurityDescriptor(void *pSecurityDescriptor, uint32_t revision)
{
    if (pSecurityDescriptor == NULL || revision != 1)
        return 0;
    memset(pSecurityDescriptor, 0, 8 + 4 * sizeof(void *));
    *(uint8_t *)pSecurityDescriptor = (uint8_t)revision;
    return 1;
}

int SetSecurityDescriptorDacl(void *pSecurityDescriptor, int daclPresent, void *pDacl, int daclDefaulted)
{
    (void)daclPresent;
    (void)pDacl;
    (void)daclDefaulted;
    return pSecurityDescriptor != NULL;
}

/* Security info of a named object: a new empty security descriptor, freed with LocalFree. */
uint32_t GetNamedSecurityInfo(const uint16_t *objectName, int objectType, uint32_t securityInfo,
                              void **owner, void **group, void **dacl, void **sacl, void **securityDescriptor)
{
    (void)objectType;
    (void)securityInfo;
    if (objectName == NULL || securityDescriptor == NULL)
        return 87; /* ERROR_INVALID_PARAMETER */
    *securityDescriptor = calloc(1, 8 + 4 * sizeof(void *));
    if (owner) *owner = NULL;
    if (group) *group = NULL;
    if (dacl) *dacl = NULL;
    if (sacl) *sacl = NULL;
    return 0;
}

/* A new access list holding the given entries, freed with LocalFree. */
uint32_t SetEntriesInAcl(uint32_t count, void *entries, void *oldAcl, void **newAcl)
{
    (void)entries;
    (void)oldAcl;
    if (newAcl == NULL)
        return 87;
    *newAcl = calloc(1, 8 + count * 16);
    return 0;
}

uint32_t SetNamedSecurityInfo(const uint16_t *objectName, int objectType, uint32_t securityInfo,
                              void *owner, void *group, void *dacl, void *sacl)
{
    (void)objectType;
    (void)securityInfo;
    (void)owner;
    (void)group;
    (void)dacl;
    (void)sacl;
    return objectName == NULL ? 87 : 0;
}
