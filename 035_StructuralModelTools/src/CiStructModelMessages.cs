namespace StructuralModelTools
{
	/// <summary>
	/// The structural model checks' table of message texts. The table itself is not in the tree: a
	/// text is given back as its key (#key), and nothing is decoded.
	/// </summary>
	public static class CiStructModelMessages
	{
		public static string M44697 => Key(44697);

		public static string M48759 => Key(48759);

		public static string M48762 => Key(48762);

		public static string M48785 => Key(48785);

		public static string M48802 => Key(48802);

		public static string M48805 => Key(48805);

		public static string M48852 => Key(48852);

		public static string M48881 => Key(48881);

		public static string M48914 => Key(48914);

		public static string M48937 => Key(48937);

		public static string M48974 => Key(48974);

		private static string Key(int key) => "#" + key;
	}
}
