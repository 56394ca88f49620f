/*
 * Controls a site node. It holds the site's data row, finds the matching Visual Studio project by
 * its folder path under the solution, and works through the template child nodes to delete files,
 * collect changed documents and regenerate page sources. Loading goes through a SiteLoader. Before
 * references, app folders or latest versions are refreshed, the loader is given the bin DLL list
 * and app folder list fetched from the web service. Assembly hands the Templates and
 * Template_Pages tables of the site row's DataSet to SiteAssembler.
 */
#region using and pragma
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using EnvDTE;
using ValroLix.PublishingExplorer2.AddinController.Assemblers;
using ValroLix.PublishingExplorer2.AddinController.Loaders;
#endregion

namespace ValroLix.PublishingExplorer2.AddinController.Controllers
{
	internal class SiteController : ControllerBase
	{
		private SiteLoader loader;
		private TablesCreator tablesCreator;

		public TablesCreator TablesCreator
		{
			get
			{
				return tablesCreator;
			}
		}

		/// <summary>
		/// Кеширующий набор данных (временный фикс - для передачи CS в IMacrosCollection при компиляции).
		/// </summary>
		public DataSet CacheDataSet
		{
			get
			{
				// This is the DataSet that owns the site row; Assemble reads Templates and
				// Template_Pages from this same set.
				return dr.Table.DataSet;
			}
		}

		public short SiteId
		{
			get
			{
				// Convert.ToInt16 throws OverflowException for a SITE_ID outside the short range.
				return Convert.ToInt16(dr["SITE_ID"]);
			}
		}

		public SiteController(DataRow dr, SiteLoader loader)
		{
			// dr has to be assigned before TablesCreator is built, because CacheDataSet reads it.
			this.dr = dr;
			this.loader = loader;
			this.tablesCreator = new TablesCreator(CacheDataSet);
		}

		static string GetProjectPath(string siteName)
		{
			return string.Format(@"{0}\Sites\{1}\", AddinManager.Instance.SolutionPath, siteName);
		}

		public string ProjectPath
		{
			get
			{
				// For SITE_ID 3 this is the solution path plus \Sites\Site3\, with a trailing
				// backslash. GetProject compares project file names against this exact string.
				return GetProjectPath(string.Format("Site{0}",dr["SITE_ID"].ToString()));
			}
		}

		public Project GetProject()
		{
			// Returns null when no project in the solution has that file name.
			foreach (Project project in AddinManager.Instance.Solution.Projects)
			{
				if (project.FileName == this.ProjectPath)
				{
					return project;
				}
			}
		
			return null;
		}

		public static SiteController GetSiteController(TreeNode node)
		{
			SiteController controller = null;
			if (node != null)
			{
				TreeNode siteNode = node;
				// The walk starts at the node itself, so a site node gives its own controller. The
				// result is null when no node up the chain carries a SiteController.
				while (siteNode != null && !(siteNode.Tag is SiteController))
					siteNode = siteNode.Parent;
				if (siteNode != null)
					controller = (SiteController) siteNode.Tag;
			}
			return controller;
		}

		protected override void Delete()
		{
			// Each template's source files are deleted before the site node is taken out of the
			// tree.
			foreach (TreeNode templateNode in hierarchyElement.Nodes["Templates"].Nodes)
			{
				ElementController childController = templateNode.Tag as ElementController;
				if (childController != null)
					childController.DeleteOnlySourceFiles();
			}

			if (hierarchyElement != null)
			{
				hierarchyElement.Remove();
				hierarchyElement = null;
			}
		}

		public override void GetLatestVersion(bool recursive)
		{
			// The loader's reference and app folder lists are refreshed from the web service
			// before the base refresh runs.
			loader.SetSiteReferences(WebService.GetBinDlls(Id));
			loader.SetSiteAppFolders(WebService.GetAppFolders(Id));
			base.GetLatestVersion(recursive);
			// Only a non-recursive refresh regenerates the source files of every page under every
			// template.
			if (!recursive)
			{
				// restore design connection
				foreach (TreeNode templateNode in hierarchyElement.Nodes["Templates"].Nodes)
					foreach (TreeNode pageNode in templateNode.Nodes["Template Pages"].Nodes)
					{
						ElementController childController = pageNode.Tag as ElementController;
						if (childController != null)
							childController.RecreateSourceFiles(false);
					}
			}
		}

		protected override void Reload(bool needFullReload, bool acceptChanges)
		{
			// Only a full reload does anything: progress is completed, the accept-changes flag is
			// passed on, and the loader reloads from the site row.
			if (needFullReload)
			{
				AddinManager.Instance.Progress.Complete();
				loader.SetAcceptChanges(acceptChanges);
				loader.Load(dr);
			}
		}

		protected override void ChangeSolutionItemName()
		{
		}

		public override void CreateSourceFiles()
		{
		}

		public override StandartOperations AllowGroupStandartOperation()
		{
			return StandartOperations.UpdateReferences | StandartOperations.UpdateAppFolders | base.AllowGroupStandartOperation();
		}

		public override StandartOperations AllowStandartOperation()
		{
			return StandartOperations.CheckoutRecursive | StandartOperations.OpenWebConfig | base.AllowStandartOperation();
		}

		public void UpdateReferences()
		{
			loader.SetSiteReferences(WebService.GetBinDlls(Id));
			loader.UpdateReferences(this.GetProject());
		}

		public void UpdateAppFolders()
		{
			loader.SetSiteAppFolders(WebService.GetAppFolders(Id));
			loader.UpdateAppFolders(this.GetProject());
		}

		#region IController Members
		public override bool CanDragDrop
		{
			get
			{
				return false;
			}
		}

		public override int ImageIndex
		{
			get
			{
				int imageIndex = 0;
				if (BrowsablePresentation != null)
				{
					bool isLive = dr["IS_LIVE"] != DBNull.Value && dr["IS_LIVE"].ToString() == "1";
					string imageIndexString = BrowsablePresentation.SqlTableName + (isLive ? "_Live" : "_Stage");

					switch (Locked)
					{
						case LockedState.Locked:
							imageIndexString += "_Locked";
							break;
						case LockedState.LockedByAnotherUser:
							imageIndexString += "_LockedBy";
							break;
					}

					// The name is built as table name, then "_Live" or "_Stage", then an optional
					// lock suffix, for example "SITE_Live_Locked"; Enum.Parse throws if no such
					// member exists, so the null check never applies.
					object parsedImageIndex = Enum.Parse(typeof(TreeViewImageIndex), imageIndexString);
					if (parsedImageIndex != null)
						imageIndex = (int) parsedImageIndex;
				}

				return imageIndex;
			}
		}

		public override void Assemble()
		{
			// The web service comes from the connection controller found above this node in the
			// tree.
			ProgressWebService.ProgressClient webService = ConnectionController.GetConnectionController(hierarchyElement).WebService;
			DataTable templatesTable = dr.Table.DataSet.Tables["Templates"];
			DataTable templatePagesTable = dr.Table.DataSet.Tables["Template_Pages"];
			SiteAssembler.Assemble(webService, templatesTable, templatePagesTable, hierarchyElement);
		}

		public override List<Document> GetChangedSourceFiles(TreeNode controllersNode)
		{
			List<Document> documents = new List<Document>();
			// Only children of the Templates node are visited, and null or empty lists from them
			// are skipped.
			foreach (TreeNode templateNode in controllersNode.Nodes["Templates"].Nodes)
			{
				ElementController childController = templateNode.Tag as ElementController;
				if (childController != null)
				{
					List<Document> childDocuments = childController.GetChangedSourceFiles(templateNode);
					if (childDocuments != null && childDocuments.Count > 0)
						documents.AddRange(childDocuments);
				}
			}
			return documents;
		}

		#endregion
	}
}
