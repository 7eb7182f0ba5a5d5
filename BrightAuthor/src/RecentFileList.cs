/*
 * Keeps a most-recent-first list of file paths as numbered string values under a key in
 * HKEY_CURRENT_USER. InsertFile first removes any case-insensitive copies of the path, shifts the
 * remaining entries down one slot and writes the new path at slot 0. RecentFiles reads slots in
 * order up to the first gap, and removal closes gaps by moving later slots up.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace BrightAuthor
{
    public class RecentFileList
    {
        private string _suffix;
        public string RegistryKey { get; set; }
        
        public RecentFileList(string key, string suffix)
        {
            RegistryKey = key;
            _suffix = suffix;
        }

        /// <summary>
        /// The index is padded to two digits and followed by the suffix, e.g. index 3 with suffix
        /// "File" gives "03File", and from 100 on the name has three digits.
        /// </summary>
        private string Key(int i)
        {
            return i.ToString("00") + _suffix;
        }

        public List<string> RecentFiles(int max)
        {
            // Opened read-only, and a missing key is created so the loop returns an empty list
            // rather than failing.
            RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryKey);

            if (key == null)
            {
                key = Registry.CurrentUser.CreateSubKey(RegistryKey);
            }

            List<string> recentList = new List<string>(max);

            for (int i = 0; i < max; i++)
            {
                string filename = (string)key.GetValue(Key(i));
                // Reading stops at the first missing or empty slot, so any slots after a gap are
                // ignored.
                if (String.IsNullOrEmpty(filename))
                    break;
                recentList.Add(filename);
            }

            return recentList;
        }

        public void InsertFile(string filepath, int max)
        {
            RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryKey);

            if (key == null)
            {
                Registry.CurrentUser.CreateSubKey(RegistryKey);
            }

            // Reopened writable, because the first handle is read-only and stays null when the key
            // had to be created.
            key = Registry.CurrentUser.OpenSubKey(RegistryKey, true);
            
            RemoveFile(filepath, max);

            // move every item down one, bumping the last off the end
            for (int i = max - 2; i >= 0; i--)
            {
                string currentKey = Key(i);
                string newKey = Key(i + 1);
                object value = key.GetValue(currentKey);
                if (value != null)
                    key.SetValue(newKey, value);
            }

            // With max 3 and slots A, B, C, inserting D copies B to 02 and A to 01, then writes D,
            // giving D, A, B with C dropped, while inserting B first compacts to A, C and then
            // gives B, A, C.
            key.SetValue(Key(0), filepath);
        }

        public void RemoveFile(string filepath, int max)
        {
            RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryKey);

            if (key == null)
            {
                return;
            }

            for (int i = 0; i < max; i++)
            {
                string filename = (string)key.GetValue(Key(i));
                if (filename != null && filename.Equals(filepath, StringComparison.CurrentCultureIgnoreCase))
                {
                    RemoveFile(i, max);
                    // After compaction this slot holds the following entry, so the same index is
                    // checked again.
                    i--; // recheck
                }
            }
        }

        private void RemoveFile(int index, int max)
        {
            RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryKey, true);

            if (key == null)
                return;

            // Deleting with false tolerates a missing value, then later slots move up one at a
            // time, each source deleted after copying, until the first empty slot.
            key.DeleteValue(Key(index), false);

            // move every item above this one down one
            for (int i = index; i < max - 1; i++)
            {
                string currentKey = Key(i);
                string nextKey = Key(i + 1);
                object value = key.GetValue(nextKey);
                if (value == null)
                    break;
                key.SetValue(currentKey, value);
                key.DeleteValue(nextKey);
            }
        }


    }
}
