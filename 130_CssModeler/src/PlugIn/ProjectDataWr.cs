using CssModeler.Data;
using SyneLin.Common;
using SyneLin.WsLibCssService;
using System;
using Unity;

namespace CssModeler.PlugIn
{
    #region ProjectData

    /// <summary>
    /// Wrapper for <see cref="ProjectData"/>
    /// </summary>
    public class ProjectDataWr : DiWrapper<ProjectData>
    {
        #region Construction
        /// <summary>
        /// The attribute tells Unity to use this constructor, so the container passes itself in.
        /// </summary>
        [InjectionConstructor()]
        /// <summary>
        /// Constructs wrapper.
        /// </summary>
        /// <param name="unity">IoC container.</param>
        public ProjectDataWr(IUnityContainer unity)
            : base(unity)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets and sets the Name
        /// NULL => Empty
        /// </summary>
        public string Name
        {
            // The getter and setter both go through CopyString, so callers never share the stored
            // string instance.
            get => CopyString(myValue.Name);
            set
            {
                // Setting the value it already holds does nothing and raises no notification.
                if (myValue.Name != value)
                {
                    myValue.Name = CopyString(value);
                    ChangedOn(nameof(Name));
                }
            }
        }
        /// <summary>
        /// Gets and sets the Description
        /// NULL => Empty
        /// </summary>
        public string Description
        {
            get => CopyString(myValue.Description);
            set
            {
                if (myValue.Description != value)
                {
                    myValue.Description = CopyString(value);
                    ChangedOn(nameof(Description));
                }
            }
        }
        /// <summary>
        /// Gets and sets the Author
        /// </summary>
        public string Author
        {
            get => CopyString(myValue.Author);
            set
            {
                if (myValue.Author != value)
                {
                    myValue.Author = CopyString(value);
                    ChangedOn(nameof(Author));
                }
            }
        }
        /// <summary>
        /// Gets and sets the Number
        /// NULL => Empty
        /// </summary>
        public string Number
        {
            get => CopyString(myValue.Number);
            set
            {
                if (myValue.Number != value)
                {
                    myValue.Number = CopyString(value);
                    ChangedOn(nameof(Number));
                }
            }
        }
        /// <summary>
        /// Gets and sets the Date
        /// </summary>
        public DateTime Date
        {
            get => myValue.Date;
            set
            {
                // Setting the same date returns early without a notification, like the other
                // setters in this class.
                if (myValue.Date == value)
                    return;

                myValue.Date = value;
                ChangedOn(nameof(Date));
            }
        }
        /// <summary>
        /// Gets and sets the Country Code
        /// </summary>
        public CodeType CountryCode
        {
            get => myValue.CountryCode;
            set
            {
                // Enum values compare by value, so only a real change raises a notification.
                if (myValue.CountryCode != value)
                {
                    myValue.CountryCode = value;
                    ChangedOn(nameof(CountryCode));
                }
            }
        }
        /// <summary>
        /// Gets and sets the Annex Code.
        /// </summary>
        public AnnexType AnnexCode
        {
            get => myValue.AnnexCode;
            set
            {
                if (myValue.AnnexCode != value)
                {
                    myValue.AnnexCode = value;
                    ChangedOn(nameof(AnnexCode));
                }
            }
        }
        /// <summary>
        /// Gets and sets the Material.
        /// </summary>
        public MaterialType Material
        {
            get => myValue.Material;
            set
            {
                if (myValue.Material != value)
                {
                    myValue.Material = value;
                    ChangedOn(nameof(Material));
                }
            }
        }
        /// <summary>
        /// Gets whether data has been imported from the external file.
        /// </summary>
        public bool IsExternalData => myValue.CountOriginalCss != 0 || myValue.CountOriginalMatrix != 0;
        #endregion

        #region Methods
        /// <summary>
        /// Gets the ID of the `from`
        /// </summary>
        /// <param name="from"></param>
        /// <returns></returns>
        public override int GetID(ProjectData from)
        {
            // There is only one project record, so its identity is always 1 whatever is passed in.
            return 1;
        }
        /// <summary>
        /// Set the `id` to the `to`
        /// </summary>
        /// <param name="to"></param>
        /// <param name="id"></param>
        public override void SetID(ProjectData to, int id)
        {
            /// Nothing
        }
        /// <summary>
        /// Copy.
        /// </summary>
        /// <param name="from">Source.</param>
        /// <param name="to">Destination.</param>
        public override void Copy(ProjectData from, ProjectData to)
        {
            // Copying is left to ProjectData.Copy, so fields added to ProjectData are handled
            // there.
            ProjectData.Copy(from, to);
        }
        #endregion
    }

    #endregion
}
