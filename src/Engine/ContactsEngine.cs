using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Threading;
using Microsoft.Phone.UserData;
using WP7Booster.Data;
using WP7Booster.Model;
using WP7Booster.ViewModel;

namespace WP7Booster.Engine
{
    /// <summary>
    /// Reads the phone's contacts into ContactsData records and hands their blocks, in order, to
    /// the response. Returns once the search has completed.
    /// </summary>
    public class ContactsEngine
    {
        /// <summary>
        /// Call this off the thread that raises SearchCompleted, since WaitOne holds the calling
        /// thread until the handler sets the event.
        /// </summary>
        public ContactsEngine(ref ResponseObject response)
        {
            IEnumerable<Contact> results = null;
            ManualResetEvent completed = new ManualResetEvent(false);
            Contacts contacts = new Contacts();
            contacts.SearchCompleted += (sender, e) =>
            {
                results = e.Results;
                completed.Set();
            };
            // An empty filter with FilterKind.None asks for every contact.
            contacts.SearchAsync(string.Empty, FilterKind.None, null);
            completed.WaitOne();

            List<byte[]> blocks = new List<byte[]>();
            int totalLength = 0;
            // The blocks keep contact order, and totalLength is the sum of each record's
            // nSelfLength; the response receives both together.
            foreach (Contact contact in results)
            {
                ContactsData data = Read(contact);
                blocks.AddRange(data.wrap());
                totalLength += data.nSelfLength;
            }
            response.setArrayList(blocks, totalLength);
        }

        private static ContactsData Read(Contact contact)
        {
            ContactsData data = new ContactsData();
            data.Name = contact.DisplayName;
            // Only the first address, email, website, birthday, company and note are kept, and
            // each Has flag is set to 1 only when one exists.
            foreach (ContactAddress address in contact.Addresses)
            {
                data.Address = address.PhysicalAddress.AddressLine1;
                data.HasAdress = 1;
                break;
            }
            foreach (ContactEmailAddress email in contact.EmailAddresses)
            {
                data.Email = email.EmailAddress;
                data.HasEmail = 1;
                break;
            }
            foreach (string website in contact.Websites)
            {
                data.Website = website;
                data.HasWebsite = 1;
                break;
            }
            foreach (DateTime birthday in contact.Birthdays)
            {
                DateTime day = birthday;
                data.Birthday = RecorderItemData.ToLongDateString(ref day, 43, 0);
                data.HasBirthday = 1;
                break;
            }
            foreach (ContactCompanyInformation company in contact.Companies)
            {
                data.Company = MainItemCollection.GetCompanyName(company, 0, 0);
                data.HasCompany = 1;
                break;
            }
            using (Stream picture = contact.GetPicture())
            {
                // A contact without a picture gives a null stream, and HasPicture then keeps the
                // value set when the record was created.
                if (picture != null)
                {
                    data.bytePicture = ReadAll(picture);
                    data.HasPicture = 1;
                }
            }
            data.arrMobile = new List<string>();
            data.arrTelePhone = new List<string>();
            foreach (ContactPhoneNumber number in contact.PhoneNumbers)
            {
                // Mobile numbers go to arrMobile and every other kind goes to arrTelePhone.
                if (number.Kind == PhoneNumberKind.Mobile)
                {
                    data.arrMobile.Add(ResponseObject.GetPhoneNumber(number, 39, 0));
                }
                else
                {
                    data.arrTelePhone.Add(ResponseObject.GetPhoneNumber(number, 39, 0));
                }
            }
            // The counts are set after the loop so they always match the list lengths.
            data.nMobileCount = data.arrMobile.Count;
            data.nTelePhoneCount = data.arrTelePhone.Count;
            foreach (string note in contact.Notes)
            {
                data.Note = note;
                data.HasNote = 1;
                break;
            }
            return data;
        }

        private static byte[] ReadAll(Stream stream)
        {
            MemoryStream bytes = new MemoryStream();
            // Copies from the stream's current position to its end.
            stream.CopyTo(bytes);
            return bytes.ToArray();
        }

        internal static void CreateDirectory(IsolatedStorageFile store, string directory, int code, int key)
        {
            store.CreateDirectory(directory);
        }

        internal static int ReadBytes(Stream stream, byte[] buffer, int offset, int count, int code, int key)
        {
            return stream.Read(buffer, offset, count);
        }
    }
}
