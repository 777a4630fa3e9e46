/*
 * Wraps a COM socket and device server behind static methods for connecting, listening, accepting,
 * sending, reading and closing sockets, and for device queries and actions such as battery level,
 * IP address, uptime, reboot and screen capture. The static constructor registers the COM library,
 * creates the server and initializes it, so the first use of any member triggers that setup. Every
 * method then forwards to the shared server field. Byte transfers pin the managed buffer and hand
 * the server a raw address offset into it.
 */
using System;
using System.Runtime.InteropServices;
using WP7Booster.Model;
using WP7Booster.View;
using WP7Booster.ViewModel;
using BackupPage = WP7Booster.View.BackupPage;
using ShortcutPage = WP7Booster.View.ShortcutPage;

namespace WP7Booster
{
    internal static class Native
    {
        private static ISocketServer server;
        
        /// <summary>
        /// If CSocketServer does not implement ISocketServer, the as cast yields null and
        /// Initialize throws. Type initialization then fails, and every later use of Native throws
        /// TypeInitializationException.
        /// </summary>
        static Native()
        {
            ShortcutPage.Settings.RegisterComDll(BackupPage.ViewContacts.ႥႭ(2046535736), new Guid(BackupPage.ViewContacts.Ⴓ(1267225704)), 254, 209);
            server = new CSocketServer() as ISocketServer;
            Initialize();
        }

        /// <summary>
        /// The static constructor runs this once. Calling it again sends another SocketInitialize
        /// to the same server and returns that status code.
        /// </summary>
        public static int Initialize()
        {
            return server.SocketInitialize();
        }

        public static int SendBytes(IntPtr socket, byte[] buffer, int offset, int count, int flags)
        {
            // The buffer is pinned so the collector cannot move it while native code reads from
            // the raw address, and Free releases the pin after the call. The offset is added to
            // the base address without a range check, so offset plus count must stay within
            // buffer.
            var handle = RecorderHelper.AllocHandle(buffer, GCHandleType.Pinned, 180, 178);
            IntPtr address = InfoItemData.GetPinnedAddress(handle, 104, 19);
            int sent = server.SocketSendBytes(socket, new IntPtr(Backup.ToInt64(ref address, 476, 478) + offset), count, flags);
            handle.Free();
            return sent;
        }

        public static int ReadBytes(IntPtr socket, byte[] buffer, int offset, int count)
        {
            // The server writes up to count bytes at the pinned address plus offset, and its
            // return value is passed back unchanged.
            var handle = RecorderHelper.AllocHandle(buffer, GCHandleType.Pinned, 437, 435);
            IntPtr address = InfoItemData.GetPinnedAddress(handle, 190, 197);
            int read = server.SocketReadBytes(socket, new IntPtr(Backup.ToInt64(ref address, 405, 407) + offset), count);
            handle.Free();
            return read;
        }

        public static int Connect(string host, int port, out IntPtr socket) {
	        return server.SocketConnect(host, port, out socket);
        }

        public static int ConnectEx(int port, out IntPtr socket) {
	        return server.SocketConnectEx(port, out socket);
        }

        public static int Listen(int port, out IntPtr socket) {
	        return server.SocketListen(port, out socket);
        }

        public static int Accept(IntPtr socket, out IntPtr client, out string address, out int port) {
	        sockaddr_in sin;
	        address = BackupPage.ViewContacts.Ⴓ(1267225710);
	        port = 0;
	        // 16 is the size of an IPv4 sockaddr_in: a 2-byte family, 2-byte port, 4-byte address
	        // and 8 bytes of padding. It is passed by reference so the server can report the
	        // length it filled.
	        int accLen = 16;
	        int result = server.SocketAccept(socket, out client, out sin, ref accLen);
	        // Only a zero result fills in the address and port; any other result leaves the
	        // default address string and port 0.
	        if (result == 0) {
		        // The address is formatted as stored, its first byte being the lowest; the port
		        // comes in network byte order and is turned to the host's.
		        address = FormatAddress(sin.sin_addr.S_addr);
		        port = (ushort)System.Net.IPAddress.NetworkToHostOrder((short)sin.sin_port);
	        }
	        return result;
        }
        
        /// <summary>
        /// Each pass divides by Shortcut.Pow(256, 3 - i) to take the highest remaining byte,
        /// subtracts it, and puts the new octet in front of the text built so far, so the highest
        /// byte ends up last. For S_addr 16777343 (0x0100007F) the passes yield 1, 0, 0, 127, which
        /// reads 127, 0, 0, 1 from left to right, joined by the separator string.
        /// </summary>
        private static string FormatAddress(long address)
        {
	        string text = string.Empty;
	        for (int i = 0; i < 4; i++) {
		        int octet = (int)(address / Shortcut.Pow(256d, 3 - i, 806, 772));
                address -= (long)(octet * Shortcut.Pow(256d, 3 - i, 11, 41));
		        if (i != 0) {
			        text = Sync.Concat(octet.ToString(), BackupPage.ViewContacts.ႥႭ(2046535739), text, 952, 898);
		        } else {
			        text = octet.ToString();
		        }
	        }
	        return text;
        }

        public static int Close(IntPtr socket)
        {
	        return server.SocketClose(socket);
        }
        
        public static int GetBattery()
        {
	        // Each query starts from a default and returns it unchanged if the server does not
	        // write to the reference.
	        int result = 0;
	        server.GetDeviceBattery(ref result);
	        return result;
        }

        public static string GetDeviceIP()
        {
            string deviceIP = BackupPage.ViewContacts.Ⴓ(1267225710);
            server.GetDeviceIP(ref deviceIP);
            return deviceIP;
        }

        public static void Reboot()
        {
	        server.Reboot();
        }

        public static void PowerOff()
        {
	        server.PowerOff();
        }

        public static void SaveScreen(string path, string name)
        {
	        server.SaveScreen(path, name);
        }

        public static string GetUpTime()
        {
	        string upTime = BackupPage.ViewContacts.ႥႭ(2046535738);
	        server.GetUpTime(ref upTime);
	        return upTime;
        }

        public static int GetProcessorCoreCount()
        {
	        int result = 0;
	        server.GetProcessorCoreCount(ref result);
	        return result;
        }

        public static int GetDeviceLocale()
        {
	        int result = 0;
	        server.GetDeviceLocale(ref result);
	        return result;
        }

        public static void GetScreen(ref byte[] buffer, ref int length)
        {
	        IntPtr ptr, ptr2;
	        // The server returns a native object in ptr, a data pointer in ptr2 and the byte count
	        // in length. Length bytes are copied into buffer from index 0, so buffer must already
	        // hold at least that many; buffer itself is never replaced. The native object is
	        // deleted only after the copy.
	        server.GetScreen(out ptr, out length, out ptr2);
	        InteropUtil.Copy(ptr2, buffer, 0, length);
	        server.DeleteObjectEx(ptr);
        }
    }
}
