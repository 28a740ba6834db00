/*
 * Stand-in for Windows Installer's msi.dll, built as libmsi.so for Mono: the functions that
 * Sage.Installation's MsiLib imports, with its signatures (strings as UTF-8 char*) and its
 * result codes (MsiError).
 *
 * The installed products are a text file whose path MSI_STUB_STORE gives (no file: nothing
 * installed), a fact a line: "{PRODUCT-CODE} Name=Value". A name is a product property
 * (ProductName, VersionString, ProductVersion, UpgradeCode, ...), Feature or Component, the
 * last two once a line for each feature or component. A package is a text file of such lines.
 */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <unistd.h>

/* The version MsiGetFileVersion gives for msi.dll: this stand-in's own. */
#define STUB_VERSION "5.0.0.0"

enum
{
    Success = 0, FileNotFound = 2, InvalidParameter = 87, MoreData = 234, NoMoreItems = 259,
    FileInvalid = 1006, InstallServiceFailure = 1601, UnknownProduct = 1605,
    UnknownProperty = 1608, InstallPackageOpenFailed = 1619
};

#define GUID_CHARS 38

struct fact
{
    char product[GUID_CHARS + 1];
    char name[64];
    char value[1024];
};

/* A braced GUID: {XXXXXXXX-XXXX-XXXX-XXXX-XXXXXXXXXXXX}. */
static int is_guid(const char *text)
{
    if (text == NULL || strlen(text) != GUID_CHARS || text[0] != '{' || text[GUID_CHARS - 1] != '}')
        return 0;
    for (int i = 1; i < GUID_CHARS - 1; i++)
        if ((i == 9 || i == 14 || i == 19 || i == 24) ? text[i] != '-' : !isxdigit((unsigned char) text[i]))
            return 0;
    return 1;
}

/* Reads the facts of a file; lines of another form are passed over. No file: none. */
static struct fact *read_facts(const char *path, size_t *count)
{
    struct fact *facts = NULL;
    char line[1200];
    FILE *file = path ? fopen(path, "r") : NULL;

    *count = 0;
    while (file != NULL && fgets(line, sizeof line, file))
    {
        char *equals = strchr(line, '=');
        line[strcspn(line, "\r\n")] = '\0';
        if (equals == NULL || strlen(line) < GUID_CHARS + 2 || line[GUID_CHARS] != ' ')
            continue;
        *equals = '\0';
        facts = realloc(facts, (*count + 1) * sizeof *facts);
        snprintf(facts[*count].product, sizeof facts->product, "%.*s", GUID_CHARS, line);
        snprintf(facts[*count].name, sizeof facts->name, "%s", line + GUID_CHARS + 1);
        snprintf(facts[*count].value, sizeof facts->value, "%s", equals + 1);
        (*count)++;
    }
    if (file != NULL)
        fclose(file);
    return facts;
}

static struct fact *read_store(size_t *count)
{
    return read_facts(getenv("MSI_STUB_STORE"), count);
}

/* Whether a fact before the i-th has its product (same_product) and its name and value
 * (same_value): the enumerations give each item once. */
static int seen_before(const struct fact *facts, size_t i, int same_product, int same_value)
{
    for (size_t j = 0; j < i; j++)
    {
        if (same_product && strcasecmp(facts[j].product, facts[i].product) != 0)
            continue;
        if (same_value && (strcmp(facts[j].name, facts[i].name) != 0 || strcasecmp(facts[j].value, facts[i].value) != 0))
            continue;
        return 1;
    }
    return 0;
}

/* Copies text to a buffer of *size characters as Windows Installer does: a null buffer only
 * reports the size; a small one gives MoreData with the size needed. */
static unsigned copy_out(const char *text, char *buffer, unsigned *size)
{
    unsigned length = strlen(text);
    unsigned capacity = *size;

    *size = length;
    if (buffer == NULL)
        return Success;
    if (capacity <= length)
        return MoreData;
    strcpy(buffer, text);
    return Success;
}

/* Copies the index-th matching item to a buffer of GUID_CHARS + 1 characters; the match and
 * the sameness of two items are what match() and seen_before() say. */
static unsigned enumerate(unsigned index, char *buffer, int (*match)(const struct fact *, const char *),
                          const char *key, int same_product, int same_value, int give_product)
{
    size_t count;
    struct fact *facts = read_store(&count);
    unsigned result = NoMoreItems;

    for (size_t i = 0; i < count && result == NoMoreItems; i++)
        if (match(&facts[i], key) && !seen_before(facts, i, same_product, same_value) && index-- == 0)
        {
            snprintf(buffer, GUID_CHARS + 1, "%s", give_product ? facts[i].product : facts[i].value);
            result = Success;
        }
    free(facts);
    return result;
}

static int any_fact(const struct fact *fact, const char *key)
{
    return 1;
}

static int upgrade_code_is(const struct fact *fact, const char *key)
{
    return strcmp(fact->name, "UpgradeCode") == 0 && strcasecmp(fact->value, key) == 0;
}

static int feature_of(const struct fact *fact, const char *key)
{
    return strcmp(fact->name, "Feature") == 0 && strcasecmp(fact->product, key) == 0;
}

static int is_component(const struct fact *fact, const char *key)
{
    return strcmp(fact->name, "Component") == 0;
}

static int is_installed(const char *product)
{
    size_t count;
    struct fact *facts = read_store(&count);
    int found = 0;

    for (size_t i = 0; i < count && !found; i++)
        found = strcasecmp(facts[i].product, product) == 0;
    free(facts);
    return found;
}

unsigned MsiEnumProducts(unsigned index, char *product)
{
    return enumerate(index, product, any_fact, NULL, 1, 0, 1);
}

unsigned MsiEnumRelatedProducts(const char *upgradeCode, unsigned reserved, unsigned index, char *product)
{
    if (!is_guid(upgradeCode))
        return InvalidParameter;
    return enumerate(index, product, upgrade_code_is, upgradeCode, 1, 1, 1);
}

unsigned MsiEnumFeatures(const char *product, unsigned index, char *feature, char *featureParent)
{
    if (!is_guid(product))
        return InvalidParameter;
    if (!is_installed(product))
        return UnknownProduct;
    featureParent[0] = '\0';
    return enumerate(index, feature, feature_of, product, 1, 1, 0);
}

unsigned MsiEnumComponents(unsigned index, char *component)
{
    return enumerate(index, component, is_component, NULL, 0, 1, 0);
}

unsigned MsiGetProductInfo(const char *product, const char *property, char *value, unsigned *valueSize)
{
    size_t count;
    struct fact *facts;
    unsigned result = UnknownProduct;

    if (!is_guid(product) || property == NULL || valueSize == NULL)
        return InvalidParameter;
    facts = read_store(&count);
    for (size_t i = 0; i < count && (result == UnknownProduct || result == UnknownProperty); i++)
        if (strcasecmp(facts[i].product, product) == 0)
            result = strcmp(facts[i].name, property) == 0 ? copy_out(facts[i].value, value, valueSize) : UnknownProperty;
    free(facts);
    return result;
}

unsigned MsiInstallProduct(const char *path, const char *commandLineArgs)
{
    size_t count;
    struct fact *facts;
    const char *storePath = getenv("MSI_STUB_STORE");
    FILE *store;

    if (access(path, R_OK) != 0)
        return InstallPackageOpenFailed;
    if (storePath == NULL || (store = fopen(storePath, "a")) == NULL)
        return InstallServiceFailure;
    facts = read_facts(path, &count);
    for (size_t i = 0; i < count; i++)
        fprintf(store, "%s %s=%s\n", facts[i].product, facts[i].name, facts[i].value);
    free(facts);
    fclose(store);
    return Success;
}

unsigned MsiGetFileVersion(const char *path, char *version, unsigned *versionSize, char *language, unsigned *languageSize)
{
    const char *name = path + strlen(path);
    unsigned result;

    while (name > path && name[-1] != '/' && name[-1] != '\\')
        name--;
    if (strcasecmp(name, "msi.dll") != 0)
        return access(path, F_OK) == 0 ? FileInvalid : FileNotFound;
    result = copy_out(STUB_VERSION, version, versionSize);
    if (result == Success && language != NULL)
        result = copy_out("", language, languageSize);
    return result;
}
