/*
 * Offers templates for a single selected member and applies the chosen one. Execute builds a
 * ConnectToTemplateV popup and asks for the member's relation data. Once templates are found under
 * SingleTemplates\templateFolder, it binds them to the popup and opens it. Selecting a template
 * calls ApplyTemplate, which may show a settings dialog. It then records an ApplySimpleTemplate
 * transaction with the selected member as MainMember and no attached members.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using GALVENO.StructModel.Libraries.CrossSection;
using ConModeler.ConnectionPlugIn.DataContract;
using ConModeler.PlugIn.NewConItemWizard;
using ConModeler.Properties;
using SyneLin.Controls;
using PrideZa.Diagnostics;
using PrideZaAppDiag = PrideZa.Diagnostics.IdeaDiagnostics;

namespace ConModeler.ConnectionPlugIn.Commands;

public static class ModifyMember
{
	private static readonly IIdeaLogger ideaLogger = PrideZaAppDiag.GetLogger("conmodeler.plugin.commnands", default(LoggerCreationOptions));

	/// <summary>
	/// The popup opens only if GetTemplateVM finds templates; otherwise the user sees
	/// TemplateNotFound and no popup appears.
	/// </summary>
	public static void Execute(ModifyMemberArg arg, string templateFolder)
	{
		ConnectToTemplateV popup = new ConnectToTemplateV();
		GetTemplateVM(arg, templateFolder, delegate(ConnectToTemplateVM vm)
		{
			// The handler is attached before the popup opens and the data context is set, so each
			// selection applies that template file to arg.SelectedMemberID.
			vm.OnTemplateSelected = delegate(Project prj)
			{
				ApplyTemplate(arg, arg.SelectedMemberID, prj.ProjectFileName, templateFolder);
			};
			popup.DataContext = vm;
			popup.IsOpen = true;
		});
	}

	private static void GetTemplateVM(ModifyMemberArg arg, string templateFolder, Action<ConnectToTemplateVM> callback)
	{
		// Passes -1 as the second member; only filter.ConnectedMemberCSS is read afterwards.
		arg.Service.GetRelationsBetweenTwoMembers(arg.SelectedMemberID, -1, delegate(RelationsBetweenBeams filter)
		{
			// Topology is not checked here, because the folders come from templateFolder rather
			// than from the topology.
			if (filter == null)
			{
				MessageDialog.Error(Resource.TemplateNotFound);
			}
			else
			{
				// Example: templateFolder "X" gives <assembly folder>\SingleTemplates\X.
				string rootFolder = Path.Combine(Path.GetDirectoryName(Assembly.GetAssembly(typeof(ConnectTo)).Location), "SingleTemplates", templateFolder);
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
	/// Collects rootFolder\All first, then the folder named after the member's section token;
	/// missing folders add nothing.
	/// </summary>
	private static List<Project> GetTemplates(RelationsBetweenBeams filter, string rootFolder)
	{
		List<Project> list = new List<Project>();
		if (Directory.Exists(rootFolder))
		{
			string path = Path.Combine(rootFolder, "All");
			if (Directory.Exists(path))
			{
				string[] files = Directory.GetFiles(path, "*.contemp");
				foreach (string text in files)
				{
					string fileName = Path.ChangeExtension(text, "png");
					Project item = new Project
					{
						ProjectFileName = text,
						ThumbnailFileName = fileName
					};
					list.Add(item);
				}
			}
			// Example: a square tube searches rootFolder\RHS, while a timber section has no token
			// here and gets only the All templates.
			string filter2 = SimplifyCssFilter(filter.ConnectedMemberCSS);
			if (!string.IsNullOrEmpty(filter2))
			{
				string path2 = Path.Combine(rootFolder, filter2);
				if (Directory.Exists(path2))
				{
					string[] files2 = Directory.GetFiles(path2, "*.contemp");
					foreach (string connectedTemplateFile in files2)
					{
						string fileName2 = Path.ChangeExtension(connectedTemplateFile, "png");
						Project item2 = new Project
						{
							ProjectFileName = connectedTemplateFile,
							ThumbnailFileName = fileName2
						};
						list.Add(item2);
					}
				}
			}
		}
		return list;
	}

	/// <summary>
	/// Same mapping as in ConnectTo except for timber, which falls through to null here.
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
			_ => null, 
		};
	}

	private static void ApplyTemplate(ModifyMemberArg arg, int connectedMember, string templateFileName, string templateFolder)
	{
		if (templateFileName == null)
		{
			return;
		}
		arg.Service.GetOperationIdentsFromTemplate(templateFileName, delegate(List<string> identLst)
		{
			// The settings dialog is shown only when at least one ident is reported as
			// configurable; otherwise the template is applied at once with a null Setting.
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
				// Cancel applies and logs nothing.
				if (simpleWindow.DialogResult.HasValue && simpleWindow.DialogResult.Value)
				{
					templateSettingVM.Commit();
					TemplateSetting setting = templateSettingVM.CreateTemplateSetting();
					LogApplyTemplateEvent(templateFileName);
					// The selected member is the MainMember and AttachedMembers is always an empty
					// list; a false callback result shows ErrMsg_CanNotApplyTemplate.
					arg.MainVM.Recorder.SelfModification(TaskTable.TransactionID(TaskIdent.Connection, "ApplySimpleTemplate"), new ApplyTemplateArg
					{
						TemplateFilePath = templateFileName,
						Setting = setting,
						MainMember = connectedMember,
						AttachedMembers = new List<int>()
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
				LogApplyTemplateEvent(templateFileName);
				arg.MainVM.Recorder.SelfModification(TaskTable.TransactionID(TaskIdent.Connection, "ApplySimpleTemplate"), new ApplyTemplateArg
				{
					TemplateFilePath = templateFileName,
					Setting = null,
					MainMember = connectedMember,
					AttachedMembers = new List<int>()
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

	/// <summary>
	/// Logs the last path segment of what it receives; callers pass the template file path, so
	/// x\Base.contemp logs "Apply template from Base.contemp".
	/// </summary>
	private static void LogApplyTemplateEvent(string templateFolder)
	{
		ideaLogger.LogEventInformation(new NavigationClickEvent("Apply template from " + Path.GetFileName(templateFolder), "button"));
	}
}
