/*
 * Wraps an INotch for binding, passing NotchType and the three dimensions through to the model.
 * Each setter first compares the new value with the model's current one, so writing an equal value
 * neither touches the model nor raises a notification.
 */
using GALVENO.StructModel.Structure;
using Prism.Mvvm;

namespace GALVENO.UI.StructModel.SteelStructureModelView
{
    public class NotchVM : BindableBase
    {
        private INotch notch;

        public NotchVM(INotch notch)
        {
            this.notch = notch;
        }
        	
        /// <summary>
        /// Read-only pass-through, never notified.
        /// </summary>
        public int Id => notch.Id;

        public NotchType NotchType 
        {
            get => notch.NotchType;
            set
            {
                if (notch.NotchType != value)
                {
                    notch.NotchType = value;
                    RaisePropertyChanged("NotchType");
                }
            }
        }
        public double WidthUpper 
	    {
            get => notch.WidthUpper;
            set
            {
                // The double comparison is exact, so a value that differs by any amount, however
                // small, counts as a change and is written and notified.
                if (notch.WidthUpper != value)
                {
                    notch.WidthUpper = value;
                    RaisePropertyChanged("WidthUpper");
                }
            }
	    }
        public double WidthLower 
	    {
            get => notch.WidthLower;
            set
            {
                if (notch.WidthLower != value)
                {
                    notch.WidthLower = value;
                    RaisePropertyChanged("WidthLower");
                }
            }
	    }
        public double Height 
	    {
            get => notch.Height;
            set
            {
                if (notch.Height != value)
                {
                    notch.Height = value;
                    RaisePropertyChanged("Height");
                }
            }
	    }
    }
}
