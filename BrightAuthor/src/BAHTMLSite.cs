/*
 * Describes an HTML site by id, name, a used flag and an optional last modified date. It also
 * keeps a list of SyncListInfo presentations; none of its setters raise PropertyChanged.
 */
using BrightAuthor.ALROVIKServices;

using System;
using System.Collections.Generic;
using System.ComponentModel;


namespace BrightAuthor
{
    public class BAHTMLSite : INotifyPropertyChanged
    {
        /// <summary>
        /// A public field rather than a property, left null until a caller assigns it.
        /// </summary>
        public List<SyncListInfo> Presentations;

        public int Id { get; set; }

        public bool Used { get; set; }

        public string Name { get; set; }

        public DateTime? LastModifiedDate { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }
    }
}
