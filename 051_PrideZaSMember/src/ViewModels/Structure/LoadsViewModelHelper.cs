using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;

namespace PrideZa.SMember.ViewModels.Structure
{
	internal static class LoadsViewModelHelper
	{
		/// <summary>
		/// Gets the design member which owns a loadPolyline
		/// </summary>
		/// <param name="loadPolyline"></param>
		/// <param name="designMembers"></param>
		/// <returns></returns>
		internal static IModelItem GetMember(IPolyLine3D loadPolyline, IEnumerable<IDesignMemberInSubStructure> designMembers)
		{
			// The first member whose line matches wins, so if two members share a polyline, the
			// earlier one in the list is returned.
			IDesignMemberInSubStructure dm = designMembers.FirstOrDefault(d =>
			{
				if (d.EvaluationModel == null)
				{
					// if the design member has no evaluation model, then you find a line polyline in theoretical model
					return d.DesignMember.TheoreticalModels.OfType<IMember1D>().Any(m => m.GeometryLine == loadPolyline);
				}

				return d.EvaluationModel == loadPolyline;
			});

			if (dm == null)
			{
				// A null result tells the caller that no member owns the polyline.
				return null;
			}
			else
			{
				return dm.DesignMember;
			}
		}
	}
}
