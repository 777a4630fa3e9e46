using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Resources;

using Microsoft.Phone.Controls; //Code library to support navigation  
using Microsoft.Phone.Shell;

using Microsoft.Phone.UserData;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using WP7Booster.Model;
using WP7Booster.View;

namespace WP7Booster.ViewModel
{
    /// <summary>
    /// Writes the 44-byte RIFF/WAVE header for 16-bit PCM data.
    /// </summary>
    public class PcmToWave
    {
        static byte[] _FileHead = new byte[] { (byte) 'R', (byte) 'I', (byte) 'F', (byte) 'F' };
        static byte[] _FileType = new byte[] { (byte) 'W', (byte) 'A', (byte) 'V', (byte) 'E' };
        static byte[] _FormatChunkMarker = new byte[] { (byte) 'f', (byte) 'm', (byte) 't', (byte) ' ' };
        static byte[] _DataChunkMarker = new byte[] { (byte) 'd', (byte) 'a', (byte) 't', (byte) 'a' };
        /// <summary>
        /// Format tag 1 is PCM, stored little-endian.
        /// </summary>
        static byte[] _FormatType = new byte[] { (byte) 1, (byte) 0 };

        /// <summary>
        /// Generate the WAVE header
        /// </summary>
        /// <param name="targetStream">The target stream, no need to seeked to start or end</param>
        /// <param name="byteStreamSize">Need to know the real data stream's bytes length</param>
        /// <param name="channelCount">Number of channels of data stream</param>
        /// <param name="sampleRate">sample rate</param>
        public static void GenerateHeader(Stream targetStream, int byteStreamSize, int channelCount, int sampleRate)
        {
            // This value is bytes per second: 16000 Hz mono gives 16000 * 1 * 2 = 32000.
            var bitPerSample = sampleRate * channelCount * sizeof(short) ;//Always support Pcm 16 bit
            
            // Bytes per sample frame, e.g. stereo gives 2 * 2 = 4.
            var blockAlign = channelCount * sizeof(short);//This should be chanel's bytes length
            
            // Writes at the current position; the header must come before the PCM bytes, and
            // byteStreamSize must match their real length.
            targetStream.Write(_FileHead, 0, _FileHead.Length);//Head, Offset=0
            // The RIFF size counts everything after this field: 36 header bytes plus the data,
            // e.g. 1000 data bytes give 1036.
            targetStream.Write(GetBytes(byteStreamSize + 36, 4), 0, 4);//File size, Offset=4
            targetStream.Write(_FileType, 0, _FileType.Length);//File Type, Offset=8
            targetStream.Write(_FormatChunkMarker, 0, _FormatChunkMarker.Length);//Start of Format, Offset=12
            targetStream.Write(GetBytes(16, 4), 0, 4); //Length of format data, Offset=16
            targetStream.Write(_FormatType, 0, _FormatType.Length);//Stream format
            targetStream.Write(GetBytes(channelCount, 2), 0, 2);//Chanels count, Offset=22
            targetStream.Write(GetBytes(sampleRate, 4), 0, 4);//Sample rate, Offset=24
            targetStream.Write(GetBytes(bitPerSample, 4), 0, 4);//Bytes per second, Offset=28
            targetStream.Write(GetBytes(blockAlign, 2), 0, 2);//Block align, Offset=32
            // Fixed at 16 bits, matching the sizeof(short) used above.
            targetStream.Write(GetBytes(16,2),0,2);//Bits per sample, Offset=34
            targetStream.Write(_DataChunkMarker, 0, _DataChunkMarker.Length);//Begin of data stream, Offset=36
            targetStream.Write(GetBytes(byteStreamSize, 4), 0, 4);//Length of data stream, Offset=40
        }

        /// <summary>
        /// Convert an Int32 value to byte arrays, BitConverter's byte array length is 4
        /// sometimes we need 2 or 4 length
        /// </summary>
        /// <param name="byteCount">2 or 4</param>
        static byte[] GetBytes(int value, int byteCount = 2)
        {
            if (byteCount != 2 && byteCount != 4)
                throw new ArgumentException("Byte's length must be 2 or 4", "GetBytes");
            var retValue = new byte[byteCount];
            // Little-endian: 0x12345678 becomes 78 56 34 12; with byteCount 2 the upper two bytes
            // are dropped.
            retValue[0] = (byte)(value & 0x00FF);
            retValue[1] = (byte)((value & 0xFF00) >> 8);
            if (byteCount == 4)
            {
                retValue[2] = (byte)((value & 0x00FF0000)>>16);
                retValue[3] = (byte)((value >> 24) & 0xFF);
            }
                
            return retValue;
        }
    }
}
