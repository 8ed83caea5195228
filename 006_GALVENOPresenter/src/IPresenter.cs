using System.Collections.Generic;
using CI.DataModel;
using CI.GraphicModel;
using CI.Geometry3D;
using System.Windows.Media;

namespace GALVENO.Presenter
{
    /// <summary>
    /// Presenter interface
    /// presenter는 지오메트리 요소와 디자인 요소를 가진 객체를 그리기 위한 클래스
    /// </summary>
    public interface IPresenter
    {
        /// <summary>
        /// Unit Data
        /// </summary>
        IModelItem DataElement { get; set; }

        /// <summary>
        /// Get Drawing Entity
        /// </summary>        
        IDrawEntity PrepareDrawEntity();

        /// <summary>
        ///  Get Associated Drawing Entity
        /// </summary>        
        IList<IDrawEntity> PrepareAssociatedDrawEntities();

    }
}
