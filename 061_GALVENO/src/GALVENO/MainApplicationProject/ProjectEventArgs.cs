/*
 * Payload of flags, file names and a recent-file list, passed to subscribers of LoadProjectEvent
 * and SaveProjectEvent.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using RecentFiles;

namespace GALVENO.MainApplicationProject
{
	public class ProjectEventArgs : EventArgs
	{
		public ProjectEventArgs()
		{
			// The list is created here and has a private setter, so RecentFileList is never null
			// and callers add to it rather than replace it.
			RecentFileList = new List<ProjectFilesInfo>();
		}
		
		public bool IsProjectClosing { get; set; }

		public bool Cancel { get; set; }

		public bool IsNewProject { get; set; }

		public bool IsOpening { get; set; }

		public bool CanSave { get; set; }

		public bool IsMainApplication { get; set; }

		public List<ProjectFilesInfo> RecentFileList { get; private set; }

		public string FileNameUri { get; set; }

		public string CurrentFileName { get; set; }
	}
}
