/*
 * Stand-in for the scanner maker's driver library (C++_uart_dll.dll for 001_dlldemo,
 * C++_hidpos_dll.dll for 002_dlldemo) and for the scanner behind it, neither of which can be had
 * here. It simulates one scanner, described by the text file named in the environment variable
 * TS_SCAN_DEVICE, one key=value a line (see scanner.txt beside this file).
 * Built with -DTS_SCAN_UART for the serial port driver, without it for the USB HID POS driver.
 * Only the functions that the two programs call are here; a negative return is a failure.
 */
#include <ctype.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define TEXT_LEN 128
#define MAX_CODES 64

typedef void (*ts_scan_state_fun)(uint8_t *pParam, uint8_t ucState);
#ifdef TS_SCAN_UART
typedef int (*ts_scan_get_data_fun)(uint8_t *pParam, const char *pBuf, int uiBufLen);
#else
typedef void (*ts_scan_get_data_fun)(uint8_t *pParam, const uint8_t *pBuf, int uiBufLen);
#endif

/* the identity strings of the device file, in this order */
enum { PRODUCT_NAME, PRODUCT_ID, PRODUCT_DATE, CUSTOM_NAME, CUSTOM_ID, CUSTOM_DATE,
       HARDWARE_VERSION, FIRMWARE_VERSION, COMPLEX_SN, IDENT_COUNT };
static const char *ident_keys[IDENT_COUNT] = { "product_name", "product_id", "product_date",
    "custom_name", "custom_id", "custom_date", "hardware_version", "firmware_version", "complex_sn" };

/* the scanner as the device file describes it */
static char ident[IDENT_COUNT][TEXT_LEN];
static int product_type, port, address;
static char codes[MAX_CODES][TEXT_LEN];
static int code_count, code_next;
static uint8_t card_id[8], card_key[12];
static int card_id_len;

/* the driver's state */
static int loaded, uart_open, decoding, scan_enabled = 1, kbw_enabled;
static ts_scan_get_data_fun data_fun;
static ts_scan_state_fun state_fun;
static uint8_t *data_param, *state_param;

/* settings that the scanner keeps */
static uint8_t custom_data[2048], prefix[10], suffix[10];
static int custom_len, prefix_len, suffix_len, light_mode, one_scan_time;
static int nfc_work_mode, nfc_id_format, nfc_data_format, nfc_block_num, nfc_key_type;
static uint8_t nfc_keys[12], nfc_blocks[64][16]; /* the reader's key A then key B, as card_key */

static int reachable(void)
{
#ifdef TS_SCAN_UART
    return loaded && uart_open;
#else
    return loaded;
#endif
}

static void raise_state(uint8_t ucState)
{
    if (state_fun)
        state_fun(state_param, ucState);
}

/* reads hex digits, skipping anything else, into at most max bytes; returns the count */
static int hex_bytes(const char *s, uint8_t *out, int max)
{
    int n = 0, half = 0;
    unsigned v = 0;
    char digit[2] = { 0, 0 };
    for (; *s && n < max; s++) {
        if (!isxdigit((unsigned char)*s))
            continue;
        digit[0] = *s;
        v = v << 4 | (unsigned)strtoul(digit, NULL, 16);
        if (++half == 2) {
            out[n++] = (uint8_t)v;
            v = half = 0;
        }
    }
    return n;
}

static int load_device(void)
{
    const char *path = getenv("TS_SCAN_DEVICE");
    FILE *f = path ? fopen(path, "r") : NULL;
    char line[512], *val;
    int i;

    if (!f)
        return -1;
    memset(ident, 0, sizeof ident);
    memset(card_key, 0, sizeof card_key);
    product_type = port = address = code_count = code_next = card_id_len = 0;
    while (fgets(line, sizeof line, f)) {
        if (!(val = strchr(line, '=')))
            continue;
        *val++ = 0;
        val[strcspn(val, "\r\n")] = 0;
        for (i = 0; i < IDENT_COUNT; i++)
            if (!strcmp(line, ident_keys[i]))
                snprintf(ident[i], TEXT_LEN, "%s", val);
        if (!strcmp(line, "product_type"))
            product_type = (int)strtol(val, NULL, 0);
        else if (!strcmp(line, "port"))
            port = (int)strtol(val, NULL, 0);
        else if (!strcmp(line, "address"))
            address = (int)strtol(val, NULL, 0);
        else if (!strcmp(line, "card_id"))
            card_id_len = hex_bytes(val, card_id, sizeof card_id);
        else if (!strcmp(line, "card_key"))
            hex_bytes(val, card_key, sizeof card_key);
        else if (!strcmp(line, "code") && code_count < MAX_CODES)
            snprintf(codes[code_count++], TEXT_LEN, "%s", val);
    }
    fclose(f);
    return 0;
}

int ts_scan_init(void)
{
    if (load_device() < 0)
        return -1;
    loaded = 1;
    if (reachable())
        raise_state(1);
    return 0;
}

int ts_scan_deinit(void)
{
    if (!loaded)
        return -1;
    if (reachable())
        raise_state(0);
    loaded = uart_open = decoding = 0;
    return 0;
}

const char *ts_scan_get_version(void)
{
    return "ts_scan stand-in 1.0";
}

uint8_t ts_scan_get_product_type(void)
{
    return loaded ? (uint8_t)product_type : (uint8_t)-1;
}

int ts_scan_get_data_fun_register(uint8_t *pParam, ts_scan_get_data_fun fGetDataFun)
{
    data_param = pParam;
    data_fun = fGetDataFun;
    return 0;
}

int ts_scan_state_fun_register(uint8_t *pParam, ts_scan_state_fun fStateFun)
{
    state_param = pParam;
    state_fun = fStateFun;
    return 0;
}

#ifdef TS_SCAN_UART
static int rs485_mode;
static const int baud_rates[] = { 1200, 2400, 4800, 9600, 19200, 38400, 57600, 115200 };

int ts_scan_uart_open(int usUartNum, int uiBaudrate)
{
    size_t i;
    for (i = 0; i < sizeof baud_rates / sizeof baud_rates[0]; i++)
        if (loaded && usUartNum == port && uiBaudrate == baud_rates[i]) {
            uart_open = 1;
            raise_state(1);
            return 0;
        }
    return -1;
}

int ts_scan_uart_close(void)
{
    if (!reachable())
        return -1;
    uart_open = decoding = 0;
    raise_state(0);
    return 0;
}

int ts_scan_get_uart_state(void)
{
    return loaded ? uart_open : -1;
}

int ts_scan_set_rs485_net_mode(int ucmode)
{
    if (!loaded)
        return -1;
    rs485_mode = ucmode;
    return 0;
}
#endif

/* one decode: the next code goes to the data callback, or, with none left, it keeps decoding */
static int decode(void)
{
    char text[sizeof prefix + TEXT_LEN + sizeof suffix + 1];
#ifndef TS_SCAN_UART
    static uint8_t report[8000];
#endif
    int len;

    if (!reachable() || !scan_enabled)
        return -1;
    decoding = 1;
    if (code_next >= code_count)
        return 0;
    memcpy(text, prefix, prefix_len);
    len = prefix_len + sprintf(text + prefix_len, "%s", codes[code_next++]);
    memcpy(text + len, suffix, suffix_len);
    len += suffix_len;
    text[len] = 0;
    if (data_fun && !kbw_enabled) {
#ifdef TS_SCAN_UART
        data_fun(data_param, text, len);
#else
        memcpy(report, text, len);
        data_fun(data_param, report, len);
#endif
    }
    decoding = 0;
    return 0;
}

int ts_scan_decode_start(void)
{
    return decode();
}

int ts_scan_get_fixe_rn_add_decode_data(int usrndeviceadd)
{
    return usrndeviceadd == address ? decode() : -1;
}

int ts_scan_decode_stop(void)
{
    if (!reachable())
        return -1;
    decoding = 0;
    return 0;
}

int ts_scan_decode_status_request(void)
{
    return reachable() ? decoding : -1;
}

int ts_scan_sw(int ucEn)
{
    if (!reachable() || ucEn < 0 || ucEn > 1)
        return -1;
    scan_enabled = ucEn;
    return 0;
}

int ts_scan_kbw_enable(uint8_t ucEn)
{
    if (!reachable() || ucEn > 1)
        return -1;
    kbw_enabled = ucEn;
    return 0;
}

int ts_scan_get_device_state(void)
{
    return reachable() ? 0 : -1;
}

static int get_ident(int which, uint8_t *pBuf, int uiBufLen)
{
    int len = (int)strlen(ident[which]);
    if (!reachable())
        return -1;
    if (len > uiBufLen)
        len = uiBufLen;
    memcpy(pBuf, ident[which], len);
    return len;
}

int ts_scan_get_product_name(uint8_t *pBuf, int uiBufLen) { return get_ident(PRODUCT_NAME, pBuf, uiBufLen); }
int ts_scan_get_product_id(uint8_t *pBuf, int uiBufLen) { return get_ident(PRODUCT_ID, pBuf, uiBufLen); }
int ts_scan_get_product_date(uint8_t *pBuf, int uiBufLen) { return get_ident(PRODUCT_DATE, pBuf, uiBufLen); }
int ts_scan_get_custom_name(uint8_t *pBuf, int uiBufLen) { return get_ident(CUSTOM_NAME, pBuf, uiBufLen); }
int ts_scan_get_custom_id(uint8_t *pBuf, int uiBufLen) { return get_ident(CUSTOM_ID, pBuf, uiBufLen); }
int ts_scan_get_custom_date(uint8_t *pBuf, int uiBufLen) { return get_ident(CUSTOM_DATE, pBuf, uiBufLen); }
int ts_scan_get_hardware_version(uint8_t *pBuf, int uiBufLen) { return get_ident(HARDWARE_VERSION, pBuf, uiBufLen); }
int ts_scan_get_firmware_version(uint8_t *pBuf, int uiBufLen) { return get_ident(FIRMWARE_VERSION, pBuf, uiBufLen); }
int ts_scan_get_complex_sn(uint8_t *pBuf, int uiBufLen) { return get_ident(COMPLEX_SN, pBuf, uiBufLen); }

/* stores len bytes (at most max) in a setting, or copies a setting out; both return the count */
static int store(uint8_t *dst, int *dst_len, int max, const uint8_t *pBuf, int len)
{
    if (!reachable() || len < 0 || len > max)
        return -1;
    memcpy(dst, pBuf, len);
    return *dst_len = len;
}

static int fetch(const uint8_t *src, int src_len, uint8_t *pBuf, int len)
{
    if (!reachable() || len < 0)
        return -1;
    if (src_len < len)
        len = src_len;
    memcpy(pBuf, src, len);
    return len;
}

int ts_scan_custom_data_write(const uint8_t *pBuf, int uiBufLen)
{
    return store(custom_data, &custom_len, sizeof custom_data, pBuf, uiBufLen);
}

int ts_scan_custom_data_read(uint8_t *pBuf, int uiBufLen)
{
    return fetch(custom_data, custom_len, pBuf, uiBufLen);
}

int ts_scan_set_Prefix(const uint8_t *pBuf, int usLen, int isTemp)
{
    return store(prefix, &prefix_len, sizeof prefix, pBuf, usLen);
}

int ts_scan_get_Prefix(uint8_t *pBuf, int usLen)
{
    return fetch(prefix, prefix_len, pBuf, usLen);
}

int ts_scan_set_Suffix(const uint8_t *pBuf, int usLen, int isTemp)
{
    return store(suffix, &suffix_len, sizeof suffix, pBuf, usLen);
}

int ts_scan_get_Suffix(uint8_t *pBuf, int usLen)
{
    return fetch(suffix, suffix_len, pBuf, usLen);
}

/* keeps value in *setting when it lies in [min, max] */
static int keep(int *setting, int value, int min, int max)
{
    if (!reachable() || value < min || value > max)
        return -1;
    *setting = value;
    return 0;
}

int ts_scan_set_light_mode(uint8_t ucMode, uint8_t isTemp)
{
    return keep(&light_mode, ucMode, 0, 2);
}

int ts_scan_get_light_mode(void)
{
    return reachable() ? light_mode : -1;
}

int ts_scan_set_one_scan_time(uint8_t pBuf, int usLen)
{
    return keep(&one_scan_time, pBuf, 6, 254);
}

int ts_scan_get_one_scan_time(void)
{
    return reachable() ? one_scan_time : -1;
}

int ts_scan_beep_play(uint8_t ucEn)
{
    return reachable() && ucEn <= 1 ? 0 : -1;
}

int ts_scan_play_voice(const uint8_t *pBuf, int usLen)
{
    if (!reachable() || usLen < 12 || memcmp(pBuf, "RIFF", 4) || memcmp(pBuf + 8, "WAVE", 4))
        return -1;
    return 0;
}

int ts_scan_set_nfc_work_mode(uint8_t ucMode, int isTemp) { return keep(&nfc_work_mode, ucMode, 0, 255); }
int ts_scan_set_nfc_id_format(uint8_t ucFormat, int isTemp) { return keep(&nfc_id_format, ucFormat, 0, 4); }
int ts_scan_set_nfc_data_format(uint8_t ucFormat, int isTemp) { return keep(&nfc_data_format, ucFormat, 0, 1); }
int ts_scan_set_nfc_block_num(uint8_t ucBlock, int isTemp) { return keep(&nfc_block_num, ucBlock, 0, 63); }
int ts_scan_set_nfc_key_type(uint8_t ucKeyType, int isTemp) { return keep(&nfc_key_type, ucKeyType, 0, 1); }

/* sets the reader's key A (type 0) or key B (type 1), 6 bytes */
static int set_key(int type, const uint8_t *pBuf, int usLen)
{
    if (!reachable() || usLen != 6)
        return -1;
    memcpy(nfc_keys + 6 * type, pBuf, 6);
    return 0;
}

int ts_scan_set_nfc_key_a(const uint8_t *pBuf, int usLen, int isTemp) { return set_key(0, pBuf, usLen); }
int ts_scan_set_nfc_key_b(const uint8_t *pBuf, int usLen, int isTemp) { return set_key(1, pBuf, usLen); }

/* a card is there and the selected key of the reader equals the card's */
static int card_open(void)
{
    return reachable() && card_id_len > 0
        && !memcmp(nfc_keys + 6 * nfc_key_type, card_key + 6 * nfc_key_type, 6);
}

/*
 * The card id in the ID format: 0 the id as one decimal number, 1 that decimal text backwards,
 * 2 the id's bytes reversed as one decimal number, 3 hex text, 4 hex text of the reversed bytes.
 */
static int card_id_text(char *out)
{
    unsigned long long id = 0, reversed = 0;
    int i, len;
    char c;

    for (i = 0; i < card_id_len; i++) {
        id = id << 8 | card_id[i];
        reversed = reversed << 8 | card_id[card_id_len - 1 - i];
    }
    if (nfc_id_format <= 2) {
        len = sprintf(out, "%llu", 2 == nfc_id_format ? reversed : id);
        for (i = 0; 1 == nfc_id_format && i < len / 2; i++) {
            c = out[i];
            out[i] = out[len - 1 - i];
            out[len - 1 - i] = c;
        }
        return len;
    }
    for (i = 0; i < card_id_len; i++)
        sprintf(out + 2 * i, "%02X", card_id[3 == nfc_id_format ? i : card_id_len - 1 - i]);
    return 2 * card_id_len;
}

int ts_scan_nfc_cmd_read_data(uint8_t ucReadType, uint8_t *pBuf, int usLen)
{
    char text[33];
    const uint8_t *block = nfc_blocks[nfc_block_num];
    int len, i;

    if (!reachable() || !card_id_len)
        return -1;
    if (0 == ucReadType)
        len = card_id_text(text);
    else if (1 != ucReadType || !card_open())
        return -1;
    else if (1 == nfc_data_format)
        for (len = i = 0; i < 16; i++)
            len += sprintf(text + len, "%02X", block[i]);
    else
        memcpy(text, block, len = 16);
    if (len > usLen)
        len = usLen;
    memcpy(pBuf, text, len);
    return len;
}

int ts_scan_nfc_block_data_write(const uint8_t *pBuf, int usLen)
{
    if (!card_open() || usLen != 16)
        return -1;
    memcpy(nfc_blocks[nfc_block_num], pBuf, 16);
    return 0;
}

/* sets the card's key A (type 0, 6 bytes), key B (type 1, 6 bytes) or both (type 2, 12 bytes) */
int ts_scan_nfc_change_mf1_key(uint8_t ucKeyType, const uint8_t *pBuf, int usLen)
{
    if (!card_open() || ucKeyType > 2 || usLen != (2 == ucKeyType ? 12 : 6))
        return -1;
    memcpy(card_key + (1 == ucKeyType ? 6 : 0), pBuf, usLen);
    return 0;
}
