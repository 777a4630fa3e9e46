using System;


using System.IO.IsolatedStorage;



using System.Windows;

using System.Windows.Media;


using System.Windows.Controls;

using System.Windows.Controls.Primitives;


using Microsoft.Phone.Info;

using Microsoft.Devices;

namespace WP7Booster.ViewModel

{
    public class SmartCmd
    {
        public const int STATUS_OKEY = 1;
        public const int STATUS_UNKNOW = 2;

        public const int CMD_GET_VERSION = 3;

        public const int CMD_GET_NONE = 0x00;

        //平台指令相关

        public const int CMD_GET_INFO = 0x64;

        public const int CMD_GET_FILE = 0x64 * 2;

        public const int CMD_GET_SCREEN = 0x64 * 3;
        public const int CMD_SAVE_SCREEN = 0x64 * 3 + 0x01;

        public const int CMD_GET_CONTACTS = 0x64 * 4;
        public const int CMD_SEND_SMS = 0x64 * 4 + 0x01;

        public const int CMD_GET_DEVICEIP = 0x64 * 5;

        public const int CMD_SET_RINGTONE = 0x64 * 6;

        public enum SyncMode { MODE_USB, MODE_WIFI, MODE_ENHANCED };

        /// <summary>
        /// Reads a command from the first four bytes, in the platform's byte order. A null array or
        /// one shorter than four bytes throws. The array is then replaced by a 4-byte status reply.
        /// </summary>
        public static int ParseCmd(ref byte[] byteCmd)
        {
            int reCode = 0;
            // Bytes after the first four are ignored.
            int cmdMain = BitConverter.ToInt32(byteCmd, 0);
            // Commands are grouped into bands: up to 200 here, up to 401 next, and the rest below.
            // Zero and negative values land in this first band and get the unknown status.
            if (cmdMain <= CMD_GET_FILE)
            {
                switch (cmdMain)
                {
                    case CMD_GET_VERSION://获取版本号
                        byteCmd = BitConverter.GetBytes(STATUS_OKEY);
                        // The return value is the recognised command. Unknown commands return 0,
                        // the same value as CMD_GET_NONE, so callers can treat 0 as "nothing to
                        // do".
                        reCode = CMD_GET_VERSION;
                        break;
                    case CMD_GET_INFO://获取系统信息
                        byteCmd = BitConverter.GetBytes(STATUS_OKEY);
                        reCode = CMD_GET_INFO;
                        break;
                    case CMD_GET_FILE://获取文件
                        byteCmd = BitConverter.GetBytes(STATUS_OKEY);
                        reCode = CMD_GET_FILE;
                        break;

                    default:
                        byteCmd = BitConverter.GetBytes(STATUS_UNKNOW);
                        break;
                }

                return reCode;

            }
            else if (cmdMain <= CMD_SEND_SMS)
            {
                switch (cmdMain)
                {
                    case CMD_GET_SCREEN://获取屏幕
                        byteCmd = BitConverter.GetBytes(STATUS_OKEY);
                        reCode = CMD_GET_SCREEN;
                        break;
                    case CMD_SAVE_SCREEN://保存屏幕
                        byteCmd = BitConverter.GetBytes(STATUS_OKEY);
                        reCode = CMD_SAVE_SCREEN;
                        break;
                    case CMD_GET_CONTACTS://获取联系人
                        byteCmd = BitConverter.GetBytes(STATUS_OKEY);
                        reCode = CMD_GET_CONTACTS;
                        break;
                    case CMD_SEND_SMS://发信息
                        byteCmd = BitConverter.GetBytes(STATUS_OKEY);
                        reCode = CMD_SEND_SMS;
                        break;

                    default:
                        byteCmd = BitConverter.GetBytes(STATUS_UNKNOW);
                        break;
                }
                return reCode;
            }

            // Everything above 401 ends up here. Only 500 and 600 are recognised.
            switch (cmdMain)
            {
                case CMD_GET_DEVICEIP: //获取手机IP
                    byteCmd = BitConverter.GetBytes(STATUS_OKEY);
                    reCode = CMD_GET_DEVICEIP;
                    break;
                case CMD_SET_RINGTONE://设置铃声文件
                    byteCmd = BitConverter.GetBytes(STATUS_OKEY);
                    reCode = CMD_SET_RINGTONE;
                    break;

                default:
                    byteCmd = BitConverter.GetBytes(STATUS_UNKNOW);
                    break;
            }
            return reCode;


        }

        internal static Color GetRedColor(int code, int key)
        {
            return Colors.Red;
        }

        internal static void SetText(TextBlock textBlock, string text, int code, int key)
        {
            textBlock.Text = text;
        }

        internal static object GetSetting(IsolatedStorageSettings settings, string settingKey, int code, int key)
        {
            return settings[settingKey];
        }
    }




}
