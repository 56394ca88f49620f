/*
 * Two immutable event-argument types: one carries a selected object and whether a property window
 * should open, the other carries a flag for blocking commands.
 */
using System;

namespace ValroLix.PublishingExplorer2.AddinController
{
    public class SelectionEventArgs : EventArgs
    {
        Object selection;
        bool openPropertyWindow;

        public Object Selection
        {
            get { return selection; }
        }

        public bool OpenPropertyWindow
        {
            get { return openPropertyWindow; }
        }

        /// <summary>
        /// Both values are fixed here; the properties only read them back.
        /// </summary>
        public SelectionEventArgs(Object selection, bool openPropertyWindow)
        {
            this.selection = selection;
            this.openPropertyWindow = openPropertyWindow;
        }
    }

    public class BlockCommandsEventArgs : EventArgs
    {
        bool blockCommands;

        public bool BlockCommands
        {
            get { return blockCommands; }
        }

        public BlockCommandsEventArgs(bool blockCommands)
        {
            this.blockCommands = blockCommands;
        }
    }
}
