/*
 * Presents one prestress load as a grid row of internal forces. N, Qy and Qz pass straight through
 * to the stored InternalForce. The three moments are shown as stored or, when the project's
 * RecalcForcesToCss setting is on, moved by the section's reference point for the load's time.
 * Edits in that mode are moved back by the opposite offsets, and only the edited moment is written
 * to the stored force. The reference point is fetched once in the constructor.
 */
using GALVENO.Analysis;
using CI.Common;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.ConcServicePresentation.Presenters;
using GALVENO.ConcServicePresentation.Validation;
using GALVENO.Material;
using System.Windows;

namespace GALVENO.ConcServicePresentation
{
    public class InputLoadPrestressVM
    {
        InputLoad inputLoad;
        SingleCheckProject project;
        /// <summary>
        /// Fixed at construction for the load's time; the control Loads getters create fresh rows
        /// on each read, so each read picks up the point current at that moment.
        /// </summary>
        Point ReferencePoint;

        public InputLoadPrestressVM(InputLoad inputLoad, SingleCheckProject project, Services.Concrete.ServicePoint.ISectionBase section)
        {
            this.inputLoad = inputLoad;
            this.project = project;
            // Time reads inputLoad.Time, so inputLoad must be assigned first, as it is above;
            // section must be a StagedSection, or the as-cast yields null and this call throws.
            this.ReferencePoint = (section as StagedSection).ActionStages.GetReferencePoint(Time);
        }

        public LoadType LoadType
        {
            get => inputLoad.LoadType;
            set { }
        }

        public string LoadTypeText
        {
            get
            {
                // Display text for the load type comes from InputLoadConverter, not from the enum
                // name.
                return InputLoadConverter.GetPrestressTypeLoad(inputLoad.LoadType);
            }
        }

        public double Time
        {
            get => inputLoad.Time;
            set { }
        }

        public double N
        {
            get => (inputLoad.LoadImpulse as InternalForce).N; set
            {
                (inputLoad.LoadImpulse as InternalForce).N = value;
            }
        }

        public double Qy
        {
            get => (inputLoad.LoadImpulse as InternalForce).Qy; set
            {
                (inputLoad.LoadImpulse as InternalForce).Qy = value;
            }
        }

        public double Qz
        {
            get => (inputLoad.LoadImpulse as InternalForce).Qz; set
            {
                (inputLoad.LoadImpulse as InternalForce).Qz = value;
            }
        }

        public double Mx
        {
            get
            {
                // Move is applied to a new InternalForce built from the stored one, so reading a
                // moment never calls Move on the stored force.
                InternalForce Persnder = new InternalForce
                    ((inputLoad.LoadImpulse as InternalForce));
                if (project.ResultPresentationSetting.RecalcForcesToCss)
                {
                    return (Persnder.Move(ReferencePoint.X, ReferencePoint.Y)).Mx;
                }
                else
                {
                    return Persnder.Mx;
                }
            }
            set
            {
                if (project.ResultPresentationSetting.RecalcForcesToCss)
                {
                    // A new force built from the stored one takes the edited Mx and is moved by
                    // the negated offsets, e.g. reference point (2, 3) moves by (-2, -3); only its
                    // Mx is copied back, so N, Qy, Qz and the other moments in storage stay as
                    // they were.
                    InternalForce newInternalForce = (new InternalForce((inputLoad.LoadImpulse as InternalForce)) { Mx = value }).
                        Move(-ReferencePoint.X, -ReferencePoint.Y);
                    (inputLoad.LoadImpulse as InternalForce).Mx = newInternalForce.Mx;
                }
                else
                    (inputLoad.LoadImpulse as InternalForce).Mx = value;
            }
        }

        public double My
        {
            get
            {
                InternalForce Persnder = new InternalForce
                    ((inputLoad.LoadImpulse as InternalForce));
                if (project.ResultPresentationSetting.RecalcForcesToCss)
                {
                    // My uses the Y offset with its sign reversed, (X, -Y), and its setter applies
                    // (-X, Y) to undo that shift.
                    return (Persnder.Move(ReferencePoint.X, -ReferencePoint.Y)).My;
                }
                else
                {
                    return Persnder.My;
                }
            }
            set
            {
                if (project.ResultPresentationSetting.RecalcForcesToCss)
                {
                    InternalForce newInternalForce = (new InternalForce((inputLoad.LoadImpulse as InternalForce)) { My = value }).
                        Move(-ReferencePoint.X, ReferencePoint.Y);
                    (inputLoad.LoadImpulse as InternalForce).My = newInternalForce.My;
                }
                else
                    (inputLoad.LoadImpulse as InternalForce).My = value;
            }
        }

        public double Mz
        {
            get
            {
                InternalForce Persnder = new InternalForce
                    ((inputLoad.LoadImpulse as InternalForce));
                if (project.ResultPresentationSetting.RecalcForcesToCss)
                {
                    return (Persnder.Move(ReferencePoint.X, ReferencePoint.Y)).Mz;
                }
                else
                {
                    return Persnder.Mz;
                }
            }
            set
            {
                if (project.ResultPresentationSetting.RecalcForcesToCss)
                {
                    InternalForce newInternalForce = (new InternalForce((inputLoad.LoadImpulse as InternalForce)) { Mz = value }).
                        Move(-ReferencePoint.X, -ReferencePoint.Y);
                    (inputLoad.LoadImpulse as InternalForce).Mz = newInternalForce.Mz;
                }
                else
                    (inputLoad.LoadImpulse as InternalForce).Mz = value;
            }
        }

    }
}
