/*
 * Exposes a clipping box's Name and Reverse to bindings. Each setter returns early on an equal
 * value, otherwise writes through Wrapper, calls Wrapper.Commit and then raises PropertyChanged.
 */
using SyneLin.WsBase;
using Unity;

namespace ConModeler.ConnectionPlugIn
{
    public class ClippingBoxVM : DiViewModel<ClippingBoxWr>
    {
        public ClippingBoxVM(IUnityContainer container)
            : base(container)
        {
        }

        public string Name
        {
            get { return Wrapper.Name; }
            set
            {
                if (Wrapper.Name == value)
                {
                    return;
                }

                Wrapper.Name = value;
                Wrapper.Commit();
                OnPropertyChanged("Name");
            }
        }

        public bool Reverse
        {
            get { return Wrapper.Reverse; }
            set
            {
                if (Wrapper.Reverse == value)
                {
                    return;
                }

                Wrapper.Reverse = value;
                // Reversing also swaps Front and Back before the single Commit, e.g. Front 10 and
                // Back 20 become Front 20 and Back 10.
                double front = Wrapper.Front;
                Wrapper.Front = Wrapper.Back;
                Wrapper.Back = front;
                Wrapper.Commit();
                OnPropertyChanged("Reverse");
            }
        }
    }
}
