/*
 * Holds a component container that InitializeComponent creates.
 */
using System.ComponentModel;

namespace Soft.Controls.Design
{
	internal class DesignHost
	{
		private IContainer components;

		private void InitializeComponent()
		{
			this.components = new Container();
		}
	}
}
