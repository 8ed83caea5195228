using SyneLin.WsLibCssService;
using System;
using System.Runtime.Serialization;

namespace CssModeler.Data
{
    /// <summary>
    /// The project part of a cross-section project: names, author, date, design code and how
    /// many sections and matrices came from an imported file.
    /// </summary>
    [DataContract]
    public class ProjectData
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string Author { get; set; }

        [DataMember]
        public string Number { get; set; }

        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public CodeType CountryCode { get; set; }

        [DataMember]
        public AnnexType AnnexCode { get; set; }

        [DataMember]
        public MaterialType Material { get; set; }

        /// <summary>
        /// Sections imported from an external file; not 0 marks the project as external data.
        /// </summary>
        [DataMember]
        public int CountOriginalCss { get; set; }

        /// <summary>
        /// Matrices imported from an external file; not 0 marks the project as external data.
        /// </summary>
        [DataMember]
        public int CountOriginalMatrix { get; set; }

        /// <summary>
        /// A new project dated today, with empty texts.
        /// </summary>
        public static ProjectData CreateDefault()
        {
            ProjectData pd = new ProjectData();
            pd.Name = string.Empty;
            pd.Description = string.Empty;
            pd.Author = string.Empty;
            pd.Number = string.Empty;
            pd.Date = DateTime.Today;
            return pd;
        }

        /// <summary>
        /// Assigns member by member, so a new DataMember must also be added here.
        /// </summary>
        public static void Copy(ProjectData from, ProjectData to)
        {
            to.Name = from.Name;
            to.Description = from.Description;
            to.Author = from.Author;
            to.Number = from.Number;
            to.Date = from.Date;
            to.CountryCode = from.CountryCode;
            to.AnnexCode = from.AnnexCode;
            to.Material = from.Material;
            to.CountOriginalCss = from.CountOriginalCss;
            to.CountOriginalMatrix = from.CountOriginalMatrix;
        }
    }
}
