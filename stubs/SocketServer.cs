// Replacement of the native socket server that Native.cs drives (on the phone a COM server in a
// native DLL): its interface, and a server that does the socket work with .NET sockets and gives
// this machine's figures. Reboot, power-off and the screen are plain device stand-ins.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;

namespace WP7Booster
{
    [StructLayout(LayoutKind.Sequential)]
    public struct in_addr
    {
        public uint S_addr;
    }

    /// <summary>The native address layout: port and address in network byte order.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct sockaddr_in
    {
        public short sin_family;
        public ushort sin_port;
        public in_addr sin_addr;
    }

    public interface ISocketServer
    {
        int SocketInitialize();
        int SocketSendBytes(IntPtr socket, IntPtr buffer, int count, int flags);
        int SocketReadBytes(IntPtr socket, IntPtr buffer, int count);
        int SocketConnect(string host, int port, out IntPtr socket);
        int SocketConnectEx(int port, out IntPtr socket);
        int SocketListen(int port, out IntPtr socket);
        int SocketAccept(IntPtr socket, out IntPtr client, out sockaddr_in address, ref int addressLength);
        int SocketClose(IntPtr socket);
        void GetDeviceBattery(ref int level);
        void GetDeviceIP(ref string address);
        void Reboot();
        void PowerOff();
        void SaveScreen(string path, string name);
        void GetUpTime(ref string upTime);
        void GetProcessorCoreCount(ref int count);
        void GetDeviceLocale(ref int locale);
        void GetScreen(out IntPtr screen, out int length, out IntPtr data);
        void DeleteObjectEx(IntPtr screen);
    }

    /// <summary>
    /// Socket handles are numbers into a table; a call returns 0 on success, -1 on failure.
    /// </summary>
    public class CSocketServer : ISocketServer
    {
        private const int ScreenBytes = 480 * 800 * 4;
        private readonly Dictionary<IntPtr, Socket> sockets = new Dictionary<IntPtr, Socket>();
        private int lastHandle;

        public int SocketInitialize()
        {
            return 0;
        }

        public int SocketSendBytes(IntPtr socket, IntPtr buffer, int count, int flags)
        {
            byte[] bytes = new byte[count];
            Marshal.Copy(buffer, bytes, 0, count);
            return Run(() => sockets[socket].Send(bytes, 0, count, (SocketFlags)flags));
        }

        public int SocketReadBytes(IntPtr socket, IntPtr buffer, int count)
        {
            byte[] bytes = new byte[count];
            return Run(() =>
            {
                int read = sockets[socket].Receive(bytes, 0, count, SocketFlags.None);
                Marshal.Copy(bytes, 0, buffer, read);
                return read;
            });
        }

        public int SocketConnect(string host, int port, out IntPtr socket)
        {
            Socket client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            socket = Add(client);
            return Run(() => { client.Connect(host, port); return 0; });
        }

        /// <summary>Connects to the computer that the phone is docked to: this machine.</summary>
        public int SocketConnectEx(int port, out IntPtr socket)
        {
            return SocketConnect(IPAddress.Loopback.ToString(), port, out socket);
        }

        public int SocketListen(int port, out IntPtr socket)
        {
            Socket listener = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            socket = Add(listener);
            return Run(() =>
            {
                listener.Bind(new IPEndPoint(IPAddress.Any, port));
                listener.Listen(10);
                return 0;
            });
        }

        public int SocketAccept(IntPtr socket, out IntPtr client, out sockaddr_in address, ref int addressLength)
        {
            client = IntPtr.Zero;
            address = new sockaddr_in();
            Socket accepted;
            try
            {
                accepted = sockets[socket].Accept();
            }
            catch (Exception)
            {
                return -1;
            }
            IPEndPoint remote = (IPEndPoint)accepted.RemoteEndPoint;
            address.sin_family = (short)AddressFamily.InterNetwork;
            address.sin_port = (ushort)IPAddress.HostToNetworkOrder((short)remote.Port);
            address.sin_addr.S_addr = BitConverter.ToUInt32(remote.Address.MapToIPv4().GetAddressBytes(), 0);
            client = Add(accepted);
            return 0;
        }

        public int SocketClose(IntPtr socket)
        {
            Socket closed;
            lock (sockets)
            {
                if (!sockets.Remove(socket, out closed))
                {
                    return -1;
                }
            }
            closed.Close();
            return 0;
        }

        /// <summary>This machine's battery, or a full one when it runs on mains power.</summary>
        public void GetDeviceBattery(ref int level)
        {
            string battery = Directory.Exists("/sys/class/power_supply") ? Directory.GetDirectories("/sys/class/power_supply", "BAT*").FirstOrDefault() : null;
            level = battery == null ? 100 : int.Parse(File.ReadAllText(Path.Combine(battery, "capacity")).Trim(), CultureInfo.InvariantCulture);
        }

        public void GetDeviceIP(ref string address)
        {
            IPAddress local = Dns.GetHostAddresses(Dns.GetHostName()).FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork);
            address = (local ?? IPAddress.Loopback).ToString();
        }

        public void Reboot()
        {
            Console.WriteLine("Native: the phone restarts");
        }

        public void PowerOff()
        {
            Console.WriteLine("Native: the phone shuts down");
        }

        public void SaveScreen(string path, string name)
        {
            File.WriteAllBytes(Path.Combine(path, name), new byte[ScreenBytes]);
        }

        public void GetUpTime(ref string upTime)
        {
            upTime = TimeSpan.FromMilliseconds(Environment.TickCount64).ToString(@"d\.hh\:mm\:ss", CultureInfo.InvariantCulture);
        }

        public void GetProcessorCoreCount(ref int count)
        {
            count = Environment.ProcessorCount;
        }

        public void GetDeviceLocale(ref int locale)
        {
            locale = CultureInfo.CurrentCulture.LCID;
        }

        /// <summary>A blank 480x800 32-bit screen, until DeleteObjectEx frees it.</summary>
        public void GetScreen(out IntPtr screen, out int length, out IntPtr data)
        {
            length = ScreenBytes;
            screen = Marshal.AllocHGlobal(length);
            data = screen;
            Marshal.Copy(new byte[length], 0, data, length);
        }

        public void DeleteObjectEx(IntPtr screen)
        {
            Marshal.FreeHGlobal(screen);
        }

        private IntPtr Add(Socket socket)
        {
            lock (sockets)
            {
                IntPtr handle = new IntPtr(++lastHandle);
                sockets[handle] = socket;
                return handle;
            }
        }

        private static int Run(Func<int> call)
        {
            try
            {
                return call();
            }
            catch (Exception)
            {
                return -1;
            }
        }
    }
}
