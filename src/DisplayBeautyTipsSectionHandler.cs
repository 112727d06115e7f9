using System;
using System.Configuration;
using System.Xml;

namespace Northwind
{
	/// <summary>
	/// Hands the DisplayBeautyTipsSection of the config file to the main window as its XmlNode.
	/// </summary>
	public class DisplayBeautyTipsSectionHandler : IConfigurationSectionHandler
	{
		public object Create(object parent, object configContext, XmlNode section)
		{
			return section;
		}
	}
}
