namespace GALVENO.Services.CheckResults
{
    using CI.Common.CheckMember;
    using CI.DataModel;
    using GALVENO.Services.Concrete.ReinforcedSection;
    using GALVENO.StructModel.Loading;
    using GALVENO.StructModel.Structure;

    /// <summary>
    /// Define structure elements 1D.
    /// </summary>
    internal enum StructElement1DFlag
    {
		/// <summary>
		/// Basic structural element <see cref="IMember1D"/>. 
		/// </summary>
		Member1D = 1,
		
		/// <summary>
		/// Basic structural element <see cref="IElement1D"/>. 
		/// </summary>
		Element1D = 2,

		/// <summary>
		/// Basic structural element <see cref="ITendon1D"/>. 
		/// </summary>
		Tendon = 3,
		
		/// <summary>
		/// Internal structural element <see cref="ICheckMember"/> which is internally created to define work module.
		/// </summary>
		CheckMember = 4,
		
		/// <summary>
		/// Internal element for design member <see cref="IDesignMember"/> which is internally created to define work module.
		/// </summary>
		DesignMember = 5,
		
		/// <summary>
		/// Internal element <see cref="IReinforcedSection"/> which is internally created to define work module.
		/// </summary>
		ReinforcedSection = 6
    }

    /// <summary>
    /// Define load cases
    /// </summary>
    internal enum LoadingElementFlag
    {
		/// <summary>
		/// Load case - <see cref="ILoadCase"/>
		/// </summary>
		LoadCase = 1,

		/// <summary>
		/// Load combination - <see cref="ICombiInput"/>
		/// </summary>
		LoadCombination = 2,

		/// <summary>
		/// Combination ULS <see cref="IResultClass"/>
		/// </summary>
		ResultClass = 3,

		/// <summary>
		/// Combination SLS <see cref="CombiDescription"/>
		/// </summary>
		CombiDescription = 4
	}

	/// <summary>
	/// Result storage version
	/// </summary>
	public enum CheckresultStorageVersion
	{
		/// <summary>
		/// Version 0 (not versionned)
		/// </summary>
		ver0 = 0,
		/// <summary>
		/// Any stored version below Current makes CheckVersion clear the file.
		/// </summary>
		ver1 = 1,
		ver2 = 2,
		ver3 = 3,
		ver4 = 4,

		/// <summary>
		/// Current storage version
		/// </summary>
		Current = 5
	}

	/// <summary>
	/// Help-tools command.
	/// Keep unique dictionary for structural elements and loads.
	/// </summary>
	public static class CheckResultTools
	{
		/// <summary>
		/// Each kind of item gets its own million-wide band, so ids must stay below 1,000,000 to
		/// keep keys from clashing.
		/// </summary>
		private const int Member1DTypeFlagOffest = 1000000;
		private const int LoadingTypeFlagOffest = 1000000;

		/// <summary>
		/// Converting 1D structure into key with element dictionary
		/// </summary>
		/// <param name="modelItem">1D structural element</param>
		/// <returns>IncrementalInt32 key</returns>
		public static int GetMember1DKey(IModelItem modelItem)
		{
			int flag = -1;

			// Cases are tested in order, so an item matching several interfaces takes the first
			// band.
			switch (modelItem)
			{
				case IMember1D _:
					// IMember1D uses band 1, giving 1,000,042 for id 42; design members use band
					// 5, check members 4 and reinforced sections 6.
					flag = Member1DTypeFlagOffest + modelItem.Id;
					break;
				case IDesignMember _:
					flag = 5000000 + modelItem.Id;
					break;
				case ICheckMember _:
					flag = 4000000 + modelItem.Id;
					break;
				case IReinforcedSection _:
					flag = 6000000 + modelItem.Id;
					break;
				default:
					throw new System.ArgumentException("Unsupported type");
			}
			return flag;
		}

		/// <summary>
		/// Converting load structure into key with element dictionary
		/// </summary>
		/// <param name="modelItem">1D load element</param>
		/// <returns>IncrementalInt32 key</returns>
		public static int GetLoadingKey(IModelItem modelItem)
		{
			int flag = -1;

			switch (modelItem)
			{
				case ICombiInput _:
					// Bands: load case 1, combination 2, result class 3, description 4; id 7 as a
					// combination gives 2,000,007.
					flag = LoadingTypeFlagOffest * 2 + modelItem.Id;
					break;
				case IResultClass _:
					flag = LoadingTypeFlagOffest * 3 + modelItem.Id;
					break;
				case ILoadCase _:
					flag = LoadingTypeFlagOffest + modelItem.Id;
					break;
				case CombiDescription _:
					flag = LoadingTypeFlagOffest * 4 + modelItem.Id;
					break;
				case null:
					// A missing loading maps to 0, so results can be stored without a load case.
					flag = 0;
					break;
				default:
					throw new System.ArgumentException("Unsupported type");
			}
			return flag;
		}

		/// <summary>
		/// Gets reduced id from loadingKey.
		/// </summary>
		/// <param name="loadingKey">The Loading key</param>
		/// <returns>Key / offset</returns>
		public static int GetIdFromLoadingKey(int loadingKey)
		{
			int key = loadingKey;
			// Strips whole bands: 3,000,015 becomes 15. Because the test is strictly greater,
			// exactly 1,000,000 is returned unchanged, and 0 or negative keys come back as they
			// are.
			while (key > LoadingTypeFlagOffest)
			{
				key -= LoadingTypeFlagOffest;
			}

			return key;
		}
	}
}
