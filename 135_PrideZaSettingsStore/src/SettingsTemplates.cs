/*
 * Serializable wrapper holding a list of settings templates, with a parameterless constructor.
 */
using System;
using System.Collections.Generic;

namespace PrideZa.SettingsStore
{
  [Serializable]
  public class SettingsTemplates
  {
    public List<SettingsTemplate> AllSettingsTemplates { get; set; }
    public SettingsTemplates()
    {
    }
  }
}
