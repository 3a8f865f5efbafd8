/*
 * Event data carrying two strings, a name before and after a rename.
 */
using System;

namespace MethodicDescriptionLib
{
    public class ChannelRenamingEventArgs : EventArgs
    {
        public string OldName { get; set; }
        public string NewName { get; set; }
    }
}
