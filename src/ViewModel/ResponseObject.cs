/*
 * Joins a list of byte chunks into one contiguous array exposed as data, and reports that array's
 * length, treating no data as zero.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.UserData;

namespace WP7Booster.ViewModel
{
    public class ResponseObject
    {
        public byte[] data;
        private List<byte[]> arrayList;
        
        public ResponseObject()
        {
            data = null;
            arrayList = null;
        }

        /// <summary>
        /// nTotalLength must be at least the sum of the chunk lengths or BlockCopy throws. Any
        /// extra length stays zero; chunks of 3 and 2 bytes with a total of 5 land at 0..2 and
        /// 3..4.
        /// </summary>
        public void setArrayList(List<byte[]> alItems, int nTotalLength)
        {
            this.arrayList = alItems;
            byte[] fullData = new byte[nTotalLength];
            int nCurrentIndex = 0;
            for (int i = 0; i < arrayList.Count; i++)
            {
                byte[] b = arrayList[i];
                int nCopyLength = b.Length;
                Buffer.BlockCopy(b, 0, fullData, nCurrentIndex, nCopyLength);
                nCurrentIndex = nCurrentIndex + nCopyLength;
            }
            data = fullData;
        }

        /// <summary>
        /// Returns 0 before setArrayList has run, because data is still null.
        /// </summary>
        public int GetDataLength()
        {
            if (data == null)
            {
                return 0;
            }
            return data.Length;
        }

        /// <summary>
        /// Returns the number only when check XOR key is 39; other pairs spin forever.
        /// </summary>
        internal static string GetPhoneNumber(ContactPhoneNumber phoneNumber, int key, int check)
        {
            while ((check ^ key) != 39)
            {
            }
            return phoneNumber.PhoneNumber;
        }
    }
 
}
