/*
 * Builds the label and value rows shown as project information from a stored connection's header.
 * The rows are the design code, the analysis type, and, for stiffness analysis only, a load
 * effects row that states whether equilibrium is checked.
 */
using SyneLin.WsLibCssService;
using System;
using System.Collections.Generic;
using AppRes = ConModeler.Properties.Resources;
using PrideZa.Translation;
using CI.Common;

namespace ConModeler.ConnectionPlugIn.Service.Tools
{
	public class GetProjectInfoHandler
	{
		public List<Tuple<string, string>> GetResponse(IConnItemPersitence data)
		{

			List<Tuple<string, string>> projectDatas = new List<Tuple<string, string>>();

			projectDatas.Add(new Tuple<string, string>(AppRes.DesignCode,GetCodeName(data.DataWs.HeaderData.DesignCode, data.DataWs.HeaderData.DesignSubcode)));
			projectDatas.Add(new Tuple<string, string>(AppRes.Analysis, GetAnalysisType(data.DataWs.HeaderData.AnalysisCheck)));
			
			if(data.DataWs.HeaderData.AnalysisCheck == ConnectionHeaderData.AnalysisCheckType.eStiffness)
			{
				projectDatas.Add(new Tuple<string, string>(AppRes.LoadEffects, data.DataWs.HeaderData.CheckEquilibrium ? AppRes.EquilibriumYes : AppRes.EquilibriumNO));
			}

			return projectDatas;
		}

		/// <summary>
		/// Unlisted analysis types give an empty string. The fatigue label comes from the shared
		/// translation resources rather than from this application's resources.
		/// </summary>
		private string GetAnalysisType(ConnectionHeaderData.AnalysisCheckType analysisType)
		{
			switch (analysisType)
			{

				case ConnectionHeaderData.AnalysisCheckType.eStiffness:
					return AppRes.AnalysisType_Stiffness;
				case ConnectionHeaderData.AnalysisCheckType.eStress:
					return AppRes.AnalysisType_StresStrain;
				case ConnectionHeaderData.AnalysisCheckType.eMaxCapacity:
					return AppRes.AnalysisType_MaxCapacity;
				case ConnectionHeaderData.AnalysisCheckType.eTotalCapacity:
					return AppRes.AnalysisType_TotalCapacity;
				case ConnectionHeaderData.AnalysisCheckType.eFatigue:
					return PrideZa.Translation.Resources.ProjectData_EC2_CodeENDescriptionControl_fatigue;
				default:
					return String.Empty;
			}
		}
        /// <summary>
        /// MaxForce and Resultant follow their own label with the plastic-weld note and the
        /// recommendation, each on a new line and inside parentheses. Unlisted values give an empty
        /// string.
        /// </summary>
        private string GetWeldEvaluation(WeldEvaluation weldEvaluation)
        {
            switch (weldEvaluation)
            {
                case WeldEvaluation.Plastic:
                    return AppRes.ApplyPlasticWeldElements;
                case WeldEvaluation.MaxForce:
                    return AppRes.MaxForceElement + "\n(" + AppRes.ApplyPlasticWeldElements +  "\n" + AppRes.PlasticRecommended +")";
                case WeldEvaluation.Resultant:
                    return AppRes.ForceResultant + "\n(" + AppRes.ApplyPlasticWeldElements + "\n" + AppRes.PlasticRecommended + ")";
                default:
                    return string.Empty;
            }
        }

        private string GetCodeName(CodeType designCode, SyneLin.WsLibCssService.AmericanSubcode designSubcode)
        {
            string codeName = CountryCodeExtensions.GetCodeName(designCode, designSubcode);

            // Only the Canadian code gets the S16 suffix, appended to the name built from the code
            // and subcode.
            if (designCode == CodeType.CAN)
            {
				codeName += " - S16";
            }

            return codeName;
        }
    }
}
