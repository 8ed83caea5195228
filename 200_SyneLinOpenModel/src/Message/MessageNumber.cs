using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Concrete;
using SyneLin.OpenModel.Detail;
using SyneLin.OpenModel.Model;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Result;
using SyneLin.OpenModel.Parameters;

namespace SyneLin.OpenModel.Message
{

	public enum MessageNumber
	{
		Undefined,
		GenericError,
		User14,
		IsZero,
		InvalidInputValue,
		InvalidDirection,
		MissingInputData,
		UnknownObject,
		UnreferencedObject,
		UnknownReferenceInProperty,
		UnableFindCorrespondProperty,
		UnableConvertContainingTypes,
		HandlingErrorWithXmlSchemaImport,
		ERR_CREATE_SMCLASS_FROM_OPENMODEL,
		OMWarningPropertyInapplicable,
		OMWarningValuesNotIncreasing,
		OMWarningValuesDecreasing,
		OMWarningNotDefined,
		OMWarningFirstPointNotZero,
		OMWarningInvalidSlope,
		OMInformationValueOutOfRange,
		OMInformationToAvoidLargeData,
		WS_FAILED_UNSPECIFIED,
		ObjectDataNotFoundC0073,
		UnknownReferenceObject,
		ConvertorError,
		Error_InvalidCrossSection,
		LoadValueIsOutOfRange,
		FtError,
		SemanticCheckError_ID102,
		SemanticCheckError_ID103,
		AnalysisErroClosedEdge,
		AnalysisErrorClosedBolts,
		AnalysisErrorContacts,
		AnalysisErrorMaterialE,
		AnalysisErrorMaterialEGP,
		AnalysisErrorMaterialWeld,
		AnalysisErrorMaxLoad,
		AnalysisErrorPreloaded
	}
}
