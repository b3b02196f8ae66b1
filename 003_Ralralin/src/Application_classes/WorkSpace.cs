using System;

namespace Ralralin.Application_classes
{
	/// <summary>
	/// The main window's workspace (its tabs and what they show). Every change is announced, so
	/// that the settings are saved.
	/// </summary>
	public static class WorkSpace
	{
		public static event Action WorkSpaceModifiedEvent;

		public static void OnWorkSpaceModified()
		{
			WorkSpaceModifiedEvent?.Invoke();
		}
	}
}
