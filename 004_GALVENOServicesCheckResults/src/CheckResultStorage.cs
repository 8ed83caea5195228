namespace GALVENO.Services.CheckResults
{
	using System;
	using System.Collections;
	using CI.Common.Tools;

	using Perst;
    using System.Collections.Generic;
    using CI.DataModel;

    using PrideZa.Diagnostics;

	/// <summary>
	/// Check result storage
	/// </summary>
	internal class CheckResultStorage : Persistent, ICheckResultStorage
	{
		/// <summary>
		/// logging
		/// </summary>
		[NonSerialized]
		private IIdeaLogger ideaLogger;

		/// <summary>
		/// Gets the result object index base on element-load-type key index
		/// </summary>
		private MultiFieldIndex<CheckResult1DKey> memberLcIndex;

		/// <summary>
		/// Gets the result object index base on load-element-type key index
		/// </summary>
		private MultiFieldIndex<CheckResult1DKey> lcMemberIndex;

		/// <summary>
		/// Indicates whether the storage is disposed
		/// </summary>
		[NonSerialized]
		private bool disposed;

		/// <summary>
		/// The file name of storage database.
		/// </summary>
		[NonSerialized]
		private string dbFileName;

		/// <summary>
		/// Version of the storage
		/// </summary>
		private int Version;

		internal CheckResultStorage(Perst.Storage db) : base(db)
		{
			// Created again in OnLoad because the field is not serialized and is null after
			// loading.
			ideaLogger = IdeaDiagnostics.GetLogger(@"results.checkresultsorage");
			Init(db);
		}
		
		/// <summary>
		/// Init index
		/// </summary>
		private void  Init(Perst.Storage db)
		{
			// Both indices are unique over member, check type and loading, in two orders, so
			// member lookups and loading lookups can each use a prefix range.
			this.memberLcIndex = db.CreateFieldIndex<CheckResult1DKey>(new string[] { "memberKey", "checkType", "loadingKey" }, true);
			this.lcMemberIndex = db.CreateFieldIndex<CheckResult1DKey>(new string[] { "loadingKey", "memberKey", "checkType" }, true);

			// A new root is stamped with the current version, so CheckVersion leaves a new file
			// untouched.
			Version = (int)GALVENO.Services.CheckResults.CheckresultStorageVersion.Current;
		}

		/// <summary>
		/// Restores the logger after the object is loaded
		/// </summary>
		public override void OnLoad()
		{
			// Objects loaded from the file skip the constructor, so the logger is restored here.
			if (ideaLogger == null)
			{
				ideaLogger = IdeaDiagnostics.GetLogger(@"results.checkresultsorage");
			}
			base.OnLoad();
		}

		/// <summary>
		/// Gets or sets the file name of storage database.
		/// </summary>
		internal string DbFileName
		{
			get
			{
				return this.dbFileName;
			}
			set
			{
				this.dbFileName = value;
			}
		}

		/// <summary>
		/// Gets all Check result data store
		/// </summary>
		public IEnumerable<CheckResult1DKey> CheckResult1D
		{
			get
			{
				return memberLcIndex;
			}
		}

		/// <summary>
		/// Gets the specified check base result
		/// </summary>
		/// <param name="checkType">Type of check class</param>
		/// <param name="element">1D structural element</param>
		/// <param name="loading">Load case</param>
		/// <returns>Interface of requested result</returns>
		public ICheckResult1DKey GetResult1D(Type checkType, IModelItem element, IModelItem loading)
		{
			// The key order must match the field order of memberLcIndex: member, check type,
			// loading.
			return this.memberLcIndex.Get(new Key(new object[] { CheckResultTools.GetMember1DKey(element), checkType.GUID, CheckResultTools.GetLoadingKey(loading) }));
		}

		/// <summary>
		/// Gets the specified check base result
		/// </summary>
		/// <param name="checkType">Type of check class</param>
		/// <param name="element">1D structural element</param>
		/// <param name="loading">Load case</param>
		/// <returns>Interface of requested result</returns>
		public ICheckResult1DKey GetResult1D(Guid checkType, IModelItem element, IModelItem loading)
		{
			return this.memberLcIndex.Get(new Key(new object[] { CheckResultTools.GetMember1DKey(element), checkType, CheckResultTools.GetLoadingKey(loading) }));
		}

		/// <summary>
		/// Gets the check result example based on the selector
		/// </summary>
		/// <param name="example">Index selector</param>
		/// <returns>Array of check results</returns>
		public ICheckResults GetResultsByExample(ICheckResult1DKey example)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Add result object into data store
		/// </summary>
		/// <param name="results">Collection of check results<see cref="ICheckResults"/></param>
		public void Add(ICheckResults results)
		{
			// A failing Put throws partway through, leaving earlier items stored and the failing
			// one possibly in one index only.
			foreach (CheckResult1DKey item in results.Results)
			{
				// Put returns false when the key already exists in the unique index.
				if (!this.memberLcIndex.Put(item))
				{
					throw new ArgumentException("Cannot add results into storage");
				}
				if (!this.lcMemberIndex.Put(item))
				{
					throw new ArgumentException("Cannot add results into storage");
				}
			}
		}

		/// <summary>
		/// Add result object into data store
		/// </summary>
		/// <param name="result">Check result <see cref="ICheckResult1DKey"/></param>
		public void Add(ICheckResult1DKey result)
		{
			// A result that is not a CheckResult1DKey becomes null after the cast.
			if (!this.memberLcIndex.Put((result as CheckResult1DKey)))
			{
				throw new ArgumentException("Cannot add results into storage");
			}
			if (!this.lcMemberIndex.Put((result as CheckResult1DKey)))
			{
				throw new ArgumentException("Cannot add results into storage");
			}
		}

		public void AddOrReplace(ICheckResult1DKey result)
		{
			// Each index is looked up with the key in its own field order.
			ICheckResult1DKey results1 = this.memberLcIndex.Get(new Key(new object[] { result.MemberKey, result.CheckType, result.LoadingKey }));
			ICheckResult1DKey results2 = this.lcMemberIndex.Get(new Key(new object[] { result.LoadingKey, result.MemberKey, result.CheckType }));

			if (results1 != null)
			{
				// Existing entries are removed first because the unique index refuses a Put for a
				// key that is already present.
				memberLcIndex.Remove(new Key(new object[] { result.MemberKey, result.CheckType, result.LoadingKey }));
			}
			if (results2 != null)
			{
				lcMemberIndex.Remove(new Key(new object[] { result.LoadingKey, result.MemberKey, result.CheckType }));
			}

			if (!this.memberLcIndex.Put(result as CheckResult1DKey))
			{
				throw new ArgumentException("Cannot add results into storage");
			}
			if (!this.lcMemberIndex.Put(result as CheckResult1DKey))
			{
				throw new ArgumentException("Cannot add results into storage");
			}
		}

		/// <summary>
		/// Remove result object from data store
		/// </summary>
		/// <param name="result">Collection of check result <see cref="ICheckResult1DKey"/></param>
		public void Remove(ICheckResult1DKey result)
		{
			// Keys are built in each index's own field order; removing a key that is absent is
			// left to Perst.
			this.memberLcIndex.Remove(new Key(new object[] { result.MemberKey, result.CheckType, result.LoadingKey }));
			this.lcMemberIndex.Remove(new Key(new object[] { result.LoadingKey, result.MemberKey, result.CheckType }));
		}

		/// <summary>
		/// Remove result object from data store
		/// </summary>
		/// <param name="results">IEnumerable results</param>
		public void Remove(IEnumerable results)
		{
			foreach (object item in results)
			{
				CheckResult1DKey data = item as CheckResult1DKey;
				// Removes by object rather than by key; items that are not CheckResult1DKey become
				// null.
				this.memberLcIndex.Remove(data);
				this.lcMemberIndex.Remove(data);
			}
		}

		/// <summary>
		/// Retrieve element with supplied element (range search)
		/// </summary>
		/// <param name="element">1D structural element</param>
		/// <returns>Colleciton of CheckResult1D</returns>
		public IEnumerable QueryWithElement(IModelItem element)
		{
			// A one-field key matches the first field, memberKey, so this returns every check type
			// and loading for the member.
			Key key   = new Key(new object[] { CheckResultTools.GetMember1DKey(element) });

			return this.memberLcIndex.Range(key, key);
		}

		/// <summary>
		/// Retrieve element with supplied loading (range search)
		/// </summary>
		/// <param name="loading">Counter part of structural element</param>
		/// <returns>Collection of CheckResult1D</returns>
		public IEnumerable QueryWithLoading(IModelItem loading)
		{
			// Uses lcMemberIndex because loadingKey leads its field order.
			Key key = new Key(new object[] { CheckResultTools.GetLoadingKey(loading) });

			return this.lcMemberIndex.Range(key, key);
		}

		/// <summary>
		/// Clear DB with new file
		/// </summary>
		public void Clear()
		{
			ideaLogger.LogDebug($"Clear : dbFileName = '{dbFileName}'");
			// The file must be closed before it can be deleted.
			this.Close();

			DiskOperations.DeleteFile(dbFileName);
			// Drops this object's identity in the old file so it can be stored as the root of the
			// new one.
			UnassignOid();    // make database lost reference to schema
			memberLcIndex = null;
			lcMemberIndex = null;
			// Reopens with a fixed 32 MB cache whatever size was used at first.
			Perst.Storage newStorage = CheckResultStorageFactory.CreateStorage(dbFileName, 32);
			newStorage.Root = this;
			// Called after Root is assigned so the new indices are created in the new storage.
			this.Init(this.Storage);
			this.Modify();
			newStorage.Commit();
		}

		/// <summary>
		/// Commit check result storage.
		/// </summary>
		public void Commit()
		{
			Storage.Commit();
		}

		/// <summary>
		/// Close check result storage
		/// </summary>
		public void Close()
		{
			// Close is skipped when the storage is already closed, so calling it twice is
			// harmless.
			if (Storage.IsOpened())
			{
				Storage.Close();
			}
		}

		/// <summary>
		/// Check result storage is open
		/// </summary>
		/// <returns>True if storage is open</returns>
		public bool IsOpen()
		{
			return this.Storage.IsOpened();
		}

		/// <summary>
		/// Dispose DB
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
			System.GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Check if version of db is ok
		/// </summary>
		public void CheckVersion()
		{
			// Only older files are cleared; a file with a higher version is kept as it is.
			if (this.Version < (int)(CheckresultStorageVersion.Current))
			{
				// Clear stamps the current version already; setting it again and committing keeps
				// the stored root up to date.
				Clear();
				this.Version = (int)(CheckresultStorageVersion.Current);
				this.Modify();
				this.Storage.Commit();
			}
		}

		/// <summary>
		/// Physical dispose of opened database.
		/// </summary>
		/// <param name="disposing">If the code is called from dispose method</param>
		private void Dispose(bool disposing)
		{
			// The flag makes a second Dispose do nothing.
			if (!disposed)
			{
				if (disposing)
				{
					this.Close();
				}
				disposed = true;
			}
		}
	}
}
