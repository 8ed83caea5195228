/*
 * Holds nine on/off module flags, and the constructor sets each of them to true, so a new Modules
 * object starts with every module enabled until a caller turns some off.
 */
using PrideZa.License.Service.Base;

namespace PrideZa.License.Tools
{
    public class Modules
    {
        public Modules()
        {
            Edu = true;
            Deve = true;
            CEn = true;
            CEx = true;
            PEn = true;
            PEx = true;
            SEx = true;
            SEn = true;
            Trial = true;
        }
        public bool CEx { get; set; }
        public bool CEn { get; set; }
        public bool PEx { get; set; }
        public bool PEn { get; set; }
        public bool SEx { get; set; }
        public bool SEn { get; set; }
        public bool Deve { get; set; }
        public bool Edu { get; set; }
        public bool Trial { get; set; }
    }
}
