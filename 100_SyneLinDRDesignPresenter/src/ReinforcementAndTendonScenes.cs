using System.Collections.Generic;
using CI.Presentation2D;
using CI.SceneDrw2D;
using SyneLin.DRDesign;

namespace SyneLin.DRDesignPresenter
{
	public class ReinforcementScene
	{
		#region 프로퍼티

		///// <summary>
		///// 철근 (범위, 부재, 위치, 경간, 절점, 그룹 순으로 정렬)
		///// </summary>
		public IList<IReinforcement2D> Reinforcement;							  

		///// <summary>
		///// 범례
		///// </summary>
		public Scene2D Legend;

		#endregion
		
		#region 구성자
		
		///// <summary>
		///// 전달된 리스트와 명시되지 않은 매개변수는 null값인 경우 생성자
		///// </summary>
		///// <param name="reinforcement">철근 (범위, 부재, 위치, 경간, 절점, 그룹 순 정렬)</param>
		///// <param name="legend">범례 및 단위</param>
		public ReinforcementScene(IList<IReinforcement2D> reinforcement, Scene2D legend)
		{
			// The list is stored as given, not copied: later changes by the caller show here, and
			// a null list stays null. Callers must supply it already sorted by region, member,
			// position, span, node and group.
			Reinforcement = reinforcement;
			Legend = legend;
		}

		#endregion
	}

	/// <summary>
	/// Plain holder with public fields; nothing checks nulls or order after construction.
	/// </summary>
	public class TendonScene
	{
		#region 프로퍼티

		///// <summary>
		///// 텐던 (범위 순으로 정렬)
		///// </summary>
		public IList<ITendon2D> Tendon;								

		///// <summary>
		///// 범례
		///// </summary>
		public Scene2D Legend;

		#endregion

		#region 구성자

		///// <summary>
		///// 전달된 리스트와 명시되지 않은 매개변수는 null값인 경우 생성자
		///// </summary>
		///// <param name="tendon">텐던 (범위 순 정렬)</param>
		///// <param name="legend">범례 및 단위</param>
		public TendonScene(IList<ITendon2D> tendon, Scene2D legend)
		{
			// Stored as given, not copied or sorted; callers must pass tendons already sorted by
			// region.
			Tendon = tendon;
			Legend = legend;
		}

		#endregion

	}
}
