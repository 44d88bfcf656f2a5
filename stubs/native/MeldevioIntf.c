/* MeldevioIntf.dll stand-in: the hotel system's interface library, an ELF shared object under the Windows
   file name so DllImport("MeldevioIntf.dll") (010 PicIntf) and LoadLibraryEx(path) (009) both find it.
   Exports, written from their callers (strings UTF-16 or BSTR, see monostr.h):

   GetKidPaymentInfo(bill, invoice, reference, guest, hotel, type, customer, phone, creditor, out result):
     the KID/OCR payment reference of an invoice, by the payment identification type (010's
     OCRTL.PaymentIdentificationType; 0 = Auto is resolved by the caller from HOTELSETUP InvoicePaymentIdentification,
     and is taken here as that key's default below). The type names the number the reference is made of:
       1 InvoiceNumber (the bill number when the invoice number is 0), 2 BillNumber, 3 ReferenceNumber,
       4 CustomerNumber (its digits), 5 PhoneNumber (its digits);
     then a MOD10 check digit is added (Luhn: from the right, every second digit doubled starting with the last,
     digit sum; the check digit brings the sum to a multiple of 10). Guest, hotel and creditor do not enter the
     reference. Returns the reference's length; an unknown type, or a number with no digits, gives "" and 0.
   PifGetDefaultHotelSetupSetting(key): the value a new hotel starts with for a HOTELSETUP search key (case-blind),
     "" for a key it does not know. PifGetAllHotelSetupSearchKeys(): every known key, each followed by a comma.
   PifImportCustomers(profile): imports the customer file of the import profile, CustomerImport/<profile>.csv in this
     library's folder, lines "CustomerNumber;Name;PhoneNumber" (empty lines and lines starting with # skipped); a line
     needs a numeric customer number and a name. Each customer is added to, or replaces its line in, the hotel's
     customers, CustomerImport/Customers.csv; the profile's file is then renamed <profile>.csv.imported so the next
     scheduled run does not import it again. Returns the outcome as text. */
#define _GNU_SOURCE
#include <ctype.h>
#include <dlfcn.h>
#include <limits.h>
#include <stdio.h>
#include <strings.h>
#include "monostr.h"

static const char *const setup[][2] = {
    {"InvoicePaymentIdentification", "1"}, {"HotelCreditorNumber", "0"}, {"CustomerImportProfileID", "-1"},
    {"ExportTemplateName1", ""}, {"ExportTemplateName2", ""},
    {"LastExportDateOfTemplate1", ""}, {"LastExportDateOfTemplate2", ""}, {"EconomyExportDllVersion", "1.0.0.0"},
    {"VatValueCode0", ""}, {"VatValueCode1", ""}, {"VatValueCode2", ""}, {"VatValueCode3", ""},
    {"VatValueCode4", ""}, {"VatValueCode5", ""},
};
#define SETUP_COUNT (sizeof setup / sizeof setup[0])

static const char *setup_default(const char *key)
{
    for (size_t i = 0; i < SETUP_COUNT; i++)
        if (!strcasecmp(setup[i][0], key)) return setup[i][1];
    return "";
}

wchar16 *PifGetDefaultHotelSetupSetting(const wchar16 *searchKey)
{
    char *key = w_to_utf8(searchKey, 0);
    wchar16 *r = ret_wstr(setup_default(key));
    free(key);
    return r;
}

wchar16 *PifGetAllHotelSetupSearchKeys(void)
{
    char keys[1024] = "";
    for (size_t i = 0; i < SETUP_COUNT; i++) {
        strcat(keys, setup[i][0]);
        strcat(keys, ",");
    }
    return ret_wstr(keys);
}

static char mod10(const char *d)
{
    int sum = 0, dbl = 1;
    for (const char *p = d + strlen(d); p-- > d; dbl = !dbl) {
        int v = (*p - '0') * (dbl ? 2 : 1);
        sum += v > 9 ? v - 9 : v;
    }
    return '0' + (10 - sum % 10) % 10;
}

int GetKidPaymentInfo(int billNumber, int invoiceNumber, int referenceNumber, int guestNumber, int hotelNumber,
                      int paymentIdentification, const wchar16 *customerNumber, const wchar16 *phoneNumber,
                      const wchar16 *hotelCreditorNumber, wchar16 **result)
{
    char kid[64] = "";
    long long number = -1;
    int type = paymentIdentification ? paymentIdentification : atoi(setup_default("InvoicePaymentIdentification"));
    const wchar16 *digits = type == 4 ? customerNumber : type == 5 ? phoneNumber : 0;
    size_t n = 0;

    if (type == 1) number = invoiceNumber ? invoiceNumber : billNumber;
    else if (type == 2) number = billNumber;
    else if (type == 3) number = referenceNumber;
    if (number >= 0)
        snprintf(kid, sizeof kid, "%lld", number);
    for (const wchar16 *c = digits; c && *c && n < sizeof kid - 2; c++)
        if (*c >= '0' && *c <= '9') kid[n++] = (char)*c;
    n = strlen(kid);
    if (n) {
        kid[n] = mod10(kid);
        kid[++n] = 0;
    }
    *result = ret_bstr(kid);
    return (int)n;
}

/* the hotel's customers as the imports left them: CustomerImport/Customers.csv, one "number;name;phone" a line */
static char **reg;
static size_t regCount;

static void register_customer(const char *number, const char *line, int *added, int *updated)
{
    size_t i, len = strlen(number);
    for (i = 0; i < regCount && !(strncmp(reg[i], number, len) == 0 && reg[i][len] == ';'); i++) ;
    if (i == regCount) {
        reg = realloc(reg, ++regCount * sizeof *reg);
        ++*added;
    } else {
        free(reg[i]);
        ++*updated;
    }
    reg[i] = strdup(line);
}

/* a static symbol: the address of an exported one may resolve to another loaded copy of this library */
static const char self_anchor;

wchar16 *PifImportCustomers(const wchar16 *profile)
{
    char *name = w_to_utf8(profile, 1), dir[PATH_MAX] = ".", file[PATH_MAX + 300], line[1024], out[PATH_MAX + 600];
    int added = 0, updated = 0, rejected = 0, lineNo = 0, firstBad = 0;
    Dl_info self;
    FILE *f;
    const char *p;

    if (dladdr((void *)&self_anchor, &self) && self.dli_fname && (p = strrchr(self.dli_fname, '/')))
        snprintf(dir, sizeof dir, "%.*s", (int)(p - self.dli_fname), self.dli_fname);
    snprintf(file, sizeof file, "%s/CustomerImport/%s.csv", dir, name);
    if (!*name || strchr(name, '/') || !(f = fopen(file, "r"))) {
        snprintf(out, sizeof out, "Customer import profile %s: nothing to import (no file %s)", name, file);
        free(name);
        return ret_wstr(out);
    }
    snprintf(out, sizeof out, "%s/CustomerImport/Customers.csv", dir);
    FILE *r = fopen(out, "r");
    while (r && fgets(line, sizeof line, r)) {
        line[strcspn(line, "\r\n")] = 0;
        reg = realloc(reg, ++regCount * sizeof *reg);
        reg[regCount - 1] = strdup(line);
    }
    if (r) fclose(r);
    while (fgets(line, sizeof line, f)) {
        char *num = line, *custName, *end;
        lineNo++;
        line[strcspn(line, "\r\n")] = 0;
        if (!*line || *line == '#') continue;
        char whole[1024];
        strcpy(whole, line);
        custName = strchr(line, ';');
        if (custName) *custName++ = 0;
        if (custName && (end = strchr(custName, ';'))) *end = 0;
        strtol(num, &end, 10);
        if (isdigit((unsigned char)*num) && !*end && custName && *custName)
            register_customer(num, whole, &added, &updated);
        else if (!rejected++)
            firstBad = lineNo;
    }
    fclose(f);
    if ((r = fopen(out, "w"))) {
        for (size_t i = 0; i < regCount; i++) fprintf(r, "%s\n", reg[i]);
        fclose(r);
    }
    while (regCount) free(reg[--regCount]);
    snprintf(out, sizeof out, "%s.imported", file);
    rename(file, out);
    snprintf(out, sizeof out, "Customer import profile %s: %d customers added, %d updated, %d lines rejected",
             name, added, updated, rejected);
    if (rejected)
        snprintf(out + strlen(out), 40, " (first at line %d)", firstBad);
    free(name);
    return ret_wstr(out);
}
