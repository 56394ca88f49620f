/*
 * Groups three public fields (message text, type text and a connection-test flag) into one value
 * type with no behavior of its own.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace ValroLix.PublishingExplorer2.AddinController.Helpers
{
    internal struct ExceptionResult
    {
        #region Public fields
        
        public string Message;
        public string Type;
        public bool NeedTestConnection;
        
        #endregion
    }
}
