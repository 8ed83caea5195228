/*
 * Holds the heights of four layout panels as WPF GridLength values, with default pixel heights of
 * 250, 200, 200 and 250.
 */
using System.Runtime.Serialization;
using System.Windows;
using SyneLin.Controls;

namespace DRDModeler.DRDPlugIn
{
/// <summary>
/// Only the double properties are data members, so serialization stores each height as a plain
/// number; DataContractSerializer does not run the constructor, so the defaults apply only to
/// instances created in code.
/// </summary>
[DataContract]
	public class LayoutSettings
	{
		public GridLength GeomHeightPicture { get; set; }
		public GridLength LoadsHeightPicture { get; set; }
		public GridLength DesignHeightPicture { get; set; }
		public GridLength CheckHeightPicture { get; set; }
		
		public LayoutSettings()
		{
			GeomHeightPicture = new GridLength(250, GridUnitType.Pixel);
			LoadsHeightPicture = new GridLength(200, GridUnitType.Pixel);
			DesignHeightPicture = new GridLength(200, GridUnitType.Pixel);
			CheckHeightPicture = new GridLength(250, GridUnitType.Pixel);
		}
		
		[DataMember]
		public double GeomPicHeight
		{
			get
			{
				return GeomHeightPicture.Value;
			}
			set
			{
				// Each setter rebuilds the length in pixel units, so a star or auto length
				// assigned to the GridLength property is saved as its bare Value and reloads as
				// pixels.
				GeomHeightPicture = new GridLength(value, GridUnitType.Pixel);
			}
		}
		
		[DataMember]
		public double LoadsPicHeight
		{
			get
			{
				return LoadsHeightPicture.Value;
			}
			set
			{
				LoadsHeightPicture = new GridLength(value, GridUnitType.Pixel);
			}
		}
		
		[DataMember]
		public double DesignPicHeight
		{
			get
			{
				return DesignHeightPicture.Value;
			}
			set
			{
				DesignHeightPicture = new GridLength(value, GridUnitType.Pixel);
			}
		}
		
		[DataMember]
		public double CheckPicHeight
		{
			get
			{
				return CheckHeightPicture.Value;
			}
			set
			{
				CheckHeightPicture = new GridLength(value, GridUnitType.Pixel);
			}
		}
	}
}
