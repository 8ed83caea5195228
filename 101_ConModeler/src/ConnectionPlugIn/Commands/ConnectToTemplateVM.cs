/*
 * Holds the list of found templates and passes each selection straight to the OnTemplateSelected
 * handler.
 */
using System;
using System.Collections.Generic;
using ConModeler.PlugIn.NewConItemWizard;

namespace ConModeler.ConnectionPlugIn.Commands;

public class ConnectToTemplateVM
{
	private Project selectedTemplate;

	public List<Project> TemplateLst { get; set; }

	public Project SelectedTemplate
	{
		get
		{
			return selectedTemplate;
		}
		// The handler fires on every assignment, even when the same template is set again.
		set
		{
			selectedTemplate = value;
			OnTemplateSelected?.Invoke(value);
		}
	}

	public Action<Project> OnTemplateSelected { get; set; }
}
