/*
 * Chooses a bold or normal WPF style for each Telerik grid cell, so that cells whose column stands
 * for a flagged result are shown bold. SelectStyle reads the name of the cell's column and maps it
 * to a small integer index. It first switches on the name's length, sometimes on one character,
 * and then needs an exact string match. It then looks that index up in a collection on the row
 * object; each of the three row types uses its own collection. Both styles come from the BoldStyle
 * and NormalStyle properties, which the consumer sets before the grid asks for styles.
 */
namespace DRDModeler.DRDPlugIn.View.EN
{
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using Telerik.Windows.Controls.GridView;

    /// <summary>
    /// Class Extreme Cell Style.
    /// </summary>
    public class ExtremeCellStyle : StyleSelector
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExtremeCellStyle"/> class.
        /// </summary>
        public ExtremeCellStyle()
        {
            // default constructor
        }

        /// <summary>
        /// When overridden in a derived class, returns a  <see cref="T:System.Windows.Style" />
        ///  based on custom logic.
        /// </summary>
        /// <param name="item">The content.</param>
        /// <param name="container">The element to which the style will be applied.</param>
        /// <returns>
        /// Returns an applicable  <see cref="T:System.Windows.Style" /> based on custom logic; otherwise,
        /// null.
        /// </returns>
        public override Style SelectStyle(object item, DependencyObject container)
        {
            // The index stays -1 when the column name matches no branch, so the membership test at
            // the end of each branch then looks for -1.
            int selValue = -1;
            // The container is cast with "as", so a container that is not a GridViewCell gives
            // null here, and the null-conditional chain turns that into a null column name.
            var gridViewCell = container as GridViewCell;
            var propertieString = gridViewCell?.Column?.Name;
            // The row types are tested in turn, and the first two branches always return, so only
            // an item that is not a BondModelCheckResDataVM can reach the later branches.
            if (item is BondModelCheckResDataVM)
            {
                BondModelCheckResDataVM vm = item as BondModelCheckResDataVM;
                // A null, empty or whitespace column name skips the whole mapping and leaves the
                // index at -1.
                if (!string.IsNullOrWhiteSpace(propertieString) && propertieString != null)
                {
                    // The length switch and the character switch only narrow the candidates, and
                    // only the exact Equals call sets the index. For example, "isMaximum" has 9
                    // characters, so it reaches case 9, matches exactly and sets the index to 6.
                    switch (propertieString.Length)
                    {
                        case 8:
                            // The interpolated string turns the first character into a
                            // one-character string, so it can be compared with the string case
                            // labels.
                            switch ($"{propertieString[0]}")
                            {
                                case "s":
                                    {
                                        if (propertieString.Equals(@"isMinimum"))
                                        {
                                            selValue = 7;
                                        }

                                        break;
                                    }

                                case "e":
                                    {
                                        if (propertieString.Equals(@"extremeM"))
                                        {
                                            selValue = 11;
                                        }

                                        break;
                                    }
                            }

                            break;
                        case 6:
                            switch ($"{propertieString[0]}")
                            {
                                case "n":
                                    {
                                        if (propertieString.Equals(@"normalSigmaS"))
                                        {
                                            selValue = 5;
                                        }

                                        break;
                                    }

                                case "e":
                                    {
                                        if (propertieString.Equals(@"extremeTheta"))
                                        {
                                            selValue = 8;
                                        }

                                        break;
                                    }
                            }

                            break;
                        // Two names of nine characters share this case, so here plain if/else
                        // tests tell them apart instead of a character switch.
                        case 9:
                            if (propertieString.Equals(@"isMaximum"))
                            {
                                selValue = 6;
                            }
                            else if (propertieString.Equals(@"isMinimum"))
                            {
                                selValue = 7;
                            }

                            break;
                        // "sigmaEqNrd" has 10 characters and starts with 's', so it reaches the
                        // inner 's' case and gets index 9.
                        case 10:
                            switch ($"{propertieString[0]}")
                            {
                                case "s":
                                    {
                                        if (propertieString.Equals(@"sigmaEqNrd"))
                                        {
                                            selValue = 9;
                                        }

                                        break;
                                    }

                                case "c":
                                    {
                                        if (propertieString.Equals(@"checkValues"))
                                        {
                                            selValue = 10;
                                        }

                                        break;
                                    }
                            }

                            break;
                    }
                }

                // Each entry in values is a tuple, and only its Item1 is compared with the index.
                // A null collection, or one with no entry whose Item1 equals the index, gives the
                // normal style. For example, a column named isMaximum and values holding an entry
                // with Item1 = 6 give the bold style.
                if (vm.values == null || !vm.values.Any(c => c.Item1 == selValue))
                {
                    return this.NormalStyle;
                }

                return this.BoldStyle;
            }

            // Concrete rows keep their flagged indices in condLcState, a collection tested with
            // Contains instead of a tuple lookup.
            if (item is UlsStrengthCheckConcreteResData)
            {
                UlsStrengthCheckConcreteResData vm = item as UlsStrengthCheckConcreteResData;
                if (!string.IsNullOrWhiteSpace(propertieString) && propertieString != null)
                {
                    switch (propertieString.Length)
                    {
                        // Case labels written with a leading zero, such as 06, are plain decimal
                        // integers here, so this is case 6. "sigmaX" has six characters and maps
                        // to index 4.
                        case 06:
                            if (propertieString.Equals(@"sigmaX"))
                            {
                                selValue = 4;
                            }

                            break;
                        case 02:
                            if (propertieString.Equals(@"sigmaEqc"))
                            {
                                selValue = 13;
                            }

                            break;
                        case 07:
                            if (propertieString.Equals(@"epsilonX"))
                            {
                                selValue = 15;
                            }

                            break;
                        case 04:
                            switch ($"{propertieString[3]}")
                            {
                                case "1":
                                    {
                                        if (propertieString.Equals(@"checkValue1"))
                                        {
                                            selValue = 9;
                                        }

                                        break;
                                    }

                                case "2":
                                    {
                                        if (propertieString.Equals(@"checkValue2"))
                                        {
                                            selValue = 10;
                                        }

                                        break;
                                    }
                            }

                            break;
                        case 05:
                            if (propertieString.Equals(@"fcdMPaConst"))
                            {
                                selValue = 14;
                            }

                            break;
                        // For this row type, "sigmaEqNrd" maps to index 5, not the 9 it gets for
                        // BondModelCheckResDataVM rows. The same column name therefore stands for
                        // a different index depending on the row type.
                        case 10:
                            switch ($"{propertieString[0]}")
                            {
                                case "s":
                                    {
                                        if (propertieString.Equals(@"sigmaEqNrd"))
                                        {
                                            selValue = 5;
                                        }

                                        break;
                                    }

                                case "c":
                                    {
                                        if (propertieString.Equals(@"checkValues"))
                                        {
                                            selValue = 11;
                                        }

                                        break;
                                    }
                            }

                            break;
                    }
                }

                // The same rule applies as for the first row type: a null condLcState, or one that
                // does not contain the index, gives the normal style.
                if (vm.condLcState == null || !vm.condLcState.Contains(selValue))
                {
                    return this.NormalStyle;
                }

                return this.BoldStyle;
            }

            // Reinforcement rows are tested last; several column names here share one index, so
            // they are bold or normal together.
            if (item is UlsStrengthCheckReinforcementResData)
            {
                UlsStrengthCheckReinforcementResData vm = item as UlsStrengthCheckReinforcementResData;
                if (!string.IsNullOrWhiteSpace(propertieString) && propertieString != null)
                {
                    switch (propertieString.Length)
                    {
                        case 14:
                            switch ($"{propertieString[4]}")
                            {
                                case "C":
                                    {
                                        if (propertieString.Equals(@"RebarCheckValue"))
                                        {
                                            selValue = 4;
                                        }

                                        break;
                                    }

                                case "S":
                                    {
                                        if (propertieString.Equals(@"SigmaCheckValue"))
                                        {
                                            selValue = 1;
                                        }

                                        break;
                                    }
                            }

                            break;
                        case 15:
                            switch ($"{propertieString[5]}")
                            {
                                case "C":
                                    {
                                        if (propertieString.Equals(@"RebarCheckValueC"))
                                        {
                                            selValue = 4;
                                        }

                                        break;
                                    }

                                case "S":
                                    {
                                        if (propertieString.Equals(@"SigmaCheckValueS"))
                                        {
                                            selValue = 1;
                                        }

                                        break;
                                    }
                            }

                            break;
                        // "sigmaXNrdc" has ten characters and maps to index 0, so this cell is
                        // bold only when concreteConditions contains 0.
                        case 10:
                            if (propertieString.Equals(@"sigmaXNrdc"))
                            {
                                selValue = 0;
                            }

                            break;
                        case 11:
                            if (propertieString.Equals(@"sigmaYNrdist"))
                            {
                                selValue = 0;
                            }

                            break;
                        case 8:
                            if (propertieString.Equals(@"sigmaRE"))
                            {
                                selValue = 3;
                            }

                            break;
                        // "sigmaRPS2" has nine characters and maps to index 3.
                        case 9:
                            if (propertieString.Equals(@"sigmaRPS2"))
                            {
                                selValue = 3;
                            }

                            break;
                        case 19:
                            if (propertieString.Equals(@"minSigmaRebarCheck"))
                            {
                                selValue = 2;
                            }

                            break;
                        case 20:
                            if (propertieString.Equals(@"maxSigmaRebarCheck"))
                            {
                                selValue = 2;
                            }

                            break;
                    }
                }

                // Unlike the two branches above, this test is positive: it returns bold only on a
                // match. Otherwise it falls through to the shared normal-style return below.
                if (vm.concreteConditions != null && vm.concreteConditions.Contains(selValue))
                {
                    return this.BoldStyle;
                }
            }

            // Reached by a reinforcement row without a match, and by any item of a type the method
            // does not recognise, including null.
            return this.NormalStyle;
        }

        /// <summary>
        /// Gets or sets the bold style.
        /// </summary>
        /// <value>The bold style.</value>
        public Style BoldStyle { get; set; }

        /// <summary>
        /// Gets or sets the normal style.
        /// </summary>
        /// <value>The normal style.</value>
        public Style NormalStyle { get; set; }
    }
}
