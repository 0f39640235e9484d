/*
 * A console program drives a scanning device with NFC functions through a native library. It
 * declares the library's C-style entry points, registers two callbacks, initialises the library,
 * and then runs a menu loop in which each typed key calls one or more entry points and prints the
 * results. Decoded data arrives later through my_scan_decode_data, which copies the bytes, turns
 * them into text and raises a shared counter. my_scan_state prints device details whenever the
 * reported state is 1. Main creates and registers both delegates, keeps them in static fields, and
 * only then calls ts_scan_init. Most calls treat a negative int as failure, though some cases test
 * for exactly -1 or exactly 0, and text results are read into fixed byte buffers and decoded only
 * up to the returned length.
 */
using System;
using System.Runtime.InteropServices;

namespace dll_demo
{
    /// <summary>
    /// Holds every interop declaration, both callbacks and the menu loop as static members, so no
    /// instance of the class is ever created.
    /// </summary>
    class Program
    {
        /// <summary>
        /// The Cdecl setting tells the marshaler which calling convention the native side uses when
        /// it invokes this delegate, and it matches the convention of the imports below. Because
        /// pBuf is marshaled with SizeConst 8000, the managed array handed to the handler always
        /// has 8000 elements, and uiBufLen says how many of them carry data.
        /// </summary>
        [System.Runtime.InteropServices.UnmanagedFunctionPointer(
    System.Runtime.InteropServices.CallingConvention.Cdecl)]
        //回调函数，一般持续接收，一般用于接收型回调
        public delegate void ts_scan_get_data_fun(ref byte pParam, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray, SizeConst = 8000)] byte[] pBuf, int uiBufLen);
        
        /// <summary>
        /// Called with a single state byte. my_scan_state only logs most values and treats state 1
        /// as the trigger to query device details.
        /// </summary>
        [System.Runtime.InteropServices.UnmanagedFunctionPointer(
	    System.Runtime.InteropServices.CallingConvention.Cdecl)]
        //回调函数，只在猝发事件才执行，一般用于事件触发型回调
        public delegate void ts_scan_state_fun(ref byte pParam, byte ucState);

        /// <summary>
        /// Counts decoded results for the whole run. Nothing resets it, not even a deinit and init
        /// through menu keys c and b, so the count keeps rising across them.
        /// </summary>
        private static int s_iScanCnt = 0;

        //声明接收数据回调
        private static ts_scan_get_data_fun fScanGetDataFun;

        //声明接收状态回调
        private static ts_scan_state_fun fScanStateFun;

        //声明SDK函数
        [System.Runtime.InteropServices.DllImport(@"..\..\..\..\..\..\dll\C++_hidpos_dll.dll",
    CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int ts_scan_init();
     /// <summary>
     /// Every import names the same relative library path and Cdecl, so all entry points come from
     /// one native module, and where that relative path resolves depends on how the process locates
     /// it at load time.
     /// </summary>
     [System.Runtime.InteropServices.DllImport(@"..\..\..\..\..\..\dll\C++_hidpos_dll.dll",
                CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int ts_scan_deinit();
    /// <summary>
    /// Releases what ts_scan_init set up. The menu reaches it only through key c.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(@"..\..\..\..\..\..\dll\C++_hidpos_dll.dll",
                CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern IntPtr ts_scan_get_version();
    /// <summary>
    /// Returns a pointer to a native ANSI string rather than a managed string. Main copies it with
    /// Marshal.PtrToStringAnsi and does not free it.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(@"..\..\..\..\..\..\dll\C++_hidpos_dll.dll",
                CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern byte ts_scan_get_product_type();
    /// <summary>
    /// The delegate is turned into a native function pointer for this call. That pointer stays
    /// valid only while the delegate object is alive, which is why Main stores the delegate in a
    /// static field before registering it.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(@"..\..\..\..\..\..\dll\C++_hidpos_dll.dll",
                CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int ts_scan_get_data_fun_register(ref byte pParam, ts_scan_get_data_fun fGetDataFun);
    [System.Runtime.InteropServices.DllImport(@"..\..\..\..\..\..\dll\C++_hidpos_dll.dll",
                CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int ts_scan_state_fun_register(ref byte pParam, ts_scan_state_fun fStateFun);
    [System.Runtime.InteropServices.DllImport(@"..\..\..\..\..\..\dll\C++_hidpos_dll.dll",
                CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int ts_scan_decode_start();
    [System.Runtime.InteropServices.DllImport(@"..\..\..\..\..\..\dll\C++_hidpos_dll.dll",
                CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int ts_scan_decode_stop();
    /// <summary>
    /// The ref byte form passes the address of one byte, so callers pass ref buffer[0] with the
    /// buffer's length and the library writes into that array in place. Callers read a positive
    /// return as the number of bytes written.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(@"..\..\..\..\..\..\dll\C++_hidpos_dll.dll",
                CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int ts_scan_get_product_id(ref byte pBuf, int uiBufLen);
    [System.Runtime.InteropServices.DllImport(@"..\..\..\..\..\..\dll\C++_hidpos_dll.dll",
                CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int ts_scan_get_product_name(ref byte pBuf, int uiBufLen);
    [System.Runtime.InteropServices.DllImport(@"..\..\..\..\..\..\dll\C++_hidpos_dll.dll",
                CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int ts_scan_get_product_date(ref byte pBuf, int uiBufLen);
    [System.Runtime.InteropServices.DllImport(@"..\..\..\..\..\..\dll\C++_hidpos_dll.dll",
                CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int ts_scan_get_custom_name(ref byte pBuf, int uiBufLen);
    [System.Runtime.InteropServices.DllImport(@"..\..\..\..\..\..\dll\C++_hidpos_dll.dll",
                CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int ts_scan_get_custom_id(ref byte pBuf, int uiBufLen);
    [System.Runtime.InteropServices.DllImport(@"..\..\..\..\..\..\dll\C++_hidpos_dll.dll",
                CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int ts_scan_get_custom_date(ref byte pBuf, int uiBufLen);
    [System.Runtime.InteropServices.DllImport(@"..\..\..\..\..\..\dll\C++_hidpos_dll.dll",
                CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int ts_scan_get_hardware_version(ref byte pBuf, int uiBufLen);
     [System.Runtime.InteropServices.DllImport(@"..\..\..\..\..\..\dll\C++_hidpos_dll.dll",
                CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int ts_scan_get_firmware_version(ref byte pBuf, int uiBufLen);
     [System.Runtime.InteropServices.DllImport(@"..\..\..\..\..\..\dll\C++_hidpos_dll.dll",
                CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int ts_scan_get_complex_sn(ref byte pBuf, int uiBufLen);
     [System.Runtime.InteropServices.DllImport(@"..\..\..\..\..\..\dll\C++_hidpos_dll.dll",
                CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int ts_scan_kbw_enable(byte ucEn);
    /// <summary>
    /// A byte array is blittable, so the marshaler pins it and passes a pointer to its first
    /// element, much like the ref byte form used by the read functions.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(@"..\..\..\..\..\..\dll\C++_hidpos_dll.dll",
                CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int ts_scan_custom_data_write(byte[] pBuf, int uiBufLen);
    [System.Runtime.InteropServices.DllImport(@"..\..\..\..\..\..\dll\C++_hidpos_dll.dll",
                CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int ts_scan_custom_data_read(ref byte pBuf, int uiBufLen);
     /// <summary>
     /// Here isTemp is a byte, but it is an int in the prefix, suffix and NFC setters. Every caller
     /// in Main passes 0.
     /// </summary>
     [System.Runtime.InteropServices.DllImport(@"..\..\..\..\..\..\dll\C++_hidpos_dll.dll",
                CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int ts_scan_set_light_mode(byte ucMode,byte isTemp);
     [System.Runtime.InteropServices.DllImport(@"..\..\..\..\..\..\dll\C++_hidpos_dll.dll",
                CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int ts_scan_get_light_mode();
     [System.Runtime.InteropServices.DllImport(@"..\..\..\..\..\..\dll\C++_hidpos_dll.dll",
                CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int ts_scan_beep_play(byte ucEn);
    [System.Runtime.InteropServices.DllImport(@"..\..\..\..\..\..\dll\C++_hidpos_dll.dll",
                CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int ts_scan_play_voice(byte[] pBuf, int usLen);
        /// <summary>
        /// The first parameter is a single byte passed by value. Case k passes 50 and 0.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(@"..\..\..\..\..\..\dll\C++_hidpos_dll.dll",
            CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int ts_scan_set_one_scan_time(byte pBuf, int usLen);
        [System.Runtime.InteropServices.DllImport(@"..\..\..\..\..\..\dll\C++_hidpos_dll.dll",
            CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int ts_scan_get_one_scan_time();
        /// <summary>
        /// The get form that follows takes a caller-supplied buffer and a capacity. Cases n and p
        /// pass a 64-byte array with capacity 10 and print as many bytes as the return value says.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(@"..\..\..\..\..\..\dll\C++_hidpos_dll.dll",
          CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int ts_scan_set_Prefix(byte[] pBuf, int usLen,int isTemp);
        [System.Runtime.InteropServices.DllImport(@"..\..\..\..\..\..\dll\C++_hidpos_dll.dll",
            CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int ts_scan_get_Prefix(byte[] pBuf, int usLen);
        [System.Runtime.InteropServices.DllImport(@"..\..\..\..\..\..\dll\C++_hidpos_dll.dll",
         CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int ts_scan_set_Suffix(byte[] pBuf, int usLen,int isTemp);
        [System.Runtime.InteropServices.DllImport(@"..\..\..\..\..\..\dll\C++_hidpos_dll.dll",
            CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int ts_scan_get_Suffix(byte[] pBuf, int usLen);
        /// <summary>
        /// Cases s and t pass 1 and 0, and they count only a return of exactly 0 as success.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(@"..\..\..\..\..\..\dll\C++_hidpos_dll.dll",
            CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int ts_scan_sw(int ucEn);
        [System.Runtime.InteropServices.DllImport(@"..\..\..\..\..\..\dll\C++_hidpos_dll.dll",
           CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int ts_scan_get_device_state();
        /// <summary>
        /// The NFC setters share one shape, a one-byte value plus an int isTemp, while the matching
        /// getters take no arguments and return the setting as an int.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(@"..\..\..\..\..\..\dll\C++_hidpos_dll.dll",
       CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int ts_scan_set_nfc_work_mode(byte ucMode, Int32 isTemp);
        [System.Runtime.InteropServices.DllImport(@"..\..\..\..\..\..\dll\C++_hidpos_dll.dll",
            CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int ts_scan_get_nfc_work_mode();
     [System.Runtime.InteropServices.DllImport(@"..\..\..\..\..\..\dll\C++_hidpos_dll.dll",
         CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int ts_scan_set_nfc_id_format(byte ucFormat, Int32 isTemp);
        [System.Runtime.InteropServices.DllImport(@"..\..\..\..\..\..\dll\C++_hidpos_dll.dll",
            CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int ts_scan_get_nfc_id_format();
     [System.Runtime.InteropServices.DllImport(@"..\..\..\..\..\..\dll\C++_hidpos_dll.dll",
         CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int ts_scan_set_nfc_data_format(byte ucFormat, Int32 isTemp);
    [System.Runtime.InteropServices.DllImport(@"..\..\..\..\..\..\dll\C++_hidpos_dll.dll",
        CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
     static extern int ts_scan_get_nfc_data_format();
     [System.Runtime.InteropServices.DllImport(@"..\..\..\..\..\..\dll\C++_hidpos_dll.dll",
         CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int ts_scan_set_nfc_block_num(byte ucBlock, Int32 isTemp);
        [System.Runtime.InteropServices.DllImport(@"..\..\..\..\..\..\dll\C++_hidpos_dll.dll",
         CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    static extern int ts_scan_get_nfc_block_num();
    [System.Runtime.InteropServices.DllImport(@"..\..\..\..\..\..\dll\C++_hidpos_dll.dll",
            CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int ts_scan_set_nfc_key_type(byte ucKeyType, Int32 isTemp);
    [System.Runtime.InteropServices.DllImport(@"..\..\..\..\..\..\dll\C++_hidpos_dll.dll",
     CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    static extern int ts_scan_get_nfc_key_type();
    [System.Runtime.InteropServices.DllImport(@"..\..\..\..\..\..\dll\C++_hidpos_dll.dll",
            CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int ts_scan_set_nfc_key_a(byte[] pBuf, int usLen, Int32 isTemp);
    [System.Runtime.InteropServices.DllImport(@"..\..\..\..\..\..\dll\C++_hidpos_dll.dll",
        CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    static extern int ts_scan_get_nfc_key_a(byte[] pBuf, int usLen);
    [System.Runtime.InteropServices.DllImport(@"..\..\..\..\..\..\dll\C++_hidpos_dll.dll",
            CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int ts_scan_set_nfc_key_b(byte[] pBuf, int usLen, Int32 isTemp);
    [System.Runtime.InteropServices.DllImport(@"..\..\..\..\..\..\dll\C++_hidpos_dll.dll",
     CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    static extern int ts_scan_get_nfc_key_b(byte[] pBuf, int usLen);
    /// <summary>
    /// Going by case y, it fills pBuf with up to usLen bytes and returns the count, with -1 meaning
    /// failure.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(@"..\..\..\..\..\..\dll\C++_hidpos_dll.dll",
            CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int ts_scan_nfc_cmd_read_data(byte ucReadType, byte[] pBuf, int usLen);
    [System.Runtime.InteropServices.DllImport(@"..\..\..\..\..\..\dll\C++_hidpos_dll.dll",
            CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int ts_scan_nfc_block_data_write(byte[] pBuf, int usLen);
    [System.Runtime.InteropServices.DllImport(@"..\..\..\..\..\..\dll\C++_hidpos_dll.dll",
            CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int ts_scan_set_nfc_en_write_ctrl(byte ucEnable, Int32 isTemp);
    [System.Runtime.InteropServices.DllImport(@"..\..\..\..\..\..\dll\C++_hidpos_dll.dll",
     CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    static extern int ts_scan_get_nfc_en_write_ctrl();
    /// <summary>
    /// The first byte selects which key or keys change, and the buffer carries 6 bytes per key.
    /// Option 8 of case x passes 6 bytes with type 0 and 12 bytes with type 2.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(@"..\..\..\..\..\..\dll\C++_hidpos_dll.dll",
     CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    static extern int ts_scan_nfc_change_mf1_key(byte ucKeyType,byte[] pBuf, int usLen);
    /// <summary>
    /// Case u reads the result as negative for failure, 0 for idle and 1 for decoding.
    /// </summary>
    [System.Runtime.InteropServices.DllImport(@"..\..\..\..\..\..\dll\C++_hidpos_dll.dll",
        CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        static extern int ts_scan_decode_status_request();

        //扫码结果回调函数  
        private static void my_scan_decode_data(ref byte pParam, byte[] pBuf, int uiBufLen)
        {
            // pBuf.Length is always the 8000 fixed by SizeConst, not the length of this result.
            // uiBufLen is the count of meaningful bytes.
            Console.WriteLine("len:{0}", pBuf.Length);
            // Copies only the first uiBufLen bytes, so the decoded string carries none of the
            // unused tail of the 8000-byte array. The copy relies on uiBufLen being no larger than
            // 8000.
            byte[] scanbytes = new byte[uiBufLen];
            for (int x = 0; x < uiBufLen; x++)
            {
                scanbytes[x] = pBuf[x];
            }
            // Encoding.Default chooses the code page, which depends on the runtime and the system,
            // so non-ASCII results can print differently from one machine to another.
            string str = System.Text.Encoding.Default.GetString(scanbytes);
            // The pre-increment makes the printed count include this result, so the third scan
            // prints cnt:3.
            Console.WriteLine("scan data len:{0},cnt:{1}\r\n{2}", uiBufLen, ++s_iScanCnt, str);
        }

        //扫码状态回调函数  
        private static void my_scan_state(ref byte pParam, byte ucState)
        {
            // Every state is logged, but only state 1 leads to the queries below.
            Console.WriteLine("scan state:{0}",ucState);
            if (1 == ucState)//设备连接
            {
                // One 30-byte buffer serves all nine queries. Each string is decoded only from the
                // first ilen bytes, so bytes left over from a longer earlier answer never appear
                // in a later one. A return of 0 or less leaves the string null, and composite
                // formatting prints null as empty, so such a line shows only the two numbers, for
                // example "---product name:, -1, 30".
                byte[] str = new byte[30];
                int ilen;
                string strname=null;
                string strid=null;
                string strdate = null;
                string JTstrname = null;
                string JTstrid = null;
                string JTstrdata = null;
                string strfwver = null;
                string strhwver = null;
                string strcplsn = null;

                // The nine queries run one after another inside the state callback, so the
                // callback returns to the library only after all of them have finished.
                ilen = ts_scan_get_product_name(ref str[0], str.Length);
                if (ilen > 0) strname = System.Text.Encoding.Default.GetString(str, 0, ilen);
                Console.WriteLine("---product name:{0}, {1}, {2}", strname, ilen, str.Length);

                ilen = ts_scan_get_product_id(ref str[0], str.Length);
                if (ilen > 0) strid = System.Text.Encoding.Default.GetString(str, 0, ilen);
                Console.WriteLine("---product id:{0}, {1}, {2}", strid, ilen, str.Length);

                ilen = ts_scan_get_product_date(ref str[0], str.Length);
                if (ilen > 0) strdate = System.Text.Encoding.Default.GetString(str, 0, ilen);
                Console.WriteLine("---product date:{0}, {1}, {2}", strdate, ilen, str.Length);

                ilen = ts_scan_get_custom_name(ref str[0], str.Length);
                if (ilen > 0) JTstrname = System.Text.Encoding.Default.GetString(str, 0, ilen);
                Console.WriteLine("---custom name:{0}, {1}, {2}", JTstrname, ilen, str.Length);

                ilen = ts_scan_get_custom_id(ref str[0], str.Length);
                if (ilen > 0) JTstrid = System.Text.Encoding.Default.GetString(str, 0, ilen);
                Console.WriteLine("---custom id:{0}, {1}, {2}", JTstrid, ilen, str.Length);

                ilen = ts_scan_get_custom_date(ref str[0], str.Length);
                if (ilen > 0) JTstrdata = System.Text.Encoding.Default.GetString(str, 0, ilen);
                Console.WriteLine("---custom date:{0}, {1}, {2}", JTstrdata, ilen, str.Length);

                ilen = ts_scan_get_firmware_version(ref str[0], str.Length);
                if (ilen > 0) strfwver = System.Text.Encoding.Default.GetString(str, 0, ilen);
                Console.WriteLine("---firmware version:{0}, {1}, {2}", strfwver, ilen, str.Length);

                ilen = ts_scan_get_hardware_version(ref str[0], str.Length);
                if (ilen > 0) strhwver = System.Text.Encoding.Default.GetString(str, 0, ilen);
                Console.WriteLine("---hardware version:{0}, {1}, {2}", strhwver, ilen, str.Length);

                ilen = ts_scan_get_complex_sn(ref str[0], str.Length);
                if (ilen > 0) strcplsn = System.Text.Encoding.Default.GetString(str, 0, ilen);
                Console.WriteLine("---CPL SN:{0}, {1}, {2}", strcplsn, ilen, str.Length);

            }
        }

        /// <summary>
        /// Reads one line as a byte value, 0 to 255. For any other text it prints "无效指令" and
        /// returns false, so the caller leaves its command.
        /// </summary>
        static bool read_byte(out byte ucval)
        {
            // byte.TryParse uses the Integer style, so it accepts surrounding spaces and a leading
            // sign. " 7 " gives 7, while "256", "-1" and a null at end of input all fail.
            if (byte.TryParse(Console.ReadLine(), out ucval)) return true;
            Console.WriteLine("无效指令");
            return false;
        }

        /// <summary>
        /// Sets up the test buffers, registers both callbacks, initialises the library, prints its
        /// version and the menu, and then reads one command per line until q or end of input.
        /// </summary>
        static void Main(string[] args)
        {
            // testWS holds the 2048-byte pattern that case 9 writes, and testRS receives what case
            // a reads. Both keep their size for the whole run.
            byte[] testWS = new byte[2048];
            byte[] testRS = new byte[2048];
            int ilen = 0;
            int iret = 0;
            // Each case that tests iret2 first overwrites it, so the starting -1 is never what
            // gets tested.
            int iret2 = -1;
            byte tempbyte = 0;
            // templongbyte is the target for case y, and its 512 bytes match the capacity passed
            // to ts_scan_nfc_cmd_read_data.
            byte[] templongbyte = new byte[512];
            // Each block group holds 16 bytes, the length that case z passes to
            // ts_scan_nfc_block_data_write.
            byte[] blockgroup1 = { 0x11, 0x22, 0x33, 0x44, 0x55, 0x66, 0x77, 0x88, 0x99, 0x00, 0xaa, 0xbb, 0xcc, 0xdd, 0xee, 0xff };
            byte[] blockgroup2 = { 0x11, 0x11, 0x11, 0x11, 0x11, 0x11, 0x11, 0x11, 0x11, 0x11, 0x11, 0x11, 0x11, 0x11, 0x11, 0x11 };
            byte[] blockgroup3 = { 0x99, 0x99, 0x99, 0x99, 0x99, 0x99, 0x99, 0x99, 0x99, 0x99, 0x99, 0x99, 0x99, 0x99, 0x99, 0x99 };
            // mfkna and mfkbb are the two 6-byte key values offered by options 6, 7 and 8 of case
            // x. mfkInAB is mfkna followed by mfkbb, the 12 bytes that option 8 sends with key
            // type 2.
            byte[] mfkna = { 0x11, 0x22, 0x33, 0x44, 0x55, 0x66 };
            byte[] mfkbb = { 0xff, 0xff, 0xff, 0xff, 0xff, 0xff };
            byte[] mfkInAB = { 0x11, 0x22, 0x33, 0x44, 0x55, 0x66,0xff, 0xff, 0xff, 0xff, 0xff, 0xff };
            // ilen keeps this value of 2048 for the rest of Main, and case 9 uses it as the count
            // of bytes to print after a write.
            ilen = 2048;
            for (int i = 0; i < ilen; i++)
            {
                testWS[i] = 0x5;
            }

            Console.WriteLine("hello ts scan");
            //注册数据回调函数
            byte[] pparm = new byte[16];
            // The static field keeps the delegate reachable for the life of the process, so the
            // function pointer given to the library does not outlive its delegate.
            fScanGetDataFun = new ts_scan_get_data_fun(my_scan_decode_data);
            // ref pparm[0] passes the address of the array's first element as the context
            // pointer.
            ts_scan_get_data_fun_register(ref pparm[0], fScanGetDataFun);
            //注册状态回调函数
            byte[] pstate = new byte[16];
            // Same pattern for the state callback, with its own 16-byte context array.
            fScanStateFun = new ts_scan_state_fun(my_scan_state);
            ts_scan_state_fun_register(ref pstate[0], fScanStateFun);

            // Both callbacks are already registered when ts_scan_init runs. Its result is ignored
            // here, while menu key b reports a negative result.
            ts_scan_init();

            // PtrToStringAnsi copies the native string into a managed one and returns null for a
            // zero pointer, which would print as an empty version.
            string strverstr = Marshal.PtrToStringAnsi(ts_scan_get_version());
            byte ucProductType = ts_scan_get_product_type();
            Console.WriteLine("ts scan ver:{0} [{1}]", strverstr, ucProductType);

            // The menu is printed only once. Later invalid input prints 无效指令 but does not show the
            // menu again.
            Console.WriteLine("#####################################");
            Console.WriteLine("1:开启扫描");
            Console.WriteLine("2:结束扫描");
            Console.WriteLine("3:查询SN");
            Console.WriteLine("4:查询NAME");
            Console.WriteLine("5:查询固件版本");
            Console.WriteLine("6:查询复合SN");
            Console.WriteLine("7:禁止KBW");
            Console.WriteLine("8:使能KBW");
            Console.WriteLine("9:测试写入用户自定义数据:写入数据：0x05，写入长度：2K");
            Console.WriteLine("a:测试读出用户自定义数据");
            Console.WriteLine("b:加载SDK资源");
            Console.WriteLine("c:释放SDK资源");
            Console.WriteLine("d:照明灯自动工作：识读时亮(临时，可永久)");
            Console.WriteLine("e:照明灯手动工作：常亮(临时，可永久)");
            Console.WriteLine("f:照明灯手动工作：常灭(临时，可永久)");
            Console.WriteLine("g:当前照明灯模式(0:识读时亮, 1:常亮, 2:常灭)");
            Console.WriteLine("h:蜂鸣器播放：声音0");
            Console.WriteLine("i:蜂鸣器播放：声音1");
            Console.WriteLine("j:语音播放");
            Console.WriteLine("k:设置单次扫码时间：时间要大于5小于255");
            Console.WriteLine("l:获取单次扫码时间");
            Console.WriteLine("m:设置前缀 0~10");
            Console.WriteLine("n:获取前缀 0~10");
            Console.WriteLine("o:设置后缀 0~10");
            Console.WriteLine("p:获取后缀 0~10");
            Console.WriteLine("r: 查询设备设备连接正常");
            Console.WriteLine("s: 使能扫描");
            Console.WriteLine("t: 禁止扫描");
            Console.WriteLine("u: 查询设备是否在解码中");
            Console.WriteLine("x: 设置NFC基本参数");
            Console.WriteLine("y: NFC指令读ID/扇区(BLOCK)");
            Console.WriteLine("z: NFC写扇区(BLOCK)数据");
            Console.WriteLine("q:退出");
            Console.WriteLine("#####################################");

            // Each line read is matched exactly, so keys are case-sensitive and surrounding spaces
            // give "无效指令". The end of input quits as "q" does.
            while (true)
            {
                string str;
                str= Console.ReadLine();
                
                switch(str)
                {
                    case "1":
                        // The return codes of start and stop are ignored. Decoded results arrive
                        // later through my_scan_decode_data, not from this call.
                        ts_scan_decode_start();
                        break;

                    case "2":
                        ts_scan_decode_stop();
                        break;

                    case "3":
                        // Variables declared in switch sections share one scope across the whole
                        // switch, so each case uses its own names, such as str1, i_len, str2 and
                        // ilen2. These buffers are 24 bytes, while my_scan_state uses 30.
                        byte[] str1 = new byte[24];
                        int i_len;
                        string strname=null;

                        // Menu key 3 prints the product id under the label SN.
                        i_len = ts_scan_get_product_id( ref str1[0], str1.Length);
                        if (i_len > 0) strname = System.Text.Encoding.Default.GetString(str1, 0, i_len);
                        Console.WriteLine("SN:{0}, {1}, {2}", strname, i_len, str1.Length);
                        break;

                    case "4":
                        byte[] str2 = new byte[24];
                        int ilen2;
                        string strname2=null;     

                        ilen2 = ts_scan_get_product_name(ref str2[0], str2.Length);
                        if (ilen2 > 0) strname2 = System.Text.Encoding.Default.GetString(str2, 0, ilen2);
                        Console.WriteLine("NAME:{0}, {1}, {2}", strname2, ilen2, str2.Length);

                        break;

                    case "5":
                        byte[] str3 = new byte[24];
                        int ilen3;
                        string strname3 = null;

                        ilen3 = ts_scan_get_firmware_version(ref str3[0], str3.Length);
                        if (ilen3 > 0) strname3 = System.Text.Encoding.Default.GetString(str3, 0, ilen3);
                        Console.WriteLine("FVER:{0}, {1}, {2}", strname3, ilen3, str3.Length);

                        break;

                    case "6":
                        byte[] str4 = new byte[24];
                        int ilen4;
                        string strname4 = null;

                        ilen4 = ts_scan_get_complex_sn(ref str4[0], str4.Length);
                        if (ilen4 > 0) strname4 = System.Text.Encoding.Default.GetString(str4, 0, ilen4);
                        Console.WriteLine("CPL SN:{0}, {1}, {2}", strname4, ilen4, str4.Length);

                        break;

                    case "7":
                        // 0 turns KBW off here and 1 turns it on in case 8. The message prints
                        // whatever the library returns.
                        ts_scan_kbw_enable(0);
                        Console.WriteLine("disenable kbw");
                        break;

                    case "8":
                        ts_scan_kbw_enable(1);
                        Console.WriteLine("Enable kbw");
                        break;

                    case "9":
                        
                        // Writes all 2048 bytes of testWS. A negative return stops here; otherwise
                        // the loop prints 2048 values of 5.
                        if(ts_scan_custom_data_write(testWS, testWS.Length)<0)
                        {
                            Console.WriteLine("custom data write FAIL!!!");
                            break;
                        }
                        Console.WriteLine("custom data write: ");
                        for (int i = 0; i < ilen; i++)
                        {
                            Console.Write("{0} ", testWS[i]);
                        }
                        Console.WriteLine(" ,WriteLen: {0}", ilen);
                        break;

                    case "a":
                        // A negative result from this first read ends the case.
                        if (ts_scan_custom_data_read(ref testRS[0], testRS.Length)<0)
                        {
                            Console.WriteLine("custom data read FAIL!!!");
                            break;
                        }

                        // The bytes printed and the ReadLen shown come from this second read. A
                        // zero or negative iret leaves the loop empty.
                        iret = ts_scan_custom_data_read(ref testRS[0], testRS.Length);
                        for (int j = 0; j < iret; j++)
                        {
                            Console.Write("{0} ", testRS[j]);
                        }
                        Console.WriteLine(" ,ReadLen:{0}", iret);
                        break;

                    case "b":
                        // Initialisation can be repeated here after key c. The callbacks
                        // registered at startup are not registered again.
                        if(ts_scan_init()<0) Console.WriteLine("ts_scan_init fail");
                        break;

                    case "c":
                        // The result of deinit is ignored, and nothing stops later keys from
                        // calling into the library afterwards.
                        ts_scan_deinit();
                        break;

                    case "d":
                        // Modes 0, 1 and 2 follow the numbering printed for key g, and all three
                        // calls pass 0 for isTemp.
                        if(ts_scan_set_light_mode(0, 0)<0) Console.WriteLine("light mode 0 fail");
                        break;

                    case "e":
                        if (ts_scan_set_light_mode(1, 0) < 0) Console.WriteLine("light mode 1 fail");
                        break;

                    case "f":
                        if (ts_scan_set_light_mode(2, 0) < 0) Console.WriteLine("light mode 2 fail");
                        break;

                    case "g":
                        int ilightmode;
                        // The raw int is printed, so a failure shows as its negative code rather
                        // than as a mode.
                        ilightmode = ts_scan_get_light_mode();
                        Console.WriteLine("light mode {0}", ilightmode);
                        break;

                    case "h":
                        int ic1;
                        // Only a negative result prints; success is silent.
                        ic1 = ts_scan_beep_play(0);
                        if (ic1 < 0) Console.WriteLine("beep {0}", ic1);
                        break;

                    case "i":
                        int ic2;
                        ic2 = ts_scan_beep_play(1);
                        if (ic2 < 0) Console.WriteLine("beep {0}", ic2);
                        break;

                    case "j":
                        // The wave file is opened relative to the current working directory.
                        // FileMode.Open throws if the file does not exist, and nothing here
                        // catches that, so the program ends.
                        System.IO.FileStream files = new System.IO.FileStream(@".\test_round.wav", System.IO.FileMode.Open);
                        int iFileSize = (int)files.Length;
                        byte[] bytes = new byte[iFileSize];
                        files.Read(bytes, 0, bytes.Length);
                        Console.WriteLine("file size:{0}", iFileSize);
                        // Only a return of exactly 0 counts as success here.
                        iret = ts_scan_play_voice(bytes, bytes.Length);
                        if(0== iret)
                        {
                            Console.WriteLine("ts_scan_play_voice succ");
                        }
                        else
                        {
                            Console.WriteLine("ts_scan_play_voice fail!!!");
                        }
                        files.Close();
                        break;

                    case "k":
                        // 50 is sent as the byte value. If the device reports the same value back,
                        // key l prints 50 * 100 = 5000ms.
                        iret2 = ts_scan_set_one_scan_time(50, 0);
                        if (iret2 < 0)
                        {
                            Console.WriteLine("set one scan time fall");
                            break;
                        }
                        Console.WriteLine("set one scan time ok");
                        break;

                    case "l":
                        iret2 = ts_scan_get_one_scan_time();
                        if (iret2 < 0)
                        {
                            Console.WriteLine("get one scan time fall");
                            break;
                        }
                        // The value is scaled by 100 before printing as milliseconds, so a
                        // reported 30 prints as 3000ms.
                        Console.WriteLine("get one scan time {0}ms", iret2 * 100);
                        break;

                    case "m":
                        // Only the first two of the ten bytes are filled, with 'A' and 'B' (0x41
                        // and 0x42), and the call passes length 2, so the remaining zero bytes are
                        // not sent.
                        byte[] getarr1 = new byte[10];
                        Console.Write("set prefix=");
                        for (int i = 0; i < 2; i++)
                        {
                            getarr1[i] = (byte)('A' + i);
                            // {0:x} prints each byte in lowercase hex, so the line reads "set
                            // prefix=41 42".
                            Console.Write("{0:x} ", getarr1[i]);

                        }
                        Console.Write("\r\n");
                        iret2 = ts_scan_set_Prefix(getarr1, 2, 0);
                        if (iret2 < 0)
                        {
                            Console.WriteLine("ts_scan_set_Prefix fall");
                            break;
                        }
                        Console.WriteLine("ts_scan_set_Prefix ok");
                        break;

                    case "n":
                        byte[] temparr1 = new byte[64];
                        // The buffer holds 64 bytes but only 10 are offered as capacity. A return
                        // of 0 is treated as failure, just like a negative one.
                        iret2 = ts_scan_get_Prefix(temparr1, 10);
                        if (iret2 > 0)
                        {
                            Console.Write("get prefix=");
                            for (int i = 0; i < iret2; i++)
                            {
                                Console.Write("{0:x} ", temparr1[i]);
                            }
                            Console.Write("\r\n");
                        }
                        else
                        {
                            Console.WriteLine("get prefix fail");
                        }
                        break;

                    case "o":
                        byte[] getarr2 = new byte[10];
                        Console.Write("set Suffix=");
                        for (int i = 0; i < 2; i++)
                        {
                            // 'Q' + i gives 0x51 and 0x52, printed as "set Suffix=51 52".
                            getarr2[i] = (byte)('Q' + i);
                            Console.Write("{0:x} ", getarr2[i]);

                        }
                        Console.Write("\r\n");
                        iret2 = ts_scan_set_Suffix(getarr2, 2, 0);
                        if (iret2 < 0)
                        {
                            Console.WriteLine("ts_scan_set_Suffix fall");
                            break;
                        }
                        Console.WriteLine("ts_scan_set_Suffix ok");
                        break;

                    case "p":
                        byte[] temparr2 = new byte[64];
                        // Same capacity rule as case n: 10 of the 64 bytes are offered, and only a
                        // positive count is printed.
                        iret2 = ts_scan_get_Suffix(temparr2, 10);
                        if (iret2 > 0)
                        {
                            Console.Write("get suffix=");
                            for (int i = 0; i < iret2; i++)
                            {
                                Console.Write("{0:x} ", temparr2[i]);
                            }
                            Console.Write("\r\n");
                        }
                        else
                        {
                            Console.WriteLine("get suffix fail");
                        }
                        break;

                    case "r":
                        // Any non-negative result counts as connected.
                        if (ts_scan_get_device_state() < 0)
                        {
                            Console.WriteLine("scan device is disconnect");
                            break;
                        }
                        Console.WriteLine("scan device is ok");
                        break;

                    case "s":
                        // Only an exact 0 counts as success; any other value, positive ones
                        // included, prints the fail line.
                        if (ts_scan_sw(1) == 0)
                        {
                            Console.WriteLine("The device enables code scanning ");
                            break;
                        }
                        Console.WriteLine("\t\ts_scan_sw fail!!!");
                        break;

                    case "t":
                        if (ts_scan_sw(0) == 0)
                        {
                            Console.WriteLine("The device disables code scanning");
                            break;
                        }
                        Console.WriteLine("\t\ts_scan_sw fail!!!");
                        break;

                    case "u":
                        // A result other than negative, 0 or 1 prints nothing and the case simply
                        // ends.
                        iret2 = ts_scan_decode_status_request();
                        if (iret2 < 0)
                        {
                            Console.WriteLine("request device decode status fail! \r\n");
                            break;
                        }
                        else if (iret2 == 0)
                            Console.WriteLine("scan device is idle \r\n");
                        else if (iret2 == 1)
                           Console.WriteLine("scan device is decoding \r\n");
                        break;

                    case "x":
                        Console.WriteLine("请输入NFC工作参数 1:工作模式 2:ID格式 3:扇区or页数据格式 4:块号 5:密钥类型 6:密钥A值 7:密钥B值 8:修改密钥");
                        // read_byte accepts only 0 to 255. Other text ends the command, here
                        // and at every prompt in cases "x", "y" and "z".
                        if (!read_byte(out tempbyte)) break;
                        // The first byte picks one of eight settings, and a value outside 1 to 8
                        // matches no branch, so the case ends silently. Inside each branch the
                        // next read overwrites tempbyte, and the messages print that new value.
                        if (tempbyte == 1)
                        {
                            Console.WriteLine("请输入NFC工作模式\r\n");
                            if (!read_byte(out tempbyte)) break;
                            // Each NFC setter in this case passes 0 for isTemp, and only a return
                            // of exactly -1 counts as failure; every other value prints succ.
                            iret2 = ts_scan_set_nfc_work_mode(tempbyte, 0);
                            if (-1 == iret2)
                            {
                                Console.WriteLine("ts_scan_set_nfc_work_mode FAIL!!!");
                                break;
                            }
                            Console.WriteLine("set work mode:{0} succ", tempbyte);
                        }
                        else if(tempbyte==2)
                        {
                            Console.WriteLine("ID格式 0原始DEC 1倒置DEC 2字节翻转DEC 3十六进制字符 4字节翻转十六进制字符");
                            if (!read_byte(out tempbyte)) break;
                            iret2 = ts_scan_set_nfc_id_format(tempbyte, 0);
                            if (-1 == iret2)
                            {
                                Console.WriteLine("ts_scan_set_nfc_id_format{0}: FAIL!!!", tempbyte);
                                break;
                            }
                            Console.WriteLine("set id format{0}: succ", tempbyte);
                        }
                        else if(tempbyte==3)
                        {
                            Console.WriteLine("扇区or页数据格式 0:ASCII 1:HEX");
                            if (!read_byte(out tempbyte)) break;
                            iret2 = ts_scan_set_nfc_data_format(tempbyte, 0);
                            if (-1 == iret2)
                            {
                                Console.WriteLine("ts_scan_set_nfc_data_format{0}: FAIL!!!", tempbyte);
                                break;
                            }
                            Console.WriteLine("set data format{0}: succ", tempbyte);
                        }
                        else if (tempbyte == 4)
                        {
                            Console.WriteLine("输入块号 \r\n");
                            if (!read_byte(out tempbyte)) break;
                            iret2 = ts_scan_set_nfc_block_num(tempbyte, 0);
                            if (-1 == iret2)
                            {
                                Console.WriteLine("ts_scan_set_nfc_block_num{0}: FAIL!!!", tempbyte);
                                break;
                            }
                            Console.WriteLine("set block num{0}: succ", tempbyte);

                        }
                        else if(tempbyte == 5)
                        {
                            Console.WriteLine("密钥类型 0:密钥A 1:密钥B");
                            if (!read_byte(out tempbyte)) break;
                            iret2 = ts_scan_set_nfc_key_type(tempbyte, 0);
                            if (-1 == iret2)
                            {
                                Console.WriteLine("ts_scan_set_nfc_key_type{0}: FAIL!!!", tempbyte);
                                break;
                            }
                            Console.WriteLine("set key type{0}: succ", tempbyte);

                        }
                      else if (tempbyte == 6)
                        {
                            // Option 1 sends mfkna and option 2 sends mfkbb, 6 bytes each. Any
                            // other value prints 无效指令 before a call is made.
                            Console.WriteLine("密钥A值 1:密钥A 11 22 33 44 55 66  2:密钥A FF FF FF FF FF FF");
                            if (!read_byte(out tempbyte)) break;
                            if (tempbyte == 1)
                            {
                                iret2 = ts_scan_set_nfc_key_a(mfkna, 6, 0);
                            }
                            else if (tempbyte == 2)
                            {
                                iret2 = ts_scan_set_nfc_key_a(mfkbb, 6, 0);
                            }
                            else
                            {
                                Console.WriteLine("无效指令");
                                break;
                            }
                            if (-1 == iret2)
                            {
                                Console.WriteLine("ts_scan_set_nfc_key_a{0}: FAIL!!!", tempbyte);
                                break;
                            }
                            Console.WriteLine("set key a{0}: succ", tempbyte);

                        }

                        else if (tempbyte == 7)
                        {
                            // Key B is offered the same two 6-byte arrays as key A.
                            Console.WriteLine("密钥B值 1:密钥B 11 22 33 44 55 66 2:密钥B FF FF FF FF FF FF");
                            if (!read_byte(out tempbyte)) break;
                            if (tempbyte == 1)
                            {
                                iret2 = ts_scan_set_nfc_key_b(mfkna, 6, 0);
                            }
                            else if (tempbyte == 2)
                            {
                                iret2 = ts_scan_set_nfc_key_b(mfkbb, 6, 0);
                            }
                            else
                            {
                                Console.WriteLine("无效指令");
                                break;
                            }
                            if (-1 == iret2)
                            {
                                Console.WriteLine("ts_scan_set_nfc_key_b{0}: FAIL!!!", tempbyte);
                                break;
                            }
                            Console.WriteLine("set key b{0}: succ", tempbyte);

                        }
                    else if (tempbyte == 8)
                        {
                            Console.WriteLine("请输入更改密钥方式 0:修改密钥A为Key1, 1:修改密钥A为Key2, 2:同时修改密钥A为Key1,B为Key2");

                            if (!read_byte(out tempbyte)) break;
                            // Options 0 and 1 both pass key type 0 and differ only in the 6-byte
                            // array. Option 2 passes key type 2 with the 12-byte mfkInAB.
                            if (tempbyte == 0)
                            {
                                iret2 = ts_scan_nfc_change_mf1_key(0, mfkna, 6);
                            }
                            else if (tempbyte == 1)
                            {
                                iret2 = ts_scan_nfc_change_mf1_key(0, mfkbb, 6);
                            }
                            else if (tempbyte == 2)
                            {
                                iret2 = ts_scan_nfc_change_mf1_key(2, mfkInAB, 12);
                            }
                            else
                            {
                                Console.WriteLine("无效指令");
                                break;
                            }
                            if (-1 == iret2)
                            {
                                Console.WriteLine("ts_scan_nfc_change_mf1_key {0}: FAIL!!!", tempbyte);
                                break;
                            }
                            Console.WriteLine("set change m=Mifere key {0}: succ", tempbyte);

                        }

                        break;

                    case "y":
                        Console.WriteLine("请输入读类型");
                        if (!read_byte(out tempbyte)) break;
                        // The read type byte goes to the library unchanged, and the capacity of
                        // 512 matches templongbyte.
                        iret2 = ts_scan_nfc_cmd_read_data(tempbyte, templongbyte, 512);
                        if (-1 == iret2)
                        {
                            Console.WriteLine("ts_scan_nfc_cmd_read_data FAIL!!!");
                            break;
                        }
                        Console.WriteLine("read data: ");
                        for (int i = 0; i < iret2; i++)
                        {
                            // WriteLine puts each byte on its own line as 0x followed by lowercase
                            // hex, so 26 prints as 0x1a.
                            Console.WriteLine("0x{0:x} ", templongbyte[i]);
                        }
                        Console.WriteLine(" ReadLen: {0}", iret2);

    

                        break;

                    case "z":
                        Console.WriteLine("请输入写入块数据组");
                        if (!read_byte(out tempbyte)) break;
                        // Options 1 to 3 pick a 16-byte group. Any other value prints the prompt
                        // text again and ends the case without writing.
                        if(tempbyte== 1 )
                        {
                            iret2 = ts_scan_nfc_block_data_write(blockgroup1, 16);
                        }
                        else if(tempbyte== 2 )
                        {
                            iret2 = ts_scan_nfc_block_data_write(blockgroup2, 16);
                        }
                        else if (tempbyte == 3)
                        {
                            iret2 = ts_scan_nfc_block_data_write(blockgroup3, 16);
                        }
                        else
                        {
                            Console.WriteLine("请输入写入块数据组 1~3");
                            break;
                        }

                        if (-1 == iret2)
                        {
                            Console.WriteLine("ts_scan_nfc_block_data_write FAIL!!!");
                            break;
                        }

                        // On success this prints the group number that was chosen, not the bytes
                        // that were written.
                        Console.WriteLine("set write group:{0}", tempbyte);

                        break;

                    // A null from ReadLine at end of input and the key q both return from Main.
                    // ts_scan_deinit is not called on this path.
                    case null:
                    case "q":
                        return;

                    default:
                        // Any unlisted text prints 无效指令, and the loop then waits for the next
                        // line.
                        Console.WriteLine("无效指令");
                        break;
                }
                

            }
            

        }

    }
}
