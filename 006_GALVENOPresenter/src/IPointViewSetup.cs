namespace GALVENO.Presenter
{
    /// <summary>
    /// PointPresenter의 Property 설정할 수 있는 클래스
    /// </summary>
    public interface IPointViewSetup
    {
        /// <summary>
        /// The only member required, so callers can change a point symbol's colour without knowing
        /// the concrete setup type.
        /// </summary>
        System.Windows.Media.Color Color { get; set; }
    }
}
