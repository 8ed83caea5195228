/*
 * Turns a bolt, anchor, weld, concrete block or baseplate check result view model into an HTML
 * page of formulas for a chosen design code. The binding parameter names the result kind and the
 * code. The kind selects both the view model type the value is cast to and the formula generator
 * that CodeObjFactory returns for the code. The generated formulas are wrapped between the header
 * and ending from DetailViewFactoryEN for every code.
 */
using System;
using System.Globalization;
using System.Text;
using System.Windows;
using System.Windows.Data;
using ConModeler.UserControls;
using PrideZa.ConnectionBasicTypes.Check.Formulas;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.ConnectionPlugIn;
using WSDataEditorControls;
using SyneLin.WsLibCssService;

namespace ConModeler.ConnectionPlugIn
{
    class MathExpressionConverterCommon : IValueConverter 
    {
              public MathExpressionConverterCommon()
        {

        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Defaults used when no parameter is given: bolt results under EN.
            ConnOutputType outputType = ConnOutputType.BoltChekResult;
            CodeType curentCodeType = CodeType.EN;

            string parameterText = parameter as string;
            if (!string.IsNullOrEmpty(parameterText))
            {
                // The parameter takes the form kind|code; for example, welds|AISC gives
                // WeldChekResult and CodeType.AISC, and text after a second bar is ignored.
                string[] parameters = parameterText.Split('|');
                outputType = GetConnOutputType(parameters[0]);
                curentCodeType = GetCurrentCodeType(parameters[1]);
            }

            
            StringBuilder builder = new StringBuilder();
            builder.AppendLine(DetailViewFactoryEN.HtmlHeader());

            // The generator is picked from the code and the result kind before the branch, so each
            // branch only has to cast the value and pass on its wrapped result.
            FormulasGenerator generator = new CodeObjFactory(curentCodeType).GetFormulasGenerator(outputType);

            if (outputType == ConnOutputType.BoltChekResult)
            {
                // The four bolt and anchor kinds all read a BoltCheckResDataVM and differ only in
                // the generator chosen above.
                BoltCheckResDataVM vm = (value as BoltCheckResDataVM);
                builder.AppendLine(generator.GetFormulas(vm.Wrapper.CloneValue()));
            }
            else if(outputType == ConnOutputType.PreBoltChekResult)
            {
                BoltCheckResDataVM vm = (value as BoltCheckResDataVM);
                builder.AppendLine(generator.GetFormulas(vm.Wrapper.CloneValue()));
            }
            else if (outputType == ConnOutputType.AnchorChekResult)
            {
                BoltCheckResDataVM vm = (value as BoltCheckResDataVM);
                builder.AppendLine(generator.GetFormulas(vm.Wrapper.CloneValue()));
            }
            else if (outputType == ConnOutputType.AnchorChekResult_C)
            {
                BoltCheckResDataVM vm = (value as BoltCheckResDataVM);
                builder.AppendLine(generator.GetFormulas(vm.Wrapper.CloneValue()));
            }
            else if (outputType == ConnOutputType.WeldChekResult)
            {
                WeldCheckResDataVM vm = (value as WeldCheckResDataVM);
                builder.AppendLine(generator.GetFormulas(vm.Wrapper.CloneValue()));
            }
            else if (outputType == ConnOutputType.ConcreteBlock)
            {
                ConcreteBlockCheckResDataVM vm = (value as ConcreteBlockCheckResDataVM);
                builder.AppendLine(generator.GetFormulas(vm.Wrapper.CloneValue()));
            }
            else if (outputType == ConnOutputType.BaseplateCheck)
            {
                BasePlateShearCheckResDataVM vm = (value as BasePlateShearCheckResDataVM);
                builder.AppendLine(generator.GetFormulas(vm.Wrapper.CloneValue()));
            }

            // An output type with no branch here yields a page holding only the header and ending.
            builder.AppendLine(DetailViewFactoryEN.HtmlEnding());

            return builder.ToString();
        }

        /// <summary>
        /// The formulas are output only; converting back is not supported.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        ConnOutputType GetConnOutputType(string parameter)
        {
            // Matching is exact and case-sensitive; any unrecognised kind, for example Bolts,
            // falls back to bolt results.
            if (parameter == "bolts")
            {
                return ConnOutputType.BoltChekResult;
            }
            else if (parameter == "preloaded_bolts")
            {
                return ConnOutputType.PreBoltChekResult;
            }            
            else if (parameter == "anchors")
            {
                return ConnOutputType.AnchorChekResult;
            } 
            else if (parameter == "anchorsComp")
            {
                return ConnOutputType.AnchorChekResult_C;
            } 
            else if (parameter == "welds")
            {
                return ConnOutputType.WeldChekResult;
            }
            else if (parameter == "cblock")
            {
                return ConnOutputType.ConcreteBlock;
            }
            else if (parameter == "baseplate")
            {
                return ConnOutputType.BaseplateCheck;
            }
            else
            {
                return ConnOutputType.BoltChekResult;
            }
        }



        CodeType GetCurrentCodeType(string parameter)
        {
            // Unknown or differently cased code names, for example en, fall back to EN.
            switch (parameter)
            {
                case "EN":
                    return CodeType.EN;
                case "AISC":
                    return CodeType.AISC;
                case "CISC":
                    return CodeType.CISC;
                case "AUS":
                    return CodeType.AUS;
                case "SNIP":
                    return CodeType.SNIP;
                case "CHN":
                    return CodeType.CHN;
                case "IS":
                    return CodeType.IS;
                case "HKG":
                    return CodeType.HKG;

                default:
                    return CodeType.EN;
            }
        }
    }
}
