/*
 * A provider maps a chapter string to a setting that lists that chapter's blocks untyped.
 */
using System.Collections;
using System.Collections.Generic;

namespace GALVENO.UI.Services.Protocol
{
	public interface IChapterPresentSetting
	{
		IEnumerable GetChapterBlocks();	
	}

	public interface IChapterSettingProvider
	{
		IChapterPresentSetting GetSetting(string chapter);
	}
}
