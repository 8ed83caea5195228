/*
 * View model that exposes display data for a selected steel beam and its project. Most getters
 * recompute on each read from the first item of selectedSteelBeam, treated as an IMember1D where
 * geometry or material is needed, and fall back to a text, 0 or false when there is none. Only
 * SelectedSteelBeam, Position and CheckResultsInfo raise change notifications, so views bound to
 * the derived values refresh only when those notifications fire. Position and LastPosition share
 * one field, with Position scaling it by the project's length unit.
 */
using CI.Common;
using CI.DataModel;
using CI.ProjectData;
using GALVENO.Services.Steel;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Structure;
using GALVENO.UI.StructModel;
using CI.ControlLibraryWpf.Controls;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace GALVENO.ServiceOnePresentation
{
    public class SteelDataPropVM : NotifyPropertyChangedImpl
    {
        #region Constructor, Privates

        public SteelDataPropVM(ISteelProjectData projectData, ISelectedBeamCheck selectedSteelBeam)
        {
            this.projectData = projectData;

            this.selectedSteelBeam = selectedSteelBeam;

            // A fresh 2D scene is created per view model; replacing it later through Scene2D
            // raises no notification.
            scene2D = new Scene2DAutoZoom();
        }

        /// <summary>
        /// Backing field for both LastPosition, read unscaled, and Position, read scaled.
        /// </summary>
        private double position;

        private ISteelProjectData projectData;

        private IEnumerable checkResults;

        private Scene2DAutoZoom scene2D;

        private ISelectedBeamCheck selectedSteelBeam;

        #endregion Constructor, Privates
        ///////////////////////////////////////////////////////////////////////

        #region Properties

        public IProjectData ProjectData => projectData;

        /// <summary>
        /// Uses Name when it has at least one character, otherwise "Element " plus Id; with no item
        /// at all, Id is null and the result is just "Element ".
        /// </summary>
        public string BeamName => selectedSteelBeam.FirstOrDefault()?.Name?.Length > 0 ? selectedSteelBeam.FirstOrDefault().Name : "Element " + selectedSteelBeam.FirstOrDefault()?.Id;

        public Scene2DAutoZoom Scene2D
        {
            get => scene2D;
            set => scene2D = value;
        }



        public double CheckValue => selectedSteelBeam.Value;



        public ISelectedBeamCheck SelectedSteelBeam
        {
            get => selectedSteelBeam;
            set
            {
                selectedSteelBeam = value;
                OnPropertyChanged("SelectedSteelBeam");
            }
        }

        /// <summary>
        /// Takes the cross-section of the first 1D element of the first member; if the member has
        /// no elements, LINQ First() throws instead of returning the fallback text.
        /// </summary>
        public string CSSName
        {
            get
            {
                var element1D = selectedSteelBeam.FirstOrDefault() as IMember1D;
                var cs = element1D?.Element1Ds().First().CrossSectionDescription;

                if (cs == null)
                    return "No beam selected";
                else
                    return cs.Name;

            }
            set
            {
            }
        }

        public string MaterialName
        {
            get
            {
                var element1D = (selectedSteelBeam.FirstOrDefault() as IMember1D);
                var e1d = element1D?.Element1Ds().First();
                var cs = (e1d)?.CrossSectionDescription;

                if (cs == null)
                    return "No beam selected";

                // Reads the material of the first cross-section item's profile; if that library
                // item is not an ILibraryItem, the same "No beam selected" text is returned as for
                // no selection.
                if (cs.Items[0].Profile.Material.MaterialLibraryItem is ILibraryItem lib)
                    return lib.Name;
                else
                    return "No beam selected";
            }
        }

        /// <summary>
        /// False both when nothing is selected and when the first item has no result yet.
        /// </summary>
        public bool IsCalculated => (selectedSteelBeam.FirstOrDefault()?.GetResult()) != null;

        public string ProjectDescription
        {
            get
            {
                if (projectData.ActiveProject == null)
                    return string.Empty;

                var prString = string.Empty;

                // A null description also differs from string.Empty, so it yields the General text
                // alone before the UID, since concatenating null adds nothing.
                if ((projectData.ActiveProject.BaustellenTunnelprojekt._Description) != string.Empty)
                {
                    prString = (projectData.ActiveProject.BaustellenTunnelprojekt._Description + Properties.Resources.General);
                }
                return prString + projectData.ActiveProject.BaustellenTunnelprojekt.UID;
            }
        }

        public double LastPosition
        {
            get => position;
            set => position = value;
        }
        public string GroupName { get; set; }

        /// <summary>
        /// Sums the per-material weights returned for the member, passing null as the argument; a
        /// selection that is not an IMember1D gives 0.
        /// </summary>
        public double WeightOfBeam
        {
            get
            {
                var element1D = (selectedSteelBeam.FirstOrDefault()) as IMember1D;
                if (element1D != null)
                {
                    IDictionary<IMaterial, double> weights = element1D.GetMaterialWeightForAllMaterials(null);
                    double sum = 0;
                    foreach (var item in weights)
                    {
                        sum += item.Value;
                    }
                    return sum;
                }
                return 0;
            }
        }

        /// <summary>
        /// Setting stores the value unscaled; when the first unit is not M, setting 2 makes
        /// Position read 200 while LastPosition reads 2.
        /// </summary>
        public double Position
        {
            // Only the first entry of Einheiten decides the factor: 1.0 for metres, 100.0 for any
            // other unit.
            get => position * (projectData.ActiveProject.BaustellenTunnelprojekt.Einheiten[0] == CI.ProjectData.PhysicalQuantity.Length.M ? 1.0 : 100.0);
            set
            {
                position = value;
                OnPropertyChanged("LastPosition");
            }
        }

        public string NormCode => "SIA 263";

        /// <summary>
        /// The setter raises CheckResultsInfo so bound result lists refresh when a new collection
        /// is assigned.
        /// </summary>
        public IEnumerable CheckResultsInfo
        {
            get => checkResults;
            set
            {
                checkResults = value;
                OnPropertyChanged("CheckResultsInfo");
            }
        }

        #endregion Properties

        public double LengthOfBeam
        {
            get
            {
                // Returns 0 for a null selection or a first item that is not an IMember1D;
                // otherwise adds GetLength of each 1D element, e.g. elements of 2.5 and 3.0 give
                // 5.5.
                if (selectedSteelBeam == null || !(selectedSteelBeam.FirstOrDefault() is IMember1D))
                {
                    return 0;
                }
                else
                {
                    var element1d = (selectedSteelBeam.FirstOrDefault()) as IMember1D;
                    double length = 0;
                    foreach (var element in element1d.Element1Ds())
                    {
                        length += element.GetLength();
                    }
                    return length;
                }
            }
        }
    }
}
