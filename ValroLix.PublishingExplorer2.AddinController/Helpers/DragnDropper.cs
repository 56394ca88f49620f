/*
 * Handles a tree node dropped into the active text editor. The static DoDrop makes an instance
 * that captures the dragged node, the DTE and the active TextDocument, then runs the instance
 * DoDrop. That method checks CanDrop, chooses a snippet by document kind and by whether the node
 * is a field, and inserts it at the caret. A refused or unusable drop undoes the editor's own
 * pending change instead. Because activeDocument is set only when a document is open,
 * CurrentDocumentType is read only after CanDrop has confirmed that a document exists.
 */
using EnvDTE;
using EnvDTE80;
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ValroLix.PublishingExplorer2.AddinController.Controllers;

namespace ValroLix.PublishingExplorer2.AddinController.Helpers
{
	internal class DragnDropper
	{
	    /// <summary>
	    /// Kind of editor document, taken from its file path; None yields no snippet.
	    /// </summary>
	    enum DocumentType
	    {
	        CodeBehind,
	        Presentation,
	        None
	    }

		TreeNode dragDropNode;
		/// <summary>
		/// Null when no document was active at construction; DoDrop refreshes it after
		/// ProcessKeyPressedInDocument.
		/// </summary>
		TextDocument activeDocument;
        DTE dte;

		private DragnDropper(TreeNode dragDropNode)
		{
			this.dragDropNode = dragDropNode;

            dte = AddinManager.Instance.Solution.DTE;
		    if (dte.ActiveDocument != null)
		    {
		        activeDocument = ((TextDocument) dte.ActiveDocument.Object("TextDocument"));
		    }
		}

	    /// <summary>
	    /// "Ctl.ascx.cs" contains ".ascx." and is CodeBehind; "Ctl.ascx" ends with ".ascx" and is
	    /// Presentation; anything else, including "Ctl.ASCX" since both checks are case-sensitive,
	    /// is None.
	    /// </summary>
	    private DocumentType CurrentDocumentType
	    {
	        get
	        {
                DocumentType retVal = DocumentType.None;

	            string docFullPath = activeDocument.Parent.FullName;

                if (docFullPath.Contains(".ascx."))
                {
                    retVal = DocumentType.CodeBehind;
                }
                else if (docFullPath.EndsWith(".ascx"))
                {
                    retVal = DocumentType.Presentation;
                }

                return retVal;
	        }
	    }

        /// <summary>
        /// Walks up until a parent's Text equals groupNodeName and returns the ancestor directly
        /// below it, or null if none matches. For Root\Sites\SiteA\Pages\P with "Sites" it returns
        /// the SiteA node.
        /// </summary>
        private static TreeNode GetParentOnLevel(TreeNode node, string groupNodeName)
        {
            TreeNode dragDropGroupNode = node;

            while (dragDropGroupNode.Parent != null && dragDropGroupNode.Parent.Text != groupNodeName)
            {
                dragDropGroupNode = dragDropGroupNode.Parent;
            }

            return (dragDropGroupNode.Parent != null && dragDropGroupNode.Parent.Text == groupNodeName) ? dragDropGroupNode : null;
        }

        /// <summary>
        /// Должно ли быть разрешено перетаскивание: оба элемента либо страницы одного сайта и либо объекты одного сайта.
        /// Если перетаскиваемый элемент - поле, то источник перзентации должен принадлежать источнику того формата, в котором находится дроп
        /// <param name="formatNode">Формат-источник для перетаскивания</param>
        /// </summary>
        private bool CanDrop(TreeNode formatNode)
        {
            // A field node is matched by its grandparent against the format node's
            // great-grandparent.
            if (dragDropNode.FullPath.Contains(" Object Fields\\"))
            {
                return dragDropNode.Parent.Parent == formatNode.Parent.Parent.Parent;
            }

            string siteRoot = "Sites";
            
            TreeNode dragSiteNode = GetParentOnLevel(dragDropNode, siteRoot);
            TreeNode dropSiteNode = GetParentOnLevel(formatNode, siteRoot);

            // Two null results also compare equal, so nodes outside every "Sites" group count as
            // the same site.
            bool canDrop = dragSiteNode == dropSiteNode;

            if (canDrop)
            {
                //Из объекта перетаскивать можно только в объекты
                //Из страниц можно как в страницы, так и в объекты
                string pageFolderName = @"\Page Objects\";
                
                bool isDragFromPage = dragDropNode.FullPath.Contains(pageFolderName);
                bool isDropToPage = formatNode.FullPath.Contains(pageFolderName);

                string templatePagesFolderName = @"Template Pages";
                TreeNode dragTemplatePageNode = GetParentOnLevel(dragDropNode, templatePagesFolderName);
                TreeNode dropTemplatePageNode = GetParentOnLevel(formatNode, templatePagesFolderName);

                // Drops from outside a page folder are always allowed; from a page folder, the
                // target must be in a page folder with the same "Template Pages" ancestor, where
                // both being null also matches.
                canDrop = !(isDragFromPage) || (isDropToPage  && dragTemplatePageNode == dropTemplatePageNode);
            }

            return canDrop;
        }

		/// <summary>
		/// True only when the active document's relative path resolves to a tree node whose Tag is
		/// a FormatController whose parent is not locked by another user, and the structural
		/// CanDrop(formatNode) also passes.
		/// </summary>
		private bool CanDrop()
		{
			bool canDrop = false;

            // Получение текущего формата
		    if (dragDropNode != null && activeDocument != null)
		    {
		        string rp = AddinManager.Instance.GetActiveDocumentRelativePath();

                if (!string.IsNullOrEmpty(rp))
                {
                    TreeNode formatNode = TreeStateSaver.GetTreeNodeByPath(rp);
                    if (formatNode != null)
                    {
                        //формат должен быть открыт на редактирование
                        canDrop = formatNode.Tag is FormatController
                                     &&
                                     ((FormatController) formatNode.Tag).ParentController.Locked !=
                                     LockedState.LockedByAnotherUser;
                        if (canDrop)
                        {
                            //для дропа должны совпадать оба элемента objects или обе элемента pages
                            //и формат, в котором мы дропаем должен быть открыт на редактирование
                            canDrop = CanDrop(formatNode);
                        }
                    }
                }
		    }
		    return canDrop;
		}

		private void DoDrop()
		{
            // Suppressed for the whole drop; the finally below resets it, after an exception too.
            dte.SuppressUI = true;
            try
            {
			if (CanDrop())
			{
                TextSelection textSelection = activeDocument.Selection;
                VirtualPoint currentPoint = textSelection.ActivePoint;
			    int line = currentPoint.Line;
			    int lineCharOffset = currentPoint.LineCharOffset;

			    // The field test uses the parent node's Name, compared in upper case, not its
			    // Text.
			    bool isField = dragDropNode.Parent.Name.ToUpper().Contains("FIELDS");

			    string insertString = string.Empty;

			    switch (CurrentDocumentType)
			    {
			        case DocumentType.CodeBehind:
			            insertString = isField
			                               ? "Field(((DataRow)(this.Data.Rows[e.Item.ItemIndex])), \"{0}\")"
			                               : "ShowObject(\"{0}\", this);";
			            break;
			        case DocumentType.Presentation:
			            insertString = isField
			                               ? "<%# Field(((DataRowView)(Container.DataItem)), \"{0}\")%>"
			                               : "<qp:placeholder calls=\"{0}\" runat=\"server\"/>";
			            break;
			    }
                if (!string.IsNullOrEmpty(insertString))
				{
					// Fields insert the node's Name; other nodes insert the FullElementName of
					// their Tag, which must be an IController for the cast to succeed.
					string fullInsert = string.Format(insertString, 
                        isField ? dragDropNode.Name : ((IController)dragDropNode.Tag).FullElementName);

				    // The read-only attribute is read here, before ProcessKeyPressedInDocument,
				    // and again below; either read being read-only undoes the insertion.
				    bool isDocReadOnlyBeforeActivate = (File.GetAttributes(activeDocument.Parent.FullName) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly;

                    bool processKeyPressed = AddinManager.Instance.ProcessKeyPressedInDocument();
                    // Re-read after the call so later edits go to whichever document is active
                    // now.
                    if (dte.ActiveDocument != null)
                    {
                        activeDocument = ((TextDocument) dte.ActiveDocument.Object("TextDocument"));
                    }

		            try
		            {
				        // A missing selection, or a COM failure while reading it, undoes the
				        // pending change and ends the drop.
				        if (activeDocument.Selection == null)
				        {
                            activeDocument.Parent.Undo();
                            return;
				        }
		            }
		            catch (COMException)
		            {
                        activeDocument.Parent.Undo();
                        return;
		            }

                    //Файл только для чтения (до или после активации) => вставку откатываем
                    if (isDocReadOnlyBeforeActivate ||
                        (File.GetAttributes(activeDocument.Parent.FullName) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                    {
                        activeDocument.Parent.Undo();
                        activeDocument.Selection.MoveToLineAndOffset(line, lineCharOffset - 1, false);
                        return;
                    }

                    // When the key press was processed, the document is reactivated and the caret
                    // is put back at the remembered point, falling back to the document end if
                    // that point is out of range; otherwise one character left of the caret is
                    // deleted.
                    if (processKeyPressed)
                    {
                        try
                        {
                            activeDocument.Parent.Activate();
                            activeDocument.Selection.SelectAll();
                            activeDocument.Selection.MoveToLineAndOffset(line, lineCharOffset, false);
                        }
                        catch (ArgumentException)
                        {
                            activeDocument.Selection.EndOfDocument(false);
                        }
                    }
                    else
                    {
                        //Обработка пустого документа - вставка html-коды с закрывающим символом '<'... Подтерание...
					    activeDocument.Selection.DeleteLeft(1);
                    }

						// CollapseToEnd leaves the caret just after the inserted text.
						activeDocument.Selection.Insert(fullInsert, (int)vsInsertFlags.vsInsertFlagsCollapseToEnd);
					
				}
				else
				{
					activeDocument.Parent.Undo();
				}
			}
			else if (activeDocument != null)
			{
				 // Any refused drop undoes what the editor already inserted; with no document
				 // open there is nothing to undo.
				 activeDocument.Parent.Undo();
			}
            }
            finally
            {
                dte.SuppressUI = false;
            }
		}

        /// <summary>
        /// Entry point: each call builds a fresh instance, so the captured document and node never
        /// carry over between drops.
        /// </summary>
        public static void DoDrop(TreeNode dragDropNode)
        {
            new DragnDropper(dragDropNode).DoDrop();
        }
	}
}
