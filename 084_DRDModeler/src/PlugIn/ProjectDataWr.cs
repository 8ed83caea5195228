/*
 * Wraps the project-level Data.ProjectData in myValue. It exposes name, description, author,
 * number, date, design code settings, material and report text as properties whose setters write
 * only on a difference and then call OnMemberChanged with the property name. IsExternalData
 * combines two integer flags. GetID always returns 1 and SetID ignores its argument, so the
 * project record's id is fixed.
 */
using SyneLin.Common;
using SyneLin.Controls;
using SyneLin.DRDesign;
using SyneLin.WsCommon;
using SyneLin.WsLibCssService;
using System;
using Unity;

namespace DRDModeler.PlugIn
{
    public class ProjectDataWr : DiWrapper<Data.ProjectData>
    {

        [InjectionConstructor]
        public ProjectDataWr(IUnityContainer unity) : base(unity)
        {
        }

        /// <summary>
        /// The setter compares the trimmed stored text with the untrimmed value, so a value that
        /// differs only by surrounding spaces still stores the trimmed text and reports a change. A
        /// null value throws at Trim. Description, Author and Number follow the same rule.
        /// </summary>
        public string Name
        {
            get
            {
                return myValue.Name.Trim();
            }

            set
            {
                if (myValue.Name.Trim() != value)
                {
                    myValue.Name = value.Trim();
                    OnMemberChanged(nameof(Name));
                }
            }
        }
        public string Description
        {
            get
            {
                return myValue.Description.Trim();
            }

            set
            {
                if (myValue.Description.Trim() != value)
                {
                    myValue.Description = value.Trim();
                    OnMemberChanged(nameof(Description));
                }
            }
        }
        public string Author
        {
            get
            {
                return myValue.Author.Trim();
            }

            set
            {
                if (myValue.Author.Trim() != value)
                {
                    myValue.Author = value.Trim();
                    OnMemberChanged(nameof(Author));
                }
            }
        }
        public string Number
        {
            get
            {
                return myValue.Number.Trim();
            }

            set
            {
                if (myValue.Number.Trim() != value)
                {
                    myValue.Number = value.Trim();
                    OnMemberChanged(nameof(Number));
                }
            }
        }
        /// <summary>
        /// The date is compared and stored as given, with no trimming or normalisation of its time
        /// part.
        /// </summary>
        public DateTime Date
        {
            get
            {
                return myValue.Date;
            }

            set
            {
                if (myValue.Date == value)
                    return;
                myValue.Date = value;
                OnMemberChanged(nameof(Date));
            }
        }

        public CodeType CountryCode
        {
            get
            {
                return myValue.CountryCode;
            }
            set
            {
                if (myValue.CountryCode != value)
                {
                    myValue.CountryCode = value;
                    OnMemberChanged(nameof(CountryCode));
                }
            }
        }
        public AnnexType AnnexCode
        {
            get { return myValue.AnnexCode; }
            set
            {
                if (myValue.AnnexCode != value)
                {
                    myValue.AnnexCode = value;
                    OnMemberChanged(nameof(AnnexCode));
                }
            }
        }
        public AmericanSubcode AmericanSubcode
        {
            get { return myValue.AmericanSubcode; }
            set
            {
                if (myValue.AmericanSubcode != value)
                {
                    myValue.AmericanSubcode = value;
                    OnMemberChanged(nameof(AmericanSubcode));
                }
            }
        }
        public MaterialType Material
        {
            get { return myValue.Material; }
            set
            {
                if (myValue.Material != value)
                {
                    myValue.Material = value;
                    OnMemberChanged(nameof(Material));
                }
            }
        }

        /// <summary>
        /// Unlike the other text properties, this one is stored as given, without trimming, and
        /// compared exactly.
        /// </summary>
        public string ReportCommentary
        {
            get { return myValue.ReportCommentary; }
            set
            {
                if (myValue.ReportCommentary == value)
                    return;
                myValue.ReportCommentary = value;
                OnMemberChanged(nameof(ReportCommentary));
            }
        }

        /// <summary>
        /// This is true when either flag is nonzero. For example, IsApplication = 0 and
        /// IsExternalData = 2 gives true, and only both being 0 gives false.
        /// </summary>
        public bool IsExternalData { get { return (myValue.IsApplication != 0) || (myValue.IsExternalData != 0); } }
        /// <summary>
        /// Every project wrapper reports id 1, and SetID leaves the record unchanged, so the id
        /// cannot be reassigned.
        /// </summary>
        public override int GetID(Data.ProjectData from) { return 1; }
        public override void SetID(Data.ProjectData to, int id) { }

        public override void Copy(Data.ProjectData from, Data.ProjectData to) { from.Copy(to); }

    }
}
