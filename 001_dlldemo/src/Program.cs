/*
 * Runs an interactive console program that drives a native scanner library through P/Invoke, one
 * library call or a short chain of them per menu command. At start-up Main wraps two static
 * methods in delegates and registers them as callbacks, then calls ts_scan_init, prints the
 * library version, sets the normal (non-RS485) mode and prints the menu. It then reads one line at
 * a time and dispatches on the whole line, printing what each native call returns. The library
 * calls back into my_scan_decode_data to print decoded data and into my_scan_state to report state
 * changes; on state 1 that callback queries and prints the device details. The loop ends on "q" or
 * when standard input closes.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;  //文件需要

namespace dll_demo
{
    /// <summary>
    /// All members are static, so the two callbacks and Main share the same scan counter and
    /// delegate fields with no instance to pass around.
    /// </summary>
    class Program
    {
        //def the delegate function
        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public delegate int ts_scan_get_data_fun(ref byte pParam, String pBuf, int uiBufLen);
        /// <summary>
        /// Both delegate types are marked Cdecl so that the function pointers handed to the library
        /// use the same calling convention as the imports below. The data callback receives the
        /// decoded text already converted to a .NET String, together with its length, and the state
        /// callback receives one state byte.
        /// </summary>
        [UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
        public delegate void ts_scan_state_fun(ref byte pParam, byte ucState);
        /// <summary>
        /// Counts data callbacks for the life of the process. It is pre-incremented when printing,
        /// so the first scan shows cnt:1, and it is never reset.
        /// </summary>
        static int s_iScanCnt = 0;
        /// <summary>
        /// A function pointer made from a delegate stays valid only while the delegate is
        /// reachable. Keeping it in a static field stops the garbage collector from collecting it
        /// while the library may still call it.
        /// </summary>
        static ts_scan_get_data_fun fScanGetDataFun;
        /// <summary>
        /// Kept alive for the same reason as fScanGetDataFun.
        /// </summary>
        static ts_scan_state_fun fScanStateFun;

        //static function list

        [DllImport("..\\..\\..\\..\\..\\..\\dll\\C++_uart_dll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ts_scan_init")]
        private static extern int ts_scan_init();

        /// <summary>
        /// Every import names the same relative library path and declares Cdecl, matching the
        /// delegates. On 32-bit x86 a declared convention that differs from the library's exports
        /// would leave the stack unbalanced after each call. How each int result is read (negative,
        /// exactly -1, exactly 0, positive) is decided in the matching menu case in Main.
        /// </summary>
        [DllImport("..\\..\\..\\..\\..\\..\\dll\\C++_uart_dll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ts_scan_deinit")]
        private static extern int ts_scan_deinit();

        /// <summary>
        /// Declared as returning IntPtr rather than string, so the marshaller leaves the native
        /// memory alone instead of trying to free it. Main turns the pointer into text with
        /// Marshal.PtrToStringAnsi.
        /// </summary>
        [DllImport("..\\..\\..\\..\\..\\..\\dll\\C++_uart_dll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ts_scan_get_version")]
        private static extern IntPtr ts_scan_get_version();

        [DllImport("..\\..\\..\\..\\..\\..\\dll\\C++_uart_dll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ts_scan_get_product_type")]
        private static extern byte ts_scan_get_product_type();

        /// <summary>
        /// Receives the port number and baud rate parsed in menu case "1". Main treats a negative
        /// result as failure.
        /// </summary>
        [DllImport("..\\..\\..\\..\\..\\..\\dll\\C++_uart_dll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ts_scan_uart_open")]
        private static extern int ts_scan_uart_open(int usUartNum, int uiBaudrate);

        [DllImport("..\\..\\..\\..\\..\\..\\dll\\C++_uart_dll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ts_scan_uart_close")]
        private static extern int ts_scan_uart_close();

        /// <summary>
        /// Main reads a positive result as "open" and zero or below as "close".
        /// </summary>
        [DllImport("..\\..\\..\\..\\..\\..\\dll\\C++_uart_dll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ts_scan_get_uart_state")]
        private static extern int ts_scan_get_uart_state();

        /// <summary>
        /// pParam is passed by reference, so the library receives the address of the caller's byte
        /// (Main passes element 0 of a 16-byte array). The delegate is converted to a Cdecl
        /// function pointer for the call.
        /// </summary>
        [DllImport("..\\..\\..\\..\\..\\..\\dll\\C++_uart_dll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ts_scan_get_data_fun_register")]
        private static extern int ts_scan_get_data_fun_register(ref byte pParam, ts_scan_get_data_fun fGetDataFun);

        /// <summary>
        /// Same shape as the data registration, for the state callback. Main registers both before
        /// calling ts_scan_init.
        /// </summary>
        [DllImport("..\\..\\..\\..\\..\\..\\dll\\C++_uart_dll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ts_scan_state_fun_register")]
        private static extern int ts_scan_state_fun_register(ref byte pParam, ts_scan_state_fun fStateFun);

        [DllImport("..\\..\\..\\..\\..\\..\\dll\\C++_uart_dll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ts_scan_decode_start")]
        private static extern int ts_scan_decode_start();

        [DllImport("..\\..\\..\\..\\..\\..\\dll\\C++_uart_dll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ts_scan_decode_stop")]
        private static extern int ts_scan_decode_stop();

        /// <summary>
        /// Takes the mode as an int. Main calls it once at start-up with 0.
        /// </summary>
        [DllImport("..\\..\\..\\..\\..\\..\\dll\\C++_uart_dll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ts_scan_set_rs485_net_mode")]
        private static extern int ts_scan_set_rs485_net_mode(int ucmode);

        /// <summary>
        /// Takes the address to query. Main passes 0x0001 from case "4" and 0xFE10 from case "5".
        /// </summary>
        [DllImport("..\\..\\..\\..\\..\\..\\dll\\C++_uart_dll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ts_scan_get_fixe_rn_add_decode_data")]
        private static extern int ts_scan_get_fixe_rn_add_decode_data(int usrndeviceadd);

        /// <summary>
        /// This and the other ref byte getters write into a caller array. Main passes ref arr[0] so
        /// the library gets the address of element 0, and uiBufLen must not exceed the array length
        /// so writes stay inside the array. The return value is used as the number of bytes written
        /// and, when positive, as the count to decode.
        /// </summary>
        [DllImport("..\\..\\..\\..\\..\\..\\dll\\C++_uart_dll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ts_scan_get_product_id")]
        private static extern int ts_scan_get_product_id(ref byte pBuf, int uiBufLen);

        [DllImport("..\\..\\..\\..\\..\\..\\dll\\C++_uart_dll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ts_scan_get_product_name")]
        private static extern int ts_scan_get_product_name(ref byte pBuf, int uiBufLen);

        [DllImport("..\\..\\..\\..\\..\\..\\dll\\C++_uart_dll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ts_scan_get_product_date")]
        private static extern int ts_scan_get_product_date(ref byte pBuf, int uiBufLen);

        [DllImport("..\\..\\..\\..\\..\\..\\dll\\C++_uart_dll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ts_scan_get_custom_name")]
        private static extern int ts_scan_get_custom_name(ref byte pBuf, int uiBufLen);

        [DllImport("..\\..\\..\\..\\..\\..\\dll\\C++_uart_dll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ts_scan_get_custom_id")]
        private static extern int ts_scan_get_custom_id(ref byte pBuf, int uiBufLen);

        [DllImport("..\\..\\..\\..\\..\\..\\dll\\C++_uart_dll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ts_scan_get_custom_date")]
        private static extern int ts_scan_get_custom_date(ref byte pBuf, int uiBufLen);

        [DllImport("..\\..\\..\\..\\..\\..\\dll\\C++_uart_dll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ts_scan_get_hardware_version")]
        private static extern int ts_scan_get_hardware_version(ref byte pBuf, int uiBufLen);

        [DllImport("..\\..\\..\\..\\..\\..\\dll\\C++_uart_dll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ts_scan_get_firmware_version")]
        private static extern int ts_scan_get_firmware_version(ref byte pBuf, int uiBufLen);

        /// <summary>
        /// Same buffer contract as the other ref byte getters. Main calls it from case "b" and from
        /// the state callback.
        /// </summary>
        [DllImport("..\\..\\..\\..\\..\\..\\dll\\C++_uart_dll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ts_scan_get_complex_sn")]
            private static extern int ts_scan_get_complex_sn(ref byte pBuf, int uiBufLen);

        [DllImport("..\\..\\..\\..\\..\\..\\dll\\C++_uart_dll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ts_scan_kbw_enable")]
        private static extern int ts_scan_kbw_enable(byte ucEn);

        /// <summary>
        /// A byte[] of plain bytes is blittable, so the marshaller pins it and passes a pointer to
        /// element 0 for the duration of the call. Case "c" passes the full 2048-byte buffer.
        /// </summary>
        [DllImport("..\\..\\..\\..\\..\\..\\dll\\C++_uart_dll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ts_scan_custom_data_write")]
        private static extern int ts_scan_custom_data_write(byte[] pBuf, int uiBufLen);

        /// <summary>
        /// Uses the ref byte form, so Main passes ref myuartrdbuf[0] and the buffer length. The
        /// result is taken as the number of bytes read.
        /// </summary>
        [DllImport("..\\..\\..\\..\\..\\..\\dll\\C++_uart_dll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ts_scan_custom_data_read")]
        private static extern int ts_scan_custom_data_read(ref byte pBuf, int uiBufLen);

        /// <summary>
        /// The first argument is the light mode (the menu lists 0, 1 and 2). The second is a byte
        /// flag that Main always passes as 0.
        /// </summary>
        [DllImport("..\\..\\..\\..\\..\\..\\dll\\C++_uart_dll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ts_scan_set_light_mode")]
        private static extern int ts_scan_set_light_mode(byte ucMode, byte isTemp);

        [DllImport("..\\..\\..\\..\\..\\..\\dll\\C++_uart_dll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ts_scan_get_light_mode")]
        private static extern int ts_scan_get_light_mode();

        [DllImport("..\\..\\..\\..\\..\\..\\dll\\C++_uart_dll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ts_scan_beep_play")]
        private static extern int ts_scan_beep_play(byte ucEn);

        /// <summary>
        /// Receives a whole file's bytes and their length. Case "m" treats only a return of exactly
        /// 0 as success.
        /// </summary>
        [DllImport("..\\..\\..\\..\\..\\..\\dll\\C++_uart_dll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ts_scan_play_voice")]
        private static extern int ts_scan_play_voice(byte[] pBuf, int usLen);

        /// <summary>
        /// The first parameter is a single byte value, not a buffer, despite its name. Case "n"
        /// passes 50 and 0.
        /// </summary>
        [DllImport("..\\..\\..\\..\\..\\..\\dll\\C++_uart_dll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ts_scan_set_one_scan_time")]
        private static extern int ts_scan_set_one_scan_time(byte pBuf, int usLen);

        /// <summary>
        /// Case "o" multiplies the result by 100 and prints it as milliseconds.
        /// </summary>
        [DllImport("..\\..\\..\\..\\..\\..\\dll\\C++_uart_dll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ts_scan_get_one_scan_time")]
            private static extern int ts_scan_get_one_scan_time();

        /// <summary>
        /// Takes the prefix bytes, how many of them to use, and a flag that Main passes as 0.
        /// </summary>
        [DllImport("..\\..\\..\\..\\..\\..\\dll\\C++_uart_dll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ts_scan_set_Prefix")]
        private static extern int ts_scan_set_Prefix(byte[] pBuf, int usLen, int isTemp);

        /// <summary>
        /// Output goes into a pinned byte[], so bytes written by the library are visible in the
        /// managed array afterwards. The result is read as the number of bytes returned.
        /// </summary>
        [DllImport("..\\..\\..\\..\\..\\..\\dll\\C++_uart_dll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ts_scan_get_Prefix")]
        private static extern int ts_scan_get_Prefix(byte[] pBuf, int usLen);


        [DllImport("..\\..\\..\\..\\..\\..\\dll\\C++_uart_dll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ts_scan_set_Suffix")]
        private static extern int ts_scan_set_Suffix(byte[] pBuf, int usLen, int isTemp);

        [DllImport("..\\..\\..\\..\\..\\..\\dll\\C++_uart_dll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ts_scan_get_Suffix")]
        private static extern int ts_scan_get_Suffix(byte[] pBuf, int usLen);

        /// <summary>
        /// Main passes 1 from case "v" and 0 from case "w", and counts only a return of exactly 0
        /// as success.
        /// </summary>
        [DllImport("..\\..\\..\\..\\..\\..\\dll\\C++_uart_dll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ts_scan_sw")]
        private static extern int ts_scan_sw(int ucEn);

        [DllImport("..\\..\\..\\..\\..\\..\\dll\\C++_uart_dll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ts_scan_get_device_state")]
        private static extern int ts_scan_get_device_state();

        /// <summary>
        /// The NFC setters from here share one shape: a one-byte value plus an int flag, which Main
        /// always passes as 0. Main treats only a return of exactly -1 as failure.
        /// </summary>
        [DllImport("..\\..\\..\\..\\..\\..\\dll\\C++_uart_dll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ts_scan_set_nfc_work_mode")]
        private static extern int ts_scan_set_nfc_work_mode(byte ucMode, int isTemp);


        [DllImport("..\\..\\..\\..\\..\\..\\dll\\C++_uart_dll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ts_scan_get_nfc_work_mode")]
        private static extern int ts_scan_get_nfc_work_mode();

        [DllImport("..\\..\\..\\..\\..\\..\\dll\\C++_uart_dll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ts_scan_set_nfc_id_format")]
        private static extern int ts_scan_set_nfc_id_format(byte ucFormat, int isTemp);


        [DllImport("..\\..\\..\\..\\..\\..\\dll\\C++_uart_dll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ts_scan_get_nfc_id_format")]
            private static extern int ts_scan_get_nfc_id_format();

        [DllImport("..\\..\\..\\..\\..\\..\\dll\\C++_uart_dll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ts_scan_set_nfc_data_format")]
        private static extern int ts_scan_set_nfc_data_format(byte ucFormat, int isTemp);


        [DllImport("..\\..\\..\\..\\..\\..\\dll\\C++_uart_dll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ts_scan_get_nfc_data_format")]
        private static extern int ts_scan_get_nfc_data_format();

        [DllImport("..\\..\\..\\..\\..\\..\\dll\\C++_uart_dll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ts_scan_set_nfc_block_num")]
        private static extern int ts_scan_set_nfc_block_num(byte ucBlock, int isTemp);

        [DllImport("..\\..\\..\\..\\..\\..\\dll\\C++_uart_dll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ts_scan_get_nfc_block_num")]
        private static extern int ts_scan_get_nfc_block_num();

        [DllImport("..\\..\\..\\..\\..\\..\\dll\\C++_uart_dll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ts_scan_set_nfc_key_type")]
        private static extern int ts_scan_set_nfc_key_type(byte ucKeyType, int isTemp);

        [DllImport("..\\..\\..\\..\\..\\..\\dll\\C++_uart_dll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ts_scan_get_nfc_key_type")]
        private static extern int ts_scan_get_nfc_key_type();

        /// <summary>
        /// The key setters take a byte array and its length. Main always passes a 6-byte array with
        /// length 6.
        /// </summary>
        [DllImport("..\\..\\..\\..\\..\\..\\dll\\C++_uart_dll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ts_scan_set_nfc_key_a")]
        private static extern int ts_scan_set_nfc_key_a(byte[] pBuf, int usLen, int isTemp);

        [DllImport("..\\..\\..\\..\\..\\..\\dll\\C++_uart_dll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ts_scan_get_nfc_key_a")]
        private static extern int ts_scan_get_nfc_key_a(byte[] pBuf, int usLen);

        [DllImport("..\\..\\..\\..\\..\\..\\dll\\C++_uart_dll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ts_scan_set_nfc_key_b")]
        private static extern int ts_scan_set_nfc_key_b(byte[] pBuf, int usLen, int isTemp);

        [DllImport("..\\..\\..\\..\\..\\..\\dll\\C++_uart_dll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ts_scan_get_nfc_key_b")]
        private static extern int ts_scan_get_nfc_key_b(byte[] pBuf, int usLen);

        /// <summary>
        /// Takes a read type byte and an output buffer with its length. Case "y" prints as many
        /// bytes as the return value says.
        /// </summary>
        [DllImport("..\\..\\..\\..\\..\\..\\dll\\C++_uart_dll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ts_scan_nfc_cmd_read_data")]
            private static extern int ts_scan_nfc_cmd_read_data(byte ucReadType, byte[] pBuf, int usLen);

        /// <summary>
        /// Main always passes one of three 16-byte arrays with length 16.
        /// </summary>
        [DllImport("..\\..\\..\\..\\..\\..\\dll\\C++_uart_dll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ts_scan_nfc_block_data_write")]
        private static extern int ts_scan_nfc_block_data_write(byte[] pBuf, int usLen);

        [DllImport("..\\..\\..\\..\\..\\..\\dll\\C++_uart_dll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ts_scan_set_nfc_en_write_ctrl")]
        private static extern int ts_scan_set_nfc_en_write_ctrl(byte ucEnable, int isTemp);

        [DllImport("..\\..\\..\\..\\..\\..\\dll\\C++_uart_dll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ts_scan_get_nfc_en_write_ctrl")]
        private static extern int ts_scan_get_nfc_en_write_ctrl();

        /// <summary>
        /// The key type byte selects the change. Main passes 0 with 6 bytes, or 2 with a 12-byte
        /// array.
        /// </summary>
        [DllImport("..\\..\\..\\..\\..\\..\\dll\\C++_uart_dll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ts_scan_nfc_change_mf1_key")]
        private static extern int ts_scan_nfc_change_mf1_key(byte ucKeyType, byte[] pBuf, int usLen);

        /// <summary>
        /// Case "z" reads 0 as idle and 1 as decoding, and a negative value as failure.
        /// </summary>
        [DllImport("..\\..\\..\\..\\..\\..\\dll\\C++_uart_dll.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ts_scan_decode_status_request")]
        private static extern int ts_scan_decode_status_request();


        /// <summary>
        /// Target of fScanGetDataFun. It prints the reported length, the running count and the
        /// text, ignores pParam, and always returns 0 to the library.
        /// </summary>
        static int my_scan_decode_data(ref byte pParam, String pBuf, int uiBufLen)
        {
            // For example, a third delivery of the text "AB12" with uiBufLen 4 prints "scan data
            // len:4,cnt:3", a line break from the embedded \r\n, then "AB12".
            Console.WriteLine("scan data len:{0},cnt:{1}\r\n{2}", uiBufLen, ++s_iScanCnt, pBuf);
            return 0;
        }
        /// <summary>
        /// Target of fScanStateFun. It always prints the raw state, and only state 1 triggers the
        /// device detail queries below.
        /// </summary>
        static void my_scan_state(ref byte pParam, byte ucState)
        {
            Console.WriteLine("scan state:{0}", ucState);

            if( 1 == ucState )
            {
                // One 30-byte buffer is reused for all eight queries. It is never cleared, but
                // only the first uiLen bytes are decoded each time, so leftover bytes from a
                // longer earlier answer are not shown.
                byte[] sn = new byte[30];
                int uiLen = 0;
                // sDecode is shared by the six product and custom queries and is not reset between
                // them. When one of them returns 0 or less, its line prints the text from the
                // previous successful query, or nothing if none succeeded yet.
                String sDecode = null;
                String sVersion_fm = null;
                String sVersion_hw = null;
                String sCPLSN = null;

                // Each query follows one pattern: pass the buffer address and its 30-byte length,
                // then use the return value as the byte count. A return above 30 would make
                // GetString throw ArgumentOutOfRangeException, so the library must report at most
                // the length it was given.
                uiLen = ts_scan_get_product_name(ref sn[0], sn.Length);
                if (uiLen > 0)
                {
                    
                    // Encoding.Default is the system ANSI code page on .NET Framework and UTF-8 on
                    // .NET Core and later, so non-ASCII device text can print differently between
                    // runtimes.
                    sDecode = System.Text.Encoding.Default.GetString(sn, 0, uiLen);
                }
                // Prints the decoded text, the returned length and the fixed buffer size of 30, so
                // a failure shows as a length of 0 or below.
                Console.WriteLine("---product name:{0}, {1}, {2}", sDecode, uiLen, sn.Length);


                uiLen = ts_scan_get_product_id(ref sn[0], sn.Length);
                if (uiLen > 0)
                {
                    
                    sDecode = System.Text.Encoding.Default.GetString(sn, 0, uiLen);
                }
                Console.WriteLine("---product id:{0}, {1}, {2}", sDecode, uiLen, sn.Length);

                // Same pattern, still writing into sDecode.
                uiLen = ts_scan_get_product_date(ref sn[0], sn.Length);
                if (uiLen > 0)
                {
                    
                    sDecode = System.Text.Encoding.Default.GetString(sn, 0, uiLen);
                }
                Console.WriteLine("---product date:{0}, {1}, {2}", sDecode, uiLen, sn.Length);


                // The custom name, ID and date queries continue to share sDecode, so the
                // carry-over of earlier text on failure applies to them too.
                uiLen = ts_scan_get_custom_name(ref sn[0], sn.Length);
                if (uiLen > 0)
                {
                    
                    sDecode = System.Text.Encoding.Default.GetString(sn, 0, uiLen);
                }
                Console.WriteLine("---custom name:{0}, {1}, {2}", sDecode, uiLen, sn.Length);

                uiLen = ts_scan_get_custom_id(ref sn[0], sn.Length);
                if (uiLen > 0)
                {
                    
                    sDecode = System.Text.Encoding.Default.GetString(sn, 0, uiLen);
                }
                Console.WriteLine("---custom id:{0}, {1}, {2}", sDecode, uiLen, sn.Length);

                uiLen = ts_scan_get_custom_date(ref sn[0], sn.Length);
                if (uiLen > 0)
                {
                    
                    sDecode = System.Text.Encoding.Default.GetString(sn, 0, uiLen);
                }
                Console.WriteLine("---custom date:{0}, {1}, {2}", sDecode, uiLen, sn.Length);

                // The firmware version has its own variable, still null at this point, so a failed
                // query prints an empty value rather than earlier text.
                uiLen = ts_scan_get_firmware_version(ref sn[0], sn.Length);
                if (uiLen > 0)
                {
                    
                    sVersion_fm = System.Text.Encoding.Default.GetString(sn, 0, uiLen);
                }
                Console.WriteLine("---firmware version:{0}, {1}, {2}", sVersion_fm, uiLen, sn.Length);

                // Hardware version, also in its own variable.
                uiLen = ts_scan_get_hardware_version(ref sn[0], sn.Length);
                if (uiLen > 0)
                {
                    
                    sVersion_hw = System.Text.Encoding.Default.GetString(sn, 0, uiLen);
                }
                Console.WriteLine("---hardware version:{0}, {1}, {2}", sVersion_hw, uiLen, sn.Length);

                // The complex SN is read last and kept separately in sCPLSN.
                uiLen = ts_scan_get_complex_sn(ref sn[0], sn.Length);
                if (uiLen > 0)
                {
                    
                    sCPLSN = System.Text.Encoding.Default.GetString(sn, 0, uiLen);
                }
                Console.WriteLine("---CPL SN:{0}, {1}, {2}", sCPLSN, uiLen, sn.Length);

            }


        }

        /// <summary>
        /// Reads one line as a byte value, 0 to 255. For any other text it prints "无效指令" and
        /// returns false, so the caller leaves its command.
        /// </summary>
        static bool read_byte(out byte ucval)
        {
            // Byte.TryParse with the default integer style allows surrounding whitespace and
            // rejects the rest. " 7 " gives 7, while "256", "-1", "" and a null from closed input
            // all fail.
            if (Byte.TryParse(Console.ReadLine(), out ucval))
            {
                return true;
            }
            Console.WriteLine("无效指令");
            return false;
        }

        /// <summary>
        /// Registers the callbacks, initialises the library and then loops on menu commands. A
        /// break inside a case leaves only the switch, so the loop keeps running until "q" or end
        /// of input returns.
        /// </summary>
        static void Main(string[] args)
        {
            // Holds the last native return code and is shared by most cases. Cases "p" and "s"
            // also use it as the loop counter before overwriting it with the call result.
            int i = -1;
            int iadd = 0;
            // Equals the length of both 2048-byte buffers. It is used as the fill bound and as the
            // count printed by case "c".
            const int wrlen = 2048;
            byte[] myuartwrabuf = new byte[2048];
            byte[] myuartrdbuf = new byte[2048];
            int rdlen = 0;
            int j = 0;
            // Reused by cases "x" and "y", first as the sub-option and then as that sub-option's
            // value.
            byte ucmode = 0;
            // Receives up to 512 bytes from ts_scan_nfc_cmd_read_data in case "y".
            byte[] pbuf = new byte[512];// decode buf
            // Three 16-byte arrays, chosen by option 8 of the NFC submenu and written with length
            // 16.
            byte[] pbuf_k1 = { 0x11, 0x22,0x33, 0x44,0x55, 0x66,0x77, 0x88,0x99, 0x00,0xaa, 0xbb,0xcc, 0xdd,0xee, 0xff };
            byte[] pbuf_k2 = { 0x11, 0x11,0x11, 0x11,0x11, 0x11,0x11, 0x11,0x11, 0x11,0x11, 0x11,0x11, 0x11,0x11, 0x11 };
            byte[] pbuf_k3 = { 0x99, 0x99,0x99, 0x99,0x99, 0x99,0x99, 0x99,0x99, 0x99,0x99, 0x99,0x99, 0x99,0x99, 0x99 };
            // Six-byte arrays for the key options 6, 7 and 9 of the NFC submenu. The 12-byte array
            // is used only by option 9 choice 2.
            byte[] pBufA = { 0x11, 0x22,0x33, 0x44,0x55, 0x66 };
            byte[] pBufB = { 0xff, 0xff,0xff, 0xff,0xff, 0xff };
            byte[] pBufKEY = { 0x11, 0x22,0x33, 0x44,0x55, 0x66, 0xff,0xff, 0xff, 0xff,0xff, 0xff };

            // Fills all 2048 bytes with 5 so that case "c" writes the known pattern described in
            // its menu line.
            for (int k = 0; k < wrlen; k++)
            {
                myuartwrabuf[k] = 5;
            }
            

            Console.WriteLine("hello ts scan");
            // A 16-byte array whose element 0 is passed by reference as the data callback's
            // parameter.
            byte[] pparm = new byte[16];

            // The delegate is stored in the static field before registration so that it stays
            // reachable for as long as the library may call the pointer.
            fScanGetDataFun = new ts_scan_get_data_fun(my_scan_decode_data);
            ts_scan_get_data_fun_register(ref pparm[0], fScanGetDataFun);
            byte[] pstate = new byte[16];
            fScanStateFun = new ts_scan_state_fun(my_scan_state);
            ts_scan_state_fun_register(ref pstate[0], fScanStateFun);
            // The result is not checked here. Case "e" calls it again and reports a negative
            // result.
            ts_scan_init();
           // PtrToStringAnsi reads bytes up to the first null. A zero pointer gives null, and the
           // concatenation then prints only "tt scan ver:".
           string version = Marshal.PtrToStringAnsi(ts_scan_get_version());
            Console.WriteLine("tt scan ver:"+version);

            //rs485 and uart mode
            int mode =0;
            // With mode 0 the test below is false, so "set nor mode" is printed. The message
            // depends only on the mode variable, not on the call's return value.
            ts_scan_set_rs485_net_mode(mode);
            if (0<mode)
            {
                Console.WriteLine("set rs485 net mode");
            }
            else
            {
                Console.WriteLine("set nor mode");
            }


            // Each key must match a case label exactly, including lowercase letters. "A" or "1 "
            // with a trailing space reach the default branch and print "无效指令".
            Console.WriteLine("#####################################");
            Console.WriteLine("1.设置串口号和波特率并打开");
            Console.WriteLine("2.关闭串口");
            Console.WriteLine("3.获取串口状态");
            Console.WriteLine("4:获取RN 0x0001地址的解码信息");
            Console.WriteLine("5:获取RN 0xFE10地址的解码信息");
            Console.WriteLine("6:开启扫描");
            Console.WriteLine("7:结束扫描");
            Console.WriteLine("8:查询SN");
            Console.WriteLine("9:查询NAME");
            Console.WriteLine("a:查询固件版本");
            Console.WriteLine("b:查询复合SN");
            Console.WriteLine("c:测试写入用户自定义数据:写入数据：0x05，写入长度：2K");
            Console.WriteLine("d:测试读出用户自定义数据");
            Console.WriteLine("e:加载SDK资源");
            Console.WriteLine("f:释放SDK资源");
            Console.WriteLine("g:照明灯自动工作：识读时亮(临时，可永久)");
            Console.WriteLine("h:照明灯手动工作：常亮(临时，可永久)");
            Console.WriteLine("i:照明灯手动工作：常灭(临时，可永久)");
            Console.WriteLine("j:当前照明灯模式(0:识读时亮, 1:常亮, 2:常灭)");
            Console.WriteLine("k:蜂鸣器播放：声音0");
            Console.WriteLine("l:蜂鸣器播放：声音1");
            Console.WriteLine("m:语音播放");
            Console.WriteLine("n:设置单次扫码时间：时间要大于5小于255");
            Console.WriteLine("o:获取单次扫码时间");
            Console.WriteLine("p:设置前缀 0~10");
            Console.WriteLine("r:获取前缀 0~10");
            Console.WriteLine("s:设置后缀 0~10");
            Console.WriteLine("t:获取后缀 0~10");
            Console.WriteLine("u: 查询设备设备连接正常");
            Console.WriteLine("v: 使能扫描");
            Console.WriteLine("w: 禁止扫描");
            Console.WriteLine("x: 设置NFC基本参数");
            Console.WriteLine("y: NFC指令读ID/扇区(BLOCK)");
            Console.WriteLine("z: 查询设备是否在解码中");
            Console.WriteLine("q:退出");
            Console.WriteLine("#####################################");

            while (true) //loops forever
            {
                // ReadLine returns null when input ends, which quits as "q" does.
                var keysa = Console.ReadLine();
                // Dispatches on the whole line as a string, so a multi-character line is valid
                // only if it matches a label.
                switch (keysa)
                {
                    // Opens the port: reads the port number and baud rate on two separate lines
                    // and passes both as ints.
                    case "1":
                        {
                            int uartnum = 0;
                            int baud = 0;
                            Console.WriteLine("请输入串口号");
                            string val = Console.ReadLine();
                            Console.WriteLine("请输入波特率");
                            // Both lines are read before either is parsed, so a bad port number
                            // still uses up the baud rate line.
                            string val2 = Console.ReadLine();
                            // Empty or non-numeric input prints "无效指令" and opens nothing.
                            if (!Int32.TryParse(val, out uartnum) || !Int32.TryParse(val2, out baud))
                            {
                                Console.WriteLine("无效指令");
                                break;
                            }
                            // For example, entering 3 and then 9600 calls ts_scan_uart_open(3,
                            // 9600).
                            i = ts_scan_uart_open(uartnum, baud);
                            // Only a negative result counts as failure; zero and above print "uart
                            // open ok".
                            if (0 > i)
                            {
                                Console.WriteLine("ts_scan_uart_open FAIL!!!");
                            }
                            else
                            {
                                Console.WriteLine("uart open ok");
                            }
                        }
                        break;
                    case "2":
                        {
                            // Closes the port, reporting failure on a negative result.
                            i = ts_scan_uart_close();
                            if (0 > i)
                            {
                                Console.WriteLine("ts_scan_uart_close FAIL!!!");
                            }
                            else
                            {
                                Console.WriteLine("uart close ok");
                            }
                        }
                        break;
                    case "3":
                        {
                            i = ts_scan_get_uart_state();
                            // Zero counts as closed here, unlike the open and close cases where
                            // zero is success.
                            if (0 < i)
                            {
                                Console.WriteLine("uart is open");
                            }
                            else
                            {
                                Console.WriteLine("uart is close");
                            }
                        }
                        break;
                    case "4":
                        {
                            // Lowercase hex formatting prints this address as "1".
                            iadd = 0x0001;
                            Console.WriteLine("获取从机地址: {0:x} 的解码数据\r\n", iadd);
                            i = ts_scan_get_fixe_rn_add_decode_data(iadd);
                            if (0 > i)
                            {
                                // The failure message prints the address in decimal, so 0x0001
                                // shows as 1 and 0xFE10 as 65040.
                                Console.WriteLine("ts_scan_get_fixe_rn_add_decode_data FAIL add:{0}!!!", iadd);
                            }
                            else
                            {
                                Console.WriteLine("ok\r\n");
                            }
                        }
                        break;
                    case "5":
                        {
                            // Address 0xFE10, as labelled in the menu. The {0:X} format prints
                            // "FE10".
                            iadd = 0xFE10;
                            Console.WriteLine("获取从机地址: {0:X} 的解码数据\r\n", iadd);
                            i = ts_scan_get_fixe_rn_add_decode_data(iadd);
                            if (0 > i)
                            {
                                Console.WriteLine("ts_scan_get_fixe_rn_add_decode_data FAIL add:{0}!!!", iadd);
                            }
                            else
                            {
                                Console.WriteLine("ok\r\n");
                            }
                        }
                        break;
                    case "6":
                        {
                            // Only the return code is reported here. Decoded text is printed by
                            // my_scan_decode_data whenever the library invokes it.
                            i = ts_scan_decode_start(); 
                            if (0 > i)
                            {
                                Console.WriteLine("ts_scan_decode_start FAIL!!!");
                            }
                            else
                            {
                                Console.WriteLine("start");
                            }
                        }
                        break;
                    case "7":
                        {
                            // Stops decoding, with the same negative-means-failure check as case
                            // "6".
                            i = ts_scan_decode_stop(); 
                            if (0 > i)
                            {
                                Console.WriteLine("ts_scan_decode_stop FAIL!!!");
                            }
                            else
                            {
                                Console.WriteLine("stop");
                            }

                        }
                        break;
                    case "8":
                        {
                            // Uses a fresh 24-byte buffer, smaller than the 30 bytes used by
                            // my_scan_state, so a longer answer here must still fit within 24
                            // bytes.
                            byte[] pdata = new byte[24];
                            int strlen = 0;
                            String strok = null;

                            strlen = ts_scan_get_product_id(ref pdata[0], pdata.Length);
                            if (strlen > 0)
                            {
                                
                                // The return value is the byte count. It must be no more than 24
                                // or GetString throws.
                                strok = System.Text.Encoding.Default.GetString(pdata, 0, strlen);
                            }
                            // strok stays null when the call returns 0 or less, so the line shows
                            // an empty value followed by the raw return code.
                            Console.WriteLine("SN:{0}, {1}, {2}", strok, strlen, pdata.Length);
                        }
                        break;
                    case "9":
                        {
                            // Same pattern for the product name.
                            byte[] pdata = new byte[24];
                            int strlen = 0;
                            String strok = null;

                            strlen = ts_scan_get_product_name(ref pdata[0], pdata.Length);
                            if (strlen > 0)
                            {
                                
                                strok = System.Text.Encoding.Default.GetString(pdata, 0, strlen);
                            }
                            Console.WriteLine("NAME:{0}, {1}, {2}", strok, strlen, pdata.Length);
                        }
                        break;
                    case "a":
                        {
                            // Same pattern for the firmware version.
                            byte[] pdata = new byte[24];
                            int strlen = 0;
                            String strok = null;

                            strlen = ts_scan_get_firmware_version(ref pdata[0], pdata.Length);
                            if (strlen > 0)
                            {
                                
                                strok = System.Text.Encoding.Default.GetString(pdata, 0, strlen);
                            }
                            Console.WriteLine("FVER:{0}, {1}, {2}", strok, strlen, pdata.Length);
                        }
                        break;
                    case "b":
                        {
                            // Same pattern for the complex SN.
                            byte[] pdata = new byte[24];
                            int strlen = 0;
                            String strok = null;

                            strlen = ts_scan_get_complex_sn(ref pdata[0], pdata.Length);
                            if (strlen > 0)
                            {
                                
                                strok = System.Text.Encoding.Default.GetString(pdata, 0, strlen);
                            }
                            Console.WriteLine("CPL SN:{0}, {1}, {2}", strok, strlen, pdata.Length);
                        }
                        break;

                    case "c":
                        {
                            // Passes the whole 2048-byte buffer of 5s. Only a negative result
                            // counts as failure.
                            if (0 > ts_scan_custom_data_write(myuartwrabuf, myuartwrabuf.Length))
                            {
                                Console.WriteLine("custom data write FAIL!!!");
                            }
                            else
                            {
                                Console.WriteLine("custom data write: ");
                                // Echoes all 2048 bytes, so the console shows "5 " 2048 times
                                // followed by the length.
                                for (j=0; j<wrlen; j++)
                                {
                                    Console.Write("{0} ", myuartwrabuf[j]);
                                }
                                Console.WriteLine(" ,WriteLen: {0}", wrlen);
                            }
                        }
                        break;
                    case "d":
                        {
                            // The first read only tests for a negative result. The bytes printed
                            // come from the second read below, whose return value is used as the
                            // count.
                            if (0 > ts_scan_custom_data_read(ref myuartrdbuf[0], myuartrdbuf.Length))
                            {
                                Console.WriteLine("custom data read FAIL!!!");
                            }
                            else
                            {
                                // rdlen must not exceed 2048 or the print loop indexes past the
                                // buffer. A negative or zero rdlen prints no bytes.
                                rdlen = ts_scan_custom_data_read(ref myuartrdbuf[0], myuartrdbuf.Length);
                                for (j=0; j<rdlen; j++)
                                {
                                    Console.Write("{0} ", myuartrdbuf[j]);
                                }
                                Console.WriteLine(" ,ReadLen:{0}", rdlen);
                            }
                        }
                        break;
                    case "e":
                        {
                            // Calls the library init again and prints a message only when it
                            // returns a negative value.
                            if (ts_scan_init()<0)
                            {
                                Console.WriteLine("ts_scan_init fail");
                            }
                        }
                        break;
                    case "f":
                        {
                            // The deinit result is not checked or printed.
                            ts_scan_deinit();
                        }
                        break;
                    case "g":
                        {
                            // Requests light mode 0 with a flag of 0. Cases "h" and "i" differ
                            // only in passing modes 1 and 2.
                            if (ts_scan_set_light_mode(0,0)<0)
                            {
                                Console.WriteLine("light mode 0 fail");
                            }
                        }
                        break;
                    case "h":
                        {
                            if (ts_scan_set_light_mode(1,0)<0)
                            {
                                Console.WriteLine("light mode 1 fail");
                            }
                        }
                        break;
                    case "i":
                        {
                            if (ts_scan_set_light_mode(2,0)<0)
                            {
                                Console.WriteLine("light mode 2 fail");
                            }
                        }
                        break;
                    case "j":
                        {
                            // Prints the raw value, so an error code appears as a plain number
                            // rather than as a failure message.
                            int lightmode = ts_scan_get_light_mode();
                            Console.WriteLine("light mode {0}", lightmode);
                        }
                        break;

                    case "k":
                        {
                            // Beep 0. Output appears only for a negative result, and success
                            // prints nothing.
                            int beep = ts_scan_beep_play(0);
                            if (beep<0)
                            {
                                Console.WriteLine("beep {0}", beep);
                            }
                        }
                        break;
                    case "l":
                        {
                            // Beep 1, with the same silent success.
                            int beep = ts_scan_beep_play(1);
                            if (beep<0)
                            {
                                Console.WriteLine("beep {0}", beep);
                            }
                        }
                        break;
                    case "m":
                        {
                            // The relative path resolves against the current working directory.
                            // FileMode.Open throws if the file is missing, and nothing here
                            // catches the exception.
                            FileStream fs = new FileStream(@".\test_round.wav", FileMode.Open);
                            int vlen=0;
                            // The long length is cast to int and used to size the array, so the
                            // whole file is loaded into memory at once.
                            vlen = (int)fs.Length;
                            byte[] voicedata = new byte[vlen];
                            fs.Read(voicedata, 0, voicedata.Length);
                            Console.WriteLine("file size:{0}", vlen);
                            // Unlike most cases, success here means a return of exactly 0. Any
                            // other value, including a positive one, prints the failure message.
                            if (ts_scan_play_voice(voicedata, voicedata.Length) == 0)
                            {
                                Console.WriteLine("ts_scan_play_voice succ");
                            }
                            else
                            {
                                Console.WriteLine("ts_scan_play_voice fail!!!");
                            }
                            fs.Close();
                        }
                        break;
                    case "n":
                        {
                            // Passes the fixed value 50, inside the 5 to 255 range given in the
                            // menu text.
                            i = ts_scan_set_one_scan_time(50, 0);
                            if (i<0)
                            {
                                Console.WriteLine("set one scan time fall");
                            }
                            else
                            {
                                Console.WriteLine("set one scan time ok");
                            }
                        }
                        break;
                    case "o":
                        {
                            i = ts_scan_get_one_scan_time();
                            if (i<0)
                            {
                                Console.WriteLine("get one scan time fall");
                            }
                            else
                            {
                                // The result is taken as a count of 100 ms units; a return of 50
                                // prints "get one scan time 5000ms".
                                Console.WriteLine("get one scan time {0}ms", i*100);
                            }
                        }
                        break;
                    case "p":
                        {
                            byte[] pdata = new byte[10];

                            Console.Write("set prefix=");
                            // Puts 'A' and 'B' into the first two bytes, printed in hex as "41
                            // 42". The other 8 bytes stay 0 and are not sent, because the length
                            // passed is 2.
                            for (i = 0; i < 2; i++)
                            {
                                pdata[i] = (byte)('A' + i);
                                Console.Write("{0:x} ", pdata[i]);
                            }
                            Console.Write("\r\n");
                            i = ts_scan_set_Prefix(pdata, 2, 0);
                            if (i < 0)
                            {
                                Console.WriteLine("ts_scan_set_Prefix fall");
                            }
                            else
                            {
                                Console.WriteLine("ts_scan_set_Prefix ok");
                            }
                        }
                        break;
                    case "r":
                        {
                            byte[] pdata = new byte[64];

                            // The buffer holds 64 bytes but only 10 is passed as its length, so
                            // the library may write at most 10.
                            i = ts_scan_get_Prefix(pdata, 10);
                            // A return of 0 is treated as failure, just like a negative one. A
                            // positive value is the number of prefix bytes to print.
                            if (i > 0)
                            {
                                Console.Write("get prefix=");
                                for (j = 0; j < i; j++)
                                {
                                    Console.Write("{0:x} ", pdata[j]);
                                }
                                Console.Write("\r\n");
                            }
                            else
                            {
                                Console.WriteLine("get prefix fail");
                            }
                        }
                        break;
                    case "s":
                        {
                            byte[] pdata = new byte[10];

                            Console.Write("set Suffix=");
                            for (i = 0; i < 2; i++)
                            {
                                // Same as case "p" but with 'Q' and 'R', printed as "51 52".
                                pdata[i] = (byte)('Q' + i);
                                Console.Write("{0:x} ", pdata[i]);
                            }
                            Console.Write("\r\n");
                            i = ts_scan_set_Suffix(pdata, 2, 0); //temp set=1 not save
                            if (i < 0)
                            {
                                Console.WriteLine("ts_scan_set_Suffix fall");
                            }
                            else
                            {
                                Console.WriteLine("ts_scan_set_Suffix ok");
                            }
                        }
                        break;
                    case "t":
                        {
                            byte[] pdata = new byte[64];

                            // Mirrors case "r" for the suffix, again limiting the library to 10
                            // bytes.
                            i = ts_scan_get_Suffix(pdata, 10);
                            if (i > 0)
                            {
                                Console.Write("get suffix=");
                                for (j = 0; j < i; j++)
                                {
                                    Console.Write("{0:x} ", pdata[j]);
                                }
                                Console.Write("\r\n");
                            }
                            else
                            {
                                Console.WriteLine("get suffix fail");
                            }
                        }
                        break;
                    case "u":
                        {
                            // Any non-negative result is reported as a working connection.
                            if (0 > ts_scan_get_device_state())
                            {
                                Console.WriteLine("scan device is disconnect");
                            }
                            else
                            {
                                Console.WriteLine("scan device is ok");
                            }
                        }
                        break;
                    case "v":
                        {
                            // Only a return of exactly 0 counts as success.
                            if (0 == ts_scan_sw(1))
                            {
                                Console.WriteLine("The device enables code scanning ");
                            }
                            else
                            {
                                Console.WriteLine("\t\ts_scan_sw fail!!!");
                            }
                        }
                        break;
                    case "w":
                        {
                            // Disables scanning, with the same exactly-zero success rule.
                            if (0 == ts_scan_sw(0))
                            {
                                Console.WriteLine("The device disables code scanning");
                            }
                            else
                            {
                                Console.WriteLine("\t\ts_scan_sw fail!!!");
                            }
                        }
                        break;
                    case "x":
                        {
                            // The prompt lists sub-options 1 to 9. Any other valid byte, such as 0
                            // or 10, matches no branch and the case ends without output.
                            Console.WriteLine("请输入NFC工作参数 1:工作模式 2:ID格式 3:扇区or页数据格式 4:块号 5:密钥类型 6:密钥A值 7:密钥B值 8:写块数据 9:修改密钥");
                            // read_byte accepts only 0 to 255. Other text ends the command. ucmode
                            // first picks the sub-option and is then reused for that sub-option's
                            // value.
                            if (!read_byte(out ucmode))
                            {
                                break;
                            }
                            if(1 == ucmode )
                            {
                                Console.WriteLine("请输入NFC工作模式\r\n");
                                if (!read_byte(out ucmode))
                                {
                                    break;
                                }
                                // Only exactly -1 is reported as failure, so any other negative
                                // code prints "succ".
                                i = ts_scan_set_nfc_work_mode(ucmode,0);
                                if (-1 == i)
                                {
                                    Console.WriteLine("ts_scan_set_nfc_work_mode FAIL!!!");
                                }
                                else
                                {
                                    Console.WriteLine("set work mode:{0} succ", ucmode);
                                }

                            }else if( 2 == ucmode )
                            {
                                Console.WriteLine("ID格式 0原始DEC 1倒置DEC 2字节翻转DEC 3十六进制字符 4字节翻转十六进制字符");
                                if (!read_byte(out ucmode))
                                {
                                    break;
                                }
                                // The entered byte is passed straight through as the ID format.
                                // The prompt lists 0 to 4, but no range is checked here.
                                i = ts_scan_set_nfc_id_format(ucmode,0);
                                if (-1 == i)
                                {
                                    Console.WriteLine("ts_scan_set_nfc_id_format{0}: FAIL!!!", ucmode);
                                }
                                else
                                {
                                    Console.WriteLine("set id format{0}: succ", ucmode);
                                }
                            }else if( 3 == ucmode)
                            {
                                Console.WriteLine("扇区or页数据格式 0:ASCII 1:HEX");
                                if (!read_byte(out ucmode))
                                {
                                    break;
                                }
                                // Data format, passed through unchecked (the prompt lists 0 and
                                // 1).
                                i = ts_scan_set_nfc_data_format(ucmode,0);
                                if (-1 == i)
                                {
                                    Console.WriteLine("ts_scan_set_nfc_data_format{0}: FAIL!!!", ucmode);
                                }
                                else
                                {
                                    Console.WriteLine("set data format{0}: succ", ucmode);
                                }

                            }
                            else if(4 == ucmode)
                            {
                                Console.WriteLine("输入块号 \r\n");
                                if (!read_byte(out ucmode))
                                {
                                    break;
                                }
                                // The block number is any byte value from 0 to 255, with no
                                // further check.
                                i = ts_scan_set_nfc_block_num(ucmode,0);
                                if (-1 == i)
                                {
                                    Console.WriteLine("ts_scan_set_nfc_block_num{0}: FAIL!!!", ucmode);
                                }
                                else
                                {
                                    Console.WriteLine("set block num{0}: succ", ucmode);
                                }
                            }
                            else if(5 == ucmode)
                            {
                                Console.WriteLine("密钥类型 0:密钥A 1:密钥B");
                                if (!read_byte(out ucmode))
                                {
                                    break;
                                }
                                // Key type, passed through unchecked (the prompt lists 0 and 1).
                                i = ts_scan_set_nfc_key_type(ucmode,0);
                                if (-1 == i)
                                {
                                    Console.WriteLine("ts_scan_set_nfc_key_type{0}: FAIL!!!", ucmode);
                                }
                                else
                                {
                                    Console.WriteLine("set key type{0}: succ", ucmode);
                                }
                            }
                            else if( 6 == ucmode )
                            {
                                Console.WriteLine("密钥A值 1:密钥A 11 22 33 44 55 66  2:密钥A FF FF FF FF FF FF");
                                if (!read_byte(out ucmode))
                                {
                                    break;
                                }
                                // Choice 1 selects pBufA and choice 2 selects pBufB. Any other
                                // byte prints "无效指令" and sends nothing.
                                if( 1 == ucmode )
                                {
                                    i = ts_scan_set_nfc_key_a(pBufA, 6, 0);
                                }
                                else if( 2 == ucmode)
                                {
                                    i = ts_scan_set_nfc_key_a(pBufB, 6, 0);
                                }
                                else
                                {
                                    Console.WriteLine("无效指令");
                                    break;
                                }

                                if (-1 == i)
                                {
                                    Console.WriteLine("ts_scan_set_nfc_key_a{0}: FAIL!!!", ucmode);
                                }
                                else
                                {
                                    Console.WriteLine("set key a{0}: succ", ucmode);
                                }

                            }
                            else if( 7 == ucmode )
                            {
                                Console.WriteLine("密钥B值 1:密钥B 11 22 33 44 55 66 2:密钥B FF FF FF FF FF FF");
                                if (!read_byte(out ucmode))
                                {
                                    break;
                                }
                                // Same two-way choice as option 6, but for key B.
                                if (1 == ucmode)
                                {
                                    i = ts_scan_set_nfc_key_b(pBufA, 6, 0);
                                }
                                else if (2 == ucmode)
                                {
                                    i = ts_scan_set_nfc_key_b(pBufB, 6, 0);
                                }
                                else
                                {
                                    Console.WriteLine("无效指令");
                                    break;
                                }

                                if (-1 == i)
                                {
                                    Console.WriteLine("ts_scan_set_nfc_key_b{0}: FAIL!!!", ucmode);
                                }
                                else
                                {
                                    Console.WriteLine("set key b{0}: succ", ucmode);
                                }

                            }
                            else if( 8 == ucmode )
                            {
                                Console.WriteLine("请输入写入块数据组 1:G1, 2:G2, 3:G3 ");
                                if (!read_byte(out ucmode))
                                {
                                    break;
                                }
                                // Choices 1 to 3 pick one of the three 16-byte arrays.
                                if( 1 == ucmode )
                                {
                                    i = ts_scan_nfc_block_data_write(pbuf_k1, 16);
                                }
                                else if( 2 == ucmode )
                                {
                                    i = ts_scan_nfc_block_data_write(pbuf_k2, 16);
                                }
                                else if( 3 == ucmode )
                                {
                                    i = ts_scan_nfc_block_data_write(pbuf_k3, 16);
                                }
                                else
                                {
                                    // For choices outside 1 to 3, no write is made and nothing
                                    // more is reported.
                                    Console.WriteLine("请输入写入块数据组 1~3");
                                    break;
                                }

                                if (-1 == i)
                                {
                                    Console.WriteLine("ts_scan_nfc_block_data_write FAIL!!!");
                                }
                                else
                                {
                                    Console.WriteLine("set write group:{0}", ucmode);
                                }


                            }
                            else if(9 == ucmode )
                            {
                                Console.WriteLine("请输入更改密钥方式 0:修改密钥A为Key1, 1:修改密钥A为Key2, 2:同时修改密钥A为Key1,B为Key2");
                                if (!read_byte(out ucmode))
                                {
                                    break;
                                }
                                // Choices 0 and 1 both send key type 0 with 6 bytes, from pBufA
                                // and pBufB respectively. Choice 2 sends key type 2 with the
                                // 12-byte array.
                                if( 0 == ucmode )
                                {
                                    i = ts_scan_nfc_change_mf1_key(0, pBufA, 6);  //修改密钥A
                                }
                                else if( 1 == ucmode )
                                {
                                    i = ts_scan_nfc_change_mf1_key(0, pBufB, 6);  //修改密钥A
                                }
                                else if( 2 == ucmode)
                                {										
                                    i = ts_scan_nfc_change_mf1_key(2, pBufKEY, 12);  //同时修改密钥A为Key1,B为Key2
                                }
                                else
                                {
                                    Console.WriteLine("无效指令");
                                    break;
                                }
                                if (-1 == i)
                                {
                                    Console.WriteLine("ts_scan_nfc_change_mf1_key {0}: FAIL!!!", ucmode);
                                }
                                else
                                {
                                    Console.WriteLine("set change m=Mifere key {0}: succ", ucmode);
                                }
                            }
                        }
                        break;
                    case "y":
                        {
                            Console.WriteLine("请输入读类型");
                            if (!read_byte(out ucmode))
                            {
                                break;
                            }

                            // Passes the 512-byte buffer with its full length. The return value is
                            // used as the number of bytes to print.
                            i = ts_scan_nfc_cmd_read_data(ucmode, pbuf, 512);
                            // Only -1 is reported as failure. Another negative return skips the
                            // print loop and prints just the length.
                            if (-1 == i)
                            {
                                Console.WriteLine("ts_scan_nfc_cmd_read_data FAIL!!!");
                            }
                            else
                            {
                                Console.WriteLine("read data: ");
                                for (j = 0; j < i; j++)
                                {
                                    // WriteLine puts each byte on its own line, so a 16-byte read
                                    // prints 16 lines such as "0x1a".
                                    Console.WriteLine("0x{0:x} ", pbuf[j]);
                                }
                                Console.WriteLine(" ReadLen: {0}", i);
                            }
                        }
                        break;
                    case "z":
                        {
                            // Asks the device whether it is decoding and reports the answer.
                            i = ts_scan_decode_status_request(); 
                            if (i<0)
                            {
                                Console.WriteLine("request device decode status fail! \r\n");
                            }
                            else
                            {
                                // Only 0 and 1 print a state. Any other non-negative value prints
                                // nothing.
                                if( 0 == i )
                                {
                                    Console.WriteLine("scan device is idle \r\n");
                                }
                                else if( 1 == i)
                                {
                                    Console.WriteLine("scan device is decoding \r\n");
                                }
                            }
                        }
                        break;
                    // ReadLine returns null once input ends, and it shares this exit with "q". The
                    // return leaves Main without calling ts_scan_deinit or closing the port.
                    case null:
                    case "q":
                        {
                            return;
                        }
                    // Any other line, including an empty one, prints "无效指令" and the loop waits for
                    // the next command.
                    default:
                        Console.WriteLine("无效指令");
                        break;
                }
            }
        }
    }
}
