namespace WP7Booster.ViewModel
{
    public class SocketsHelper
    {
        public static int CreateTcpListener(int port, out nint socket)
        {
            // Native's code and socket handle pass through unchanged.
            return Native.Listen(port, out socket);
        }

        public static int AcceptTcp(nint socket, out nint client, out string address, out int port)
        {
            return Native.Accept(socket, out client, out address, out port);
        }
    }
}
