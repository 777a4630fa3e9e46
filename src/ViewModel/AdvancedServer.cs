using System;
using System.Threading;
using Microsoft.Phone.Net.NetworkInformation;
using Microsoft.Phone;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Interop;
using System.IO.IsolatedStorage;


namespace WP7Booster.ViewModel
{
    public class AdvancedServer
    {
        /// <summary>
        /// The notes folder in isolated storage, where the note editor saves and the list reads.
        /// </summary>
        public const string NotepadPath = "Notepad";

        int _Port;

        Action<RemoteSocket> _OnAccepted;
        Action<string> _OnError;

        public event Action<RemoteSocket> Connected
        {
            // Lock-free subscribe: retries until no other thread changed the delegate between the
            // read and the CompareExchange.
            add
            {
                var current = _OnAccepted;
                Action<RemoteSocket> original;
                do
                {
                    original = current;
                    var value_ = (Action<RemoteSocket>)Delegate.Combine(original, value);
                    current = Interlocked.CompareExchange(ref _OnAccepted, value_, original);
                } while (current != original);
            }
            remove
            {
                var current = _OnAccepted;
                Action<RemoteSocket> original;
                do
                {
                    original = current;
                    var value_ = (Action<RemoteSocket>)Delegate.Remove(original, value);
                    current = Interlocked.CompareExchange(ref _OnAccepted, value_, original);
                } while (current != original);
            }
        }

        public event Action<string> Error
        {
            add
            {
                var current = _OnError;
                Action<string> original;
                do
                {
                    original = current;
                    var value_ = (Action<string>)Delegate.Combine(original, value);
                    current = Interlocked.CompareExchange(ref _OnError, value_, original);
                } while (current != original);
            }
            remove
            {
                var current = _OnError;
                Action<string> original;
                do
                {
                    original = current;
                    var value_ = (Action<string>)Delegate.Remove(original, value);
                    current = Interlocked.CompareExchange(ref _OnError, value_, original);
                } while (current != original);
            }
        }

        public AdvancedServer(int port)
        {
            // Starting with empty handlers means _OnAccepted and _OnError are never null, so they
            // can be invoked without a null check.
            _OnAccepted = _Accepted;
            _OnError = _Error;
            _Port = port;
        }

        public void Listen()
        {
            // Blocking accept runs on its own thread so the caller is not held up.
            new Thread(_ListenThread).Start();
        }

        internal static IsolatedStorageFile GetUserStoreForApplication(int code, int key)
        {
            return IsolatedStorageFile.GetUserStoreForApplication();
        }

        static void _Accepted(RemoteSocket remote){}
        static void _Error(string reason){}

        void _ListenThread()
        {
            nint socket; 
            // A failed listener creation raises the Error event and ends the thread.
            if (SocketsHelper.CreateTcpListener(_Port, out socket) != 0)
            {
                _OnError("listen failed");
                return;
            }

            nint remoteSocket;
            string ipAddress;
            int port;
            // The loop ends on the first failed accept; the listening socket is then closed and the
            // Error event raised.
            while (SocketsHelper.AcceptTcp(socket, out remoteSocket, out ipAddress, out port) == 0)
            {
                // Copied into a fresh local each iteration so every thread wraps its own socket
                // rather than the shared loop variable.
                var accepted = remoteSocket;
                // Each connection gets its own thread so a slow subscriber does not block further
                // accepts.
                new Thread(() => _OnAccepted(new RemoteSocket(accepted))).Start();
            }
            Native.Close(socket);
            _OnError("accept failed");
        }
    }

    public class RemoteSocket : Socket
    {
        public RemoteSocket(nint socket)
        {
            InternalSocket = socket;
        }
    }
}
