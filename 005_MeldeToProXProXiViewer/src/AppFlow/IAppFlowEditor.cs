using System;
using System.Collections;

namespace MeldeTo.ProX.ProXiViewer.AppFlow
{
	/// <summary>
	/// The settings editor of one kind of application flow. The wizard hosts it as a Control
	/// (EditAppFlow1) and keeps its config, a Hashtable of strings, as the flow's parameters.
	/// </summary>
	public interface IAppFlowEditor
	{
		void InitializeForm(ProXiConnector pc);
		void SetConfig(Hashtable cfg);
		Hashtable GetConfig();
		/// <summary>
		/// Writes the monitoring the flow needs into the agents' templates; false when the editor
		/// holds no settings.
		/// </summary>
		bool Configure(Hashtable cfg);
		String GetStartPoint();
		String GetEndPoint();
	}
}
