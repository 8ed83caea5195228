/*
 * Wraps an IWebOpening for binding. Shape, stiffener type, dimensions and stiffener sizes pass
 * straight through to the model, and the position along the member is edited through the model's
 * XPosition. Setters write first and notify afterwards, and a setter whose property feeds a
 * derived value also notifies that value: Shape refreshes IsCircle and IsRelative refreshes
 * Position. The option lists pair each enum or bool value with its display text and are rebuilt on
 * every read. The model passed to the constructor is the only state.
 */
using System.Collections.Generic;
using GALVENO.StructModel.Structure;
using Prism.Mvvm;

namespace GALVENO.UI.StructModel.SteelStructureModelView
{
    public class WebOpeningVM : BindableBase
    {
        /// <summary>
        /// Set only by the constructor. Every property dereferences it, and the position properties
        /// also dereference XPosition.
        /// </summary>
        IWebOpening model;
        
        public int Id => model.Id;
        
        /// <summary>
        /// The keys are the WebOpeningShape values that Shape takes, and a new list is built each
        /// time this is read.
        /// </summary>
        public IList<KeyValuePair<WebOpeningShape, string>> ShapeItems => new List<KeyValuePair<WebOpeningShape, string>>
                                                                        {
                                                                            new KeyValuePair<WebOpeningShape, string>(WebOpeningShape.Circle, "Circle"),
                                                                            new KeyValuePair<WebOpeningShape, string>(WebOpeningShape.Rectangle, "Rectangle")
                                                                        };

        public WebOpeningShape Shape
        { 
            get => model.Shape; 
            set
            { 
                // Unlike the equality-checked setters in NotchVM, every setter here writes and
                // notifies on each set, even when the value is unchanged.
                model.Shape = value;
                RaisePropertyChanged("Shape");
                // IsCircle is computed from model.Shape and has no setter, so without this line
                // bindings to it would keep the old result.
                RaisePropertyChanged("IsCircle");           
            }
        }

        /// <summary>
        /// True only for Circle; every other WebOpeningShape value gives false.
        /// </summary>
        public bool IsCircle => model.Shape == WebOpeningShape.Circle;
        
        public IList<KeyValuePair<WebOpeningStiffener, string>> StiffenerTypeItems => new List<KeyValuePair<WebOpeningStiffener, string>>
                                                                                        {
                                                                                            new KeyValuePair<WebOpeningStiffener, string>(WebOpeningStiffener.None, "None"),
                                                                                            new KeyValuePair<WebOpeningStiffener, string>(WebOpeningStiffener.BothSides, "Both sides"),
                                                                                            new KeyValuePair<WebOpeningStiffener, string>(WebOpeningStiffener.SingleSide, "Single side"),
                                                                                        };

        public WebOpeningStiffener StiffenerType
        {
            get => model.StiffenerType;
            set
            {
                model.StiffenerType = value;
                RaisePropertyChanged("StiffenerType");
            }
        }
        
        public double ExcentricityZ
        {
            get => model.ExcentricityZ;
            set
            {
                model.ExcentricityZ = value;
                RaisePropertyChanged("ExcentricityZ");
            }
        }
      
        public double Width
        {
            get => model.Width;
            set
            {
                model.Width = value;
                RaisePropertyChanged("Width");
            }
        }
        
        public double Height
        {
            get => model.Height;
            set
            {
                model.Height = value;
                RaisePropertyChanged("Height");
            }
        }

        public double Radius
        {
            // Radius is stored whatever the Shape is. No setter clears the other dimensions, so
            // switching Shape leaves Radius, Width and Height as they were.
            get => model.Radius;
            set
            {
                model.Radius = value;
                RaisePropertyChanged("Radius");
            }
        }

        public double StiffenerThickness
        {
            get => model.StiffenerThickness;
            set
            {
                model.StiffenerThickness = value;
                RaisePropertyChanged("StiffenerThickness");
            }
        }

        
        public double StiffenerWidth
        {
            get => model.StiffenerWidth;
            set
            {
                model.StiffenerWidth = value;
                RaisePropertyChanged("StiffenerWidth");
            }
        }

        public double StiffenerDistance
        {
            get => model.StiffenerDistance;
            set
            {
                model.StiffenerDistance = value;
                RaisePropertyChanged("StiffenerDistance");
            }
        }
        
        /// <summary>
        /// Stores the model without checking it. With a null model, the first property read throws
        /// a NullReferenceException.
        /// </summary>
        public WebOpeningVM(IWebOpening webOpening)
        {
            model = webOpening;
        }
        
        public double Position
        {
            // Returns GetAbsolutePosition of XPosition, while the setter stores the raw Position.
            // The value read back after a write is therefore the derived one and may differ from
            // what was written, for instance when IsRelative is set.
            get => model.XPosition.GetAbsolutePosition() ;
            set 
            {
                model.XPosition.Position = value;
                RaisePropertyChanged("Position");
            }
        }

        /// <summary>
        /// True stands for relative and false for absolute, matching the values IsRelative takes.
        /// </summary>
        public IList<KeyValuePair<bool, string>> PositionKind => new List<KeyValuePair<bool, string>>
                                                               {
                                                                   new KeyValuePair<bool, string>(true, "Relative"),
                                                                   new KeyValuePair<bool, string>(false, "Absolute")
                                                               };

        /// <summary>
        /// Changing this changes how Position is read, so Position is notified as well.
        /// </summary>
        public bool IsRelative
        {
            get => model.XPosition.IsRelative;
            set
            {
                model.XPosition.IsRelative = value;
                RaisePropertyChanged("IsRelative");
                RaisePropertyChanged("Position");
            }
        }
        
        /// <summary>
        /// True means measured from the beginning and false from the end, matching the values
        /// stored in XPosition.IsFromStart.
        /// </summary>
        public IList<KeyValuePair<bool, string>> IsFromStartOption => new List<KeyValuePair<bool, string>>
                                                                    {
                                                                        new KeyValuePair<bool, string>(true,
                                                                            "From begin"),
                                                                        new KeyValuePair<bool, string>(false,
                                                                            "From end")
                                                                    };

        public bool IsFromStart
        {
            get => model.XPosition.IsFromStart;
            set
            {
                model.XPosition.IsFromStart = value;
                RaisePropertyChanged("IsFromStart");
            }
        }
    }
}
