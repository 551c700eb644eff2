/*
 * Sends a UTF-8 text message to an existing named pipe through Win32 calls. Connect delegates to
 * SendMessageToPipe and returns null. The sender opens the pipe with read and write access, writes
 * the whole encoded message through a FileStream on the handle, flushes it and closes the handle.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using Microsoft.Win32.SafeHandles;
using System.Threading;
using System.Text;

namespace Pivot.Communication
{
    public static class Client
    {
        //Класс - клиент, вызывающий некоторый Пайп-сервер по имени этого сервера и посылающий в него сообщение.

        private const uint GENERIC_READ = 0x80000000;
        private const uint GENERIC_WRITE = 0x40000000;
        private const uint OPEN_EXISTING = 3;
        private const uint PIPE_READMODE_MESSAGE = 0x00000002;
        private const int ERROR_MORE_DATA = 234;

        private const int BUFFER_SIZE = 32;

        public delegate void MessageReceivedHandler(String message);

        static public event MessageReceivedHandler MessageReceived;

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern SafeFileHandle CreateFile(
            string pipeName,
            uint dwDesiredAccess,
            uint dwShareMode,
            IntPtr lpSecurityAttributes,
            uint dwCreationDisposition,
            uint dwFlagsAndAttributes,
            IntPtr hTemplate);

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern int GetLastError();


        [DllImport("kernel32.dll", SetLastError = true)]
        static extern bool TransactNamedPipe(SafeFileHandle hNamedPipe, byte[] lpInBuffer, uint nInBufferSize, [Out] byte[] lpOutBuffer, uint nOutBufferSize, ref int lpBytesRead, IntPtr lpOverlapped);

        [DllImport("KERNEL32.DLL", SetLastError = true)]
        static extern bool SetNamedPipeHandleState(SafeFileHandle hNamedPipe, ref int lpMode, IntPtr lpMaxCollectionCount, IntPtr lpCollectDataTimeout);

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern bool ReadFile(SafeFileHandle hFile, byte[] lpBuffer, uint nNumberOfBytesToRead, out int lpNumberOfBytesRead, IntPtr lpOverlapped);

        /// <summary>
        /// Returns null whether or not the message reached the pipe.
        /// </summary>
        public static string Connect(string pipeName, string msgtosent)
        {
            SendMessageToPipe(pipeName, msgtosent);
            return null;
        }

        private static void LogMessage(string message)
        {
        }

        private static void SendMessageToPipe(string pipeName, string MessageText)
        {
            Thread.Sleep(50);
            // OPEN_EXISTING only opens a pipe that a server has already created, here with share
            // mode 0; no pipe is created.
            SafeFileHandle handle = CreateFile(pipeName,
                GENERIC_READ | GENERIC_WRITE,
                0,
                IntPtr.Zero,
                OPEN_EXISTING,
                GENERIC_WRITE,
                IntPtr.Zero);
            UTF8Encoding utf8Encoding = new UTF8Encoding();
            // When the pipe cannot be opened, the method returns without throwing, so the caller
            // gets no sign that nothing was sent.
            if (handle.IsInvalid == true)
            { 
                LogMessage("Error, can't send message to pipe: " + pipeName);
                return;
            }

            // The message is written in one call with no length prefix or terminator, so the pipe
            // carries just the UTF-8 bytes.
            byte[] pipeMessageBuffer = utf8Encoding.GetBytes(MessageText);
            FileStream fileStream = new FileStream(handle, FileAccess.ReadWrite, BUFFER_SIZE, true);

            fileStream.Write(pipeMessageBuffer, 0, pipeMessageBuffer.Length);
            fileStream.Flush();
            handle.Close();
        }

    }
}
