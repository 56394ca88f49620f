using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace ValroLix.PublishingExplorer2.AddinController.Helpers
{
	/// <summary>
	/// Утилиты для упрощения работы с каталогами
	/// </summary>
	internal static class DirectoryHelper
	{
		/// <summary>
		/// Written by the worker thread and polled by the caller without locking; reset to false
		/// before each threaded attempt.
		/// </summary>
		private static bool deleteDirectoryComplete;

		/// <summary>
		/// Clears read-only and other attributes on the folder and every file below it so a
		/// recursive delete is not refused; files that cannot be changed are skipped.
		/// </summary>
		private static void PrepareDirectoryForDelete(string folderPath)
		{
			DirectoryInfo di = new DirectoryInfo(folderPath);
            di.Attributes = FileAttributes.Normal;

            string[] fis = Directory.GetFiles(folderPath, "*.*", SearchOption.AllDirectories);
        	foreach (string s in fis)
        	{
        		try
        		{
        			File.SetAttributes(s, FileAttributes.Normal);
        		}
        		catch
        		{
        		}
        	}
		}

		/// <summary>
		/// Retries every 100 ms until the folder is gone, so it never returns while any file stays
		/// locked; only IO and access errors are swallowed.
		/// </summary>
		private static void DeleteDirectory(object folderPath)
		{
			string fp = folderPath.ToString();
			while (Directory.Exists(fp))
			{
				try
				{
					Directory.Delete(fp, true);
				}
				catch (IOException)
				{
					Thread.Sleep(100);
				}
				catch (UnauthorizedAccessException)
				{
					Thread.Sleep(100);
				}
			}
			deleteDirectoryComplete = true;
		}

		/// <summary>
		/// With tryOnLock the caller blocks in the retry loop; otherwise the loop runs on a worker
		/// thread and the user is asked whether to keep waiting.
		/// </summary>
		private static void DeleteDirectory(string folderPath, bool tryOnLock)
		{
			if (tryOnLock)
			{
				DeleteDirectory(folderPath);
			}
			else
			{
				deleteDirectoryComplete = false;
				Thread thread = new Thread(new ParameterizedThreadStart(DeleteDirectory));
				thread.Start(folderPath);
				// Polls 20 times at 500 ms, so the user waits about 10 seconds before the dialog
				// appears.
				for (int i = 0; i < 20; i++)
				{
					if (!deleteDirectoryComplete)
					{
						Thread.Sleep(500);
					}
				}
				if (!deleteDirectoryComplete)
				{
					if (DialogResult.Cancel == MessageBox.Show(string.Format("Unable to delete folder '{0}'.\nSome files may be locked.\nTry again?", folderPath),
					                                 "Error", MessageBoxButtons.OKCancel, MessageBoxIcon.Question))
					{
						// Cancel stops the worker, leaving the folder partly deleted.
						thread.Abort();
					}
					else
					{
						// OK stops this worker and starts a new one, so only one worker runs.
						thread.Abort();
						DeleteDirectory(folderPath, tryOnLock);
					}
				}
			}
		}

		/// <summary>
		/// Удаление директории
		/// </summary>
		/// <param name="folderPath">Путь к папке, которую удаляем</param>
		public static void DeleteFolder(string folderPath)
		{
			DeleteFolder(folderPath, true);
		}

		#region Public methods

		/// <summary>
		/// Удаление директории
		/// </summary>
		/// <param name="folderPath">Путь к папке, которую удаляем</param>
		/// <param name="tryOnLock">true - не показывать диалог, если удаляемая папка заблокирована процессом</param>
		public static void DeleteFolder(string folderPath, bool tryOnLock)
		{
			// A missing folder is a no-op.
			if (Directory.Exists(folderPath))
			{
				PrepareDirectoryForDelete(folderPath);
				DeleteDirectory(folderPath, tryOnLock);
			}
		}

		/// <summary>
		/// Очитска диркетории
		/// </summary>
		/// <param name="folderPath">Путь к папке, которую удаляем</param>
		public static void ClearFolder(string folderPath)
		{
			if (Directory.Exists(folderPath))
			{
				// Subfolders are removed with the blocking retry loop, so a locked file below
				// stalls this call indefinitely.
				PrepareDirectoryForDelete(folderPath);

				//Удаление папок
				string[] subdirs = Directory.GetDirectories(folderPath);
				foreach (string subdir in subdirs)
				{
					DeleteDirectory(subdir);
				}

				//Удаление файлов
				string[] subfiles = Directory.GetFiles(folderPath);
				foreach (string subfile in subfiles)
				{
					// Unlike subfolders, a locked top-level file throws here.
					File.Delete(subfile);
				}
			}
		}

		/// <summary>
		/// Перенос папки
		/// </summary>
		/// <param name="sourceDirName">Путь папки-источника</param>
		/// <param name="destDirName">Путь папки-назначения</param>
		/// <param name="progress">Для отображения прогресса</param>
		public static void Move(string sourceDirName, string destDirName, Progress progress)
		{
			// A null progress selects the silent blocking delete and skips progress
			// initialisation.
			bool tryOnLock = (progress == null);
			bool hasError = false;
			if (CanMove(sourceDirName, destDirName))
			{
				if (!tryOnLock)
				{
					int allFilesCount = Directory.GetFiles(sourceDirName, "*.*", SearchOption.AllDirectories).Length;
					// Two extra steps cover the destination delete and completion, e.g. 10 files
					// gives 12 steps.
					AddinManager.Instance.Progress.Initialize(allFilesCount + 2);
				}

				// Any existing destination is removed before copying, so its old contents are
				// lost.
				DeleteFolder(destDirName, tryOnLock);
				AddinManager.Instance.Progress.Next();

				try
				{
					// The source is deleted only after the copy returns; a file that cannot be
					// copied (a too-long path, a locked file) rolls back the destination and leaves
					// the source.
					CopyDir(sourceDirName, destDirName, progress);
					DeleteFolder(sourceDirName, tryOnLock);
				}
				catch (IOException)
				{
					DeleteFolder(destDirName, tryOnLock);
					hasError = true;
				}
				if (!tryOnLock)
				{
					AddinManager.Instance.Progress.Complete();
				}
			}
			else
			{
				hasError = true;
			}

			if (hasError)
			{
				throw new ArgumentException(string.Format("Unable to move to destination directory: '{0}'", destDirName));
			}
		}

		/// <summary>
		/// Перенос папки
		/// </summary>
		/// <param name="sourceDirName">Путь папки-источника</param>
		/// <param name="destDirName">Путь папки-назначения</param>
		public static void Move(string sourceDirName, string destDirName)
		{
			Move(sourceDirName, destDirName, null);
		}
		#endregion

		#region Private methods

		/// <summary>
		/// Copies folders depth first, then files; a file that cannot be copied stops the copy with
		/// its exception.
		/// </summary>
		private static void CopyDir(string sourceDirName, string destDirName, Progress progress)
		{
			Directory.CreateDirectory(destDirName);
			string[] subdirs = Directory.GetDirectories(sourceDirName);
			foreach (string subdir in subdirs)
			{
				string subdirname = Path.GetFileName(subdir);
				string destSubDirName = Path.Combine(destDirName, subdirname);
				Directory.CreateDirectory(destSubDirName);

				string subSourceDirName = Path.Combine(sourceDirName, subdirname);
				CopyDir(subSourceDirName, destSubDirName, progress);
			}

			string[] subfiles = Directory.GetFiles(sourceDirName);
			foreach (string subfile in subfiles)
			{
				string subfilename = Path.GetFileName(subfile);
				File.Copy(subfile, Path.Combine(destDirName, subfilename));
				AddinManager.Instance.Progress.Next();
			}
		}

		/// <summary>
		/// Refuses when either path is the other or lies inside it; separators are appended so
		/// "C:\a" is not taken as containing "C:\ab". The comparison ignores case, following the
		/// Windows file system.
		/// </summary>
		public static bool CanMove(string sourceDirName, string destDirName)
		{
			char dsc = Path.DirectorySeparatorChar;
			sourceDirName = sourceDirName.TrimEnd(dsc);
			destDirName = destDirName.TrimEnd(dsc);

			return !(string.Concat(sourceDirName, dsc).StartsWith(string.Concat(destDirName, dsc), StringComparison.OrdinalIgnoreCase) ||
					string.Concat(destDirName, dsc).StartsWith(string.Concat(sourceDirName, dsc), StringComparison.OrdinalIgnoreCase));
		}
		#endregion
	}
}
