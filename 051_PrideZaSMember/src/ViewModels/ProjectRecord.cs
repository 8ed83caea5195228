/*
 * Holds a project's country code, path, and created and modified times, and turns each time into
 * short and long display strings on every read of those properties.
 */
namespace PrideZa.SMember.ViewModels
{
	using System;
	using GALVENO;

	public class ProjectRecord
	{
		public ProjectRecord()
		{
		}

		public CountryCode Code { get; set; }

		public DateTime Created { get; set; }

		public string CreatedShort
		{
			get { return this.Created.ToIdeaShortString(); }
		}

		public string CreatedLong
		{
			get { return this.Created.ToIdeaString(); }
		}

		public DateTime Modified { get; set; }

		public string ModifiedShort
		{
			get { return this.Modified.ToIdeaShortString(); }
		}

		public string ModifiedLong
		{
			get { return this.Modified.ToIdeaString(); }
		}

		public string Path { get; set; }
	}
}
