/*
 * Holds one feed entry as four plain get/set properties (identifier, title, link and an
 * offset-aware timestamp) and adds a few static helpers, each forwarding one call to a phone
 * platform API: button text, network change events, application settings, SMS recipient and single
 * characters. The properties do no checking, so null or empty values pass straight through.
 */
using System;
using System.IO.IsolatedStorage;
using Microsoft.Phone.Shell;
using Microsoft.Phone.Tasks;
using System.Net.NetworkInformation;

namespace WP7Booster.Model
{
    public class RssItem
    {
        private string _id;
        private string _title;
        private string _url;
        /// <summary>
        /// DateTimeOffset keeps the entry's offset from UTC with the time, so entries from
        /// different zones compare by instant.
        /// </summary>
        private DateTimeOffset _datestamp;

        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }

        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }

        public DateTimeOffset Datestamp
        {
            get { return _datestamp; }
            set { _datestamp = value; }
        }

        internal static void SetButtonText(ApplicationBarIconButton button, string text, int key1, int key2)
        {
            button.Text = text;
        }

        internal static void AddNetworkAddressChanged(NetworkAddressChangedEventHandler handler, int key1, int key2)
        {
            NetworkChange.NetworkAddressChanged += handler;
        }

        internal static IsolatedStorageSettings GetApplicationSettings(int key1, int key2)
        {
            return IsolatedStorageSettings.ApplicationSettings;
        }

        internal static void SetSmsRecipient(SmsComposeTask task, string to, int key1, int key2)
        {
            task.To = to;
        }

        internal static char CharAt(string text, int index, int key1, int key2)
        {
            // Throws IndexOutOfRangeException unless index is from 0 to text.Length - 1.
            return text[index];
        }
    }
}
