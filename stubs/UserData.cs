// Stand-in for the phone's contacts (Microsoft.Phone.UserData): a search over a list of contacts
// that a test fills (Contacts.Stored); the result comes on another thread, as on the phone.
using System;
using System.Collections.Generic;
using System.Device.Location;
using System.IO;
using System.Threading;

namespace Microsoft.Phone.UserData
{
    public enum FilterKind
    {
        None,
        DisplayName
    }

    public enum PhoneNumberKind
    {
        Mobile,
        Home,
        Work
    }

    public class ContactAddress
    {
        public CivicAddress PhysicalAddress { get; set; }
    }

    public class ContactEmailAddress
    {
        public string EmailAddress { get; set; }
    }

    public class ContactPhoneNumber
    {
        public string PhoneNumber { get; set; }
        public PhoneNumberKind Kind { get; set; }
    }

    public class ContactCompanyInformation
    {
        public string CompanyName { get; set; }
    }

    public class Contact
    {
        public Contact()
        {
            Addresses = new List<ContactAddress>();
            EmailAddresses = new List<ContactEmailAddress>();
            Websites = new List<string>();
            Birthdays = new List<DateTime>();
            Companies = new List<ContactCompanyInformation>();
            PhoneNumbers = new List<ContactPhoneNumber>();
            Notes = new List<string>();
        }

        public string DisplayName { get; set; }
        public List<ContactAddress> Addresses { get; private set; }
        public List<ContactEmailAddress> EmailAddresses { get; private set; }
        public List<string> Websites { get; private set; }
        public List<DateTime> Birthdays { get; private set; }
        public List<ContactCompanyInformation> Companies { get; private set; }
        public List<ContactPhoneNumber> PhoneNumbers { get; private set; }
        public List<string> Notes { get; private set; }

        /// <summary>The picture's bytes, or null: what GetPicture reads.</summary>
        public byte[] Picture { get; set; }

        public Stream GetPicture()
        {
            return Picture == null ? null : new MemoryStream(Picture);
        }
    }

    public class ContactsSearchEventArgs : EventArgs
    {
        public ContactsSearchEventArgs(IEnumerable<Contact> results)
        {
            Results = results;
        }

        public IEnumerable<Contact> Results { get; private set; }
    }

    public class Contacts
    {
        /// <summary>The phone's contacts.</summary>
        public static readonly List<Contact> Stored = new List<Contact>();

        public event EventHandler<ContactsSearchEventArgs> SearchCompleted;

        public void SearchAsync(string filter, FilterKind filterKind, object state)
        {
            // The filter, its kind and the state are ignored, so every stored contact comes back,
            // unlike the phone, which returns only the matches.
            List<Contact> results = new List<Contact>(Stored);
            ThreadPool.QueueUserWorkItem(_ => SearchCompleted(this, new ContactsSearchEventArgs(results)));
        }
    }
}

namespace System.Device.Location
{
    public class CivicAddress
    {
        public string AddressLine1 { get; set; }
    }
}
