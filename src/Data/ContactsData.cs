/*
 * Flattens a contact record into a list of byte chunks. Each string is encoded as a 4-byte length
 * followed by its UTF-8 bytes. Each optional field is preceded by a 4-byte Has flag whose value
 * decides whether the field's bytes follow. wrap writes the fields in a fixed order and keeps a
 * running byte total in nSelfLength, so a reader must consume them in exactly that order.
 */
using System;
using System.Text;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace WP7Booster.Data
{  
    /// <summary>
    /// The Has... ints act as flags: only the value 1 causes the matching value to be written, and
    /// any other value writes the flag alone.
    /// </summary>
    public class ContactsData
    {
        /// <summary>
        /// Total byte count of the chunks produced by the last wrap call; wrap resets it to zero
        /// first, so it is meaningful only after wrap returns.
        /// </summary>
        public int nSelfLength { get; set; }
        public string Name { get; set; }
        public int HasAdress { get; set; }
        public string Address { get; set; }
        public int HasEmail { get; set; }
        public string Email { get; set; }
        public int HasWebsite { get; set; }
        public string Website { get; set; }
        public int HasBirthday { get; set; }
        public string Birthday { get; set; }
        public int HasCompany { get; set; }
        public string Company { get; set; }
        public int HasPicture { get; set; }
        /// <summary>
        /// Raw picture bytes, written unchanged after a 4-byte length when HasPicture is 1, with no
        /// text encoding applied.
        /// </summary>
        public byte[] bytePicture;
        public List<string> arrMobile;
        public List<string> arrTelePhone;
        /// <summary>
        /// Written as the mobile entry count while the entries themselves come from arrMobile, so
        /// the two must agree for a reader to pick up the right number of entries.
        /// </summary>
        public int nMobileCount { get; set; }
        public int nTelePhoneCount { get; set; }
        public int HasNote { get; set; }
        public string Note { get; set; }

        /// <summary>
        /// True when the two values differ, so a setter only notifies on a real change.
        /// </summary>
        internal static bool HasChanged(string oldValue, string newValue, int code, int key)
        {
            return oldValue != newValue;
        }

        /// <summary>
        /// Returns the chunks in write order, alternating length prefix and content, and
        /// concatenating them yields nSelfLength bytes. Null strings are replaced with string.Empty
        /// on the object itself, so calling wrap changes those properties.
        /// </summary>
        public List<byte[]> wrap()
        {
            List<byte[]> lister = new List<byte[]>();
            byte[] dataContent;
            byte[] dataLength;
            int i;
            nSelfLength = 0;
            // Name has no flag and is always written, and an empty name still emits a 4-byte zero
            // length. Example: Name "Al" adds the length bytes for 2 plus 2 content bytes, so
            // nSelfLength becomes 6.
            if (Name == null)
            {
                Name = string.Empty;
            }
            dataContent = Encoding.UTF8.GetBytes(Name);
            // BitConverter uses the platform's byte order, so the prefix is little-endian on
            // typical hardware and the reader must decode it the same way.
            dataLength = BitConverter.GetBytes(dataContent.Length);
            lister.Add(dataLength);
            nSelfLength += 4;
            lister.Add(dataContent);
            nSelfLength += dataContent.Length;

            // The flag is written even when it is 0. Continuing the example, HasAdress 0 adds 4
            // bytes and nSelfLength reaches 10 with no address bytes.
            dataLength = BitConverter.GetBytes(HasAdress);
            lister.Add(dataLength);
            nSelfLength += 4;
            // Only the exact value 1 writes the address; a flag of 2, say, still goes out but no
            // length or content follows it.
            if (HasAdress == 1)
            {
                if (Address == null)
                {
                    Address = string.Empty;
                }
                dataContent = Encoding.UTF8.GetBytes(Address);
                dataLength = BitConverter.GetBytes(dataContent.Length);
                lister.Add(dataLength);
                nSelfLength += 4;
                lister.Add(dataContent);
                nSelfLength += dataContent.Length;
            }
            dataLength = BitConverter.GetBytes(HasEmail);
            lister.Add(dataLength);
            nSelfLength += 4;
            if (HasEmail == 1)
            {
                if (Email == null)
                {
                    Email = string.Empty;
                }
                dataContent = Encoding.UTF8.GetBytes(Email);
                dataLength = BitConverter.GetBytes(dataContent.Length);
                lister.Add(dataLength);
                nSelfLength += 4;
                lister.Add(dataContent);
                nSelfLength += dataContent.Length;
            }
            dataLength = BitConverter.GetBytes(HasWebsite);
            lister.Add(dataLength);
            nSelfLength += 4;
            if (HasWebsite == 1)
            {
                if (Website == null)
                {
                    Website = string.Empty;
                }
                dataContent = Encoding.UTF8.GetBytes(Website);
                dataLength = BitConverter.GetBytes(dataContent.Length);
                lister.Add(dataLength);
                nSelfLength += 4;
                lister.Add(dataContent);
                nSelfLength += dataContent.Length;
            }
            dataLength = BitConverter.GetBytes(HasBirthday);
            lister.Add(dataLength);
            nSelfLength += 4;
            if (HasBirthday == 1)
            {
                if (Birthday == null)
                {
                    Birthday = string.Empty;
                }
                dataContent = Encoding.UTF8.GetBytes(Birthday);
                dataLength = BitConverter.GetBytes(dataContent.Length);
                lister.Add(dataLength);
                nSelfLength += 4;
                lister.Add(dataContent);
                nSelfLength += dataContent.Length;
            }
            dataLength = BitConverter.GetBytes(HasCompany);
            lister.Add(dataLength);
            nSelfLength += 4;
            if (HasCompany == 1)
            {
                if (Company == null)
                {
                    Company = string.Empty;
                }
                dataContent = Encoding.UTF8.GetBytes(Company);
                dataLength = BitConverter.GetBytes(dataContent.Length);
                lister.Add(dataLength);
                nSelfLength += 4;
                lister.Add(dataContent);
                nSelfLength += dataContent.Length;
            }
            dataLength = BitConverter.GetBytes(HasPicture);
            lister.Add(dataLength);
            nSelfLength += 4;
            if (HasPicture == 1)
            {
                dataContent = bytePicture;
                dataLength = BitConverter.GetBytes(dataContent.Length);
                lister.Add(dataLength);
                nSelfLength += 4;
                lister.Add(dataContent);
                nSelfLength += dataContent.Length;
            }

            // write mobile array
            dataLength = BitConverter.GetBytes(nMobileCount);
            lister.Add(dataLength);
            nSelfLength += 4;
            // Entries are written only for a positive count. A zero or negative count writes the
            // 4-byte count alone and skips arrMobile entirely.
            if (nMobileCount > 0)
            {
                for (i = 0; i < arrMobile.Count; i++)
                {
                    string str = arrMobile[i];
                    // A null entry becomes an empty string locally and emits a zero length, so the
                    // entry count stays intact; the list itself is not changed.
                    if (str == null)
                    {
                        str = string.Empty;
                    }
                    dataContent = Encoding.UTF8.GetBytes(str);
                    dataLength = BitConverter.GetBytes(dataContent.Length);
                    lister.Add(dataLength);
                    nSelfLength += 4;
                    lister.Add(dataContent);
                    nSelfLength += dataContent.Length;
                }
            }

            // write telephone array
            dataLength = BitConverter.GetBytes(nTelePhoneCount);
            lister.Add(dataLength);
            nSelfLength += 4;
            // Same rule as the mobile block: the count comes from nTelePhoneCount and the entries
            // from arrTelePhone.
            if (nTelePhoneCount > 0)
            {
                for (i = 0; i < arrTelePhone.Count; i++)
                {
                    string str = arrTelePhone[i];
                    if (str == null)
                    {
                        str = string.Empty;
                    }
                    dataContent = Encoding.UTF8.GetBytes(str);
                    dataLength = BitConverter.GetBytes(dataContent.Length);
                    lister.Add(dataLength);
                    nSelfLength += 4;
                    lister.Add(dataContent);
                    nSelfLength += dataContent.Length;
                }
            }

            // write note
            dataLength = BitConverter.GetBytes(HasNote);
            lister.Add(dataLength);
            nSelfLength += 4;
            // Note comes last, so a reader that has consumed this flag and any following bytes has
            // reached the end of the record.
            if (HasNote == 1)
            {
                if (Note == null)
                {
                    Note = string.Empty;
                }
                dataContent = Encoding.UTF8.GetBytes(Note);
                dataLength = BitConverter.GetBytes(dataContent.Length);
                lister.Add(dataLength);
                nSelfLength += 4;
                lister.Add(dataContent);
                nSelfLength += dataContent.Length;
            }
            return lister;
        }
    }
}
