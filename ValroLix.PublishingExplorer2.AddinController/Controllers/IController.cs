using System;
using System.Collections.Generic;
using System.Windows.Forms;
using EnvDTE;
using ValroLix.PublishingExplorer2.PropertyWindowHandler;

namespace ValroLix.PublishingExplorer2.AddinController.Controllers
{
    /// <summary>
    /// Represents base interface of backend element controller (Solution, Site, Page, Template, Object, Format, File, ASPX, etc.)
    /// </summary>
    public interface IController
    {
        /// <summary>
        /// Gets the index of the image.
        /// </summary>
        /// <value>The index of the image.</value>
        int ImageIndex { get; }

        /// <summary>
        /// Gets the name of the full element.
        /// </summary>
        /// <value>The name of the full element.</value>
        string FullElementName { get; }
        
        /// <summary>
        /// Gets a value indicating whether this instance can drag drop.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance can drag drop; otherwise, <c>false</c>.
        /// </value>
        bool CanDragDrop { get; }

        /// <summary>
        /// Gets an object used in <see cref="PropertyWindow"/> for element presentation
        /// </summary>
        ElementWrapperBase BrowsablePresentation { get; }

        /// <summary>
        /// Allow standart operation for group
        /// </summary>
        StandartOperations AllowGroupStandartOperation();
        /// <summary>
        /// Allow standart operation for element
        /// </summary>
        StandartOperations AllowStandartOperation();
        /// <summary>
        /// Gets the lastest version.
        /// </summary>
        /// <param name="recursive">if set to <c>true</c> [recursive].</param>
        void GetLatestVersion(bool recursive);
        /// <summary>
        /// Checkouts the specified recursive.
        /// </summary>
        /// <param name="recursive">if set to <c>true</c> operation is recursive otherwise non-recursive.</param>
        void CheckOut(bool recursive);
        /// <summary>
        /// Undoes the check out.
        /// </summary>
        /// <param name="recursive">if set to <c>true</c> operation is recursive otherwise non-recursive.</param>
        void UndoCheckOut(bool recursive);
        /// <summary>
        /// Checkins the specified recursive.
        /// </summary>
        /// <param name="recursive">if set to <c>true</c> operation is recursive otherwise non-recursive.</param>
        /// <param name="keepCheckOut">if set to <c>true</c> [keep check out].</param>
        void CheckIn(bool recursive, bool keepCheckOut);

        /// <summary>
        /// Assembles the specified element.
        /// </summary>
        void Assemble();

        /// <summary>
        /// Gets the changed source files for specified node.
        /// </summary>
        /// <param name="controllersNode">The controllers node.</param>
        /// <returns></returns>
        List<Document> GetChangedSourceFiles(TreeNode controllersNode);
    }

    /// <summary>
    /// Represents states of backend element (nonlocked, locked, lockedByAnotherUser)
    /// </summary>
    internal enum LockedState
    {
        /// <summary>
        /// This element in nonlocked state (default state) 
        /// </summary>
        NonLocked,
        
        /// <summary>
        /// This element in locked state (locked to local user)
        /// </summary>
        Locked,
        
        /// <summary>
        /// This element in locked state (locked to another user)
        /// </summary>
        LockedByAnotherUser
    }

    /// <summary>
    /// Represents avaliable operations for backend element: none, open, getLastestVersion, checkin, checkout, checkoutRecursive, undoCheckout, updateReferences, delete, preivew, promotePageObject
    /// </summary>
    [Flags]
    public enum StandartOperations
    {
        /// <summary>
        /// Equal none operations
        /// </summary>
        None = 0,        
        /// <summary>
        /// Open piece of format code in VS.NET
        /// </summary>
        Open = 1,
        /// <summary>
        /// Get the last version of element 
        /// </summary>
        GetLatestVersion = 2,
        /// <summary>
        /// Checkin
        /// </summary>
        Checkin = 4,
        /// <summary>
        /// Checkout
        /// </summary>
        Checkout = 8,
        /// <summary>
        /// Checkout recursive
        /// </summary>
        CheckoutRecursive = 16,
        /// <summary>
        /// Undo checkout
        /// </summary>
        UndoCheckout = 32,
        /// <summary>
        /// Update references
        /// </summary>
        UpdateReferences = 64,
        /// <summary>
        /// Preview
        /// </summary>
        Preview = 128,
        /// <summary>
        /// Delete
        /// </summary>
        Delete = 256,
        /// <summary>
        /// Promote page object
        /// </summary>
        PromoteToTemplateLevel = 512,
        /// <summary>
        /// Open element info page
        /// </summary>
        OpenElementInBackend = 1024,
        /// <summary>
        /// Open element's articles list page
        /// </summary>
        OpenArticlesListInBackend = 2048,
        /// <summary>
        /// Open live front end element
        /// </summary>
        OpenLiveFrontEnd = 4096,
        /// <summary>
        /// Open stage front end element
        /// </summary>
        OpenStageFrontEnd = 8192,
        /// <summary>
        /// Open format history element
        /// </summary>
        OpenFormatHistory = 16384,
        /// <summary>
        /// Set default value for thecolumn
        /// </summary>
        SetDefaultValue = 32768,
        /// <summary>
        /// Create like element (page or template)
        /// </summary>
        CreateLike = 65536,
        /// <summary>
        /// Assemble element (page)
        /// </summary>
        Assemble = 131072,
        /// <summary>
        /// Open web.config
        /// </summary>
        OpenWebConfig = 262144,
        /// <summary>
        /// Update app_folders element (virtual root)
        /// </summary>
        UpdateAppFolders = 524288
    }
    
    /// <summary>
    /// Represents image indexes for treeView imageList
    /// </summary>
    enum TreeViewImageIndex
    {
        Folder = 0,
        FolderOpen = 1,
        Connection = 2,
        SITE_Live = 3,
        SITE_Live_Locked = 4,
        SITE_Live_LockedBy = 5,
        SITE_Stage = 6,
        SITE_Stage_Locked = 7,
        SITE_Stage_LockedBy = 8,
        PAGE_TEMPLATE = 9,
        PAGE_TEMPLATE_Locked = 10,
        PAGE_TEMPLATE_LockedBy = 11,
        PAGE = 12,
        PAGE_Locked = 13,
        PAGE_LockedBy = 14,
        OBJECT_1 = 15,
        OBJECT_1_Locked = 16,
        OBJECT_1_LockedBy = 17,
        OBJECT_2 = 18,
        OBJECT_2_Locked = 19,
        OBJECT_2_LockedBy = 20,
        OBJECT_3 = 21,
        OBJECT_3_Locked = 22,
        OBJECT_3_LockedBy = 23,
        OBJECT_4 = 24,
        OBJECT_4_Locked = 25,
        OBJECT_4_LockedBy = 26,
        OBJECT_5 = 27,
        OBJECT_5_Locked = 28,
        OBJECT_5_LockedBy = 29,
        OBJECT_6 = 30,
        OBJECT_6_Locked = 31,
        OBJECT_6_LockedBy = 32,
        OBJECT_7 = 33,
        OBJECT_7_Locked = 34,
        OBJECT_7_LockedBy = 35,
        OBJECT_8 = 36,
        OBJECT_8_Locked = 37,
        OBJECT_8_LockedBy = 38,
        OBJECT_9 = 39,
        OBJECT_9_Locked = 40,
        OBJECT_9_LockedBy = 41,
        OBJECT_FORMAT = 42,
        OBJECT_FORMAT_Locked = 43,
        OBJECT_FORMAT_LockedBy = 44,
        Code_Behind = 45,
        Code_Behind_Locked = 46,
        Code_Behind_LockedBy = 47,
        Presentation = 48,
        Presentation_Locked = 49,
        Presentation_LockedBy = 50,
        Field = 51
    }
}
