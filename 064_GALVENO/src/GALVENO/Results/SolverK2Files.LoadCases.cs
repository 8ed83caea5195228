/*
 * Reads solver result data for load cases and sections from the files99 and filer99 streams.
 * ReadLoadCaseCoeffs and ReadElementCount read values from files99 in the order they were stored,
 * so the order of reads must match the file layout. A version pair from a sidecar file sets how
 * many values each load case takes. ReadNumberOfSection stores a section count in currentLoadCase,
 * and ReadAllResults4Write uses that field to size its buffer, so the section count must be set
 * first.
 */
namespace GALVENO.Results
{
    using CI.DataModel;
    using CI.Geometry3D;
    using GALVENO.StructModel;
    using GALVENO.StructModel.Loading;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;

    public partial class SolverK2Files : IDisposable
    {
        #region Public

        /// <summary>
        /// Without a version file the result stays at version 1.1, which selects the older
        /// one-value-per-load-case layout in ReadLoadCaseCoeffs.
        /// </summary>
        public void GetVersionResult(string fileName, out int majorVersion, out int minorVersion)
        {
            majorVersion = 1;
            minorVersion = 1;
            var versionFile = Path.ChangeExtension(fileName, Resources.VersionFileExtension);
            if (File.Exists(versionFile))
            {
                // The file must have at least two lines, each an integer in invariant culture, or
                // the indexing or int.Parse throws.
                var line = File.ReadLines(versionFile).ToList();
                majorVersion = int.Parse(line[0], CultureInfo.InvariantCulture);
                minorVersion = int.Parse(line[1], CultureInfo.InvariantCulture);
            }
        }

        // Load Case
        private void FillLoadCaseCoeffs(
            ref IList<LoadCaseCoeff> loadCaseCoeffs,
            IStructuralModel structuralModel,
            IResultsLocation resultLocation)
        {
            const int TypeSolver = 1;
            // The list must not have more entries than this.Size, because coefficients are copied
            // from this buffer by position.
            var buffer33 = new float[this.Size * TypeSolver];
            var count33 =
                this.filer99.Read(buffer33, 0, this.Size);
            if (resultLocation.AnalysisSettings.AnalysisType == AnalysisType.LoadDependent)
            {
                // A null list is rebuilt from the model's load cases only for load-dependent
                // analysis; for other analysis types a null list stays null and nothing is filled.
                if (loadCaseCoeffs == null)
                {
                    var loadCasecontainer = structuralModel.DataModel.GetContainer<ILoadCase>();
                    loadCaseCoeffs = new List<LoadCaseCoeff>();
                    foreach (var loadCase_ in loadCasecontainer)
                    {
                        var ra = new LoadCaseCoeff { LoadCaseId = loadCase_.Id, Coefficient = 0d };
                        loadCaseCoeffs.Add(ra);
                    }
                }
            }

            if (loadCaseCoeffs != null)
            {
                for (var k2 = 0; k2 < loadCaseCoeffs.Count; ++k2)
                {
                    loadCaseCoeffs[k2].Coefficient = buffer33[k2];
                }
            }
        }


        // Load Case
        private void ReadLoadCaseCoeffs(
            IStructuralModel structuralModel,
            out IList<LoadCaseCoeff> loadCaseCoeffs)
        {
            // The first value in files99 is the load case count. The values read next are the
            // per-case records, so this read must come first.
            var buffer44 = new long[1];
            var count = this.files99.Read(buffer44, 0, 1);

            var numberLoadCases = (int)buffer44[0];
            var loadCaseCoeff = new LoadCaseCoeff[numberLoadCases];
            var fX = this.files99.FileDescriptor();
            GetVersionResult(fX, out var majorVersion, out var minorVersion);
            var loadCasecontainer = structuralModel.DataModel.GetContainer<ILoadCase>();
            List<LoadCaseCoeff> loadCaseCoeffs2;

            // Any version above 1.1 (for example 1.2 or 2.0) stores two values per load case, with
            // the id in the first of each pair.
            if (majorVersion > 1 || (majorVersion == 1 && minorVersion > 1))
            {
                const int verSize = 2;
                var buffer11 =
                    new long[(numberLoadCases * verSize) + 1]; ////Get per load case the loadCase id
                // The read covers one leading value plus the records. With 3 load cases it reads 7
                // values, and the ids are taken from indices 1, 3 and 5.
                var count44 = this.files99.Read(buffer11, 0, (numberLoadCases * verSize) + 1);
                for (var creaLoad = 0; creaLoad < numberLoadCases; creaLoad++)
                {
                    loadCaseCoeff[creaLoad] = new LoadCaseCoeff { LoadCaseId = (int)buffer11[1 + (verSize * creaLoad)], Coefficient = 0d }; //// Load Case Id.
                }
            }
            else
            {
                const int verSize = 1;
                // In the older layout each load case has one value. With 3 load cases it reads 4
                // values, and the ids are taken from indices 1, 2 and 3.
                var buffer2 = new long[(numberLoadCases * verSize) + 1];

                var count32 = this.files99.Read(buffer2, 0, (numberLoadCases * verSize) + 1);

                for (var i = 0; i < numberLoadCases; i++)
                {
                    loadCaseCoeff[i] = new LoadCaseCoeff { LoadCaseId = (int)buffer2[1 + i], Coefficient = 0d };
                }
            }

            loadCaseCoeffs2 = new List<LoadCaseCoeff>();
            var loadCaseCorrect = 0;
            var loadCasesMatch = true;
            // When the counts agree, ids are compared position by position in the container's
            // order. A single difference clears loadCasesMatch, but every record is still copied.
            if (loadCasecontainer.Count == numberLoadCases)
            {
                loadCasesMatch = true;
                foreach (var loadCase_ in loadCasecontainer)
                {
                    if (loadCase_.Id != loadCaseCoeff[loadCaseCorrect].LoadCaseId)
                    {
                        loadCasesMatch = false;
                    }

                    loadCaseCoeffs2.Add(loadCaseCoeff[loadCaseCorrect]);
                    loadCaseCorrect++;
                }
            }
            else
            {
                for (loadCaseCorrect = 0; loadCaseCorrect < numberLoadCases; loadCaseCorrect++) //// store the correct LoadCaseIds found. 
                {
                    loadCaseCoeffs2.Add(loadCaseCoeff[loadCaseCorrect]);
                }

                loadCasesMatch = false;
            }

            // A null result means the file's load cases match the model's in count and order.
            // Otherwise the caller gets the file's ids, each with a coefficient of 0.
            if (loadCasesMatch)
            {
                loadCaseCoeffs = null;
            }
            else
            {
                loadCaseCoeffs = loadCaseCoeffs2;
            }
        }

        private int ReadElementCount()
        {
            var buffer = new long[1];
            var count = this.files99.Read(buffer, 0, 1);
            // Reads a single value from files99 and narrows it to int, so counts above
            // int.MaxValue do not survive the cast.
            return (int)buffer[0];
        }

        public int ReadNumberOfSection(
            TypeResults typeRes,
            ResObjectSelectItem itemSel)
        {
            // Each call resets the field first, so an id that is not found, a node result or any
            // other type leaves the section count at 0.
            this.currentLoadCase = 0;
            switch (typeRes)
            {
                case TypeResults.Beam:

                    if (this.elem1DSeekTable.ContainsKey(itemSel.Id))
                    {
                        // Beam section counts come from elem1DSeekTable and shell counts from
                        // secondarySeekers1D, both looked up by the selected item's id.
                        this.currentLoadCase = this.elem1DSeekTable[itemSel.Id].NumSection;
                        return this.currentLoadCase;
                    }

                    return 0;

                case TypeResults.Shell:

                    if (this.secondarySeekers1D.ContainsKey(itemSel.Id))
                    {
                        this.currentLoadCase = this.secondarySeekers1D[itemSel.Id].NumSection;
                        return this.currentLoadCase;
                    }

                    return 0;

                case TypeResults.Truss:
                case TypeResults.Cable:

                    // Truss, cable, spring and damping elements always report one section.
                    this.currentLoadCase = 1;
                    break;

                case TypeResults.SpringElement:
                case TypeResults.DampingElement:
                    this.currentLoadCase = 1; ////Defines the number of analysised sections along of the line (red points)
                    break;

                case TypeResults.DisplacementNode: ////node display results

                    break;

                case TypeResults.ReactionNode: ////node reaction results

                    break;

                default:
                    break;
            }

            return this.currentLoadCase;
        }

        public void WriteAllResults(
            AnalysisModel.IAnalysisModel analysisModel,
            IResultsSettings resultsSettings,
            ResObjectSelectItem rs,
            float[] pVal,
            int numSectionElem)
        {
            // The number of values passed is the length of pVal, so the caller sizes the array
            // before this call.
            this.ReadResultBlock(resultsSettings.TypeResults, rs, pVal.Count(), numSectionElem, ref pVal);
        }

        public void ReadAllResults4Write(
            AnalysisModel.IAnalysisModel analysisModel,
            IResultsSettings resultsSettings,
            ResObjectSelectItem rs,
            ref float[] pVal)
        {
            // The size is n * (1 + 6 * loadedVersion), where n is currentLoadCase. For example, 3
            // sections with loadedVersion 1 give 3 + 18 = 21 floats.
            var size = this.currentLoadCase + (this.currentLoadCase * this.loadedVersion * 6);
            // Any array the caller passed in is replaced, so its earlier contents are not used.
            pVal = new float[size];
            this.ReadResultAt(resultsSettings.TypeResults, rs.Id, size, ref pVal);
        }

        #endregion
    }
}
