/*
 * Backs up and restores contacts through isolated storage. BackupContacts makes sure a directory
 * exists, lets a ContactsEngine fill a ResponseObject and writes its bytes to a freshly created
 * file. IsBackupExists only tests whether a file is present. FetchContacts reads a whole file into
 * memory and parses it into ContactsData records appended to the caller's list. Each method opens
 * and disposes its own store, so no state is kept between calls; the remaining static methods each
 * forward to one framework call on a timer, an app bar button or a dependency object.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Threading;
using Microsoft.Phone.Shell;
using WP7Booster.Data;
using WP7Booster.Engine;
using WP7Booster.View;

namespace WP7Booster.ViewModel
{
    public class ContactsHelper
    {
        /// <summary>
        /// Writes a fresh backup. The directory check comes first because the file is created
        /// inside that directory, and the file is opened before the engine runs, so even a run that
        /// yields no data leaves a file behind.
        /// </summary>
        public static void BackupContacts(		
		)
        {
            using (IsolatedStorageFile isolatedStorageFile = AdvancedServer.GetUserStoreForApplication(698, 705))
            {
                if (!SysInfo.DirectoryExists(isolatedStorageFile, WP7Booster.View.BackupPage.ViewContacts.ႥႥ(881668520), 78, 12))
                {
                    ContactsEngine.CreateDirectory(isolatedStorageFile, WP7Booster.View.BackupPage.ViewContacts.Ⴓ(1267225648), 464, 414);
                }
                // FileMode.Create truncates an existing file, so each backup replaces the previous
                // contents rather than appending to them.
                using (IsolatedStorageFileStream isolatedStorageFileStream = Flashlight.OpenStorageFile(isolatedStorageFile, ContactsImageConverter.CombinePath(WP7Booster.View.BackupPage.ViewContacts.ႥႥ(881668520), WP7Booster.View.BackupPage.ViewContacts.ႥႭ(2046535769), 862, 877), FileMode.Create, 886, 841))
                {
                    ResponseObject responseObject = new ResponseObject();
                    // The constructor fills responseObject through the ref parameter; the engine
                    // instance itself is not kept, only its output.
                    new ContactsEngine(ref responseObject);
                    // With null data nothing is written, and the stream closes on a zero-length
                    // file.
                    if (responseObject.data != null)
                    {
                        isolatedStorageFileStream.Write(responseObject.data, 0, responseObject.data.Length);
                    }
                }
            }
        }

 
		/// <summary>
		/// Reports whether the file at the combined path is present in the application's store; it
		/// neither opens the file nor checks its contents.
		/// </summary>
		public static bool IsBackupExists(		
		)
        {
            bool result;
            using (IsolatedStorageFile isolatedStorageFile = AdvancedServer.GetUserStoreForApplication(237, 150))
            {
                result = GlobalSettings.FileExists(isolatedStorageFile, ContactsImageConverter.CombinePath(WP7Booster.View.BackupPage.ViewContacts.Ⴓ(1267225648), WP7Booster.View.BackupPage.ViewContacts.ႥႥ(881668521), 862, 877), 718, 678);
            }
            return result;
        }

 
		/// <summary>
		/// Parses a serialized contact list and appends each record to arrCD, which must already be
		/// non-null; existing entries are kept. A missing file, or one shorter than four bytes,
		/// returns without adding anything. Each record is a length-prefixed name; then, for
		/// address, email, website, birthday, company and picture, a four-byte flag followed by a
		/// length-prefixed value when the flag is 1. Next come a mobile count and that many
		/// length-prefixed numbers, the same for telephones, and finally a flagged note.
		/// </summary>
		public static void FetchContacts(ref List<ContactsData> arrCD		
		)
        {
            using (IsolatedStorageFile isolatedStorageFile = AdvancedServer.GetUserStoreForApplication(1021, 902))
            {
                // This existence check guards the open below, because FileMode.Open throws when
                // the file is absent.
                if (!GlobalSettings.FileExists(isolatedStorageFile, ContactsImageConverter.CombinePath(WP7Booster.View.BackupPage.ViewContacts.ႥႭ(2046535768), WP7Booster.View.BackupPage.ViewContacts.Ⴓ(1267225615), 201, 250), 847, 807))
                {
                    return;
                }
                using (IsolatedStorageFileStream isolatedStorageFileStream = new IsolatedStorageFileStream(ContactsImageConverter.CombinePath(WP7Booster.View.BackupPage.ViewContacts.ႥႭ(2046535768), WP7Booster.View.BackupPage.ViewContacts.Ⴓ(1267225615), 700, 655), FileMode.Open, isolatedStorageFile))
                {
                    long length = SocketStream.GetLength(isolatedStorageFileStream, 97, 114);
                    // Fewer than four bytes cannot hold even the first length prefix, so such a
                    // file, including an empty one, yields no contacts.
                    if (length < 4)
                    {
                        return;
                    }
                    // The whole file is read into one buffer and parsed by advancing offset; the
                    // cast to int requires the file to fit in a single array.
                    byte[] buffer = new byte[length];
                    ContactsEngine.ReadBytes(isolatedStorageFileStream, buffer, 0, (int)length, 142, 169);
                    int offset = 0;
                    // Records are parsed back to back until offset equals the file length exactly,
                    // so the data must end on a record boundary. For example, a contact with a
                    // 3-byte name, every flag 0 and both counts 0 takes 4 + 3 for the name, 24 for
                    // the six flags, then 4 each for the mobile count, telephone count and note
                    // flag, 43 bytes in all.
                    while (offset != length)
                    {
                        ContactsData contactsData = new ContactsData();
                        byte[] lengthBytes = new byte[4];
                        InteropUtil.CopyArray(buffer, offset, lengthBytes, 0, 4, 421, 440);
                        // Every read moves offset past the bytes it consumed; skipping one
                        // increment would misalign all later fields and records.
                        offset += 4;
                        int fieldLength = GlobalResources.ToInt32(lengthBytes, 0, 323, 281);
                        byte[] fieldBytes = new byte[fieldLength];
                        InteropUtil.CopyArray(buffer, offset, fieldBytes, 0, fieldLength, 593, 588);
                        offset += fieldLength;
                        // The name has no presence flag; every record starts with it.
                        contactsData.Name = GlobalResources.GetString(Recorder.GetUTF8(640, 660), fieldBytes, 0, fieldLength, 861, 831);
                        lengthBytes = new byte[4];
                        InteropUtil.CopyArray(buffer, offset, lengthBytes, 0, 4, 518, 539);
                        offset += 4;
                        // Only a flag of exactly 1 marks the field as present. Any other value,
                        // not just 0, counts as absent, and then no value bytes are consumed.
                        if (GlobalResources.ToInt32(lengthBytes, 0, 567, 621) == 1)
                        {
                            lengthBytes = new byte[4];
                            InteropUtil.CopyArray(buffer, offset, lengthBytes, 0, 4, 830, 803);
                            offset += 4;
                            fieldLength = GlobalResources.ToInt32(lengthBytes, 0, 529, 587);
                            fieldBytes = new byte[fieldLength];
                            InteropUtil.CopyArray(buffer, offset, fieldBytes, 0, fieldLength, 7, 26);
                            offset += fieldLength;
                            contactsData.Address = GlobalResources.GetString(Recorder.GetUTF8(38, 50), fieldBytes, 0, fieldLength, 52, 86);
                            // Has* fields record the flag as 1 or 0 separately from the value,
                            // which is not assigned at all when the field is absent.
                            contactsData.HasAdress = 1;
                        }
                        else
                        {
                            contactsData.HasAdress = 0;
                        }
                        lengthBytes = new byte[4];
                        InteropUtil.CopyArray(buffer, offset, lengthBytes, 0, 4, 717, 720);
                        offset += 4;
                        if (GlobalResources.ToInt32(lengthBytes, 0, 253, 167) == 1)
                        {
                            lengthBytes = new byte[4];
                            InteropUtil.CopyArray(buffer, offset, lengthBytes, 0, 4, 200, 213);
                            offset += 4;
                            fieldLength = GlobalResources.ToInt32(lengthBytes, 0, 201, 147);
                            fieldBytes = new byte[fieldLength];
                            InteropUtil.CopyArray(buffer, offset, fieldBytes, 0, fieldLength, 8, 21);
                            offset += fieldLength;
                            contactsData.Email = GlobalResources.GetString(Recorder.GetUTF8(322, 342), fieldBytes, 0, fieldLength, 330, 296);
                            contactsData.HasEmail = 1;
                        }
                        else
                        {
                            contactsData.HasEmail = 0;
                        }
                        lengthBytes = new byte[4];
                        InteropUtil.CopyArray(buffer, offset, lengthBytes, 0, 4, 547, 574);
                        offset += 4;
                        if (GlobalResources.ToInt32(lengthBytes, 0, 588, 534) == 1)
                        {
                            lengthBytes = new byte[4];
                            InteropUtil.CopyArray(buffer, offset, lengthBytes, 0, 4, 387, 414);
                            offset += 4;
                            fieldLength = GlobalResources.ToInt32(lengthBytes, 0, 748, 694);
                            fieldBytes = new byte[fieldLength];
                            InteropUtil.CopyArray(buffer, offset, fieldBytes, 0, fieldLength, 833, 860);
                            offset += fieldLength;
                            contactsData.Website = GlobalResources.GetString(Recorder.GetUTF8(180, 160), fieldBytes, 0, fieldLength, 177, 211);
                            contactsData.HasWebsite = 1;
                        }
                        else
                        {
                            contactsData.HasWebsite = 0;
                        }
                        lengthBytes = new byte[4];
                        InteropUtil.CopyArray(buffer, offset, lengthBytes, 0, 4, 995, 1022);
                        offset += 4;
                        if (GlobalResources.ToInt32(lengthBytes, 0, 948, 1006) == 1)
                        {
                            lengthBytes = new byte[4];
                            InteropUtil.CopyArray(buffer, offset, lengthBytes, 0, 4, 821, 808);
                            offset += 4;
                            fieldLength = GlobalResources.ToInt32(lengthBytes, 0, 430, 500);
                            fieldBytes = new byte[fieldLength];
                            InteropUtil.CopyArray(buffer, offset, fieldBytes, 0, fieldLength, 123, 102);
                            offset += fieldLength;
                            // Birthday is kept as decoded text; no date parsing happens here.
                            contactsData.Birthday = GlobalResources.GetString(Recorder.GetUTF8(867, 887), fieldBytes, 0, fieldLength, 492, 398);
                            contactsData.HasBirthday = 1;
                        }
                        else
                        {
                            contactsData.HasBirthday = 0;
                        }
                        lengthBytes = new byte[4];
                        InteropUtil.CopyArray(buffer, offset, lengthBytes, 0, 4, 705, 732);
                        offset += 4;
                        if (GlobalResources.ToInt32(lengthBytes, 0, 752, 682) == 1)
                        {
                            lengthBytes = new byte[4];
                            InteropUtil.CopyArray(buffer, offset, lengthBytes, 0, 4, 65, 92);
                            offset += 4;
                            fieldLength = GlobalResources.ToInt32(lengthBytes, 0, 786, 840);
                            fieldBytes = new byte[fieldLength];
                            InteropUtil.CopyArray(buffer, offset, fieldBytes, 0, fieldLength, 771, 798);
                            offset += fieldLength;
                            contactsData.Company = GlobalResources.GetString(Recorder.GetUTF8(298, 318), fieldBytes, 0, fieldLength, 946, 976);
                            contactsData.HasCompany = 1;
                        }
                        else
                        {
                            contactsData.HasCompany = 0;
                        }
                        lengthBytes = new byte[4];
                        InteropUtil.CopyArray(buffer, offset, lengthBytes, 0, 4, 836, 857);
                        offset += 4;
                        if (GlobalResources.ToInt32(lengthBytes, 0, 892, 806) == 1)
                        {
                            lengthBytes = new byte[4];
                            InteropUtil.CopyArray(buffer, offset, lengthBytes, 0, 4, 572, 545);
                            offset += 4;
                            fieldLength = GlobalResources.ToInt32(lengthBytes, 0, 457, 403);
                            fieldBytes = new byte[fieldLength];
                            InteropUtil.CopyArray(buffer, offset, fieldBytes, 0, fieldLength, 823, 810);
                            offset += fieldLength;
                            // Unlike the text fields, picture bytes are stored undecoded, and the
                            // array allocated for this read becomes the contact's picture.
                            contactsData.bytePicture = fieldBytes;
                            contactsData.HasPicture = 1;
                        }
                        else
                        {
                            contactsData.HasPicture = 0;
                        }
                        lengthBytes = new byte[4];
                        InteropUtil.CopyArray(buffer, offset, lengthBytes, 0, 4, 834, 863);
                        offset += 4;
                        // The count is stored as read; when it is zero or negative the loop is
                        // skipped and arrMobile is not assigned.
                        contactsData.nMobileCount = GlobalResources.ToInt32(lengthBytes, 0, 543, 581);
                        if (contactsData.nMobileCount > 0)
                        {
                            List<string> mobiles = new List<string>();
                            int mobileIndex = 0;
                            // The loop body runs before the test and breaks after the increment,
                            // so it reads exactly nMobileCount length-prefixed numbers.
                            while (true)
                            {
                                lengthBytes = new byte[4];
                                InteropUtil.CopyArray(buffer, offset, lengthBytes, 0, 4, 608, 637);
                                offset += 4;
                                int count = GlobalResources.ToInt32(lengthBytes, 0, 517, 607);
                                fieldBytes = new byte[count];
                                InteropUtil.CopyArray(buffer, offset, fieldBytes, 0, count, 820, 809);
                                offset += count;
                                mobiles.Add(Recorder.GetUTF8(193, 213).GetString(fieldBytes, 0, count));
                                mobileIndex++;
                                if (mobileIndex >= contactsData.nMobileCount)
                                {
                                    break;
                                }
                            }
                            contactsData.arrMobile = mobiles;
                        }
                        // From here on, prefixes are read with BitConverter.ToInt32, which uses
                        // the machine's byte order, and text is decoded with Encoding.UTF8.
                        // Array.Copy throws if a declared length runs past the end of the buffer.
                        lengthBytes = new byte[4];
                        Array.Copy(buffer, offset, lengthBytes, 0, 4);
                        offset += 4;
                        contactsData.nTelePhoneCount = BitConverter.ToInt32(lengthBytes, 0);
                        if (contactsData.nTelePhoneCount > 0)
                        {
                            List<string> telephones = new List<string>();
                            int phoneIndex = 0;
                            // Same structure as the mobile loop. For two numbers of 3 and 4 bytes,
                            // offset advances (4 + 3) + (4 + 4) = 15 bytes past the count.
                            while (true)
                            {
                                lengthBytes = new byte[4];
                                Array.Copy(buffer, offset, lengthBytes, 0, 4);
                                offset += 4;
                                int phoneLength = BitConverter.ToInt32(lengthBytes, 0);
                                fieldBytes = new byte[phoneLength];
                                Array.Copy(buffer, offset, fieldBytes, 0, phoneLength);
                                offset += phoneLength;
                                telephones.Add(Encoding.UTF8.GetString(fieldBytes, 0, phoneLength));
                                phoneIndex++;
                                if (phoneIndex >= contactsData.nTelePhoneCount)
                                {
                                    break;
                                }
                            }
                            contactsData.arrTelePhone = telephones;
                        }
                        lengthBytes = new byte[4];
                        Array.Copy(buffer, offset, lengthBytes, 0, 4);
                        offset += 4;
                        // The note is the last field of a record. After it the contact is added,
                        // and the loop compares offset with length to decide whether another
                        // record follows.
                        if (BitConverter.ToInt32(lengthBytes, 0) == 1)
                        {
                            lengthBytes = new byte[4];
                            Array.Copy(buffer, offset, lengthBytes, 0, 4);
                            offset += 4;
                            fieldLength = BitConverter.ToInt32(lengthBytes, 0);
                            fieldBytes = new byte[fieldLength];
                            Array.Copy(buffer, offset, fieldBytes, 0, fieldLength);
                            offset += fieldLength;
                            contactsData.Note = Encoding.UTF8.GetString(fieldBytes, 0, fieldLength);
                            contactsData.HasNote = 1;
                        }
                        else
                        {
                            contactsData.HasNote = 0;
                        }
                        // arrCD is passed by ref but is only appended to; the reference itself is
                        // never replaced.
                        arrCD.Add(contactsData);
                    }
                }
            }
        }

        /// <summary>
        /// Forwards to DispatcherTimer.Stop, which halts further Tick events until the timer is
        /// started again.
        /// </summary>
        internal static void StopTimer(DispatcherTimer timer, int first, int second)
        {
            timer.Stop();
        }

        /// <summary>
        /// Replaces the image shown on an application bar button by assigning its IconUri.
        /// </summary>
        internal static void SetIconUri(ApplicationBarIconButton button, Uri iconUri, int first, int second)
        {
            button.IconUri = iconUri;
        }

        /// <summary>
        /// ClearValue removes only the local value, so the property falls back to its style,
        /// inherited or default value.
        /// </summary>
        internal static void ClearPropertyValue(DependencyObject target, DependencyProperty property, int first, int second)
        {
            target.ClearValue(property);
        }

    }
}
