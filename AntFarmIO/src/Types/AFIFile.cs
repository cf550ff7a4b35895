/*
 * Pairs a file with its load state and raises PropertyChanged when either one changes, so that
 * bound views can refresh.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;

namespace AntFarmIO.Types
{
    public class AFIFile : INotifyPropertyChanged
    {
        private FileState state;
        private FileInfo fileInfo;

        public FileState State
        {
            get => this.state;
            set => this.SetProperty(ref this.state, value);
        }

        public FileInfo FileInfo
        {
            get => this.fileInfo;
            set => this.SetProperty(ref this.fileInfo, value);
        }

        /// <summary>
        /// Assigns through the setters, but no handler can be attached yet, so construction raises
        /// no event.
        /// </summary>
        public AFIFile (FileState state, FileInfo fileInfo)
        {
            this.State = state;
            this.FileInfo = fileInfo;
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Assigns and notifies only when the value differs under the type's default equality, and
        /// returns whether it changed. CallerMemberName fills in the calling property's name.
        /// </summary>
        protected bool SetProperty<T>(ref T field, T newValue, [CallerMemberName] string? propertyName = null)
        {
            if (!EqualityComparer<T>.Default.Equals(field, newValue))
            {
                field = newValue;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
                return true;
            }

            return false;
        }
    }
}
