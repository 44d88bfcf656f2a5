/* InterfaceMeldevio.dll stand-in: the hotel system's invoice printer, an ELF shared object under the Windows file
   name, loaded by 006 (PdfInvoice) with LoadLibrary/GetProcAddress. Invoice2Device (by the invoice's key) and
   Invoice2DeviceOld (by bill and hotel number) write the invoice to the BSTR path (Windows '\' taken as '/') for
   file type 7 (PDF): a one-page PDF in Helvetica naming the invoice it was asked for. Status: 0 written,
   1 file type not supported, 2 the file could not be written. Returns 1 when written, else 0. */
#include <stdio.h>
#include "monostr.h"

static void pdf_text(char *s, size_t size, int y, int pt, const char *text)
{
    size_t n = strlen(s);
    n += snprintf(s + n, size - n, "BT /F1 %d Tf 72 %d Td (", pt, y);
    for (; *text && n < size - 16; text++) {
        if (*text == '(' || *text == ')' || *text == '\\') s[n++] = '\\';
        s[n++] = *text;
    }
    snprintf(s + n, size - n, ") Tj ET\n");
}

static int write_invoice(int *status, int fileType, const wchar16 *path, const char *line1, const char *line2)
{
    char *file = w_to_utf8(path, 1), content[2048] = "";
    long offset[6];
    FILE *f;

    *status = fileType != 7 ? 1 : !*file || !(f = fopen(file, "wb")) ? 2 : 0;
    if (*status) { free(file); return 0; }
    pdf_text(content, sizeof content, 760, 24, "Invoice");
    pdf_text(content, sizeof content, 720, 14, line1);
    if (line2) pdf_text(content, sizeof content, 696, 14, line2);
    fprintf(f, "%%PDF-1.4\n");
    offset[1] = ftell(f); fprintf(f, "1 0 obj\n<< /Type /Catalog /Pages 2 0 R >>\nendobj\n");
    offset[2] = ftell(f); fprintf(f, "2 0 obj\n<< /Type /Pages /Kids [3 0 R] /Count 1 >>\nendobj\n");
    offset[3] = ftell(f); fprintf(f, "3 0 obj\n<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] "
                                     "/Resources << /Font << /F1 4 0 R >> >> /Contents 5 0 R >>\nendobj\n");
    offset[4] = ftell(f); fprintf(f, "4 0 obj\n<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica "
                                     "/Encoding /WinAnsiEncoding >>\nendobj\n");
    offset[5] = ftell(f); fprintf(f, "5 0 obj\n<< /Length %zu >>\nstream\n%sendstream\nendobj\n", strlen(content), content);
    long xref = ftell(f);
    fprintf(f, "xref\n0 6\n0000000000 65535 f \n");
    for (int i = 1; i < 6; i++) fprintf(f, "%010ld 00000 n \n", offset[i]);
    fprintf(f, "trailer\n<< /Size 6 /Root 1 0 R >>\nstartxref\n%ld\n%%%%EOF\n", xref);
    if (fclose(f)) *status = 2;
    free(file);
    return *status == 0;
}

int Invoice2Device(int *statusCode, int pkInvoice, int fileType, const wchar16 *path)
{
    char line[64];
    snprintf(line, sizeof line, "Invoice key: %d", pkInvoice);
    return write_invoice(statusCode, fileType, path, line, NULL);
}

int Invoice2DeviceOld(int *statusCode, int billNumber, int hotelNumber, int fileType, const wchar16 *path)
{
    char bill[64], hotel[64];
    snprintf(bill, sizeof bill, "Bill number: %d", billNumber);
    snprintf(hotel, sizeof hotel, "Hotel number: %d", hotelNumber);
    return write_invoice(statusCode, fileType, path, bill, hotel);
}
