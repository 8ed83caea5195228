/*
 * Finds connection templates that fit two members and applies a chosen one to the connection
 * model. GetTemplateVM asks the service for the relation between the connected member and a main
 * member. It then scans template folders beside the assembly and passes the found files to a
 * callback inside a ConnectToTemplateVM. ApplyTemplate asks the service for the operation idents
 * in a template file and may ask the user for settings. It then records the template application
 * as a self-modification transaction. Every service call answers through a delegate, so work
 * continues inside those callbacks rather than after the call returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using ConModeler.ConnectionPlugIn.DataContract;
using ConModeler.PlugIn.NewConItemWizard;
using ConModeler.Properties;
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.Controls;
using PrideZa.Diagnostics;
using PrideZaAppDiag = PrideZa.Diagnostics.IdeaDiagnostics;

namespace ConModeler.ConnectionPlugIn.Commands;

public class ConnectTo
{
	/// <summary>
	/// Used only by LogApplyTemplateEvent to record each template application.
	/// </summary>
	private static readonly IIdeaLogger ideaLogger = PrideZaAppDiag.GetLogger("conmodeler.plugin.commnands", default(LoggerCreationOptions));

	/// <summary>
	/// The callback runs only when at least one template file is found; a missing relation or an
	/// empty result shows TemplateNotFound and stops there.
	/// </summary>
	private static void GetTemplateVM(ConnectToArg arg, int mainMember, Action<ConnectToTemplateVM> callback)
	{
		arg.Service.GetRelationsBetweenTwoMembers(arg.ConnectedMemberID, mainMember, delegate(RelationsBetweenBeams filter)
		{
			// A null Topology counts as no relation, because GetTemplates uses it as a folder
			// name.
			if (filter == null || filter.Topology == null)
			{
				MessageDialog.Error(Resource.TemplateNotFound);
			}
			else
			{
				// Templates live under a SingleTemplates folder next to the assembly that holds
				// ConnectTo, with one subfolder per topology.
				string rootFolder = Path.Combine(Path.GetDirectoryName(Assembly.GetAssembly(typeof(ConnectTo)).Location), "SingleTemplates");
				List<Project> templates = GetTemplates(filter, rootFolder);
				if (!templates.Any())
				{
					MessageDialog.Error(Resource.TemplateNotFound);
				}
				else
				{
					ConnectToTemplateVM obj = new ConnectToTemplateVM
					{
						TemplateLst = templates
					};
					callback?.Invoke(obj);
				}
			}
		});
	}

	/// <summary>
	/// Returns templates in this order: topology\All, then attached_main, then attached_All; a
	/// missing folder adds nothing, and a missing topology folder yields an empty list.
	/// </summary>
	private static List<Project> GetTemplates(RelationsBetweenBeams filter, string rootFolder)
	{
		List<Project> res = new List<Project>();
		string relPath = Path.Combine(rootFolder, filter.Topology);
		if (Directory.Exists(relPath))
		{
			string p = Path.Combine(relPath, "All");
			if (Directory.Exists(p))
			{
				string[] files = Directory.GetFiles(p, "*.contemp");
				foreach (string f in files)
				{
					// The thumbnail is taken as the same path with a .png extension; whether that
					// file exists is not checked.
					string image = Path.ChangeExtension(f, "png");
					Project project = new Project
					{
						ProjectFileName = f,
						ThumbnailFileName = image
					};
					res.Add(project);
				}
			}
			// Example: a tube connected to an IPE main member gives the folders CHS_I and CHS_All;
			// the connected member's token always comes first.
			string mainMem = SimplifyCssFilter(filter.MainMemberCSS);
			string attMem = SimplifyCssFilter(filter.ConnectedMemberCSS);
			// If either section has no token, only the All folder contributes.
			if (!string.IsNullOrEmpty(mainMem) && !string.IsNullOrEmpty(attMem))
			{
				string p2 = Path.Combine(relPath, attMem + "_" + mainMem);
				if (Directory.Exists(p2))
				{
					string[] files2 = Directory.GetFiles(p2, "*.contemp");
					foreach (string f2 in files2)
					{
						string image2 = Path.ChangeExtension(f2, "png");
						Project project2 = new Project
						{
							ProjectFileName = f2,
							ThumbnailFileName = image2
						};
						res.Add(project2);
					}
				}
				string p3 = Path.Combine(relPath, attMem + "_All");
				if (Directory.Exists(p3))
				{
					string[] files3 = Directory.GetFiles(p3, "*.contemp");
					foreach (string f3 in files3)
					{
						string image3 = Path.ChangeExtension(f3, "png");
						Project project3 = new Project
						{
							ProjectFileName = f3,
							ThumbnailFileName = image3
						};
						res.Add(project3);
					}
				}
			}
		}
		return res;
	}

	/// <summary>
	/// Maps section types to folder tokens; several types share a token, and any unlisted type
	/// gives null, which turns off the member-specific folders.
	/// </summary>
	private static string SimplifyCssFilter(CrossSectionType cssType)
	{
		return cssType switch
		{
			CrossSectionType.crossSectionIPE => "I", 
			CrossSectionType.crossSectionChannel => "I", 
			CrossSectionType.crossSectionIPE2 => "I", 
			CrossSectionType.crossSectionIPER => "I", 
			CrossSectionType.crossSectionTube => "CHS", 
			CrossSectionType.crossSectionTubeElliptic => "CHS", 
			CrossSectionType.crossSectionTubeSquare => "RHS", 
			CrossSectionType.crossSectionWood => "Timber", 
			_ => null, 
		};
	}

	/// <summary>
	/// After the service returns the template's idents, this either shows a settings dialog or
	/// applies the template at once, always with mainMember and connectedMembers as the targets.
	/// </summary>
	private static void ApplyTemplate(ConnectToArg arg, int mainMember, List<int> connectedMembers, string templateFileName)
	{
		// A null file name is ignored with no message.
		if (templateFileName == null)
		{
			return;
		}
		arg.Service.GetOperationIdentsFromTemplate(templateFileName, delegate(List<string> identLst)
		{
			// The settings dialog appears only when the idents are non-empty and TemplateSettingVM
			// reports at least one of them as configurable.
			if (identLst != null && identLst.Any() && TemplateSettingVM.IsAnySetting(identLst))
			{
				SimpleWindow simpleWindow = new SimpleWindow
				{
					Height = 400.0,
					Width = 500.0,
					Header = Resource.Setting
				};
				TemplateSettingVM templateSettingVM = new TemplateSettingVM(arg.MainVM.Wrapper, arg.Container, identLst);
				TemplateSettingControl content = new TemplateSettingControl
				{
					DataContext = templateSettingVM
				};
				simpleWindow.Content = content;
				simpleWindow.ShowDialog(SimpleWindowButton.OkCancel);
				// Cancelling or closing the dialog applies nothing and logs nothing.
				if (simpleWindow.DialogResult.HasValue && simpleWindow.DialogResult.Value)
				{
					templateSettingVM.Commit();
					TemplateSetting setting = templateSettingVM.CreateTemplateSetting();
					LogApplyTemplateEvent();
					// Runs under the Connection task's ApplySimpleTemplate transaction id; a false
					// result in the callback shows ErrMsg_CanNotApplyTemplate.
					arg.MainVM.Recorder.SelfModification(TaskTable.TransactionID(TaskIdent.Connection, "ApplySimpleTemplate"), new ApplyTemplateArg
					{
						TemplateFilePath = templateFileName,
						Setting = setting,
						MainMember = mainMember,
						AttachedMembers = connectedMembers
					}, delegate(bool b)
					{
						if (!b)
						{
							MessageDialog.Error(Resource.ErrMsg_CanNotApplyTemplate);
						}
					});
				}
			}
			else
			{
				// Without configurable idents, the template is applied directly with a null
				// Setting.
				LogApplyTemplateEvent();
				arg.MainVM.Recorder.SelfModification(TaskTable.TransactionID(TaskIdent.Connection, "ApplySimpleTemplate"), new ApplyTemplateArg
				{
					TemplateFilePath = templateFileName,
					Setting = null,
					MainMember = mainMember,
					AttachedMembers = connectedMembers
				}, delegate(bool b)
				{
					if (!b)
					{
						MessageDialog.Error(Resource.ErrMsg_CanNotApplyTemplate);
					}
				});
			}
		});
	}

	private static void LogApplyTemplateEvent()
	{
		ideaLogger.LogEventInformation(new NavigationClickEvent("Apply template from Connect To", "button"));
	}
}
