namespace GALVENO.ResultsIOM
{
	///<exclude/>
	internal enum UpdateAction { Deformation, Forces };
	///<summary>
	/// FEM element 1D result desctiptor
	///</summary>
	public struct FileSeekFemElem1D
	{
		///<exclude/>
		public int NumSection;
		///<exclude/>
		public int Seek;
	}
}
